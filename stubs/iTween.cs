// Replacement for the iTween library: every tween ends at once, at its end value.
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { target.transform.localScale = (Vector3)args["scale"]; }

	public static void MoveTo(GameObject target, Hashtable args) { target.transform.position = (Vector3)args["position"]; }

	/// <summary>Calls the "onupdate" method of the target's scripts with the end value.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		foreach (Component c in target.composants) Host.Appeler(c, (string)args["onupdate"], args["to"]);
	}
}
