/*
 * Fills several UI Text fields from a parallel array of localization keys, once at start and again
 * on every language change, and unsubscribes on destroy. On a language change in the mainLocal
 * scene while the character-choice screen is open, it then overwrites the first text with the
 * power description of the saved character for its side.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class SetLocalizationTextScript : MonoBehaviour {

    public Text[] emplacementsTextes;
    public string[] balisesLocalizationNames;

	// Use this for initialization
	void Start ()
    {
        LanguageManager lm = LanguageManager.Instance;

		lm.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
        for(int i=0; i<emplacementsTextes.Length; i++)
        {
            // Texts and keys pair by index, so balisesLocalizationNames needs at least as many
            // entries as emplacementsTextes. The length test only skips everything when the key
            // array is empty, and null text slots are skipped.
            if (emplacementsTextes[i] != null && balisesLocalizationNames.Length > 0)
            {
                emplacementsTextes[i].text = lm.GetTextValue(balisesLocalizationNames[i]);
            }   
        }
	}

    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
        }
    }

    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        for (int i = 0; i < emplacementsTextes.Length; i++)
        {
            if (emplacementsTextes[i] != null && balisesLocalizationNames.Length > 0)
            {
                emplacementsTextes[i].text = thisLanguageManager.GetTextValue(balisesLocalizationNames[i]);
            }
        }
        // This runs after the loop, so the power description replaces whatever
        // emplacementsTextes[0] got from its own key. A grandparent named ChoixDroite uses
        // saveCharacter[1], and one named ChoixGauche uses saveCharacter[0].
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("mainLocal") && UIManager.uim.sceneChoixPersonnage.activeSelf)
        {
            if (gameObject.transform.parent.parent.name == "ChoixDroite")
            {
                emplacementsTextes[0].text = LanguageManager.Instance.GetTextValue(UIManager.uim.saveCharacter[1].pouvoirDescription);
            }
            else if (gameObject.transform.parent.parent.name == "ChoixGauche")
            {
                emplacementsTextes[0].text = LanguageManager.Instance.GetTextValue(UIManager.uim.saveCharacter[0].pouvoirDescription);
            }
        }

    }
}
