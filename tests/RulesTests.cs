/*
 * Checks the game rules by setting players, cards and panels to a known state, calling the rule
 * methods or UI handlers directly and asserting on purses, victory points, collections and decks.
 * The cases cover panorama caps and achievements, guides, souvenir sets, the temple, meals,
 * amulets, dice and the travelers' powers. An option set on a static, such as the crossroads flag,
 * is reset in a finally so later tests see the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, caps and refusals the game rests on.</summary>
public class RulesTests : Jeu {
	[Fact]
	public void Panorama_caps_mountain_4_rice_3_and_the_achievement_only_on_reaching_the_cap() {
		// Each panorama is drawn once past its cap; the achievement count must be 0 before the
		// cap, 1 at it and stay 1 after, so rice draws 1 to 4 give 0, 0, 1, 1.
		p2.stationActuelle = PlateauManager.pm.stations [1];
		foreach (var (nom, cap, accomplissement) in new[] { ("Panorama Montagne", 4, CardClass.Accomplissements.PanoramaMontagne), ("Panorama Riziere", 3, CardClass.Accomplissements.PanoramaRiziere) }) {
			for (int i = 1; i <= cap + 1; i++) {
				gm.PiocherUnPanorama(p2, nom);
				Assert.Equal(i >= cap ? 1 : 0, p2.collection.Count(c => c.accomplissement == accomplissement));
			}
			// The extra draw adds no card, so exactly cap cards of that panorama are held.
			Assert.Equal(cap, p2.collection.Count(c => c.nom == nom));
		}
		Assert.Equal(new[] { 4, 3 }, new[] { p2.niveauPanoramaMontagne, p2.niveauPanoramaRiziere });
		// Exactly one achievement is left in gm.accomplissements once both are taken.
		Assert.Single(gm.accomplissements);
		// An AI gets the card without the reward panel.
		Assert.False(CameraNewControlsScript.ccs.canvasCameraPanoramas [0].transform.Find("Recompense_Panel/Completed_Panel").gameObject.activeSelf);
	}

	[Fact]
	public void A_guide_on_a_full_track_offers_another_and_none_when_all_are_full() {
		// Rice level 3 is its cap, so the rice guide opens the panel to pick another track.
		p1.niveauPanoramaRiziere = 3;
		Guide(CardClass.Panorama.Riziere).EffetRencontre(p1, CardClass.Rencontres.Annaibito);
		Assert.True(UIManager.uim.annaibito_Panel.activeSelf);
		UIManager.uim.CloseAnnaibitoPanel();
		// With sea at 5 and mountain at 4 as well, every track is full and no panel opens.
		p1.niveauPanoramaMer = 5;
		p1.niveauPanoramaMontagne = 4;
		Guide(CardClass.Panorama.Riziere).EffetRencontre(p1, CardClass.Rencontres.Annaibito);
		Assert.False(UIManager.uim.annaibito_Panel.activeSelf);
		Assert.Equal(2, p1.collection.Count);
	}

	[Fact]
	public void Umegae_gains_on_each_encounter_only_without_the_crossroads_option() {
		Voyageur(p1, "Umegae");
		CardClass samurai = Carte(gm.rencontres, "Samurai");
		samurai.EffetRencontre(p1, samurai.rencontreNom);
		// The Samurai alone gives 3 points; Umegae adds 1 coin and 1 point on top.
		Assert.Equal(new[] { p1.personnage.pieces + 1, 3 + 1 }, new[] { p1.piece, p1.pointDeVictoire });
		// With the crossroads option on, the second Samurai adds only its 3 points and no coin.
		PlayerPrefsScript.pps._playWithCrossroads = 1;
		try {
			samurai.EffetRencontre(p1, samurai.rencontreNom);
		} finally {
			PlayerPrefsScript.pps._playWithCrossroads = 0;
		}
		Assert.Equal(new[] { p1.personnage.pieces + 1, 3 + 1 + 3 }, new[] { p1.piece, p1.pointDeVictoire });
	}

	[Fact]
	public void A_souvenir_one_coin_too_dear_goes_under_the_deck() {
		CardClass manju = Carte(gm.souvenirs, "Manju");
		manju.cout = 4;
		p1.piece = 3;
		Assert.False(manju.CanIBuyIt(p1, manju));
		// Buying anyway takes no coin and no card and sends Manju to the end of gm.souvenirs.
		manju.AcheterSouvenir(p1, manju);
		Assert.Equal(3, p1.piece);
		Assert.Empty(p1.collection);
		Assert.Same(manju, gm.souvenirs.Last());
	}

	[Fact]
	public void Souvenir_set_values_are_1_3_5_7_then_a_new_set() {
		p1.piece = 20;
		foreach (string nom in new[] { "Manju", "Yukata", "Eventail", "Estampe", "Sake" }) {
			CardClass c = Carte(gm.souvenirs, nom);
			c.AcheterSouvenir(p1, c);
		}
		// Four different souvenirs form a set worth 1, 3, 5 and 7; the fifth starts a new set at
		// 1, giving 1 + 3 + 5 + 7 + 1 = 17 points.
		Assert.Equal(new[] { 1, 3, 5, 7, 1 }, p1.collection.Select(c => c.valeurSet));
		Assert.Equal(17, p1.pointDeVictoire);
	}

	[Fact]
	public void The_temple_refuses_above_3_coins_or_above_the_purse() {
		p1.stationActuelle = PlateauManager.pm.stations [3];
		p1.piece = 2;
		// 4 is over the 3-coin limit and 3 is over the 2-coin purse, so both are refused; only 0
		// is accepted, which ends with 2 coins, an offering of 0 and the action panel open.
		foreach (int offrande in new[] { 4, 3, 0 }) UIManager.uim.SelectOffrandeTemple(offrande);
		Assert.Equal(new[] { 2, 0 }, new[] { p1.piece, p1.offrandeTemple });
		Assert.True(UIManager.uim.action_Panel.activeSelf);
	}

	[Fact]
	public void Meals_of_AI_travelers_Kinko_Nampo_and_the_devotion_amulet() {
		CardClass udon = Carte(gm.savedRepas, "Udon");
		udon.EffetRepasRelais(p2, udon);
		// The expected purse, 7 + 1 - 3 = 5, matches a 3-coin Udon paid one coin cheaper.
		Assert.Equal(7 + 1 - 3, p2.piece);
		Voyageur(p2, "Nampo");
		CardClass devotion = Carte(gm.amulets, "Devotion");
		gm.amulets.Remove(devotion);
		p2.collection.Add(devotion);
		udon.EffetRepasRelais(p2, udon);
		// Nampo with the Devotion amulet ends with the character's starting purse, 6 points and an
		// offering of 3, and the amulet goes back to gm.amulets.
		Assert.Equal(new[] { p2.personnage.pieces, 3 + 3, 3 }, new[] { p2.piece, p2.pointDeVictoire, p2.offrandeTemple });
		Assert.DoesNotContain(devotion, p2.collection);
		Assert.Contains(devotion, gm.amulets);
	}

	[Fact]
	public void Meals_of_humans_Kinko_devotion_hospitality_and_neutral() {
		CardClass udon = Carte(gm.savedRepas, "Udon");
		p1.isNeutre = true;
		// A neutral player pays nothing and gets no meal card.
		udon.EffetRepasRelais(p1, udon);
		Assert.Equal(7, p1.piece);
		Assert.Empty(p1.collection);
		p1.isNeutre = false;
		p1.isHospitalityAmuletActivated = true;
		// The Hospitality amulet gives the meal card without taking coins.
		udon.EffetRepasRelais(p1, udon);
		Assert.Equal(7, p1.piece);
		Assert.Single(p1.collection);
		p1.isHospitalityAmuletActivated = false;
		p1.isDevotionAmuletActivated = true;
		Voyageur(p1, "Kinko");
		// As Kinko with Devotion the Udon costs 2, leaving 5 of 7, the offering is 2 and the
		// amulet is spent.
		udon.EffetRepasRelais(p1, udon);
		Assert.Equal(new[] { 7 + 1 - 3, 2 }, new[] { p1.piece, p1.offrandeTemple });
		Assert.False(p1.isDevotionAmuletActivated);
	}

	[Fact]
	public void Satsuki_is_refused_a_meal_she_has_and_may_say_no() {
		Voyageur(p1, "Satsuki");
		CardClass soba = gm.repas [0];
		p1.collection.Add(soba);
		UIManager.uim.SetSatsukiPanel();
		// Yes is refused because p1 already owns the meal at gm.repas[0]: nothing moves and the
		// power panel stays open.
		UIManager.uim.SelectYesSatsuki();
		Assert.Single(p1.collection);
		Assert.Same(soba, gm.repas [0]);
		Assert.True(UIManager.uim.characterPouvoir_Panel.activeSelf);
		// No sends that meal to the end of gm.repas, clears saveRepasToggle and closes the panel.
		UIManager.uim.SelectNoSatsuki();
		Assert.Same(soba, gm.repas.Last());
		Assert.Null(UIManager.uim.saveRepasToggle);
		Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);
	}

	[Fact]
	public void The_cook_refuses_a_meal_already_eaten_or_too_dear_but_Kinko_eats_for_1_less() {
		// Selecting a second position deselects the first meal, here Sushi.
		UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas1"));
		UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas2"));
		Assert.False(GameObject.Find("Sushi(Clone)/Repas").GetComponent<Animator>().GetBool("isSelected"));

		p1.collection.Add(Carte(gm.savedRepas, "Sushi"));
		// The second click on the same position brings the cook's answer; Sushi is refused as
		// already eaten.
		UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas1"));
		UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas1"));
		Assert.Equal("You have already eaten this meal.", Texte("Window_Image/Text"));
		p1.piece = 2;
		for (int i = 0; i < 2; i++) UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas3"));
		Assert.Equal("You don't have enough coins for this meal.", Texte("Window_Image/Text"));
		// Neither refusal takes coins or cards: 2 coins, the one Sushi card and three meals left,
		// with the relais scene still open.
		Assert.Equal(new[] { 2, 1, 3 }, new[] { p1.piece, p1.collection.Count, gm.savedRepas.Count });
		Assert.True(UIManager.uim.sceneRelais.activeSelf);

		Voyageur(p1, "Kinko");
		p1.piece = 2;
		// Kinko pays 2 for the 3-coin Udon, so a purse of 2 now suffices and ends at 0.
		for (int i = 0; i < 2; i++) UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas3"));
		Assert.Equal(0, p1.piece);
		Assert.Contains(p1.collection, c => c.nom == "Udon");
	}

	[Fact]
	public void The_last_to_arrive_clears_the_table() {
		p1.isLastArrived = true;
		// Once the last arrival eats, the table is emptied and gm.repas then lists the remaining
		// meals in this order.
		for (int i = 0; i < 2; i++) UIManager.uim.SelectRepasRelais(GameObject.Find("PositionRepas1"));
		Assert.Empty(gm.savedRepas);
		Assert.Equal(new[] { "Soba", "Misoshiru", "Tempura", "Udon" }, gm.repas.Select(c => c.nom));
	}

	[Fact]
	public void Each_amulet_is_used_once_but_not_the_turn_it_is_bought() {
		Dictionary<string, Func<bool>> effets = new Dictionary<string, Func<bool>> {
			{ "Devotion", () => p1.isDevotionAmuletActivated }, { "Friendship", () => p1.isFriendshipAmuletActivated },
			{ "Health", () => p1.isHealthAmuletActivated }, { "Hospitality", () => p1.isHospitalityAmuletActivated },
			{ "Vitality", () => p1.isVitalityAmuletActivated } };
		foreach (string nom in effets.Keys) {
			CardClass amulette = Carte(gm.amulets, nom);
			gm.amulets.Remove(amulette);
			p1.collection.Add(amulette);
			// Only Health is marked bought this turn, so using it fails: its flag stays false and
			// the card stays held, while each other amulet sets its flag and leaves the
			// collection.
			amulette.isPurchasedThisTurn = nom == "Health";
			// The panel is rebuilt before each select so the newly held amulet has an entry to
			// find by name.
			UIManager.uim.InitAmuletsPlayerPanel();
			UIManager.uim.SelectAmulet(UIManager.uim.myAmulets_Panel.transform.Find("Background_Image/Panel/" + nom).gameObject);
			UIManager.uim.UtiliserAmulette();
			Assert.Equal(nom != "Health", effets [nom]());
			Assert.Equal(nom == "Health", p1.collection.Contains(amulette));
		}
	}

	[Fact]
	public void Fortune_rolls_every_face_of_the_dice() {
		// With faces 0 and 4 every gain is a multiple of 4, and a positive purse after 60 rolls
		// from 0 means face 4 came up at least once.
		gm.gamingRoomDice = new[] { 0, 4 };
		p1.piece = 0;
		for (int i = 0; i < 60; i++) UIManager.uim.FortuneAmuletAction(p1);
		Assert.True(p1.piece > 0);
		Assert.Equal(0, p1.piece % 4);
	}

	[Fact]
	public void Jirocho_stakes_1_coin_never_below_0_and_wins_the_face() {
		Voyageur(p1, "Jirocho");
		gm.gamingRoomDice = new[] { 0 };
		// Face 0: the 1-coin stake is lost, leaving pieces - 1.
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Equal(p1.personnage.pieces - 1, p1.piece);
		gm.gamingRoomDice = new[] { 3 };
		// Face 3 from pieces - 1: stake 1, win 3, ending at pieces + 1.
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Equal(p1.personnage.pieces + 1, p1.piece);
		// With an empty purse no stake is taken, so face 3 gives 0 + 3 = 3.
		p1.piece = 0;
		p1.personnage.PouvoirCallMethod(p1);
		Assert.Equal(3, p1.piece);
	}

	[Fact]
	public void Mitsukuni_scores_hot_springs_and_achievements_only() {
		Voyageur(p1, "Mitsukuni");
		foreach (CardClass.Categories categorie in new[] { CardClass.Categories.Echoppe, CardClass.Categories.Accomplissements, CardClass.Categories.SourceChaude }) {
			p1.personnage.Pouvoir_Mitsukuni(p1, Scenes.Carte("Carte", categorie));
			Assert.Equal(categorie == CardClass.Categories.SourceChaude, Partie("Mitsukuni"));
		}
		// The shop card adds nothing, so the 2 points come from the achievement and the hot
		// spring.
		Assert.Equal(2, p1.pointDeVictoire);
	}

	[Fact]
	public void Sasayakko_gets_the_first_cheapest_free_and_nothing_for_one_souvenir() {
		Voyageur(p1, "Sasayakko");
		// A single souvenir earns nothing free.
		p1.personnage.Pouvoir_Sasayakko(p1, new List<CardClass> { Carte(gm.souvenirs, "Eventail") });
		Assert.Empty(p1.collection);
		List<CardClass> achats = new[] { "Yukata", "Manju", "Estampe" }.Select(nom => Carte(gm.souvenirs, nom)).ToList();
		// saveEchoppeToggle gets its own copy, so removing the free card from it leaves achats
		// unchanged.
		UIManager.uim.saveEchoppeToggle = achats.ToList();
		// Manju is the first of the cheapest, so it alone is given free and the purse is
		// untouched.
		p1.personnage.Pouvoir_Sasayakko(p1, achats);
		Assert.Equal("Manju", Assert.Single(p1.collection).nom);
		Assert.Equal(p1.personnage.pieces, p1.piece);
		Assert.DoesNotContain(p1.collection [0], UIManager.uim.saveEchoppeToggle);
	}
}
