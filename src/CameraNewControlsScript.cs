using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The camera along the road, and the transitions into and out of the inn and encounter scenes.
/// </summary>
public class CameraNewControlsScript : MonoBehaviour {
	public static CameraNewControlsScript ccs;
	public Transform character; // Ce que suit la caméra.
	public float pathPosition; // Place sur la route, de 0 (station 0) à 1 (station 55).
	public GameObject[] canvasCameraPanoramas;

	void Awake() {
		ccs = this;
	}

	public void MoveCameraToStation(GameObject station) {
		Vector3 stationPosition = station.transform.position;
		pathPosition = station.GetComponent<StationClass>().id / 55f;
		character.position = new Vector3(stationPosition.x, character.position.y, stationPosition.z);
	}

	public IEnumerator HideRelais() {
		yield return new WaitForSeconds(1.0f);
		UIManager.uim.sceneRelais.SetActive(false);
	}

	/// <summary>
	/// The encounter scene opens and each card is met by the current player.
	/// </summary>
	public IEnumerator LaunchRencontreTransition(List<CardClass> cards) {
		UIManager.uim.sceneRencontre.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		PlayerClass p = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
		foreach (CardClass c in cards) {
			c.EffetRencontre(p, c.rencontreNom);
		}
	}
}
