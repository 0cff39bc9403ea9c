/*
 * Checks the trackside zones of the track scene: vigilance and TBL, signals, horn, speed limits,
 * over-speed, info sheets, night, landscape, scenery, crossing, billboards and GUI scale. Each
 * test starts from Game.Track and mostly jumps the train with At, which sets the main camera's z
 * and runs a tenth of a second so the zone at that z acts. Charges show as drops from 50 in
 * ScoreDS or as "Score decrease of" log lines.
 */
using TrainDS;
using TrainDS.BoxEvent;
using UnityEngine;
using Xunit;

public class LineTests
{
	static TBL Tbl { get { return Game.Get<TBL>("GUI/TBL"); } }

	[Fact]
	public void VigilanceLateForcesAStopThatAPressWhenStoppedFrees()
	{
		var game = Game.Track().At(101);
		Assert.Equal(TBL.TypeTBL.YELLOW, Tbl.CurrentTypeTBL);
		Assert.True(Game.Train.TBL);
		game.Lever(504);
		int frames = 4;
		// Frames are stepped until the late-vigilance sheet shows, capped at 300, so the delay can
		// be bounded to 5 to 6.2 s.
		for (; frames < 300 && Game.TextureOf("WarningMessages") == null; frames++)
			Engine.Frame();
		Assert.InRange(frames * Time.deltaTime, 5f, 6.2f);
		Assert.Equal("WarningLateVigilance_Mobile_Fr", Game.TextureOf("WarningMessages"));
		Assert.Equal(47, ScoreDS.Score);
		// Late vigilance costs 3 (50 to 47). After OK the TBL is red, the train frozen and braking
		// harder than 0.8.
		game.Do("tap WarningMessages/OK", "wait 0.2");
		Assert.Equal(TBL.TypeTBL.RED, Tbl.CurrentTypeTBL);
		Assert.True(Game.Train.FreezeAction);
		Assert.True(Game.Train.Acc < -0.8f);
		Assert.Null(GameObject.Find("GUI/RedArrow"));
		// Space, which acknowledges a yellow TBL, does not free a red one.
		game.Do("key Space");
		Assert.True(Game.Train.FreezeAction);
		// Once the train has stopped the red arrow shows, and only then does a tap on the TBL free
		// the train and reset it to NONE.
		game.Do("wait 5");
		Assert.Equal(0f, Game.Train.Vit);
		Assert.NotNull(GameObject.Find("GUI/RedArrow"));
		game.Do("tap GUI/TBL");
		Assert.False(Game.Train.FreezeAction);
		Assert.Null(GameObject.Find("GUI/RedArrow"));
		Assert.Equal(TBL.TypeTBL.NONE, Tbl.CurrentTypeTBL);
		Assert.Equal("tbl", Game.TextureOf("GUI/TBL"));
	}

	[Fact]
	public void VigilanceAcknowledgedInTimeThenClearedByTheStopAndDingZones()
	{
		// Space after 4 s of yellow is in time: the state becomes YELLOWPRESSED and nothing is
		// charged.
		var game = Game.Track().At(101).Do("wait 4", "key Space", "wait 3");
		Assert.Equal(TBL.TypeTBL.YELLOWPRESSED, Tbl.CurrentTypeTBL);
		Assert.Equal("tblYellow", Game.TextureOf("GUI/TBL"));
		Assert.Equal(50, ScoreDS.Score);
		// z 121 clears the TBL; a fresh run jumping from 101 to 471 shows that zone clears it too
		// and plays the ding.
		game.At(121);
		Assert.Equal(TBL.TypeTBL.NONE, Tbl.CurrentTypeTBL);
		Game.Track().At(101).At(471);
		Assert.Equal(TBL.TypeTBL.NONE, Tbl.CurrentTypeTBL);
		Assert.True(Game.Get<GreenSound>("GUI/GreenSound").Playing);
	}

	[Fact]
	public void RedSignalTurnsGreenAfterTheWaitAndLeavingOnGreenDings()
	{
		// Worked: 4.8 s after stopping at 205 the signal is still red, and by 5.1 s it is green.
		var game = Game.Track().At(205).Do("wait 4.8");
		Assert.NotNull(GameObject.Find("Signal/Rouge"));
		game.Do("wait 0.3");
		Assert.NotNull(GameObject.Find("Signal/Vert"));
		Assert.Null(GameObject.Find("Signal/Rouge"));
		game.At(265);
		Assert.True(Game.Get<GreenSound>("GUI/GreenSound").Playing);
		Assert.False(Game.Train.FreezeAction);
		Assert.Equal(50, ScoreDS.Score);
	}

	[Fact]
	public void RedSignalWaitDoesNotCountPausedTime()
	{
		// Worked: 2 s running, 6 s paused by the button at 1190 740, then 2 s running counts 4 s,
		// so still red; 1.2 s more makes 5.2 s and green.
		var game = Game.Track().At(205).Do("wait 2", "tap 1190 740", "wait 6", "tap 1190 740", "wait 2");
		Assert.NotNull(GameObject.Find("Signal/Rouge"));
		game.Do("wait 1.2");
		Assert.NotNull(GameObject.Find("Signal/Vert"));
	}

	[Fact]
	public void LeavingOnRedForcesAStopAndCostsTwentyFivePoints()
	{
		var game = Game.Track().At(205).At(265);
		Assert.Equal("WarningRed_Mobile_Fr", Game.TextureOf("WarningMessages"));
		Assert.Contains("Score decrease of 25,", game.Log);
		Assert.Equal(TBL.TypeTBL.RED, Tbl.CurrentTypeTBL);
		Assert.True(Game.Train.FreezeAction);
	}

	[Fact]
	public void HornShowsItsHoverTextureAndMissingItBeforeTheTunnelCosts()
	{
		// The horn's hover texture is gone within 1.5 s. Return between 320 and 345 sounds the
		// horn in time, while a run without it is charged 2 at 345.
		var game = Game.Track().Do("tap GUI/Klaxon");
		Assert.Equal("klaxonHover", Game.TextureOf("GUI/Klaxon"));
		game.Do("wait 1.5");
		Assert.Equal("klaxon", Game.TextureOf("GUI/Klaxon"));
		game.At(320).Do("key Return").At(345);
		Assert.Equal(50, ScoreDS.Score);
		game = Game.Track().At(320).At(345);
		Assert.Equal("WarningKlaxonBeforeTunnel_Fr", Game.TextureOf("WarningMessages"));
		Assert.Equal(48, ScoreDS.Score);
	}

	[Fact]
	public void HornStartedOnTheLastFrameInTheZoneCounts()
	{
		Game.Track().At(320);
		// The key goes down in a frame at 320 and comes up in the frame that reaches 345, so a
		// horn held through the zone's last frame still counts.
		Input.QueueKeys(true, KeyCode.KeypadEnter);
		Engine.Frame();
		Camera.main.transform.position = new Vector3(0, 2, 345);
		Input.QueueKeys(false, KeyCode.KeypadEnter);
		Engine.Frame();
		Assert.Equal(50, ScoreDS.Score);
	}

	[Fact]
	public void SpeedLimitsFollowTheZones()
	{
		var game = Game.Track();
		var limit = Game.Get<SpeedLimitInfo>("GUI/SpeedLimitInfo");
		// The limit starts at 40; passing 50 then 85 gives 160, 502 gives 40 and 602 gives 160
		// again.
		Assert.Equal(SpeedLimitInfo.TypeChangeTo.Speed40, limit.typeChangeTo);
		game.At(50).At(85);
		Assert.Equal(SpeedLimitInfo.TypeChangeTo.Speed160, limit.typeChangeTo);
		Assert.Equal("speedLimit160", Game.TextureOf("GUI/SpeedLimitInfo"));
		game.At(502);
		Assert.Equal("speedLimit40", Game.TextureOf("GUI/SpeedLimitInfo"));
		game.At(602);
		Assert.Equal(SpeedLimitInfo.TypeChangeTo.Speed160, limit.typeChangeTo);
	}

	[Fact]
	public void OverSpeedUnderFortyCutsTheSpeedResetsTheLeverAndStopsAfterATblZone()
	{
		// Space acknowledges the vigilance at 101 first; the loop below then runs up to 600 frames
		// waiting for the over-speed warning.
		var game = Game.Track().At(101).Do("key Space").Lever(540);
		for (int i = 0; i < 600 && Game.TextureOf("WarningMessages") == null; i++)
			Engine.Frame();
		Assert.Equal("WarningOverSpeed_Fr", Game.TextureOf("WarningMessages"));
		// The speed is cut to 37–38 km/h, the lever set to 0, 8 points charged and the TBL made
		// red.
		Assert.InRange(Game.Train.VitKM, 37, 38);
		Assert.Equal(0, Game.Get<ButtonManipulator>("GUI/BoutonManipulateur").ControllerTractionIndex);
		Assert.Contains("Score decrease of 8,", game.Log);
		Assert.Equal(TBL.TypeTBL.RED, Tbl.CurrentTypeTBL);
	}

	[Fact]
	public void OverSpeedUnderOneHundredSixtyWarns()
	{
		var game = Game.Track().At(602);
		// After VitBelow160Km, one second at the top notch crosses 160. The warning costs 8 (50 to
		// 42) and leaves the TBL at NONE.
		Game.Train.VitBelow160Km();
		game.Lever(640).Do("wait 1");
		Assert.Equal("WarningOverSpeed160KmH_Fr", Game.TextureOf("WarningMessages"));
		Assert.Equal(42, ScoreDS.Score);
		Assert.Equal(TBL.TypeTBL.NONE, Tbl.CurrentTypeTBL);
	}

	[Theory]
	[InlineData("FR", 26, "Info_Start_Mobile_Fr")]
	[InlineData("NL", 291, "Info_Night_NL")]
	public void InfoSheetForBeginnersPausesUntilOk(string language, float z, string sheet)
	{
		// At beginner level the zone's sheet pauses the train until OK. OK also removes the zone
		// object: InfoStart for the row below 100 and InfoNight for the other.
		var game = Game.Track(language, ScenarioDS.TypeLevel.DEBUTANT).At(z);
		Assert.Equal(sheet, Game.TextureOf("InfoMessages"));
		Assert.Equal("OK_Button", Game.TextureOf("InfoMessages/OK"));
		Assert.True(Game.Train.Pause);
		game.Do("tap InfoMessages/OK");
		Assert.False(Game.Train.Pause);
		Assert.Null(GameObject.Find("InfoMessages"));
		Assert.Null(GameObject.Find(z < 100 ? "InfoStart" : "InfoNight"));
	}

	[Fact]
	public void InfoZoneOfNoTypeShowsNothing()
	{
		Game.Track("FR", ScenarioDS.TypeLevel.DEBUTANT).At(61);
		Assert.Null(GameObject.Find("InfoMessages"));
		Assert.NotNull(GameObject.Find("InfoNone"));
		Assert.False(Game.Train.Pause);
	}

	[Fact]
	public void InfoZoneForExpertsIsJustGone()
	{
		Game.Track().At(26);
		Assert.Null(GameObject.Find("InfoMessages"));
		Assert.Null(GameObject.Find("InfoStart"));
		Assert.False(Game.Train.Pause);
	}

	[Fact]
	public void NightZoneDimsTheLightAndShowsTheNightScenery()
	{
		Game.Track().At(351);
		Assert.Equal(0.2f, Game.Get<Light>("Area Light").intensity);
		Assert.NotNull(GameObject.Find("Main Camera/Phares"));
		Assert.Equal("night", Camera.main.GetComponent<Skybox>().material.name);
		Assert.True(Game.Get<MeshRenderer>("Main Camera/Paysage").enabled);
	}

	[Fact]
	public void LandscapeZonesDetachAttachAndShowIt()
	{
		// z 381 frees the landscape from any parent, 401 parents it to the main camera so it moves
		// with the train, and 421 enables its renderer.
		var game = Game.Track().At(381);
		Transform landscape = Game.Get<Transform>("Paysage");
		Assert.Null(landscape.parent);
		game.At(401);
		Assert.Equal(Camera.main.transform, landscape.parent);
		game.At(421);
		Assert.True(landscape.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void SceneryMovesWithTheTrainAndStopsWhilePaused()
	{
		var game = Game.Track();
		Transform clouds = Game.Get<Transform>("Nuages");
		float x = clouds.position.x;
		game.Do("wait 1");
		Assert.Equal(x + 2, clouds.position.x, 1);
		game.Do("tap 1190 740");
		x = clouds.position.x;
		game.Do("wait 1");
		Assert.Equal(x, clouds.position.x);
	}

	[Fact]
	public void CrossingSoundsOnEachEntryAndSpeedCheckPrintsOnce()
	{
		var game = Game.Track().At(451);
		var bell = Game.Get<AudioSource>("PassageNiveau");
		Assert.True(bell.isPlaying);
		// Leaving the crossing for 440 and coming back to 451 rings the bell again; the check
		// between 521 and 530 logs inf once and never sup.
		game.At(440).Do("wait 3").At(451);
		Assert.True(bell.isPlaying);
		game.At(521).Do("wait 1").At(530);
		Assert.Equal(1, game.Count("inf\n"));
		Assert.Equal(0, game.Count("sup\n"));
	}

	[Theory]
	[InlineData("FR", "pub1FR", "stationNameFR")]
	[InlineData("NL", "pub1NL", "stationNameNL")]
	public void BillboardsAndStationNamesTakeTheLanguage(string language, string billboard, string station)
	{
		Game.Track(language);
		Assert.Equal(billboard, Game.Get<MeshRenderer>("Pub1").material.mainTexture.name);
		Assert.Equal(station, Game.Get<MeshRenderer>("NomGare").material.mainTexture.name);
	}

	[Fact]
	public void GuiScaleFollowsTheScreenRatio()
	{
		Game.Track();
		// Worked: both values fit 0.06 times width over height, 0.06 × 1280 / 800 = 0.096 and 0.06
		// × 800 / 800 = 0.06.
		Assert.Equal(0.096f, Game.Get<Transform>("GUI/Smiley").localScale.y, 3);
		Screen.width = 800;
		Engine.Frame();
		Assert.Equal(0.06f, Game.Get<Transform>("GUI/Smiley").localScale.y, 3);
	}
}
