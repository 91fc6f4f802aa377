/*
 * Drives the menu scene one frame at a time and checks what its scripts show: the lobby counters
 * as the network flags and counts change, the login, friends, profile and avatar panels, and the
 * store's failure messages. The constructor sets English and loads the menu again for every test,
 * since xUnit builds a new instance per test, so no test depends on scene state left by another.
 * Texte reads a UI Text found by its object path.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene's work.</summary>
public class MenuSceneTests {
	public MenuSceneTests() {
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
		Scenes.ChargerMenu();
	}

	static string Texte(string chemin) {
		return GameObject.Find(chemin).GetComponent<Text>().text;
	}

	[Fact]
	public void lobby_counters_load_connect_join_then_count() {
		// Starting offline with zero counts makes the first frame show the loading text and join
		// the lobby.
		PhotonNetwork.connected = PhotonNetwork.insideLobby = false;
		PhotonNetwork.countOfPlayers = PhotonNetwork.countOfRooms = 0;
		// The rooms object is kept in a variable before it is hidden, because GameObject.Find does
		// not return inactive objects and could not find it again to show it.
		GameObject salles = GameObject.Find("RoomsAvailable_Text");
		salles.SetActive(false);
		Host.Frame();
		Assert.Equal("Loading...", Texte("PlayersConnected_Text"));
		Assert.True(PhotonNetwork.connected && PhotonNetwork.insideLobby);
		Host.Frame();
		Assert.Equal("1 player connected.", Texte("PlayersConnected_Text"));
		salles.SetActive(true);
		Host.Frame();
		// A count of 0 or 1 takes the singular noun and larger counts the plural: 0 room, 1
		// player, 3 players, 2 rooms.
		Assert.Equal("0 room available.", Texte("RoomsAvailable_Text"));
		PhotonNetwork.countOfPlayers = 3;
		PhotonNetwork.countOfRooms = 2;
		Host.Frame();
		Assert.Equal("3 players connected.", Texte("PlayersConnected_Text"));
		Assert.Equal("2 rooms available.", Texte("RoomsAvailable_Text"));
	}

	[Fact]
	public void inputs_friends_profile_and_avatar() {
		Host.Frame();
		GameObject.Find("Name_InputField").GetComponent<InputField>().text = "Hana";
		GameObject.Find("Login_Panel").GetComponent<CleanInputfieldsScript>().Erase();
		Assert.Equal("", GameObject.Find("Name_InputField").GetComponent<InputField>().text);

		FriendClass libre = GameObject.Find("Friend1").GetComponent<FriendClass>(), enSalle = GameObject.Find("Friend2").GetComponent<FriendClass>();
		libre.SelectFriend();
		enSalle.SelectFriend();
		Assert.True(libre.deleteButton.activeSelf);
		Assert.False(enSalle.deleteButton.activeSelf);
		// Selecting the same friend again hides its delete button.
		libre.SelectFriend();
		Assert.False(libre.deleteButton.activeSelf);

		Assert.Equal("Player", Texte("Profil_Panel/Name_Text"));
		PlayerPrefs.SetString("PlayerName", "Hana");
		GameObject.Find("Profil_Panel").GetComponent<ProfilPanelScript>().InitInfosProfil();
		Assert.Equal("Hana", Texte("Profil_Panel/Name_Text"));

		SelectAvatarScript avatars = GameObject.Find("Avatar_Panel").GetComponent<SelectAvatarScript>();
		// Avatar id 2 maps to the second of the three validation images, so only index 1 stays
		// active.
		avatars.SetAvatarSelectedId(2);
		avatars.HideOtherValidationImages();
		Assert.Equal(2, PlayerPrefs.GetInt("AccountAvatar"));
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(avatars.validationImages, g => g.activeSelf));
	}

	[Fact]
	public void the_store_answers_unpaid() {
		TextWriter console = Console.Out;
		StringWriter journal = new StringWriter();
		// The store's results are checked through its log lines; the finally puts the console back
		// even when an assert throws.
		Console.SetOut(journal);
		try {
			Host.Frame();
			CompleteProject.Purchaser magasin = GameObject.Find("Purchaser").GetComponent<CompleteProject.Purchaser>();
			magasin.BuyNonConsumable(CompleteProject.Purchaser.kCrossroadsExpansionNonConsumable);
			Assert.False(magasin.CheckPurchase(CompleteProject.Purchaser.kCrossroadsExpansionNonConsumable));
			magasin.RestorePurchases();
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("OnPurchaseFailed: FAIL", journal.ToString());
		Assert.DoesNotContain("ProcessPurchase", journal.ToString());
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", journal.ToString());
	}
}
