/*
 * Finds Player-tagged objects near its owner for EnemyBase.
 */
using UnityEngine;

public class EnemyRadar : MonoBehaviour {

	public float _searchRange;
	
	void Start() {
		_searchRange = 100;
	}
	
	void Update() {
		
	}
	
	public GameObject Search() {
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");
		
		// Returns the first player in array order within 100 units, not the nearest.
		for(int i=0; i<targets.Length; ++i) {
			if (Vector3.Distance(targets[i].transform.position, transform.position) < _searchRange) {
				return targets[i];
			}
		}
		
		return null;

	}
	
	public GameObject GetClosestTarget() {
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");
		// Needs at least one player, since element 0 is read before the loop.
		GameObject target = targets[0];
		
		for(int i=1; i<targets.Length; ++i) {
			if (Vector3.Distance(targets[i].transform.position, transform.position) < Vector3.Distance(target.transform.position, transform.position)) {
				target = targets[i];
			}
		}
		return target;
	}
}
