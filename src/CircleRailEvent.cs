/*
 * On trigger entry, checks this object's tag against start and end events and whether the main
 * camera entered.
 */
using UnityEngine;

public class CircleRailEvent : MonoBehaviour {
	
	private void OnTriggerEnter(Collider other) {
		if(!gameObject.tag.Equals("StartEvent") || other.gameObject == Camera.main.gameObject) {
			if(gameObject.tag.Equals("EndEvent")) {
			}
		
		}
	}
}
