/*
 * Sets Train.InnerMarker while the main camera is inside this marker. Leaving clears it, sets
 * AfterMarker and destroys the marker, so it fires once.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class MarqueurEvent : MonoBehaviour {
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("Marqueur: in");
			Train.Instance.InnerMarker = true;
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("Marqueur: out");
			Train.Instance.InnerMarker = false;
			Train.Instance.AfterMarker = true;
			Destroy(gameObject);
		}
	}
}
