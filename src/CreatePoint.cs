/*
 * When Start runs, which ExecuteInEditMode also allows in the editor, this instantiates 300
 * PathPoint prefabs under PATH_POINT along a straight diagonal at ground height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CreatePoint : MonoBehaviour {

	Vector3 originalPos;

	GameObject point;
	GameObject parent;
		
	// Use this for initialization
	void Start () {
		parent = GameObject.Find("PATH_POINT");
		originalPos = new Vector3(281.2f, 0, 2184.4f);


		for(int i=0; i < 300 ;i++){
			// Each step moves 13 on x and 14 on z before placement, so x runs from 294.2 to
			// 4181.2.
			originalPos.x+=13;
			originalPos.y=0;
			originalPos.z+=14;
			point = Instantiate(Resources.Load<GameObject>("Prefabs/PathPoint")) as GameObject;
			point.name = "PathPoint";
			point.transform.parent = parent.transform;
			point.transform.position = originalPos;
			// The final position also shifts z by 230, so the first point sits at z 2428.4.
			point.transform.position = new Vector3(originalPos.x, 0, originalPos.z+230);
			
		}
	}
}
