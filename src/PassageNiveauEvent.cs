/*
 * Plays the assigned audio source each time the main camera enters this trigger.
 */
using UnityEngine;

public class PassageNiveauEvent : MonoBehaviour {
	
	public AudioSource audioSource;
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject != Camera.main.gameObject) {
			return;
		}
		
		audioSource.Play();
	}
}
