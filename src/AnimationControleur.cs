/*
 * Plays the "Walk" clip on this object's Animation component when playAnimation is called.
 */
using UnityEngine;

public class AnimationControleur : MonoBehaviour {
	public void playAnimation() {
		gameObject.GetComponent<Animation>().Play("Walk");
	}
}
