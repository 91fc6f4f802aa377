// The engine's part: the menu scene and the main scene ("mainLocal") built in code as the engine
// would load them, with their objects, components, serialized fields and blank art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene and the main scene in code, so their objects, components and serialized
/// fields exist as the engine would load them; the static fields below carry state across calls.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Inactive holders made by ChargerPrincipale: templates and cards placed under them are
	/// inactive in the hierarchy. Until ChargerPrincipale sets cartes, a card made by Carte goes to
	/// the scene root.
	/// </summary>
	static GameObject prefabs, cartes;
	/// <summary>
	/// Shared by every Carte call and never reset, so ids are unique across all decks: encounters
	/// get 0 to 6, souvenirs continue at 7, and so on.
	/// </summary>
	static int prochainId;

	/// <summary>The object at the path "a/b/c" under parent (at the root when parent is null), made where missing.</summary>
	public static GameObject Objet(GameObject parent, string chemin) {
		// Walks the path one name at a time. transform.Find looks only at direct children. At the
		// root (parent null), t is always null, so the first segment is always a new root object.
		// Calling Objet(null, "Canvas") twice makes two Canvases, which is why later steps pass
		// the kept canvas variable instead.
		foreach (string nom in chemin.Split('/')) {
			Transform t = parent ? parent.transform.Find(nom) : null;
			GameObject g = t ? t.gameObject : new GameObject(nom);
			// Only a newly made object is attached; a found child already has its parent.
			if (!t && parent) g.transform.SetParent(parent.transform);
			parent = g;
		}
		return parent;
	}

	public static T Ajouter<T>(GameObject parent, string chemin) where T : Component, new() {
		return Objet(parent, chemin).AddComponent<T>();
	}

	/// <summary>
	/// Returns the same object so it can wrap an Objet call inline.
	/// </summary>
	static GameObject Inactif(GameObject g) {
		g.SetActive(false);
		return g;
	}

	/// <summary>A card of the deck, with blank art.</summary>
	public static CardClass Carte(string nom, CardClass.Categories categorie, int cout = 0) {
		// The id in the object name keeps repeated names apart. The three Annaibito cards become
		// Annaibito4, Annaibito5 and Annaibito6; without the id, Objet would find the first one
		// and add a second CardClass to it.
		CardClass c = Ajouter<CardClass>(cartes, nom + prochainId);
		c.id = prochainId++;
		c.nom = nom;
		c.categorie = categorie;
		c.cout = cout;
		c.sprite = new Sprite { name = nom };
		c.iconCollection = c.sprite;
		return c;
	}

	public static void ChargerMenu() {
		// The objects below are made after the load call, so they belong to the newly loaded
		// scene.
		SceneManager.LoadScene("menu");
		Ajouter<GameManagerMenuScript>(null, "GameManagerMenu");
		Ajouter<PlayerPrefsScript>(null, "PlayerPrefs");
		Ajouter<CompleteProject.Purchaser>(null, "Purchaser");
		GameObject canvas = Objet(null, "Canvas");
		Ajouter<CheckPlayersConnectedScript>(canvas, "PlayersConnected_Text").playerConnectedText = Ajouter<Text>(canvas, "PlayersConnected_Text");
		Ajouter<CheckRoomsAvailableScript>(canvas, "RoomsAvailable_Text").roomAvailableText = Ajouter<Text>(canvas, "RoomsAvailable_Text");
		CleanInputfieldsScript login = Ajouter<CleanInputfieldsScript>(canvas, "Login_Panel");
		login.inputfields = new[] { Ajouter<InputField>(canvas, "Login_Panel/Name_InputField"), Ajouter<InputField>(canvas, "Login_Panel/Password_InputField") };
		for (int i = 1; i <= 2; i++) {
			FriendClass ami = Ajouter<FriendClass>(canvas, "Friends_Panel/Friend" + i);
			ami._Name = "Friend" + i;
			// Each friend's Delete_Button starts hidden.
			ami.deleteButton = Inactif(Objet(ami.gameObject, "Delete_Button"));
		}
		Ajouter<Text>(canvas, "Friends_Panel/Friend2/NameRoom_Text").text = "Room"; // Friend2 est dans une salle.
		Ajouter<ProfilPanelScript>(canvas, "Profil_Panel").playerName = Ajouter<Text>(canvas, "Profil_Panel/Name_Text");
		SelectAvatarScript avatars = Ajouter<SelectAvatarScript>(canvas, "Avatar_Panel");
		avatars.validationImages = new[] { Objet(canvas, "Avatar_Panel/Validation1"), Objet(canvas, "Avatar_Panel/Validation2"), Objet(canvas, "Avatar_Panel/Validation3") };
	}

	public static void ChargerPrincipale() {
		SceneManager.LoadScene("mainLocal");
		// Made before anything that uses prefabs or cartes as a parent.
		prefabs = Inactif(new GameObject("Prefabs"));
		cartes = Inactif(new GameObject("Cartes"));
		Ajouter<PlayerPrefsScript>(null, "PlayerPrefs");
		Ajouter<TimerScript>(null, "Timer");
		Ajouter<GooglePlayFonctionnalitesScript>(null, "GooglePlay");
		Ajouter<EtablitEchoppeScript>(null, "SceneEchoppe/Etablit");
		Objet(null, "Card_Zoom_Center").transform.position = new Vector3(0f, 5f, -2f);

		// Le plateau : la route et ses stations.
		PlateauManager plateau = Ajouter<PlateauManager>(null, "PlateauManager");
		// Six stations, with Relais at both ends. Station i sits at x = 2i, so station 5 is at
		// (10, 0, 1). Program uses index 3 (Temple) and index 5 (Relais).
		StationClass.Stations[] types = { StationClass.Stations.Relais, StationClass.Stations.Panorama, StationClass.Stations.Echoppe, StationClass.Stations.Temple, StationClass.Stations.Panorama, StationClass.Stations.Relais };
		for (int i = 0; i < types.Length; i++) {
			StationClass station = Ajouter<StationClass>(plateau.gameObject, "Station" + i);
			station.id = i;
			station.type = types [i];
			station.transform.position = new Vector3(2f * i, 0f, 1f);
			plateau.stations.Add(station.gameObject);
		}
		// Joueur reads startRelais through PlateauManager.pm, so the board must be built before
		// any player.
		plateau.startRelais = plateau.stations [0];

		// Les cartes.
		GameManager gm = Ajouter<GameManager>(null, "GameManager");
		// UpdateCardsDecks sends through photonView when onlineGame is set.
		gm.gameObject.AddComponent<PhotonView>();
		// Matches the id given to Player1 below.
		gm.yourPlayerIdOnNetwork = 1;
		gm.gamingRoomDice = new[] { 0, 1, 1, 2, 3, 4 };
		CardClass.Rencontres[] rencontres = { CardClass.Rencontres.Kuge, CardClass.Rencontres.Samurai, CardClass.Rencontres.Miko, CardClass.Rencontres.Shokunin, CardClass.Rencontres.Annaibito, CardClass.Rencontres.Annaibito, CardClass.Rencontres.Annaibito };
		CardClass.Panorama[] guides = { CardClass.Panorama.Mer, CardClass.Panorama.Montagne, CardClass.Panorama.Riziere };
		for (int i = 0; i < rencontres.Length; i++) {
			CardClass c = Carte(rencontres [i].ToString(), CardClass.Categories.Rencontre);
			c.rencontreNom = rencontres [i];
			// Only the last three cards get a guide: i = 4, 5 and 6 map to guides[0..2], which are
			// Mer, Montagne and Riziere. The others get None.
			c.panorama = i >= 4 ? guides [i - 4] : CardClass.Panorama.None;
			gm.rencontres.Add(c);
		}
		string[] souvenirs = { "Manju", "Yukata", "Eventail", "Estampe", "Sake", "Geta", "Netsuke", "Shamisen" };
		for (int i = 0; i < souvenirs.Length; i++) {
			// Costs cycle 1, 2, 3: Manju 1, Yukata 2, Eventail 3, Estampe 1.
			CardClass c = Carte(souvenirs [i], CardClass.Categories.Echoppe, 1 + i % 3);
			// Steps through four consecutive enum values from Nourriture, so Manju (i = 0) and
			// Sake (i = 4) share a family.
			c.echoppeFamille = CardClass.Familles.Nourriture + i % 4;
			gm.souvenirs.Add(c);
		}
		string[] repas = { "Sushi", "Tempura", "Udon", "Soba", "Misoshiru" };
		for (int i = 0; i < repas.Length; i++) {
			// Same cost cycle: Sushi 1, Tempura 2, Udon 3, Soba 1, Misoshiru 2.
			CardClass c = Carte(repas [i], CardClass.Categories.Relais, 1 + i % 3);
			// Each meal's template sits under the inactive Prefabs holder, with a name Text tagged
			// NameRepasRelais and an Animator.
			c.prefabRepasMenuRelais = Objet(prefabs, repas [i]);
			Ajouter<Text>(c.prefabRepasMenuRelais, "CanvasNom/NomRepas").gameObject.tag = "NameRepasRelais";
			Ajouter<Animator>(c.prefabRepasMenuRelais, "Repas");
			gm.repas.Add(c);
		}
		foreach (CardClass.Panorama type in new[] { CardClass.Panorama.Mer, CardClass.Panorama.Riziere, CardClass.Panorama.Montagne }) {
			// Names come out as "Panorama Mer" and so on, which is what
			// GameManager.PiocherUnPanorama matches against nom.
			CardClass c = Carte("Panorama " + type, CardClass.Categories.Panorama);
			c.panorama = type;
			gm.panorama.Add(c);
		}
		foreach (CardClass.Accomplissements a in new[] { CardClass.Accomplissements.PanoramaMer, CardClass.Accomplissements.PanoramaMontagne, CardClass.Accomplissements.PanoramaRiziere }) {
			CardClass c = Carte(a.ToString(), CardClass.Categories.Accomplissements);
			c.accomplissement = a;
			c.valeurVictoire = 3;
			gm.accomplissements.Add(c);
		}
		foreach (CardClass.Amulet a in Enum.GetValues(typeof(CardClass.Amulet))) {
			// One card per amulet value except Default, each costing 1 coin. IAManager looks in a
			// player's collection for the Devotion card.
			if (a == CardClass.Amulet.Default) continue;
			CardClass c = Carte(a.ToString(), CardClass.Categories.Echoppe, 1);
			c.amulet = a;
			c.description = "Amulet of " + a;
			gm.amulets.Add(c);
		}

		// Les sons.
		gm.audioManager = Objet(null, "AudioManager");
		// Son puts the sound script and its AudioSource on the same object, here under
		// AudioManager/Sfx.
		Son(gm.audioManager, "Sfx/RepasSticksSound");
		Son(gm.audioManager, "Sfx/RepasMiamSound");

		// Les voyageurs et les joueurs.
		PlayerManager pm = Ajouter<PlayerManager>(null, "PlayerManager");
		pm.gameObject.AddComponent<PhotonView>();
		foreach (CharacterClass.CharacterName nom in Enum.GetValues(typeof(CharacterClass.CharacterName))) {
			CharacterClass personnage = Ajouter<CharacterClass>(prefabs, "Personnage" + nom);
			personnage.nom = nom;
			// 5 + value % 4 gives 5 to 8 coins for non-negative values: value 0 gives 5, value 6
			// gives 7.
			personnage.pieces = 5 + (int)nom % 4;
			personnage.image = personnage.portrait = personnage.collectionportrait = new Sprite { name = nom.ToString() };
			personnage.pouvoirDescription = "SmartLocalization.MainScene.Pouvoir" + nom;
			personnage.prefab = Objet(prefabs, nom + "Mesh");
			Ajouter<SkinnedMeshRenderer>(personnage.prefab, "MESH/MESHRENDERER").materials = new[] { new Material() };
			pm.personnages.Add(personnage);
		}
		// The network player template, id 0, under the inactive holder.
		// CreatePlayerGameObjectOnline copies it at the starting inn.
		gm.playerPrefab = Joueur(prefabs, "Player", 0).gameObject;
		PlayerClass joueur1 = Joueur(null, "Player1", 1);
		PlayerClass joueur2 = Joueur(null, "Player2", 2);
		// Player2 is the AI: it gets an IAManager and a blue color over Joueur's red.
		joueur2.isIA = true;
		joueur2.iaScript = joueur2.gameObject.AddComponent<IAManager>();
		joueur2.couleur = new Color(0f, 0f, 1f, 1f);
		pm.players.Add(joueur1.gameObject);
		pm.players.Add(joueur2.gameObject);
		pm.howManyPlayers = 2;
		pm.howManyIAPlayers = 1;
		// Must run after personnages is filled. It matches on the enum name and also sets the
		// purse to the traveler's pieces.
		pm.ChoseCharacterPlayer(joueur1, "Gotozaemon");
		pm.ChoseCharacterPlayer(joueur2, "Kinko");

		// L'interface.
		UIManager ui = Ajouter<UIManager>(null, "UIManager");
		GameObject canvas = Objet(null, "Canvas");
		ui.currentPlayer = joueur1.gameObject;
		ui.currentPlayerVoyageurSelection = joueur1.gameObject;
		foreach (PlayerClass p in new[] { joueur1, joueur2 }) {
			// p.name is the object name, giving Player1_Infos and Player2_Infos.
			Ajouter<Image>(canvas, p.name + "_Infos/Medaillon");
			foreach (string texte in new[] { "Coin_Text", "Baluchon_Text", "Offrande_Text" }) Ajouter<Text>(canvas, p.name + "_Infos/" + texte);
		}
		ui.portraitJoueur_Panel = Objet(canvas, "PortraitJoueur_Panel");
		Ajouter<Animator>(ui.portraitJoueur_Panel, "Portrait");
		Ajouter<Image>(ui.portraitJoueur_Panel, "Portrait");
		foreach (string texte in new[] { "Coin_Text", "Baluchon_Text", "Offrande_Text" }) Ajouter<Text>(ui.portraitJoueur_Panel, "Portrait/Infos_Panel/" + texte);
		Ajouter<Image>(ui.portraitJoueur_Panel, "Portrait/PlayerNeutreInfos_Panel/Portrait");
		ui.characterPouvoir_Panel = Inactif(Objet(canvas, "CharacterPouvoir_Panel"));
		foreach (string partie in new[] { "Hiroshige", "Chuubei", "Kinko", "Satsuki", "Mitsukuni", "Hirotada", "Umegae", "ZenEmon" }) Objet(ui.characterPouvoir_Panel, partie + "_Panel");
		Ajouter<Image>(ui.characterPouvoir_Panel, "Chuubei_Panel/Rencontre_Image");
		Ajouter<Image>(ui.characterPouvoir_Panel, "Satsuki_Panel/Repas_Image");
		for (int i = 0; i < 3; i++) Ajouter<Image>(ui.characterPouvoir_Panel, "ZenEmon_Panel/Item" + i);
		ui.annaibito_Panel = Inactif(Objet(canvas, "Annaibito_Panel"));
		ui.action_Panel = Objet(canvas, "Action_Panel");
		ui.voyageur_Panel = Inactif(Objet(canvas, "Voyageur_Panel"));
		Ajouter<Image>(ui.voyageur_Panel, "Portrait");
		Ajouter<Text>(ui.voyageur_Panel, "Pouvoir_Text");
		ui.myAmulets_Panel = Inactif(Objet(canvas, "MyAmulets_Panel"));
		// A hidden button template inside the hidden amulets panel.
		ui.amuletButton = Inactif(Objet(ui.myAmulets_Panel, "Background_Image/Panel/Amulet_Button"));
		Ajouter<Text>(ui.amuletButton, "Text");
		Ajouter<Image>(ui.amuletButton, "Image");
		Ajouter<Text>(ui.myAmulets_Panel, "Background_Image/Fond_Description/Text");
		Inactif(Objet(ui.myAmulets_Panel, "Background_Image/Fond_Description/Valid_Button"));
		ui.crossroadsCollectionPanel = Objet(canvas, "CrossroadsCollection_Panel");
		foreach (string panel in new[] { "Panel_LegendaryShop", "Panel_Amulet", "Panel_Calligraphy" }) {
			Ajouter<Image>(ui.crossroadsCollectionPanel, panel + "/Content_Panel/Item/Image");
			Ajouter<Text>(ui.crossroadsCollectionPanel, panel + "/Content_Panel/Item/Image/Text");
		}
		Ajouter<IfIsTutorialShowItScript>(canvas, "Tutorial_Image").gameObject.AddComponent<Image>();

		// La scène des rencontres, fermée, et celle du relais, ouverte sur sa table.
		ui.sceneRencontre = Inactif(Objet(null, "SceneRencontre"));
		// Made under the encounter scene, which starts closed.
		Ajouter<SpriteRenderer>(ui.sceneRencontre, "set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/New Sprite");
		// Left active; CameraNewControlsScript.HideRelais closes it after one second.
		ui.sceneRelais = Objet(null, "SceneRelais");
		GameObject table = Objet(ui.sceneRelais, "CameraMenuRelais/Table");
		GameObject dialogue = Objet(table, "Personnage_Rencontre/Canvas/Dial_Panel/Window_Image");
		// The cook's script and its Text share Window_Image/Text, which Program reads after the
		// first meal selection.
		ChangeTextDynamicScript cuisinier = Ajouter<ChangeTextDynamicScript>(dialogue, "Text");
		cuisinier.emplacementText = Ajouter<Text>(dialogue, "Text");
		cuisinier.baliseLocalizationName = "SmartLocalization.MainScene.CuistotAreYouSure";
		Inactif(Objet(dialogue, "PointCounter"));
		// Moves the first three meals from gm.repas to gm.savedRepas. Sushi, Tempura and Udon go
		// to positions 1, 2 and 3, leaving Soba and Misoshiru in the deck.
		for (int i = 1; i <= 3; i++) {
			CardClass c = gm.repas [0];
			gm.repas.RemoveAt(0);
			gm.savedRepas.Add(c);
			PositionRepasScript position = Ajouter<PositionRepasScript>(table, "PositionRepas" + i);
			position.position = i;
			position.cardLinked = c;
			position.gameObject.AddComponent<BoxCollider>();
			// Objet finds the plate made just above, so its sound script and AudioSource join the
			// PositionRepasScript on the same object.
			Son(table, "PositionRepas" + i);
			// The copy keeps the template's own active flag and is parented to the active table,
			// so it is active even though its template sits under the inactive Prefabs.
			UnityEngine.Object.Instantiate(c.prefabRepasMenuRelais, position.transform.position, Quaternion.identity).transform.SetParent(position.transform);
		}

		// Le choix des voyageurs : Hiroshige à gauche, Satsuki à droite.
		ui.sceneChoixPersonnage = Objet(null, "SceneChoixPersonnage");
		// Left is Hiroshige, right is Satsuki, each read from personnages by enum value.
		ui.saveCharacter = new[] { pm.personnages [(int)CharacterClass.CharacterName.Hiroshige], pm.personnages [(int)CharacterClass.CharacterName.Satsuki] };
		foreach (string selection in new[] { "SelectionGauche", "SelectionDroite", "SelectionPouvoirGauche", "SelectionPouvoirDroite", "SelectionIA" }) Objet(ui.sceneChoixPersonnage, "fond/SelectionWorldCanvas/" + selection);
		string[] choix = { "ChoixGauche/Personnage_Mesh/MeshChoix1", "ChoixDroite/Personnage_Mesh/MeshChoix2" };
		for (int i = 0; i < 2; i++) {
			string nom = ui.saveCharacter [i].nom.ToString();
			Ajouter<Animator>(ui.sceneChoixPersonnage, choix [i]).runtimeAnimatorController = new RuntimeAnimatorController { name = nom + "Controller" };
			// The first path segment, ChoixGauche or ChoixDroite, was made by the line above and
			// is found again here.
			GameObject cote = Objet(ui.sceneChoixPersonnage, choix [i].Split('/') [0]);
			Ajouter<Text>(cote, "Nom_Text").text = nom;
			SetLocalizationTextScript pouvoir = Ajouter<SetLocalizationTextScript>(cote, "Canvas/Pouvoir_Text");
			pouvoir.emplacementsTextes = new[] { Ajouter<Text>(cote, "Canvas/Pouvoir_Text") };
			// Each side's power text gets the key set as that traveler's pouvoirDescription.
			pouvoir.balisesLocalizationNames = new[] { ui.saveCharacter [i].pouvoirDescription };
		}

		// La caméra, le tutoriel et les furoshiki des sources chaudes.
		CameraNewControlsScript camera = Ajouter<CameraNewControlsScript>(null, "Camera");
		camera.gameObject.AddComponent<TutorialScriptingScript>();
		camera.character = Objet(null, "CameraCharacter").transform;
		// MoveCameraToStation keeps this y and copies only x and z, so the camera target stays 10
		// above the station. Station 5 gives pathPosition 5 / 55 ≈ 0.09.
		camera.character.position = new Vector3(0f, 10f, 0f);
		camera.canvasCameraPanoramas = new[] { Objet(null, "CanvasCameraPanorama") };
		foreach (string image in new[] { "Riziere_Image", "Montagne_Image", "Mer_Image" }) Objet(camera.canvasCameraPanoramas [0], "Recompense_Panel/Completed_Panel/" + image);
		// Hidden only after its three images are made under it.
		Inactif(camera.canvasCameraPanoramas [0].transform.Find("Recompense_Panel/Completed_Panel").gameObject);
		// The furoshiki template lies under the inactive holder; ShootItems copies it at the
		// generator.
		Ajouter<ItemsGeneratorScript>(null, "FuroshikiGenerator").item = Objet(prefabs, "Furoshiki");
	}

	static PlayerClass Joueur(GameObject parent, string nom, int id) {
		PlayerClass p = Ajouter<PlayerClass>(parent, nom);
		p.id = id;
		// Red by default; Player2's blue is set afterwards.
		p.couleur = new Color(1f, 0f, 0f, 1f);
		p.stationActuelle = PlateauManager.pm.startRelais;
		// Starts on the starting inn's position; Program later moves stationActuelle without
		// moving the transform.
		p.transform.position = p.stationActuelle.transform.position;
		Objet(p.gameObject, "Mesh");
		Ajouter<SpriteRenderer>(p.gameObject, "IconJoueur/Icon_Couleur1");
		Ajouter<SpriteRenderer>(p.gameObject, "IconJoueur/Icon_Couleur2");
		return p;
	}

	/// <summary>
	/// RandomSoundScript.PlaySound looks for the AudioSource on its own object, so both components
	/// go on the same path. The single clip is named after that path.
	/// </summary>
	static void Son(GameObject parent, string chemin) {
		Ajouter<RandomSoundScript>(parent, chemin).sons = new[] { new AudioClip { name = chemin } };
		Ajouter<AudioSource>(parent, chemin);
	}
}
