/*
 * Drives a dropped mine: Init sets owner, damage and a drift target, Update eases it toward that
 * target while rocking it, and contact or a call to Explode deals damage and removes it. Player
 * damage and removal go through Photon in multiplayer and direct calls otherwise.
 */
using UnityEngine;

using Offworld;

public class BulletMine : BasicBullet
{
	private float immuneTime;
	private float swingCounter = 0;
	/// <summary>
	/// A whole number from 1 to 9, because the int overload of Random.Range excludes 10; it offsets
	/// each mine's swing phase.
	/// </summary>
	private float randomStart;
	private float frequency = 0.5f;
	private float amplitude = 10;
	private float moveTime;
	private Vector3 position;

	private void Start()
	{
		randomStart = Random.Range(1,10);
		// Contacts in the first second after Start are ignored.
		immuneTime = Time.time+1;
		base.Start();
	}

	public void Init(int id, float damage,Vector3 _direction, float _speed, float _time)
	{
		_ownerID = id;
		_damage = damage;
		moveTime = _time;
		// The target is fixed here; for example, speed 10 puts it 10 units along the direction
		// from the spawn point.
		position = transform.position + _direction*_speed;
	}

	private void Update()
	{
		// Each frame it covers moveTime*deltaTime of the remaining gap, so it slows as it nears
		// the target.
		transform.position = Vector3.Lerp(transform.position, position, moveTime*Time.deltaTime);
		// Rotating by the change in amplitude*sin(2πf(t-randomStart)) since the last frame makes
		// the total tilt follow that sine, ±10 degrees over a 2-second period.
		transform.RotateAround(transform.position+transform.up*(transform.localScale.x*2), transform.forward, amplitude * (Mathf.Sin(2 * Mathf.PI * frequency * (Time.time-randomStart)) - Mathf.Sin(2 * Mathf.PI * frequency * (Time.time-randomStart - Time.deltaTime))));
	}
	
	public void OnTriggerEnter(Collider col)
	{
		if(Time.time < immuneTime)
		{
			return;
		}

		if(col.tag == "CollisionAlert")
		{
			return;
		}

		if (OffworldData.multiplayer)
		{
			if(col.transform.root.tag == "Player" || col.transform.root.tag == "Enemy")
			{
				col.transform.root.GetComponent<Player>().photonView.RPC("InflictDamage", 	col.transform.root.GetComponent<Player>().photonView.owner, _damage, _ownerID);
			}
		}
		else
		{
			if(col.transform.root.tag == "Player" || col.transform.root.tag == "Enemy")
			{
				col.transform.root.GetComponent<Player>().InflictDamage(_damage, _ownerID);
			}
		}

		if(col.transform.root.tag == "CapitalShip")
		{
			col.transform.root.GetComponent<CapitalShip>().InflictDamage(_damage);
		}
		
		DestroyProjectile();
	}

	/// <summary>
	/// Only Player or Enemy roots take the scaled damage, but the mine is removed whatever col is.
	/// </summary>
	public void Explode(Collider col, float multiplier)
	{
		if(col.transform.root.tag == "Player" || col.transform.root.tag == "Enemy")
		{
			if (OffworldData.multiplayer)
			{
				col.transform.root.GetComponent<Player>().photonView.RPC("InflictDamage", col.transform.root.GetComponent<Player>().photonView.owner, _damage*multiplier, _ownerID);
			}
			else
			{
				col.transform.root.GetComponent<Player>().InflictDamage(_damage*multiplier, _ownerID);
			}
		}

		DestroyProjectile();
	}

	private void DestroyProjectile()
	{
		if(OffworldData.multiplayer)
		{
			PhotonNetwork.Destroy (photonView.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}		
	}
}
