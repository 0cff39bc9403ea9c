/*
 * Collects the child transforms in hierarchy order as path points. It draws them as a blue iTween
 * path gizmo, in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlueLine : MonoBehaviour {
	
	public Transform[] pointPathTab;
	
	private void Awake () {
		GameObject go = this.gameObject;
		pointPathTab = new Transform[go.transform.childCount];
		int i = 0;
		foreach (Transform child in go.transform) {
			pointPathTab[i] = child;
			i++;
		}
	}
	
	private void OnDrawGizmos(){
		iTween.DrawPath(pointPathTab, Color.blue);
	}
}
