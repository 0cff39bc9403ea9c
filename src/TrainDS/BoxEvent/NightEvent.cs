/*
 * Switches the scene to night when the main camera enters. It dims the Area Light, activates the
 * camera's first child, swaps the skybox and shows the landscape renderer.
 */
using UnityEngine;

namespace TrainDS.BoxEvent {
	public class NightEvent : MonoBehaviour {
		
		public Material night;
		public MeshRenderer paysage;
		
		private void OnTriggerEnter(Collider other) {
			
			if(other.gameObject != Camera.main.gameObject) {
				return;
			}
			
			Debug.Log("NightEvent: in");
			GameObject.Find("Area Light").GetComponent<Light>().intensity = 0.2f;
			Camera.main.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Camera.main.GetComponent<Skybox>().material = night;
			paysage.enabled = true;
		}
	}
}
