/*
 * Single-use trigger. When the main camera enters, it rings the optional green sound and resets
 * the object named TBL to no signal. Any object leaving destroys the trigger.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class DingEvent : MonoBehaviour {
		
		public GreenSound greenSound;
		
		private void OnTriggerEnter(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			if(greenSound) {
				greenSound.Ding();
			}

			GameObject.Find ("TBL").GetComponent<TBL>().NoSignal();
		}
		
		private void OnTriggerExit(Collider other) {
			Destroy(gameObject);
		}
	}
}
