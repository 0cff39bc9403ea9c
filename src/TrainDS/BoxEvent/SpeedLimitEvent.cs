/*
 * On main camera entry, tells the SpeedLimitInfo object to show a 40 or 160 limit according to
 * typeChangeTo. The trigger is kept, so it applies again on every pass.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {	
	public class SpeedLimitEvent : MonoBehaviour {
		
		public TypeChangeTo typeChangeTo = TypeChangeTo.Speed40;
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			if(typeChangeTo == TypeChangeTo.Speed40) {
				GameObject.Find("SpeedLimitInfo").GetComponent<SpeedLimitInfo>().ChangeTo40();
			} else if (typeChangeTo == TypeChangeTo.Speed160) {
				GameObject.Find("SpeedLimitInfo").GetComponent<SpeedLimitInfo>().ChangeTo160();
			}
		}
		
		public enum TypeChangeTo {Speed40, Speed160}
	}
}
