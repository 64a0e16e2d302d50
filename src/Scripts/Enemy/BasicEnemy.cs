/*
 * Chases the nearest Player-tagged object and shoots at it. The target is re-chosen every 2.5
 * seconds, or at once when lost, and the enemy faces and flies at it. A randomized weapon timer
 * spawns a networked Bullet aimed at the target whenever it runs out within firing range.
 */
using UnityEngine;

public class BasicEnemy : MonoBehaviour {
	
	private GameObject _target;
	private float _speed;
	private float _fireRange;
	
	private float _searchCooldown;
	private float _searchTimer;
	
	private float _weaponTimer;
	private float _weaponCooldownMin;
	private float _weaponCooldownMax;
	
	void Start() {
		_searchCooldown = 2.5f;
		_searchTimer = 0.0f;
		_weaponCooldownMin = 0.5f;
		_weaponCooldownMax = 5f;
		
		// Integer Random.Range excludes the maximum, so fire range is 45..54 and speed is 15..29
		// units per second.
		_fireRange = Random.Range(45, 55);
		_weaponTimer = Random.Range(_weaponCooldownMin, _weaponCooldownMax);
		_speed = Random.Range(15, 30);
	}
	
	void Update() {
		if (_target == null)
			_searchTimer = 0.0f;
		SearchTarget();
		if (_target == null)
			return;
		WeaponUpdate();
		transform.LookAt(_target.transform);
		transform.Translate(Vector3.forward * _speed * Time.deltaTime);
	}
	
	void SearchTarget() {
		if (_searchTimer > 0.0f)
			_searchTimer -= Time.deltaTime;
		else {
			_target = GetClosestTarget();
			_searchTimer += _searchCooldown;
		}
	}
	
	void WeaponUpdate() {
		if (_weaponTimer > 0.0f)
			_weaponTimer -= Time.deltaTime;
		else if (Vector3.Distance(_target.transform.position, transform.position) < _fireRange) {
			Shoot();
			_weaponTimer = Random.Range(_weaponCooldownMin, _weaponCooldownMax);
		}
	}
	
	void Shoot() {
		// Integer offsets from -5 to 4 degrees per axis scatter the shot.
		Vector3 deviation = new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5));
		GameObject bullet = PhotonNetwork.Instantiate("Bullet", transform.position, Quaternion.identity, 0);
		bullet.transform.LookAt(_target.transform);
		bullet.transform.Rotate(deviation);
	}
	
	private GameObject GetClosestTarget() {
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");
		if (targets.Length == 0)
			return null;
		GameObject target = targets[0];
		
		for(int i=1; i<targets.Length; ++i) {
			if (Vector3.Distance(targets[i].transform.position, transform.position) < Vector3.Distance(target.transform.position, transform.position)) {
				target = targets[i];
			}
		}
		return target;
	}
}
