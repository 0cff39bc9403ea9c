// Test helper: plays the example's host with typed commands and keeps what it printed.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
	readonly StringWriter log = new StringWriter();
	readonly Host host;

	public Game(string language = "FR")
	{
		Screen.width = 1280;
		Screen.height = 800;
		System.Console.SetOut(log);
		host = new Host(language);
		host.Start();
	}

	/// <summary>A game started and past the loader, on the level menu.</summary>
	public static Game Menu(string language = "FR") { return new Game(language).Do("wait 0.1"); }

	/// <summary>A run on the track in that language and level (expert: no info sheets), the departure procedure over.</summary>
	public static Game Track(string language = "FR", TrainDS.ScenarioDS.TypeLevel level = TrainDS.ScenarioDS.TypeLevel.EXPERT)
	{
		TrainDS.ScenarioDS.Langue = language == "FR" ? TrainDS.ScenarioDS.TypeLangue.FR : TrainDS.ScenarioDS.TypeLangue.NL;
		TrainDS.ScenarioDS.Level = level;
		return new Game(language).Do("load track", "tap AnimSceneDebut/OK", "tap AnimSceneDebut/OK", "wait 7.2");
	}

	/// <summary>Puts the train (the main camera) at z on the line, instead of driving there.</summary>
	public Game At(float z)
	{
		Camera.main.transform.position = new Vector3(0, 2, z);
		return Do("wait 0.1");
	}

	/// <summary>Slides the lever from the brake zone's middle to that height in pixels; the notch stays.</summary>
	public Game Lever(int y)
	{
		return Do("touch 1150 400", "move 1150 " + y, "release");
	}

	public static TrainDS.Train Train { get { return TrainDS.Train.Instance; } }

	/// <summary>Runs typed commands, as on the example's standard input.</summary>
	public Game Do(params string[] commands)
	{
		foreach (string c in commands)
			host.Execute(c);
		return this;
	}

	public string Log { get { return log.ToString(); } }

	/// <summary>How many times the text stands in the log.</summary>
	public int Count(string text) { return Log.Split(text).Length - 1; }

	public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	public static string TextureOf(string path) { return Get<GUITexture>(path).texture?.name; }

	public static GUIDrawn Drawn(string kind, string content)
	{
		return GUI.drawn.FirstOrDefault(d => d.kind == kind && d.content == content);
	}
}
