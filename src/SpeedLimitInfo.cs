/*
 * Shows the current speed-limit sign. Start takes the GUITexture's texture as the 40 sign and
 * selects 40. typeChangeTo tells WarningMessageAlert which limit applies.
 */
using UnityEngine;

public class SpeedLimitInfo : MonoBehaviour {

	public Texture speedLimit40 = null;
	public Texture speedLimit160 = null;

	public enum TypeChangeTo{Speed40,Speed160};
	public TypeChangeTo typeChangeTo;

	void Start() {

		// This replaces any texture assigned to speedLimit40 in the inspector.
		speedLimit40 = GetComponent<GUITexture> ().texture;
		typeChangeTo = TypeChangeTo.Speed40;
	}

	public void ChangeTo40() {

		GetComponent<GUITexture> ().texture = speedLimit40;
		typeChangeTo = TypeChangeTo.Speed40;
	}

	public void ChangeTo160() {

		GetComponent<GUITexture> ().texture = speedLimit160;
		typeChangeTo = TypeChangeTo.Speed160;
	}
}
