/*
 * Plays the scenes after a run, the quiz, score sheet, interest page and sign-up form, by typed
 * commands through the Game helper. It then checks what the GUI drew, the textures and texts of
 * named objects, the log and the static score holders. QuestionDS, ScoreDS and ScenarioDS.Langue
 * are static, so the tests set the language and the scores they read before loading a scene. The
 * quiz tests read the question files to find the right box, so they work whatever order the
 * choices are drawn in.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TrainDS;
using UnityEngine;
using Xunit;

public class AfterTests
{
	/// <summary>Taps the check box on the row of that answer in the quiz, or of any other answer.</summary>
	static void Pick(Game game, bool right, string language)
	{
		// The first drawn label must be the question text, since it is matched to a question's
		// text attribute; the answer is the one choice that has a correct attribute.
		var file = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Questions" + language + ".xml"));
		var labels = UnityEngine.GUI.drawn.Where(d => d.kind == "Label").ToList();
		var question = file.Elements("question").Single(q => q.Attribute("text").Value == labels[0].content);
		string answer = question.Elements("choix").Single(c => c.Attribute("correct") != null).Value;
		// Rows are the labels after the question; for a wrong pick the first label that differs
		// from the answer is taken.
		GUIDrawn row = labels.Skip(1).First(l => (l.content == answer) == right);
		// A row's check box is the button whose top lies nearest the label's top, tapped at its
		// centre in screen pixels.
		GUIDrawn box = UnityEngine.GUI.drawn.Where(d => d.kind == "Button").OrderBy(d => Math.Abs(d.rect.y - row.rect.y)).First();
		game.Do("tap " + box.rect.center.x + " " + box.rect.center.y);
	}

	static void Validate(Game game)
	{
		Vector2 c = Game.Drawn("Button", "valid").rect.center;
		game.Do("tap " + c.x + " " + c.y);
	}

	[Theory]
	[InlineData("FR")]
	[InlineData("NL")]
	public void QuizAsksThreeQuestionsChargesWrongAnswersThenShowsTheScore(string language)
	{
		QuestionDS.ResetScore();
		ScenarioDS.Langue = language == "FR" ? ScenarioDS.TypeLangue.FR : ScenarioDS.TypeLangue.NL;
		var game = new Game(language).Do("load Questions");
		Assert.Equal(3, UnityEngine.GUI.drawn.Count(d => d.kind == "Button" && d.content == "notCheck"));
		string first = UnityEngine.GUI.drawn.First(d => d.kind == "Label").content;
		Pick(game, true, language);
		Assert.NotNull(Game.Drawn("Button", "check"));
		Validate(game);
		Assert.NotNull(Game.Drawn("Button", "rightAnswer"));
		Assert.Contains(UnityEngine.GUI.drawn, d => d.content.StartsWith("<color=green>"));
		game.Do("wait 2");
		Assert.NotEqual(first, UnityEngine.GUI.drawn.First(d => d.kind == "Label").content);
		Pick(game, false, language);
		Validate(game);
		// Worked: 10 after the right answer, minus 3 for this wrong one, gives 7.
		Assert.Equal(7, QuestionDS.Score);
		game.Do("wait 2");
		Pick(game, false, language);
		Validate(game);
		// The third answer plus 2.1 s moves on to the Score scene, and the second wrong answer
		// takes 7 down to 4.
		game.Do("wait 2.1");
		Assert.Equal("Score", Engine.SceneName);
		Assert.Equal(4, QuestionDS.Score);
	}

	[Fact]
	public void QuizScoreStopsAtZeroAndValidatingNothingDoesNothing()
	{
		var game = new Game().Do("load Questions");
		// Validating with no box ticked draws no check and keeps the three unticked boxes even
		// past the 2-second delay.
		Validate(game);
		game.Do("wait 2.1");
		Assert.Null(Game.Drawn("Button", "check"));
		Assert.Equal(3, UnityEngine.GUI.drawn.Count(d => d.kind == "Button" && d.content == "notCheck"));
		// Taking off more than the score leaves 0, not a negative value.
		QuestionDS.Decrease(15);
		Assert.Equal(0, QuestionDS.Score);
		QuestionDS.ResetScore();
		Assert.Equal(10, QuestionDS.Score);
	}

	/// <summary>
	/// Builds a score sheet from its inputs; quiz points are made by resetting to 10 and taking off
	/// 10 minus quiz, so quiz 1 means Decrease(9).
	/// </summary>
	static Game Score(int rules, int seconds, float kWh, int quiz, string language = "FR")
	{
		ScenarioDS.Langue = language == "FR" ? ScenarioDS.TypeLangue.FR : ScenarioDS.TypeLangue.NL;
		var game = new Game(language);
		Game.Train.LastTravelTime = seconds;
		Game.Train.TotalPower = kWh;
		ScoreDS.score = rules;
		QuestionDS.ResetScore();
		QuestionDS.Decrease(10 - quiz);
		return game.Do("load Score");
	}

	static string Text(string path) { return Game.Get<GUIText>("Score/" + path).text; }

	[Fact]
	public void ScoreSheetOfAPassShowsCongratsAndSmileyAndOkGoesOn()
	{
		// Worked: 50 rules + 20 time + 20 energy + 10 quiz = 100%, a pass.
		var game = Score(50, 100, 30, 10);
		Assert.Equal("scoreFR", Game.TextureOf("Score/background"));
		Assert.Equal("50/50", Text("Rules"));
		Assert.Equal("smiley4", Game.TextureOf("Score/Rules/Smiley"));
		Assert.Equal("20/20", Text("Time"));
		Assert.Equal("1m : 40s", Text("Time/Duration"));
		Assert.Equal("20/20", Text("Consommation"));
		Assert.Equal("30kWh", Text("Consommation/Energy"));
		Assert.Equal("10/10", Text("Questions"));
		Assert.Equal("100%", Text("Total"));
		Assert.Equal("congratsFR", Game.TextureOf("Score/Congrats"));
		Assert.NotNull(GameObject.Find("Score/Smiley"));
		Assert.Null(GameObject.Find("Score/Retry"));
		// Lowering the quiz score just before OK shows that OK resets it to 10.
		QuestionDS.Decrease(5);
		game.Do("tap Score/OK");
		Assert.Equal(10, QuestionDS.Score);
		Assert.Equal("Interest", Engine.SceneName);
	}

	[Fact]
	public void ScoreSheetOfAFailShowsRetryWithThePenalties()
	{
		// Worked: 20 + 10 + 10 + 1 = 41%, a fail, so Retry shows while Congrats and the big smiley
		// do not.
		Score(20, 320, 61.9f, 1, "NL");
		Assert.Equal("smiley2", Game.TextureOf("Score/Rules/Smiley"));
		Assert.Equal("10/20", Text("Time"));
		Assert.Equal("5m : 20s", Text("Time/Duration"));
		Assert.Equal("10/20", Text("Consommation"));
		Assert.Equal("41%", Text("Total"));
		Assert.Equal("retryNL", Game.TextureOf("Score/Retry"));
		Assert.Null(GameObject.Find("Score/Congrats"));
		Assert.Null(GameObject.Find("Score/Smiley"));
	}

	[Theory]
	[InlineData(45, 4, 19, 200, 0, "smiley3")]
	[InlineData(46, 700, 0, 41.9f, 20, "smiley4")]
	public void ScorePenaltiesHaveTheirFloorsAndSmileyBands(int rules, int seconds, int time, float kWh, int energy, string smiley)
	{
		// With quiz 0 the total is rules + time + energy. The 700 s and 200 kWh rows sit on the
		// zero floors, and rules 45 against 46 straddles the line between smiley3 and smiley4.
		Score(rules, seconds, kWh, 0);
		Assert.Equal(time + "/20", Text("Time"));
		Assert.Equal(energy + "/20", Text("Consommation"));
		Assert.Equal(smiley, Game.TextureOf("Score/Rules/Smiley"));
		Assert.Equal(rules + time + energy + "%", Text("Total"));
	}

	[Theory]
	[InlineData("FR", "interestFR", "http://www.jobs-fr.example/")]
	[InlineData("NL", "interestNL", "http://www.jobs-nl.example/")]
	public void InterestOpensTheJobsAddressAndReplays(string language, string picture, string url)
	{
		ScenarioDS.Langue = language == "FR" ? ScenarioDS.TypeLangue.FR : ScenarioDS.TypeLangue.NL;
		var game = new Game(language).Do("load Interest");
		Assert.Equal(picture, Game.TextureOf("Interest/Picture"));
		game.Do("tap Interest/Jobs");
		Assert.Contains("[url] " + url + "\n", game.Log);
		game.Do("tap Interest/Replay");
		Assert.Equal("Scenario", Engine.SceneName);
	}

	static Game Form(string language, params string[] fields)
	{
		ScenarioDS.Langue = language == "FR" ? ScenarioDS.TypeLangue.FR : ScenarioDS.TypeLangue.NL;
		var game = new Game(language).Do("load Inscription");
		// Tap points of the four fields in screen pixels, two rows of two; fields beyond those
		// given stay empty.
		string[] at = { "320 520", "960 520", "320 360", "960 360" };
		for (int i = 0; i < fields.Length; i++)
			game.Do("tap " + at[i], "type " + fields[i]);
		return game.Do("tap 640 120");
	}

	[Fact]
	public void FormSendsTheFieldsByMailInTheLanguage()
	{
		var game = Form("FR", "Jean Marie", "Dupont", "jean@example.org", "0123456789 0123456789 0123456789");
		Assert.NotNull(Game.Drawn("Label", "Formulaire d'inscription"));
		Assert.NotNull(Game.Drawn("Label", "Téléphone"));
		// The body is percent-encoded (space %20, colon %3A, newline %0A), and the 32-character
		// phone comes out cut to its first 30 characters.
		Assert.Contains("[url] mailto:fr-fake@fake?subject=Demande%20d%27informations&body=FirstName%3A%20Jean%20Marie%0ALastName%3A%20Dupont%0AMail%3A%20jean%40example.org%0APhone%3A%200123456789%200123456789%2001234567\n", game.Log);
		game = Form("NL", "Jan", "Peeters", "jan@example.be", "012");
		Assert.NotNull(Game.Drawn("Label", "Inschrijfformulier"));
		Assert.Contains("[url] mailto:nl.fake@fake?subject=Informaties%20aanvragen&body=FirstName%3A%20Jan", game.Log);
	}

	[Fact]
	public void FormWithAnEmptyFieldOpensNothingAndHomeReturns()
	{
		// With only three fields filled, submitting opens nothing, so no [url] line is logged.
		var game = Form("FR", "Jean", "Dupont", "jean@example.org");
		Assert.DoesNotContain("[url]", game.Log);
		game.Do("tap Inscription/Home");
		Assert.Equal("Scenario", Engine.SceneName);
	}

	[Fact]
	public void EscapeLoadsTheSceneItNames()
	{
		new Game().Do("load Inscription", "key Escape");
		Assert.Equal("Scenario", Engine.SceneName);
	}
}
