using UnityEngine;

/// <summary>
/// The time a player has left for the turn.
/// </summary>
public class TimerScript : MonoBehaviour {
	public static TimerScript tm;
	public float dureeTour = 60f;
	public float tempsRestant;

	void Awake() {
		tm = this;
	}

	public void ResetTurnTimer() {
		tempsRestant = dureeTour;
	}
}
