using UnityEngine;

public class RedArrow : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// PingPong over 0.5 takes one second per cycle, so y swings between 0.23 and about 0.263.
		transform.position = new Vector3(transform.position.x ,Mathf.PingPong(Time.time,0.5f)/15f +0.23f,transform.position.z);
	}
}
