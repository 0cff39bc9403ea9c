/*
 * Marks the train as in a loading station while the main camera is inside this trigger. On entry
 * it shows the controleur object parented to the camera, so it moves along. Leaving clears the
 * flag and destroys the trigger.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class LoadingStationEvent : MonoBehaviour {
		
		public GameObject controleur;

		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("LoadingStation: in");
			Train.Instance.LoadingStation = true;
			
			// Activation Controleur 
			controleur.SetActive(true);
			controleur.transform.parent = other.gameObject.transform;
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("LoadingStation: out");
			Train.Instance.LoadingStation = false;
			Destroy(gameObject);
		}
	}
}
