/*
 * Runs a three-choice quiz for the question index in TrainDS.QuestionDS.QuestionCurrent. Each
 * frame it shows only that question's object, looks up its three buttons, and records a single
 * selection on click. Clicking ok with a selection starts a two-second reveal that marks the
 * correct button and shows right or wrong feedback. The reveal then advances the index and reloads
 * this scene, or loads the score scene. While the reveal runs, checkAnim blocks both selecting and
 * validating.
 */
using UnityEngine;
using System.Collections;

public class Questions : MonoBehaviour {

	public delegate void Action();
	private Action MyAction;
	
	public GameObject[] question;
	private GameObject[] choiceTab = new GameObject[3];
	public GameObject infoResponse;
	public GameObject ok;

	public Texture originBtn;
	public Texture checkBtn;
	public Texture correct;
	public Texture rightAnswer;
	public Texture badAnswer;

	private int[] correctTab;
	private bool[] select;
	
	private bool checkAnim;
	
	// Use this for initialization
	void Start () {
		// Button index 1 is the correct answer for all three questions, and QuestionCurrent
		// indexes this table, so it must stay below 3.
		correctTab = new int[3]{1,1,1};
		select = new bool[3];
		
		MyAction = ActionMemo;
	}
	
	// Update is called once per frame
	void Update () {
		if(MyAction!=null && checkAnim==false){
			MyAction();
		}
		
		HideSwitch();
		
		Check();
	}

	void HideSwitch () {
		// Returns early while the current question is already visible, so the deactivate-all pass
		// runs only when that question is hidden.
		if(question[TrainDS.QuestionDS.QuestionCurrent].activeSelf){
			return;
		}
		foreach(GameObject go in question){
			go.SetActive(false);
		}
		question[TrainDS.QuestionDS.QuestionCurrent].SetActive(true);
	}
	
	void ActionMemo () {
		choiceTab[0] = question[TrainDS.QuestionDS.QuestionCurrent].transform.FindChild("Btn_1").gameObject;
		choiceTab[1] = question[TrainDS.QuestionDS.QuestionCurrent].transform.FindChild("Btn_2").gameObject;
		choiceTab[2] = question[TrainDS.QuestionDS.QuestionCurrent].transform.FindChild("Btn_3").gameObject;
		
		if(Input.GetMouseButtonDown(0)){
			for(int i = 0; i < choiceTab.Length; i++){
				if(choiceTab[i].GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition)){
					choiceTab[i].GetComponent<GUITexture>().texture = checkBtn;
					select[i] = true;
					for(int j = 0; j < choiceTab.Length; j++){
						if(j!=i){
							choiceTab[j].GetComponent<GUITexture>().texture = originBtn;
							select[j]=false;
						}
					}
				}
			}
		}
	}
	
	void Check () {
		if(checkAnim){
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			if(ok.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition)){
				// Any true entry starts the reveal; because a click leaves at most one entry true,
				// the coroutine starts at most once.
				foreach(bool b in select){
					if(b){
						StartCoroutine("CheckAnim");
					}
				}
			}
		}
	}
	
	IEnumerator CheckAnim () {
		checkAnim = true;
		foreach(GameObject g in choiceTab){
			g.GetComponent<GUITexture>().texture = null;
		}
		choiceTab[correctTab[TrainDS.QuestionDS.QuestionCurrent]].GetComponent<GUITexture>().texture = correct;
		if(select[correctTab[TrainDS.QuestionDS.QuestionCurrent]]){
			infoResponse.GetComponent<GUITexture>().texture = rightAnswer;
		}else{
			infoResponse.GetComponent<GUITexture>().texture = badAnswer;
		}
		yield return new WaitForSeconds(2.0f);
		
		
		TrainDS.QuestionDS.QuestionCurrent++;
		
		if(TrainDS.QuestionDS.HasNext()==false){
			Application.LoadLevel("Score");
		}else{
			Application.LoadLevel("Questions");
		}
		checkAnim = false;
	}
}
