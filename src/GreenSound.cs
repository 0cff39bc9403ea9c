/*
 * Plays the klaxon clip on the required AudioSource through a coroutine started by Ding, and
 * reports through Playing whether that coroutine's clip is still sounding.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
public class GreenSound : MonoBehaviour {

	public AudioClip klaxon;
	
	private AudioSource aS;
	private bool play;
	
	
	// Use this for initialization
	void Start () {
		aS = this.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(TrainDS.Train.Instance.Pause)return;
		
	}
	
	public void Ding()
	{
		this.StartCoroutine("Play");
	}
	
	public bool Playing
	{
		get
		{
			return play;
		}
	}
	
	IEnumerator Play()
	{
		
		play = true;
		
		aS.clip = klaxon;
		aS.Play();
		
		// Play stays true until the clip finishes, one frame at a time.
		while(aS.isPlaying)
			yield return null;

		play = false;
		
	}
	
}
