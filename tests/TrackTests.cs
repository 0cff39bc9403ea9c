/*
 * Checks driving and station rules on the track scene. It covers the lever notches, speed, camera
 * travel, consumption and sounds, the train's step physics, and the departure procedure's sheets
 * and lights. It also covers the doors and boarding, rule warnings with their charges, pause, the
 * debug box, and the end zone that starts the quiz. Lever heights are pixels from a grab at y 400:
 * 640 reaches notch 5 and 160 reaches notch -5. Charges are read as drops from 50 in the static
 * ScoreDS.
 */
using TrainDS;
using UnityEngine;
using Xunit;

public class TrackTests
{
	[Fact]
	public void DriveRaisesSpeedCameraAndConsumptionThenBrakesToAStop()
	{
		// Worked: notch 5 for 5 s gives a speed above 20, the camera past z 15 and the consumption
		// bar moved right; the rolling sound's volume is the speed in km/h over 60.
		var game = Game.Track().Lever(640).Do("wait 5");
		var lever = Game.Get<ButtonManipulator>("GUI/BoutonManipulateur");
		Assert.Equal(5, lever.ControllerTractionIndex);
		Assert.True(int.Parse(Game.Get<GUIText>("GUI/Speed").text) > 20);
		Assert.True(Camera.main.transform.position.z > 15);
		Assert.True(int.Parse(Game.Get<GUIText>("GUI/Consommation/Power").text) > 0);
		Assert.True(Game.Get<Transform>("GUI/Consommation/Bar").position.x > 0.695f);
		Assert.Equal(0.8f, lever.audioAcceleration.volume, 3);
		Assert.Equal(Game.Train.VitKM / 60f, Game.Get<AudioSource>("GUI/SonRoulage").volume, 3);
		Assert.Equal("smiley4", Game.TextureOf("GUI/Smiley"));
		// 48 is the same single 2-point charge that the harsh-lever test counts once.
		Assert.Equal(48, ScoreDS.Score);

		game.Lever(160).Do("wait 11");
		Assert.Equal(-5, lever.ControllerTractionIndex);
		Assert.Equal(0f, Game.Train.Vit);
		Assert.Equal(0f, Game.Train.Acc);
		Assert.Equal("0", Game.Get<GUIText>("GUI/Speed").text);
	}

	[Theory]
	[InlineData(504, 2)]
	[InlineData(250, -3)]
	public void LeverHeightPicksTheNotch(int y, int notch)
	{
		Game.Track().Lever(y);
		Assert.Equal(notch, Game.Get<ButtonManipulator>("GUI/BoutonManipulateur").ControllerTractionIndex);
	}

	[Fact]
	public void HarshLeverCostsTheSmileyMalusOnce()
	{
		var game = Game.Track().Lever(640).Do("wait 1");
		game.Lever(400).Do("wait 1").Lever(640).Do("wait 1");
		Assert.Equal(48, ScoreDS.Score);
		Assert.Equal(1, game.Count("Smiley: Bad"));
	}

	[Fact]
	public void SpeedIsClampedAtTheLimitAndTheLeverReset()
	{
		var game = Game.Track().Lever(640);
		Game.Train.VitBelow160Km();
		// Acc 5 over one second would go far past the limit, so the speed is clamped to 160 and
		// the lever set back to 0.
		Game.Train.Acc = 5;
		Game.Train.MoveDelta(1);
		Assert.Equal(160, Game.Train.VitKM);
		Assert.Equal(0, Game.Get<ButtonManipulator>("GUI/BoutonManipulateur").ControllerTractionIndex);
	}

	[Fact]
	public void AStepMovesTheTrainAtItsMeanSpeedAndNeverBackwards()
	{
		Game.Track().Lever(640);
		// Worked: from rest, Acc -1 for 1 s leaves Abs at 0, since the train never moves
		// backwards. Acc 1 for 1 s moves v·t + ½·a·t² = 0 + 0.5 = 0.5. The next second, at speed
		// 1, moves 1 + 0.5 = 1.5, the mean of its start and end speeds.
		Game.Train.Init();
		Game.Train.Acc = -1;
		Game.Train.Move(1);
		Assert.Equal(0f, Game.Train.Abs);
		Game.Train.Acc = 1;
		Game.Train.Move(1);
		Assert.Equal(0.5f, Game.Train.Abs, 3);
		Assert.Equal(1.5f, Game.Train.MoveDelta(1), 3);
	}

	[Fact]
	public void DepartureGoesThroughItsSheetsAndLights()
	{
		ScenarioDS.Langue = ScenarioDS.TypeLangue.NL;
		var game = new Game("NL").Do("load track");
		// The departure's first sheet pauses the train. OK shows the station sheet, whose Return
		// goes back and is gone afterwards, and two more OKs start the procedure.
		Assert.Equal("startNLMobile", Game.TextureOf("AnimSceneDebut"));
		Assert.True(Game.Train.Pause);
		game.Do("tap AnimSceneDebut/OK");
		Assert.Equal("stationNL", Game.TextureOf("AnimSceneDebut"));
		game.Do("tap AnimSceneDebut/Return");
		Assert.Equal("startNLMobile", Game.TextureOf("AnimSceneDebut"));
		Assert.Null(GameObject.Find("AnimSceneDebut/Return"));
		game.Do("tap AnimSceneDebut/OK", "tap AnimSceneDebut/OK");
		Assert.False(Game.Train.Pause);
		Assert.True(Game.Train.DepartureProcedure);
		// Worked times from the start: red light at once, green at 5 s, Ptr at 6 s with the clock
		// at 17 : 59, and Led at 7 s ending the procedure, which is why Game.Track waits 7.2 s. 61
		// s later the clock reads 18 : 01.
		Assert.NotNull(GameObject.Find("Feux/Rouge"));
		game.Do("wait 5");
		Assert.NotNull(GameObject.Find("Feux/Vert"));
		game.Do("wait 1");
		Assert.NotNull(GameObject.Find("Feux/Ptr"));
		Assert.Equal("17 : 59", Game.Get<GUIText>("GUI/Hour").text);
		game.Do("wait 1");
		Assert.NotNull(GameObject.Find("Feux/Led"));
		Assert.False(Game.Train.DepartureProcedure);
		Assert.Null(GameObject.Find("AnimSceneDebut"));
		game.Do("wait 61");
		Assert.Equal("18 : 01", Game.Get<GUIText>("GUI/Hour").text);
	}

	[Fact]
	public void MovingBeforeTheDepartureEndsWarnsOnce()
	{
		// Moving at notch 2 before the procedure ends warns once and costs 3, even after another
		// second of moving.
		var game = new Game().Do("load track", "tap AnimSceneDebut/OK", "tap AnimSceneDebut/OK").Lever(504).Do("wait 1");
		Assert.Equal("WarningStartBeforeAuthorization_Fr", Game.TextureOf("WarningMessages"));
		game.Do("tap WarningMessages/OK", "wait 1");
		Assert.Equal(1, game.Count("StartBeforeAuthorization"));
		Assert.Equal(47, ScoreDS.Score);
	}

	[Fact]
	public void DoorButtonsOpenOneSideAndOnlyItsButtonClosesIt()
	{
		// While the left door is open the right button does nothing, and only the left button
		// closes it. The shift keys act the same way for their sides, and none of this is charged.
		var game = Game.Track().Do("tap GUI/Door/DoorLeft", "tap GUI/Door/DoorRight");
		var door = Game.Get<Door>("GUI/Door");
		Assert.True(door.IsLeft);
		Assert.False(door.IsRight);
		Assert.Equal("doorLeftLight", Game.TextureOf("GUI/Door/DoorLeft"));
		Assert.Equal("doorClose", Game.TextureOf("GUI/Door/DoorClose"));
		game.Do("tap GUI/Door/DoorLeft");
		Assert.True(door.IsClose);
		game.Do("key RightShift");
		Assert.True(door.IsRight);
		game.Do("key LeftShift");
		Assert.True(door.IsRight);
		game.Do("key RightShift");
		Assert.True(door.IsClose);
		Assert.Equal(50, ScoreDS.Score);
	}

	[Theory]
	[InlineData(50, "tap GUI/Door/DoorLeft", "DoorOpenNotInStation", 45)]
	[InlineData(720, "tap GUI/Door/DoorRight", "BadDoorSide", 47)]
	[InlineData(720, "tap GUI/Door/DoorLeft", "DoorOpenBeforeStopMarker", 47)]
	[InlineData(790, "tap GUI/Door/DoorLeft", "DoorOpenAfterStopMarker", 47)]
	public void DoorRulesWarnAndCloseTheDoors(float z, string tap, string warning, int score)
	{
		var game = Game.Track();
		if (z == 790)
			game.At(770);
		// Worked: opening outside a station costs 5 (50 to 45) and the other three cases cost 3
		// (47); every case closes the doors.
		game.At(z).Do(tap);
		Assert.Equal("Warning" + warning + "_Fr", Game.TextureOf("WarningMessages"));
		Assert.True(Game.Get<Door>("GUI/Door").IsClose);
		Assert.Equal(score, ScoreDS.Score);
	}

	[Fact]
	public void DoorsOpenDuringTheDepartureOrWhenMovingAtTheStationAreWarned()
	{
		// Opening a door during the departure procedure warns at once; opening one and then moving
		// warns and closes it.
		var game = new Game().Do("load track", "tap AnimSceneDebut/OK", "tap AnimSceneDebut/OK", "tap GUI/Door/DoorLeft");
		Assert.Equal("WarningDoorOpenAfterDepartureProcedure_Fr", Game.TextureOf("WarningMessages"));
		game = Game.Track().Do("tap GUI/Door/DoorLeft").Lever(504).Do("wait 1");
		Assert.Equal("WarningStartBeforeDoorClosed_Fr", Game.TextureOf("WarningMessages"));
		Assert.True(Game.Get<Door>("GUI/Door").IsClose);
	}

	[Fact]
	public void BoardingAtTheMarkerShowsTheSheetThenTheControllerClosesTheDoors()
	{
		// Reaching 765 via 700 and opening the left door shows the boarding sheet and pauses the
		// train. After OK the controller walks and whistles once by 6.5 s, and the doors close by
		// 13 s with the passengers on board. The check at 852 then charges nothing.
		var game = Game.Track().At(700).At(765).Do("tap GUI/Door/DoorLeft");
		Assert.Equal("infoLoadingStationFR", Game.TextureOf("AnimSceneLoadingStation(Clone)"));
		Assert.True(Game.Train.Pause);
		game.Do("tap AnimSceneLoadingStation(Clone)/OK", "wait 1");
		Assert.False(Game.Train.Pause);
		Assert.Equal("Walk", Game.Get<Animation>("Main Camera/Controleur").playing);
		Assert.False(Game.Get<Door>("GUI/Door").IsClose);
		game.Do("wait 5.5");
		Assert.Equal(1, game.Count("\nsiffle\n"));
		game.Do("wait 6.5");
		Assert.True(Game.Get<Door>("GUI/Door").IsClose);
		Assert.True(Game.Train.InnerPassengers);
		game.At(852);
		Assert.Null(Game.TextureOf("WarningMessages"));
		Assert.Equal(50, ScoreDS.Score);
	}

	[Fact]
	public void PassingThePassengersCheckWithoutBoardingCostsTwentyPoints()
	{
		Game.Track().At(852);
		Assert.Equal("WarningTrainNotInStation_Fr", Game.TextureOf("WarningMessages"));
		Assert.Equal(30, ScoreDS.Score);
	}

	[Fact]
	public void RulesSheetPausesChargesAndResumesOnOk()
	{
		var game = Game.Track("NL").At(50).Do("tap GUI/Door/DoorLeft");
		Assert.True(Game.Train.Pause);
		Assert.Equal("WarningDoorOpenNotInStation_NL", Game.TextureOf("WarningMessages"));
		// Worked: the sheet's x scale is 0.833 at 1280 by 800 and its y scale 0.469 in portrait
		// 800 by 1280, refitted within a tenth of a second; a tap away from OK keeps the game
		// paused.
		Assert.Equal(0.833f, Game.Get<Transform>("WarningMessages").localScale.x, 3);
		Assert.Equal(45, ScoreDS.Score);
		Screen.width = 800;
		Screen.height = 1280;
		game.Do("wait 0.1");
		Assert.Equal(0.469f, Game.Get<Transform>("WarningMessages").localScale.y, 3);
		Screen.width = 1280;
		Screen.height = 800;
		game.Do("wait 0.1");
		game.Do("tap 100 100");
		Assert.True(Game.Train.Pause);
		game.Do("tap WarningMessages/OK");
		Assert.False(Game.Train.Pause);
		Assert.Null(Game.TextureOf("WarningMessages"));
		Assert.Null(GameObject.Find("WarningMessages/OK"));
	}

	[Fact]
	public void ScoreStopsAtZeroAndNamedWarningsChargeOnce()
	{
		Game.Track();
		var messages = Game.Get<WarningMessages>("WarningMessages");
		// A second OverSpeed is not charged again, so 50 drops only to 42; the next 20 and 25
		// would pass below zero, and the score stops at 0.
		messages.OverSpeed();
		messages.OverSpeed();
		Assert.Equal(42, ScoreDS.Score);
		messages.TrainNotInStation();
		messages.Red();
		Assert.Equal(0, ScoreDS.Score);
	}

	[Fact]
	public void PauseButtonPausesTheGameAndItsSoundsThenResumesThem()
	{
		// Worked: position, travel time and lever (back to notch 0) hold still through 3 s of
		// pause. After a 0.1 s wait the rolling sound resumes 0.05 to 0.3 s past where it stopped.
		var game = Game.Track().Lever(504).Do("wait 5");
		var rolling = Game.Get<AudioSource>("GUI/SonRoulage");
		Assert.True(rolling.isPlaying);
		game.Do("tap 1190 740");
		Assert.True(Game.Train.Pause);
		Assert.NotNull(Game.Drawn("Texture", "pauseIndication"));
		Assert.False(rolling.isPlaying);
		float z = Camera.main.transform.position.z, time = Game.Get<Hour>("GUI/Hour").TravelTime, at = rolling.time;
		game.Do("wait 3");
		Assert.Equal(z, Camera.main.transform.position.z);
		Assert.Equal(time, Game.Get<Hour>("GUI/Hour").TravelTime);
		Assert.Equal(0, Game.Get<ButtonManipulator>("GUI/BoutonManipulateur").ControllerTractionIndex);
		game.Do("tap 1190 740", "wait 0.1");
		Assert.False(Game.Train.Pause);
		Assert.True(rolling.isPlaying);
		Assert.InRange(rolling.time - at, 0.05f, 0.3f);
	}

	[Fact]
	public void CtrlHTogglesTheDebugBox()
	{
		// Ctrl+H draws a box with the acceleration and the time, and a second Ctrl+H removes every
		// box.
		var game = Game.Track().Do("key LeftControl H");
		Assert.Contains(UnityEngine.GUI.drawn, d => d.content.StartsWith("Acceleration = ") && d.content.Contains("Time = 0:"));
		game.Do("key LeftControl H");
		Assert.DoesNotContain(UnityEngine.GUI.drawn, d => d.kind == "Box");
	}

	[Fact]
	public void EndZoneForTheTimeSavesTheTravelTimeAndLoadsTheQuiz()
	{
		var game = Game.Track().Do("wait 3");
		Assert.Null(GameObject.Find("EndLevel12"));
		// Jumping to the end zone at 1602 after 3 s loads the quiz once and stores 3 as the travel
		// time.
		game.At(1602);
		Assert.Equal(1, game.Count("[scene] Questions"));
		Assert.Equal(3, Game.Train.LastTravelTime);
	}
}
