using UnityEngine;

/// <summary>
/// Plays one of its sounds at random.
/// </summary>
public class RandomSoundScript : MonoBehaviour {
	public AudioClip[] sons;

	public void PlaySound() {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = sons [Random.Range(0, sons.Length)];
		source.Play();
	}
}
