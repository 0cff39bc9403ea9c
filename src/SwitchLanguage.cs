/*
 * Each frame, writes the language picked in the inspector into the global scenario setting and
 * swaps the level-choice textures to match. It then lays the two level buttons over the stretched
 * background. ExecuteInEditMode makes this run in the editor too, so the texture swap and layout
 * also apply while editing the scene.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class SwitchLanguage : MonoBehaviour {

	public GameObject choixStartDefaut;

	public GameObject debutant;
	public GameObject expert;

	public Texture textLevelFR;
	public Texture textLevelNL;

	/// <summary>
	/// Indices 0 and 1 are the FR beginner and expert textures, 2 and 3 the NL ones; at least four
	/// entries are needed.
	/// </summary>
	public Texture[] tabTexture;

	public enum languageEnum {
		FR,
		NL,
	}

	public languageEnum language;

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if (language == languageEnum.FR) {
			TrainDS.ScenarioDS.Langue = TrainDS.ScenarioDS.TypeLangue.FR;
			choixStartDefaut.GetComponent<GUITexture> ().texture = textLevelFR;

			debutant.GetComponent<GUITexture> ().texture = tabTexture [0];
			expert.GetComponent<GUITexture> ().texture = tabTexture [1];

		} else if (language == languageEnum.NL) {
			TrainDS.ScenarioDS.Langue = TrainDS.ScenarioDS.TypeLangue.NL;
			choixStartDefaut.GetComponent<GUITexture> ().texture = textLevelNL;

			debutant.GetComponent<GUITexture> ().texture = tabTexture [2];
			expert.GetComponent<GUITexture> ().texture = tabTexture [3];

		}
		PlaceAllShitProperly ();
	}

	/// <summary>
	/// Places all shit properly.
	/// </summary>
	private void PlaceAllShitProperly() {
		// Stretched first so the rect read next reflects the final on-screen size.
		AspectRatioHelper.StrechToScreenMaintainingAspectRatio (choixStartDefaut.GetComponent<GUITexture> ());
		Rect fadeScreenRect = choixStartDefaut.GetComponent<GUITexture> ().GetScreenRect ();

		// Buttons are 20% of the background width and 13% of its height, as screen fractions,
		// centred 13% up from the bottom; the beginner button sits at 50% across and the expert
		// one at 80%.
		debutant.transform.localScale = new Vector3(0.2f * fadeScreenRect.width / Screen.width, 0.13f * fadeScreenRect.height / Screen.height, 1);
		debutant.transform.position = new Vector3 ((fadeScreenRect.xMin + fadeScreenRect.width * 0.5f) / Screen.width, (fadeScreenRect.yMin + fadeScreenRect.height * 0.13f) / Screen.height, 1);

		expert.transform.localScale = new Vector3(0.2f * fadeScreenRect.width / Screen.width, 0.13f * fadeScreenRect.height / Screen.height, 1);
		expert.transform.position = new Vector3 ((fadeScreenRect.xMin + fadeScreenRect.width * 0.8f) / Screen.width, (fadeScreenRect.yMin + fadeScreenRect.height * 0.13f) / Screen.height, 1);
	}
}
