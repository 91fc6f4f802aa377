/*
 * Keeps one UI Text showing the localized string for a single key. It sets the text once at start,
 * then rewrites it each time the language manager raises its language-change event, and it
 * unsubscribes when the object is destroyed.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class ChangeTextDynamicScript : MonoBehaviour {

	public Text emplacementText;
    public string baliseLocalizationName;

	// Use this for initialization
	void Start () {
        LanguageManager lm = LanguageManager.Instance;

		lm.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);

        emplacementText.text = lm.GetTextValue(baliseLocalizationName);

	}
    void OnDestroy()
    {
        // Unsubscribing is skipped when HasInstance reports no manager, so teardown does not go
        // through Instance.
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
        }
    }

    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        emplacementText.text = thisLanguageManager.GetTextValue(baliseLocalizationName);
    } 
}
