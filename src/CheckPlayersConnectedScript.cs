/*
 * Polls the Photon state every few seconds and shows how many players the menu game manager
 * reports. Each check walks a ladder: when not connected it asks the game manager to connect, when
 * connected but outside the lobby it joins the lobby, and only inside the lobby does it write the
 * count. Start shows a loading string and checks once, and the first Update checks again right
 * away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class CheckPlayersConnectedScript : MonoBehaviour {

    public Text playerConnectedText;
    /// <summary>
    /// True during the three-second cool-down that follows a check, so Update starts no new check
    /// until SetisCheck or SetIsCheck clears it.
    /// </summary>
    bool isCheck = false;

    public void CheckPlayers()
    {
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.insideLobby)
            {
                // A count of 3 gives "3 players connected.", while 1 or 0 gives the singular form,
                // as in "1 player connected.".
                if (GameManagerMenuScript.gm.HowManyPlayersConnected() > 1)
                {
                    playerConnectedText.text = GameManagerMenuScript.gm.HowManyPlayersConnected() + " players connected.";
                }
                else
                {
                    playerConnectedText.text = GameManagerMenuScript.gm.HowManyPlayersConnected() + " player connected.";
                }
            }
            else
            {
                PhotonNetwork.JoinLobby();
            }
        }
        else
        {
            GameManagerMenuScript.gm.ConnectToPhotonAndLobby();
        }
    }

    // Use this for initialization
	void Start () {
        playerConnectedText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.Menu.Loading");
        CheckPlayers();
	}
	
	// Update is called once per frame
	void Update () {
        if (!isCheck)
        {
            isCheck = true;
            CheckPlayers();
            StartCoroutine(SetisCheck(3));
        }

    }

    public IEnumerator SetisCheck(float time)
    {
        yield return new WaitForSeconds(time);
        isCheck = false;
    }

    /// <summary>
    /// Clears the cool-down at once, so the next Update checks immediately; a pending SetisCheck
    /// coroutine still clears it again later.
    /// </summary>
    public void SetIsCheck()
    {
        isCheck = false;
    }
}
