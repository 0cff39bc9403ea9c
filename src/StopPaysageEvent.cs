/*
 * Acts on this trigger's tag when the main camera enters. It detaches the landscape from the
 * camera, parents it to the camera so it follows, or makes a second landscape renderer visible.
 */
using UnityEngine;

public class StopPaysageEvent : MonoBehaviour {
	
	public Transform paysage1;
	public MeshRenderer paysage2;
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject != Camera.main.gameObject) {
			return;
		}
		
		if(gameObject.tag.Equals("PaysageOut") && paysage1 != null) {
			paysage1.parent = null;
		}
		if(gameObject.tag.Equals("PaysageIn") && paysage1 != null) {
			paysage1.parent = Camera.main.transform;
		}
		
		if(gameObject.tag.Equals("PaysageVisible") && paysage2 != null) {
			paysage2.enabled = true;
		}
	}
}
