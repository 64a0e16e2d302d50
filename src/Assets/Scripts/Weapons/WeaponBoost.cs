/*
 * Uses the cooldown to trigger the aircraft's boost instead of firing a projectile.
 */
using UnityEngine;
using Offworld;

public class WeaponBoost : WeaponBase 
{
	public override void Fire()
	{
		if(!CanShoot())
		{
			return;
		}
		
		_shootTime = Time.time + shootCooldown;

		player.aircraft.ActivateBoost();
		
		if(OffworldData.playAudio && clip != null)
		{
			player.aircraft.audio.pitch = 1+Random.Range(-0.25f, 0.25f);
			player.aircraft.audio.PlayOneShot(clip, 0.2f*clipVolume);
		}
	}
}
