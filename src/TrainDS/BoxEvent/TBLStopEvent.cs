/*
 * On main camera entry, clears the TBL to no signal unless it shows red or yellow. Any object
 * leaving destroys this trigger.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class TBLStopEvent : MonoBehaviour {
		
		private TBL tbl;
		
		private void OnTriggerEnter(Collider other) {
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			tbl = GameObject.Find("TBL").GetComponent<TBL>();
			if(tbl.CurrentTypeTBL == TBL.TypeTBL.RED || tbl.CurrentTypeTBL == TBL.TypeTBL.YELLOW) {
				return;
			}
			tbl.NoSignal();
			tbl = null;
		}
		
		private void OnTriggerExit(Collider other) {
			Destroy(gameObject);
		}
	}
}
