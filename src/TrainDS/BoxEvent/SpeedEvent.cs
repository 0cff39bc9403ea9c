using System;
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class SpeedEvent : MonoBehaviour {
		
		/// <summary>
		/// speedLimit (0 to 160) is compared with Train.Instance.VitKM. MIN reports when below it,
		/// MAX when above it.
		/// </summary>
		public TypeSpeedEvent typeSpeedLimit = TypeSpeedEvent.MIN;
		
		[Range(0,160)]
		public float speedLimit = 30f;
		
		private bool isFail;
		
		private void OnTriggerEnter(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			OnTriggerStay(other);
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			OnTriggerStay(other);
		}
		
		private void OnTriggerStay(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			if(isFail) {
				return;
			}
			
			if(typeSpeedLimit == TypeSpeedEvent.MIN) {

				if(Train.Instance.VitKM < speedLimit){
					print ("inf");
				}
			} else if (typeSpeedLimit == TypeSpeedEvent.MAX) {
				if(Train.Instance.VitKM > speedLimit){
					print ("sup");
				}
			}
			
			// Set whatever the result, so only the first check in this zone runs. Enter, stay and
			// exit all share this path.
			isFail = true;
		}
		
		public enum TypeSpeedEvent {MIN,MAX};
	}
}
