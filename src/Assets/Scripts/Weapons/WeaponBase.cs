/*
 * Base weapon configured through public fields. Start finds the root Player, Fire spawns a
 * projectile prefab, plays effects and passes its stats to the BasicBullet, and CanShoot gates
 * firing on a cooldown timestamp.
 */
using UnityEngine;
using Offworld;

public class WeaponBase : MonoBehaviour 
{
	public float shootCooldown = 0;
	public float damage = 0;
	public float speed = 0;
	public float distance = 0;
	public float clipVolume = 1;
	public string projectile;
	public AudioClip clip;
	public GameObject particleEffect;

	protected Player player;
	protected float _shootTime = 0;
	
	private ParticleSystem pSystem;


	public void Start()
	{
		// A timestamp of 0 makes the weapon ready on its first Fire.
		_shootTime = 0;
		player = transform.root.GetComponent<Player>();
		
		if(particleEffect != null)
		{
			pSystem = particleEffect.GetComponent<ParticleSystem>();
		}
	}

	public virtual void Fire()
	{
		if(!CanShoot() && projectile != null)
		{
			return;
		}

		_shootTime = Time.time + shootCooldown;

		GameObject instantiates;
		if(OffworldData.multiplayer)
		{
			// The prefab path is "Projectiles/" plus projectile, and its rotation comes from the
			// root object rather than the weapon.
			instantiates = PhotonNetwork.Instantiate("Projectiles/" + projectile, transform.position, Quaternion.Euler(transform.root.localEulerAngles), 0); 
		}
		else
		{
			instantiates = (GameObject) Instantiate(Resources.Load("Projectiles/" + projectile), transform.position, Quaternion.Euler(transform.root.localEulerAngles)); 
		}

		if(OffworldData.playAudio && clip != null)
		{
			// The pitch varies randomly between 0.75 and 1.25 on each shot.
			player.aircraft.audio.pitch = 1+Random.Range(-0.25f, 0.25f);
			player.aircraft.audio.PlayOneShot(clip, 0.5f*clipVolume);
		}

		if(pSystem != null)
		{
			pSystem.Play();
		}

		// The spawned prefab must carry a BasicBullet.
		instantiates.GetComponent<BasicBullet>().SetOwner(transform.root.gameObject, player.GetID(), speed, damage, distance);
	}

	protected bool CanShoot()
	{
		return (Time.time >= _shootTime);
	}
}
