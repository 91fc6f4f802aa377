using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The game's state: online or offline, the decks, and the cards drawn and on offer.
/// </summary>
public class GameManager : Photon.MonoBehaviour {
	public static GameManager gm;
	public bool onlineGame;
	public int yourPlayerIdOnNetwork; // Le joueur de cet appareil, hors ligne aussi.
	public bool isTutorial;
	public bool isSelectingTraveler;
	public int[] gamingRoomDice;
	public GameObject audioManager;
	public GameObject playerPrefab;

	public List<CardClass> rencontres = new List<CardClass>();
	public List<CardClass> souvenirs = new List<CardClass>();
	public List<CardClass> repas = new List<CardClass>();
	public List<CardClass> panorama = new List<CardClass>(); // Mer, Riziere, Montagne.
	public List<CardClass> accomplissements = new List<CardClass>();
	public List<CardClass> amulets = new List<CardClass>();
	public List<CardClass> selectedCards = new List<CardClass>(); // Cartes piochées, en offre.
	public List<CardClass> savedRepas = new List<CardClass>(); // Repas sur la table du relais.

	public bool offlineGame { get { return !onlineGame; } }

	void Awake() {
		gm = this;
	}

	public CardClass PiocherUneCarteAuDessus(List<CardClass> pioche) {
		CardClass carte = pioche [0];
		pioche.RemoveAt(0);
		selectedCards.Add(carte);
		return carte;
	}

	public void RemettreCarteEnDessousDeLaPioche(CardClass c, List<CardClass> pioche) {
		pioche.Remove(c);
		pioche.Add(c);
	}

	public void PiocherUnPanorama(PlayerClass p, string nom) {
		CardClass carte = panorama.Find(c => c.nom == nom);
		carte.EffetPanorama(p, carte);
	}

	/// <summary>
	/// Online, the other clients get the new order of the decks; offline nobody else holds them.
	/// </summary>
	public void UpdateCardsDecks() {
		if (onlineGame) {
			photonView.RPC("SetCardsDecks", PhotonTargets.Others, Ids(rencontres), Ids(souvenirs), Ids(repas), Ids(accomplissements), Ids(amulets));
		}
	}

	int[] Ids(List<CardClass> pioche) {
		return pioche.Select(c => c.id).ToArray();
	}

	/// <summary>
	/// The network player's object, made from the player prefab at the starting inn.
	/// </summary>
	public void CreatePlayerGameObjectOnline(int id, string nomPersonnage) {
		GameObject joueur = Instantiate(playerPrefab, PlateauManager.pm.startRelais.transform.position, Quaternion.identity);
		joueur.name = "Player" + id;
		PlayerClass p = joueur.GetComponent<PlayerClass>();
		p.id = id;
		p.stationActuelle = PlateauManager.pm.startRelais;
		PlayerManager.pmscript.players.Add(joueur);
		PlayerManager.pmscript.ChoseCharacterPlayer(p, nomPersonnage);
		UIManager.uim.SetMeshCharacter(joueur);
	}

	[PunRPC]
	void SendNicknameToOthers(int id, string pseudo) {
		foreach (GameObject p in PlayerManager.pmscript.players) {
			if (p.GetComponent<PlayerClass>().id == id) {
				p.GetComponent<PlayerClass>().pseudo = pseudo;
			}
		}
	}

	[PunRPC]
	void ChoseCharacter(int id, string nomPersonnage) {
		CreatePlayerGameObjectOnline(id, nomPersonnage);
	}

	/// <summary>
	/// The inn table keeps only the meals whose ids are sent.
	/// </summary>
	[PunRPC]
	void UpdateRepasCards(int[] savedIDs) {
		savedRepas.RemoveAll(c => !savedIDs.Contains(c.id));
	}

	[PunRPC]
	void ResetSavedRepasCards() {
		foreach (CardClass c in savedRepas) {
			RemettreCarteEnDessousDeLaPioche(c, repas);
		}
		savedRepas.Clear();
		savedRepas.TrimExcess();
	}

	/// <summary>
	/// The turn is over; these files hold no turn order, only the turn timer.
	/// </summary>
	[PunRPC]
	void SendFinDeTourToPlayers() {
		TimerScript.tm.ResetTurnTimer();
	}

	[PunRPC]
	void SetCardsDecks(int[] rencontresIDs, int[] souvenirsIDs, int[] repasIDs, int[] accomplissementsIDs, int[] amuletsIDs) {
		Ordonner(rencontres, rencontresIDs);
		Ordonner(souvenirs, souvenirsIDs);
		Ordonner(repas, repasIDs);
		Ordonner(accomplissements, accomplissementsIDs);
		Ordonner(amulets, amuletsIDs);
	}

	/// <summary>
	/// The deck takes the order of the ids sent; a card whose id is not sent leaves it.
	/// </summary>
	void Ordonner(List<CardClass> pioche, int[] ids) {
		pioche.RemoveAll(c => !ids.Contains(c.id));
		pioche.Sort((a, b) => System.Array.IndexOf(ids, a.id).CompareTo(System.Array.IndexOf(ids, b.id)));
	}
}
