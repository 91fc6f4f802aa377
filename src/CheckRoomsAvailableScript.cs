/*
 * Polls the Photon state every three seconds and shows how many rooms the menu game manager
 * reports as running. A check connects through the game manager when offline, joins the lobby when
 * connected but outside it, and writes the count only inside the lobby. Update runs a check
 * whenever isCheck is false and sets it back to true, and the SetisCheck coroutine clears it after
 * the wait. Start shows a localized loading text first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class CheckRoomsAvailableScript : MonoBehaviour {

    public Text roomAvailableText;
    bool isCheck = false;

    public void CheckRooms()
    {
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.insideLobby)
            {
                // The count is written directly in front of the localized text. A count above 1
                // uses the RoomsAvailable key, and 1 or 0 uses RoomAvailable, so any spacing must
                // come from the localized string.
                if (GameManagerMenuScript.gm.HowManyRoomsRunning() > 1)
                {
                    roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomsAvailable");
                }
                else
                {
                    roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomAvailable");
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
        roomAvailableText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.Menu.Loading");
        CheckRooms();
	}
	
	// Update is called once per frame
	void Update () {
        if (!isCheck)
        {
            isCheck = true;
            CheckRooms();
            StartCoroutine(SetisCheck(3));
        }

    }

    public IEnumerator SetisCheck(float time)
    {
        yield return new WaitForSeconds(time);
        isCheck = false;
    }

    /// <summary>
    /// Forces the next Update to check right away instead of waiting for the coroutine.
    /// </summary>
    public void SetIsCheck()
    {
        isCheck = false;
    }
}
