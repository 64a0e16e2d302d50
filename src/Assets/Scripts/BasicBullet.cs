/*
 * Moves a projectile forward each frame and raycasts across the step it is about to take. On a hit
 * it routes damage by the tag on the hit object's root, then removes itself, with or without an
 * explosion. SetOwner must be called after spawning to supply owner, speed, damage and range.
 * Copies owned by other clients only translate and never test hits.
 */
using UnityEngine;

using Offworld;

public class BasicBullet : Photon.MonoBehaviour 
{
	private GameObject _owner;
	protected int _ownerID;
	
	private float _projectileSpeed;
	private float _travelDistance;
	private float _maxTravelDistance;
	
	protected float _damage;
	
	public GameObject PFX;
	
	public void Start()
	{
		if (!OffworldData.multiplayer)
		{
			GetComponent<PhotonView>().enabled = false;
		}
	}
	
	private void Update () 
	{	
		if (!photonView.isMine && OffworldData.multiplayer)
		{
			TranslatePosition();
		}
		else
		{
			// Range is tracked as accumulated distance. For example, speed 100 over 0.02 s adds 2
			// units. Once past _maxTravelDistance the bullet is removed without an explosion.
			_travelDistance += _projectileSpeed * Time.deltaTime;
			
			if (_travelDistance > _maxTravelDistance)
			{
				DestroyBullet(false);
				return;
			}
			
			RaycastHit hit;
			
			// The ray only reaches as far as this frame's movement, so a hit means the bullet
			// would cross that surface before the next frame.
			if (Physics.Raycast(transform.position, transform.forward, out hit, _projectileSpeed * Time.deltaTime, (int)LayerMasks.noAlerts))
			{
				if (_owner == null)
				{
					TranslatePosition();
					return;
				}
				
				// The shooter and objects tagged MineCol are passed through, and the bullet keeps
				// flying.
				if (hit.transform.gameObject == _owner || hit.transform.tag == "MineCol")
				{
					TranslatePosition();
					return;
				}
				
				// In multiplayer, player damage is sent by RPC to the client that owns the hit
				// player. Cannons are damaged only offline, while capital ships are damaged
				// locally in both modes.
				if (OffworldData.multiplayer)
				{
					if (hit.transform.root.tag == "Player" || hit.transform.root.tag == "Enemy")
					{
						hit.transform.root.GetComponent<Player>().photonView.RPC("InflictDamage", hit.transform.root.GetComponent<Player>().photonView.owner, new object[] { _damage, _ownerID });
					}
				}
				else
				{
					if (hit.transform.root.tag == "Player" || hit.transform.root.tag == "Enemy")
					{
						hit.transform.root.GetComponent<Player>().InflictDamage(_damage, _ownerID);
					}
					
					if (hit.transform.root.tag == "Cannon")
					{
						hit.transform.root.GetComponent<Cannon>().InflictDamage(_damage);
					}
				}
				
				if (hit.transform.root.tag == "CapitalShip")
				{
					hit.transform.root.GetComponent<CapitalShip>().InflictDamage(_damage);
				}
				
				if (hit.transform.root.tag == "Mine")
				{
					Destroy(hit.transform.gameObject);
				}
				
				DestroyBullet(true);
			}
			else
			{
				TranslatePosition();
			}
		}
	}
	
	private void TranslatePosition()
	{
		transform.Translate(Vector3.forward * _projectileSpeed * Time.deltaTime);
	}
	
	public void SetOwner(GameObject owner, int id, float speed, float dmg, float maxTravelDistance)
	{
		_owner = owner;
		_ownerID = id;
		
		_maxTravelDistance = maxTravelDistance;
		_damage = dmg;
		_projectileSpeed = speed;
		
		// A zero speed becomes 1, so the bullet still moves and eventually exceeds its range.
		if (_projectileSpeed == 0.0f)
		{
			_projectileSpeed = 1.0f;
		}
	}
	
	public void DestroyBullet(bool _explosion)
	{
		if (PFX != null)
		{
			// The effect is detached before the bullet is destroyed, so its particles can fade out
			// for two seconds.
			PFX.transform.parent = null;
			PFX.GetComponent<ParticleSystem>().Stop();
			Destroy(PFX, 2.0f);
		}
		
		if (_explosion)
		{		
			GameObject tmp;
			if (OffworldData.multiplayer)
			{
				tmp = PhotonNetwork.Instantiate("ExplosionV1", transform.position, transform.rotation, 0);
			}
			else
			{
				tmp = (GameObject)Instantiate(Resources.Load("ExplosionV1"), transform.position, transform.rotation);
			}
			
			ParticleBase _pTemp = tmp.GetComponent<ParticleBase>();
			_pTemp.SetTime(0.7f);
		}
		
		if (OffworldData.multiplayer)
		{
			PhotonNetwork.Destroy(photonView.gameObject);
		}
		else
		{
			Destroy(gameObject);	
		}
	}
	
	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}
}
