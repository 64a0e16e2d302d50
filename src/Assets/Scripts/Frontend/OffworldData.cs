/*
 * Holds settings as static fields, which keep their values across LoadLevel calls.
 * StartSinglePlayer marks a game started from the menu as offline, disconnects Photon and loads
 * scene 1.
 */
using UnityEngine;

namespace Offworld
{
	public static class OffworldData 
	{
		public static string gameVersion = "1.1.9";
		public static bool multiplayer = false;
		public static bool startFromMenu = false;
		
		public static bool playAudio = true;
		public static bool yInvert = false;
		
		public static string[] teamSuffix = {"Royal", "Ninja"};
		
		public static string[] availableAircrafts = {
			"Light",
			"Heavy",
		};
		
		
		public static void SetFullScreen(){
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		
		public static void StartSinglePlayer(){
			OffworldData.startFromMenu = true;
			OffworldData.multiplayer = false;
			PhotonNetwork.Disconnect();
			UnityEngine.Application.LoadLevel(1);
		}
		
		/// <summary>
		/// Does the same as the menu's OnSubmit: sets Photon's name, then saves it under
		/// "playerName".
		/// </summary>
		public static void SetPlayerName(string name){
			PhotonNetwork.playerName = name; 
			PlayerPrefs.SetString("playerName", PhotonNetwork.playerName);
		}

	}
}
