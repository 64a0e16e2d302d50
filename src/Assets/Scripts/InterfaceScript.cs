/*
 * Drives the in-match UI by switching panels for faction choice, ship and weapon choice, HUD,
 * pause and game over. It writes the player's picks into GameManager's playerFaction, playerShip,
 * playerPrimaryWeapon and playerSecondaryWeapon. Clicks reach OnButton by GameObject name. Death,
 * started by StartDeathCoroutine, reopens the selection panels, Respawn returns to the HUD, and
 * VictoryWindow shows game over. In each choice group the picked option's button is disabled, so a
 * disabled button marks the current pick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Offworld;

public class InterfaceScript : MonoBehaviour
{
    public GameObject InterfacePanel;
    public GameObject FactionSelectPanel;
    public GameObject VehicleSelectPanel;
    public GameObject LogoPanel;
    public GameObject GameOverPanel;
    public GameObject CapitalInfoPanel;
    public GameObject SecondaryHeavyPanel;
    public GameObject SecondaryLightPanel;
    public GameObject PausePanel;
    public GameObject TriCannonButton;
    public GameObject SniperButton;
    public GameObject ArrowButton;
    public GameObject FlameButton;
    public GameObject MinesButton;
    public GameObject SmokeButton;
    public GameObject DestroyerButton;
    public GameObject FighterButton;
    /// <summary>
    /// At start only the faction picker and logo are visible; the other panels wait until a faction
    /// is chosen.
    /// </summary>
    void Start()
    {
        InterfacePanel.SetActive(false);
        FactionSelectPanel.SetActive(true);
        VehicleSelectPanel.SetActive(false);
        LogoPanel.SetActive(true);
        CapitalInfoPanel.SetActive(false);
        GameOverPanel.SetActive(false);
		SecondaryHeavyPanel.SetActive(false);
		SecondaryLightPanel.SetActive(false);
        PausePanel.SetActive(false);
    }

    void Update()
    {
    }
	
	public void OnButton(GameObject buttonPressed)
	{
		
        GameObject gameManager = GameObject.Find("GameController");
        GameManager manager = gameManager.GetComponent<GameManager>();
        // Ship and primary-weapon clicks count only while the local player entry exists and its
        // player field is null.
        if (manager.GetLocalPlayer() != null && manager.GetLocalPlayer().player == null)
        {
            switch (buttonPressed.name)
            {
                case "TriCannonButton":
                    manager.playerPrimaryWeapon = AircraftWeapons.TriCannon;
                    TriCannonButton.GetComponent<UIButton>().isEnabled = false;
                    SniperButton.GetComponent<UIButton>().isEnabled = true;

                    break;
                    
                case "SniperButton":
                    manager.playerPrimaryWeapon = AircraftWeapons.LongGun;
                    TriCannonButton.GetComponent<UIButton>().isEnabled = true;
                    SniperButton.GetComponent<UIButton>().isEnabled = false;
                    break;

                // Mortar and Shotgun set a primary weapon but leave every button state alone.
                case "MortarButton":
                    manager.playerPrimaryWeapon = AircraftWeapons.TriCannon;
                    break;

                case "ShotgunButton":
                    manager.playerPrimaryWeapon = AircraftWeapons.LongGun;
                    break;


                // Picking a ship resets both weapons to that ship's defaults, re-syncs the
                // matching buttons and swaps which secondary panel is shown; Fighter means Light
                // with TriCannon and FloatingMines.
                case "FighterButton":
                    manager.playerShip = Ship.Light;
                    SecondaryHeavyPanel.SetActive(false);
                    SecondaryLightPanel.SetActive(true);
                    manager.playerSecondaryWeapon = AircraftWeapons.FloatingMines;
                    manager.playerPrimaryWeapon = AircraftWeapons.TriCannon;

                    TriCannonButton.GetComponent<UIButton>().isEnabled = false;
                    SniperButton.GetComponent<UIButton>().isEnabled = true;
                    MinesButton.GetComponent<UIButton>().isEnabled = false;
                    SmokeButton.GetComponent<UIButton>().isEnabled = true;
                    FighterButton.GetComponent<UIButton>().isEnabled = false;
                    DestroyerButton.GetComponent<UIButton>().isEnabled = true;
                    break;

                // Destroyer means Heavy with LongGun and FlameThrower; here only the Arrow and
                // Flame secondary buttons change, and the Mines and Smoke buttons keep their
                // states.
                case "DestroyerButton":
                    manager.playerShip = Ship.Heavy;
                    SecondaryHeavyPanel.SetActive(true);
                    SecondaryLightPanel.SetActive(false);
                    manager.playerSecondaryWeapon = AircraftWeapons.FlameThrower;
                    manager.playerPrimaryWeapon = AircraftWeapons.LongGun;

                    TriCannonButton.GetComponent<UIButton>().isEnabled = true;
                    SniperButton.GetComponent<UIButton>().isEnabled = false;
                    ArrowButton.GetComponent<UIButton>().isEnabled = true;
                    FlameButton.GetComponent<UIButton>().isEnabled = false;
                    FighterButton.GetComponent<UIButton>().isEnabled = true;
                    DestroyerButton.GetComponent<UIButton>().isEnabled = false;
                    break;


            }
        }

        // Secondary picks are filtered by the current ship, so a Heavy-only button does nothing
        // while Light is chosen, and the other way round.
        if (manager.GetLocalPlayer() != null && manager.GetLocalPlayer().player == null)
        {
			// Box for disabelling buttoams if aircraft is heavy
			if (manager.playerShip == Ship.Heavy){
			switch(buttonPressed.name)
			{
                case "FlameButton":
                    manager.playerSecondaryWeapon = AircraftWeapons.FlameThrower;
                    ArrowButton.GetComponent<UIButton>().isEnabled = true;
                    FlameButton.GetComponent<UIButton>().isEnabled = false;
                    
                    break;
                    
                case "ArrowButton":
                    manager.playerSecondaryWeapon = AircraftWeapons.ArrowCart;
                    ArrowButton.GetComponent<UIButton>().isEnabled = false;
                    FlameButton.GetComponent<UIButton>().isEnabled = true;
                    
                    
                    break;
			}
			}
			// Box for disabelling buttoams if aircraft is fighter
			if (manager.playerShip == Ship.Light){
			switch(buttonPressed.name)
			{
                case "MinesButton":
                    manager.playerSecondaryWeapon = AircraftWeapons.FloatingMines;
                    MinesButton.GetComponent<UIButton>().isEnabled = false;
                    SmokeButton.GetComponent<UIButton>().isEnabled = true;
                    
                    break;
                    
                case "SmokeButton":
                    // The Smoke button maps to Boost, matching the Light entry in Weapons.Init.
                    manager.playerSecondaryWeapon = AircraftWeapons.Boost;
                    MinesButton.GetComponent<UIButton>().isEnabled = true;
                    SmokeButton.GetComponent<UIButton>().isEnabled = false;
                    
                    
                    break;
			}
			
			}
		}
			
		
		// The Music component is fetched from the object named "Camera" on every click, before the
		// switch, whatever the button.
		Music cameraObject = GameObject.Find("Camera").GetComponent<Music>();
		switch(buttonPressed.name)
		{
			// Ninja maps to Blue and Royal to Red, matching the flags on the game-over panel.
			case "NinjaSelectButton":
            manager.playerFaction = Factions.Blue;
            OnFactionSelect();
			break;
			
			case "RoyalSelectButton":
            manager.playerFaction = Factions.Red;            
			OnFactionSelect();
            
			break;
			
			// Reloads the current scene from scratch.
			case "RestartButton":
				Application.LoadLevel(Application.loadedLevel);
			break;
			
			case "MuteButton":
				// Flips the shared playAudio flag; the label then names the action the next press
				// will take.
				cameraObject.ChangeMusicState();
				// Change the text
				if (OffworldData.playAudio){
					GameObject.Find("MuteButton/Label").GetComponent<UILabel>().text = "Mute Sound";
				}
				else {
					GameObject.Find("MuteButton/Label").GetComponent<UILabel>().text = "Unmute Sound";
				}
			break;
			
			case "YInvertButton":
				// Flips the shared yInvert flag; as with Mute, the label names the mode the next
				// press switches to.
				if (OffworldData.yInvert){
					OffworldData.yInvert = false;
					GameObject.Find("YInvertButton/Label").GetComponent<UILabel>().text = "Inverted Y";
				}
				else {
					OffworldData.yInvert = true;
					GameObject.Find("YInvertButton/Label").GetComponent<UILabel>().text = "Normal Y";
				}
			break;
			
			
			// Loads scene index 0, the only scene in which the main menu's Play button starts a
			// game.
			case "MenuButton":
				Application.LoadLevel(0);
			break;
			
			case "ContinueButton":
			break;
		}
	}
	
	/// <summary>
	/// Moves from faction choice to vehicle choice with the light secondary panel shown. The button
	/// states match the Fighter case in OnButton, so keep the two in step. The manager's ship and
	/// weapon fields are not set here.
	/// </summary>
	void OnFactionSelect()
	{
		
        FactionSelectPanel.SetActive(false);
        LogoPanel.SetActive(false);
        VehicleSelectPanel.SetActive(true);
        CapitalInfoPanel.SetActive(true);
        SecondaryLightPanel.SetActive(true);

        TriCannonButton.GetComponent<UIButton>().isEnabled = false;
        SniperButton.GetComponent<UIButton>().isEnabled = true;
        MinesButton.GetComponent<UIButton>().isEnabled = false;
        SmokeButton.GetComponent<UIButton>().isEnabled = true;
        FighterButton.GetComponent<UIButton>().isEnabled = false;
        DestroyerButton.GetComponent<UIButton>().isEnabled = true;
	}
	
	/// <summary>
	/// Hides every selection and HUD panel and shows the game-over panel together with the logo.
	/// </summary>
	public void VictoryWindow()
	{
		Debug.Log("victory window blammo");
		CapitalInfoPanel.SetActive(false);;
        InterfacePanel.SetActive(false);
		VehicleSelectPanel.SetActive(false);
		SecondaryHeavyPanel.SetActive(false);
		SecondaryLightPanel.SetActive(false);
		GameOverPanel.SetActive(true);
		LogoPanel.SetActive(true);
		
	}

    /// <summary>
    /// Pausing hides every other panel and keeps only the logo next to the pause panel.
    /// </summary>
    public void OnPausePanel()
    {
        InterfacePanel.SetActive(false);
        FactionSelectPanel.SetActive(false);
        VehicleSelectPanel.SetActive(false);
        LogoPanel.SetActive(true);
        CapitalInfoPanel.SetActive(false);
        GameOverPanel.SetActive(false);
        SecondaryHeavyPanel.SetActive(false);
        SecondaryLightPanel.SetActive(false);
        PausePanel.SetActive(true);
    }
    /// <summary>
    /// Always returns to the HUD layout with capital info visible, closing any selection panel that
    /// was open before the pause.
    /// </summary>
    public void OnPausePanelClose()
    {
        InterfacePanel.SetActive(true);
        FactionSelectPanel.SetActive(false);
        VehicleSelectPanel.SetActive(false);
        LogoPanel.SetActive(false);
        CapitalInfoPanel.SetActive(true);
        GameOverPanel.SetActive(false);
        SecondaryHeavyPanel.SetActive(false);
        SecondaryLightPanel.SetActive(false);
        PausePanel.SetActive(false);
    }

	/// <summary>
	/// Hides the game-over panel and reopens faction choice without reloading the scene.
	/// </summary>
	void RestartGame()
	{
		
	
	
		Debug.Log("restarted game");
        GameOverPanel.SetActive(false);
        FactionSelectPanel.SetActive(true);
	}
	
	/// <summary>
	/// Switches from vehicle choice back to the HUD; the secondary panels are left as they were.
	/// </summary>
	public void Respawn()
	{
        Debug.Log("Pressed space to respawn");
		InterfacePanel.SetActive (true);
		VehicleSelectPanel.SetActive (false);
	}
	
	public void StartDeathCoroutine(){
		// start the death/respawn coroutine
		StartCoroutine(Death());
	}

	public IEnumerator Death()
	{
		// Waits for the next fixed update before touching the panels, so the switch happens after
		// that physics step rather than in the frame the coroutine starts.
		yield return new WaitForFixedUpdate();

		GameObject gameManager = GameObject.Find("GameController");
		GameManager manager = gameManager.GetComponent<GameManager>();
        
		// Hide the main interface and open the respawn panel
		InterfacePanel.SetActive(false);
		VehicleSelectPanel.SetActive(true);
		
		// Shows the secondary panel of the last picked ship; a ship other than Heavy or Light
		// leaves both panels as they were.
		if (manager.playerShip == Ship.Heavy){
			SecondaryLightPanel.SetActive(false);
			SecondaryHeavyPanel.SetActive(true);
		}
		
		if (manager.playerShip == Ship.Light){
			SecondaryLightPanel.SetActive(true);
			SecondaryHeavyPanel.SetActive(false);			
		}		
			
	}
}
