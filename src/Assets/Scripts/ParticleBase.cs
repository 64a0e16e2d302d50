using UnityEngine;

using Offworld;

/// <summary>
/// ParticleBase is used from every particle we have in this game.
/// It simply destroy an effect after a certain time
/// </summary>
public class ParticleBase : Photon.MonoBehaviour {
	float timer;

	/// <summary>
	/// Sets the time before destroying the object
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetTime(float time)
	{
		// Absolute deadline: SetTime(5) at time 12 expires after 17.
		timer = Time.time + time;
	}

	void Update () 
	{
		// Only the owner destroys in multiplayer; other clients get the removal through the
		// network.
		if (!photonView.isMine && OffworldData.multiplayer)
			return;

		if (Time.time > timer) 
		{
			if (OffworldData.multiplayer) 
			{
				PhotonNetwork.RemoveRPCs(photonView);
				PhotonNetwork.Destroy(photonView.gameObject);
			} 
			else 
			{
				Destroy(gameObject);
			}
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) 
	{}

}
