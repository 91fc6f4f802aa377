using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one scene per process: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a freshly loaded main scene, after its first frame.</summary>
public class Jeu {
	protected PlayerClass p1, p2;
	protected GameManager gm;

	public Jeu() {
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
		Scenes.ChargerPrincipale();
		Host.Frame();
		gm = GameManager.gm;
		p1 = Joueur(1);
		p2 = Joueur(2);
	}

	protected static PlayerClass Joueur(int id) {
		return GameObject.Find("Player" + id).GetComponent<PlayerClass>();
	}

	protected static string Texte(string chemin) {
		return GameObject.Find(chemin).GetComponent<Text>().text;
	}

	protected static CardClass Carte(List<CardClass> pioche, string nom) {
		return pioche.Find(c => c.nom == nom);
	}

	protected CardClass Guide(CardClass.Panorama type) {
		return gm.rencontres.Find(c => c.rencontreNom == CardClass.Rencontres.Annaibito && c.panorama == type);
	}

	protected static void Voyageur(PlayerClass p, string nom) {
		PlayerManager.pmscript.ChoseCharacterPlayer(p, nom);
	}

	protected static bool Partie(string nom) {
		return UIManager.uim.characterPouvoir_Panel.activeSelf && UIManager.uim.characterPouvoir_Panel.transform.Find(nom + "_Panel").gameObject.activeSelf;
	}
}
