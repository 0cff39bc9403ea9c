/*
 * Swaps advertisement and station-name textures on scene objects to match the scenario language at
 * start. French and Dutch each have their own texture set. Any other language leaves the materials
 * unchanged.
 */
using UnityEngine;
using TrainDS;

public class AdverLanguage : MonoBehaviour {
	
	public GameObject[] adverGameObject;
	public GameObject[] stationNameGameObject;
	public Texture[] adverTexFr;
	public Texture[] adverTexNl;
	public Texture stationNameTexFr;
	public Texture stationNameTexNl;

	private void Start () {
		if(ScenarioDS.Langue == ScenarioDS.TypeLangue.FR) {
			// The loop is bounded by the texture array, so adverGameObject needs at least as many
			// entries. Extra objects keep their current texture.
			for (int i = 0; i<adverTexFr.Length;i++){
				adverGameObject[i].GetComponent<Renderer>().material.mainTexture = adverTexFr[i];
			}
			for(int i = 0; i<stationNameGameObject.Length;i++) {
				stationNameGameObject[i].GetComponent<Renderer>().material.mainTexture = stationNameTexFr;
			}
		} else if (ScenarioDS.Langue == ScenarioDS.TypeLangue.NL) {
			for (int i = 0; i<adverTexNl.Length;i++){
				adverGameObject[i].GetComponent<Renderer>().material.mainTexture = adverTexNl[i];
			}
			for(int i = 0; i<stationNameGameObject.Length;i++) {
				stationNameGameObject[i].GetComponent<Renderer>().material.mainTexture = stationNameTexNl;
			}
		}
	}
}
