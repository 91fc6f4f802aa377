using UnityEngine;
using UnityEngine.UI;

public class FriendClass : MonoBehaviour {
	
	//Name of the friend
	public string _Name;
	
	//If online
	public bool _IsOnline;
	private bool setIconOnline;
	
	//If in room
	public string _Room;
	public bool _IsInRoom;
	private bool setIconRoom;

    public GameObject deleteButton;
	
	/// <summary>
	/// Toggles the delete button, but only while no child named NameRoom_Text exists under this
	/// friend.
	/// </summary>
	public void SelectFriend() {
		//if any icon on this friends gameobject, dont pick it
		if (!transform.Find("NameRoom_Text")) {
			if (!deleteButton.activeSelf) {
				deleteButton.SetActive(true);
			} else {
				deleteButton.SetActive(false);
			}
		}
	}
}
