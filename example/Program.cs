// Does the engine's part: loads the scenes, runs their frames, then clicks as a player would.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		// Scenes.ChargerMenu only builds objects and sets fields and writes neither menu text, so
		// the texts are read after three frames have run, not straight after loading.
		Scenes.ChargerMenu();
		for (int i = 0; i < 3; i++) Host.Frame();
		Console.WriteLine("Menu: " + Texte("Canvas/PlayersConnected_Text") + " " + Texte("Canvas/RoomsAvailable_Text"));

		Scenes.ChargerPrincipale();
		Host.Frame();
		// currentPlayer is Player1 from ChargerPrincipale, whose coins were set from Gotozaemon's
		// pieces by ChoseCharacterPlayer.
		PlayerClass p = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
		Afficher("Start (" + p.personnage.nom + ")", p);

		// The deck was built with Kuge first, so Kuge is drawn; the draw also adds it to
		// gm.selectedCards.
		CardClass rencontre = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
		rencontre.EffetRencontre(p, rencontre.rencontreNom);
		Afficher("Encounter " + rencontre.nom, p);

		// Manju is drawn, cost 1 + 0 % 3 = 1.
		CardClass souvenir = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs);
		souvenir.AcheterSouvenir(p, souvenir);
		Afficher("Souvenir " + souvenir.nom + " (cost " + souvenir.cout + ")", p);

		// Of the six stations built, index 3 is the Temple and index 5 is a Relais. Only
		// stationActuelle changes; the player's transform stays at the start.
		p.stationActuelle = PlateauManager.pm.stations [3];
		UIManager.uim.SelectOffrandeTemple(2);
		Afficher("Temple offering of 2", p);

		p.stationActuelle = PlateauManager.pm.stations [5];
		GameObject repas = GameObject.Find("PositionRepas1");
		UIManager.uim.SelectRepasRelais(repas);
		Console.WriteLine("Cook: " + Texte("Window_Image/Text"));
		UIManager.uim.SelectRepasRelais(repas);
		// PositionRepas1 holds the first meal moved from gm.repas, Sushi, whose cost is 1.
		Afficher("Meal " + repas.GetComponent<PositionRepasScript>().cardLinked.nom + " (cost " + repas.GetComponent<PositionRepasScript>().cardLinked.cout + ")", p);
	}

	static string Texte(string chemin) {
		// Throws if no object has this path or it has no Text.
		return GameObject.Find(chemin).GetComponent<Text>().text;
	}

	static void Afficher(string quoi, PlayerClass p) {
		Console.WriteLine(quoi + ": coins " + p.piece + ", points " + p.pointDeVictoire + ", temple " + p.offrandeTemple);
	}
}
