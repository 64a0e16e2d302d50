/*
 * Detects targets in the mine's sphere trigger and, 0.25 seconds after one enters, explodes the
 * mine with damage that falls off with distance.
 */
using UnityEngine;

using Offworld;

public class MineRangeCollision : MonoBehaviour 
{
	private BulletMine mine;
	private SphereCollider _collider;

	private Collider target;
	private float time;

	private void Start()
	{
		mine = transform.root.GetComponent<BulletMine>();
	 	_collider = GetComponent<SphereCollider>();
	}

	private void Update()
	{
		if(target != null && Time.time > time)
		{
			float distance = Vector3.Distance(transform.position, target.transform.position);
			if(distance <= _collider.radius)
			{
				// A target 2 units away with radius 8 gives multiplier 0.75.
				mine.Explode(target, 1 - distance/_collider.radius);
			}

			target = null;
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		// A later entry replaces the earlier target and restarts the delay.
		target = col;
		time = Time.time+0.25f;
	}
}
