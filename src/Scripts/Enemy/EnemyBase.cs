/*
 * Drives an enemy through three states that Update dispatches on. It patrols on a random heading,
 * attacks a player the EnemyRadar finds, then retreats on another random heading before patrolling
 * again. target is public so EnemyWeapon on the same object can fire at it. A zero in
 * _aggresiveTime or _retreatTime marks a timer not yet started.
 */
using UnityEngine;

[RequireComponent (typeof (EnemyRadar))]
[RequireComponent (typeof (EnemyWeapon))]
public class EnemyBase : MonoBehaviour {
	
	private EnemyRadar _radar;
	public GameObject target;
	public enum BehaviourStates { Patrol, Attack, Retreat};
	public BehaviourStates behaviour;
	private float _rotationSpeed;
	private float _moveSpeed;
	private float _patrolTime;
	private float _changeDirection;
	private Vector3 _patrolPosition;
	
	private Vector3 _retreatPosition;
	private float _retreatTime;
	private float _aggresiveTime;
	
	void Start() {		
		_radar = GetComponent<EnemyRadar>();
		behaviour = BehaviourStates.Patrol;

		
		_rotationSpeed = 0.25f;
		_moveSpeed = 25;
	}
	
	void Update() {
		switch(behaviour) {
		case BehaviourStates.Patrol:
			Patrol();
			break;
		case BehaviourStates.Attack:
			Attack();
			break;
		case BehaviourStates.Retreat:
			Retreat();
			break;
		}
	}
	
	void Patrol() {
		target = _radar.Search();
		if (target != null) {
			behaviour = BehaviourStates.Attack;
			transform.renderer.material.color = new Color(255, 0, 0);
			return;
		}
		
		if (Time.time > _changeDirection) {
			// Only yaw changes: a new random heading every 5 seconds, approached slowly by Slerp.
			_patrolPosition = new Vector3(0, Random.Range(-500, 500), 0);
			_changeDirection = Time.time + 5;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(_patrolPosition), _rotationSpeed * Time.deltaTime);
		transform.Translate(Vector3.forward * _moveSpeed * Time.deltaTime);
	}
	
	void Attack() {
		
		// The 20 second attack limit starts on the first attack frame.
		if (_aggresiveTime == 0)
			_aggresiveTime = Time.time + 20;
		
		// The target is dropped when it is gone, when the limit has passed or when it leaves radar
		// range, and the enemy then retreats.
		if (target == null || Time.time > _aggresiveTime || Vector3.Distance(transform.position, target.transform.position) > _radar._searchRange) {
			target = null;
		}
		
		if (target == null) {
			_aggresiveTime = 0;
			transform.renderer.material.color = new Color(255, 255, 255);
			behaviour = BehaviourStates.Retreat;
			return;
		}
		// Attack turns twice as fast and moves 1.25 times faster, at 31.25 units per second.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), _rotationSpeed*2 * Time.deltaTime);
		transform.Translate(Vector3.forward * (_moveSpeed * 1.25f) * Time.deltaTime);
	}
	
	void Retreat() {
		
		if (_retreatTime == 0) {
			// Retreat lasts 10 seconds on one random heading.
			_retreatTime = Time.time + 10;
			_retreatPosition = new Vector3(0, Random.Range(-500, 500), 0);
		}
		
		if (Time.time > _retreatTime) {
			_retreatTime = 0;
			behaviour = BehaviourStates.Patrol;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(_retreatPosition), _rotationSpeed * Time.deltaTime);
		transform.Translate(Vector3.forward * _moveSpeed * Time.deltaTime);
		
	}
}
