using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The players of the game and every change made to their purse, points and collection.
/// </summary>
public class PlayerManager : Photon.MonoBehaviour {
	public static PlayerManager pmscript;
	public List<GameObject> players = new List<GameObject>();
	public int howManyPlayers;
	public int howManyIAPlayers;
	public List<CharacterClass> personnages = new List<CharacterClass>(); // Les voyageurs que l'on peut choisir.

	void Awake() {
		pmscript = this;
	}

	public void AddCardToCollection(PlayerClass p, CardClass c) {
		p.collection.Add(c);
	}

	/// <summary>
	/// A negative amount pays; the purse never goes below 0.
	/// </summary>
	public void AddCoins(PlayerClass p, int n) {
		p.piece += n;
		if (p.piece < 0) {
			p.piece = 0;
		}
	}

	public void AddNonCollectionPoints(PlayerClass p, int n) {
		p.pointDeVictoire += n;
	}

	/// <summary>
	/// n coins from the bank join the player's offering, each worth a point. The player's own
	/// coins are not touched here.
	/// </summary>
	public void AddCoinsToTemple(PlayerClass p, int n) {
		p.offrandeTemple += n;
		p.pointDeVictoire += n;
	}

	/// <summary>
	/// The souvenir joins the first set that lacks its family, and is worth 1, 3, 5 or 7 as the
	/// 1st, 2nd, 3rd or 4th card of that set. Those points go to the player.
	/// </summary>
	public void SetSouvenirValeurSet(PlayerClass p, CardClass c) {
		CardClass.Familles[] familles = { CardClass.Familles.Nourriture, CardClass.Familles.Vetement, CardClass.Familles.Accessoire, CardClass.Familles.Culture };
		Dictionary<CardClass.Familles, int> nombreParFamille = new Dictionary<CardClass.Familles, int>();
		foreach (CardClass.Familles f in familles) {
			nombreParFamille[f] = 0;
		}
		// Seules les quatre familles forment des sets : un souvenir légendaire n'en fait partie d'aucun.
		if (!nombreParFamille.ContainsKey(c.echoppeFamille)) {
			return;
		}
		foreach (CardClass carte in p.collection) {
			if (carte != c && nombreParFamille.ContainsKey(carte.echoppeFamille)) {
				nombreParFamille[carte.echoppeFamille]++;
			}
		}
		// Le set de la carte est celui qui n'a pas encore sa famille ; sa place dans ce set est
		// le nombre de familles déjà présentes, plus un.
		int set = nombreParFamille[c.echoppeFamille];
		int place = 1;
		foreach (CardClass.Familles f in familles) {
			if (f != c.echoppeFamille && nombreParFamille[f] > set) {
				place++;
			}
		}
		c.valeurSet = 2 * place - 1;
		AddNonCollectionPoints(p, c.valeurSet);
	}

	public void ChoseCharacterPlayer(PlayerClass p, string nom) {
		foreach (CharacterClass personnage in personnages) {
			if (personnage.nom.ToString() == nom) {
				p.personnage = personnage;
				p.piece = personnage.pieces;
			}
		}
	}

	/// <summary>
	/// Of the non-neutral players, the one furthest back on the road; the first listed on a tie.
	/// </summary>
	public GameObject WhoIsFirstTwoPlayers() {
		GameObject premier = null;
		foreach (GameObject p in players) {
			PlayerClass joueur = p.GetComponent<PlayerClass>();
			if (!joueur.isNeutre && (premier == null || joueur.stationActuelle.GetComponent<StationClass>().id < premier.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().id)) {
				premier = p;
			}
		}
		return premier;
	}

	PlayerClass Joueur(int id) {
		return players.Find(p => p.GetComponent<PlayerClass>().id == id).GetComponent<PlayerClass>();
	}

	/// <summary>
	/// Another client's encounter (Chuubei's extra draw) gets its online follow-up here.
	/// </summary>
	[PunRPC]
	void EffetRencontre_Online(int idPlayer, int idCard, string nom) {
		CardClass carte = GameManager.gm.rencontres.Find(c => c.id == idCard);
		carte.EffetRencontreSpecialOnline(Joueur(idPlayer), (CardClass.Rencontres)System.Enum.Parse(typeof(CardClass.Rencontres), nom));
	}

	[PunRPC]
	void ValiderFreeItemSasayakko(int idPlayer, string nom) {
		CardClass carte = GameManager.gm.selectedCards.Find(c => c.nom == nom);
		AddCardToCollection(Joueur(idPlayer), carte);
		GameManager.gm.selectedCards.Remove(carte);
	}

	[PunRPC]
	void EnvoyerHiroshigePanorama(int idPlayer, string panoramaname) {
		GameManager.gm.PiocherUnPanorama(Joueur(idPlayer), panoramaname);
	}
}
