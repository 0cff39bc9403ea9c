/*
 * Shows a full-screen "Loading..." box and loads scene index 1 on the first frame. isObbOk stops
 * the load from repeating on later frames.
 */
using UnityEngine;

public class AndroidSplitAPK : MonoBehaviour {
	
	private bool isObbOk = false;
	
	private string nextScene = "Scenario";
	private GUIStyle guiStyle = new GUIStyle { fontSize = 40 };
	
	private void Update() {
		if(!isObbOk) {
			isObbOk = true;
			Application.LoadLevel(1);
		}
	}
	
	private void OnGUI() {
		GUI.Box(new Rect(0.1f * Screen.width, 0.1f * Screen.height, 0.8f * Screen.width, 0.8f * Screen.height), "Loading...", guiStyle);
	}
}
