/*
 * Plays the object's AudioSource when crash is called.
 */
using UnityEngine;

public class crashsound : MonoBehaviour {
	
	public void crash () {
		GetComponent<AudioSource>().Play();
	}
}
