/*
 * Erase sets the text of every input field in the inputfields array to an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class CleanInputfieldsScript : MonoBehaviour {

    public InputField[] inputfields;

    public void Erase()
    {
        for (int i = 0; i < inputfields.Length; i++)
        {
            inputfields[i].text = string.Empty;
        }
    }

}
