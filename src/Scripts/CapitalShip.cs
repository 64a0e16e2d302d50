/*
 * Places a faction's capital ship, keeps its turrets alive, stages the local player's next spawn
 * and removes the ship when its health is gone. SetupCapital, run as an RPC, sets the faction and
 * position and unlocks Update. On the master client or offline, Update fills each turret point
 * with a Cannon and revives dead ones. For a same-faction local player with no aircraft, it picks
 * a dock, shows a preview there and flies the camera to it; GetSpawnPoint later returns that dock.
 */
using UnityEngine;
using Offworld;

public class CapitalShip : Photon.MonoBehaviour {

    private bool setup;
    public Factions faction;
    private Factions derp;
    public Coordinate[] spawnPoints;
	public Coordinate[] turretPoints;
	private Cannon[] cannons;
	private GameObject previewShip;
	private int preview;
	private int chosenDock;
	private Vector3 cameraFromPosition;
	private float heightAdd;

	private CapitalComponent[] capitalComponents;
	private GameManager manager;
	private Camera camera;

	void Start () {
		if (!OffworldData.multiplayer) {
			this.GetComponent<PhotonView>().enabled = false;
		}
		this.manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
		this.camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		// -1 means no preview is shown, so the next frame without an aircraft builds one.
		this.preview = -1;
		this.cannons = new Cannon[this.turretPoints.Length];
		this.capitalComponents = new CapitalComponent[5];
	}

    [RPC]
    public void SetupCapital(int fact)
    {
        this.faction = (Factions)fact;
		this.name = "CapitalShip(" + this.faction + ")";
        if (this.faction == Factions.Red)
        {
            // Red sits at z = -700, and any other faction at z = 700.
            this.transform.position = new Vector3(0, 0, -700);
        }
        else
        {
            this.transform.position = new Vector3(0, 0, 700);
        }
        setup = true;
    }
	
	void Update () {
        if (!setup)
        {
            return;
        }

		if (PhotonNetwork.isMasterClient || !OffworldData.multiplayer) {
			for(int i = 0; i < this.cannons.Length; i++){
				if(this.cannons[i] == null){
					GameObject can;
					if(!OffworldData.multiplayer){
						can = Instantiate(Resources.Load("Cannon"), this.transform.TransformPoint(this.turretPoints[i].position), Quaternion.Euler(new Vector3(0.0f, -this.turretPoints[i].rotation, 0.0f))) as GameObject;
					}
					else {
						can = PhotonNetwork.Instantiate("Cannon", this.transform.TransformPoint(this.turretPoints[i].position), Quaternion.Euler(new Vector3(0.0f, -this.turretPoints[i].rotation, 0.0f)), 0);
					}
					this.cannons[i] = can.GetComponent<Cannon>();
					this.cannons[i].SetupTurret(this.faction);
				}
				else if(this.cannons[i].IsDead()){
					if(this.cannons[i].CanRespawn()){
						this.cannons[i].SetupTurret(this.faction);
					}
				}
			}
		}

		if (this.spawnPoints.Length <= 0) {
			Debug.LogError("Spawnpoints havent been set up on Capital Ship.");
			return;
		}

		if (this.manager.GetLocalPlayer() != null) {//Camera Chase settings
			if(this.manager.GetLocalPlayer().faction == this.faction){
				if(this.manager.GetLocalPlayer().player == null){
					// A changed aircraft choice, or preview reset to -1 after the player spawned,
					// picks a new dock and rebuilds the preview.
					if(this.preview != (int)this.manager.GetLocalPlayer().aircraftChoice){
						int rand = Random.Range(0, this.spawnPoints.Length);
						// With several docks it rerolls until the dock differs from the last one.
						// chosenDock starts at 0, so with three docks the first pick is 1 or 2.
						if(this.spawnPoints.Length > 1){
							while(rand == this.chosenDock){
								rand = Random.Range(0, this.spawnPoints.Length);
							}
							this.chosenDock = rand;
						}
						else {
							this.chosenDock = rand;
						}
						this.cameraFromPosition = this.camera.transform.position;
						this.preview = (int)this.manager.GetLocalPlayer().aircraftChoice;
						if(this.previewShip != null){
							Destroy(this.previewShip);
						}
						Vector3 position = this.transform.TransformPoint(this.spawnPoints[this.chosenDock].position);
						Quaternion rotation = Quaternion.Euler(this.transform.TransformDirection(0.0f, this.spawnPoints[this.chosenDock].rotation + this.transform.eulerAngles.y, 0.0f));
						this.previewShip = Instantiate(Resources.Load("ShipPreviews/" + OffworldData.teamSuffix[(int)this.manager.GetLocalPlayer().faction] + "_" + OffworldData.availableAircrafts[(int)this.manager.GetLocalPlayer().aircraftChoice] + "Preview"), position, rotation) as GameObject;
					}
					if(this.manager.GetKillCamTimer() <= 0){
						Vector3 spawnPosition = this.transform.TransformPoint(this.spawnPoints[this.chosenDock].position);
						// direction runs from the ship centre to the dock, and mult scales it to
						// 20 units, so the camera aims 20 units beyond the dock. A dock 100 units
						// out gives mult 0.2 and a target 120 units from the centre.
						Vector3 direction = this.transform.TransformPoint(this.spawnPoints[this.chosenDock].position) - this.transform.position;
						float mult = 20.0f / Vector3.Distance(spawnPosition, spawnPosition + direction);
						Vector3 target = (spawnPosition + direction * mult);
						float deltaX = spawnPosition.x - this.transform.position.x;
						float deltaY = spawnPosition.z - this.transform.position.z;
						
						float rotateYrad = Mathf.Atan2(deltaX, deltaY);
						
						//Convert radians to degrees
						float rotateYdegree = (rotateYrad / Mathf.PI) * 180.0f;

						
						deltaX = Vector3.Distance(target, spawnPosition);
						deltaY = target.y - spawnPosition.y;
						
						float rotateXrad = Mathf.Atan2(deltaX, deltaY);
						
						//Convert radians to degrees
						float rotateXdegree = (rotateXrad / Mathf.PI) * 180.0f * -1.0f + 90.0f;

						// Yaw from centre to dock minus 180 turns the camera back to face the
						// ship.
						Vector3 setAngle = new Vector3(rotateXdegree, rotateYdegree - 180, 0.0f);

						float maxHeight = Vector2.Distance(new Vector2(target.x, target.z), new Vector2(cameraFromPosition.x, cameraFromPosition.z));
						float distance = Vector2.Distance(new Vector2(target.x, target.z), new Vector2(this.camera.transform.position.x, this.camera.transform.position.z));

						// Fraction of the horizontal trip still left: 1 at the start, 0 on
						// arrival.
						float heightMultiplier = distance / maxHeight;


						// Last frame's lift is removed before the lerp and the new one is added
						// after, so the lerp follows the flat path and the arc is only an offset.
						// Sin(pi * fraction) peaks halfway: starting 200 units away, the camera
						// rises up to 20 units at the midpoint and is back to 0 on arrival.
						this.camera.transform.position = new Vector3(this.camera.transform.position.x, this.camera.transform.position.y - this.heightAdd, this.camera.transform.position.z);

						this.heightAdd = Mathf.Sin(Mathf.PI * heightMultiplier) * maxHeight / 10.0f;


						// Each frame covers 3 * deltaTime of the remaining gap, easing in as it
						// nears.
						this.camera.transform.position = Vector3.Lerp(camera.transform.position, target, 3 * Time.deltaTime);
						this.camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, Quaternion.Euler(setAngle), 3 * Time.deltaTime);


						this.camera.transform.position = new Vector3(this.camera.transform.position.x, this.camera.transform.position.y + this.heightAdd, this.camera.transform.position.z);
					}
				}
				else if(this.manager.GetLocalPlayer().player != null){//Destroy remaining aircraft and set variable so we can create a new aircraft after respawning.
					if(this.previewShip != null){
						Destroy(this.previewShip);
					}
					// Resetting preview lets the next death build a fresh dock and preview.
					this.preview = -1;
				}
			}
		}

		if (this.manager.GetCapitalHealth(this.faction) <= 0) {
			if(OffworldData.multiplayer){
				// This view's buffered RPCs are cleared before the object is destroyed across the
				// network.
				PhotonNetwork.RemoveRPCs(this.photonView);
				PhotonNetwork.Destroy(this.photonView.gameObject);
			}
			else {
				Destroy(this.gameObject);
			}
		}
	}

	void OnDestroy () {
		if (this.previewShip != null) {
			Destroy (this.previewShip);
		}
	}

	public Coordinate GetSpawnPoint(bool isNPC){
		Coordinate localCoords = new Coordinate();
		// With no docks the spawn falls back to the world origin facing yaw 0.
		if (spawnPoints.Length <= 0) {
			localCoords.position = Vector3.zero;
			localCoords.rotation = 0.0f;
		}
		else {
			Coordinate spawnPoint;
			if(!isNPC){
				// Players spawn at the dock their preview was shown at, while NPCs pick any dock.
				spawnPoint = this.spawnPoints[this.chosenDock];
			}
			else {
				spawnPoint = this.spawnPoints[Random.Range(0, this.spawnPoints.Length)];
			}
			localCoords.position = this.transform.TransformPoint (spawnPoint.position);
			localCoords.rotation = spawnPoint.rotation + this.transform.eulerAngles.y;
		}
		return localCoords;
	}

	public void InflictDamage(float damage){
		if (!setup) {
			return;
		}

		// Only the faction and amount are passed on; the ship keeps no health of its own.
		this.manager.LocalCapitalShipDamage((int)this.faction, damage);
	}

    void OnDrawGizmosSelected()
    {
        // Each point gets a sphere and a 1-unit line along its world yaw, using angle (yaw - 90) *
        // -1 in radians with cos for x and sin for z. So yaw 0 points to +z and yaw 90 to +x.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Vector3 position = this.transform.TransformPoint(spawnPoints[i].position);
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(position, 1.0f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(position,
                            new Vector3(position.x + Mathf.Cos((spawnPoints[i].rotation + this.transform.eulerAngles.y - 90.0f) * -1.0f * (Mathf.PI / 180)),
                                position.y,
                                position.z + Mathf.Sin((spawnPoints[i].rotation + this.transform.eulerAngles.y - 90.0f) * -1.0f * (Mathf.PI / 180))));
        }
		for (int i = 0; i < turretPoints.Length; i++) {
			Vector3 position = this.transform.TransformPoint(turretPoints[i].position);
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(position, 1.0f);
			Gizmos.color = Color.green;
			Gizmos.DrawLine(position, 
			                new Vector3(position.x + Mathf.Cos((turretPoints[i].rotation + this.transform.eulerAngles.y - 90.0f) * -1.0f * (Mathf.PI / 180)), 
			            position.y, 
			            position.z + Mathf.Sin((turretPoints[i].rotation + this.transform.eulerAngles.y - 90.0f) * -1.0f * (Mathf.PI / 180))));
		}
    }

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){

	}
}
