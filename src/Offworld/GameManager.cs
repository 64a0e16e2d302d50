/*
 * Runs a two-faction aircraft match, either offline or over Photon, and keeps the game state: the
 * roster of human and NPC GamePlayer entries, each team's remaining spawn resources, capital ship
 * health and the spawned aircraft. In multiplayer the master client owns this state. Each
 * LateUpdate it rebuilds the roster from the connected Photon players, fills each faction up to
 * ten with NPCs, rebuilds missing capital ships, spawns dead NPCs and checks for a team that has
 * lost. Whenever statusChanged is set, OnPhotonSerializeView sends a full snapshot, and clients
 * replace their roster with it. Respawns, chat and kill notices go through RPCs that only the
 * master answers or sends, and OnGUI draws score, targets, chat and fading kill notices. Offline,
 * the Local* methods do the same bookkeeping without any RPCs.
 */
using UnityEngine;
using System.Collections.Generic;
using Offworld;

public class GameManager : Photon.MonoBehaviour
{
    /// <summary>
    /// One roster slot for a human or NPC. ID is the key that GetGamePlayer(int) and Player.GetID()
    /// share. player is the live aircraft and stays null while the slot has nothing spawned, which
    /// is how respawn code tells that a slot is dead.
    /// </summary>
    public class GamePlayer
    {
        public Factions factionChoice; //This is set by the player client locally ONLY. This is not used anyway in the master client.
        public PhotonPlayer owner;
        public bool isNPC;
        public Factions faction;
        /// <summary>
        /// Null means no live aircraft. Update, UpdateNPCs, RecieveRespawn and RegisterNPC all test
        /// this before spawning anything.
        /// </summary>
        public Player player;
        public int ID;
        public string npcName;
        public int kills;
        public int deaths;
        public Ship aircraftChoice;
        public AircraftWeapon weaponChoice;

        /// <summary>
        /// Used by GetGamePlayerList for its copies. The -1 ID matches the "no ID" value that
        /// RegisterNPC and the scene aircraft sweep in CheckGamePlayers ignore.
        /// </summary>
        public GamePlayer()
        {
            ID = -1;
            player = null;
        }
        public GamePlayer(PhotonPlayer owner, Factions faction, bool isNPC, int id)
        {
            this.owner = owner;
            this.isNPC = isNPC;
            this.faction = faction;
            player = null;
            ID = id;
        }
        /// <summary>
        /// Leaves owner null, so lookups that match by owner (GetGamePlayer(PhotonPlayer),
        /// GetLocalPlayer in multiplayer) can never find a slot built this way.
        /// </summary>
        public GamePlayer(Factions faction, bool isNPC, int id)
        {
            this.isNPC = isNPC;
            this.faction = faction;
            player = null;
            ID = id;
        }
    }

    /// <summary>
    /// Links one Photon connection to the faction it picked. Neutral means no pick yet, and
    /// CheckGamePlayers only creates a GamePlayer for a connection once its faction is not Neutral.
    /// </summary>
    public class ObservedPhotonPlayer
    {
        public PhotonPlayer player;
        public Factions faction;

        /// <summary>
        /// Offline, Start adds one entry built this way with no Photon player, so that
        /// playerFaction has an index 0 to read and set.
        /// </summary>
        public ObservedPhotonPlayer(Factions faction)
        {
            player = null;
            this.faction = faction;
        }
        public ObservedPhotonPlayer(PhotonPlayer player, Factions faction)
        {
            this.player = player;
            this.faction = faction;
        }
    }

    /// <summary>
    /// One coloured text fragment. A kill notice is a row of these drawn side by side, which lets
    /// killer, verb and victim have different colours.
    /// </summary>
    struct NotificationContent
    {
        public string text;
        public Color color;

        public NotificationContent(Color color, string text)
        {
            this.text = text;
            this.color = color;
        }
    }

    struct ChatMessage
    {
        /// <summary>
        /// Set to the master's Time.time when it relays the message, so every client sorts by the
        /// same clock.
        /// </summary>
        public float timeStamp;
        public string sender;
        public string content;
    }

    struct KillNotification
    {
        /// <summary>
        /// Holds the moment the notice expires, not when it was made (Time.time + 3). Update
        /// removes the notice after this time, and OnGUI fades it out during its last second.
        /// </summary>
        public float creationTime;
        public List<NotificationContent> content;
    }
    /// <summary>
    /// Next free roster ID. Each CreateNewPlayer call uses it and then adds one. Clients overwrite
    /// it from the master's snapshot.
    /// </summary>
    private int playerNumber; //a number to keep track of the player numbers we've had so far
    private bool hasUpdatedStream; //used to communicate to client scripts if a photon stream has been sent, as there's some info they need BEFORE they spawn the player

    /// <summary>
    /// Every entry of this list is read at index 0 by playerFaction. CheckGamePlayers rebuilds the
    /// list each master LateUpdate, keeping the faction already chosen by each connection that is
    /// still there.
    /// </summary>
    public List<ObservedPhotonPlayer> observedConnections = new List<ObservedPhotonPlayer>(); //used to relate each connected photon player to a faction.

    //Keeping track of each player, as well as NPCs in general.
    private List<GamePlayer> gamePlayers = new List<GamePlayer>();

    /// <summary>
    /// Dirty flag. Any change to roster, resources or health sets it, and the next serialize write
    /// sends a full snapshot and clears it. While it is false, only the flag itself is sent.
    /// </summary>
    private bool statusChanged; //used to hold back resource states for a bit and if we are to send a photon packet.

    /*
    When the game manager starts up it does HEAVY steps.
    */
    void Awake()
    {
        // A scene launched without going through the menu is sent back to scene 0.
        if (OffworldData.startFromMenu == false)
        {
            Application.LoadLevel(0);
        }

        if (OffworldData.multiplayer == true)//MULTIPLAYER
        {
            // Multiplayer without a live connection cannot play, so it returns to the menu and
            // stops the setup here.
            if (PhotonNetwork.connected == false)
            {
                if (OffworldData.multiplayer == true)
                {
                    Application.LoadLevel(0);
                    return;
                }
            }
            else
            {
                // Turns Photon message dispatch back on, so RPCs and stream data that arrive for
                // this scene are processed.
                PhotonNetwork.isMessageQueueRunning = true;
            }
        }
        else //SINGLEPLAER
        {
            // Offline there is no room, so the PhotonView is switched off and
            // OnPhotonSerializeView and the RPCs stay idle.
            this.GetComponent<PhotonView>().enabled = false;
        }

        // Marker textures drawn by TargetingGUI: the heavy one for Heavy aircraft and every enemy
        // capital, the light one for other targets.
        targetLightTexture = (Texture2D)Resources.Load("Interface/LightTarget");
        targetHeavyTexture = (Texture2D)Resources.Load("Interface/HeavyTarget");

        // Fills Weapons.weapons. WeaponSelect and UpdateNPCs look up default loadouts there, so
        // this has to happen before the first frame.
        Weapons.Init();
    }

    void Start()
    {
        // The names must be filled before the first LateUpdate, because UpdateNPCNames copies them
        // into the roster every frame.
        SetNPCNames();
        LevelBuilder.Load();
        if (OffworldData.multiplayer == false)
        {
            // Offline match setup: one observed connection with no Photon player and a Neutral
            // faction, then a restart that resets resources, health and timers.
            observedConnections.Add(new ObservedPhotonPlayer(Factions.Neutral));
            RestartMatch();
        }
    }

    void SetNPCNames()
    {
        npcNames[0] = "Hung";
        npcNames[1] = "Ten Shao";
        npcNames[2] = "Chou Ling";
        npcNames[3] = "Shinjo";

        npcNames[4] = "Fei Li";
        npcNames[5] = "Nurong";
        npcNames[6] = "Tengu";
        npcNames[7] = "Taoshi";

        npcNames[8] = "Leven";
        npcNames[9] = "Anji";
        npcNames[10] = "Zhi";
        npcNames[11] = "Kun";

        npcNames[12] = "Shen";
        npcNames[13] = "Xin Tao";
        npcNames[14] = "Subetai";
        npcNames[15] = "Shan'ze";

        npcNames[16] = "Mokimo";
        npcNames[17] = "Liao";
        npcNames[18] = "Pang";
        npcNames[19] = "Umber";
    }

    void Update()
    {

        // Fullscreen
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Return))
        {
            // Ctrl+Enter toggles fullscreen through the shared settings helper.
            OffworldData.SetFullScreen();
        }

        //Exiting early
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            // In multiplayer, leaving the room raises OnLeftRoom, and that callback is what loads
            // scene 0. The return skips the rest of this frame's input handling.
            if (OffworldData.multiplayer)
            {
                PhotonNetwork.LeaveRoom();
            }
            else
            {
                Application.LoadLevel(0);
            }
            return;
        }

        //Targeting System
        TargetingSystem();

        //This whole area could be boolians for respawnplayer for example of whether we should do it or not
        if (GetLocalPlayer() != null) //If we have a local player car.
        {
            // Space asks for a respawn only while the local slot has no aircraft and its team has
            // resources left. In multiplayer the master checks the countdown and resources again
            // in RequestRespawn before answering.
            if (Input.GetKeyDown(KeyCode.Space) && GetLocalPlayer().player == null && teamResources[(int)GetLocalPlayer().faction] > 0)
            {
                if (OffworldData.multiplayer)
                {
                    photonView.RPC("RequestRespawn", PhotonTargets.MasterClient);
                }
                else
                {
                    LocalRespawn();
                }
            }

            // While alive, the kill cam timer is held at its full length (3 s) and the victory
            // window is hidden. After a death it counts down to 0 and then stays there, so
            // GetKillCamTimer reads 3 → 0 over the three seconds after death.
            if (GetLocalPlayer().player != null)
            {
                showVictoryWindow = false;
                killCamTimer = killCamDuration;
            }
            else
            {
                if (killCamTimer < 0)
                {
                    killCamTimer = 0;
                }
                if (killCamTimer > 0)
                {
                    killCamTimer -= Time.deltaTime;
                }
            }

            // A dead player gets the cursor back so the interface can be used.
            if (GetLocalPlayer().player == null)
            {
                if (Screen.lockCursor == true)
                {
                    Screen.lockCursor = false;
                }
            }

            // Once flying again, releasing the left mouse button locks the cursor back for flight
            // control.
            if (GetLocalPlayer().player != null && Screen.lockCursor == false)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    Screen.lockCursor = true;
                }
            }
        }
        else//no local player, free roaming camera
        {

            // With no local slot the camera orbits the origin at 3 degrees per second. It is
            // placed at the origin, tilted 20 degrees down with the current yaw, then moved 900
            // units backward along its own axis, so it circles at radius 900 while facing the
            // centre.
            cameraAngle += Time.deltaTime * 3;

            while (cameraAngle > 360)
            {
                cameraAngle -= 360f;
            }

            Camera.main.transform.position = new Vector3(0, 0, 0);
            Camera.main.transform.eulerAngles = new Vector3(20f, cameraAngle, 0);
            Camera.main.transform.Translate(0, 0f, -900f);
        }
        // Escape always frees the cursor, whatever the player state.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Screen.lockCursor = false;
        }

        // These timers are set by ClientRestart and count down here. They may end slightly below
        // zero, which is why the checks elsewhere use > 0 or <= 0 and never == 0.
        if (capitalImmunityTimer > 0)
        {
            capitalImmunityTimer -= Time.deltaTime;
        }

        //Keeping track of player respawn countdown.
        if (respawnCountdownTimer > 0)
        {
            respawnCountdownTimer -= Time.deltaTime;
        }

        if (spawnCostTimer > 0)
        {
            spawnCostTimer -= Time.deltaTime;
        }

        // Walks backward so RemoveAt does not shift an entry that has not been checked yet.
        for (int i = killNotifications.Count - 1; i >= 0; i--)
        {
            if (Time.time > killNotifications[i].creationTime)
            {
                killNotifications.RemoveAt(i);
            }
        }
    }

    void LateUpdate()
    {
        // Runs on every client, not only the master, because NPC names come from roster positions
        // and are never sent in the snapshot.
        UpdateNPCNames();
        // Everything below changes authoritative state, so in multiplayer only the master client
        // runs it.
        if (PhotonNetwork.isMasterClient == false && OffworldData.multiplayer)
        {
            return;
        }
        // Order matters: capital ships exist before the roster is reconciled, victory is judged
        // before NPCs spawn, and SpawnPlayerFromCapital needs a CapitalShip of the right faction
        // to spawn from.
        CheckCapitalShips();
        CheckGamePlayers();
        CheckTeamSizes(); //Check per NPC spawn.
        UpdateNPCs();
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, once per GUI event. ChatSystem depends on this to
        // see the Return key event.
        ChatSystem();
        ScoreScreen();
        TargetingGUI();
        WeaponSelect();

        //Kill notices code.
        if (killNotifications.Count > 0)
        {
            // Kill notices are listed top-left inside a 500x250 group, one horizontal row each.
            GUI.BeginGroup(new Rect(25, 25, 500, 250));
            for (int i = 0; i < killNotifications.Count; i++)
            {
                GUILayout.BeginHorizontal();
                for (int q = 0; q < killNotifications[i].content.Count; q++)
                {
                    Color tempColor = killNotifications[i].content[q].color;
                    // Alpha is the time left before expiry, clamped to 0–1. Example: expiry 10.0
                    // and Time.time 9.4 give alpha 0.6, so each notice fades only in its last
                    // second.
                    tempColor.a = Mathf.Clamp(killNotifications[i].creationTime - Time.time, 0, 1);
                    GUI.color = tempColor;
                    GUILayout.Label(killNotifications[i].content[q].text);
                }
                GUILayout.EndHorizontal();
            }

            GUI.EndGroup();
            // Resets the shared GUI colour so later GUI code is not drawn faded.
            GUI.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// While the local player is dead and has no loadout yet, it gets the default loadout for its
    /// chosen aircraft. Weapons.weapons must hold an entry for that Ship with at least one
    /// secondary weapon, because the first secondary becomes the active one.
    /// </summary>
    void WeaponSelect()
    {
        if (GetLocalPlayer() != null)
        {
            if (GetLocalPlayer().player == null && GetLocalPlayer().weaponChoice == null)
            {
                //Set weapons to default of chosen aircraft
                AircraftWeapon cWeapon = Weapons.weapons.Find(w => w.ship == GetLocalPlayer().aircraftChoice);
                GetLocalPlayer().weaponChoice = new AircraftWeapon();
                GetLocalPlayer().weaponChoice.activePrimary = cWeapon.activePrimary;
                GetLocalPlayer().weaponChoice.primaryWeapons = cWeapon.primaryWeapons;
                GetLocalPlayer().weaponChoice.secondaryWeapons = cWeapon.secondaryWeapons;
                GetLocalPlayer().weaponChoice.activeSecondary = GetLocalPlayer().weaponChoice.secondaryWeapons[0];
            }
        }
    }

    public void ScoreScreen()
    {
        // showScoreScreen is public and is switched from outside this class.
        if (showScoreScreen == true)
        {
            //First, we make a copy of our gameplayers.
            List<GamePlayer> playerTally = new List<GamePlayer>();
            // Sorting works on a copy so the roster order stays as it is. UpdateNPCNames ties
            // names to positions, and offline GetLocalPlayer reads index 0.
            for (int i = 0; i < gamePlayers.Count; i++)
            {
                playerTally.Add(gamePlayers[i]);
            }

            //Next, we sort it by our ranking formual. (kills- deaths)
            //lambda function
            playerTally.Sort((y, x) => (x.kills - x.deaths).CompareTo(y.kills - y.deaths));

            //Next we draw to the screen all of the componenets.
            for (int i = 0; i < playerTally.Count; i++)
            {
                //Naming convention.
                string playerName = PhotonNetwork.player.name;
                // Offline the human row uses the local Photon name, in multiplayer it uses the
                // owner's name, and NPC rows always use the roster name.
                if (OffworldData.multiplayer)
                {
                    playerName = playerTally[i].owner.name;
                }
                if (playerTally[i].isNPC)
                {
                    playerName = playerTally[i].npcName;
                }
                // Blue rows are light blue and Red rows red. Any other faction keeps the colour of
                // the previous row.
                if (playerTally[i].faction == Factions.Blue)
                {
                    GUI.color = new Color(0f, 0.4f, 1f, 1f);
                }
                if (playerTally[i].faction == Factions.Red)
                {
                    GUI.color = Color.red;
                }

                // Rows are 20 px apart starting at y 230, with name, kills, deaths and net score
                // in columns at x 100, 200, 250 and 300.
                GUI.Label(new Rect(100, 230 + 20 * i, 200, 25), "" + playerName);
                GUI.Label(new Rect(200, 230 + 20 * i, 200, 25), "" + playerTally[i].kills);
                GUI.Label(new Rect(250, 230 + 20 * i, 200, 25), "" + playerTally[i].deaths);
                GUI.Label(new Rect(300, 230 + 20 * i, 200, 25), "" + (playerTally[i].kills - playerTally[i].deaths));
            }

            GUI.color = Color.white;
        }
    }

    void TargetingGUI()
    {
        // The marker is drawn only while a target is set and the local aircraft exists. In any
        // other case the else branch clears the target.
        if (targetedPlayer != null && GetLocalPlayer().player != null)
        {

            // All bearings are worked out on the XZ plane. angle is the aircraft's heading, from
            // its position to a point one unit ahead.
            Vector2 playerPosition = new Vector2(GetLocalPlayer().player.transform.position.x, GetLocalPlayer().player.transform.position.z);
            Vector3 playerForwardPoint = GetLocalPlayer().player.transform.TransformPoint(Vector3.forward);
            Vector2 playerForwardPosition = new Vector2(playerForwardPoint.x, playerForwardPoint.z);

            Vector2 enemyPosition = new Vector2(targetedPlayer.transform.position.x, targetedPlayer.transform.position.z);

            float xdif;
            float ydif;
            xdif = (playerPosition.x - playerForwardPosition.x);
            ydif = (playerPosition.y - playerForwardPosition.y);
            // Both angles use Atan2 of (self minus other), then subtract 180, so each one is the
            // bearing toward the other point in degrees.
            float angle = Mathf.Atan2(xdif, ydif) * Mathf.Rad2Deg - 180;

            xdif = (playerPosition.x - enemyPosition.x);
            ydif = (playerPosition.y - enemyPosition.y);
            float angle2 = Mathf.Atan2(xdif, ydif) * Mathf.Rad2Deg - 180;
            // combined is 180 when the target is straight ahead and 0 or 360 when it is straight
            // behind. Example: heading 0 and bearing 180 give 0 - 180 + 180 = 0, which is behind.
            float combined = angle - angle2 + 180;
            while (combined > 360)
            {
                combined -= 360;
            }
            while (combined < 0)
            {
                combined += 360;
            }
            Vector3 enemyScreenPoint = Camera.main.WorldToScreenPoint(targetedPlayer.transform.position);
            enemyScreenPoint.x = Mathf.Clamp(enemyScreenPoint.x, 0, Screen.width);
            enemyScreenPoint.y = Mathf.Clamp(enemyScreenPoint.y, 0, Screen.height);

            // More than 90 degrees off the nose counts as behind. For such targets the marker is
            // pushed to the screen edge opposite its projected x, and its y is flipped.
            if (combined > 270 || combined < 90)//behind us
            {
                if (enemyScreenPoint.x < Screen.width / 2)
                {
                    enemyScreenPoint.x = Screen.width;
                }
                else
                    if (enemyScreenPoint.x >= Screen.width / 2)
                {
                    enemyScreenPoint.x = 0;
                }

                enemyScreenPoint.y = Screen.height - enemyScreenPoint.y;
            }

            string playerName = "Player";
            if (OffworldData.multiplayer)
            {
                playerName = targetedPlayer.photonView.owner.name;
            }
            if (GetGamePlayer(targetedPlayer.GetID()).isNPC)
            {
                playerName = GetGamePlayer(targetedPlayer.GetID()).npcName;
            }

            Color tempColor = GUI.color;
            GUI.color = Color.black;
            // Screen points count y upward while GUI rects count downward, hence Screen.height -
            // y. The name is drawn 30 px below the marker.
            GUI.Label(new Rect(enemyScreenPoint.x - 20, Screen.height - enemyScreenPoint.y + 30, 100, 30), playerName);
            GUI.color = tempColor;

            // Heavy aircraft get the heavy marker and all others the light one, centred on the
            // projected point.
            Texture2D aircraftTexture = GetGamePlayer(targetedPlayer.GetID()).aircraftChoice == Ship.Heavy ? targetHeavyTexture : targetLightTexture;

            GUI.DrawTexture(new Rect(enemyScreenPoint.x - aircraftTexture.width / 2, Screen.height - enemyScreenPoint.y - aircraftTexture.height / 2, aircraftTexture.width, aircraftTexture.height), aircraftTexture, ScaleMode.ScaleToFit, true);
            GUI.color = Color.white;
        }
        else
        {
            // Clearing here makes the next T press in TargetingSystem start from index 0 again.
            targetedPlayer = null;
            targetIndex = -1;
        }

        if (GetLocalPlayer() == null)
        {
            return;
        }

        if (GetLocalPlayer().player == null)
        {
            return;
        }

        // Marks every enemy capital ship, using the same behind-the-nose test and edge pinning as
        // the targeted player. Capitals of the local player's own faction are skipped.
        for (int i = 0; i < capitalShips.Length; i++)
        {
            if (capitalShips[i] != null)
            {
                if (capitalShips[i].faction != playerFaction)
                {
                    Vector2 playerPosition = new Vector2(GetLocalPlayer().player.transform.position.x, GetLocalPlayer().player.transform.position.z);
                    Vector3 playerForwardPoint = GetLocalPlayer().player.transform.TransformPoint(Vector3.forward);
                    Vector2 playerForwardPosition = new Vector2(playerForwardPoint.x, playerForwardPoint.z);

                    Vector2 enemyPosition = new Vector2(capitalShips[i].transform.position.x, capitalShips[i].transform.position.z);

                    float xdif;
                    float ydif;
                    xdif = (playerPosition.x - playerForwardPosition.x);
                    ydif = (playerPosition.y - playerForwardPosition.y);
                    float angle = Mathf.Atan2(xdif, ydif) * Mathf.Rad2Deg - 180;

                    xdif = (playerPosition.x - enemyPosition.x);
                    ydif = (playerPosition.y - enemyPosition.y);
                    float angle2 = Mathf.Atan2(xdif, ydif) * Mathf.Rad2Deg - 180;
                    float combined = angle - angle2 + 180;
                    while (combined > 360)
                    {
                        combined -= 360;
                    }
                    while (combined < 0)
                    {
                        combined += 360;
                    }
                    Vector3 enemyScreenPoint = Camera.main.WorldToScreenPoint(capitalShips[i].transform.position);
                    enemyScreenPoint.x = Mathf.Clamp(enemyScreenPoint.x, 0, Screen.width);
                    enemyScreenPoint.y = Mathf.Clamp(enemyScreenPoint.y, 0, Screen.height);

                    if (combined > 270 || combined < 90)//behind us
                    {
                        if (enemyScreenPoint.x < Screen.width / 2)
                        {
                            enemyScreenPoint.x = Screen.width;
                        }
                        else
                            if (enemyScreenPoint.x >= Screen.width / 2)
                        {
                            enemyScreenPoint.x = 0;
                        }

                        enemyScreenPoint.y = Screen.height - enemyScreenPoint.y;
                    }

                    string playerName = "Enemy Capital";
                    Color tempColor = GUI.color;
                    GUI.color = Color.black;
                    GUI.Label(new Rect(enemyScreenPoint.x - 50, Screen.height - enemyScreenPoint.y + 30, 100, 30), playerName);
                    GUI.color = tempColor;
                    GUI.DrawTexture(new Rect(enemyScreenPoint.x - targetHeavyTexture.width / 2, Screen.height - enemyScreenPoint.y - targetHeavyTexture.height / 2, targetHeavyTexture.width, targetHeavyTexture.height), targetHeavyTexture, ScaleMode.ScaleToFit, true);
                    GUI.color = Color.white;
                }
            }
        }
    }

    void ChatSystem()
    {

        // Offline there is no chat, and nothing is drawn for it.
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        // Return works as a toggle. The first press opens input with an empty line, the second
        // closes it and sends. Typing "/rd" instead spawns a networked DebugSphere at the origin.
        if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return)
        {
            if (isChatting == false)
            {
                isChatting = true;
                chatInput = string.Empty;
            }
            else
            {
                isChatting = false;
                if (chatInput.ToLower() == "/rd")
                {
                    PhotonNetwork.Instantiate("DebugSphere", Vector3.zero, Quaternion.identity, 0);
                }
                else if (chatInput != string.Empty)
                    photonView.RPC("SendChatMessage", PhotonTargets.MasterClient, chatInput);
                chatInput = string.Empty;
            }
        }

        GUI.color = Color.black;
        // After ReceiveChatMessage sorts the list, index 0 is the newest message. Messages stack
        // upward from 55 px above the bottom edge.
        for (int i = 0; i < chatMessages.Count; i++)
        {
            GUI.Label(new Rect(10, Screen.height - 55 - 20 * i, 800, 30), chatMessages[i].sender + ": " + chatMessages[i].content);

        }
        GUI.color = Color.white;
        GUI.SetNextControlName("ChatInputField");
        // Input is limited to 50 characters.
        chatInput = GUI.TextField(new Rect(10, Screen.height - 30, Screen.width / 3, 20), chatInput, 50);
        // A named box placed off screen at y -50 gives focus somewhere to go, so that keys do not
        // type into the field while chat is closed.
        GUI.SetNextControlName("ChatUnfocusField");
        GUI.Box(new Rect(0, -50, 15, 15), string.Empty);
        if (isChatting)
        {
            GUI.FocusControl("ChatInputField");
        }
        else
        {
            GUI.FocusControl("ChatUnfocusField");
        }
    }

    /// <summary>
    /// Each T press moves to the next object tagged Player, wrapping around, and then skips
    /// aircraft of the local faction. At most one full lap is scanned: with no enemies the target
    /// stays as it was, and with no objects nothing is indexed.
    /// </summary>
    void TargetingSystem()
    {
        if (Input.GetKeyDown(KeyCode.T) && GetLocalPlayer() != null)
        {
            GameObject[] objects = GameObject.FindGameObjectsWithTag("Player");
            // Example: with 3 objects and targetIndex 2, the index becomes 3, wraps to 0, and the
            // scan starts there.
            targetIndex++;

            if (targetIndex >= objects.Length)
            {
                targetIndex = 0;
            }
            int count = objects.Length;
            while (count > 0)
            {
                count--;
                if (objects[targetIndex].GetComponent<Player>().GetFaction() == GetLocalPlayer().faction)
                {
                    targetIndex++;
                    if (targetIndex >= objects.Length)
                    {
                        targetIndex = 0;
                    }
                }
                else
                {
                    targetedPlayer = objects[targetIndex].GetComponent<Player>();
                    return;
                }
            }
        }
    }

    void UpdateNPCNames()
    {
        //First, update npc names from a consistant list of names to stop from conflicting player names. assign similat names
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            // The name follows the roster position, not the ID, so it can change when
            // CheckGamePlayers reorders or removes entries. npcNames has 20 slots, one per
            // possible position.
            gamePlayers[i].npcName = npcNames[i];
        }
    }

    void UpdateNPCs()
    {
        // During the post-restart countdown (respawnCountdown, 3 s) no NPC spawns.
        if (respawnCountdownTimer > 0) //no respawning yet.
        {
            return;
        }
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].isNPC)
            {
                if (gamePlayers[i].player == null)
                {
                    //The AI doesn't get a say in aircraft type or weapons. Right now its randomized between both aircraft. Player hasn't chosen yet, so we can force it.
                    if (teamResources[(int)gamePlayers[i].faction] > 0)
                    {
                        // The int overload of Random.Range excludes its upper bound, so this picks
                        // Ship value 0 or 1.
                        gamePlayers[i].aircraftChoice = (Ship)(Random.Range(0, 2));//only two aircrafts right now
                        AircraftWeapon cWeapon = Weapons.weapons.Find(w => w.ship == gamePlayers[i].aircraftChoice);
                        gamePlayers[i].weaponChoice = new AircraftWeapon();
                        gamePlayers[i].weaponChoice.activePrimary = cWeapon.activePrimary;
                        // The active secondary copied here is replaced two lines later by the
                        // first secondary in the list.
                        gamePlayers[i].weaponChoice.activeSecondary = cWeapon.activeSecondary;
                        gamePlayers[i].weaponChoice.primaryWeapons = cWeapon.primaryWeapons;
                        gamePlayers[i].weaponChoice.secondaryWeapons = cWeapon.secondaryWeapons;

                        gamePlayers[i].weaponChoice.activeSecondary = gamePlayers[i].weaponChoice.secondaryWeapons[0];
                        // Spawns during the cost window after a restart are free. spawnCostTimer
                        // starts at 6 s and the countdown at 3 s, so NPCs that spawn between
                        // seconds 3 and 6 take no resource.
                        if (spawnCostTimer <= 0)
                        {
                            teamResources[(int)gamePlayers[i].faction]--;
                        }
                        SpawnPlayerFromCapital(true, gamePlayers[i].ID, gamePlayers[i].faction);
                        // The aircraft choice and the resource count changed, so clients get a new
                        // snapshot.
                        statusChanged = true;
                    }
                }
            }
        }
    }

    public void RestartMatch()
    {
        // Indices 0 and 1 are the two playing factions, the same values cast to Factions
        // elsewhere. Each team gets 100 resources and 15000 capital health again.
        for (int i = 0; i < 2; i++)//All resources belong to MasterClient
        {
            teamResources[i] = startingResources; //Reset all of the team resources numbers.
            capitalShipHealth[i] = capitalStartingHealth; //Reset the player's capital's health.
        }

        // Scores are zeroed, but the roster is kept.
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            gamePlayers[i].kills = 0;
            gamePlayers[i].deaths = 0;
        }

        // restartClients travels in the next snapshot, and each client that reads it as true runs
        // ClientRestart. The writer clears it after sending, so it fires once.
        restartClients = true;
        statusChanged = true;

        ClientRestart(); //Most of the code in this function is the same regardless if we are offline or not, I put it in the Client's jurisdiction, since it does deal alot with the local player.
    }

    void ClientRestart()
    {
        // Starts the post-restart windows: 10 s of capital immunity, a 3 s respawn block and 6 s
        // of free spawns.
        capitalImmunityTimer = capitalImmunity;
        respawnCountdownTimer = respawnCountdown;
        spawnCostTimer = (respawnCountdown + 3f);

        // Offline, every live aircraft, both the local one and the NPCs, is destroyed so the match
        // starts empty.
        if (OffworldData.multiplayer == false)
        {
            if (GetLocalPlayer() != null)
            {
                if (GetLocalPlayer().player != null)
                {
                    GetLocalPlayer().player.NetworkDestroy(false);
                }
            }
            for (int i = 0; i < gamePlayers.Count; i++)
            {
                if (gamePlayers[i].isNPC && gamePlayers[i].player != null)
                {
                    gamePlayers[i].player.NetworkDestroy(false);
                }
            }
        }
        else
        {
            if (GetLocalPlayer() != null)
            {
                if (GetLocalPlayer().player != null)
                {
                    // The aircraft's buffered RPCs are removed before it is destroyed, so players
                    // who join later do not replay them.
                    PhotonNetwork.RemoveRPCs(GetLocalPlayer().player.photonView);
                    PhotonNetwork.Destroy(GetLocalPlayer().player.photonView.gameObject);
                }
            }
            // Only the master destroys NPCs, and only the ones it owns. Other clients destroy just
            // their own aircraft.
            if (PhotonNetwork.isMasterClient) //all NPC should be owned by master client.
            {
                for (int i = 0; i < gamePlayers.Count; i++)
                {
                    if (gamePlayers[i].isNPC && gamePlayers[i].player != null && gamePlayers[i].owner == PhotonNetwork.player)
                    {
                        gamePlayers[i].player.NetworkDestroy(false);
                    }
                }
            }
        }
    }

    void CheckTeamSizes()
    {
        // Victory is only possible once a team has run out of resources, so the count is skipped
        // while both teams still have some.
        if (teamResources[0] > 0 && teamResources[1] > 0)
        {
            return;
        }

        int playersOnRed = 0;
        int playersOnBlue = 0;
        {
            // Counts live aircraft per faction. Humans take their faction from their roster slot,
            // and NPCs from the aircraft component.
            GameObject[] playerObjects = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject g in playerObjects)
            {
                Player component = g.GetComponent<Player>();
                if (component.IsNPC() == false)
                {
                    if (GetGamePlayer(component.GetID()).faction == Factions.Red)
                    {
                        playersOnRed++;
                    }
                    else if (GetGamePlayer(component.GetID()).faction == Factions.Blue)
                    {
                        playersOnBlue++;
                    }
                }
                else
                {
                    if (component.GetFaction() == Factions.Red)
                    {
                        playersOnRed++;
                    }
                    else if (component.GetFaction() == Factions.Blue)
                    {
                        playersOnBlue++;
                    }
                }
            }
        }

        if (playersOnRed > 0 && playersOnBlue > 0)
        {
            return;
        }

        // A team loses when it has no aircraft and no resources left. Example: Red has 0 resources
        // and no aircraft while Blue still flies, so TeamVictory(Blue) runs, and TeamVictory
        // restarts the match.
        if (playersOnRed <= 0 && teamResources[(int)Factions.Red] <= 0)
        {
            TeamVictory(Factions.Blue);
        }
        if (playersOnBlue <= 0 && teamResources[(int)Factions.Blue] <= 0)
        {
            TeamVictory(Factions.Red);
        }
        // If neither side has anything flying, the match restarts even though no victory was
        // declared in this branch.
        if (playersOnRed <= 0 && playersOnBlue <= 0)
        {
            RestartMatch();
        }
    }

    /// <summary>
    /// Returns the faction with fewer roster members, or the opposite of the larger one. Example:
    /// red 3 and blue 2 give Blue. A tie picks 0 or 1 at random. With onlyHumans, NPC slots are not
    /// counted.
    /// </summary>
    Factions GetSmallestTeam(bool onlyHumans)
    {
        int blue = 0;
        int red = 0;

        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].isNPC == true && onlyHumans == true)
            {
                continue;
            }

            if (gamePlayers[i].faction == Factions.Red)
            {
                red++;
            }
            else if (gamePlayers[i].faction == Factions.Blue)
            {
                blue++;
            }
        }

        if (red > blue)
        {
            return Factions.Blue;
        }

        if (blue > red)
        {
            return Factions.Red;
        }

        return (Factions)Random.Range(0, 2);
    }

    void TeamVictory(Factions faction)
    {
        // In multiplayer every client, the master included, gets VictoryMessage. Offline the
        // window flag is set here and the "Interface" object is told to open its window directly.
        if (OffworldData.multiplayer == true)
        {
            photonView.RPC("VictoryMessage", PhotonTargets.All, (int)faction);
        }
        else
        {
            showVictoryWindow = true;
            winningFaction = faction;
            Debug.Log("Game manager victory window");
            InterfaceScript interfaceScript = GameObject.Find("Interface").GetComponent<InterfaceScript>();
            interfaceScript.VictoryWindow();
        }

        // The restart follows at once, so the next snapshot carries restartClients to every
        // client.
        RestartMatch();
    }

    void CheckCapitalShips()
    {
        for (int i = 0; i < 2; i++)
        {
            // Rebuilds a capital ship for each faction whose object is missing while its health is
            // above zero. A capital at zero health is only rebuilt after RestartMatch resets its
            // health.
            if (capitalShips[i] == null && GetCapitalHealth((Factions)i) > 0)
            {
                if (OffworldData.multiplayer == true)
                {
                    // The prefab path is "CapitalShips/" plus the team suffix plus "_CapitalShip".
                    // SetupCapital is buffered, so players who join later also get the capital's
                    // setup.
                    capitalShips[i] = PhotonNetwork.Instantiate("CapitalShips/" + OffworldData.teamSuffix[i] + "_CapitalShip", Vector3.zero, Quaternion.identity, 0).GetComponent<CapitalShip>();
                    capitalShips[i].photonView.RPC("SetupCapital", PhotonTargets.AllBuffered, i);
                }
                else
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("CapitalShips/" + OffworldData.teamSuffix[i] + "_CapitalShip"), Vector3.zero, Quaternion.identity);
                    capitalShips[i] = go.GetComponent<CapitalShip>();
                    capitalShips[i].SetupCapital(i);
                }
            }
        }
    }

    void CheckGamePlayers()
    {
        //Check the photon connected players, see if a player has connected.

        List<ObservedPhotonPlayer> tempObserved = new List<ObservedPhotonPlayer>(); // temporary array used to update connections.

        //Get pre existing connections.
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            // Step 1: observedConnections is rebuilt to match the current Photon player list.
            // Existing entries keep their chosen faction, new connections come in as Neutral, and
            // departed ones drop out.
            bool previouslyObserved = false;
            for (int q = 0; q < observedConnections.Count; q++)
            {
                if (observedConnections[q].player == PhotonNetwork.playerList[i])
                {
                    tempObserved.Add(observedConnections[q]);
                    previouslyObserved = true;
                    break;
                }
            }
            if (previouslyObserved)
            {
                continue;
            }

            //this adds new PHOTON connections.
            tempObserved.Add(new ObservedPhotonPlayer(PhotonNetwork.playerList[i], Factions.Neutral));
        }

        observedConnections = tempObserved;

        //There are new PHOTON client connections. We need to create GAMEPLAYERS with these new connections. There might be people who disconnected, and they'll be deleted in the next step.
        List<GamePlayer> tempGamePlayers = new List<GamePlayer>();

        //First we are going to store the preexisting GamePlayers, which would not have been stored if we didnt loop through this way.
        for (int i = 0; i < observedConnections.Count; i++)
        {
            for (int q = 0; q < gamePlayers.Count; q++)
            {
                if (gamePlayers[q].isNPC)
                {
                    continue;
                }
                if (gamePlayers[q].owner == observedConnections[i].player)
                {
                    tempGamePlayers.Add(gamePlayers[q]);
                    break;
                }
            }
        }

        // Step 3: connections with no human slot get one, but only once they have picked a
        // faction. A Neutral connection keeps waiting, and statusChanged is still set.
        for (int i = 0; i < observedConnections.Count; i++)
        {
            bool newObservedConnection = true;
            for (int q = 0; q < gamePlayers.Count; q++)
            {
                if (gamePlayers[q].isNPC)
                {
                    continue;
                }
                if (gamePlayers[q].owner == observedConnections[i].player)
                {
                    newObservedConnection = false;
                    break;
                }
            }
            if (newObservedConnection)
            {
                if (observedConnections[i].faction != Factions.Neutral)
                {
                    tempGamePlayers.Add(CreateNewPlayer(observedConnections[i].player, observedConnections[i].faction, false));
                    //After this part, once the game player is created, we do not need to add new players. We can just find the existing entry.
                }
                statusChanged = true;
            }
        }

        //Adding the NPC after we add Player Connections
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].isNPC)
            {
                tempGamePlayers.Add(gamePlayers[i]);
            }
        }
        gamePlayers = tempGamePlayers;

        //Now we check to even out the player balance with NPCs. The max is 10. Count players in game now.
        int redCount = 0;
        int blueCount = 0;
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].faction == Factions.Red)
            {
                redCount++;
            }
            else if (gamePlayers[i].faction == Factions.Blue)
            {
                blueCount++;
            }
        }

        // Example: Red has 2 humans and 8 NPCs (10) and a third human joins, so red counts 11 and
        // change is -1. One red NPC is removed from the end of the list.
        int[] change = { 10 - redCount, 10 - blueCount };
        for (int i = 0; i < 2; i++)
        {
            if (change[i] > 0)
            {
                for (int q = 0; q < change[i]; q++)
                {
                    // New NPC slots are owned by the master's own Photon player.
                    gamePlayers.Add(CreateNewPlayer(PhotonNetwork.player, (Factions)i, true));
                }
                statusChanged = true;
            }
            else if (change[i] < 0)
            {
                // Scans from the end, removing NPCs of this faction and destroying their aircraft.
                // The scan stops when index reaches 0, so the first entry is never examined.
                int index = gamePlayers.Count - 1;
                while (change[i] < 0)
                {
                    if (gamePlayers[index].isNPC && (int)gamePlayers[index].faction == i)
                    {
                        if (gamePlayers[index].player != null)
                        {
                            gamePlayers[index].player.NetworkDestroy(false);
                        }
                        gamePlayers.RemoveAt(index);
                        change[i]++;
                    }
                    index--;
                    if (index == 0)
                    {
                        break;
                    }
                }
                statusChanged = true;
            }
        }

        //Make sure there are no sharesies (multiple GamePlayers with the same ID). This isn't usually scene during runtime, but happens ALL THE TIME when the scene starts, where two clients can create a GamePlayer because there is no connection between them. We open up a GamePlayer list for the surviving companion, and delete any object that shares ID's.
        List<int> survivingIDs = new List<int>();
        List<bool> survivingIDUsed = new List<bool>();
        for (int i = gamePlayers.Count - 1; i >= 0; i--)
        {
            if (!survivingIDs.Contains(gamePlayers[i].ID))
            {
                survivingIDs.Add(gamePlayers[i].ID);
                survivingIDUsed.Add(false);
            }
            else
            {
                if (gamePlayers[i].player != null)
                {
                    gamePlayers[i].player.NetworkDestroy(false);
                }
                gamePlayers.RemoveAt(i);
            }
        }

        //Every player object has a player ID. We look for players missing the GamePlayer entries in gamePlayers, and clear them.
        GameObject[] levelPlayers = GameObject.FindGameObjectsWithTag("Player");
        for (int i = levelPlayers.Length - 1; i >= 0; i--)
        {
            Player currentPlayer = levelPlayers[i].GetComponent<Player>();
            if (currentPlayer.GetID() != -1)
            {
                bool shouldRemoveCp = true;
                for (int q = 0; q < survivingIDs.Count; q++)
                {
                    if (currentPlayer.GetID() == survivingIDs[q])
                    {
                        if (!survivingIDUsed[q])
                        {
                            survivingIDUsed[q] = true;
                            GetGamePlayer(survivingIDs[q]).player = currentPlayer;
                            shouldRemoveCp = false;
                        }
                    }
                }
                if (shouldRemoveCp)
                {
                    currentPlayer.NetworkDestroy(false);
                }
            }
        }
    }

    GamePlayer CreateNewPlayer(Factions faction, bool isNPC)
    {
        // IDs are never reused within a session: each new slot takes the current counter, and the
        // counter moves on.
        GamePlayer result = new GamePlayer(faction, isNPC, playerNumber);
        playerNumber++;
        return result;
    }

    GamePlayer CreateNewPlayer(PhotonPlayer owner, Factions faction, bool isNPC)
    {
        GamePlayer result = new GamePlayer(owner, faction, isNPC, playerNumber);
        playerNumber++;
        return result;
    }

    /// <summary>
    /// Master-only, multiplayer-only. It takes over an existing roster slot that has no aircraft,
    /// marks it as an NPC owned by the master, and spawns its aircraft at the given position and
    /// rotation. Unknown IDs and slots that already have an aircraft are ignored.
    /// </summary>
    public void RegisterNPC(int id, Factions faction, Vector3 position, Vector3 rotation)
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }
        if (PhotonNetwork.isMasterClient == false && OffworldData.multiplayer == true)
        {
            return;
        }
        if (id == -1)
        {
            return;
        }

        GamePlayer currentPlayer = GetGamePlayer(id);

        if (currentPlayer == null)
        {
            return;
        }

        if (currentPlayer.player != null)
        {
            return;
        }

        currentPlayer.isNPC = true;
        currentPlayer.owner = PhotonNetwork.player;

        // The prefab is "Ships/" + team suffix + "_" + aircraft name + "Aircraft", built from the
        // slot's faction and aircraft choice. The faction passed in is only used in the Create
        // call.
        GameObject aircraftObject = PhotonNetwork.Instantiate("Ships/" + OffworldData.teamSuffix[(int)(GetGamePlayer(id).faction)] + "_" + OffworldData.availableAircrafts[(int)GetGamePlayer(id).aircraftChoice] + "Aircraft", position, Quaternion.identity, 0);
        currentPlayer.player = aircraftObject.GetComponent<Player>();
        currentPlayer.player.Create(true, faction, id, GetGamePlayer(id).weaponChoice, GetGamePlayer(id).aircraftChoice);
        currentPlayer.player.aircraft.SetRotation(rotation);
        statusChanged = true;
    }

    void SpawnPlayerFromCapital(bool isNPC, int ID, Factions faction)
    {
        // In multiplayer only the master may spawn NPCs. Humans spawn their own aircraft on their
        // own client.
        if (isNPC == true && PhotonNetwork.isMasterClient == false && OffworldData.multiplayer == true)
        {
            return;
        }

        // Uses the first capital of the matching faction to get a spawn point and yaw. If no
        // capital of that faction exists, nothing spawns.
        GameObject[] ships = GameObject.FindGameObjectsWithTag("CapitalShip");
        foreach (GameObject ship in ships)
        {
            if (ship.GetComponent<CapitalShip>().faction == faction)
            {
                Coordinate spawnPosition = ship.GetComponent<CapitalShip>().GetSpawnPoint(isNPC);
                Vector3 position = spawnPosition.position;
                Quaternion rotation = Quaternion.Euler(new Vector3(0, spawnPosition.rotation, 0));

                GameObject temp;

                if (OffworldData.multiplayer)
                {
                    temp = PhotonNetwork.Instantiate("Ships/" + OffworldData.teamSuffix[(int)(GetGamePlayer(ID).faction)] + "_" + OffworldData.availableAircrafts[(int)GetGamePlayer(ID).aircraftChoice] + "Aircraft", position, rotation, 0);
                }
                else
                {
                    temp = (GameObject)Instantiate(Resources.Load("Ships/" + OffworldData.teamSuffix[(int)(GetGamePlayer(ID).faction)] + "_" + OffworldData.availableAircrafts[(int)GetGamePlayer(ID).aircraftChoice] + "Aircraft"), position, rotation);
                }

                GetGamePlayer(ID).player = temp.GetComponent<Player>();
                GetGamePlayer(ID).player.Create(isNPC, faction, ID, GetGamePlayer(ID).weaponChoice, GetGamePlayer(ID).aircraftChoice);

                if (isNPC == false)//If a player. We need to toggle damping and orbit controls.
                {
                    // A human spawn restarts the camera script so it follows the new aircraft.
                    Camera.mainCamera.GetComponent<NewCamera>().Start();
                }
                else
                {

                    // NPC aircraft start through the Player component's random start instead of
                    // camera setup.
                    GetGamePlayer(ID).player.StartRandom();
                }
                break;
            }
        }
    }

    #region RPCs

    [RPC]
    void VersionCheck(string version, PhotonMessageInfo info)
    {
        // Only the master's version is trusted. Any client whose gameVersion differs leaves the
        // room, and OnLeftRoom then returns it to the menu.
        if (info.sender != PhotonNetwork.masterClient)
        {
            return;
        }

        if (version != OffworldData.gameVersion)
        {
            PhotonNetwork.LeaveRoom();
        }
    }

    [RPC]
    void FactionSelect(int faction, PhotonMessageInfo info)
    {
        for (int i = 0; i < observedConnections.Count; i++)
        {
            // A faction is accepted only while the connection is still Neutral, so it can be set
            // once. The chosen side must also still have at least one NPC slot, which the new
            // human will later push out in CheckGamePlayers.
            if (observedConnections[i].player == info.sender && observedConnections[i].faction == Factions.Neutral)//stops ppl from switching factions midgame
            {
                int aiCount = 0;
                for (int q = 0; q < gamePlayers.Count; q++)
                {
                    if ((int)gamePlayers[q].faction == faction && gamePlayers[q].isNPC)
                    {
                        aiCount++;
                    }
                }
                if (aiCount > 0)
                {
                    observedConnections[i].faction = (Factions)faction;
                }
                break;
            }
        }
    }

    [RPC]
    void RequestRespawn(PhotonMessageInfo info)
    {
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // The master repeats the countdown and resource checks, so a client cannot respawn early
        // or on an empty team.
        if (respawnCountdownTimer > 0)
        {
            return;
        }

        int faction = (int)GetGamePlayer(info.sender).faction;
        if (teamResources[faction] > 0)
        {
            // As with NPCs, the team pays one resource only after the free window after a restart
            // has passed.
            if (spawnCostTimer <= 0)
            {
                teamResources[faction]--;
            }
            // The reply goes only to the requesting client, which spawns its own aircraft in
            // RecieveRespawn.
            photonView.RPC("RecieveRespawn", info.sender);
            statusChanged = true;
        }
    }

    [RPC]
    void RecieveRespawn(PhotonMessageInfo info)
    {
        // Only a reply sent by the master is acted on. The client checks again that it has a slot,
        // no aircraft and no running countdown before spawning.
        if (info.sender != PhotonNetwork.masterClient)
        {
            return;
        }

        if (GetLocalPlayer() == null)
        {
            return;
        }

        if (GetLocalPlayer().player != null)
        {
            return;
        }

        if (respawnCountdownTimer > 0)
        {
            return;
        }

        SpawnPlayerFromCapital(false, GetLocalPlayer().ID, GetLocalPlayer().faction);

        Screen.lockCursor = true;
    }

    [RPC]
    void VictoryMessage(int faction, PhotonMessageInfo info)
    {
        // Only sets state. The interface reads showVictoryWindow and winningFaction to show the
        // result.
        showVictoryWindow = true;
        winningFaction = (Factions)faction;
    }

    [RPC]
    public void CapitalShipDamage(int component, int faction, float damage)
    {
    }

    [RPC]
    void AddPlayerKill(int killer, int victim, PhotonMessageInfo info)
    {
        // Kills with killer -1 or victim -1 are ignored, and so are self-kills. Other negative
        // killer codes pass through: they give no kill credit but still add a death.
        if (killer == -1)//loony
        {
            return;
        }
        if (victim == -1)
        {
            return;
        }

        if (killer == victim)//self kill)
        {
            return;
        }

        // Kills are only counted on the master, and the master then broadcasts the notice.
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        if (killer >= 0)
        {
            // Kill credit is only given across factions. A same-faction kill still adds a death
            // and is shown as "betrayed".
            if (GetGamePlayer(victim).faction != GetGamePlayer(killer).faction)
            {
                GetGamePlayer(killer).kills++;
            }
        }

        GetGamePlayer(victim).deaths++;
        photonView.RPC("SendKillNotification", PhotonTargets.All, killer, victim);
        statusChanged = true;
    }

    [RPC]
    void AddPlayerDeath(int victim, int reason, PhotonMessageInfo info)
    {
        if (victim == -1)
        {
            return;
        }

        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // Only the client that owns the victim's slot may report that slot's death. reason is
        // passed on in the killer position using the negative cause codes.
        if (GetGamePlayer(victim).owner != info.sender)
        {
            return;
        }
        GetGamePlayer(victim).deaths++;
        photonView.RPC("SendKillNotification", PhotonTargets.All, reason, victim);
        statusChanged = true;
    }

    [RPC]
    void SendKillNotification(int killer, int victim, PhotonMessageInfo info)
    {
        // Notices are only accepted from the master, and every client builds its own text from its
        // roster.
        if (info.sender != PhotonNetwork.masterClient)
        {
            return;
        }

        KillNotification newKillNotice = new KillNotification();
        // Each notice shows for 3 seconds. This version is a single black fragment, unlike the
        // coloured offline version.
        newKillNotice.creationTime = Time.time + 3f;
        newKillNotice.content = new List<NotificationContent>();

        string victimString = string.Empty;
        if (GetGamePlayer(victim).isNPC)
        {
            victimString = GetGamePlayer(victim).npcName;
        }
        else
        {
            victimString = GetGamePlayer(victim).owner.name;
        }

        if (killer >= 0 && victim >= 0)
        {
            string killerString = string.Empty;
            if (GetGamePlayer(killer).isNPC)
            {
                killerString = GetGamePlayer(killer).npcName;
            }
            else
            {
                killerString = GetGamePlayer(killer).owner.name;
            }


            string deathMethod = "killed";
            if (GetGamePlayer(killer).faction == GetGamePlayer(victim).faction)
            {
                deathMethod = "betrayed";
            }


            newKillNotice.content.Add(new NotificationContent(Color.black, killerString + " " + deathMethod + " " + victimString));
        }
        else if (killer < 0) // -1 is rock, -2 is capital ship, -3 is general collision
        {
            if (killer == -1)
            {
                newKillNotice.content.Add(new NotificationContent(Color.black, victimString + " flew into a rock"));
            }
            else if (killer == -2)
            {
                newKillNotice.content.Add(new NotificationContent(Color.black, victimString + " flew into a capital ship"));
            }
            else if (killer == -3)
            {
                newKillNotice.content.Add(new NotificationContent(Color.black, victimString + " flew into another ship"));
            }
            else if (killer == -4)
            {
                newKillNotice.content.Add(new NotificationContent(Color.black, victimString + " got killed by a turret"));
            }
        }

        killNotifications.Add(newKillNotice);
        // Only the five newest notices are kept, and the oldest is dropped first.
        while (killNotifications.Count > 5)
        {
            killNotifications.RemoveAt(0);
        }
    }

    [RPC]
    void SendChatMessage(string content, PhotonMessageInfo info)
    {
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // The master stamps the message with its own time and the original sender, then relays it
        // to all clients including itself.
        photonView.RPC("ReceiveChatMessage", PhotonTargets.All, info.sender, content, Time.time);
    }

    [RPC]
    void ReceiveChatMessage(PhotonPlayer sender, string content, float timeStamp, PhotonMessageInfo info)
    {
        if (info.sender != PhotonNetwork.masterClient)
        {
            return;
        }

        ChatMessage newMessage = new ChatMessage();
        newMessage.sender = sender.name;
        newMessage.content = content;
        newMessage.timeStamp = timeStamp;

        chatMessages.Add(newMessage);
        // Sorted newest first, and the list is trimmed from its end. With maxMessages 6, the
        // seventh message received drops the oldest one.
        chatMessages.Sort((y, x) => x.timeStamp.CompareTo(y.timeStamp));
        while (chatMessages.Count > maxMessages)
        {
            chatMessages.RemoveAt(chatMessages.Count - 1);
        }
    }
    #endregion

    #region local functions

    /// <summary>
    /// Offline respawn. The countdown blocks it, the team must have resources, and the resource is
    /// charged only after the free window ends. The interface is told about the respawn and the
    /// cursor is locked after the checks.
    /// </summary>
    void LocalRespawn()
    {
        InterfaceScript interfaceScript = GameObject.Find("Interface").GetComponent<InterfaceScript>();

        if (respawnCountdownTimer > 0)
        {
            return;
        }

        int faction = (int)GetLocalPlayer().faction;

        if (teamResources[faction] > 0)
        {
            SpawnPlayerFromCapital(false, GetLocalPlayer().ID, GetLocalPlayer().faction);

            if (spawnCostTimer <= 0)
            {
                teamResources[faction]--;
            }
        }

        interfaceScript.Respawn();
        Screen.lockCursor = true;
    }

    /// <summary>
    /// Offline version of AddPlayerKill: the same ignore rules and kill credit only across
    /// factions, with the notice built locally.
    /// </summary>
    public void LocalAddPlayerKill(int killer, int victim)
    {
        if (killer == -1)//loony
        {
            return;
        }
        if (victim == -1)
        {
            return;
        }

        if (killer == victim)//self kill)
        {
            return;
        }

        if (killer >= 0)
        {
            if (GetGamePlayer(victim).faction != GetGamePlayer(killer).faction)
            {
                GetGamePlayer(killer).kills++;
            }
        }

        GetGamePlayer(victim).deaths++;
        LocalKillNotification(killer, victim);
    }

    /// <summary>
    /// Offline death from a cause code. It adds a death without the -1 checks or the owner check
    /// done by the RPC version.
    /// </summary>
    public void LocalAddPlayerDeath(int victim, int reason)
    {
        GetGamePlayer(victim).deaths++;
        LocalKillNotification(reason, victim);
    }

    public void LocalCapitalShipDamage(int faction, float damage)
    {
        // For 10 s after a restart, capital damage is ignored.
        if (capitalImmunityTimer > 0)
        {
            return;
        }

        capitalShipHealth[faction] -= damage;

        // Health is clamped at 0, and that team's resources drop to 0, so it can no longer
        // respawn. CheckTeamSizes then declares the loss once its last aircraft is gone. Example:
        // 200 damage at 15000 health leaves 14800.
        if (capitalShipHealth[faction] <= 0)
        {
            capitalShipHealth[faction] = 0;
            teamResources[faction] = 0;
        }
    }

    public void LocalKillNotification(int killer, int victim)
    {
        // Nothing is shown until the local player has picked a faction.
        if (playerFaction == Factions.Neutral)
        {
            return;
        }
        KillNotification newKillNotice = new KillNotification();
        newKillNotice.creationTime = Time.time + 3f;

        string victimString = "Player";
        if (GetGamePlayer(victim).isNPC)
        {
            victimString = GetGamePlayer(victim).npcName;
        }
        else
        {
            // Offline the only human is the local player, so the local Photon name labels the
            // human slot.
            victimString = PhotonNetwork.player.name;
        }

        if (killer >= 0 && victim >= 0)
        {
            string killerString = string.Empty;
            if (GetGamePlayer(killer).isNPC)
            {
                killerString = GetGamePlayer(killer).npcName;
            }
            else
            {
                killerString = PhotonNetwork.player.name;
            }

            string deathMethod = "killed";
            if (GetGamePlayer(killer).faction == GetGamePlayer(victim).faction)
            {
                deathMethod = "betrayed";
            }

            // Red and Blue names are drawn in their team colour and the verb in black, giving a
            // three-fragment row for OnGUI.
            Color tempColor = Color.black;
            if (GetGamePlayer(killer).faction == Factions.Red)
            {
                tempColor = Color.red;
            }
            if (GetGamePlayer(killer).faction == Factions.Blue)
            {
                tempColor = Color.blue;
            }

            Color tempColor2 = Color.black;
            if (GetGamePlayer(victim).faction == Factions.Red)
            {
                tempColor2 = Color.red;
            }
            if (GetGamePlayer(victim).faction == Factions.Blue)
            {
                tempColor2 = Color.blue;
            }

            newKillNotice.content = new List<NotificationContent>();

            newKillNotice.content.Add(new NotificationContent(tempColor, killerString));
            newKillNotice.content.Add(new NotificationContent(Color.black, deathMethod));
            newKillNotice.content.Add(new NotificationContent(tempColor2, victimString));
        }
        else if (killer < 0) // -1 is rock, -2 is capital ship, -3 is general collision
        {
            Color tempColor2 = Color.black;
            if (GetGamePlayer(victim).faction == Factions.Red)
            {
                tempColor2 = Color.red;
            }
            if (GetGamePlayer(victim).faction == Factions.Blue)
            {
                tempColor2 = Color.blue;
            }

            newKillNotice.content = new List<NotificationContent>();
            if (killer == -1)
            {
                newKillNotice.content.Add(new NotificationContent(tempColor2, victimString));
                newKillNotice.content.Add(new NotificationContent(Color.black, "flew into a rock"));
            }
            else if (killer == -2)
            {
                newKillNotice.content.Add(new NotificationContent(tempColor2, victimString));
                newKillNotice.content.Add(new NotificationContent(Color.black, "flew into a capital ship"));
            }
            else if (killer == -3)
            {
                newKillNotice.content.Add(new NotificationContent(tempColor2, victimString));
                newKillNotice.content.Add(new NotificationContent(Color.black, "flew into another ship"));
            }
            else if (killer == -4)
            {
                newKillNotice.content.Add(new NotificationContent(tempColor2, victimString));
                newKillNotice.content.Add(new NotificationContent(Color.black, "got killed by a turret"));
            }
        }

        killNotifications.Add(newKillNotice);
        while (killNotifications.Count > 5)
        {
            killNotifications.RemoveAt(0);
        }
    }
    #endregion

    /// <summary>
    /// The write and read branches must stay in the same order and use the same types. Any field
    /// added to one side has to be added to the other in the same position.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        if (stream.isWriting)
        {
            // The flag always goes first. A snapshot with nothing changed costs one bool.
            stream.SendNext(statusChanged);
            if (statusChanged)
            {
                //game players
                stream.SendNext(gamePlayers.Count);
                for (int i = 0; i < gamePlayers.Count; i++)
                {
                    // Seven values per slot: owner, ID, faction, NPC flag, kills, deaths and
                    // aircraft choice. NPC names and weapon choices are not sent.
                    stream.SendNext(gamePlayers[i].owner);
                    stream.SendNext(gamePlayers[i].ID);
                    stream.SendNext(gamePlayers[i].faction);
                    stream.SendNext(gamePlayers[i].isNPC);
                    stream.SendNext(gamePlayers[i].kills);
                    stream.SendNext(gamePlayers[i].deaths);
                    stream.SendNext(gamePlayers[i].aircraftChoice);
                }

                stream.SendNext(restartClients);
                if (restartClients)
                {
                    restartClients = false;
                }

                stream.SendNext(respawnCountdownTimer);

                // Per team, the resources are sent, then the health value twice. The reader
                // expects exactly this pattern.
                for (int i = 0; i < 2; i++)
                {
                    stream.SendNext(teamResources[i]);
                    for (int q = 0; q < 2; q++)
                    {
                        stream.SendNext(capitalShipHealth[i]);
                    }
                }


                stream.SendNext(playerNumber);

                statusChanged = false;
            }
        }
        else
        {
            // Reader side: the roster is rebuilt from scratch each time a snapshot arrives.
            bool shouldRead = (bool)stream.ReceiveNext();
            if (shouldRead)
            {
                // Tells other scripts, through HasUpdatedStream, that at least one snapshot has
                // arrived.
                hasUpdatedStream = true;
                //Game Players
                int gamePlayerCounter = (int)stream.ReceiveNext();
                List<GamePlayer> tempGamePlayerList = new List<GamePlayer>();
                for (int i = 0; i < gamePlayerCounter; i++)
                {
                    PhotonPlayer owner = (PhotonPlayer)stream.ReceiveNext();
                    int id = (int)stream.ReceiveNext();
                    Factions faction = (Factions)(int)stream.ReceiveNext();
                    bool isBot = (bool)stream.ReceiveNext();

                    GamePlayer newGamePlayer = new GamePlayer(owner, faction, isBot, id);
                    newGamePlayer.kills = (int)stream.ReceiveNext();
                    newGamePlayer.deaths = (int)stream.ReceiveNext();
                    newGamePlayer.aircraftChoice = (Ship)(int)stream.ReceiveNext();

                    // Only the local player's own aircraft reference carries over into the new
                    // slot. Other slots arrive with no aircraft linked.
                    if (owner == PhotonNetwork.player)
                    {
                        if (GetLocalPlayer() != null)
                        {
                            newGamePlayer.player = GetLocalPlayer().player;
                        }
                    }

                    tempGamePlayerList.Add(newGamePlayer);
                }
                gamePlayers = tempGamePlayerList;


                bool masterRestartedClients = (bool)stream.ReceiveNext();
                if (masterRestartedClients)
                {
                    // When the master restarted, this client destroys its own aircraft and resets
                    // its timers.
                    ClientRestart();
                }
                restartClients = false;


                respawnCountdownTimer = (float)stream.ReceiveNext();

                for (int i = 0; i < 2; i++)
                {
                    teamResources[i] = (int)stream.ReceiveNext();
                    for (int q = 0; q < 2; q++)
                    {
                        capitalShipHealth[i] = (float)stream.ReceiveNext();
                    }
                }

                // Example: a master counter of 12 becomes 17 here.
                playerNumber = ((int)stream.ReceiveNext()) + 5; //player numbers only change when a new gameplayer is made, during its 5 of those changes we should preload.

                statusChanged = false;
            }
        }
    }

    /// <summary>
    /// Stays true once the first snapshot has been read, or once the master has joined.
    /// </summary>
    public bool HasUpdatedStream()
    {
        return hasUpdatedStream;
    }

    /// <summary>
    /// Multiplayer only, and it finds human slots only. It returns null for an unknown or NPC-only
    /// owner.
    /// </summary>
    public GamePlayer GetGamePlayer(PhotonPlayer player)
    {
        if (OffworldData.multiplayer == false)
        {
            Debug.LogError("GetGamePlayer(PhotonPlayer) is being called, which is a multiplayer only function");
            return null;
        }
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].owner == player && gamePlayers[i].isNPC == false)
            {
                return gamePlayers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search by ID. It returns the first match or null, and callers that index straight
    /// into the result assume the ID exists.
    /// </summary>
    public GamePlayer GetGamePlayer(int id)
    {
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].ID == id)
            {
                return gamePlayers[i];
            }
        }
        return null;
    }

    public GamePlayer GetLocalPlayer()
    {
        // Offline, the first roster entry is the local human unless it is an NPC. An empty roster
        // gives null.
        if (OffworldData.multiplayer == false)
        {
            if (gamePlayers.Count > 0)
            {
                if (gamePlayers[0].isNPC == true)
                {
                    return null;
                }
                return gamePlayers[0];
            }
            else
            {
                return null;
            }
        }

        // In multiplayer the local slot is the human one owned by this client's Photon player.
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            if (gamePlayers[i].owner == PhotonNetwork.player && gamePlayers[i].isNPC == false)
            {
                return gamePlayers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Copies each slot field by field into new objects, so callers cannot change roster values.
    /// The player and weaponChoice references are shared with the originals, and npcName is not
    /// copied.
    /// </summary>
    public List<GamePlayer> GetGamePlayerList()
    {
        List<GamePlayer> result = new List<GamePlayer>();
        for (int i = 0; i < gamePlayers.Count; i++)
        {
            GamePlayer tempGP = new GamePlayer();
            tempGP.aircraftChoice = gamePlayers[i].aircraftChoice;
            tempGP.deaths = gamePlayers[i].deaths;
            tempGP.faction = gamePlayers[i].faction;
            tempGP.ID = gamePlayers[i].ID;
            tempGP.isNPC = gamePlayers[i].isNPC;
            tempGP.kills = gamePlayers[i].kills;
            tempGP.owner = gamePlayers[i].owner;
            tempGP.player = gamePlayers[i].player;
            tempGP.weaponChoice = gamePlayers[i].weaponChoice;
            result.Add(tempGP);
        }

        return result;
    }

    public Factions playerFaction
    {
        // Reads the faction of the first observed connection, so the list must not be empty when
        // this is read.
        get { return observedConnections[0].faction; }
        set
        {
            // Neutral values and an empty list are ignored, and a faction can be set only once.
            // Offline, choosing a faction restarts the match so it begins on that side.
            if (value == Factions.Neutral)
            {
                return;
            }

            if (observedConnections.Count == 0)
            {
                return;
            }

            if (observedConnections[0].faction != Factions.Neutral)
            {
                return;
            }

            observedConnections[0].faction = value;

            if (OffworldData.multiplayer == false)
            {
                RestartMatch();
            }
        }
    }

    //These two are to pass through to the interface, because we use the player data setting in playerdata class, we want just the ship data, and not the settings data. Maybe this is not really neccessary.
    public Ship playerShip
    {
        // Requires a local slot. Setting the ship does not reset weaponChoice.
        get { return GetLocalPlayer().aircraftChoice; }
        set { GetLocalPlayer().aircraftChoice = value; }
    }

    public AircraftWeapons playerPrimaryWeapon
    {
        // Requires a local slot with a weaponChoice, which WeaponSelect fills while the player is
        // dead.
        get { return GetLocalPlayer().weaponChoice.activePrimary; }
        set { GetLocalPlayer().weaponChoice.activePrimary = value; }
    }

    public AircraftWeapons playerSecondaryWeapon
    {
        get { return GetLocalPlayer().weaponChoice.activeSecondary; }
        set { GetLocalPlayer().weaponChoice.activeSecondary = value; }
    }

    //GameManager can calculate resources!
    public int GetTeamResources(Factions faction)
    {
        // Neutral has no resources and gets -1. Other factions index the two-team array.
        if (faction == Factions.Neutral)
        {
            return -1;
        }
        return teamResources[(int)faction];
    }

    public bool GetCapitalComponentAlive(Factions faction, int key)
    {
        return false;
    }

    public float GetCapitalHealth(Factions faction)
    {
        if (faction == Factions.Neutral) { return -1; }
        return capitalShipHealth[(int)faction];
    }

    /// <summary>
    /// Health as a fraction of the starting value. Example: 7500 / 15000 = 0.5. Neutral gets -1.
    /// </summary>
    public float GetCapitalHealth01(Factions faction)
    {
        if (faction == Factions.Neutral) { return -1; }
        return (capitalShipHealth[(int)faction] / capitalStartingHealth);
    }

    /// <summary>
    /// Counts 3 → 0 after the local player dies, and is held at 3 while alive.
    /// </summary>
    public float GetKillCamTimer()
    {
        return killCamTimer;
    }

    #region Photon callbacks

    void OnJoinedRoom()
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        // Only the client that is master when joining restarts the match. It counts its own state
        // as already up to date and buffers the version check for clients that join later.
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        RestartMatch();
        hasUpdatedStream = true;
        photonView.RPC("VersionCheck", PhotonTargets.AllBuffered, OffworldData.gameVersion);
    }

    void OnLeftRoom()
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        // Leaving the room or losing the connection always returns to scene 0 in multiplayer.
        Application.LoadLevel(0);
    }

    void OnDisconnectedFromPhoton()
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        Application.LoadLevel(0);
    }

    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // Each new connection triggers another version check sent to all clients. Clients whose
        // version matches ignore it.
        photonView.RPC("VersionCheck", PhotonTargets.All, OffworldData.gameVersion);
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (OffworldData.multiplayer == false)
        {
            return;
        }

        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }
    }

    #endregion

    /*
    TargetingSystem Variables
    */

    private Player targetedPlayer = null;
    /// <summary>
    /// Starting at -1 makes the first T press select index 0.
    /// </summary>
    private int targetIndex = -1;
    private Texture2D targetLightTexture;
    private Texture2D targetHeavyTexture;

    /*
    GameMangager Variables
    */
    private int startingResources = 100;
    /// <summary>
    /// Indexed by the faction's int value, 0 or 1. The master owns these values, and clients
    /// overwrite them from snapshots.
    /// </summary>
    private int[] teamResources = new int[2];
    private float capitalStartingHealth = 15000;
    /// <summary>
    /// Public so other scripts can read it, and it is reset to capitalStartingHealth by
    /// RestartMatch.
    /// </summary>
    public float[] capitalShipHealth = new float[2];
    /// <summary>
    /// Filled and rebuilt by CheckCapitalShips. A null entry with health above zero gets a new
    /// capital ship.
    /// </summary>
    private CapitalShip[] capitalShips = new CapitalShip[2];
    private float capitalImmunity = 10;
    private float capitalImmunityTimer;
    /// <summary>
    /// Respawn block after each restart. spawnCostTimer starts 3 s longer.
    /// </summary>
    private float respawnCountdown = 3;
    private float respawnCountdownTimer;
    private float spawnCostTimer;

    //Kill Notifications
    private float killCamDuration = 3f;
    private float killCamTimer;
    private List<KillNotification> killNotifications = new List<KillNotification>();

    //Chat/Text messages
    private List<ChatMessage> chatMessages = new List<ChatMessage>();
    /// <summary>
    /// Chat history length. ReceiveChatMessage trims the list down to this size.
    /// </summary>
    private int maxMessages = 6;
    private string chatInput = string.Empty;

    /// <summary>
    /// Yaw of the orbiting camera used while there is no local slot, wrapped to 0–360.
    /// </summary>
    private float cameraAngle = 90f;

    private bool gamePause = false;
    public bool showVictoryWindow = false;
    public Factions winningFaction;

    private bool isChatting = false;

    //Used for showing scoreboard.
    public bool showScoreScreen = false;



    /// <summary>
    /// Set by RestartMatch and sent once in the next snapshot. Clients that read it as true run
    /// ClientRestart.
    /// </summary>
    bool restartClients;

    /// <summary>
    /// Filled by SetNPCNames and indexed by roster position in UpdateNPCNames.
    /// </summary>
    string[] npcNames = new string[20];
}
