using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main scene's work, each started as a click, the engine or a caller does.</summary>
public class MainSceneTests : Jeu {
	[Fact]
	public void each_encounter_gives_its_reward() {
		// A copy, so the loop and the final check keep the starting deck even if an encounter
		// effect changes gm.rencontres.
		List<CardClass> rencontres = gm.rencontres.ToList();
		foreach (CardClass c in rencontres) c.EffetRencontre(p1, c.rencontreNom);
		// Kuge +3 coins, Miko +1 coin and +1 temple, Samurai +3 points, Shokunin's souvenir 1 point.
		Assert.Equal(7 + 3 + 1, p1.piece);
		Assert.Equal(3 + 1 + 1, p1.pointDeVictoire);
		Assert.Equal(1, p1.offrandeTemple);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { p1.niveauPanoramaMer, p1.niveauPanoramaMontagne, p1.niveauPanoramaRiziere });
		CardClass manju = p1.collection.Find(c => c.nom == "Manju");
		Assert.NotNull(manju);
		// The Shokunin display must show the icon of the souvenir actually collected, not a fixed
		// picture.
		Assert.Same(manju.iconCollection, UIManager.uim.sceneRencontre.transform.Find("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/New Sprite").GetComponent<SpriteRenderer>().sprite);
		// Each encounter card itself also goes into the collection.
		Assert.All(rencontres, c => Assert.Contains(c, p1.collection));
	}

	[Fact]
	public void online_guide_draws_the_panorama_of_its_type() {
		// The online variant opens no choice and directly gives the panorama of the guide's type.
		Guide(CardClass.Panorama.Montagne).EffetRencontreSpecialOnline(p1, CardClass.Rencontres.Annaibito);
		Assert.Equal(1, p1.niveauPanoramaMontagne);
		Assert.Contains(Carte(gm.panorama, "Panorama Montagne"), p1.collection);
	}

	[Fact]
	public void a_souvenir_is_paid_and_collected_with_its_set_value() {
		CardClass eventail = Carte(gm.souvenirs, "Eventail");
		p1.piece = 3;
		// With exactly 3 coins the Eventail leaves 0, so it is paid in full; as the first of its
		// set it is worth 1 point.
		eventail.AcheterSouvenir(p1, eventail);
		Assert.Equal(0, p1.piece);
		Assert.Contains(eventail, p1.collection);
		Assert.Equal(1, eventail.valeurSet);
		Assert.Equal(1, p1.pointDeVictoire);
	}

	[Fact]
	public void the_fifth_sea_panorama_wins_the_achievement() {
		p1.stationActuelle = PlateauManager.pm.stations [1];
		CardClass mer = gm.panorama [0];
		// Five calls take the sea panorama to level 5, where the achievement is given.
		for (int i = 0; i < 5; i++) mer.EffetPanorama(p1, mer);
		Assert.Equal(5, p1.niveauPanoramaMer);
		Assert.Contains(p1.collection, c => c.accomplissement == CardClass.Accomplissements.PanoramaMer);
		Transform panel = CameraNewControlsScript.ccs.canvasCameraPanoramas [0].transform.Find("Recompense_Panel/Completed_Panel");
		Assert.True(panel.gameObject.activeSelf && panel.Find("Mer_Image").gameObject.activeSelf && !panel.Find("Riziere_Image").gameObject.activeSelf);
		// The achievement is reported as fully complete, 100 percent.
		Assert.Equal(100.0, Social.reported ["achievement_artiste"]);
		// A sixth call must neither raise the level past 5 nor give the achievement card again.
		int cartes = p1.collection.Count;
		mer.EffetPanorama(p1, mer);
		Assert.Equal(5, p1.niveauPanoramaMer);
		Assert.Equal(cartes, p1.collection.Count);
	}

	[Fact]
	public void hot_spring_points_and_furoshiki_for_a_human_only() {
		CardClass source = Scenes.Carte("Onsen", CardClass.Categories.SourceChaude);
		// A fixed value of 3, so each player's points and the furoshiki count can be checked.
		source.valeurVictoire = 3;
		source.EffetSourceChaude(p1, source);
		source.EffetSourceChaude(p2, source);
		Assert.Equal(3, p1.pointDeVictoire);
		Assert.Equal(3, p2.pointDeVictoire);
		// Three furoshiki come from p1's 3 points alone; p2 gains the same points but adds none.
		Assert.Equal(3, GameObject.Find("FuroshikiGenerator").transform.Cast<Transform>().Count(t => t.name == "Furoshiki(Clone)"));
	}

	[Fact]
	public void an_inn_meal_is_paid() {
		CardClass udon = Carte(gm.savedRepas, "Udon");
		udon.EffetRepasRelais(p1, udon);
		// Udon costs 3 of the 7 starting coins.
		Assert.Equal(7 - 3, p1.piece);
		Assert.Contains(udon, p1.collection);
		// Nampo gains the meal's cost in points instead of paying it.
		Voyageur(p1, "Nampo");
		CardClass tempura = Carte(gm.savedRepas, "Tempura");
		tempura.EffetRepasRelais(p1, tempura);
		// Tempura costs 2, so Nampo keeps his starting coins and gets 2 points.
		Assert.Equal(new[] { p1.personnage.pieces, 2 }, new[] { p1.piece, p1.pointDeVictoire });
	}

	[Fact]
	public void travelers_powers_open_their_panel_for_this_device_only() {
		foreach (string nom in new[] { "Hiroshige", "Kinko", "Satsuki", "Hirotada", "Umegae", "ZenEmon" }) {
			// Closed before each traveler, so a panel left open by the previous one cannot make
			// the check pass.
			UIManager.uim.CloseCharacterPouvoirPanel();
			Voyageur(p1, nom);
			p1.personnage.PouvoirCallMethod(p1);
			Assert.True(Partie(nom), nom);
		}
		Voyageur(p2, "Hiroshige");
		p2.personnage.PouvoirCallMethod(p2);
		// p2's power opens no panel on this device.
		Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);
		// Online, another human's power opens nothing here.
		gm.onlineGame = true;
		p2.isIA = false;
		foreach (string nom in new[] { "Kinko", "Satsuki" }) {
			Voyageur(p2, nom);
			p2.personnage.PouvoirCallMethod(p2);
			Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf, nom);
		}
	}

	[Fact]
	public void Chuubei_meets_an_extra_encounter_shown_with_its_own_souvenir() {
		gm.PiocherUneCarteAuDessus(gm.rencontres); // Kuge, drawn earlier, stays first in selectedCards.
		CardClass shokunin = Carte(gm.rencontres, "Shokunin");
		// Once Shokunin is at the bottom, inserting it at index 0 and dropping the last entry puts
		// it on top without growing the deck.
		gm.RemettreCarteEnDessousDeLaPioche(shokunin, gm.rencontres);
		gm.rencontres.Insert(0, shokunin);
		gm.rencontres.RemoveAt(gm.rencontres.Count - 1);
		Voyageur(p1, "Chuubei");
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Contains(shokunin, p1.collection);
		Assert.Same(shokunin.shokuninItem.iconCollection, UIManager.uim.sceneRencontre.transform.Find("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/New Sprite").GetComponent<SpriteRenderer>().sprite);
		Assert.True(Partie("Chuubei"));
		// The power panel shows the extra encounter's own card.
		Assert.Same(shokunin.sprite, UIManager.uim.characterPouvoir_Panel.transform.Find("Chuubei_Panel/Rencontre_Image").GetComponent<Image>().sprite);
	}

	[Fact]
	public void gains_of_Hirotada_Umegae_Daigoro_Gotozaemon() {
		Voyageur(p1, "Hirotada");
		int pieces = p1.piece;
		p1.personnage.PouvoirCallMethod(p1);
		// Hirotada gains 1 coin, 1 temple offering and 1 point.
		Assert.Equal(new[] { pieces + 1, 1, 1 }, new[] { p1.piece, p1.offrandeTemple, p1.pointDeVictoire });
		Voyageur(p2, "Umegae");
		p2.personnage.PouvoirCallMethod(p2);
		// Umegae gains 1 coin and 1 point.
		Assert.Equal(new[] { p2.personnage.pieces + 1, 1 }, new[] { p2.piece, p2.pointDeVictoire });
		Voyageur(p1, "Daigoro");
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Contains(p1.collection, c => c.nom == "Manju");
		// Daigoro's Manju costs nothing.
		Assert.Equal(p1.personnage.pieces, p1.piece);
		Voyageur(p1, "Gotozaemon");
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Equal(p1.personnage.pieces + 1, p1.piece);
	}

	[Fact]
	public void Hiroshige_and_the_guide_choose_a_panorama() {
		Voyageur(p1, "Hiroshige");
		UIManager.uim.SetHiroshigePanel();
		// Choosing a panorama also closes the power panel.
		UIManager.uim.SelectHiroshige("Panorama Riziere");
		Assert.Equal(1, p1.niveauPanoramaRiziere);
		Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);

		// The sea panorama is at level 5, so choosing it must be refused: the panel stays open and
		// the level stays 5.
		p1.niveauPanoramaMer = 5;
		Guide(CardClass.Panorama.Mer).EffetRencontre(p1, CardClass.Rencontres.Annaibito);
		UIManager.uim.SelectAnnaibitoPanorama("Panorama Mer");
		Assert.True(UIManager.uim.annaibito_Panel.activeSelf);
		UIManager.uim.SelectAnnaibitoPanorama("Panorama Montagne");
		Assert.Equal(new[] { 5, 1 }, new[] { p1.niveauPanoramaMer, p1.niveauPanoramaMontagne });
		Assert.False(UIManager.uim.annaibito_Panel.activeSelf);
	}

	[Fact]
	public void Satsuki_takes_the_top_meal_for_free() {
		Voyageur(p1, "Satsuki");
		// Kept before the power takes it from the top of the meal deck.
		CardClass soba = gm.repas [0];
		UIManager.uim.SetSatsukiPanel();
		UIManager.uim.SelectYesSatsuki();
		Assert.Contains(soba, p1.collection);
		Assert.DoesNotContain(soba, gm.repas);
		Assert.Equal(p1.personnage.pieces, p1.piece);
		Assert.False(UIManager.uim.sceneRelais.activeSelf);
		Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);
	}

	[Fact]
	public void Jirocho_plays_and_Yoshiyasu_keeps_encounter_2() {
		Voyageur(p1, "Jirocho");
		// A fixed roll of 4, so Jirocho pays 1 and wins 4.
		gm.gamingRoomDice = new[] { 4 };
		UIManager.uim.SelectYesJirocho();
		Assert.Equal(p1.personnage.pieces - 1 + 4, p1.piece);

		CardClass samurai = Carte(gm.rencontres, "Samurai"), kuge = Carte(gm.rencontres, "Kuge");
		// Encounter 2 is Kuge, worth 3 coins; Samurai goes back under the deck and is not
		// collected.
		UIManager.uim.saveRencontreToggle = new List<CardClass> { samurai, kuge };
		int pieces = p1.piece;
		UIManager.uim.SelectRencontre2Yoshiyasu();
		Assert.Equal(pieces + 3, p1.piece);
		Assert.Same(samurai, gm.rencontres.Last());
		Assert.DoesNotContain(samurai, p1.collection);
	}

	[Fact]
	public void ZenEmon_buys_a_souvenir_for_1_coin() {
		Voyageur(p1, "ZenEmon");
		// Three souvenirs are drawn so that index 1 exists to be chosen.
		for (int i = 0; i < 3; i++) gm.PiocherUneCarteAuDessus(gm.souvenirs);
		// Kept before the choice removes it from selectedCards.
		CardClass yukata = gm.selectedCards [1];
		UIManager.uim.SetZenEmonPanel();
		UIManager.uim.SelectItemZenEmon(1);
		Assert.Contains(yukata, p1.collection);
		Assert.DoesNotContain(yukata, gm.selectedCards);
		// ZenEmon pays 1 coin whatever the souvenir.
		Assert.Equal(p1.personnage.pieces - 1, p1.piece);
		Assert.True(UIManager.uim.action_Panel.activeSelf);
		Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);
	}

	[Fact]
	public void a_human_chooses_a_traveler_offline() {
		// The left choice is Hiroshige.
		UIManager.uim.SelectVoyageur(GameObject.Find("ChoixGauche/Nom_Text"));
		Assert.Equal(CharacterClass.CharacterName.Hiroshige, p1.personnage.nom);
		Assert.Equal(p1.personnage.pieces, p1.piece);
		Assert.Same(p1.transform.Find("Mesh"), p1.mesh.transform.parent);
		Assert.Equal(p1.couleur, p1.mesh.transform.Find("MESH/MESHRENDERER").GetComponent<SkinnedMeshRenderer>().materials [0].color);
		Assert.True(p1.transform.Find("IconJoueur").gameObject.activeSelf);
		Assert.Same(p1.personnage.portrait, GameObject.Find("Player1_Infos/Medaillon").GetComponent<Image>().sprite);
		Assert.True(GameObject.Find("MeshChoix1").GetComponent<Animator>().GetBool("WinPose"));
		Assert.Equal("Takes the panorama card of his choice.", Texte("Voyageur_Panel/Pouvoir_Text"));

		UIManager.uim.SetPortraitJoueur();
		// The portrait's coin text is the plain coin count.
		Assert.Equal("" + p1.piece, Texte("Portrait/Infos_Panel/Coin_Text"));
	}

	[Fact]
	public void online_the_player_object_is_made_and_the_nickname_kept() {
		gm.onlineGame = true;
		// Id 3 belongs to neither p1 nor p2, so choosing a traveler must create this player.
		gm.yourPlayerIdOnNetwork = 3;
		PlayerPrefs.SetString("AccountName", "Hana");
		UIManager.uim.SelectVoyageur(GameObject.Find("ChoixDroite/Nom_Text"));
		PlayerClass p3 = Joueur(3);
		Assert.Contains(p3.gameObject, PlayerManager.pmscript.players);
		Assert.Equal(CharacterClass.CharacterName.Satsuki, p3.personnage.nom);
		Assert.Equal("Hana", p3.pseudo);
		// The network name is the nickname followed by the id: "Hana" and 3 give "Hana3".
		Assert.Equal("Hana3", PhotonNetwork.playerName);
		Assert.True(p3.transform.Find("IconJoueur").gameObject.activeSelf);
	}

	[Fact]
	public void a_collection_card_zooms_and_back() {
		GameObject carte = Scenes.Objet(null, "CollectionCard");
		UIManager.uim.SelectCollectionCard(carte);
		// The first click zooms the card to 3x at the zoom centre; the second puts it back to 1x.
		Assert.Equal(new Vector3(3f, 3f, 3f), carte.transform.localScale);
		Assert.Equal(GameObject.Find("Card_Zoom_Center").transform.position, carte.transform.position);
		UIManager.uim.SelectCollectionCard(carte);
		Assert.Equal(new Vector3(1f, 1f, 1f), carte.transform.localScale);
	}

	[Fact]
	public void an_offering_of_2_goes_to_the_temple() {
		p1.stationActuelle = PlateauManager.pm.stations [3];
		UIManager.uim.SelectOffrandeTemple(2);
		// Offering 2 coins takes 7 down to 5 and gives 2 offerings and 2 points.
		Assert.Equal(new[] { 7 - 2, 2, 2 }, new[] { p1.piece, p1.offrandeTemple, p1.pointDeVictoire });
		Assert.Equal("2", Texte("Player1_Infos/Offrande_Text"));
		Assert.False(UIManager.uim.action_Panel.activeSelf);
	}

	[Fact]
	public void an_inn_meal_clicked_once_is_shown_twice_is_eaten() {
		GameObject position = GameObject.Find("PositionRepas2");
		// A first click only shows the meal and asks again; the second click orders it.
		UIManager.uim.SelectRepasRelais(position);
		Assert.Equal("Tempura", Texte("PositionRepas2/Tempura(Clone)/CanvasNom/NomRepas"));
		Assert.True(GameObject.Find("Tempura(Clone)/Repas").GetComponent<Animator>().GetBool("isSelected"));
		Assert.Equal("This meal? Click it again to order it.", Texte("Window_Image/Text"));
		UIManager.uim.SelectRepasRelais(position);
		// Tempura costs 2 coins.
		Assert.Equal(7 - 2, p1.piece);
		Assert.Contains(p1.collection, c => c.nom == "Tempura");
		Assert.DoesNotContain(p1.collection [0], gm.savedRepas);
		// The emptied slot stops taking clicks.
		Assert.False(position.GetComponent<BoxCollider>().enabled);
		Assert.False(UIManager.uim.sceneRelais.activeSelf);
		Assert.Equal("Enjoy your meal, traveler!", UIManager.uim.sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void the_fortune_amulet_is_chosen_and_used() {
		CardClass fortune = Carte(gm.amulets, "Fortune");
		// Taken out of the amulet deck as it would be when gained, so its return after use can be
		// checked.
		gm.amulets.Remove(fortune);
		p1.collection.Add(fortune);
		p1.collection.Add(Carte(gm.amulets, "Devotion"));
		// A fixed roll of 4 is the Fortune gain.
		gm.gamingRoomDice = new[] { 4 };
		UIManager.uim.InitAmuletsPlayerPanel();
		Transform boutons = UIManager.uim.myAmulets_Panel.transform.Find("Background_Image/Panel");
		UIManager.uim.SelectAmulet(boutons.Find("Fortune").gameObject);
		Assert.Equal("Amulet of Fortune", Texte("Fond_Description/Text"));
		// The selected amulet's button is lit and the others are made fully transparent.
		Assert.Equal(Color.white, boutons.Find("Fortune/Image").GetComponent<Image>().color);
		Assert.Equal(0f, boutons.Find("Devotion/Image").GetComponent<Image>().color.a);
		UIManager.uim.UtiliserAmulette();
		Assert.Equal(7 + 4, p1.piece);
		Assert.Contains(fortune, gm.amulets);
		// Only the used amulet's button goes; the other stays.
		Assert.Null(boutons.Find("Fortune"));
		Assert.NotNull(boutons.Find("Devotion"));
	}

	[Fact]
	public void the_crossroads_collection_lists_legendaries_amulets_calligraphies() {
		CardClass legendaire = Scenes.Carte("Katana", CardClass.Categories.Echoppe);
		legendaire.isLegendary = true;
		CardClass calligraphie = Scenes.Carte("Patience", CardClass.Categories.Echoppe);
		calligraphie.callygraphy = CardClass.Calligraphy.Patience;
		p1.collection.AddRange(new[] { legendaire, Carte(gm.amulets, "Health"), calligraphie, Carte(gm.souvenirs, "Manju") });
		UIManager.uim.SetCollectionCrossroads("Player1_Infos");
		// Called twice to check a refresh does not list items twice.
		UIManager.uim.SetCollectionCrossroads("Player1_Infos");
		foreach (string[] attendu in new[] { new[] { "Panel_LegendaryShop", "Katana" }, new[] { "Panel_Amulet", "Health" }, new[] { "Panel_Calligraphy", "Patience" } }) {
			// Only active entries count, and each panel must hold just its one card; the Manju
			// souvenir appears in none of them.
			Transform[] items = UIManager.uim.crossroadsCollectionPanel.transform.Find(attendu [0] + "/Content_Panel").Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
			Assert.Equal(attendu [1], Assert.Single(items).Find("Image/Text").GetComponent<Text>().text);
		}
	}

	[Fact]
	public void texts_follow_the_language() {
		Assert.Equal("This meal? Click it again to order it.", Texte("Window_Image/Text"));
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("fr");
		// Texts already on screen follow the language change.
		Assert.Equal("Ce repas ? Cliquez encore dessus pour le commander.", Texte("Window_Image/Text"));
		Assert.Equal("Peut prendre gratuitement le repas du dessus de la pioche, si elle ne l'a pas encore mangé.", Texte("ChoixDroite/Canvas/Pouvoir_Text"));
		Assert.Equal("Prend la carte panorama de son choix.", Texte("ChoixGauche/Canvas/Pouvoir_Text"));
	}

	[Fact]
	public void tutorial_hint_and_camera() {
		Image indice = GameObject.Find("Tutorial_Image").GetComponent<Image>();
		Assert.False(indice.enabled);
		gm.isTutorial = true;
		// The hint is shown only once a frame has run.
		Host.Frame();
		Assert.True(indice.enabled);
		indice.GetComponent<IfIsTutorialShowItScript>().SetIsCliked();
		// After the click, the next frame must not show the hint again.
		indice.enabled = false;
		Host.Frame();
		Assert.False(indice.enabled);

		TutorialScriptingScript.tuto.MoveCameraToStationByID(3);
		// The path position is the station id over 55, so station 3 gives 3/55.
		Assert.Equal(3 / 55f, CameraNewControlsScript.ccs.pathPosition);
		Assert.Equal(new Vector3(6f, 10f, 1f), CameraNewControlsScript.ccs.character.position);
		p2.stationActuelle = PlateauManager.pm.stations [4];
		// The camera follows the player's station, so 4 gives 4/55.
		p2.transform.position = p2.stationActuelle.transform.position;
		TutorialScriptingScript.tuto.MoveCameraToPlayerByID(2);
		Assert.Equal(4 / 55f, CameraNewControlsScript.ccs.pathPosition);
		Assert.Equal(8f, CameraNewControlsScript.ccs.character.position.x);
		TutorialScriptingScript.tuto.ZoomCamera();
		Assert.Equal(-6.21f, TutorialScriptingScript.tuto.transform.localPosition.y);
	}

	// Online, another client's calls: the server has one client here, so they are delivered to All.
	[Fact]
	public void the_players_calls_of_another_client_are_applied() {
		PhotonView vue = PlayerManager.pmscript.photonView;
		// Arguments are the player id, the guide card's id and the encounter name.
		vue.RPC("EffetRencontre_Online", PhotonTargets.All, 1, Guide(CardClass.Panorama.Montagne).id, "Annaibito");
		vue.RPC("EnvoyerHiroshigePanorama", PhotonTargets.All, 1, "Panorama Mer");
		// Rice fields staying at 0 shows each call touched only its own panorama.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { p1.niveauPanoramaMontagne, p1.niveauPanoramaMer, p1.niveauPanoramaRiziere });
		// Drawn first so Manju is in selectedCards for the free item to take it.
		CardClass manju = gm.PiocherUneCarteAuDessus(gm.souvenirs);
		vue.RPC("ValiderFreeItemSasayakko", PhotonTargets.All, 2, "Manju");
		Assert.Contains(manju, p2.collection);
		Assert.DoesNotContain(manju, gm.selectedCards);
	}

	[Fact]
	public void the_games_calls_of_another_client_are_applied() {
		PhotonView vue = gm.photonView;
		vue.RPC("ChoseCharacter", PhotonTargets.All, 3, "Satsuki");
		Assert.Equal(CharacterClass.CharacterName.Satsuki, Joueur(3).personnage.nom);
		Assert.Contains(Joueur(3).gameObject, PlayerManager.pmscript.players);

		List<CardClass> table = gm.savedRepas.ToList();
		// Only the listed meals stay on the table, in the order given.
		vue.RPC("UpdateRepasCards", PhotonTargets.All, new[] { table [0].id, table [2].id });
		Assert.Equal(new[] { table [0], table [2] }, gm.savedRepas);
		// A reset empties the table and puts its meals under the meal deck in the same order.
		vue.RPC("ResetSavedRepasCards", PhotonTargets.All);
		Assert.Empty(gm.savedRepas);
		Assert.Equal(new[] { table [0], table [2] }, gm.repas.Skip(gm.repas.Count - 2));

		TimerScript.tm.tempsRestant = 5f;
		// The end of turn refills the timer to a full turn.
		vue.RPC("SendFinDeTourToPlayers", PhotonTargets.All);
		Assert.Equal(TimerScript.tm.dureeTour, TimerScript.tm.tempsRestant);

		List<CardClass> rencontres = gm.rencontres.ToList();
		// The first card is dropped and the rest reversed, to show the deck is rebuilt exactly in
		// the order received.
		int[] ordre = rencontres.Skip(1).Reverse().Select(c => c.id).ToArray();
		int[] ids(List<CardClass> pioche) => pioche.Select(c => c.id).ToArray();
		vue.RPC("SetCardsDecks", PhotonTargets.All, ordre, ids(gm.souvenirs), ids(gm.repas), ids(gm.accomplissements), ids(gm.amulets));
		Assert.Equal(rencontres.Skip(1).Reverse(), gm.rencontres);
	}
}
