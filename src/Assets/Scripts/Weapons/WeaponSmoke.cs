/*
 * Releases a smoke cloud that stays parented to the weapon and lasts 10 seconds, once per
 * cooldown.
 */
using UnityEngine;
using Offworld;

public class WeaponSmoke : WeaponBase 
{	
	public void Start()
	{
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

		GameObject instantiates;
		if(OffworldData.multiplayer)
		{
			instantiates = PhotonNetwork.Instantiate("Projectiles/" + projectile, transform.position, Quaternion.Euler(transform.root.localEulerAngles), 0); 
		}
		else
		{
			instantiates = (GameObject) Instantiate(Resources.Load("Projectiles/" + projectile), transform.position, Quaternion.Euler(transform.root.localEulerAngles)); 
		}

		// Parenting makes the smoke follow the weapon as it moves.
		instantiates.transform.parent = transform;

		if(OffworldData.playAudio && clip != null)
		{
			player.aircraft.audio.pitch = 1+Random.Range(-0.25f, 0.25f);
			// The volume is fixed at 0.5 and ignores clipVolume.
			player.aircraft.audio.PlayOneShot(clip, 0.5f);
		}

		if(OffworldData.multiplayer)
		{
			// In multiplayer the 10-second lifetime goes to an added ParticleBase instead of
			// Destroy.
			instantiates.AddComponent<ParticleBase>().SetTime(10f);
		}
		else
		{
			Destroy(instantiates, 10f);
		}
	}
	
	private bool CanShoot()
	{
		return (Time.time >= _shootTime);
	}
}
