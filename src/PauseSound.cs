/*
 * Pauses each playing source when the train pauses and resumes it at the saved time on unpause.
 * Flipping isPause makes each transition run only once. On the next frame, stopped sources are
 * rewound to zero, and playing ones are rewound once their clip ends.
 */
using TrainDS;
using UnityEngine;
using System.Collections;

public class PauseSound : MonoBehaviour {

	public AudioSource[] asTab;
	
	float[] time;
	bool[] isPlaying;
	private bool isReset;
	
	private bool isRunning;
	private bool isPause=true;
	
	void Awake() {
		// These arrays take their size from asTab here, so asTab must be filled before Awake and
		// must not be resized afterwards.
		time = new float[asTab.Length];
		isPlaying = new bool[asTab.Length];
	}
	
	void Update() {
		if(Train.Instance.Pause && isPause == true){
			isPause = false;
			Pause();
		}else if(Train.Instance.Pause == false && isPause == false){
			isPause = true;
			Resume();
		}
		if(isReset){
			isReset = false;
			ResetTime();
		}
	}

	void Pause() {
		for(int i=0;i<asTab.Length;i++) {
			isPlaying[i] = asTab[i].isPlaying;
			if(isPlaying[i]){
				time[i] = asTab[i].time;
				asTab[i].Pause();
			}
		}
	}

	void Resume() {
		for(int i=0;i<asTab.Length;i++) {
			if(isPlaying[i]){
				asTab[i].Play();
				asTab[i].time = time[i];
			}
		}
		isReset = true;
	}
	
	void ResetTime() {
		for(int i=0;i<asTab.Length;i++) {
			if(asTab[i].isPlaying==false){
				asTab[i].time = 0.0f;
			}else{
				StartCoroutine("WaitEndSound",asTab[i]);
			}
		}
	}
	
	IEnumerator WaitEndSound (AudioSource audioSource) {
		isRunning = true;
		yield return new WaitForSeconds(audioSource.clip.length - audioSource.time);
		audioSource.time = 0.0f;
	}
}
