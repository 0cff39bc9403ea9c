using UnityEngine;

/// <summary>
/// Moves a character along an iTween path built from the children of PATH_POINT, with the camera
/// following it.
/// </summary>
public class Move : MonoBehaviour {

	//variables permettant de déplacer le personnage
	public Transform character; 

	public Transform target; 
	public Transform targetPosition;
	
	
	//contient les points du chemin du personnage
	public Transform[] pointPathTab;
	
	//position en cours du personnage sur son chemin
	private float pathPosition;
	
	//variable permettant de calculer l'endroit où projeter le personnage
	private float lookAheadAmount = 0.01f;
	private float rayLength = 5f;
	private RaycastHit hit;
	private Vector3 floorPosition;
	private float gravity = 0.5f;
	private float ySpeed;

	public GameObject speedInfo;
	public bool debugInfo = false;

	private string n = System.Environment.NewLine;

	void Awake(){

			//on choppe les positions de chacun des points situés sous le chemin du personnage
			GameObject pathPoint =  GameObject.Find("PATH_POINT");
			// Path points follow the order of the children in the hierarchy, so reordering the
			// children reshapes the path. If PATH_POINT is missing, Find returns null and Awake
			// throws.
			pointPathTab = new Transform[pathPoint.transform.childCount];
			int i = 0;
			foreach (Transform go in pathPoint.transform) {
					pointPathTab [i] = go;
					i++;
			}


				TrainDS.Train.Instance.Init (160f);
				TrainDS.Train.Instance.Abs = Camera.main.transform.position.z;
				
				speedInfo.GetComponent<GUIText> ().fontSize = (int)((Screen.height / 390f) * 32f);
	}

	private void FindFloorAndRotation (){
		
		//on initialise la position actuelle sur le chemin
		float currentPath = pathPosition % 1.0f;
		
		
		
		//le character regarde devant lui pour être en théorie sur le bon chemin
		Vector3 currentPosition = iTween.PointOnPath(pointPathTab,currentPath);
		// The character faces a point slightly ahead on the path.
		Vector3 aheadPosition = iTween.PointOnPath(pointPathTab,currentPath+lookAheadAmount);
		character.LookAt(aheadPosition);
		
		// Only the yaw is kept, so the character stays upright on slopes.
		character.eulerAngles = new Vector3(0,character.eulerAngles.y,0);
		
		//on check avec un raycast si le personnage est bien sur le chemin, grâce à une raycast position
		if(Physics.Raycast(currentPosition,-Vector3.up,out hit, rayLength)){
			Debug.DrawRay(currentPosition, (-Vector3.up * hit.distance));
			floorPosition = hit.point;
		}
	}
	
	private void MoveCharacter(){
		
		//on incrémente la vitesse de chute du personnage
		ySpeed += gravity * Time.deltaTime;
		// The fall speed builds up each frame. The character is snapped onto the floor and the
		// speed reset once it drops below the floor.
		character.position = new Vector3 (floorPosition.x, character.position.y - ySpeed, floorPosition.z);
		
		//on vérifie si le personnage est bien sur le chemin
		if(character.position.y < floorPosition.y){
			ySpeed = 0;
			character.position = floorPosition;
		}
		
	}

	private void MoveCamera(){

		// MoveUpdate eases the camera toward targetPosition each frame while it keeps looking at
		// target.
		iTween.MoveUpdate (Camera.main.gameObject, 
		                   iTween.Hash("position"  ,targetPosition.position,
		            		   "looktarget", target ));
		
	}
	
	// Update is called once per frame
	void Update () {

		speedInfo.GetComponent<GUIText>().fontSize= (int)((Screen.height / 390f) * 32f);

		if(TrainDS.Train.Instance.Pause)
			return;
		// 5000 units of train movement covers the whole path. For example, 50 units this frame
		// adds 0.01.
		pathPosition += (TrainDS.Train.Instance.MoveDelta (Time.deltaTime) /5000.0f);
		
		FindFloorAndRotation ();
		MoveCharacter ();
		MoveCamera ();


		speedInfo.GetComponent<GUIText>().text = TrainDS.Train.Instance.VitKM.ToString ();
	}

	void OnGUI(){
		if (!debugInfo)
			return;
		GUI.skin.box.normal.textColor = Color.red;
		string txt = string.Format ("Acc: {0}"+n+"Vit:   {1}"+n+"Abs: {2}", TrainDS.Train.Instance.Acc,TrainDS.Train.Instance.Vit,Camera.main.transform.position.z );  
		GUI.Box(new Rect(0,Screen.height/2-25f,Screen.width,50),txt);
		
		
	}
}
