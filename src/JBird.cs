/*
 * Plays a random bird clip while the source is idle. Each physics step rolls 0–999, and only 998
 * or 999 (2 in 1000) plays a clip, and only if that clip is ready.
 */
using UnityEngine;

public class JBird : MonoBehaviour {
	public AudioClip[] sounds;			// Bird sounds,
	private AudioSource audioSource;	// normal 2D audio source for background sound
	
	static System.Random rnd = new System.Random();
	
	void Start () {
		audioSource = GetComponent<AudioSource> ();
	}
	
	void FixedUpdate() {
		if (!audioSource.isPlaying) {
			
			int tRoll = rnd.Next (1000);
			if (tRoll > 997) {
				tRoll = rnd.Next (sounds.Length);
				if (sounds [tRoll].isReadyToPlay) {
					audioSource.PlayOneShot (sounds [tRoll]);
				}
			}
		}
	}
}
