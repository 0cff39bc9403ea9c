/*
 * On main camera entry, sets the TBL to a yellow signal and flags Train.TBL. Any object leaving
 * destroys this trigger.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class TBLEvent : MonoBehaviour {
		
		private TBL tbl;
		
		private void OnTriggerEnter(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			tbl = GameObject.Find("TBL").GetComponent<TBL>();
			tbl.YellowSignal();
			tbl = null;
			
			Train.Instance.TBL = true;
		}		
		
		private void OnTriggerExit(Collider other) {
			Destroy(gameObject);
		}	
	}
}
