/*
 * Shows this object's Image as a tutorial hint. Start hides the image and then enables it when
 * GameManager reports tutorial mode. Update keeps re-enabling it while the tutorial is on and
 * isClicked is false. SetIsCliked stops the re-enabling, and ResetIsClicked lets it resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class IfIsTutorialShowItScript : MonoBehaviour {

    public bool isClicked = false;
    public Image myImage;

    // Use this for initialization
	void Start () {
        isClicked = false;
        myImage = GetComponent<Image>();
        myImage.enabled = false;
        if(!myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!isClicked && !myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
	}

    public void SetIsCliked()
    {
        isClicked = true;
    }

    public void ResetIsClicked()
    {
        isClicked = false;
    }
}
