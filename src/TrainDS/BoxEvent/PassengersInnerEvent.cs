/*
 * When the main camera enters while Train.InnerPassengers is not set, shows the TrainNotInStation
 * warning. The trigger stays in place and can fire on later passes.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class PassengersInnerEvent : MonoBehaviour {
		private void OnTriggerEnter(Collider other) {
			if (other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			WTrainNotInStation();
		}

		private void WTrainNotInStation(){
			if(!Train.Instance.InnerPassengers) {
				WarningMessages wm = GameObject.Find("WarningMessages").GetComponent <WarningMessages>();
				wm.GenericWarning(WarningMessages.TypeWarning.TrainNotInStation);
				Train.Instance.InnerPassengers = false;
			}
		}
	}
}
