/*
 * Releasing Escape quits or loads the scene named by typeReturn.
 */
using UnityEngine;

public class Return : MonoBehaviour {
	public enum TypeReturn{
		Scenario,
		track,
		/// <summary>
		/// Other values load scenes by their enum name, so the names must match exactly.
		/// </summary>
		AppQuit = 42
	}
	public TypeReturn typeReturn;
	
	// Update is called once per frame
	private void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(typeReturn == TypeReturn.AppQuit)
				Application.Quit();
			else
				Application.LoadLevel(typeReturn.ToString());
		}
	}
}
