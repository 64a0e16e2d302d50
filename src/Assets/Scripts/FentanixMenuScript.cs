/*
 * Runs the main menu. Start puts the saved player name into the name field and into Photon, loads
 * the input settings, frees the cursor and shows the menu panel. OnButton picks its action from
 * the name of the clicked GameObject. OnSubmit stores a typed name in both Photon and PlayerPrefs.
 */
using UnityEngine;
using Offworld;

public class FentanixMenuScript : MonoBehaviour {
	public GameObject HowToPanel;
	public GameObject MenuPanel;
	
	void Start () {
		
		string name = PlayerPrefs.GetString("playerName", "Player");
		PhotonNetwork.playerName = name;
		
		
		// The stored default "Player" is shown as "Player Name", so a name that was never saved
		// reads as a prompt in the input.
		if (name == "Player"){
			GameObject.Find("PlayerNameInput").GetComponent<UIInput>().text = "Player Name";
		}
		else{
			GameObject.Find("PlayerNameInput").GetComponent<UIInput>().text = name;
		}
		
		OffworldInput.LoadInput();
		Screen.lockCursor = false;
		
		HowToPanel.SetActive(false);
		MenuPanel.SetActive(true);		
	}
	
	
	public void OnButton(GameObject buttonPressed)
	{
		Debug.Log(buttonPressed.name);
		
		Music cameraObject = GameObject.Find("CameraMain").GetComponent<Music>();
		switch(buttonPressed.name)
		{
			
			case "PlayButton":
				// The Play button starts a single-player game only when the loaded scene is index
				// 0.
				if (Application.loadedLevel == 0){
					OffworldData.StartSinglePlayer();
				}			
			break;
			
			case "HowToButton":
				HowToPanel.SetActive(true);
				MenuPanel.SetActive(false);
			break;
			
			case "BackButton":
				HowToPanel.SetActive(false);
				MenuPanel.SetActive(true);
			break;
			
			case "MuteButton":
				cameraObject.ChangeMusicState();
				// Change the text
				if (OffworldData.playAudio){
					GameObject.Find("MuteButton/Label").GetComponent<UILabel>().text = "Mute Sound";
				}
				else {
					GameObject.Find("MuteButton/Label").GetComponent<UILabel>().text = "Unmute Sound";
				}
			break;
		}
	}
	
	public void OnSubmit(string what)
	{
		PhotonNetwork.playerName = what; 
		PlayerPrefs.SetString("playerName", PhotonNetwork.playerName);
	}
	
}
