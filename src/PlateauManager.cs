using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The board: the stations of the road and the inn where the game starts.
/// </summary>
public class PlateauManager : MonoBehaviour {
	public static PlateauManager pm;
	public List<GameObject> stations = new List<GameObject>();
	public GameObject startRelais;

	void Awake() {
		pm = this;
	}
}
