/*
 * Ends the level when the main camera enters: it stores the trip time on the train and loads
 * nextScene, or scene index 0 when nextScene is empty. Triggers set for a different ScenarioDS
 * time remove themselves at start.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class EndLevelEvent : MonoBehaviour {
		
		public ScenarioDS.TypeTemps loadIf;
		public string nextScene = "Questions";
		
		private void Start() {
			if(loadIf != ScenarioDS.Temps) {
				Destroy(gameObject);
			}
		}
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("EndScene: in");
			
			// The cast to int drops the fractional part of the travel time.
			Train.Instance.LastTravelTime = (int)GameObject.Find("GUI/Hour").GetComponent<Hour>().TravelTime;
			
			if(!string.IsNullOrEmpty(nextScene)) {
				Application.LoadLevel(nextScene);
			} else {
				Application.LoadLevel(0);
			}
		}
	}
}
