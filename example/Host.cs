// The host's part of the engine: the scene list in build order, the prefabs, device input from
// typed commands and the screen print-out.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	public Host(string language)
	{
		// Only "NL", in any case, picks Dutch; any other argument, such as "de", falls back to
		// French.
		var lang = language.ToUpperInvariant() == "NL" ? SwitchLanguage.languageEnum.NL : SwitchLanguage.languageEnum.FR;
		// Cleared first so that building a second Host does not append the scenes again; Loader
		// goes first, and Start loads it by index 0.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(new("Loader", Scenes.Loader));
		// The lambda keeps the chosen language, so each build of the scenario scene gets it.
		Engine.Scenes.Add(new("Scenario", () => Scenes.Scenario(lang)));
		Engine.Scenes.Add(new("track", Scenes.Track));
		Engine.Scenes.Add(new("Questions", Scenes.Questions));
		Engine.Scenes.Add(new("Score", Scenes.Score));
		Engine.Scenes.Add(new("Interest", Scenes.Interest));
		Engine.Scenes.Add(new("Inscription", Scenes.Inscription));
		Engine.Scenes.Add(new("path", Scenes.Path));
		Engine.Prefabs["AnimSceneLoadingStation"] = Scenes.AnimSceneLoadingStation;
		Engine.Prefabs["PathPoint"] = Scenes.PathPoint;
		// Each handler is removed before it is added, so a second Host leaves one subscription,
		// not two; removing one not yet added does nothing.
		Engine.SceneLoaded -= PrintScene;
		Engine.SceneLoaded += PrintScene;
		Application.URLOpened -= PrintUrl;
		Application.URLOpened += PrintUrl;
		Application.Quitting -= PrintQuit;
		Application.Quitting += PrintQuit;
	}

	static void PrintScene(string name) { Console.WriteLine("[scene] " + name); }
	static void PrintUrl(string url) { Console.WriteLine("[url] " + url); }
	static void PrintQuit() { Console.WriteLine("[quit]"); }

	/// <summary>Starts at scene 0, like the device.</summary>
	public void Start()
	{
		Application.LoadLevel(0);
		// LoadLevel only records the index; this frame is what puts scene 0 in place before the
		// first command.
		Engine.Frame();
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public bool Execute(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
			case "tap":
			case "touch":
			case "move":
				// The rest of the line after the command word is the object path, so a path
				// holding spaces survives, while w still offers the two-number form: "tap 640 160"
				// is a pixel, "tap Menu/Level/debutant" is a GUITexture.
				Vector2? p = Point(line.Trim().Substring(w[0].Length).Trim(), w);
				if (p == null)
					return true;
				// tap queues Began then Ended at one point; touch leaves the finger down until
				// release; move queues Moved.
				Input.QueueTouch(w[0] == "move" ? TouchPhase.Moved : TouchPhase.Began, p.Value);
				if (w[0] == "tap")
					Input.QueueTouch(TouchPhase.Ended, p.Value);
				break;
			case "release":
				Input.QueueTouch(TouchPhase.Ended, Vector2.zero);
				break;
			case "key":
				// Each word after "key" must be a KeyCode name, or Enum.Parse throws; the keys are
				// queued down and then up, as one press.
				KeyCode[] keys = w.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
				Input.QueueKeys(true, keys);
				Input.QueueKeys(false, keys);
				break;
			case "type":
				// Substring(4) drops the word "type", so "type hello world" queues "hello world".
				Input.QueueText(line.Trim().Substring(4).Trim());
				break;
			case "wait":
				// Returns at once, skipping the frames below; a wait with no number throws.
				Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return true;
			case "load":
				Application.LoadLevel(w[1]);
				break;
			case "show":
				Show();
				return true;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + line);
				return true;
		}
		while (Input.Pending)
			Engine.Frame();
		Engine.Frame();
		return true;
	}

	/// <summary>Runs frames for that many seconds of game time.</summary>
	void Run(float seconds)
	{
		// Frames are seconds / deltaTime, rounded: at 1/30 s a frame, "wait 1.5" runs 45 frames
		// and "wait 0.01" runs none.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
			Engine.Frame();
	}

	/// <summary>Pixel X Y, or the centre of the GUITexture at an object path.</summary>
	static Vector2? Point(string path, string[] w)
	{
		// Two numbers only when exactly two words follow the command and both parse; "tap 640"
		// looks up an object named 640.
		if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, y);
		GameObject go = GameObject.Find(path);
		if (go != null && go.guiTexture != null)
			return go.guiTexture.GetScreenRect().center;
		Console.WriteLine("no GUITexture at " + path);
		return null;
	}

	/// <summary>
	/// Names from the root down, joined by "/", as in "Menu/Level/debutant"; Show prints this form
	/// and tap accepts it.
	/// </summary>
	public static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

	/// <summary>Each active GUITexture and GUIText, then what OnGUI drew last frame; rects in tap coordinates.</summary>
	public static void Show()
	{
		Console.WriteLine("[screen] " + Engine.SceneName + " " + Screen.width + "x" + Screen.height);
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			GUITexture t = go.GetComponent<GUITexture>();
			// Only enabled components on active objects print; an object with both a texture and a
			// text prints two lines.
			if (t != null && t.enabled)
				Console.WriteLine("texture " + PathOf(go.transform) + " " + (t.texture == null ? "(none)" : t.texture.name) + " " + t.GetScreenRect());
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				Console.WriteLine("text " + PathOf(go.transform) + " \"" + text.text + "\"");
		}
		foreach (GUIDrawn d in GUI.drawn)
			Console.WriteLine("gui " + d);
	}
}
