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
