/*
 * Models a light that turns green after a wait. Main camera entry starts a countdown, and leaving
 * the trigger judges the pass. Leaving while red forces a TBL stop and a Red warning; leaving
 * after green rings the green sound and resets the TBL. Exit destroys the trigger, which also
 * stops the countdown.
 */
using UnityEngine;
using System.Collections;

namespace TrainDS.BoxEvent {
	public class RedEvent : MonoBehaviour {
		
		public GameObject feuRouge;
		public GameObject feuVert;
		
		/// <summary>
		/// Starts as RED, the enum's first value, so the light counts as red until Green runs.
		/// </summary>
		private TypeFeu typeFeu;
		
		/// <summary>
		/// Seconds of unpaused, unfrozen time before the light turns green.
		/// </summary>
		[Range(0,60)]
		public float timeWaitingForGreen = 5; 
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("Red: in");
			StartCoroutine("RedToGreen");
		}

		private void OnTriggerExit(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("Red: out");
			WRed();
			
			Destroy(gameObject);
		}
		
		private void Red() {
			typeFeu = TypeFeu.RED;
			if(feuRouge != null) {
				feuRouge.SetActive(true);
			}
			
			if(feuVert != null) {
				feuVert.SetActive(false);
			}
			
			Debug.LogWarning("Passage du feu "+(feuVert != null ? feuVert.name : "")+" au rouge");
		}
		
		private void Green() {
			typeFeu = TypeFeu.GREEN;
			
			if(feuRouge != null) {
				feuRouge.SetActive(false);
			}
			
			if(feuVert != null) {
				feuVert.SetActive(true);
			}
			
			Debug.LogWarning("Passage du feu "+(feuRouge != null ? feuRouge.name : "")+" au vert");
		}
		
		private void WRed(){
			
			if(typeFeu == TypeFeu.RED) {
				
				GameObject.Find("TBL").GetComponent<TBL>().StopForced();
				
				WarningMessages wm = GameObject.Find("WarningMessages").GetComponent <WarningMessages>();
				wm.GenericWarning(WarningMessages.TypeWarning.Red);
			} else {
				
				GameObject.Find("GUI/GreenSound").GetComponent<GreenSound>().Ding();
				GameObject.Find ("TBL").GetComponent<TBL>().NoSignal();
			}
		}
		
		
		private IEnumerator RedToGreen() {
			
			float mTime=0;
			
			// Time accumulates only while the train is neither paused nor frozen. For example,
			// with 5 seconds set and a 2-second pause, green comes 7 seconds after entry.
			while(mTime < timeWaitingForGreen) {
				if(!Train.Instance.Pause && !Train.Instance.FreezeAction) {
					mTime += Time.deltaTime;
				}
				yield return null;
			}
			
			Green();
		}
		
		public enum TypeFeu {
			RED,
			GREEN
		}
	}
}
