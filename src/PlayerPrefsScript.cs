using UnityEngine;

/// <summary>
/// The player's options and account, kept in PlayerPrefs.
/// </summary>
public class PlayerPrefsScript : MonoBehaviour {
	public static PlayerPrefsScript pps;

	void Awake() {
		pps = this;
	}

	public int _playWithCrossroads {
		get { return PlayerPrefs.GetInt("PlayWithCrossroads"); }
		set { PlayerPrefs.SetInt("PlayWithCrossroads", value); }
	}

	public void Set_AccountAvatar(int id) {
		PlayerPrefs.SetInt("AccountAvatar", id);
	}
}
