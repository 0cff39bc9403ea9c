/*
 * When the main camera enters and any of states 2 to 4 is active, it rings the green sound, first
 * clearing a yellow TBL to no signal. With only state 1 active and a yellow TBL, it forces a stop
 * instead.
 */
using UnityEngine;

public class DepartureEvent : MonoBehaviour {
	
	public GreenSound greenSound;
	public GameObject state1;
	public GameObject state2;
	public GameObject state3;
	public GameObject state4;
	public GameObject Tbl;
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject != Camera.main.gameObject) {
			return;
		}
		
		if(state2.activeSelf || state3.activeSelf || state4.activeSelf) {
			
			// Yellow is detected by comparing the shown texture reference with tblYellow.
			if(Tbl.GetComponent<GUITexture>().texture == Tbl.GetComponent<TBL>().tblYellow){
				Tbl.GetComponent<TBL>().NoSignal();
			}
			
			greenSound.Ding();
		} else if(state1.activeSelf && Tbl.GetComponent<GUITexture>().texture == Tbl.GetComponent<TBL>().tblYellow) {
			Tbl.GetComponent<TBL>().StopForced();
		}
		
	}
}
