using UnityEngine;

/// <summary>
/// A place on the inn table ("PositionRepas" + position) and the meal served there.
/// </summary>
public class PositionRepasScript : MonoBehaviour {
	public int position;
	public CardClass cardLinked;
}
