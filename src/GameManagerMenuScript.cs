using UnityEngine;

/// <summary>
/// The menu scene's link to the game server.
/// </summary>
public class GameManagerMenuScript : MonoBehaviour {
	public static GameManagerMenuScript gm;
	public string versionJeu = "1.0";

	void Awake() {
		gm = this;
	}

	public int HowManyPlayersConnected() {
		return PhotonNetwork.countOfPlayers;
	}

	public int HowManyRoomsRunning() {
		return PhotonNetwork.countOfRooms;
	}

	/// <summary>
	/// Connects with the game's version; CheckPlayers and CheckRooms join the lobby once connected.
	/// </summary>
	public void ConnectToPhotonAndLobby() {
		PhotonNetwork.ConnectUsingSettings(versionJeu);
	}
}
