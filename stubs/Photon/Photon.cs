// Stand-in for Photon Unity Networking "classic" (its server can't be had here): offline only. Nothing
// connects; the local player is the only one in playerList; Instantiate and Destroy act locally and
// an RPC calls the named [RPC] method on the view's own object, as PUN's offline mode does.
using System;
using System.Reflection;
using UnityEngine;

public class RPC : Attribute
{
}

public enum PhotonTargets
{
	All,
	MasterClient,
	AllBuffered
}

public class PhotonPlayer
{
	public string name = "";
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
}

public class PhotonStream
{
	public bool isWriting;

	public void SendNext(object obj)
	{
	}

	/// <summary>
	/// This stub always returns null here, and SendNext keeps nothing, unlike PUN, whose stream
	/// delivers the written values to receivers.
	/// </summary>
	public object ReceiveNext()
	{
		return null;
	}
}

public static class PhotonNetwork
{
	public static PhotonPlayer player = new PhotonPlayer();
	public static bool connected;
	public static bool isMasterClient;
	public static bool isMessageQueueRunning;

	public static string playerName
	{
		get { return player.name; }
		set { player.name = value; }
	}

	public static PhotonPlayer[] playerList
	{
		get { return new PhotonPlayer[] { player }; }
	}

	public static PhotonPlayer masterClient
	{
		get { return null; }
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
	}

	public static void Destroy(GameObject targetGo)
	{
		UnityEngine.Object.Destroy(targetGo);
	}

	public static void RemoveRPCs(PhotonView targetPhotonView)
	{
	}

	public static void Disconnect()
	{
	}

	public static void LeaveRoom()
	{
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public bool isMine = true;

	public PhotonPlayer owner
	{
		get { return PhotonNetwork.player; }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonMessageInfo info = new PhotonMessageInfo();
		info.sender = PhotonNetwork.player;
		foreach (Component component in gameObject.components)
		{
			foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] taken = method.GetParameters();
				if (method.Name != methodName || method.GetCustomAttribute(typeof(RPC)) == null)
				{
					continue;
				}
				if (taken.Length == parameters.Length)
				{
					method.Invoke(component, parameters);
				}
				else if (taken.Length == parameters.Length + 1 && taken[parameters.Length].ParameterType == typeof(PhotonMessageInfo))
				{
					object[] withInfo = new object[taken.Length];
					parameters.CopyTo(withInfo, 0);
					withInfo[parameters.Length] = info;
					method.Invoke(component, withInfo);
				}
			}
		}
	}

	/// <summary>
	/// This stub ignores the target player and runs the method locally, unlike PUN, which sends the
	/// call to that player only.
	/// </summary>
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		RPC(methodName, PhotonTargets.All, parameters);
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView
		{
			get { return GetComponent<PhotonView>(); }
		}
	}
}
