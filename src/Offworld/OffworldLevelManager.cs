using UnityEngine;

namespace Offworld
{
	/// <summary>
	/// Class used by Level designers for their level logic
	/// </summary>
	public class OffworldLevelManager : Photon.MonoBehaviour {

		/// <summary>
		/// Spawn new player (multiplayer)
		/// </summary>
		public static void SpawnNewPlayer() 
		{
			// Creates the Resources prefab "Test" on every client, in interest group 0.
			PhotonNetwork.Instantiate("Test", Vector3.zero, Quaternion.identity, 0);
		}
	}
}
