// The host's part: the track scene and the loading station prefab. The camera is the train; the
// trigger zones lie along z in the order of the line.
using TrainDS.BoxEvent;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A trigger box across the line, from z to z + length.</summary>
	static GameObject Zone(string name, float z, float length)
	{
		// Centred at z + length / 2, so the box spans z to z + length, and Zone("LoadingStation",
		// 700, 100) covers 700 to 800. It sits at y 2, the camera's height, and is 10 across.
		GameObject go = Obj(name, null, 0, 2, z + length / 2);
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(10, 10, length);
		return go;
	}

	static Texture[] Textures(params string[] names)
	{
		// One texture per name, in the order given.
		var t = new Texture[names.Length];
		for (int i = 0; i < names.Length; i++)
			t[i] = Tex(names[i]);
		return t;
	}

	/// <summary>The driving lever with its brake zone, smiley and engine and brake sounds.</summary>
	static ButtonManipulator Lever(Transform gui)
	{
		// Lever and brake zone share the centre 0.9, 0.5; the zone is far taller, 0.7 of the
		// screen against 0.04.
		GUITexture lever = Gui("BoutonManipulateur", gui, 0.9f, 0.5f, 0.06f, 0.04f, Tex("lever"));
		// Two AudioSources go on the lever object: the engine one loops and the brake one does
		// not, and both are handed to ButtonManipulator by reference.
		var engine = lever.gameObject.AddComponent<AudioSource>();
		engine.clip = Clip("engine", 2);
		engine.loop = true;
		var brake = lever.gameObject.AddComponent<AudioSource>();
		brake.clip = Clip("brake", 1.5f);
		var bm = lever.gameObject.AddComponent<ButtonManipulator>();
		bm.breakZone = Gui("BreakZone", gui, 0.9f, 0.5f, 0.08f, 0.7f, Tex("breakZone")).gameObject;
		bm.smiley = Gui("Smiley", gui, 0.5f, 0.75f, 0.06f, 0.1f).gameObject;
		bm.smileyTexure = Textures("smiley0", "smiley1", "smiley2", "smiley3", "smiley4");
		bm.audioAcceleration = engine;
		bm.audioDeceleration = brake;
		return bm;
	}

	public static void Track()
	{
		GameObject cam = MainCamera();
		// A 2 x 2 x 2 box on the camera, centred at (0, 2, 0); the zones below lie across its line
		// along z at that height.
		cam.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		// Day sky here; NightEvent gets a separate material named night.
		cam.AddComponent<Skybox>().material = new Material { name = "day" };
		// Phares starts hidden under the camera.
		Inactive(Obj("Phares", cam.transform));

		Transform gui = Obj("GUI").transform;
		// Kept for Jeff, which gets this text's object at the end.
		GUIText speed = Text("Speed", gui, 0.5f, 0.92f);
		Text("Hour", gui, 0.92f, 0.95f).gameObject.AddComponent<Hour>();

		GameObject doors = Obj("Door", gui);
		// The three door buttons get no texture here; Door holds a plain and a lit version of
		// each.
		Gui("DoorClose", doors.transform, 0.06f, 0.2f, 0.07f, 0.1f);
		Gui("DoorLeft", doors.transform, 0.06f, 0.35f, 0.07f, 0.1f);
		Gui("DoorRight", doors.transform, 0.14f, 0.35f, 0.07f, 0.1f);
		var door = doors.AddComponent<Door>();
		door.doorClose = Tex("doorClose");
		door.doorCloseLight = Tex("doorCloseLight");
		door.doorLeft = Tex("doorLeft");
		door.doorLeftLight = Tex("doorLeftLight");
		door.doorRight = Tex("doorRight");
		door.doorRightLight = Tex("doorRightLight");

		// RedArrow starts hidden and is passed to TBL as redArrow.
		GameObject arrow = Inactive(Gui("RedArrow", gui, 0.3f, 0.23f, 0.05f, 0.05f, Tex("redArrow")).gameObject);
		arrow.AddComponent<RedArrow>();
		GUITexture tblButton = Gui("TBL", gui, 0.3f, 0.1f, 0.1f, 0.1f, Tex("tbl"));
		tblButton.gameObject.AddComponent<AudioSource>().clip = Clip("airBrake", 3);
		var tbl = tblButton.gameObject.AddComponent<TBL>();
		// tbl is the same texture object the button starts with, held beside its yellow and red
		// variants.
		tbl.tbl = tblButton.texture;
		tbl.tblYellow = Tex("tblYellow");
		tbl.tblYellowPressed = Tex("tblYellowPressed");
		tbl.tblRed = Tex("tblRed");
		tbl.tblRedPressed = Tex("tblRedPressed");
		tbl.redArrow = arrow;

		ButtonManipulator bm = Lever(gui);
		// Only the track's smiley gets GUIAspectRatioScale; the path scene builds the same lever
		// without it.
		bm.smiley.AddComponent<GUIAspectRatioScale>().scaleOnRatio1 = new Vector2(0.06f, 0.06f);

		// Starts on speedLimit40; the 160 texture is held in the field.
		Gui("SpeedLimitInfo", gui, 0.6f, 0.92f, 0.06f, 0.1f, Tex("speedLimit40")).gameObject.AddComponent<SpeedLimitInfo>().speedLimit160 = Tex("speedLimit160");
		var greenSound = Obj("GreenSound", gui).AddComponent<GreenSound>();
		greenSound.klaxon = Clip("ding", 1);
		GUITexture horn = Gui("Klaxon", gui, 0.45f, 0.1f, 0.08f, 0.1f, Tex("klaxon"));
		var klaxon = horn.gameObject.AddComponent<Klaxon>();
		klaxon.klaxon = Clip("klaxon", 1.5f);
		klaxon.tKlaxonHover = Tex("klaxonHover");

		var consommation = Obj("Consommation", gui).AddComponent<Consommation>();
		consommation.powerInfo = Text("Power", consommation.transform, 0.62f, 0.95f).gameObject;
		consommation.bar = Gui("Bar", consommation.transform, 0.695f, 0.95f, 0.01f, 0.03f, Tex("bar")).gameObject;

		var pause = Obj("PauseButton", gui).AddComponent<PauseButton>();
		pause.PauseButtonRect = new Rect(0.9f, 0.02f, 0.08f, 0.1f);
		pause.PauseButtonTexturePause = Tex("pause");
		pause.PauseButtonTexturePlay = Tex("play");
		pause.PauseIndicationRect = new Rect(0.35f, 0.35f, 0.3f, 0.3f);
		pause.PauseIndicationTexture = Tex("pauseIndication");

		GameObject rolling = Obj("SonRoulage", gui);
		rolling.AddComponent<AudioSource>().clip = Clip("roulage", 4);
		rolling.AddComponent<SonRoulage>();
		// Order: rolling sound, engine, brake, then the AudioSource components looked up on the
		// horn and GreenSound objects.
		Obj("PauseSound", gui).AddComponent<PauseSound>().asTab = new[] {
			rolling.GetComponent<AudioSource>(), bm.audioAcceleration, bm.audioDeceleration, horn.GetComponent<AudioSource>(), greenSound.GetComponent<AudioSource>() };
		Obj("DebugHUD", gui).AddComponent<DebugHUD>();
		Obj("WarningMessageAlert", gui).AddComponent<WarningMessageAlert>();

		// A root-level full-screen sheet; its OK child starts hidden.
		GUITexture warnings = Gui("WarningMessages", null, 0.5f, 0.5f, 1, 1);
		warnings.gameObject.AddComponent<WarningMessages>();
		Inactive(Gui("OK", warnings.transform, 0.4f, -0.4f, 0.12f, 0.08f, Tex("OK")).gameObject);
		Obj("Area Light").AddComponent<Light>();

		Transform lights = Obj("Feux").transform;
		GUITexture sheet = Gui("AnimSceneDebut", null, 0.5f, 0.5f, 1, 1);
		var debut = sheet.gameObject.AddComponent<AnimSceneDebut>();
		// Offsets from the sheet's centre at 0.5, 0.5 with unit scale, so OK sits at 0.9, 0.1 and
		// Return at 0.1, 0.1.
		debut.okBtn = Gui("OK", sheet.transform, 0.4f, -0.4f, 0.12f, 0.08f, Tex("OK")).gameObject;
		debut.returnBtn = Gui("Return", sheet.transform, -0.4f, -0.4f, 0.12f, 0.08f, Tex("Return")).gameObject;
		debut.startFRMobile = Tex("startFRMobile", 1024, 768);
		debut.startNLMobile = Tex("startNLMobile", 1024, 768);
		debut.stationFR = Tex("stationFR", 1024, 768);
		debut.stationNL = Tex("stationNL", 1024, 768);
		// Four lights side by side from x 0.70 to 0.82; only red starts active, and DepartureEvent
		// gets the same four as state1 to state4 in this order.
		debut.feuRouge = Gui("Rouge", lights, 0.7f, 0.85f, 0.03f, 0.05f, Tex("feuRouge")).gameObject;
		debut.feuVert = Inactive(Gui("Vert", lights, 0.74f, 0.85f, 0.03f, 0.05f, Tex("feuVert")).gameObject);
		debut.feuPtr = Inactive(Gui("Ptr", lights, 0.78f, 0.85f, 0.03f, 0.05f, Tex("feuPtr")).gameObject);
		debut.feuLed = Inactive(Gui("Led", lights, 0.82f, 0.85f, 0.03f, 0.05f, Tex("feuLed")).gameObject);
		debut.greenSound = greenSound;

		Obj("Jeff").AddComponent<Jeff>().speedInfo = speed.gameObject;
		// Hidden at z 760, the start of the Marqueur zone and inside LoadingStation; its Animation
		// holds a Walk clip, so Play("Walk") finds it.
		GameObject controleur = Inactive(Obj("Controleur", null, 2, 0, 760));
		controleur.AddComponent<Animation>().clips.Add("Walk");
		controleur.AddComponent<AnimationControleur>();

		// Spans z -10 to 10, so the camera at z 0 starts inside it.
		Zone("InnerStation", -10, 20).AddComponent<InnerStationEvent>();
		// The line-side zones fill z 25 to 684, before the loading station at 700.
		LineSide(cam, greenSound, tblButton.gameObject, debut);
		Zone("LoadingStation", 700, 100).AddComponent<LoadingStationEvent>().controleur = controleur;
		Zone("Marqueur", 760, 20).AddComponent<MarqueurEvent>();
		Zone("PassengersInner", 850, 4).AddComponent<PassengersInnerEvent>();
		// Two end zones, 1600 to 1604 for MIN06 and 1650 to 1654 for MIN12, each with its own
		// loadIf.
		Zone("EndLevel06", 1600, 4).AddComponent<EndLevelEvent>().loadIf = TrainDS.ScenarioDS.TypeTemps.MIN06;
		Zone("EndLevel12", 1650, 4).AddComponent<EndLevelEvent>().loadIf = TrainDS.ScenarioDS.TypeTemps.MIN12;
	}

	static void Info(string name, float z, InfoMessagesEvent.TypeMessage type)
	{
		// A zone 4 long carrying the message type.
		Zone(name, z, 4).AddComponent<InfoMessagesEvent>().typeMessage = type;
	}

	static GameObject Billboard(string name, float z)
	{
		// Beside the line at x 6, 3 up; its material is named after the object.
		GameObject go = Obj(name, null, 6, 3, z);
		go.AddComponent<MeshRenderer>().material = new Material { name = name };
		return go;
	}

	/// <summary>The line-side zones after the first station, and the scenery along the line.</summary>
	static void LineSide(GameObject cam, GreenSound greenSound, GameObject tbl, AnimSceneDebut lights)
	{
		Info("InfoStart", 25, InfoMessagesEvent.TypeMessage.Start);
		// SpeedLimit2 spans 30 to 80, so InfoNone at 60 to 64 lies inside it.
		Zone("SpeedLimit2", 30, 50).AddComponent<SpeedLimitEvent2>();
		Info("InfoNone", 60, InfoMessagesEvent.TypeMessage.None);
		var departure = Zone("Departure", 85, 4).AddComponent<DepartureEvent>();
		departure.greenSound = greenSound;
		departure.state1 = lights.feuRouge;
		departure.state2 = lights.feuVert;
		departure.state3 = lights.feuPtr;
		departure.state4 = lights.feuLed;
		departure.Tbl = tbl;
		Zone("TBLEvent", 100, 4).AddComponent<TBLEvent>();
		Zone("TBLStop", 120, 4).AddComponent<TBLStopEvent>();
		Info("InfoDoubleYellow", 180, InfoMessagesEvent.TypeMessage.DoubleYellow);
		// Signal head at z 260, the far end of the Red zone (200 to 260); only its red child
		// starts active.
		Transform signal = Obj("Signal", null, 3, 4, 260).transform;
		var red = Zone("Red", 200, 60).AddComponent<RedEvent>();
		red.feuRouge = Obj("Rouge", signal);
		red.feuVert = Inactive(Obj("Vert", signal));
		Info("InfoNight", 290, InfoMessagesEvent.TypeMessage.Night);
		Zone("Klaxon", 300, 40).AddComponent<KlaxonEvent>();

		// The landscape is a camera child 100 ahead, so it moves with the camera; its renderer
		// starts off. Night and all three StopPaysage zones share this one transform and renderer.
		GameObject landscape = Obj("Paysage", cam.transform, 20, -2, 100);
		var mesh = landscape.AddComponent<MeshRenderer>();
		mesh.enabled = false;
		var night = Zone("Night", 350, 4).AddComponent<NightEvent>();
		night.night = new Material { name = "night" };
		night.paysage = mesh;
		// Each zone is tagged with its own name; they lie at z 380, 400 and 420.
		foreach (var (tag, z) in new[] { ("PaysageOut", 380), ("PaysageIn", 400), ("PaysageVisible", 420) })
		{
			GameObject zone = Zone(tag, z, 4);
			zone.tag = tag;
			var stop = zone.AddComponent<StopPaysageEvent>();
			stop.paysage1 = landscape.transform;
			stop.paysage2 = mesh;
		}
		GameObject crossing = Zone("PassageNiveau", 450, 4);
		crossing.AddComponent<AudioSource>().clip = Clip("passageNiveau", 3);
		// The event is handed the crossing's own AudioSource, the one given the passageNiveau
		// clip.
		crossing.AddComponent<PassageNiveauEvent>().audioSource = crossing.GetComponent<AudioSource>();
		Zone("Ding", 470, 4).AddComponent<DingEvent>().greenSound = greenSound;
		// Speed limit zones: Speed40 at z 500 and Speed160 at 600, with a SpeedEvent zone at 520
		// between them.
		Zone("SpeedLimit40", 500, 4).AddComponent<SpeedLimitEvent>().typeChangeTo = SpeedLimitEvent.TypeChangeTo.Speed40;
		Zone("SpeedCheck", 520, 4).AddComponent<SpeedEvent>();
		Zone("SpeedLimit160", 600, 4).AddComponent<SpeedLimitEvent>().typeChangeTo = SpeedLimitEvent.TypeChangeTo.Speed160;
		Info("InfoStationName", 680, InfoMessagesEvent.TypeMessage.StationName);

		var clouds = Obj("Nuages", null, 0, 50, 300).AddComponent<MoveAlongDirection>();
		clouds.Direction = Direction.Right;
		clouds.Speed = 2;
		clouds.m_AdaptSpeedAccordingToTrainSpeed = true;
		var adver = Obj("AdverLanguage").AddComponent<AdverLanguage>();
		// Two advert billboards at z 150 and 470 and one station name at 700; the FR and NL
		// texture arrays list pub1 then pub2, the billboards' order.
		adver.adverGameObject = new[] { Billboard("Pub1", 150), Billboard("Pub2", 470) };
		adver.stationNameGameObject = new[] { Billboard("NomGare", 700) };
		adver.adverTexFr = Textures("pub1FR", "pub2FR");
		adver.adverTexNl = Textures("pub1NL", "pub2NL");
		adver.stationNameTexFr = Tex("stationNameFR");
		adver.stationNameTexNl = Tex("stationNameNL");
	}

	/// <summary>The info sheet of the loading station, made when the left doors open inside its marker.</summary>
	public static GameObject AnimSceneLoadingStation()
	{
		GUITexture sheet = Gui("AnimSceneLoadingStation", null, 0.5f, 0.5f, 1, 1);
		sheet.gameObject.AddComponent<AudioSource>();
		// Registered in Host under the same name, so Resources.Load of
		// "Prefabs/AnimSceneLoadingStation" goes through Engine.BuildAsset for it; its AudioSource
		// is added with no clip.
		var station = sheet.gameObject.AddComponent<AnimSceneLoadingStation>();
		station.okBtn = Gui("OK", sheet.transform, 0.4f, -0.4f, 0.12f, 0.08f, Tex("OK")).gameObject;
		station.infoFR = Tex("infoLoadingStationFR", 1024, 768);
		station.infoNL = Tex("infoLoadingStationNL", 1024, 768);
		station.whistle = Clip("whistle", 1.5f);
		// Guide sits at the sheet's centre with no texture.
		station.goGuide = Gui("Guide", sheet.transform, 0, 0, 0.3f, 0.5f).gameObject;
		return sheet.gameObject;
	}
}
