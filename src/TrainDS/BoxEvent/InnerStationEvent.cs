/*
 * Keeps Train.FirstStation true from scene start until the main camera leaves this trigger.
 * Leaving clears the flag and removes the trigger, so it acts only once.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class InnerStationEvent : MonoBehaviour {
		
		private void Start() {
			Train.Instance.FirstStation = true;
		}
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("InnerStation: in");
			Train.Instance.FirstStation = true;
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("InnerStation: out");
			Train.Instance.FirstStation = false;
			Destroy(gameObject);
		}
	}
}
