/*
 * Displays the player name saved under the PlayerPrefs key "PlayerName", or "Player" when no such
 * key exists. InitInfosProfil can be called again to refresh the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfilPanelScript : MonoBehaviour {
    public Text playerName;
    // Use this for initialization
	void Start () {
        InitInfosProfil();

	}

    public void InitInfosProfil()
    {
        if (PlayerPrefs.HasKey("PlayerName"))
        {
            playerName.text = PlayerPrefs.GetString("PlayerName");
        }
        else
        {
            playerName.text = "Player";
        }

    }

}
