using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// UIManager's scene objects, its state and the panels it opens and closes.
/// </summary>
public partial class UIManager : MonoBehaviour {
	public static UIManager uim;

	public GameObject sceneRencontre;
	public GameObject sceneRelais;
	public GameObject sceneChoixPersonnage;
	public GameObject characterPouvoir_Panel; // Un enfant par voyageur : "Hiroshige_Panel", "Satsuki_Panel"...
	public GameObject portraitJoueur_Panel;
	public GameObject myAmulets_Panel;
	public GameObject amuletButton;
	public GameObject crossroadsCollectionPanel;
	public GameObject annaibito_Panel;
	public GameObject action_Panel;
	public GameObject voyageur_Panel;

	public GameObject mesh;
	public GameObject currentPlayer;
	public GameObject currentPlayerVoyageurSelection;
	public List<CardClass> saveEchoppeToggle = new List<CardClass>();
	public List<CardClass> saveRencontreToggle = new List<CardClass>();
	public CardClass saveRepasToggle;
	public CharacterClass[] saveCharacter = new CharacterClass[2]; // Les deux voyageurs proposés : [0] à gauche, [1] à droite.
	public int idpositionsaved;
	public string amuletSelected;
	public GameObject itemLegendaryShop;
	public GameObject itemAmulet;
	public GameObject itemCalligraphy;

	void Awake() {
		uim = this;
	}

	/// <summary>
	/// The player at this device: online the one with this network id, offline the current player.
	/// </summary>
	public PlayerClass WhoIsActivePlayer() {
		if (GameManager.gm.onlineGame) {
			foreach (GameObject p in PlayerManager.pmscript.players) {
				if (p.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork) {
					return p.GetComponent<PlayerClass>();
				}
			}
			return null;
		}
		return currentPlayer.GetComponent<PlayerClass>();
	}

	public void RefreshPlayersInfos() {
		foreach (GameObject p in PlayerManager.pmscript.players) {
			GameObject infos = GameObject.Find(p.name + "_Infos");
			if (infos) {
				PlayerClass joueur = p.GetComponent<PlayerClass>();
				infos.transform.Find("Coin_Text").GetComponent<Text>().text = "" + joueur.piece;
				infos.transform.Find("Baluchon_Text").GetComponent<Text>().text = "" + joueur.pointDeVictoire;
				infos.transform.Find("Offrande_Text").GetComponent<Text>().text = "" + joueur.offrandeTemple;
			}
		}
		SetPortraitJoueur();
	}

	public void SetAnnaibitoPanel(PlayerClass p, CardClass c) {
		annaibito_Panel.SetActive(true);
	}

	public void CloseAnnaibitoPanel() {
		annaibito_Panel.SetActive(false);
	}

	// Le panel des pouvoirs ne montre que la partie du voyageur concerné.
	void ShowCharacterPouvoirPanel(string partie) {
		foreach (Transform t in characterPouvoir_Panel.transform) {
			t.gameObject.SetActive(t.name == partie);
		}
		characterPouvoir_Panel.SetActive(true);
	}

	public void SetHiroshigePanel() {
		ShowCharacterPouvoirPanel("Hiroshige_Panel");
	}

	public void SetChuubeiPanel(CardClass card) {
		ShowCharacterPouvoirPanel("Chuubei_Panel");
		characterPouvoir_Panel.transform.Find("Chuubei_Panel/Rencontre_Image").GetComponent<Image>().sprite = card.sprite;
	}

	public void SetKinkoPanel() {
		ShowCharacterPouvoirPanel("Kinko_Panel");
	}

	/// <summary>
	/// Offers the top meal of the deck; SelectYesSatsuki or SelectNoSatsuki answers.
	/// </summary>
	public void SetSatsukiPanel() {
		saveRepasToggle = GameManager.gm.repas [0];
		ShowCharacterPouvoirPanel("Satsuki_Panel");
		characterPouvoir_Panel.transform.Find("Satsuki_Panel/Repas_Image").GetComponent<Image>().sprite = saveRepasToggle.sprite;
	}

	public void SetMitsukuniPanel() {
		ShowCharacterPouvoirPanel("Mitsukuni_Panel");
	}

	public void SetHirotadaPanel() {
		ShowCharacterPouvoirPanel("Hirotada_Panel");
	}

	public void SetUmegaePanel() {
		ShowCharacterPouvoirPanel("Umegae_Panel");
	}

	/// <summary>
	/// Item i shows selectedCards[i], which SelectItemZenEmon(i) takes.
	/// </summary>
	public void SetZenEmonPanel() {
		ShowCharacterPouvoirPanel("ZenEmon_Panel");
		for (int i = 0; i < GameManager.gm.selectedCards.Count; i++) {
			Transform item = characterPouvoir_Panel.transform.Find("ZenEmon_Panel/Item" + i);
			if (item) {
				item.GetComponent<Image>().sprite = GameManager.gm.selectedCards [i].sprite;
			}
		}
	}

	public void CloseCharacterPouvoirPanel() {
		characterPouvoir_Panel.SetActive(false);
	}

	public void CloseActionPanel() {
		action_Panel.SetActive(false);
	}

	public void ShowActionPanel() {
		action_Panel.SetActive(true);
	}

	/// <summary>
	/// Presents the traveler just chosen: its portrait and its power.
	/// </summary>
	public void ShowVoyageurPanel_New() {
		CharacterClass personnage = currentPlayerVoyageurSelection.GetComponent<PlayerClass>().personnage;
		voyageur_Panel.transform.Find("Portrait").GetComponent<Image>().sprite = personnage.portrait;
		voyageur_Panel.transform.Find("Pouvoir_Text").GetComponent<Text>().text = SmartLocalization.LanguageManager.Instance.GetTextValue(personnage.pouvoirDescription);
		voyageur_Panel.SetActive(true);
	}
}
