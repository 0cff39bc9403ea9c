/*
 * Checks that the horn sounds while the main camera passes through this trigger. Entry finds the
 * Klaxon object, and each stay frame records whether it is playing. On exit, a KlaxonBeforeTunnel
 * warning is raised if it never played.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class KlaxonEvent : MonoBehaviour {
		
		private Klaxon klaxon ;
		private bool isKlaxon;
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			klaxon = GameObject.Find ("Klaxon").GetComponent<Klaxon>();
		}
		
		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			// Exit runs one last stay check before the reference is cleared.
			OnTriggerStay(other);
			klaxon = null;
			
			print("Klaxon: "+isKlaxon);
			
			if(!isKlaxon) {
				Debug.Log("KlaxonBeforeTunnel");
				WarningMessages wm = GameObject.Find("WarningMessages").GetComponent <WarningMessages>();
				wm.GenericWarning(WarningMessages.TypeWarning.KlaxonBeforeTunnel);
			}
		}
		
		private void OnTriggerStay(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			if(!isKlaxon && klaxon.Playing) {
				isKlaxon = true;
			}
		}
	}
}
