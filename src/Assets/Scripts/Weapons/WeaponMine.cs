/*
 * Drops a burst of mines. Fire arms the burst, and Update then spawns one mine every 0.2 seconds
 * with a random offset and a random backward drift. Update disarms after the fifth mine.
 */
using UnityEngine;

using Offworld;

public class WeaponMine : WeaponBase 
{
	public float radius;
	private bool firing = false;
	private float dropCounter = 0;
	private int dropCount = 0;

	/// <summary>
	/// Replaces the base Start, so it only resets state and finds the player.
	/// </summary>
	public void Start()
	{
		firing = false;
		_shootTime = 0;
		player = transform.root.GetComponent<Player>();
	}

	public override void Fire()
	{
		if(!CanShoot() && projectile != null)
		{
			return;
		}

		_shootTime = Time.time + shootCooldown;

		firing = true;

		// Firing again during a burst restarts the count of five.
		dropCount = 0;
	}

	private void Update()
	{
		if(firing)
		{
			// dropCounter holds an absolute time, so the first mine of a new burst usually drops
			// on the next frame.
			if(Time.time > dropCounter)
			{
				dropCounter = Time.time+0.2f;

				dropCount++;

				float spread = 1;
				// The offset reaches up to 1 unit along each of the weapon's up and right axes.
				Vector3 randomPlacement = ((transform.up*Random.Range(-spread, spread))+(transform.right*Random.Range(-spread, spread)));
				GameObject instantiates;
				if(Offworld.OffworldData.multiplayer)
				{
					instantiates = PhotonNetwork.Instantiate("Projectiles/" + projectile, transform.position+randomPlacement, Quaternion.Euler(transform.root.localEulerAngles), 0); 
				}
				else
				{
					instantiates = (GameObject) Instantiate(Resources.Load("Projectiles/" + projectile), transform.position+randomPlacement, Quaternion.Euler(transform.root.localEulerAngles)); 
				}

				// The drift points backward with a random tilt of up to 1 unit on each side axis.
				Vector3 direction = -transform.forward + (transform.up*Random.Range(-1f, 1f)) + (transform.right*Random.Range(-1f, 1f));
				// A whole number from 5 to 14, which is used as the mine's drift distance.
				float speed = Random.Range(5, 15);
				instantiates.GetComponent<BulletMine>().Init(player.GetID(), damage, direction, speed, 1);

				if(Offworld.OffworldData.playAudio && clip != null)
				{
					player.aircraft.audio.pitch = 1+Random.Range(-0.25f, 0.25f);
					player.aircraft.audio.PlayOneShot(clip, 0.2f*clipVolume);
				}

				if(dropCount >= 5)
				{
					firing = false;
				}
			}
		}
	}

	/// <summary>
	/// Applies the same cooldown check as the base method.
	/// </summary>
	private bool CanShoot()
	{
		return (Time.time >= _shootTime);
	}
}
