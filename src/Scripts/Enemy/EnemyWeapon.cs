/*
 * Runs the firing timer for the EnemyBase on the same object. While that base has a target, the
 * timer counts down. Once it runs out and the target is within a range fixed at start (45 to 54
 * units), Shoot is called and a new 0.5 to 2 second wait is drawn.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {

	private EnemyBase _base;
	private float _fireRange;
	private float _weaponTimer;
	private float _weaponCooldownMin;
	private float _weaponCooldownMax;
	
	void Start () {
		_base = GetComponent<EnemyBase>();
		_weaponCooldownMin = 0.5f;
		_weaponCooldownMax = 2;
		_fireRange = Random.Range(45, 55);

	}
	
	// Update is called once per frame
	void Update () {
		if (_base.target == null)
			return;

		WeaponUpdate();
	}
	
	void WeaponUpdate() {
		if (_weaponTimer > 0.0f) {
			_weaponTimer -= Time.deltaTime;
		}
		else if (Vector3.Distance(_base.target.transform.position, transform.position) < _fireRange) {
			Shoot();
			_weaponTimer = Random.Range(_weaponCooldownMin, _weaponCooldownMax);
		}
	}
	
	void Shoot() {
	} 
}
