/*
 * Drives one aircraft, flown either by a human or as an NPC, offline or over Photon. Create sets
 * identity and weapons, and sets up the camera only for the local human. Each frame, network
 * upkeep runs first, then input and the aircraft update on the owning side. NPC AI runs only where
 * the NPC is owned, and in multiplayer only on the master client: Retarget picks a target, and
 * FollowTarget steers, avoids terrain and fires. Deaths and kills go to the GameManager, by RPC to
 * the master or by a local call.
 */
using UnityEngine;
using Offworld;

public class Player : Photon.MonoBehaviour
{
	public Aircraft				aircraft;
	public GameManager			manager;
	public NewCamera			cameraScript;
	
	private CapsuleCollider 	collider;
	
	/// <summary>
	/// OnDestroy reads this flag, and NetworkDestroy sets it before destroying, so the caller
	/// decides whether the manager is notified.
	/// </summary>
	private bool 				callOnDestroy = true;
	
	private float				_pointDistance;
	
	private float				mouseSensitivity = 0.025f;
	
	private Vector3 			correctPlayerPos = Vector3.zero;
	
	private bool 				isNPC = false;
	
	private int 				ID = -1;
	private Factions 			faction = Factions.Neutral;
	
	private float 				retargetTime = 3.0f;
	/// <summary>
	/// Retarget treats players between these distances as targets; closer ones are handled as
	/// collision risks.
	/// </summary>
	private float 				minDistance = 25.0f;
	private float 				maxDistance = 700.0f;
	
	/// <summary>
	/// FollowTarget slows down below the lower distance and speeds up above the upper one.
	/// </summary>
	private float 				minFollowDistance = 50.0f;
	private float				maxFollowDistance = 75.0f;
	
	private Vector2 			steerMouse;
	private Vector2 			steerJoystick;
	private Vector2 			totalSteer;
	
	private GameObject			npcTarget;
	private bool 				collisionAlert = false;
	
	private float 				retargetCooldown;
	
	private float				randomHorizontal;
	private float				randomVertical;
	private float				randomTime;
	
	/// <summary>
	/// Seconds of spawn protection. It counts down only on the owning side and blocks every damage
	/// path.
	/// </summary>
	private float 				immunityTime = 5.0f;
	
	public void Start()
	{
		if (!OffworldData.multiplayer)
		{
			GetComponent<PhotonView>().enabled = false;
		}
		
		manager = GameObject.Find("GameController").GetComponent<GameManager>();
		
		if (GetComponent<HeavyAircraft>() != null)
		{
			aircraft = GetComponent<HeavyAircraft>();
		}
		
		// Checked after the heavy type, so LightAircraft wins if both components exist.
		if (GetComponent<LightAircraft>() != null)
		{
			aircraft = GetComponent<LightAircraft>();
		}
		
		collider = GetComponent<CapsuleCollider>();
	}
	
	public void Create(bool npc, Factions faction, int ID, AircraftWeapon weapons, Ship type)
	{
		isNPC = npc;
		this.ID = ID;
		
		this.faction = faction;
		
		if (OffworldData.multiplayer)
		{
			// The RPC is buffered, so clients that join later still receive this player's
			// identity.
			photonView.RPC("SetPlayer", PhotonTargets.AllBuffered, new object[] { isNPC, (int)faction, ID });
		}
		else
		{
			SetPlayer(isNPC, (int)faction, ID);
		}
		
		// The aircraft is resolved here because Create may run before Start.
		if (aircraft == null)
		{
			aircraft = GetComponent<HeavyAircraft>();	
		}
		
		if (aircraft == null)
		{
			aircraft = GetComponent<LightAircraft>();	
		}
		
		PrepareWeapons(weapons, type);
		
		if (!photonView.isMine && OffworldData.multiplayer)
		{
			return;
		}	
		
		if (isNPC)
		{
			return;
		}
		
		_pointDistance = 100.0f;
		SetupCamera();
	}
	
	private void PrepareWeapons(AircraftWeapon weapons, Ship type)
	{
		switch (type)
		{
			// Heavy ships carry the secondary weapon in both slot 1 and slot 2.
			case Ship.Heavy:
				aircraft.SetWeapon(weapons.activePrimary, 0);
				aircraft.SetWeapon(weapons.activeSecondary, 1);
				aircraft.SetWeapon(weapons.activeSecondary, 2);	
			break;
			case Ship.Light:
				aircraft.SetWeapon(weapons.activePrimary, 0);
				aircraft.SetWeapon(weapons.activeSecondary, 1);	
			break;
		}
	}
	
	private void SetupCamera()
	{		
		cameraScript = GameObject.Find("Camera").GetComponent<NewCamera>();
		cameraScript.InitTarget(transform, _pointDistance);
	}
	
	private void SetColor(Factions faction)
	{
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.renderer != null)
			{
				for (int i = 0; i < child.renderer.materials.Length; i ++)
				{
					if (faction == Factions.Red)
					{
						child.renderer.materials[i].color = new Color(1.0f, 0.0f, 0.0f, 1);
					}
					else
					{
						child.renderer.materials[i].color = new Color(0.0f, 0.0f, 1.0f, 1);
					}
				}
			}
		}
	}
	
	private void Update()
	{
		UpdateNetwork();
		
		if (photonView.isMine || !OffworldData.multiplayer)
		{
			if (!isNPC)
			{
				UpdateInput();
			}
			
			aircraft.UnitUpdate();
		}
	}
	
	private void UpdateInput()
	{
		if (!Screen.lockCursor)
		{
			return;
		}
		
		// Mouse steering accumulates and holds its deflection, while joystick steering is
		// absolute. Their sum is clamped again, so mouse 0.6 plus joystick 0.7 gives 1.
		steerMouse += new Vector2
		(
			Input.GetAxis("Mouse X") * mouseSensitivity, 
			Input.GetAxis("Mouse Y") * mouseSensitivity
		);
		
		steerMouse = new Vector2
		(
			Mathf.Clamp(steerMouse.x, -1, 1),
			Mathf.Clamp(steerMouse.y, -1, 1)	
		);
		
		steerJoystick = new Vector2
		(
			Mathf.Clamp(OffworldInput.GetJoystickAxis("Axis X"), -1, 1),
			Mathf.Clamp(OffworldInput.GetJoystickAxis("Axis Y"), -1, 1)
		);
		
		totalSteer = new Vector2
		(
			Mathf.Clamp(steerMouse.x + steerJoystick.x, -1, 1),
			Mathf.Clamp(steerMouse.y + steerJoystick.y, -1, 1)
		);
		
		if (OffworldData.yInvert)
		{
			// Inversion applies only to the aircraft; the camera always gets the raw value.
			aircraft.Steer(totalSteer.x, totalSteer.y * -1.0f);
		}
		else
		{
			aircraft.Steer(totalSteer.x, totalSteer.y);
		}
		
		cameraScript.Steer(totalSteer.x, totalSteer.y);
		
		int rollDir = 0;
		// Holding both directions cancels to 0. The throttle below works the same way.
		if (OffworldInput.GetKeyboardButton("Tilt Left") || OffworldInput.GetJoystickButton("Tilt Left"))
		{
			rollDir -= 1;
		}
		if (OffworldInput.GetKeyboardButton("Tilt Right") || OffworldInput.GetJoystickButton("Tilt Right"))
		{
			rollDir += 1;
		}		
		
		aircraft.Roll(rollDir);
		
		float throttle = 0.0f;
		
		if (OffworldInput.GetKeyboardButton("Accelerate") || OffworldInput.GetJoystickButton("Accelerate"))
		{
			throttle += 1.0f;
		}
		if (OffworldInput.GetKeyboardButton("Deaccelerate") || OffworldInput.GetJoystickButton("Deaccelerate"))
		{
			throttle -= 1.0f;
		}
		
		throttle = Mathf.Clamp(throttle, -1.0f, 1.0f);
		
		aircraft.AlterSpeed(throttle);
		
		SetWeaponStand();
		
		if (OffworldInput.GetKeyboardButton("Fire") || OffworldInput.GetJoystickButton("Fire"))
		{
			aircraft.Fire(WeaponStandV2.primary);
		}
		
		if (Input.GetMouseButton(1))
		{
			aircraft.Fire(WeaponStandV2.secondary);
		}
	}
	
	private void SetWeaponStand()
	{
		int temporaryStand = (int)aircraft.WeaponStand;
		
		// Switching acts on button release. Left and right released in the same frame cancel out.
		if (OffworldInput.GetKeyboardButtonUp("Switch Weapon Left") || OffworldInput.GetJoystickButtonUp("Switch Weapon Left"))
		{
			temporaryStand -= 1;
		}
		if (OffworldInput.GetKeyboardButtonUp("Switch Weapon Right") || OffworldInput.GetJoystickButtonUp("Switch Weapon Right"))
		{
			temporaryStand += 1;
		}
		
		aircraft.SetWeaponStand(temporaryStand);
	}
	
	public void StartRandom()
	{
		// Random steering in the range -0.4 to 0.4 for 2 to 3 seconds. NPCs use it before their AI
		// starts and when an ally blocks the line of fire.
		randomHorizontal = Random.Range(-0.4f, 0.4f);
		randomVertical = Random.Range(-0.4f, 0.4f);
		
		randomTime = Random.Range(2.0f, 3.0f);
	}
	
	private void UpdateNetwork()
	{
		if (photonView.isMine || !OffworldData.multiplayer)
		{
			if (!isNPC)
			{
				// distance aka out of bounds
				if (Vector3.Distance(Vector3.zero, transform.position) > 1200)
				{
					// Passing false skips the manager registration in OnDestroy.
					NetworkDestroy(false);
				}
			}
		}
		
		if (!photonView.isMine && OffworldData.multiplayer)
		{
			// Remote copies close 5 * deltaTime of the gap to the last received position each
			// frame.
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);	
		}
		else 
		{
			if (immunityTime > 0.0f)
			{
				// Immunity counts down before the master-client check, so it runs on non-master
				// owners as well.
				immunityTime -= Time.deltaTime;
			}

			if (OffworldData.multiplayer)
			{
				if (!PhotonNetwork.isMasterClient)
				{
					return;	
				}
			}
			
			if (isNPC)
			{
				if (randomTime > 0)
				{
					randomTime -= Time.deltaTime;
					
					aircraft.Steer(randomHorizontal, randomVertical);
				}
				else
				{
					NPCUpdate();	
				}
			}
		}
	}
	
	private void NPCUpdate()
	{
		Retarget();		
		
		if (npcTarget != null)
		{
			FollowTarget();	
		}
	}
	
	private void Retarget()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		float distanceToTarget;
		GameObject nearestInFoV = null;
		GameObject nearest = null;
		
		float nearestDistance = maxDistance;
		
		collisionAlert = false;
		
		foreach(GameObject target in players)
		{	
			// Players more than 1000 units from the origin are ignored.
			if (Vector3.Distance(Vector3.zero, target.transform.position) > 1000)
			{
				continue;
			}

			Vector2 a = new Vector2(transform.position.x, transform.position.z);
			Vector3 forwardPoint = transform.TransformPoint(Vector3.forward);
			Vector2 b = new Vector2(forwardPoint.x, forwardPoint.z);
			Vector2 c = new Vector2(target.transform.position.x, target.transform.position.z);
			
			float deltaX = a.x - b.x;
			float deltaY = a.y - b.y;
			
			float alpha = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
			
			deltaX = a.x - c.x;
			deltaY = a.y - c.y;
			
			float gamma = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
			
			// beta is the target's horizontal bearing relative to this ship's heading, normalised
			// to 0-360, where 180 means dead ahead. So 135-225 is within 45 degrees of forward,
			// and 90-270 within 90 degrees.
			float beta = alpha - gamma + 180;
			
			while (beta > 360)
			{
				beta -= 360;
			}
			
			while (beta < 0)
			{
				beta += 360;
			}
			
			distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
			
			if (distanceToTarget >= minDistance && distanceToTarget <= maxDistance)
			{
				if (target.GetComponent<Player>().GetFaction() == faction)
				{
					continue;
				}
				
				if (beta > 135 && beta < 225)
				{
					// Both branches share nearestDistance, so a candidate is taken only if it is
					// closer than every earlier candidate of either kind.
					if (distanceToTarget < nearestDistance)
					{
						nearestInFoV = target;
						nearestDistance = distanceToTarget;
					}
				}
				else
				{
					if (distanceToTarget < nearestDistance)
					{
						nearest = target;
						nearestDistance = distanceToTarget;
					}
				}
			}
			else if (distanceToTarget < minDistance)
			{
				if (target.gameObject == gameObject)
				{
					continue;
				}
				
				// Close players are not filtered by faction. Those within two collider radii in
				// height and ahead raise collisionAlert and can become the target.
				if (target.transform.position.y < transform.position.y - collider.radius * 2 ||
				    target.transform.position.y > transform.position.y + collider.radius * 2)
				{
					continue;
				}
				
				if (beta > 90 && beta < 270)
				{
					collisionAlert = true;
					
					if (distanceToTarget < nearestDistance)
					{
						nearestInFoV = target;
						nearestDistance = distanceToTarget;
					}
				}
			}
		}
		
		// A target in view always replaces the current one. Otherwise the current target is kept,
		// or else the nearest enemy outside the view cone is used, or else the first enemy capital
		// ship.
		if (nearestInFoV != null)
		{
			npcTarget = nearestInFoV;
		}
		else
		{
			if (npcTarget == null)
			{
				if (nearest != null)
				{
					npcTarget = nearest;
				}
			}
			
			if (npcTarget == null)
			{
				GameObject[] capShips = GameObject.FindGameObjectsWithTag("CapitalShip");
				
				foreach (GameObject shipMain in capShips)
				{
					if (shipMain.GetComponent<CapitalShip>().faction != faction)
					{
						npcTarget = shipMain;
						break;
					}
				}
			}
		}
	}
	
	private bool CheckForCollision()
	{
		RaycastHit hit;
		
		// Casts a sphere of five collider radii, fifteen radii ahead, against the terrain-alert
		// layer. On a hit it steers with magnitude 3, sideways by the side the hit lies on and
		// vertically by the hit's height. Returning true makes callers skip their own steering.
		if (Physics.SphereCast(transform.position, collider.radius * 5, transform.forward, out hit, collider.radius * 15, (int)LayerMasks.terrainAlert))
		{
			Vector2 a = new Vector2(transform.position.x, transform.position.z);
			Vector3 forwardPoint = transform.TransformPoint(Vector3.forward);
			
			Vector2 b = new Vector2(forwardPoint.x, forwardPoint.z);
			Vector2 c = new Vector2(hit.point.x, hit.point.z);
			
			float deltaX = a.x - b.x;
			float deltaY = a.y - b.y;
			
			float alpha = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
			
			deltaX = a.x - c.x;
			deltaY = a.y - c.y;
			
			float gamma = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
			
			float beta = alpha - gamma + 180;
			
			while (beta > 360)
			{
				beta -= 360;
			}
			
			while (beta < 0)
			{
				beta += 360;
			}
			
			if (beta > 180)
			{
				aircraft.Steer(3, 0);
			}
			else
			{
				aircraft.Steer(-3, 0);
			}
			
			if (hit.point.y > transform.position.y)
			{
				aircraft.Steer(0, 3);
			}
			else
			{
				aircraft.Steer(0, -3);
			}
			
			return true;
		}
		return false;
	}
	
	private void FollowTarget()
	{
		if (npcTarget.GetComponent<Player>() != null)
		{
			// A target that shares this faction is dropped, and the next NPCUpdate picks again.
			if (npcTarget.GetComponent<Player>().faction == faction)
			{
				npcTarget = null;
				return;
			}
		}
		else if (npcTarget.GetComponent<CapitalShip>() != null)
		{
			if (npcTarget.GetComponent<CapitalShip>().faction == faction)
			{
				npcTarget = null;
				return;
			}
		}
		
		Vector2 a = new Vector2(transform.position.x, transform.position.z);
		Vector3 forwardPoint = transform.TransformPoint(Vector3.forward);
		
		Vector2 b = new Vector2(forwardPoint.x, forwardPoint.z);
		Vector2 c = new Vector2(npcTarget.transform.position.x, npcTarget.transform.position.z);
		
		float deltaX = a.x - b.x;
		float deltaY = a.y - b.y;
				
		float alpha = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
		
		deltaX = a.x - c.x;
		deltaY = a.y - c.y;
		
		float gamma = (Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg) - 180f;
		
		float beta = alpha - gamma + 180;
		
		while (beta > 360)
		{
			beta -= 360;
		}
		
		while (beta < 0)
		{
			beta += 360;
		}
		
		// The bearing offset is clamped to ±10 degrees and scaled to ±1. For example, beta 185
		// gives 0.5, and anything past 190 gives 1.
		float horizontalF = (Mathf.Clamp((beta - 180), -10, 10)) / 10;
		
		float alphaY = transform.position.y;
		float betaY = forwardPoint.y;
		float distanceY = Vector2.Distance(a, b);
		
		// Pitch angles come from height difference over horizontal distance. The forward point is
		// one unit ahead, so that distance is at most 1.
		alpha = (Mathf.Atan((betaY - alphaY) / distanceY) * Mathf.Rad2Deg) - 180f;
		
		alphaY = transform.position.y;
		betaY = npcTarget.transform.position.y;
		distanceY = Vector2.Distance(a, c);
		
		gamma = (Mathf.Atan((betaY - alphaY) / distanceY) * Mathf.Rad2Deg) - 180f;
		
		
		float vertical = alpha - gamma + 180;
		
		while (vertical > 360)
		{
			vertical -= 360;
		}
		
		while (vertical < 0)
		{
			vertical += 360;
		}
		
		float verticalF = Mathf.Clamp(vertical - 180, -10, 10) / 10;
		
		float distanceToTarget = Vector3.Distance(transform.position, npcTarget.transform.position);
		
		// With a collision alert the ship steers with the opposite signs from normal pursuit and
		// brakes fully.
		if (collisionAlert)
		{
			if (!CheckForCollision())
			{
				aircraft.Steer(horizontalF, -verticalF);
			}
			
			aircraft.AlterSpeed(-1);
		}
		else
		{
			bool directionallyFree = false;
			
			RaycastHit hit;
			
			// If an allied player is the first thing along the forward ray, the ship holds fire
			// and wanders with its random steering.
			if (Physics.Raycast(transform.position, transform.forward, out hit, maxDistance, (int)LayerMasks.collisionAlert))
			{
				if (hit.collider.transform.root.tag == "Player")
				{
					if (hit.collider.transform.root.GetComponent<Player>().GetFaction() == faction)
					{
						directionallyFree = true;
					}
				}
			}
			
			if (!directionallyFree)
			{
				if (!CheckForCollision())
				{
					aircraft.Steer(-horizontalF, verticalF);
					
					if (distanceToTarget < minFollowDistance)
					{
						aircraft.AlterSpeed(-0.3f);
					}
					else if (distanceToTarget > maxFollowDistance)
					{
						aircraft.AlterSpeed(0.3f);	
					}
				}
				
				float maxZone = 0.1f;
				
				// Fires when both factors are within ±0.1, which is about 1 degree off target,
				// even if terrain avoidance steered this frame.
				if ((horizontalF < maxZone && horizontalF > -maxZone)
				  && (verticalF < maxZone && verticalF > -maxZone))
				{
					aircraft.Fire(WeaponStandV2.primary);
				}
			}
			else
			{
				if (!CheckForCollision())
				{
					aircraft.Steer(randomHorizontal, randomVertical);
				}
			}
		}
	}
	
	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (!OffworldData.multiplayer)
		{
			return;	
		}
		
		if (aircraft == null)
		{
			aircraft = GetComponent<HeavyAircraft>();	
		}
		
		if (aircraft == null)
		{
			aircraft = GetComponent<LightAircraft>();	
		}
			
		// Position and rotation are read in the order they are written. Position is smoothed in
		// UpdateNetwork, while rotation applies at once.
		if (stream.isWriting)
		{
			stream.SendNext(transform.position);
			stream.SendNext(aircraft.GetRotation());
		}
		else
		{
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			aircraft.SetRotation((Vector3)stream.ReceiveNext());
			
			transform.eulerAngles = aircraft.GetRotation();
		}	
	}
	
	
	
	public void InflictDamage(float damage, int id)
	{
		// Hits are ignored for unassigned IDs, dead aircraft and during immunity. Only the hit
		// that takes health to 0 or below reports a kill.
		if (this.ID == -1 || id == -1)
		{
			return;
		}
		
		if (aircraft.health <= 0)
		{
			return;
		}
		
		if (immunityTime > 0.0f)
		{
			return;
		}
		
		aircraft.AlterHealth(damage);
		
		if (aircraft.health <= 0)
		{
			if (OffworldData.multiplayer)
			{
				manager.photonView.RPC("AddPlayerKill", PhotonTargets.MasterClient, new object[] { id, ID });
			}
			else
			{
				manager.LocalAddPlayerKill(id, ID);
			}
		}
	}
	
	[RPC]
	private void InflictDamage(float damage, int id, PhotonMessageInfo info)
	{
		if (this.ID == -1 || id == -1)
		{
			return;
		}
		
		// Only the owning client applies networked damage, so health changes in one place.
		if (!photonView.isMine)
		{
			return;
		}
		
		if (aircraft.health <= 0)
		{
			return;
		}
		
		if (immunityTime > 0.0f)
		{
			return;
		}

		aircraft.AlterHealth(damage);
		
		if (aircraft.health <= 0)
		{
			manager.photonView.RPC("AddPlayerKill", PhotonTargets.MasterClient, new object[] { id, ID });
		}
	}

	
	private void ExternalDeath(int reason)
	{
		if (OffworldData.multiplayer)
		{
			// Reason codes -1 and -2 come from OnTriggerEnter (environment and capital ship), and
			// -3 from CollisionDamage.
			manager.photonView.RPC("AddPlayerDeath", PhotonTargets.MasterClient, new object[] { ID, reason});
		}
		else
		{
			manager.LocalAddPlayerDeath(ID, reason);
		}
		
		aircraft.AlterHealth(aircraft.maxHealth);
	}
	
	private void CollisionDamage(float damage)
	{
		if (aircraft.health <= 0)
		{
			return;
		}
		
		if (immunityTime > 0.0f)
		{
			return;
		}
		
		aircraft.AlterHealth(damage);
		
		if (aircraft.health <= 0)
		{
			if (OffworldData.multiplayer)
			{
				manager.photonView.RPC("AddPlayerDeath", PhotonTargets.MasterClient, new object[] { ID, -3});
			}
			else
			{
				manager.LocalAddPlayerDeath(ID, -3);
			}
		}
	}
	
	[RPC]
	public void SetPlayer(bool npc, int faction, int ID)
	{
		this.isNPC = npc;
		// The faction arrives as an int because the RPC sends the enum cast to int.
		this.faction = (Factions)faction;
		
		this.ID = ID;
	}
	
	public bool IsNPC()
	{
		return isNPC;
	}

	public int GetID()
	{
		return ID;
	}
	
	public Factions GetFaction()
	{
		return faction;
	}
	
	private void OnDestroy()
	{
		if (!callOnDestroy)
		{
			return;
		}
		
		// In multiplayer, only the master client registers the destroyed player with the manager.
		if (!PhotonNetwork.isMasterClient && OffworldData.multiplayer)
		{
			return;
		}
		
		manager.RegisterNPC(ID, faction, transform.position, aircraft.GetRotation());
	}
	
	public void NetworkDestroy(bool callOnDestroy)
	{
		this.callOnDestroy = callOnDestroy;
		
		if (OffworldData.multiplayer)
		{
			// Removing buffered RPCs keeps later joiners from receiving this object's buffered
			// SetPlayer call.
			PhotonNetwork.RemoveRPCs(photonView);
			PhotonNetwork.Destroy(photonView.gameObject);
		}
		else
		{
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "TerrainAlert" || other.tag == "CollisionAlert")
		{
			return;
		}
		
		// Only the owning side handles contact, and only while alive.
		if ((!photonView.isMine && OffworldData.multiplayer) || aircraft.health <= 0)
		{
			return;
		}
		
		if (other.transform.root.tag == "Environment")
		{
			ExternalDeath(-1);
		}
		else if (other.transform.root.tag == "CapitalShip" || other.transform.root.tag == "CapitalComponent") 
		{
			ExternalDeath(-2);
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if (other.tag == "TerrainAlert" || other.tag == "CollisionAlert")
		{
			return;
		}
		
		if (other.transform.root.tag == "Player")
		{
			// Overlapping another player deals 25 damage per second, subject to CollisionDamage's
			// health and immunity checks. This runs on every client regardless of ownership.
			CollisionDamage(25 * Time.deltaTime);
		}
	}
}
