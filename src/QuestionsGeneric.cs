using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Quick Question object
/// </summary>
public class Question
{
	public string Text
	{
		get;
		set;
	}

	public string[] Choice
	{
		get;
		set;
	}

	public int Correct
	{
		get;
		set;
	}

	public override string ToString()
	{
		string val = String.Empty;
		for (int i = 0; i < Choice.Length; i++)
			val += i == Choice.Length - 1 ? Choice[i] : Choice[i] + ", ";

		return String.Format("[Question: Text={0}, Choice=[{1}], Correct={2}]", Text, val, Correct);
	}
}

/// <summary>
/// Quiz that asks up to MAX_QUESTION random questions from an XML file, with the choices in random
/// order.
/// </summary>
public class QuestionsGeneric : MonoBehaviour
{
	private const int MAX_QUESTION = 3;

	public GUIStyle 	styleBtn;
	public GUIStyle 	styleQ;
	public GUIStyle 	styleABtn;

	public Texture 	txtValid;
	public Texture 	txtCheck;
	public Texture 	txtNotCheck;
	public Texture 	txtRightAnswer;
	public Texture	BackGround;

	/// <summary>
	/// Both counters start at MAX_QUESTION, which is 3.
	/// </summary>
	public int remainQuestion = MAX_QUESTION;
	public int 	pointToDecrease = MAX_QUESTION;

	Texture 	txtSelected;
	
	List<Question> listQuestions;

	/// <summary>
	/// Display order of the choices. It has MAX_QUESTION entries, so every question needs at least
	/// that many choices.
	/// </summary>
	int[] 	choiceOrder;

	int currentQuestion;
	int currentCorrect = -1;
	int selectItem = -1;

	bool checkAnim;

	Rect rectQ;
	Rect rectA;
	Rect rectTmp;
	Rect rectValid;
	Rect screen;

	#region UnityMethods
	/// <summary>
	/// Init questions list, only texts and correct indexes.
	/// The active/nonActive display is done with a shuffled sequence of indexes
	/// </summary>
	void Start()
	{
		listQuestions = new List<Question>();

		// Any language other than FR loads the NL file.
		var loadLanguage = (TrainDS.ScenarioDS.Langue == TrainDS.ScenarioDS.TypeLangue.FR) ? "QuestionsFR" : "QuestionsNL";
		TextAsset doc = Resources.Load(loadLanguage, typeof(TextAsset)) as TextAsset;
		XElement xmlElement = XElement.Parse(doc.text);

		foreach (XElement questionElement in xmlElement.Elements("question"))
		{
			string[] choice = new string[questionElement.Elements("choix").Count()];
			int correct = -1;

			int count = 0;
			foreach (XElement c in questionElement.Elements("choix"))
			{
				choice[count] = c.Value;
				// The last choice with a correct attribute wins. With none, Correct stays -1, and
				// no selection can match it.
				correct = c.Attribute("correct") != null ? count : correct;
				count++;
			}

			listQuestions.Add(new Question(){
				Text=questionElement.Attribute("text").Value,
				Choice=choice,
				Correct=correct
			});
		}

		// Fills the order with 0..2 before the first shuffle.
		choiceOrder = new int[MAX_QUESTION];
		for (int i = 0; i < choiceOrder.Length; i++)
			choiceOrder[i] = i;

		choiceOrder = this.Shuffle(choiceOrder);

		NextQuestion();

		rectQ = new Rect(50.0f, 70.0f, Screen.width - 40.0f, 75.0f);
		rectA = new Rect(Screen.width * 0.23f, Screen.height * 0.33f, Screen.width * 0.125f - 60.0f, Screen.height * 0.075f);
		rectValid = new Rect(Screen.width * 0.75f, Screen.height * 0.8f, Screen.width * 0.135f, Screen.height * 0.1f);

		// les boutons des reponses prendront le lus petit des 2 fontsize
		styleQ.fontSize = Screen.width / 28;
		// Buttons take the smaller of a height-based size and the question font size.
		styleBtn.fontSize = (int)Mathf.Min(Screen.height / 390.0f * 20.0f, styleQ.fontSize);

		styleQ.fixedWidth = Screen.width * 0.8f;
		styleQ.contentOffset = new Vector2(Screen.width * 0.05f, 0);

		txtSelected = txtCheck;
	}

	/// <summary>
	/// Update the sizes of several GUI elements, 
	/// so they're responsive to the window size, 
	/// and not locked by the screen resolution.
	/// </summary>
	void Update()
	{
		rectQ = new Rect(50.0f, 70.0f, Screen.width - 40.0f, 75.0f);
		rectA = new Rect(Screen.width * 0.23f, Screen.height * 0.33f, Screen.width * 0.125f - 60.0f, Screen.height * 0.075f);
		rectValid = new Rect(Screen.width * 0.75f, Screen.height * 0.8f, Screen.width * 0.135f, Screen.height * 0.1f);
		
		styleQ.fixedWidth = Screen.width * 0.8f;
	}

	/// <summary>
	/// Monobehavior method, handle all GUI Controls.
	/// There's 3 possible choices, only 1 valid.
	/// Choices are handled by Question class.
	/// </summary>
	void OnGUI()
	{
		// Draws nothing after the last question, during the delay before the Score scene loads.
		if (listQuestions.Count == 0 || remainQuestion == 0)
			return;

		#region Background
		if(BackGround!=null)
		{
			screen.Set(0,0,Screen.width, Screen.height);
			GUI.DrawTexture(screen, BackGround);
		}
		#endregion

		#region QuestionHandling
		// Display the currentQuestion
		var txtQ = listQuestions[currentQuestion].Text;
		GUI.Label(rectQ, new GUIContent(txtQ), styleQ);

		// Get the propositions
		var choices = (string[])listQuestions[currentQuestion].Choice.Clone();

		// the user has answered, display a red answer or a green correct answer
		if (checkAnim)
			for (int i = 0; i < choices.Length; i++)
				choices[i] = (i == currentCorrect) ? "<color=green>" + choices[i] + "</color>" : "<color=red>" + choices[i] + "</color>";

		// Iterate through the possible choices
		for (int i = 0; i < choiceOrder.Length; i++)
		{
			// Rows are spaced 15% of the screen height apart, starting at 29%.
			rectTmp = new Rect(Screen.width * 0.1f, Screen.height * 0.29f + i * Screen.height * 0.15f, Screen.height * 0.1f, Screen.height * 0.1f);
			rectA = new Rect(rectTmp.xMax + Screen.width * 0.05f, rectTmp.yMin + 0.2f * styleBtn.fontSize, Screen.width * 0.65f, rectTmp.height);

			GUI.Label(rectA, new GUIContent(choices[choiceOrder[i]]), styleBtn);

			// Clicks during the answer display are ignored.
			if (GUI.Button(rectTmp, (choiceOrder[i] == selectItem) ? txtSelected : txtNotCheck, styleABtn) && !checkAnim)
				selectItem = choiceOrder[i];
		}

		// User has validate his/her choice
		if (GUI.Button(rectValid, txtValid, new GUIStyle()) && selectItem != -1 && !checkAnim)
			StartCoroutine("CheckAnim");

		#endregion
	}
	#endregion

	#region PrivateMethods
	/// <summary>
	/// return a shuffled array of int.
	/// used to randomly choose possibilities location.
	/// </summary>
	/// <param name="arr">Array.</param>
	int[] Shuffle(int[] arr)
	{
		// Swaps each slot with a random slot at or after it, so every order is equally likely.
		for (int index = 0; index < arr.Length; index++)
		{
			int tmp = arr[index];
			// random between two bounds
			int randomIndex = UnityEngine.Random.Range(index, arr.Length);
			arr[index] = arr[randomIndex];
			arr[randomIndex] = tmp;
		}

		return arr;
	}

	/// <summary>
	/// chose a new question and shuffle possibilities indexes.
	/// </summary>
	void NextQuestion()
	{
		// The question is picked at random from those not yet asked, and they are removed after
		// each answer, so none repeats.
		currentQuestion = UnityEngine.Random.Range(0, listQuestions.Count);
		currentCorrect = listQuestions[currentQuestion].Correct;
		choiceOrder = Shuffle(choiceOrder);

		txtSelected = txtCheck;
	}

	/// <summary>
	/// IEnumerator, check the answer to currentQuestion
	/// </summary>
	IEnumerator CheckAnim()
	{
		checkAnim = true;

		// User has not clicked on the good answer
		if (selectItem != currentCorrect)
		{
			// Each wrong answer deducts pointToDecrease points.
			TrainDS.QuestionDS.Decrease(pointToDecrease);
		}
		// User has been right
		else
			txtSelected = txtRightAnswer;

		yield return new WaitForSeconds(2.0f);
		// Removal happens after the delay, because OnGUI still reads this question while the
		// answer is shown.
		listQuestions.RemoveAt(currentQuestion); // take away the current question from the available ones
		remainQuestion--;

		// Ends the quiz when the file runs out of questions or the quota is used up.
		if (listQuestions.Count == 0 || remainQuestion == 0)
			Application.LoadLevel("Score");
		else
			NextQuestion();

		// Cleared before checkAnim, so the next question starts with nothing selected.
		selectItem = -1;

		checkAnim = false;
	}
	#endregion
}
