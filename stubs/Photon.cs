// Stand-in for Photon PUN's classic API, the game server: a plain stand-in, not a rebuild. The server
// has one client, this one: its state (connected, in the lobby, players and rooms counted) is kept in
// process, and an RPC reaches only the targets that include this client.
using System;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, Others }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {}

public class PhotonView : UnityEngine.MonoBehaviour {
	/// <summary>Runs the [PunRPC] method of that name on this GameObject when the target includes this client.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		if (target == PhotonTargets.Others) {
			return;
		}
		foreach (Component c in gameObject.composants) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name == methodName && m.IsDefined(typeof(PunRPC))) Host.Invoquer(m, c, parameters);
			}
		}
	}
}

public static class PhotonNetwork {
	public static bool connected;
	public static bool insideLobby;
	public static string playerName;
	public static int countOfPlayers;
	public static int countOfRooms;

	// The only client is the master of whatever it joins.
	public static bool isMasterClient { get { return connected; } }

	public static bool ConnectUsingSettings(string gameVersion) {
		if (!connected) {
			connected = true;
			countOfPlayers++;
		}
		return true;
	}

	public static bool JoinLobby() {
		insideLobby = connected;
		return insideLobby;
	}
}

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
