// The host's part: the scenes after the run (quiz, score sheet, interest, registration form).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the quiz scene: a camera and one object holding QuestionsGeneric, whose three
	/// GUIStyle fields start as new default styles and whose textures are made by name.
	/// </summary>
	public static void Questions()
	{
		MainCamera();
		var quiz = Obj("Questions").AddComponent<QuestionsGeneric>();
		quiz.styleBtn = new GUIStyle();
		quiz.styleQ = new GUIStyle();
		quiz.styleABtn = new GUIStyle();
		quiz.txtValid = Tex("valid");
		quiz.txtCheck = Tex("check");
		quiz.txtNotCheck = Tex("notCheck");
		quiz.txtRightAnswer = Tex("rightAnswer");
		quiz.BackGround = Tex("questionsBackground");
	}

	/// <summary>
	/// Each row of the score sheet is a GUIText at local 0, 0 under the sheet; its label child
	/// (Smiley, Duration or Energy) sits 0.08 to its right.
	/// </summary>
	public static void Score()
	{
		MainCamera();
		GameObject sheet = Obj("Score");
		Transform t = sheet.transform;
		// Full-screen backdrop: centred at 0.5, 0.5 with size 1 x 1 in viewport units.
		Gui("background", t, 0.5f, 0.5f, 1, 1);
		var score = sheet.AddComponent<Score>();
		score.backgroundFR = Tex("scoreFR");
		score.backgroundNL = Tex("scoreNL");
		score.goRules = Text("Rules", t, 0, 0).gameObject;
		Gui("Smiley", score.goRules.transform, 0.08f, 0, 0.05f, 0.08f);
		score.goTime = Text("Time", t, 0, 0).gameObject;
		Text("Duration", score.goTime.transform, 0.08f, 0);
		score.goConsommation = Text("Consommation", t, 0, 0).gameObject;
		Text("Energy", score.goConsommation.transform, 0.08f, 0);
		score.goQuestions = Text("Questions", t, 0, 0).gameObject;
		score.goTotal = Text("Total", t, 0, 0).gameObject;
		// Congrats and Retry get no texture here; their French and Dutch versions are held on the
		// Score fields set below.
		score.goCongrats = Gui("Congrats", t, 0, 0, 0.2f, 0.1f).gameObject;
		score.goSmiley = Gui("Smiley", t, 0, 0, 0.06f, 0.1f, Tex("smileyHappy")).gameObject;
		score.goRetry = Gui("Retry", t, 0, 0, 0.2f, 0.1f).gameObject;
		score.goOK = Gui("OK", t, 0, 0, 0.1f, 0.08f, Tex("OK")).gameObject;
		score.congratsFR = Tex("congratsFR");
		score.congratsNL = Tex("congratsNL");
		score.retryFR = Tex("retryFR");
		score.retryNL = Tex("retryNL");
		// Five smileys in order, so index i holds the texture named smiley followed by i.
		score.txtSmiley = Textures("smiley0", "smiley1", "smiley2", "smiley3", "smiley4");
	}

	public static void Interest()
	{
		MainCamera();
		var interest = Obj("Interest").AddComponent<Interest>();
		// interest.transform is the Interest object's own transform, so the picture and both
		// buttons become its children. The picture is centred a little above the middle at 0.55,
		// and the Jobs and Replay buttons sit left and right near the bottom.
		interest.ixneVan = Gui("Picture", interest.transform, 0.5f, 0.55f, 0.8f, 0.8f).gameObject;
		interest.jobs = Gui("Jobs", interest.transform, 0.3f, 0.1f, 0.25f, 0.1f, Tex("jobs")).gameObject;
		interest.replay = Gui("Replay", interest.transform, 0.7f, 0.1f, 0.25f, 0.1f, Tex("replay")).gameObject;
		interest.ixneVanFr = Tex("interestFR");
		interest.ixneVanNl = Tex("interestNL");
	}

	public static void Inscription()
	{
		MainCamera();
		GameObject form = Obj("Inscription");
		var inscription = form.AddComponent<Inscription>();
		inscription.styleBtn = new GUIStyle();
		inscription.styleTitle = new GUIStyle();
		inscription.home = Gui("Home", form.transform, 0.06f, 0.92f, 0.08f, 0.12f, Tex("home")).gameObject;
		// The Return component goes on the form object itself, set to TypeReturn.Scenario.
		form.AddComponent<Return>().typeReturn = Return.TypeReturn.Scenario;
	}
}
