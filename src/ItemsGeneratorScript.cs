using UnityEngine;

/// <summary>
/// Drops items (copies of its item prefab), such as the furoshiki of the hot springs.
/// </summary>
public class ItemsGeneratorScript : MonoBehaviour {
	public GameObject item;

	public void ShootItems(int n) {
		for (int i = 0; i < n; i++) {
			GameObject objet = Instantiate(item, transform.position, Quaternion.identity);
			objet.transform.SetParent(transform);
		}
	}
}
