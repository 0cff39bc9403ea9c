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
					isFail = true;
				}
			} else if (typeSpeedLimit == TypeSpeedEvent.MAX) {
				if(Train.Instance.VitKM > speedLimit){
					print ("sup");
					isFail = true;
				}
			}
			
			// isFail is set only when the check fails, so the zone reports once and keeps checking
			// until then. Enter, stay and exit all share this path.
		}
		
		public enum TypeSpeedEvent {MIN,MAX};
	}
}
