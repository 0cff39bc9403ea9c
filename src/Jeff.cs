/*
 * Moves the main camera forward along z each frame by the Train singleton's MoveDelta and shows
 * the speed in km/h. Awake initialises Train with 160 and sets its Abs from the camera's z. An
 * optional red debug box shows Acc, Vit and the camera's z.
 */
using UnityEngine;
using TrainDS;

public class Jeff : MonoBehaviour {

	public GameObject speedInfo;
	public bool debugInfo = false;

	private string n = System.Environment.NewLine;

	void Awake(){
		Train.Instance.Init (160f);
		Train.Instance.Abs = Camera.main.transform.position.z;

		speedInfo.GetComponent<GUIText>().fontSize= (int)((Screen.height / 390f) * 32f);
	}

	// Update is called once per frame
	void Update () {

		speedInfo.GetComponent<GUIText>().fontSize= (int)((Screen.height / 390f) * 32f);

		if(TrainDS.Train.Instance.Pause)
			return;
		// Pausing freezes the camera but keeps the font scaling up to date.
		Camera.main.transform.position += (Vector3.forward * Train.Instance.MoveDelta (Time.deltaTime));
		speedInfo.GetComponent<GUIText>().text = Train.Instance.VitKM.ToString ();
	}

	void OnGUI(){
		if (!debugInfo)
			return;
		GUI.skin.box.normal.textColor = Color.red;
		string txt = string.Format ("Acc: {0}"+n+"Vit:   {1}"+n+"Abs: {2}", Train.Instance.Acc,Train.Instance.Vit,Camera.main.transform.position.z);  
		GUI.Box(new Rect(0,Screen.height/2-25f,Screen.width,50),txt);


	}
}
