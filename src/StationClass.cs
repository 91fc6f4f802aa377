using UnityEngine;

/// <summary>
/// A place on the road, from 0 to 55.
/// </summary>
public class StationClass : MonoBehaviour {
	public int id;
	public Stations type;

	public enum Stations {Panorama, Relais, Echoppe, Temple};

	/// <summary>
	/// The player gives the offering chosen for this visit (currentOffrandeTemple) to the temple.
	/// </summary>
	public void EffetTemple(GameObject player) {
		PlayerClass p = player.GetComponent<PlayerClass>();
		PlayerManager.pmscript.AddCoins(p, -p.currentOffrandeTemple);
		PlayerManager.pmscript.AddCoinsToTemple(p, p.currentOffrandeTemple);
		UIManager.uim.RefreshPlayersInfos();
	}
}
