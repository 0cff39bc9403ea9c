/*
 * Plays the horn clip when its GUITexture is tapped or Enter or Return is pressed. While the clip
 * plays, the hover texture is shown and the play flag, exposed as Playing, blocks another start.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (AudioSource))]
public class Klaxon : MonoBehaviour {
	
	public AudioClip klaxon;
	
	private Texture  tKlaxon;
	public Texture tKlaxonHover;

	private Rect klaxonBtn;
	private AudioSource aS;
	private bool play=false;
	
	void Start(){

		// The texture present at Start is kept as the idle look that Play restores.
		tKlaxon = GetComponent<GUITexture>().texture;
		klaxonBtn = GetComponent<GUITexture>().GetScreenRect();
		aS = GetComponent<AudioSource> ();
	}
	
	void Update(){

		if (TrainDS.Train.Instance.Pause)
			return;
		klaxonBtn = GetComponent<GUITexture>().GetScreenRect();

		if(!play && Input.touchCount==1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(klaxonBtn.Contains(Input.GetTouch(0).position)){
					StartCoroutine("Play");
				}
			}
		}
		if (!play) {
			if (Input.GetKeyDown (KeyCode.KeypadEnter)  || Input.GetKeyDown (KeyCode.Return)) {
				StartCoroutine ("Play");
			}
		}
	}
	
	public bool Playing{
		get{return play;}
	}
	
	IEnumerator Play(){
		play = true;
		GetComponent<GUITexture>().texture = tKlaxonHover;
		aS.clip = klaxon;
		aS.Play();
		// Waits one frame at a time until the AudioSource stops, then restores the texture and
		// clears the flag.
		while(aS.isPlaying){ yield return null;}
		GetComponent<GUITexture>().texture = tKlaxon;
		play = false;
	}
}
