/*
 * Applies a 40 limit through SpeedLimitInfo while the main camera is inside this zone. Leaving
 * restores 160 and destroys the zone. SpeedLimitInfo is looked up once at Start.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class SpeedLimitEvent2 : MonoBehaviour {
		
		private SpeedLimitInfo sli;
		private void Start() {
			sli = GameObject.Find("SpeedLimitInfo").GetComponent<SpeedLimitInfo>();
		}
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			sli.ChangeTo40();
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			sli.ChangeTo160();
			Destroy(gameObject);
		}
	}
}
