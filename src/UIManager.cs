/*
 * Handles the on-screen side of player choices. It places a player's character model and marker,
 * fills the portrait panel, and answers button clicks for character powers, traveler selection,
 * temple offerings and relay meals. Most handlers read the shared currentPlayer and pending-choice
 * fields (saveRepasToggle, saveRencontreToggle, saveEchoppeToggle, idpositionsaved), act through
 * GameManager.gm and PlayerManager.pmscript, and then close the panel that called them. In online
 * games several handlers also send Photon RPCs so other clients apply the same change. Buying a
 * meal takes two clicks: SelectRepasRelais first highlights and stores a meal, and a second click
 * on it calls AcheterRepasRelais, whose true result completes the purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

using UnityEngine.SceneManagement;


public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Builds the visible model for player p from its character's prefab, stores it both in the
	/// shared mesh field and in PlayerClass.mesh, then tints it and sets the portrait and marker
	/// icon. PlayerClass.personnage must already be set; SelectVoyageurAction calls
	/// ChoseCharacterPlayer before calling this.
	/// </summary>
	public void SetMeshCharacter(GameObject p){

        mesh = Instantiate (p.GetComponent<PlayerClass> ().personnage.prefab, p.transform.Find("Mesh").position, Quaternion.identity);

		p.GetComponent<PlayerClass> ().mesh = mesh;

		// The player's rotation is applied before parenting, so the new model starts out facing
		// the same way as the player object.
		mesh.transform.localRotation *= p.transform.localRotation;

		mesh.transform.parent = p.transform.Find("Mesh");

		// Only prefabs with a MESH/MESHRENDERER child get tinted. Reading Renderer.materials gives
		// this renderer its own material instances, so the colour change does not reach other
		// models.
		if(mesh.transform.Find("MESH/MESHRENDERER")){
			mesh.transform.Find("MESH/MESHRENDERER").GetComponent<SkinnedMeshRenderer>().materials[0].color = p.GetComponent<PlayerClass>().couleur;
		}
		// The info panel is found by the naming rule player name + "_Infos". If no such object
		// exists, the portrait step is skipped.
		if (GameObject.Find (p.name + "_Infos")) {
			GameObject.Find (p.name + "_Infos").transform.Find ("Medaillon").GetComponent<Image> ().sprite = p.GetComponent<PlayerClass> ().personnage.portrait;
		}

		// Marker rules. In a local game with no AI, the icon is hidden for everyone. In a local
		// game with AI, only human players show it, tinted with their couleur. Online, only the
		// player whose id equals this client's network id shows it.
		if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers == 0) {
			p.transform.Find ("IconJoueur").gameObject.SetActive (false);
		} else if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers > 0) {
			if (p.GetComponent<PlayerClass> ().isIA == false) {
				p.transform.Find ("IconJoueur").gameObject.SetActive (true);
				p.transform.Find ("IconJoueur/Icon_Couleur1").GetComponent<SpriteRenderer> ().color = p.GetComponent<PlayerClass> ().couleur;
				p.transform.Find ("IconJoueur/Icon_Couleur2").GetComponent<SpriteRenderer> ().color = p.GetComponent<PlayerClass> ().couleur;
			} else {
				p.transform.Find ("IconJoueur").gameObject.SetActive (false);
			}
		} else if (GameManager.gm.onlineGame) {
			if (GameManager.gm.yourPlayerIdOnNetwork == p.GetComponent<PlayerClass> ().id) {
				p.transform.Find ("IconJoueur").gameObject.SetActive (true);
				p.transform.Find ("IconJoueur/Icon_Couleur1").GetComponent<SpriteRenderer> ().color = p.GetComponent<PlayerClass> ().couleur;
				p.transform.Find ("IconJoueur/Icon_Couleur2").GetComponent<SpriteRenderer> ().color = p.GetComponent<PlayerClass> ().couleur;
			} else {
				p.transform.Find ("IconJoueur").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Picks whose stats the portrait panel shows. Offline it takes the current player when there
	/// is more than one human, for example 4 players with 2 AI gives 4-2=2. Otherwise it takes the
	/// human player when PlayerPrefs nbJoueurs is 1, the current player if human, and failing that
	/// a human standing on startRelais. Online it takes the player with this client's network id.
	/// </summary>
	public void SetPortraitJoueur(){
		PlayerClass currentPlayerNecessaireAffichage = null;
		if (GameManager.gm.onlineGame == false) {
			//Si c'est le joueur humain qui joue
			if (PlayerManager.pmscript.howManyPlayers - PlayerManager.pmscript.howManyIAPlayers > 1) {
				currentPlayerNecessaireAffichage = currentPlayer.GetComponent<PlayerClass> ();
			} else if (PlayerPrefs.GetInt ("nbJoueurs") == 1) {
				// The loop has no break, so if several players match, the last one in the list
				// wins. The same holds for the other search loops in this file.
				foreach (GameObject p in PlayerManager.pmscript.players) {
					if (p.GetComponent<PlayerClass> ().isIA == false) {
						currentPlayerNecessaireAffichage = p.GetComponent<PlayerClass> ();
					}
				}
			} else if (currentPlayer.GetComponent<PlayerClass> ().isIA == false) {
				currentPlayerNecessaireAffichage = currentPlayer.GetComponent<PlayerClass> ();
			} else {
				//Et qui est dans le relais
				foreach (GameObject p in PlayerManager.pmscript.players) {
					if (p.GetComponent<PlayerClass> ().isIA == false && p.GetComponent<PlayerClass> ().stationActuelle == PlateauManager.pm.startRelais) {
						currentPlayerNecessaireAffichage = p.GetComponent<PlayerClass> ();
					}
				}
			}
		} else {
			foreach (GameObject p in PlayerManager.pmscript.players) {
				if (p.GetComponent<PlayerClass> ().id == GameManager.gm.yourPlayerIdOnNetwork) {
					currentPlayerNecessaireAffichage = p.GetComponent<PlayerClass> ();
				}
			}
		}
		// Nothing is updated when no player matched, because a null PlayerClass tests false.
		if (currentPlayerNecessaireAffichage) {
				
			// The notification flag is set only once the Animator reports it is initialized.
			if (portraitJoueur_Panel.transform.Find ("Portrait").GetComponent<Animator> ().isInitialized) {
				portraitJoueur_Panel.transform.Find ("Portrait").GetComponent<Animator> ().SetBool ("showNotif", true);
			}


			// This guard checks the current player's character, but the values below come from the
			// chosen display player, who can be a different player offline.
			if (currentPlayer && currentPlayer.GetComponent<PlayerClass> ().personnage) {

				portraitJoueur_Panel.transform.Find ("Portrait").GetComponent<Image> ().sprite = currentPlayerNecessaireAffichage.personnage.collectionportrait;

				// Concatenating with "" turns the numeric counters into display text.
				portraitJoueur_Panel.transform.Find ("Portrait/Infos_Panel/Coin_Text").GetComponent<Text> ().text = "" + currentPlayerNecessaireAffichage.piece;
				portraitJoueur_Panel.transform.Find ("Portrait/Infos_Panel/Baluchon_Text").GetComponent<Text> ().text = "" + currentPlayerNecessaireAffichage.pointDeVictoire;
				portraitJoueur_Panel.transform.Find ("Portrait/Infos_Panel/Offrande_Text").GetComponent<Text> ().text = "" + currentPlayerNecessaireAffichage.offrandeTemple;

				// When the current player is neutral, an extra panel shows the portrait of the
				// player returned by WhoIsFirstTwoPlayers, if that player has a character. The
				// portrait is left unchanged otherwise.
				if (currentPlayer.GetComponent<PlayerClass> ().isNeutre == true) {
					//set pnj image
					portraitJoueur_Panel.transform.Find ("Portrait/PlayerNeutreInfos_Panel").gameObject.SetActive (true);
					if (PlayerManager.pmscript.WhoIsFirstTwoPlayers ().GetComponent<PlayerClass> ().personnage != null) {
						portraitJoueur_Panel.transform.Find ("Portrait/PlayerNeutreInfos_Panel/Portrait").GetComponent<Image> ().sprite = PlayerManager.pmscript.WhoIsFirstTwoPlayers ().GetComponent<PlayerClass> ().personnage.portrait;
					}
				} else {
					portraitJoueur_Panel.transform.Find ("Portrait/PlayerNeutreInfos_Panel").gameObject.SetActive (false);
				}
			}
		}
	}

    /// <summary>
    /// Draws a panorama for the current player if that track is not full. The limits are Mer below
    /// 5, Riziere below 3 and Montagne below 4. For example, niveauPanoramaRiziere 3 only logs a
    /// message, and the panel stays open so another can be picked. If currentPlayer is not in the
    /// players list, currentPlayerScript stays null.
    /// </summary>
    public void SelectAnnaibitoPanorama(string panoramaname){
        //On assigne le currentPlayer avec le momoyo a mettre dans le uimanger
        PlayerClass currentPlayerScript = null;
        foreach (GameObject p in PlayerManager.pmscript.players) {
            if (p == currentPlayer) {
                currentPlayerScript = p.GetComponent<PlayerClass> ();
            }
        }

        // Panorama names must match these labels exactly. Any other name falls through the switch,
        // so nothing is drawn and the panel stays open.
        switch (panoramaname){
        case "Panorama Mer":
            if (currentPlayerScript.niveauPanoramaMer < 5) {
                GameManager.gm.PiocherUnPanorama (currentPlayerScript, panoramaname);
                //On ferme la window
                CloseAnnaibitoPanel ();
            } else {
                Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
            }
            break;
        case "Panorama Riziere":
            if (currentPlayerScript.niveauPanoramaRiziere < 3) {
                GameManager.gm.PiocherUnPanorama (currentPlayerScript, panoramaname);
                //On ferme la window
                CloseAnnaibitoPanel ();
            } else {
                Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
            }
            break;
        case "Panorama Montagne":
            if (currentPlayerScript.niveauPanoramaMontagne < 4) {
                GameManager.gm.PiocherUnPanorama (currentPlayerScript, panoramaname);
                //On ferme la window
                CloseAnnaibitoPanel ();
            } else {
                Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
            }
            break;
        }
    }

    /// <summary>
    /// Uses the same track limits as SelectAnnaibitoPanorama, but acts for whichever player has the
    /// Hiroshige character, not the current player, and closes the power panel instead.
    /// </summary>
    public void SelectHiroshige(string panoramaname){
        GameObject playerHiroshige = null;
        foreach (GameObject p in PlayerManager.pmscript.players) {
            if (p.GetComponent<PlayerClass> ().personnage.nom == CharacterClass.CharacterName.Hiroshige) {
                playerHiroshige = p;
            }
		}
		switch (panoramaname) {
		case "Panorama Mer":
			if (playerHiroshige.GetComponent<PlayerClass> ().niveauPanoramaMer < 5) {
				GameManager.gm.PiocherUnPanorama (playerHiroshige.GetComponent<PlayerClass> (), panoramaname);
				if (GameManager.gm.onlineGame) {
					// The RPC goes to Others after the local draw, so every client draws the same
					// panorama for that player id and this client does not draw it twice.
					PlayerManager.pmscript.photonView.RPC ("EnvoyerHiroshigePanorama", PhotonTargets.Others, playerHiroshige.GetComponent<PlayerClass> ().id, panoramaname);
				}
				//On ferme la window
				CloseCharacterPouvoirPanel ();
			} else {
				Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
			}
			break;
		case "Panorama Riziere":
			if (playerHiroshige.GetComponent<PlayerClass> ().niveauPanoramaRiziere < 3) {
				GameManager.gm.PiocherUnPanorama (playerHiroshige.GetComponent<PlayerClass> (), panoramaname);
				if (GameManager.gm.onlineGame) {
					PlayerManager.pmscript.photonView.RPC ("EnvoyerHiroshigePanorama", PhotonTargets.Others, playerHiroshige.GetComponent<PlayerClass> ().id, panoramaname);
				}
				//On ferme la window
				CloseCharacterPouvoirPanel ();
			} else {
				Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
			}
			break;
		case "Panorama Montagne":
			if (playerHiroshige.GetComponent<PlayerClass> ().niveauPanoramaMontagne < 4) {
				GameManager.gm.PiocherUnPanorama (playerHiroshige.GetComponent<PlayerClass> (), panoramaname);
				if (GameManager.gm.onlineGame) {
					PlayerManager.pmscript.photonView.RPC ("EnvoyerHiroshigePanorama", PhotonTargets.Others, playerHiroshige.GetComponent<PlayerClass> ().id, panoramaname);
				}
				//On ferme la window
				CloseCharacterPouvoirPanel ();
			} else {
				Debug.Log ("Vous avez déjà complété ce panorama, choisissez-en un autre!");
			}
			break;
		}
    }

    /// <summary>
    /// Gives the pending meal card (saveRepasToggle) to the Satsuki player unless that player
    /// already owns a card with the same nom. The card is then removed from the repas deck, the
    /// remaining relay meals are broadcast and the relay view is hidden. Online, the turn is also
    /// ended.
    /// </summary>
    public void SelectYesSatsuki(){
        //On cherche Satsuki
		GameObject playerSatsuki = null;
		foreach (GameObject p in PlayerManager.pmscript.players) {
			if (p.GetComponent<PlayerClass> ().personnage.nom == CharacterClass.CharacterName.Satsuki) {
				playerSatsuki = p;
			}
		}


		//On verifie que la carte ne soit pas deja dans sa collection
		bool exitCard = false;
		// Duplicates are detected by card name, not by reference.
		foreach (CardClass c in playerSatsuki.GetComponent<PlayerClass> ().collection) {
			if (c.nom == saveRepasToggle.nom) {
				exitCard = true;
			}
		}
		if (exitCard == false) {
			// The card is added and removed from the deck before saveRepasToggle is cleared,
			// because both calls need it.
			PlayerManager.pmscript.AddCardToCollection (playerSatsuki.GetComponent<PlayerClass> (), saveRepasToggle);
			GameManager.gm.repas.Remove (saveRepasToggle);
			saveRepasToggle = null;
			CloseCharacterPouvoirPanel ();

			if (saveRepasToggle) {
				saveRepasToggle = null;
			}

			// Other clients receive the remaining relay meals as an id array. An empty list is not
			// sent.
			int[] savedIDs = new int[GameManager.gm.savedRepas.Count];
			for (int i = 0; i < GameManager.gm.savedRepas.Count; i++) {
				savedIDs [i] = GameManager.gm.savedRepas [i].id;
			}
			if (GameManager.gm.onlineGame && savedIDs.Length > 0) {
				
				GameManager.gm.photonView.RPC ("UpdateRepasCards", PhotonTargets.Others, savedIDs);
			}
			StartCoroutine (CameraNewControlsScript.ccs.HideRelais ());
			// Ends the turn online: decks are refreshed, the turn timer is reset, the action panel
			// is closed, and the other clients are told the turn is over.
			if (GameManager.gm.onlineGame) {		
				GameManager.gm.UpdateCardsDecks ();
				TimerScript.tm.ResetTurnTimer ();
				CloseActionPanel ();
				GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);		
			}	
		} else {
			Debug.Log ("Vous ne pouvez pas acheter ce repas car vous l'avez déjà dans votre collection.");
		}
    }

    public void SelectNoSatsuki(){

		// Declining Satsuki's offer puts the pending card under the repas deck. This must happen
		// before saveRepasToggle is set to null below.
		GameManager.gm.RemettreCarteEnDessousDeLaPioche (saveRepasToggle, GameManager.gm.repas);
		GameManager.gm.UpdateCardsDecks ();

        //On ferme la window
        saveRepasToggle = null;
        CloseCharacterPouvoirPanel();
    }

    public void SelectYesJirocho(){
		// Hands the decision to the current character's PouvoirCallMethod, passing the current
		// player's PlayerClass.
		currentPlayer.GetComponent<PlayerClass>().personnage.PouvoirCallMethod(currentPlayer.GetComponent<PlayerClass>());
			
	}

    /// <summary>
    /// Keeps the first of the two stored encounter cards. Entry 1 goes back under the rencontres
    /// deck and leaves selectedCards, and entry 0 starts the encounter transition.
    /// saveRencontreToggle must hold at least two entries.
    /// </summary>
    public void SelectRencontre1Yoshiyasu(){
		//On remet la carte du bas dans le paquet
		GameManager.gm.RemettreCarteEnDessousDeLaPioche(saveRencontreToggle[1], GameManager.gm.rencontres);
		GameManager.gm.selectedCards.Remove(saveRencontreToggle [1]);
		List<CardClass> listcardrencontre = new List<CardClass> ();
		listcardrencontre.Add (saveRencontreToggle [0].GetComponent<CardClass> ());
        // The coroutine gets its own new list, so the Clear call below does not empty the card it
        // is about to show.
        StartCoroutine(CameraNewControlsScript.ccs.LaunchRencontreTransition(listcardrencontre));

        //On ferme la window
        saveRencontreToggle.Clear();
        saveRencontreToggle.TrimExcess();
        CloseCharacterPouvoirPanel();
	}


    /// <summary>
    /// Mirror of SelectRencontre1Yoshiyasu: entry 0 is returned under the deck and entry 1 is
    /// played.
    /// </summary>
    public void SelectRencontre2Yoshiyasu(){
		//On remet la carte du haut dans le paquet
		GameManager.gm.RemettreCarteEnDessousDeLaPioche(saveRencontreToggle[0], GameManager.gm.rencontres);
		GameManager.gm.selectedCards.Remove(saveRencontreToggle [0]);
		List<CardClass> listcardrencontre = new List<CardClass> ();
		listcardrencontre.Add (saveRencontreToggle [1].GetComponent<CardClass> ());
        StartCoroutine(CameraNewControlsScript.ccs.LaunchRencontreTransition(listcardrencontre));

        //On ferme la window
        saveRencontreToggle.Clear();
        saveRencontreToggle.TrimExcess();
        CloseCharacterPouvoirPanel();
	}

    /// <summary>
    /// The ZenEmon player pays 1 coin and receives selectedCards[num]. The card is then dropped
    /// from selectedCards and saveEchoppeToggle, and the action panel comes back.
    /// </summary>
    public void SelectItemZenEmon(int num){
		//on cherche ZenEmon
		GameObject zenemon = null;
		foreach (GameObject p in PlayerManager.pmscript.players) {
			if (p.GetComponent<PlayerClass> ().personnage.nom == CharacterClass.CharacterName.ZenEmon) {		
				zenemon = p;
			}
		}

		// The match is remembered in m and removed only after the loop, because removing from a
		// List while a foreach runs over it throws an InvalidOperationException.
		CardClass m = null;
        //On pioche la carte du menu que l'on veut
        foreach (CardClass c in GameManager.gm.selectedCards){
            //Si c'est la meme carte que celle sur laquelle on a clické
            if (c == GameManager.gm.selectedCards[num]){
                //On atribue la carte à ce joueur
				
				PlayerManager.pmscript.AddCoins(zenemon.GetComponent<PlayerClass>(),-1);
				PlayerManager.pmscript.AddCardToCollection(zenemon.GetComponent<PlayerClass>(), c);
                m = c;
            }
        }
        GameManager.gm.selectedCards.Remove(m);
        saveEchoppeToggle.Remove(m);

        //On ferme la window
        CloseCharacterPouvoirPanel();
        ShowActionPanel();

		}

    /// <summary>
    /// ch is a UI object whose Text holds a character name. The selection buttons, plus the power
    /// buttons online, are hidden so no second pick can be made.
    /// </summary>
    public void SelectVoyageur(GameObject ch){


		//On empeche les autres click
		Transform fond2 = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionGauche");
		Transform fond3 = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionDroite");
		fond2.gameObject.SetActive (false);
		fond3.gameObject.SetActive (false);
		if (GameManager.gm.onlineGame) {
			Transform fondd = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
			Transform fondg = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
			fondd.gameObject.SetActive (false);
			fondg.gameObject.SetActive (false);
		}



		//Animation du personnage choisi
		Transform perso = sceneChoixPersonnage.transform.Find ("ChoixGauche/Personnage_Mesh/MeshChoix1");
		Transform persoC = sceneChoixPersonnage.transform.Find ("ChoixDroite/Personnage_Mesh/MeshChoix2");

			

		// A preview model plays its WinPose when its controller name equals the chosen name +
		// "Controller". For example, "Hiroshige" matches "HiroshigeController".
		if (perso.GetComponent<Animator> ().runtimeAnimatorController.name == ch.GetComponent<Text> ().text + "Controller") {
			perso.GetComponent<Animator> ().SetTrigger ("WinPose");
		}
		if (persoC.GetComponent<Animator> ().runtimeAnimatorController.name == ch.GetComponent<Text> ().text + "Controller") {
			persoC.GetComponent<Animator> ().SetTrigger ("WinPose");
		}


        // The real selection runs in a coroutine so the pose can play first.
        StartCoroutine(SelectVoyageurAction(ch));

    }

    /// <summary>
    /// Commits the character choice after a one-second delay. Online, it clears
    /// isSelectingTraveler, announces the choice, creates the local player object and shares the
    /// nickname. Offline, it assigns the character to currentPlayerVoyageurSelection and builds its
    /// model; for a human player it also reopens the traveler panel.
    /// </summary>
    public IEnumerator SelectVoyageurAction(GameObject ch){

        //On attend 1 Seconde avant de lancer l'action
        yield return new WaitForSeconds(1.0f);


        if (GameManager.gm.onlineGame) {
			GameManager.gm.isSelectingTraveler = false;	
			// The Photon name is the account name followed by the network id. For example, account
			// "Kai" with id 2 gives "Kai2".
			PhotonNetwork.playerName = PlayerPrefs.GetString("AccountName") + "" + GameManager.gm.yourPlayerIdOnNetwork;
			GameManager.gm.photonView.RPC ("ChoseCharacter", PhotonTargets.Others, GameManager.gm.yourPlayerIdOnNetwork, ch.GetComponent<Text> ().text);

			Transform fond3 = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionDroite");
			Transform fond2 = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionGauche");
			Transform fond4 = sceneChoixPersonnage.transform.Find ("fond/SelectionWorldCanvas/SelectionIA");

			fond2.gameObject.SetActive (false);
			fond3.gameObject.SetActive (false);
			fond4.gameObject.SetActive (false);

			GameManager.gm.CreatePlayerGameObjectOnline (GameManager.gm.yourPlayerIdOnNetwork, ch.GetComponent<Text> ().text);

			// Sent to All, so this client runs SendNicknameToOthers as well.
			GameManager.gm.photonView.RPC ("SendNicknameToOthers", PhotonTargets.All, GameManager.gm.yourPlayerIdOnNetwork, PlayerPrefs.GetString ("AccountName"));

		} else {
			// The character must be assigned before SetMeshCharacter, which reads
			// personnage.prefab.
			PlayerManager.pmscript.ChoseCharacterPlayer(currentPlayerVoyageurSelection.GetComponent<PlayerClass>(), ch.GetComponent<Text>().text);

			if (currentPlayerVoyageurSelection.GetComponent<PlayerClass> ().isIA == false) {
				SetMeshCharacter (currentPlayerVoyageurSelection);
				ShowVoyageurPanel_New ();
			} else {
				SetMeshCharacter (currentPlayerVoyageurSelection);
			}
		}
    }

	public void SelectCollectionCard(GameObject gb){
		// A card counts as zoomed only at x scale 3 or more. A card caught mid-tween, for example
		// at 2.5, is zoomed again. Shrinking restores the scale but not the position.
		if (gb.transform.localScale.x < 3) {
			iTween.ScaleTo (gb, iTween.Hash ("scale", new Vector3 (3f, 3f, 3f), "time", 0.5f)); 
			iTween.MoveTo (gb, iTween.Hash ("position", GameObject.Find ("Card_Zoom_Center").transform.position, "time", 0.5f));
		} else {
			iTween.ScaleTo (gb, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.5f));
		}
	}



	/// <summary>
	/// Accepts an offering of 1 to 3 coins only if the current player holds at least that many. It
	/// sets currentOffrandeTemple and then calls the station's EffetTemple.
	/// </summary>
	public void SelectOffrandeTemple(int num){
		PlayerClass currentPlayerScript = currentPlayer.GetComponent<PlayerClass>();
		// For example, num 3 with 2 coins fails, logs a warning, and leaves the panel open.
		if (num <= 3 && num >= 1 && currentPlayerScript.piece >= num) {
			currentPlayerScript.currentOffrandeTemple = num ;
			currentPlayerScript.stationActuelle.GetComponent<StationClass> ().EffetTemple (currentPlayer);

			//Ferme le PanelAction
			CloseActionPanel ();
		} else {
			Debug.LogWarning ("Vous n'avez pas assez de pièce pour faire cette offrande ou vous avez mis plus de 3 pièces qui est le maximum autorisé.");
		}

	}



    /// <summary>
    /// A click on a different position, or on a position now holding a different card, selects that
    /// meal. Selecting clears the other highlights, stores the position and card, shows the name,
    /// lowers the meal and has the cook ask for confirmation. Clicking the same meal again tries to
    /// buy it.
    /// </summary>
    public void SelectRepasRelais(GameObject gb){
        //Si on choisit un nouveau repas
        if (idpositionsaved != gb.GetComponent<PositionRepasScript>().position || saveRepasToggle != gb.GetComponent<PositionRepasScript>().cardLinked){
            //On remet les autres sur 0
            
            CleanRepasTable();
            // This position is later compared with the next click to tell a selection from a
            // purchase.
            idpositionsaved = gb.GetComponent<PositionRepasScript>().position;

            //Il y a qu'un chose a faire, attribuer cette carte au player
            saveRepasToggle = null;
            saveRepasToggle = gb.GetComponent<PositionRepasScript>().cardLinked;

            //Lors du clic sur le collider, on affiche le nom de la carte
            gb.transform.Find(gb.GetComponent<PositionRepasScript>().cardLinked.nom + "(Clone)" + "/CanvasNom/NomRepas").GetComponent<Text>().text = gb.GetComponent<PositionRepasScript>().cardLinked.nom;


            //on fait descendre la carte
            gb.transform.Find(gb.GetComponent<PositionRepasScript>().cardLinked.nom + "(Clone)" + "/Repas").GetComponent<Animator>().SetBool("isSelected", true);

            //On fait parler le cuistot
			sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text =  SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotAreYouSure");
            // The localization key is stored alongside the text on the ChangeTextDynamicScript
            // component.
            sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.CuistotAreYouSure";
            sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive(true);
            gb.GetComponent<RandomSoundScript>().PlaySound();
        } else {//Si on rechoisi le meme repas
            //Alors on l'achete
            //On confirme le prix on achete
            if (AcheterRepasRelais()) {


				// Purchase succeeded: sounds play, the position is disabled and emptied, the cook
				// says goodbye, and the pending meal is cleared. The remaining meals are
				// broadcast, the relay is hidden, and online the turn ends. On failure, the cook
				// message set by AcheterRepasRelais stays.
				GameManager.gm.audioManager.transform.Find ("Sfx/RepasSticksSound").GetComponent<RandomSoundScript> ().PlaySound ();
				GameManager.gm.audioManager.transform.Find ("Sfx/RepasMiamSound").GetComponent<RandomSoundScript> ().PlaySound ();

                //On désactive le collider de telle sorte qu'on ne puisse plus cliquer dessus
                gb.GetComponent<BoxCollider>().enabled = false;
                //On enleve tous les enfants de la positionRepas
                foreach (Transform t in gb.transform)
                {
                    t.gameObject.SetActive(false);
                }

                //On fait parler le cuistot
				sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotBye");
                sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.CuistotBye";
                sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive(false);

                if(saveRepasToggle){
                    saveRepasToggle = null;
                }

				int[] savedIDs = new int[GameManager.gm.savedRepas.Count];
                for(int i = 0 ; i < GameManager.gm.savedRepas.Count ; i++){
					savedIDs [i] = GameManager.gm.savedRepas [i].id;
				}
				if (GameManager.gm.onlineGame && savedIDs.Length > 0) {
					
					GameManager.gm.photonView.RPC ("UpdateRepasCards", PhotonTargets.Others, savedIDs);
				}

                    StartCoroutine(CameraNewControlsScript.ccs.HideRelais());

				if (GameManager.gm.onlineGame) {		

					TimerScript.tm.ResetTurnTimer ();
					CloseActionPanel ();
					GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);		
				}		
			}
            // Reset on success and on failure alike. The next click then counts as a new
            // selection, unless it lands on a position whose value is 0 while the same card is
            // still pending.
            idpositionsaved = 0;
        }
    }
    

    /// <summary>
    /// Resets the relay selection. It sets idpositionsaved to -1, clears the pending meal and
    /// blanks every name label. It then walks PositionRepas1, PositionRepas2 and so on under Table
    /// until one is missing, lowering any highlighted meal.
    /// </summary>
    public void CleanRepasTable()
    {
        //On desactive tous les canvas montrant le nom du repas
        idpositionsaved = -1;
        saveRepasToggle = null;
        foreach (GameObject o in GameObject.FindGameObjectsWithTag("NameRepasRelais"))
        {
            o.GetComponent<Text>().text = "";
        }

        //On enlève tous les highlights sur les repas
        for (int i = 1; GameObject.Find ("Table").transform.Find ("PositionRepas"+i); i++) {
			// The walk stops at the first missing index, so if PositionRepas2 is absent,
			// PositionRepas3 is never visited. Each position's cardLinked must be set.
			string nameRepas = GameObject.Find ("Table").transform.Find ("PositionRepas"+i).GetComponent<PositionRepasScript> ().cardLinked.nom;

			// GameObject.Find returns only active objects, so meals hidden after purchase come
			// back null and are skipped.
			GameObject repas = GameObject.Find ("PositionRepas"+i+"/"+nameRepas+"(Clone)" + "/Repas");
			if(repas && repas.GetComponent<Animator> ().GetBool ("isSelected"))
			{
				repas.GetComponent<Animator> ().SetBool ("isSelected", false);
			}
		}

    }

	/// <summary>
	/// Tries to buy saveRepasToggle for the current player. It returns false only after setting a
	/// cook message for "already owned" or "cannot afford". It returns true otherwise, including
	/// when no meal is pending.
	/// </summary>
	private bool AcheterRepasRelais(){

		PlayerClass currentPlayerScript = currentPlayer.GetComponent<PlayerClass> ();
		if (saveRepasToggle) {
			//On achete la carte si non neutre
			if (currentPlayerScript.isNeutre == false) {
				//On achete la carte si la player n'a pas deja une carte identique
				bool exitCard = false;
				foreach (CardClass c in currentPlayerScript.collection) {
					if (c.nom == saveRepasToggle.nom) {
						exitCard = true;
					}
				}
				// A meal is affordable when coins are at least cout, or, for Kinko, at least
				// cout-1. For example, with cout 3, Kinko with 2 coins can buy and other
				// characters cannot.
				if (exitCard == false) {


					//on vérifie l'argent
					if (currentPlayerScript.piece >= saveRepasToggle.cout || (currentPlayerScript.personnage.nom == CharacterClass.CharacterName.Kinko && currentPlayerScript.piece >= saveRepasToggle.cout - 1)) {

						//On effectue l'effet du repas
						saveRepasToggle.EffetRepasRelais (currentPlayerScript, saveRepasToggle);

						//On la retire de la liste des cartes relais
						GameManager.gm.savedRepas.Remove (saveRepasToggle);

						// This id list is built after the bought card is removed, so other clients
						// receive only the meals still on the table.
						int[] savedIDs = new int[GameManager.gm.savedRepas.Count];
						for (int i = 0; i < GameManager.gm.savedRepas.Count; i++) {
							savedIDs [i] = GameManager.gm.savedRepas [i].id;
						}

						// An empty list is not sent here. When the last arrival buys,
						// ResetSavedRepasCards below clears the other clients instead.
						if (GameManager.gm.onlineGame) {
							if (savedIDs.Length > 0) {
								GameManager.gm.photonView.RPC ("UpdateRepasCards", PhotonTargets.Others, savedIDs);
							}
						}




						//Si c'est le dernier à acheter, alors on rejette toutes les cartes qui restent et on evite aussi les bugs en mettant a null
						if (currentPlayerScript.isLastArrived == true) {

							// When the last arrival buys, every leftover relay meal goes under the
							// repas deck, and savedRepas is emptied only after the loop ends.
							foreach (CardClass c in GameManager.gm.savedRepas) {
								GameManager.gm.RemettreCarteEnDessousDeLaPioche (c, GameManager.gm.repas);
							}
							GameManager.gm.savedRepas.Clear ();
							GameManager.gm.savedRepas.TrimExcess ();


							//pareil si online
							if (GameManager.gm.onlineGame) {
								GameManager.gm.photonView.RPC ("ResetSavedRepasCards", PhotonTargets.Others);
							}
						}
					} else {
						sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text> ().text = SmartLocalization.LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.CuistotCantBuy");
						sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript> ().baliseLocalizationName = "SmartLocalization.MainScene.CuistotCantBuy";
						return false;
					}

				} else {
					sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text> ().text =  SmartLocalization.LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.CuistotCantEat");
                    sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.CuistotCantEat";

					return false;
				}

			} else {				
				//Si il est neutre alors on regarde pas le prix
				saveRepasToggle.EffetRepasRelais (currentPlayerScript, saveRepasToggle);

				//Faire un reset du paquet du joueur neutre
				currentPlayerScript.collection.Clear ();
				// A neutral player pays nothing and keeps nothing: after the meal effect runs, its
				// collection is wiped.
				currentPlayerScript.collection.TrimExcess ();

				// The neutral player's meal returns under the repas deck and leaves savedRepas. No
				// id update is sent on this path.
				GameManager.gm.RemettreCarteEnDessousDeLaPioche (saveRepasToggle, GameManager.gm.repas);
				//On retire la carte pour eviter un bug
				GameManager.gm.savedRepas.Remove (saveRepasToggle);
			}
		}
		// Reached on every successful purchase, and also when no meal was pending.
		return true;
	}

}
