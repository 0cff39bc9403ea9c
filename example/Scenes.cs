// The host's part: the game's scenes built from code, as the editor would load them, with only the
// objects, names, fields and textures that the scripts look up. Textures and clips are placeholders.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// 64 x 64 unless given; the name is what Show prints for the texture.
	/// </summary>
	static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }

	/// <summary>
	/// Mono at 44100 Hz, so 1.5 seconds is 66150 samples and the clip's length comes back as 1.5.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x, y, z are relative to the parent, or world
		// coordinates when it is null.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A GUITexture centred at x, y with size w, h, in viewport units.</summary>
	static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h, Texture texture = null)
	{
		GameObject go = Obj(name, parent, x, y);
		// The size rides on localScale and the centre on position, the two values GUITexture turns
		// into its screen rect.
		go.transform.localScale = new Vector3(w, h, 1);
		var g = go.AddComponent<GUITexture>();
		g.texture = texture;
		return g;
	}

	static GUIText Text(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<GUIText>();
	}

	static GameObject MainCamera(float z = 0)
	{
		GameObject cam = Obj("Main Camera", null, 0, 2, z);
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>
	/// Returns the same object so it can be made and hidden in one expression.
	/// </summary>
	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static void Loader()
	{
		MainCamera();
		Obj("Loader").AddComponent<AndroidSplitAPK>();
	}

	public static void Scenario(SwitchLanguage.languageEnum language)
	{
		MainCamera();
		GameObject menu = Obj("Menu");
		// Of the four menu groups only Level starts active.
		GameObject time = Inactive(Obj("Time", menu.transform));
		GameObject lang = Inactive(Obj("Language", menu.transform));
		GameObject level = Obj("Level", menu.transform);
		GameObject loading = Inactive(Obj("Loading", menu.transform));

		var s = menu.AddComponent<Scenario>();
		s.min06 = Gui("min06", time.transform, 0.5f, 0.5f, 0.3f, 0.2f, Tex("min06")).gameObject;
		s.langFR = Gui("langFR", lang.transform, 0.3f, 0.5f, 0.2f, 0.2f, Tex("langFR")).gameObject;
		s.langNL = Gui("langNL", lang.transform, 0.7f, 0.5f, 0.2f, 0.2f, Tex("langNL")).gameObject;
		s.choixStartDefaut = Gui("choixStartDefaut", level.transform, 0.5f, 0.5f, 1, 1).gameObject;
		s.debutant = Gui("debutant", level.transform, 0.5f, 0.2f, 0.2f, 0.13f).gameObject;
		s.expert = Gui("expert", level.transform, 0.8f, 0.2f, 0.2f, 0.13f).gameObject;
		s.home = Gui("home", level.transform, 0.06f, 0.92f, 0.08f, 0.12f, Tex("home")).gameObject;
		s.loading = Gui("loading", loading.transform, 0.5f, 0.5f, 0.8f, 0.8f).gameObject;
		s.loadingBarEmpty = Gui("loadingBarEmpty", loading.transform, 0.5f, 0.3f, 0.3f, 0.05f, Tex("loadingBarEmpty")).gameObject;
		// Zero width: the bar starts as an empty rect over loadingBarEmpty, at the same centre.
		s.loadingBar = Gui("loadingBar", loading.transform, 0.5f, 0.3f, 0, 0.05f, Tex("loadingBar")).gameObject;
		s.loadingBarText = Obj("loadingBarText", loading.transform);
		s.loadingBarText.AddComponent<LoadingBarText>().Text = "100 %";
		// The full-screen level and loading texts are 1024 x 600; the others keep 64 x 64.
		s.textLevelFR = Tex("textLevelFR", 1024, 600);
		s.textLevelNL = Tex("textLevelNL", 1024, 600);
		s.textDebutantFR = Tex("textDebutantFR");
		s.textExpertFR = Tex("textExpertFR");
		s.textDebutantNL = Tex("textDebutantNL");
		s.textExpertNL = Tex("textExpertNL");
		s.textLoadingFR = Tex("textLoadingFR", 1024, 600);
		s.textLoadingNL = Tex("textLoadingNL", 1024, 600);

		// SwitchLanguage gets references to the same objects and textures as Scenario; tabTexture
		// runs debutant FR, expert FR, debutant NL, expert NL.
		var sw = menu.AddComponent<SwitchLanguage>();
		sw.language = language;
		sw.choixStartDefaut = s.choixStartDefaut;
		sw.debutant = s.debutant;
		sw.expert = s.expert;
		sw.textLevelFR = s.textLevelFR;
		sw.textLevelNL = s.textLevelNL;
		sw.tabTexture = new Texture[] { s.textDebutantFR, s.textExpertFR, s.textDebutantNL, s.textExpertNL };

		// Return on the menu is set to AppQuit, unlike the Scenario setting on the registration
		// form.
		menu.AddComponent<Return>().typeReturn = Return.TypeReturn.AppQuit;
	}
}
