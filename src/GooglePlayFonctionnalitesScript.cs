using UnityEngine;

/// <summary>
/// The achievements reported to the achievements service.
/// </summary>
public class GooglePlayFonctionnalitesScript : MonoBehaviour {
	public static GooglePlayFonctionnalitesScript gpf;
	public string artisteAchievementId = "achievement_artiste";

	void Awake() {
		gpf = this;
	}

	/// <summary>
	/// A panorama completed: the "artiste" achievement is unlocked.
	/// </summary>
	public void UpdateArtisteAchievement() {
		Social.ReportProgress(artisteAchievementId, 100.0, (bool success) => {
			Debug.Log("Succès artiste : " + success);
		});
	}
}
