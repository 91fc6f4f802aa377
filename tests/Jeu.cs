using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one scene per process: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a freshly loaded main scene, after its first frame.</summary>
public class Jeu {
	protected PlayerClass p1, p2;

	public Jeu() {
		Scenes.ChargerPrincipale();
		Host.Frame();
		p1 = Joueur(1);
		p2 = Joueur(2);
	}

	protected static PlayerClass Joueur(int id) {
		return GameObject.Find("Player" + id).GetComponent<PlayerClass>();
	}

	protected static string Texte(string chemin) {
		return GameObject.Find(chemin).GetComponent<Text>().text;
	}
}
