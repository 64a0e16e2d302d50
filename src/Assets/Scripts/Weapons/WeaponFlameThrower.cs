/*
 * Works like the arrow cart. Start spawns a stopped Flamethrower particle child, Fire plays it
 * once per cooldown, and Update burns whatever lies in front while it plays.
 */
using UnityEngine;

using Offworld;

public class WeaponFlameThrower : WeaponBase 
{
	private ParticleSystem particles;

	private void Start()
	{
		string newProjectiles = "Projectiles/Flamethrower";

		GameObject instantiates;
		if(OffworldData.multiplayer)
		{
			instantiates = PhotonNetwork.Instantiate(newProjectiles, transform.position, Quaternion.Euler(transform.localEulerAngles), 0); 
		}
		else
		{
			instantiates = (GameObject) Instantiate(Resources.Load(newProjectiles), transform.position, transform.rotation); 
		}

		instantiates.transform.parent = transform;
		particles = instantiates.GetComponent<ParticleSystem>();
		particles.Stop();
		base.Start();
	}

	public override void Fire()
	{
		if(!CanShoot())
		{
			return;
		}

		_shootTime = Time.time + shootCooldown;

		particles.Play();

		if(OffworldData.playAudio && clip != null)
		{
			player.aircraft.audio.pitch = 1+Random.Range(-0.25f, 0.25f);
			player.aircraft.audio.PlayOneShot(clip, 0.2f*clipVolume);
		}
	}

	private void Update()
	{
		if(particles.isPlaying)
		{
			Ray r = new Ray(transform.position, transform.forward);

			// SphereCastAll does not sort hits by distance, so the first burnable in array order
			// is affected.
			RaycastHit[] rh = Physics.SphereCastAll(r, 7.5f, 15f);
			for(int i = 0; i < rh.Length; i++)
			{
				Unit unit = rh[i].transform.GetComponent<Unit>();
				if(unit != null)
				{
					unit.SetOnFire(damage*Time.deltaTime);
					// At most one target burns per frame, whether it is a Unit or a Wheat.
					break;
				}

				Wheat w = rh[i].transform.GetComponent<Wheat>();
				if(w != null)
				{
					// Wheat ignites without any damage value.
					w.SetOnFire();
					break;
				}
			}

		}	
	}
}
