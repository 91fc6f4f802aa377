/*
 * Stores the chosen avatar id, saves it through PlayerPrefsScript, and hides the validation marks
 * of the other avatars.
 */
using UnityEngine;

public class SelectAvatarScript : MonoBehaviour {

    public int avatarSelectedId;

    public GameObject[] validationImages;

    public void SetAvatarSelectedId(int id)
    {
        avatarSelectedId = id;
        PlayerPrefsScript.pps.Set_AccountAvatar(id);
    }

    public void HideOtherValidationImages()
    {
        for (int i = 0; i < validationImages.Length; i++ )
        {
            // Ids are one-based against the array: id 2 keeps validationImages[1] and hides the
            // others. This method never activates the kept image.
            if (i+1 != avatarSelectedId)
            {
                validationImages[i].SetActive(false);
            }
        }
    }
}
