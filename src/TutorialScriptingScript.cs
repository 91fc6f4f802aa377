/*
 * Provides helpers for steering the camera during the tutorial. Awake publishes this instance in a
 * static field. Lookups find a board station or a player by its id field, and the move methods
 * hand the result to the camera controller. ZoomCamera tweens this object's local position with
 * iTween, which calls ZoomAutoOnUpdateCallBack with each interpolated value.
 */
using UnityEngine;

public class TutorialScriptingScript : MonoBehaviour {

    /// <summary>
    /// Holds the instance from the most recent Awake.
    /// </summary>
    public static TutorialScriptingScript tuto;
		// Use this for initialization
	void Awake () {
        tuto = this;
	}

    public void MoveCameraToStationByID (int id)
    {
        GameObject station = GetStationByID(id);
        // An unknown id yields null, so the camera stays where it is.
        if (station)
        {
            CameraNewControlsScript.ccs.MoveCameraToStation(station);

        }
    }

    public void MoveCameraToPlayerByID(int id)
    {
        GameObject player = GetPlayerByID(id);
        Vector3 playerPosition = player.transform.position;
        // The path position is the current station's id divided by 55, as a float; for example
        // station 11 gives 0.2. The character then takes the player's x and z but keeps its own
        // height.
        CameraNewControlsScript.ccs.pathPosition = player.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().id / 55f;
        CameraNewControlsScript.ccs.character.position = new Vector3(playerPosition.x, CameraNewControlsScript.ccs.character.position.y, playerPosition.z);
    }

    public void ZoomCamera()
    {
        // Tweens over one second with ease-in-out to the current x, a y of -6.21 and a z of 0.
        iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition, "to", new Vector3(transform.localPosition.x,-6.21f , 0), "time", 1f, "easetype", "easeInOutQuad", "onupdate", "ZoomAutoOnUpdateCallBack"));
    }

    public GameObject GetStationByID(int id)
    {
        GameObject station = null;
        int nbrStation = PlateauManager.pm.stations.Count;
        for (int i = 0; i < nbrStation; i++)
        {
            if (id == PlateauManager.pm.stations[i].GetComponent<StationClass>().id)
            {
                station = PlateauManager.pm.stations[i];
                // Setting i to the count ends the loop, so the first station with a matching id is
                // returned, or null when none matches.
                i = nbrStation;
            }
        }
        return station;
    }

    public GameObject GetPlayerByID(int id)
    {
        GameObject player = null;
        int nbrPlayers = PlayerManager.pmscript.players.Count;
        for (int i = 0; i < nbrPlayers; i++)
        {
            if (id == PlayerManager.pmscript.players[i].GetComponent<PlayerClass>().id)
            {
                player = PlayerManager.pmscript.players[i];
                // Ends the search at the first player whose id matches; the method returns null
                // when there is no match.
                i = nbrPlayers;
            }
        }
        return player;
    }

    void ZoomAutoOnUpdateCallBack(Vector3 newValue)
    {
        transform.localPosition = newValue;
    }
}
