/*
 * Holds one game card's data and applies its effect to a player, whether it is an encounter,
 * panorama, hot spring, relay meal or souvenir. Encounter effects start in EffetRencontre, which
 * hands each kind to a private helper. The Annaibito helper moves on to EffetPanorama, which
 * raises the player's level for that panorama type and then calls AchievementPanorama once the
 * level reaches its cap. Most effects add the card through PlayerManager.pmscript and remove it
 * from the shared GameManager.gm.selectedCards list. In online games some steps run only on the
 * machine whose network id matches the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardClass : MonoBehaviour {
	public int id;
	public Categories categorie;
	public Familles echoppeFamille;
	public Rencontres rencontreNom;
	public Panorama panorama;
	public Accomplissements accomplissement; // That means achievement as a trophy, not an end mission.
	public Calligraphy callygraphy;
	public Amulet amulet;
	public string nom;
	public int cout;
	public int valeurVictoire;
	public int valeurSet;
	public bool isLegendary;
	public bool isPurchasedThisTurn;
	public Sprite sprite;
	public Sprite familleSprite;
	public Sprite iconCollection;
	public Sprite iconprix;
	public Sprite rencontreGain;
	public GameObject prefab;
	public GameObject prefabRepasMenuRelais;
	public string description;
	/// <summary>
	/// Filled by AddShokunin with the souvenir it draws, so the encounter scene can show that
	/// souvenir's iconCollection sprite.
	/// </summary>
	public CardClass shokuninItem;

	public CardClass() {}

	/// <summary>
	/// Applies the encounter named by nom (usually this card's own rencontreNom) to player p.
	/// Default and None do nothing.
	/// </summary>
	public void EffetRencontre(PlayerClass p, Rencontres nom) {

		// When crossroads are off, an Umegae player's power fires before the encounter effect
		// itself.
		if (PlayerPrefsScript.pps._playWithCrossroads == 0 && p.personnage.nom == CharacterClass.CharacterName.Umegae) {
			// Runs the power locally offline, on the owning player's own machine, or on the master
			// client for an AI player, so only one client applies it.
			if ((GameManager.gm.onlineGame == false) || (GameManager.gm.onlineGame == true && p.id == GameManager.gm.yourPlayerIdOnNetwork) || (GameManager.gm.onlineGame == true && p.isIA == true && PhotonNetwork.isMasterClient)) {
				p.personnage.PouvoirCallMethod(p);
			}
		}

		switch (nom) {
		case Rencontres.Samurai: //Samurai get 3 points
			AddSamouraiCard(p, this);
			break;
		
		case Rencontres.Kuge: //Kuge get 3 coins
			AddKugeCard(p, this);
			break;
		
		case Rencontres.Miko: //Miko coin + 1, temple + 1
			AddMikoCard(p, this);
			break;
		
		case Rencontres.Shokunin: //Shokunin get a souvenir card.
			AddShokunin(p, this);
			break;
		
		case Rencontres.Annaibito: //Annaibito get a panorama card
			AddAnnaibitoCard(p, this);
			break;

		case Rencontres.None:
			break;

		case Rencontres.Default:
			break;


		}
	}

	/// <summary>
	/// Only the Annaibito case acts here: it draws a panorama by name through PiocherUnPanorama
	/// instead of running the full AddAnnaibitoCard logic.
	/// </summary>
	public void EffetRencontreSpecialOnline(PlayerClass p, Rencontres nom) {
		switch (nom) {
		case Rencontres.Samurai:
			
			break;
		
		case Rencontres.Kuge:
			
			break;
		
		case Rencontres.Miko:
			
			break;
		
		case Rencontres.Shokunin:
			
			break;
		
		case Rencontres.Annaibito: //Annaibito get a panorama card
			if (panorama == Panorama.Mer) {
				GameManager.gm.PiocherUnPanorama(p, "Panorama Mer");
			}
			if (panorama == Panorama.Riziere) {
				GameManager.gm.PiocherUnPanorama(p, "Panorama Riziere");
			}
			if (panorama == Panorama.Montagne) {
				GameManager.gm.PiocherUnPanorama(p, "Panorama Montagne");
			}
			
			break;

		case Rencontres.None:
			break;

		case Rencontres.Default:
			break;


		}
	}

	/// <summary>
	/// Level caps are Mer 5, Montagne 4 and Riziere 3. The template card for each type is read from
	/// GameManager.gm.panorama at index 0 for Mer, 2 for Montagne and 1 for Riziere.
	/// </summary>
	private void AddAnnaibitoCard(PlayerClass p, CardClass c) {
		PlayerManager.pmscript.AddCardToCollection(p, c);
		switch (c.panorama) {
		case Panorama.Mer:
			// If the player's track for this card's type still has room, it advances directly.
			if (p.niveauPanoramaMer < 5) {
				CardClass card = GameManager.gm.panorama [0];
				EffetPanorama(p, card);
			}
			// Address condition sur option multiple.
			else if ((p.niveauPanoramaMontagne < 4) || (p.niveauPanoramaRiziere < 3)) {
				UIManager.uim.SetAnnaibitoPanel(p, c);
			}
			break;
		case Panorama.Montagne:
			if (p.niveauPanoramaMontagne < 4) {
				CardClass card = GameManager.gm.panorama [2];
				EffetPanorama(p, card);
			}
			// Address condition sur option multiple.
			else if ((p.niveauPanoramaMer < 5) || (p.niveauPanoramaRiziere < 3)) {
				UIManager.uim.SetAnnaibitoPanel(p, c);
			}
			break;
		case Panorama.Riziere:
			if (p.niveauPanoramaRiziere < 3) {
				CardClass card = GameManager.gm.panorama [1];
				EffetPanorama(p, card);
			}
			// Address condition sur option multiple.
			else if ((p.niveauPanoramaMontagne < 4) || (p.niveauPanoramaMer < 5)) {
				UIManager.uim.SetAnnaibitoPanel(p, c);
			}
			break;
		case Panorama.None:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		case Panorama.Default:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		}
	}

	/// <summary>
	/// Kuge encounter: the card is collected and taken out of selectedCards, and the player gains 3
	/// coins.
	/// </summary>
	private void AddKugeCard(PlayerClass p, CardClass c) {
		PlayerManager.pmscript.AddCardToCollection(p, c);
		GameManager.gm.selectedCards.Remove(c);
		PlayerManager.pmscript.AddCoins(p, 3);
	}

	/// <summary>
	/// Samurai encounter: the player gains 3 points that do not count toward collection sets.
	/// </summary>
	private void AddSamouraiCard(PlayerClass p, CardClass c) {
		PlayerManager.pmscript.AddCardToCollection(p, c);
		GameManager.gm.selectedCards.Remove(c);
		PlayerManager.pmscript.AddNonCollectionPoints(p, 3);
	}

	/// <summary>
	/// Miko encounter: the player gains 1 coin and places 1 coin in the temple, then player info is
	/// refreshed so both totals show.
	/// </summary>
	private void AddMikoCard(PlayerClass p, CardClass c) {
		PlayerManager.pmscript.AddCardToCollection(p, c);
		GameManager.gm.selectedCards.Remove(c);
		PlayerManager.pmscript.AddCoins(p, 1);
		PlayerManager.pmscript.AddCoinsToTemple(p, 1);
		UIManager.uim.RefreshPlayersInfos();
	}

	/// <summary>
	/// The souvenir is drawn from the top of GameManager.gm.souvenirs. It is then collected, its
	/// set value is applied, and it is removed from selectedCards.
	/// </summary>
	private void AddShokunin(PlayerClass p, CardClass c) {
		PlayerManager.pmscript.AddCardToCollection(p, c);
		CardClass souvenir = null;
		// Online, only the machine whose network id equals p.id draws the souvenir. On other
		// machines this call adds only the encounter card.
		if (GameManager.gm.onlineGame == true) {
			if (p.id == GameManager.gm.yourPlayerIdOnNetwork) {
				souvenir = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs);
				c.shokuninItem = souvenir;
				PlayerManager.pmscript.AddCardToCollection(p, souvenir);
				PlayerManager.pmscript.SetSouvenirValeurSet(p, souvenir);
				// The sprite is found by its hierarchy path under sceneRencontre. Renaming any
				// object on that path makes Find return null, and the next line then fails.
				Transform effetRencontre = UIManager.uim.sceneRencontre.transform.Find("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/New Sprite");
				SpriteRenderer spriteRenderer = effetRencontre.GetComponent<SpriteRenderer>();
				spriteRenderer.sprite = c.shokuninItem.iconCollection;
				GameManager.gm.selectedCards.Remove(souvenir);
			}
		} else {
			souvenir = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs);
			c.shokuninItem = souvenir;
			PlayerManager.pmscript.AddCardToCollection(p, souvenir);
			PlayerManager.pmscript.SetSouvenirValeurSet(p, souvenir);
			Transform effetRencontre = UIManager.uim.sceneRencontre.transform.Find("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/New Sprite");
			SpriteRenderer spriteRenderer = effetRencontre.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = c.shokuninItem.iconCollection;
			GameManager.gm.selectedCards.Remove(souvenir);
		}
	}

	/// <summary>
	/// Buying a souvenir deducts its cost, collects it and applies its set value. If the player
	/// cannot afford it, the card goes back under the souvenir pile.
	/// </summary>
	public void AcheterSouvenir(PlayerClass p, CardClass c) {
		if (CanIBuyIt(p, c)) {
			PlayerManager.pmscript.AddCoins(p, -c.cout);
			PlayerManager.pmscript.AddCardToCollection(p, c);
			PlayerManager.pmscript.SetSouvenirValeurSet(p, c);
		} else {
			// S'il n'a pas assez d'argent pour la carte on la remet sous la pioche.
			GameManager.gm.RemettreCarteEnDessousDeLaPioche(c, GameManager.gm.souvenirs);
			Debug.Log("Pas assez d'argent pour acheter ce souvenir.");
		}
	}

	/// <summary>
	/// Equal amounts count as affordable: 3 coins against a cost of 3 returns true.
	/// </summary>
	public bool CanIBuyIt(PlayerClass p, CardClass c) {
		if (p.piece >= c.cout) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Raises the player's level for c's type by one and collects c, but only while the level is
	/// below the cap. A card arriving at a full track is neither collected nor removed from
	/// selectedCards.
	/// </summary>
	public void EffetPanorama(PlayerClass p, CardClass c) {
		switch (c.panorama) {
		case Panorama.Mer:
			if (p.niveauPanoramaMer < 5) {
				// Incrémente le palier
				p.niveauPanoramaMer++;
				PlayerManager.pmscript.AddCardToCollection(p, c);
				GameManager.gm.selectedCards.Remove(c);
				// The achievement is checked offline or only on the machine that owns this player.
				if (GameManager.gm.onlineGame == false || GameManager.gm.yourPlayerIdOnNetwork == p.id) {
					AchievementPanorama(p, c);
				}
			}
			break;
		case Panorama.Montagne:
			if (p.niveauPanoramaMontagne < 4) {
				// Incrémente le palier
				p.niveauPanoramaMontagne++;
				PlayerManager.pmscript.AddCardToCollection(p, c);
				GameManager.gm.selectedCards.Remove(c);
				if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == p.id) {
					AchievementPanorama(p, c);
				}
			}
			break;
		case Panorama.Riziere:
			if (p.niveauPanoramaRiziere < 3) {
				// Incrémente le palier
				p.niveauPanoramaRiziere++;
				PlayerManager.pmscript.AddCardToCollection(p, c);
				GameManager.gm.selectedCards.Remove(c);
				if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == p.id) {
					AchievementPanorama(p, c);
				}
			}
			break;
		case Panorama.None:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		case Panorama.Default:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		}
	}

	/// <summary>
	/// Awards the completion card for a panorama type when the player's level equals that type's
	/// cap. The card is taken from the shared accomplissements list, so later finishers get it only
	/// if another matching card remains there.
	/// </summary>
	public void AchievementPanorama(PlayerClass p, CardClass c) {
		switch (c.panorama) {
		case Panorama.Mer:
			if (p.niveauPanoramaMer == 5) {
				//On récupère l'accomplissement.
				foreach (CardClass g in GameManager.gm.accomplissements) {
					if (g.accomplissement == Accomplissements.PanoramaMer) {
						if (GameManager.gm.accomplissements.Contains(g)) {
							PlayerManager.pmscript.AddCardToCollection(p, g);
							// Removing from the list being iterated is followed at once by return.
							// Continuing the foreach after Remove would make the enumerator throw.
							GameManager.gm.accomplissements.Remove(g);
							// Refresh Deck.
							GameManager.gm.UpdateCardsDecks();
							// The reward panel appears only for a human player standing on a
							// Panorama station. Completed_Panel is shown with only the Mer image
							// active, using the first panorama camera canvas.
							if (!p.isIA && p.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Panorama) {
								Transform recompensePanel = CameraNewControlsScript.ccs.canvasCameraPanoramas [0].transform.Find("Recompense_Panel");
								recompensePanel.Find("Completed_Panel/Riziere_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel/Montagne_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel/Mer_Image").gameObject.SetActive(true);
								recompensePanel.Find("Completed_Panel").gameObject.SetActive(true);
							}
							GooglePlayFonctionnalitesScript.gpf.UpdateArtisteAchievement();
							return;
						}
					}
				}
			}
			break;
		case Panorama.Montagne:
			if (p.niveauPanoramaMontagne == 4) {
				//On récupère l'accomplissement.
				foreach (CardClass g in GameManager.gm.accomplissements) {
					if (g.accomplissement == Accomplissements.PanoramaMontagne) {
						if (GameManager.gm.accomplissements.Contains(g)) {
							PlayerManager.pmscript.AddCardToCollection(p, g);
							GameManager.gm.accomplissements.Remove(g);
							//Refresh Deck.
							GameManager.gm.UpdateCardsDecks();
							// Same reward flow as Mer, with the Montagne image as the only one
							// enabled.
							if (!p.isIA && p.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Panorama) {
								Transform recompensePanel = CameraNewControlsScript.ccs.canvasCameraPanoramas [0].transform.Find("Recompense_Panel");
								recompensePanel.Find("Completed_Panel/Riziere_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel/Montagne_Image").gameObject.SetActive(true);
								recompensePanel.Find("Completed_Panel/Mer_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel").gameObject.SetActive(true);
							}
							GooglePlayFonctionnalitesScript.gpf.UpdateArtisteAchievement();
							return;
						}
					}
				}
			}
			break;
		case Panorama.Riziere:
			if (p.niveauPanoramaRiziere == 3) {
				//On récupère l'accomplissement.
				foreach (CardClass g in GameManager.gm.accomplissements) {
					if (g.accomplissement == Accomplissements.PanoramaRiziere) {
						if (GameManager.gm.accomplissements.Contains(g)) {
							PlayerManager.pmscript.AddCardToCollection(p, g);
							GameManager.gm.accomplissements.Remove(g);
							//Refresh Deck.
							GameManager.gm.UpdateCardsDecks();
							// Same reward flow as Mer, with the Riziere image as the only one
							// enabled.
							if (!p.isIA && p.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Panorama) {
								Transform recompensePanel = CameraNewControlsScript.ccs.canvasCameraPanoramas [0].transform.Find("Recompense_Panel");
								recompensePanel.Find("Completed_Panel/Riziere_Image").gameObject.SetActive(true);
								recompensePanel.Find("Completed_Panel/Montagne_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel/Mer_Image").gameObject.SetActive(false);
								recompensePanel.Find("Completed_Panel").gameObject.SetActive(true);
							}
							GooglePlayFonctionnalitesScript.gpf.UpdateArtisteAchievement();
							return;
						}
					}
				}
			}
			break;

		case Panorama.None:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		case Panorama.Default:
			Debug.LogError("Aucun type de panorama pour cette carte.");
			break;
		}
	}

	/// <summary>
	/// Every buyer gains points equal to valeurVictoire. For a human player the same number of
	/// furoshiki items is also spawned by the FuroshikiGenerator object.
	/// </summary>
	public void EffetSourceChaude(PlayerClass p, CardClass c) {
		//Utilisé lorsqu'une personne achète la carte.
		PlayerManager.pmscript.AddCardToCollection(p, c);
		GameManager.gm.selectedCards.Remove(c);
		if (p.isIA == true) {
			PlayerManager.pmscript.AddNonCollectionPoints(p, c.valeurVictoire);
		} else {
			PlayerManager.pmscript.AddNonCollectionPoints(p, c.valeurVictoire);
			//Récupère les furoshiki associés à la station onsen.
			GameObject.Find("FuroshikiGenerator").GetComponent<ItemsGeneratorScript>().ShootItems(c.valeurVictoire);
		}
	}

	/// <summary>
	/// Neutral players get nothing. With the hospitality amulet the meal is collected without
	/// payment, and Nampo still gains points equal to its cost.
	/// </summary>
	public void EffetRepasRelais(PlayerClass p, CardClass c) //Utilisé lorsqu'une personne achète la carte.
	{
		if (!p.isNeutre) {
			if (!p.isHospitalityAmuletActivated) {
				if (p.isIA) {
					if (p.personnage.nom == CharacterClass.CharacterName.Satsuki) {
						//Effet de Satsuki géré dans IAManager
					} else {
						// An AI Nampo gains non-collection points equal to the meal cost instead
						// of paying for it.
						if (p.personnage.nom == CharacterClass.CharacterName.Nampo) {
							//Effet de Nampo (+ points non collection à la place de payer pour des repas)
							PlayerManager.pmscript.AddNonCollectionPoints(p, c.cout);
							// The AI decides on the devotion amulet from the cost it actually
							// paid, which is c.cout here.
							if (p.iaScript.DoYouUseDevotionAmulet(StationClass.Stations.Relais, c.cout)) {
								p.iaScript.UsingDevotionAmulet();
							}
						}else if (p.personnage.nom == CharacterClass.CharacterName.Kinko ) {
							// Kinko gets a 1-coin discount: a meal costing 3 gives +1 then -3, so
							// 2 coins net. The amulet check therefore uses c.cout - 1.
							PlayerManager.pmscript.AddCoins(p, 1);
							PlayerManager.pmscript.AddCoins(p, -c.cout);
							if (p.iaScript.DoYouUseDevotionAmulet(StationClass.Stations.Relais, c.cout - 1)) {
							p.iaScript.UsingDevotionAmulet();
						}
						}else {
							PlayerManager.pmscript.AddCoins(p, -c.cout);
							if (p.iaScript.DoYouUseDevotionAmulet(StationClass.Stations.Relais, c.cout)) {
								p.iaScript.UsingDevotionAmulet();
							}
						}
					}
				} else {
					if (p.personnage.nom == CharacterClass.CharacterName.Kinko ) {
						PlayerManager.pmscript.AddCoins(p, 1);
					PlayerManager.pmscript.AddCoins(p, -c.cout);
					}else if (p.personnage.nom == CharacterClass.CharacterName.Nampo) {
						// For a human Nampo, Pouvoir_Nampo adds points equal to the meal cost and
						// no coins are spent.
						p.personnage.Pouvoir_Nampo(p, c);
					}else {
						PlayerManager.pmscript.AddCoins(p, -c.cout);
					}
				
				}
				// Once payment is settled, every non-Satsuki path outside the hospitality branch
				// collects the card here. The devotion amulet panel opens only if the player has
				// it activated.
				PlayerManager.pmscript.AddCardToCollection(p, c);
				if (p.isDevotionAmuletActivated) {
					UIManager.uim.DevotionAmuletAction(p, c);
				}
			} else {
				PlayerManager.pmscript.AddCardToCollection(p, c);
				if (p.personnage.nom == CharacterClass.CharacterName.Nampo) {
					PlayerManager.pmscript.AddNonCollectionPoints(p, c.cout);
				}
			}
		}
	}



	/// <summary>
	/// Each enum starts with Default, so an unset field holds Default. The switches above log an
	/// error for Default and None panoramas, while Cerisier matches no case and leaves those
	/// methods without any effect.
	/// </summary>
	public enum Categories {Default, Panorama, SourceChaude, Rencontre, Relais, Echoppe, Accomplissements, Temple};
	public enum Familles{Default, None, Nourriture, Vetement, Accessoire, Culture, Legendary};
	public enum Rencontres{Default, None, Samurai, Kuge, Miko, Shokunin, Annaibito};
	public enum Panorama{Default, None, Riziere, Montagne, Mer, Cerisier};
	public enum Accomplissements{Default, None, Rencontre, SourceChaude, Echoppe, Repas, PanoramaMer, PanoramaRiziere, PanoramaMontagne};
	public enum Calligraphy{Default, Contemplation, Foresight, Perfection, Patience,  Nostalgia, Fasting};
	public enum Amulet{Default, Devotion, Hospitality, Vitality, Friendship, Fortune, Health};

}
