using UnityEngine;

/// <summary>
/// The shop's stall: how many souvenirs the player is buying.
/// </summary>
public class EtablitEchoppeScript : MonoBehaviour {
	public int howManySouvenirToBuy;
}
