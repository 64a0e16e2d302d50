/*
 * Aims a two-axis turret at the nearest visible player of another faction and fires projectiles on
 * a cooldown. SetupTurret arms it with a faction and 30 health, and until then Update does
 * nothing. Each frame Update picks a target and turns the rotateY yaw pivot and the rotateX pitch
 * pivot toward it at a capped rate. It fires once both axes are nearly aligned. InflictDamage
 * lowers health and restarts a respawn countdown, which the capital ship polls through IsDead and
 * CanRespawn before calling SetupTurret again.
 */
using UnityEngine;
using Offworld;

public class Cannon : Photon.MonoBehaviour {

	public Transform rotateY;
	public Transform rotateX;
	private Transform target;
	private Factions faction;
	private bool setup;
	private float health;
	private float respawnTimer;
	private float respawnTime = 40.0f;

	//turret stuff
	private float fireTimer = 0.0f;
	private float aimSpeed = 70.0f;

	//weapon stuff
	private string projectile = "Bullet";
	private float bulletDamage = 10.0f;
	private float bulletSpeed = 500.0f;
	private float bulletMaxDistance = 300.0f;
	private float fireCooldown = 3.0f;

	private ParticleSystem pfxSystem;
	private GameObject pfx;

	void Start () {
		if (!OffworldData.multiplayer) {
			this.GetComponent<PhotonView>().enabled = false;
		}
		pfx = Instantiate(Resources.Load("PFX/Fire")) as GameObject;
		pfx.transform.position = this.transform.position;
		pfx.transform.parent = this.transform;
		pfxSystem = pfx.GetComponent<ParticleSystem>();
		pfxSystem.Stop();
	}

	public void SetupTurret(Factions faction){
		setup = true;
		this.faction = faction;
		this.health = 30.0f;
		// SetupTurret is called straight after instantiation, before Start has created the effect,
		// so pfxSystem can still be null here.
		if (this.pfxSystem != null) {
			this.pfxSystem.Stop();
		}
	}

    void Update()
    {
        if (!setup)
        {
            return;
        }

        // Remote copies in multiplayer do not aim; their angles arrive through
        // OnPhotonSerializeView.
        if (OffworldData.multiplayer && !photonView.isMine){
			return;
        }

        if (rotateY == null || rotateX == null)
        {
            Debug.LogError("Cannon transforms are not assigned.");
            return;
        }

		if (IsDead()) {
			if(respawnTimer > 0.0f){
				respawnTimer -= Time.deltaTime;
			}
			return;
		}

		//Firetimer must be clamped.
		if (fireTimer < 0.0f) {
			fireTimer = 0.0f;
		}

		if (fireTimer > 0.0f) {
			fireTimer -= Time.deltaTime;
		}

		RaycastHit hit;
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");
		float maxDistance = bulletMaxDistance;
		// Keeps the closest qualifying player, because maxDistance shrinks to each accepted
		// distance. A player qualifies if it is of another faction, in range, and the line from
		// the barrel to its root hits nothing or hits that root first. If none qualifies, target
		// keeps its old value until a range check below clears it.
		for (int ta = 0; ta < targets.Length; ta++) {
			Player player = targets[ta].GetComponent<Player>();
			if(player.GetFaction() == this.faction){
				continue;
			}
			float dist = Vector3.Distance(this.transform.position, targets[ta].transform.position);
			if(dist < maxDistance){
				if(Physics.Linecast(this.rotateX.transform.position, player.transform.root.position, out hit, (int)LayerMasks.noAlerts)){
					if(hit.collider.transform.root != player.transform.root){
						continue;
					}
				}
				maxDistance = dist;
				target = player.transform;
			}
		}

		if (target != null && Vector3.Distance(this.transform.position, target.position) > bulletMaxDistance) {
			target = null;
		}

		if (target != null) {
			if (Vector3.Distance (rotateX.position, target.position) > bulletMaxDistance) {
				target = null;
				return;
			}
			// Atan2 of turret minus target gives the heading from target to turret, and
			// subtracting 180 degrees faces the target. A target straight along +z gives (0, -d),
			// so Atan2 returns 180 degrees and the yaw is 0.
			Vector2 me = new Vector2 (rotateY.position.x, rotateY.position.z);
			Vector2 tar = new Vector2 (target.position.x, target.position.z);

			float deltaX = me.x - tar.x;
			float deltaY = me.y - tar.y;
			
			float rotateYrad = Mathf.Atan2 (deltaX, deltaY);
			
			//Convert radians to degrees
			float rotateYdegree = (rotateYrad / Mathf.PI) * 180.0f - 180.0f;
			
			float distance = (rotateY.transform.eulerAngles.y - rotateYdegree) + 180;
			
			//Clamps it to fit 360 degrees.
			while (distance > 360) {
				distance -= 360;
			}
			while (distance < 0) {
				distance += 360;
			}
			
			// The turn rate is the error times 10, capped at aimSpeed. A 10 degree error gives
			// 100, clamped to 70 degrees per second, while a 3 degree error turns at 30.
			float y = Mathf.Clamp((distance - 180) * 10.0f, -aimSpeed, aimSpeed);
			
			//Setting the y-rotation value.
			rotateY.transform.eulerAngles = new Vector3(0.0f, rotateY.transform.eulerAngles.y - y * Time.deltaTime, 0.0f);

			// Atan2(range, height) is the angle from straight up, and minus 90 gives the pitch.
			// For example, range 100 and height 100 give -45.
			float dist = Vector2.Distance (new Vector2 (rotateX.position.x, rotateX.position.z), new Vector2 (target.position.x, target.position.z));
			deltaX = dist;
			deltaY = target.position.y - rotateX.position.y;
			
			rotateYrad = Mathf.Atan2 (deltaX, deltaY);
			
			//Convert radians to degrees
			rotateYdegree = (rotateYrad / Mathf.PI) * 180.0f - 90;
			
			distance = (rotateX.eulerAngles.x - rotateYdegree) + 180;
			
			//Clamps it to fit 360 degrees.
			while (distance > 360) {
				distance -= 360;
			}
			while (distance < 0) {
				distance += 360;
			}
			
			float x = Mathf.Clamp ((distance - 180) * 10.0f, -aimSpeed, aimSpeed);
			
			//Setting the x-rotation value.
			rotateX.transform.localEulerAngles = new Vector3 (rotateX.transform.localEulerAngles.x - x * Time.deltaTime, 0.0f, 0.0f);

			// Neither rate hit the clamp, so both aiming errors are under 7 degrees.
			if (y > -aimSpeed && y < aimSpeed && x > -aimSpeed && x < aimSpeed) {
				if (Physics.Raycast (rotateX.transform.position, rotateX.transform.forward, out hit, Vector3.Distance (rotateX.position, target.position), (int)LayerMasks.noAlerts)) {
					if (hit.collider.transform.root != target) {
							return;
					}
					
					// fireTimer was clamped at zero before this frame's decrement, so one added
					// cooldown lifts it above zero, giving one shot per cooldown.
					while(fireTimer <= 0){
						fireTimer += fireCooldown;
						GameObject bullet;
						if(OffworldData.multiplayer){
							bullet = PhotonNetwork.Instantiate("Projectiles/" + projectile, rotateX.transform.position, Quaternion.Euler(rotateX.transform.eulerAngles), 0);
						}
						else {
							bullet = Instantiate(Resources.Load("Projectiles/" + projectile), rotateX.transform.position, Quaternion.Euler(rotateX.transform.eulerAngles)) as GameObject;
						}
						bullet.GetComponent<BasicBullet>().SetOwner(transform.root.gameObject, -4, bulletSpeed, bulletDamage, bulletMaxDistance);
					}
				}
			}
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
		if (!OffworldData.multiplayer){
			return;
		}
        if (rotateY == null || rotateX == null)
        {
            Debug.LogError("Cannon transforms are not assigned.");
            return;
        }

        if (stream.isWriting)
        {
            stream.SendNext(rotateY.localEulerAngles.y);
            stream.SendNext(rotateX.localEulerAngles.x);
        }
        else
        {
            rotateY.transform.localEulerAngles = new Vector3(0, (float)stream.ReceiveNext(), 0);
            rotateX.transform.localEulerAngles = new Vector3((float)stream.ReceiveNext(), 0, 0);
        }
    }

	public void InflictDamage(float damage){
		if (!setup) {
			return;
		}

		if (this.health <= 0) {
			return;
		}
		// Each hit restarts the full countdown, even while alive. With 30 health, three hits of 10
		// kill it.
		this.respawnTimer = this.respawnTime;
		this.health -= damage;
		if (this.health < 0) {
			this.health = 0;
		}
		if(!this.pfxSystem.isPlaying){
			this.pfxSystem.Play();
		}
	}

	public bool CanRespawn(){
		return respawnTimer <= 0.0f;
	}

	public bool IsDead(){
		return health <= 0;
	}
}
