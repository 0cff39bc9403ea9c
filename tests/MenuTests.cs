/*
 * Checks the launch and the level menu: the Loader scene and its loading box, the language
 * textures of the level buttons, and the timed loading bar into the track scene. It also covers
 * Home and Escape, and the helpers that fit sheets and insets to the screen aspect. Scene loads
 * show in Engine.SceneName and as "[scene]" log lines.
 */
using TrainDS;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LaunchDrawsLoadingAndLoadsTheScenarioOnce()
	{
		var game = new Game();
		Assert.Equal("Loader", Engine.SceneName);
		Assert.NotNull(Game.Drawn("Box", "Loading..."));
		game.Do("wait 2");
		Assert.Equal("Scenario", Engine.SceneName);
		Assert.Equal(1, game.Count("[scene] Scenario"));
	}

	[Theory]
	[InlineData("FR", "debutant", ScenarioDS.TypeLevel.DEBUTANT)]
	[InlineData("NL", "expert", ScenarioDS.TypeLevel.EXPERT)]
	public void LevelTapLoadsTheTrackBehindTheBarInTheLanguage(string language, string button, ScenarioDS.TypeLevel level)
	{
		var game = Game.Menu(language);
		Assert.Equal("textLevel" + language, Game.TextureOf("Menu/Level/choixStartDefaut"));
		Assert.Equal("text" + (button == "expert" ? "Expert" : "Debutant") + language, Game.TextureOf("Menu/Level/" + button));
		game.Do("tap Menu/Level/" + button);
		Assert.Equal(level, ScenarioDS.Level);
		Assert.Equal("textLoading" + language, Game.TextureOf("Menu/Loading/loading"));
		Assert.Null(GameObject.Find("Menu/Level"));
		int frames = 0;
		// Frames are stepped until the label reads 100 %, which takes about 8 s, and the track
		// scene loads a tenth of a second later.
		for (; Game.Drawn("Label", "100 %") == null; frames++)
			Engine.Frame();
		Assert.InRange(frames * Time.deltaTime, 7.8f, 8.1f);
		Assert.Equal("Scenario", Engine.SceneName);
		game.Do("wait 0.1");
		Assert.Equal("track", Engine.SceneName);
	}

	[Fact]
	public void LoadingBarGrowsWithTimeToSixTenths()
	{
		var game = Game.Menu().Do("tap Menu/Level/debutant", "wait 4");
		float half = Game.Get<Transform>("Menu/Loading/loadingBar").localScale.x;
		game.Do("wait 3.9");
		float full = Game.Get<Transform>("Menu/Loading/loadingBar").localScale.x;
		// Worked: the bar is about 0.3 at 4 s and just under 0.6 at 7.9 s, so it grows roughly in
		// step with time up to 0.6.
		Assert.InRange(half, 0.28f, 0.32f);
		Assert.InRange(full, 0.58f, 0.6f);
	}

	[Fact]
	public void HomeReloadsTheScenario()
	{
		var game = Game.Menu().Do("tap Menu/Level/home");
		Assert.Equal(2, game.Count("[scene] Scenario"));
		Assert.NotNull(GameObject.Find("Menu/Level/debutant"));
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		var game = Game.Menu().Do("key Escape");
		Assert.Equal(1, game.Count("[quit]"));
	}

	[Fact]
	public void SheetsKeepTheirTextureAspectOnAnyScreen()
	{
		Game.Menu();
		Transform sheet = Game.Get<Transform>("Menu/Level/choixStartDefaut");
		Assert.Equal(0.9375f, sheet.localScale.y, 3);
		Screen.width = 800;
		Screen.height = 1280;
		Engine.Frame();
		Assert.Equal(1f, sheet.localScale.x);
		Assert.Equal(0.366f, sheet.localScale.y, 3);
		Assert.NotNull(sheet.GetComponent<AspectRatioKeeper>());
	}

	[Fact]
	public void PixelInsetLetterboxesTheTargetAspect()
	{
		Game.Menu();
		// 600 by 400 is narrower than 16:9, so top and bottom are cropped: y 20 and height -40
		// take 20 off each. It is wider than 4:3, so there each side loses 50.
		Rect bars = AspectRatioHelper.GetPixelInsetToCropAccordingToAspectRatio(600, 400, 16, 9);
		Assert.Equal(20, bars.y, 3);
		Assert.Equal(-40, bars.height, 3);
		Assert.Equal(0, bars.width, 3);
		Rect sides = AspectRatioHelper.GetPixelInsetToCropAccordingToAspectRatio(600, 400, 4, 3);
		Assert.Equal(50, sides.x, 1);
		Assert.Equal(-100, sides.width, 1);
		Assert.Equal(0, sides.height, 3);
	}
}
