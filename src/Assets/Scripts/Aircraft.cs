/*
 * A flying unit driven by outside calls. Steer, Roll, AlterSpeed and ActivateBoost only store
 * input, and each UnitUpdate applies it by rotating, moving forward and counting down the boost
 * and hit timers. Weapons sit in sockets that SetWeapon fills from the Weapons prefabs, and Fire
 * triggers them. At zero health UnitUpdate calls Die instead of moving.
 */
using UnityEngine;
using Offworld;

public class Aircraft : Unit
{
	public Ship					shipType;
	public float				speed = 40.0f;
	public float				minimumSpeed = 20.0f;
	public float				maximumSpeed = 60.0f;
	public float				acceleration = 20.0f;
	public float				turnSpeed = 60.0f;
	public float				rollSpeed = 90.0f;
	public float				boostSpeed = 60.0f;
	public float				boostDuration = 1.5f;
	public float				throttleDistance = 0.25f;
	public Vector3				cameraDistance;
	public WeaponSocket[]		sockets;
	
	private WeaponStand			weaponStand = WeaponStand.Middle;
	private Vector2				steer;
	private float				roll;
	private float				boostTimer;
	
	public WeaponStand WeaponStand
	{
		get { return weaponStand; }
	}
	
	private void Awake()
	{
		health = maxHealth;
	}
	
	public void SetWeaponStand(int stand)
	{
		// Out-of-range values clamp to the ends: 5 gives Right and -1 gives Left.
		weaponStand = (WeaponStand)Mathf.Clamp(stand, (int)WeaponStand.Left, (int)WeaponStand.Right);
	}
	
	public void SetWeapon(AircraftWeapons weapon, int socket)
	{
		// Any weapon already in the socket is destroyed first, so each socket holds one weapon at
		// a time.
		WeaponSocket weaponSocket = sockets[socket];
		
		if (weaponSocket.go != null)
		{
			Destroy(weaponSocket.go);
		}
		
		weaponSocket.go = (GameObject)Instantiate(Resources.Load("Weapons/" + weapon));
		weaponSocket.go.transform.parent = transform;
		weaponSocket.go.transform.localPosition = weaponSocket.location;
		weaponSocket.go.transform.localEulerAngles = weaponSocket.rotation;
		weaponSocket.go.transform.localScale = Vector3.one * weaponSocket.scale;
		weaponSocket.weapon = weaponSocket.go.GetComponent<WeaponBase>();
		weaponSocket.aircraftWeapon = weapon;
	}
	
	public void Fire(WeaponStandV2 stand)
	{
		if (stand == WeaponStandV2.primary)
		{
			sockets[0].weapon.Fire();
			return;
		}
		
		// Secondary fires every socket after the first: one on the light prefab and two on the
		// heavy one.
		for (int i = 1; i < sockets.Length; i++)
		{
			sockets[i].weapon.Fire();
		}
	}
	
	public void Steer(float x, float y)
	{
		// Calls accumulate, so several Steer calls before one UnitUpdate add up, and UnitUpdate
		// then resets the sum to zero.
		steer += new Vector2(x, y);
	}
	
	public void Roll(float direction)
	{
		roll = direction;
	}
	
	public void AlterSpeed(float throttle)
	{
		// Example: throttle 1, acceleration 20 and deltaTime 0.05 raise speed by 1, and speed
		// never leaves the range minimumSpeed to maximumSpeed.
		speed = Mathf.Clamp(speed + throttle * acceleration * Time.deltaTime, minimumSpeed, maximumSpeed);
	}
	
	public void ActivateBoost()
	{
		boostTimer = boostDuration;
	}
	
	public Vector3 GetRotation()
	{
		return transform.eulerAngles;
	}
	
	public void SetRotation(Vector3 rotation)
	{
		transform.eulerAngles = rotation;
	}
	
	public void UnitUpdate()
	{
		if (health <= 0)
		{
			Die();
			return;
		}
		
		transform.Rotate(steer.y * turnSpeed * Time.deltaTime, steer.x * turnSpeed * Time.deltaTime, -roll * rollSpeed * Time.deltaTime);
		steer = Vector2.zero;
		
		float currentSpeed = speed;
		// While boosting, boostSpeed is added on top without changing speed itself: 40 + 60 = 100
		// for the 1.5 seconds of boostDuration.
		if (boostTimer > 0)
		{
			boostTimer -= Time.deltaTime;
			currentSpeed += boostSpeed;
		}
		transform.Translate(Vector3.forward * currentSpeed * Time.deltaTime);
		
		if (hitTimer > 0)
		{
			hitTimer -= Time.deltaTime;
		}
		hit = hitTimer > 0;
	}
	
	private void Die()
	{
		GameObject explosion = (GameObject)Instantiate(Resources.Load("ExplosionV1"), transform.position, transform.rotation);
		explosion.GetComponent<ParticleBase>().SetTime(2.0f);
		
		Player player = GetComponent<Player>();
		
		if (!player.IsNPC())
		{
			GameObject.Find("Interface").GetComponent<InterfaceScript>().StartDeathCoroutine();
		}
		
		player.NetworkDestroy(true);
	}
}
