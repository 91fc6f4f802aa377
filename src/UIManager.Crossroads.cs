/*
 * Part of UIManager that handles Crossroads items: the active player's amulet panel, using amulets
 * and their effects, and a collection view for each player. InitAmuletsPlayerPanel builds one
 * button per amulet card. SelectAmulet highlights the clicked button and stores its name in
 * amuletSelected. UtiliserAmulette then raises the player's matching flag, returns the card from
 * the collection to GameManager.gm.amulets and rebuilds the panel. The action methods apply an
 * effect where they have one and clear the flag. SetCollectionCrossroads rebuilds three lists from
 * one of five players' cards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public partial class UIManager:MonoBehaviour{

    public void InitAmuletsPlayerPanel()
    {
        PlayerClass player = WhoIsActivePlayer();
        if (player)
        {
            // Keeps the child named Amulet_Button and destroys earlier clones. Unity defers
            // Destroy to the end of the frame, so the children can still be iterated here.
            foreach (Transform child in myAmulets_Panel.transform.Find("Background_Image/Panel"))
            {
                if (child.name != "Amulet_Button")
                    Destroy(child.gameObject);
            }

            foreach(CardClass carte in player.collection)
            {
                // Each amulet card gets a button named after the card. SelectAmulet and
                // UtiliserAmulette find the card again by that name.
                if(carte.amulet != CardClass.Amulet.Default)
                {
                    GameObject amulet = Instantiate(amuletButton, Vector3.zero, Quaternion.identity);
                    amulet.transform.SetParent(myAmulets_Panel.transform.Find("Background_Image/Panel"));
                    amulet.transform.localPosition = Vector3.zero;
                    amulet.name = carte.nom;
                    amulet.transform.Find("Text").GetComponent<Text>().text = carte.nom;
                    amulet.SetActive(true);
                }
            }
            // Clears the description and hides Valid_Button, so nothing can be used until an
            // amulet is selected again.
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Text").GetComponent<Text>().text = string.Empty;
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(false);
            myAmulets_Panel.SetActive(true);
        }

    }

    public void SelectAmulet(GameObject button)
    {
        PlayerClass player = WhoIsActivePlayer();
        CardClass currentCard = null;
        // Takes the first card whose name matches the clicked button.
        foreach (CardClass carte in player.collection)
        {
            if (carte.nom == button.name)
            {
                currentCard = carte;
                break;
            }
        }

        foreach (Transform child in myAmulets_Panel.transform.Find("Background_Image/Panel"))
        {

            // Every other button's highlight image becomes fully transparent. The matching button
            // turns white, fills the description, records amuletSelected and shows Valid_Button.
            if (child.name != button.name)
            {
                child.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                child.transform.Find("Image").GetComponent<Image>().color = Color.white;
                myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Text").GetComponent<Text>().text = currentCard.description;
                amuletSelected = currentCard.nom;
                myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(true);
            }
        }
        
    }

    public void UtiliserAmulette()
    {
        PlayerClass player = WhoIsActivePlayer();
        CardClass currentCard = null;
        bool isCardNotPurchasedThisTurn = false;
        // Keeps the last card with the selected name that was not bought this turn. A card bought
        // this turn cannot be used yet.
        foreach (CardClass card in player.collection)
        {
            if (card.nom == amuletSelected && !card.isPurchasedThisTurn)
            {
                isCardNotPurchasedThisTurn = true;
                currentCard = card;
            }
        }

        if (isCardNotPurchasedThisTurn)
        {
            // Only Fortune applies its effect at once. The other cases only raise the player's
            // flag, which the matching action method clears.
            switch (amuletSelected)
            {
                case "Devotion":
                    player.isDevotionAmuletActivated = true;
                    break;
                case "Fortune":
                    player.isFortuneAmuletActivated = true;
                    FortuneAmuletAction(player);
                    break;
                case "Friendship":
                    player.isFriendshipAmuletActivated = true;
                    break;
                case "Health":
                    player.isHealthAmuletActivated = true;
                    break;
                case "Hospitality":
                    player.isHospitalityAmuletActivated = true;
                    break;
                case "Vitality":
                    player.isVitalityAmuletActivated = true;
                    break;
            }
            // The used card leaves the player's collection and returns to the game's amulet pool.
            player.collection.Remove(currentCard);
            GameManager.gm.amulets.Add(currentCard);
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(false);
        }

        // Rebuilds the panel even when nothing was used, which also clears the description.
        InitAmuletsPlayerPanel();
    }

    public void DevotionAmuletAction(PlayerClass player, CardClass purchase)
    {
        // The temple receives coins based on the purchase cost. Kinko gives the cost minus 1, so
        // cost 3 gives 2. Zen-Emon at a shop station, while the Etablit object's
        // howManySouvenirToBuy is 3, gives 1. Anyone else gives the full cost. Clearing the flag
        // afterwards makes each activation count once.
        if (player.personnage.nom == CharacterClass.CharacterName.Kinko)
        {
            PlayerManager.pmscript.AddCoinsToTemple(player, purchase.cout-1);
        }
        else if (player.personnage.nom == CharacterClass.CharacterName.ZenEmon && player.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Echoppe && GameObject.Find("SceneEchoppe/Etablit") && GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3)
        {
            PlayerManager.pmscript.AddCoinsToTemple(player, 1);
        }
        else
        {
            PlayerManager.pmscript.AddCoinsToTemple(player, purchase.cout);
        }
        player.isDevotionAmuletActivated = false;
    }

    public void FortuneAmuletAction(PlayerClass player)
    {
        // Picks a uniform random face of gamingRoomDice, since the integer Range excludes its
        // maximum. Faces 1 to 4 add that many coins, for example 3 adds 3, and 0 or any other
        // value adds none.
        int randomDice = GameManager.gm.gamingRoomDice[UnityEngine.Random.Range(0,GameManager.gm.gamingRoomDice.Length)];
        switch (randomDice)
        {
            case 0:
                break;
            case 1:
                PlayerManager.pmscript.AddCoins(player, 1);
                break;
            case 2:
                PlayerManager.pmscript.AddCoins(player, 2);
                break;
            case 3:
                PlayerManager.pmscript.AddCoins(player, 3);
                break;
            case 4:
                PlayerManager.pmscript.AddCoins(player, 4);
                break;
        }
        player.isFortuneAmuletActivated = false;
    }

    /// <summary>
    /// Friendship, Health, Hospitality and Vitality only clear their flag here.
    /// </summary>
    public void FriendshipAmuletAction(PlayerClass player)
    {
        player.isFriendshipAmuletActivated = false;
    }

    public void HealthAmuletAction(PlayerClass player)
    {
        player.isHealthAmuletActivated = false;
    }

    public void HospitalityAmuletAction(PlayerClass player)
    {
        player.isHospitalityAmuletActivated = false;
    }

    public void VitalityAmuletAction(PlayerClass player)
    {
        player.isVitalityAmuletActivated = false;
    }

    private void InitCollectionCrossroads()
    {
        // In each of the three lists, every child is hidden and every child not named Item is
        // destroyed. The first Item child found is kept as the clone template when the matching
        // item field is not set yet. Templates stay inactive, and clones are activated.
        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_LegendaryShop/Content_Panel"))
        {
            child.gameObject.SetActive(false);
            if (child.name != "Item")
                Destroy(child.gameObject);
            else if (!itemLegendaryShop)
                itemLegendaryShop = child.gameObject;
        }
        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_Amulet/Content_Panel"))
        {
            child.gameObject.SetActive(false);
            if (child.name != "Item")
                Destroy(child.gameObject);
            else if (!itemAmulet)
                itemAmulet = child.gameObject;
        }
        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_Calligraphy/Content_Panel"))
        {
            child.gameObject.SetActive(false);
            if (child.name != "Item")
                Destroy(child.gameObject);
            else if (!itemCalligraphy)
                itemCalligraphy = child.gameObject;
        }
    }

    public void SetCollectionCrossroads(string id)
    {
        InitCollectionCrossroads();
        PlayerClass player = null;
        // Maps the info panel's name to the GameObject Player1 to Player5. Any other id leaves
        // player null.
        switch (id)
        {
            case "Player1_Infos":
                player = GameObject.Find("Player1").GetComponent<PlayerClass>();
                break;
            case "Player2_Infos":
                player = GameObject.Find("Player2").GetComponent<PlayerClass>();
                break;
            case "Player3_Infos":
                player = GameObject.Find("Player3").GetComponent<PlayerClass>();
                break;
            case "Player4_Infos":
                player = GameObject.Find("Player4").GetComponent<PlayerClass>();
                break;
            case "Player5_Infos":
                player = GameObject.Find("Player5").GetComponent<PlayerClass>();
                break;
        }
        // A player with no character skips the filling, so the three lists stay empty.
        if (player.personnage)
        {
            foreach (CardClass card in player.collection)
            {
                // Each card goes into one list only: legendary first, then amulet, then
                // calligraphy. A card that matches none is not shown. Each clone copies the card's
                // sprite and name.
                if (card.isLegendary)
                {
                    GameObject itemReference = Instantiate(itemLegendaryShop, itemLegendaryShop.transform.position, Quaternion.identity);
                    itemReference.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_LegendaryShop/Content_Panel"));
                    itemReference.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    itemReference.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    itemReference.SetActive(true);
                }
                else if (card.amulet != CardClass.Amulet.Default)
                {
                    GameObject itemReference = Instantiate(itemAmulet, itemAmulet.transform.position, Quaternion.identity);
                    itemReference.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_Amulet/Content_Panel"));
                    itemReference.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    itemReference.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    itemReference.SetActive(true);
                }
                else if (card.callygraphy != CardClass.Calligraphy.Default)
                {
                    GameObject itemReference = Instantiate(itemCalligraphy, itemCalligraphy.transform.position, Quaternion.identity);
                    itemReference.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_Calligraphy/Content_Panel"));
                    itemReference.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    itemReference.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    itemReference.SetActive(true);
                }
            }
        }
    }

    
}
