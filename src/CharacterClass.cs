using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A traveler's static data and the dispatch to its power.
/// </summary>
public class CharacterClass : MonoBehaviour {
	public CharacterName nom;
	public int pieces; // nombres de pieces qu'a le perso au début du jeu
	public Sprite image; // Image du personnage qui apparait dans la liste de selection des personnages
	public Sprite portrait; // Image du personnage qui apparait à côté des personnages en jeu.
	public Sprite collectionportrait;
	public GameObject prefab;
	public string pouvoirDescription;
	public Sprite pouvoirIcon;

	public enum CharacterName {Hiroshige, Chuubei, Kinko, Yoshiyasu, Satsuki, Mitsukuni, Sasayakko, Hirotada, Umegae, ZenEmon, Neutre, Nampo, Kita, Daigoro, Gotozaemon, Jirocho, Miyataka};

	public void PouvoirCallMethod(PlayerClass p){
		// The switch is keyed on the enum's name, so renaming an enum member silently sends it to
		// the default branch.
		string inputStr = "Pouvoir_" + p.personnage.nom;
		switch (inputStr)
		{ 
		    case "Pouvoir_Hiroshige":
		    	Pouvoir_Hiroshige(p);
		        break;
		    case "Pouvoir_Chuubei":
		    	Pouvoir_Chuubei(p);
		        break;
		    case "Pouvoir_Kinko":
		    	Pouvoir_Kinko(p);
		        break;
		    case "Pouvoir_Yoshiyasu":
		    	Pouvoir_Yoshiyasu(p);
		        break;
		    case "Pouvoir_Satsuki":
		    	Pouvoir_Satsuki(p);
		        break;
		    // Mitsukuni, Sasayakko and Nampo act at purchase time through their own public
		    // methods, not here.
		    case "Pouvoir_Mitsukuni":
		        break;
		    case "Pouvoir_Sasayakko":
		        break;
		    case "Pouvoir_Hirotada":
		    	Pouvoir_Hirotada(p);
		        break;
		    case "Pouvoir_Umegae":
		    	Pouvoir_Umegae(p);
		        break;
		    case "Pouvoir_ZenEmon":
		    	Pouvoir_ZenEmon(p);
		        break;
		    case "Pouvoir_Nampo":
		        break;
			case "Pouvoir_Daigoro":
		    	Pouvoir_Daigoro(p);
		        break;		
			case "Pouvoir_Gotozaemon":
		    	Pouvoir_Gotozaemon(p);
		        break;
			case "Pouvoir_Jirocho":
		    	Pouvoir_Jirocho(p);
		        break;
			case "Pouvoir_Neutre":
				Debug.Log("Le voyageur neutre n'a aucun pouvoir.");
				break;
		    default:
		        Debug.Log("Error. Bad PouvoirCallMethod parameter. Maybe the Character name is wrong.");
		        break;
		}

		if (GameManager.gm.offlineGame && p.id != GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.characterPouvoir_Panel.SetActive(false);
		}
	}

	private void Pouvoir_Hiroshige(PlayerClass p) { // A activer pour une station pas une route.
		
		//Le joueur actuel obtient un panel lui demandant s'il veut.
		UIManager.uim.SetHiroshigePanel();
	}

	private void Pouvoir_Chuubei(PlayerClass p) {
		// Draws and resolves an extra encounter. Online, the other clients are told to replay it
		// by id and name.
		CardClass card = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.rencontres);
		card.EffetRencontre(p, card.rencontreNom);
		if (GameManager.gm.onlineGame) {
			PlayerManager.pmscript.photonView.RPC("EffetRencontre_Online", PhotonTargets.Others, new object[]{ p.id, card.id, card.rencontreNom.ToString() });
		}
		UIManager.uim.SetChuubeiPanel(card);
		GameManager.gm.selectedCards.Remove(card);
	}

	private void Pouvoir_Kinko(PlayerClass p) { // A activer pour une station pas une route.
		if (GameManager.gm.offlineGame && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.SetKinkoPanel();
		}
	}

	private void Pouvoir_Yoshiyasu(PlayerClass p) { // A activer pour une station pas une route.
		//D'une manière ou d'une autre ce pouvoir est passé en pouvoir passif (au moment de l'achat de l'échoppe).
	}

	private void Pouvoir_Satsuki(PlayerClass p) { // A activer pour une station pas une route.
		if (GameManager.gm.offlineGame && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.SetSatsukiPanel();
		}
	}

	public void Pouvoir_Mitsukuni(PlayerClass p, CardClass c) { // Activer sur action.
		if (GameManager.gm.onlineGame == false && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			if (c.categorie == CardClass.Categories.SourceChaude) {
				UIManager.uim.SetMitsukuniPanel();
			}
		}

		// Mitsukuni gains 1 point for each achievement or hot spring card; the panel only appears
		// for hot springs, for the local player.
		if (c.categorie == CardClass.Categories.Accomplissements || c.categorie == CardClass.Categories.SourceChaude) {
			PlayerManager.pmscript.AddNonCollectionPoints(p, 1);
		}
	}

	/// <summary>
	/// With two or more souvenirs bought at once, the cheapest is given free. Among equal costs the
	/// first stays, because only strictly lower replaces it. With fewer than two, nothing happens.
	/// </summary>
	public void Pouvoir_Sasayakko(PlayerClass p, List<CardClass> cards) { // Activer sur action.
		if (cards.Count >= 2) {
			CardClass c = null;
			foreach (CardClass card in cards) {
				// This uses Unity's object bool conversion, so it is true only for the first card
				// while c is still null.
				if (c == false) {
					c = card;
				} else {
					if (card.cout < c.cout) {
						c = card;
					}
				}
			}
			PlayerManager.pmscript.AddCardToCollection(p, c);
			if (GameManager.gm.onlineGame) {
				PlayerManager.pmscript.photonView.RPC("ValiderFreeItemSasayakko", PhotonTargets.Others, new object[]{ p.id, c.nom });
			}

			//Logiquement la carte choisie est gratuite, donc aucune pièce n'est déduite du total.
			UIManager.uim.saveEchoppeToggle.Remove(c); // On récupère la case cochée et on la supprimer de la liste de toggle
			GameManager.gm.selectedCards.Remove(c);
		}
	}

	private void Pouvoir_Hirotada(PlayerClass p) { // A activer pour une station pas une route.
		if (!GameManager.gm.onlineGame && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.SetHirotadaPanel();
		}
		// Adds the coin directly instead of through AddCoins, then gives 1 to the temple.
		p.piece += 1;
		PlayerManager.pmscript.AddCoinsToTemple(p, 1);
	}

	private void Pouvoir_Umegae(PlayerClass p) { // A activer pour une station pas une route.
		if (!GameManager.gm.onlineGame && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.SetUmegaePanel();
		}
		PlayerManager.pmscript.AddNonCollectionPoints(p, 1);
		PlayerManager.pmscript.AddCoins(p, 1);
	}

	private void Pouvoir_ZenEmon(PlayerClass p) { // A activer pour une station pas une route.
		if (!GameManager.gm.onlineGame && !p.isIA || p.id == GameManager.gm.yourPlayerIdOnNetwork) {
			UIManager.uim.SetZenEmonPanel();
		}
	}

	public void Pouvoir_Nampo(PlayerClass p, CardClass c) { // A activer lors du passage sur la case de la station relais ou sur relais dans le costume.
		PlayerManager.pmscript.AddNonCollectionPoints(p, c.cout);
	}

	private void Pouvoir_Daigoro(PlayerClass p) {
		CardClass card = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs);

		PlayerManager.pmscript.AddCardToCollection(p, card);
		PlayerManager.pmscript.SetSouvenirValeurSet(p, card);
		GameManager.gm.selectedCards.Remove(card);
	}

	private void Pouvoir_Gotozaemon(PlayerClass p) {
		PlayerManager.pmscript.AddCoins(p, 1);
	}

	/// <summary>
	/// The 1-coin stake is paid first. Then a random face of gamingRoomDice pays back 0 to 4, so a
	/// face of 3 nets +2. Any other face value leaves the stake lost.
	/// </summary>
	private void Pouvoir_Jirocho(PlayerClass p) {

		PlayerManager.pmscript.AddCoins(p, -1);

		switch (GameManager.gm.gamingRoomDice [Random.Range(0, GameManager.gm.gamingRoomDice.Length)]) {
		case 0:
			break;
		case 1:
			PlayerManager.pmscript.AddCoins(p, 1);
			break;
		case 2:
			PlayerManager.pmscript.AddCoins(p, 2);
			break;
		case 3:
			PlayerManager.pmscript.AddCoins(p, 3);
			break;
		case 4:
			PlayerManager.pmscript.AddCoins(p, 4);
			break;
		}
	}

}
