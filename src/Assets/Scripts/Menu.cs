/*
 * Menu start-up disconnects from Photon and restores the saved player name or a random default. It
 * then unlocks the cursor, loads input bindings and loads the crest textures.
 */
using UnityEngine;

using Offworld;

public class Menu : MonoBehaviour 
{
	enum MenuWindow
	{
		Main = 0,
		SetName,
		SetInput,
	}
	
	private string nameInput;
	
	private MenuWindow currentWindow;
	
	private Texture2D offworldLogo; 
	private Texture2D offworldGlow;
	
	private float sineGlow;
	
	private int inputFocus = -1;
	
	private bool showKeyboard = true;

	private void Start ()
	{
		PhotonNetwork.Disconnect();
		
		// Integer Random.Range excludes its upper bound, so the default runs from Player10000 to
		// Player99998.
		string baseName = "Player" + Random.Range(10000, 99999);
		nameInput = PlayerPrefs.GetString("playerName", baseName);
		PhotonNetwork.playerName = nameInput;
		
		Screen.lockCursor = false;
		
		currentWindow = MenuWindow.Main;
		
		OffworldInput.LoadInput();
		
		offworldLogo = (Texture2D)Resources.Load("Textures/Menu/OffworldCrestAlpha500x500");
		offworldGlow = (Texture2D)Resources.Load("Textures/Menu/OffworldCrestAlphaGlow");
	}
	
	
	
}
