using UnityEngine;

/// <summary>
/// The choices of an AI player, on the same GameObject as its PlayerClass.
/// </summary>
public class IAManager : MonoBehaviour {
	public int coutAchat; // Coût du dernier achat pour lequel l'amulette de dévotion a été proposée.

	/// <summary>
	/// Yes when this AI holds a Devotion amulet not bought this turn and the purchase cost coins.
	/// </summary>
	public bool DoYouUseDevotionAmulet(StationClass.Stations station, int cout) {
		coutAchat = cout;
		return cout > 0 && AmuletteDevotion() != null;
	}

	/// <summary>
	/// The amulet goes back to the amulet deck and the cost of the purchase goes to the temple.
	/// </summary>
	public void UsingDevotionAmulet() {
		PlayerClass p = GetComponent<PlayerClass>();
		CardClass amulette = AmuletteDevotion();
		p.collection.Remove(amulette);
		GameManager.gm.amulets.Add(amulette);
		PlayerManager.pmscript.AddCoinsToTemple(p, coutAchat);
	}

	CardClass AmuletteDevotion() {
		foreach (CardClass c in GetComponent<PlayerClass>().collection) {
			if (c.amulet == CardClass.Amulet.Devotion && !c.isPurchasedThisTurn) {
				return c;
			}
		}
		return null;
	}
}
