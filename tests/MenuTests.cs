/*
 * Walks the title and garage menus: the loading view, the front menu buttons and settings toggles,
 * the level and car carousels, buying cars with coins, the control scheme a race lays out, and
 * best times on placards. Menu buttons are reached by Tap on the text the next frame draws, and
 * results are read from prefs, settings fields, drawn items and printed output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-6: title, garage front menu, level, car and control choice, best times.
public class MenuTests : Play
{
	[Fact]
	public void TitlePlayShowsTheLoadingViewThenTheGarage()
	{
		Engine.Open(0);
		Run("frames 1");
		Tap("Play");
		Assert.Contains("audio: clicksound", Engine.Output);
		Run("frames 1");
		// Each frame advances the loading view, from 30% to 60%, before scene 29, the garage,
		// loads.
		Assert.NotNull(Drawn("blackbg"));
		Assert.NotNull(Drawn("30%"));
		Run("frames 1");
		Assert.NotNull(Drawn("60%"));
		Run("frames 2");
		Assert.Equal(29, Application.loadedLevel);
		Assert.Contains("scene 29 garage", Engine.Output);
	}

	[Fact]
	public void FrontMenuShowsCoinsOpensCarouselsAndFlipsSettings()
	{
		PlayerPrefs.SetInt("coins", 1234);
		ToGarage();
		Assert.NotNull(Drawn("1234"));
		Settings settings = Find<Settings>("Settings");
		Tap("Play");
		Assert.True(settings.levelmenu);
		Tap("Garage");
		Tap("Carselect");
		Assert.True(settings.carmenu);
		Tap("Garage");
		Tap("SteerSetup");
		Assert.True(settings.controlmenu);
		Tap("Garage");
		Assert.False(settings.levelmenu || settings.carmenu || settings.controlmenu);

		Run("frames 1");
		// Two drawn items carry the text SteerSetup, and the one drawn last opens the
		// leaderboards.
		Tap(Engine.Drawn.FindLast(i => i.text == "SteerSetup"));
		Assert.Contains("leaderboards: ", Engine.Output);
		Tap("Privacy");
		// The URL line is second to last, so the link opens before the click sound plays.
		Assert.Equal("url: http://www.privacy-pages.example/privacy_policy.html", Engine.Output[Engine.Output.Count - 2]);
		Assert.Equal("audio: clicksound", Engine.Output.Last());

		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// The label names the current state, so tapping the "on" button turns music off, and the
		// player stops one frame later.
		Tap("Musiconoff on");
		Run("frames 1");
		Assert.False(settings.musicon);
		Assert.False(music.isPlaying);
		Tap("Musiconoff off");
		Run("frames 1");
		Assert.True(music.isPlaying);
		Tap("Shadowonoff on");
		Run("frames 1");
		Assert.Equal(LightShadows.None, GameObject.Find("Directional light").GetComponent<Light>().shadows);

		Tap("Soundonoff on");
		Assert.False(settings.soundon);
		int mark = Engine.Output.Count;
		Tap("Privacy");
		// With sound off, the same button gives no click.
		Assert.DoesNotContain("audio: clicksound", Since(mark));
	}

	[Fact]
	public void LevelCarouselWrapsStepsBySwipesAndLoadsTheNextSceneIndex()
	{
		ToGarage();
		Tap("Play");
		GUI_garage garage = Camera.main.GetComponent<GUI_garage>();
		Tap("Left");
		Run("frames 100");
		// Left from the first level wraps to index 27, the last of the 28 level cameras, and 100
		// frames let the camera arrive there.
		Assert.True(Vector3.Distance(Camera.main.transform.position, garage.LevelCameras[27].transform.position) < 0.01f);
		Tap("Right");
		// Right returns to the first level. Only one of the two leftward swipes, 160 and 140
		// pixels, steps the carousel, because the race that loads is level02.
		Run("swipe 600 300 440 300", "swipe 600 300 460 300");
		Tap("Play");
		Run("frames 1");
		Assert.NotNull(Drawn("loadingscreen"));
		Run("frames 3");
		Assert.Equal("level02", Application.loadedLevelName);
	}

	[Fact]
	public void ATapOnlyClicksInTheCentreAreaAndAButtonClicksOnce()
	{
		ToGarage();
		Tap("Play");
		int mark = Engine.Output.Count;
		Tap("Right");
		Assert.Single(Since(mark), "audio: clicksound");
		// A tap away from the centre area gives no click. The centre tap below clicks once and
		// loads the shown level.
		Run("tap 200 100");
		Assert.Single(Since(mark), "audio: clicksound");
		Run("tap 512 288", "frames 4");
		Assert.Equal(2, Since(mark).Count(l => l == "audio: clicksound"));
		Assert.Equal("level02", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingCarsTakesAndSavesCoinsAndTheRaceShowsTheChosenModel()
	{
		PlayerPrefs.SetInt("coins", 15000);
		ToGarage();
		Tap("Carselect");
		Tap("Right");
		int mark = Engine.Output.Count;
		Tap("BuywCoins1");
		// 15000 minus the first car's 5000 leaves 10000, and the bought car's pref is saved as 5.
		Assert.Equal(10000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("car02"));
		Assert.Contains("audio: enginerevsound", Since(mark));
		Assert.Equal("carboughtmat", GameObject.Find("Placard02").GetComponent<Renderer>().material.name);
		Assert.Equal("cardefmat", GameObject.Find("Placard03").GetComponent<Renderer>().material.name);
		Tap("Right");
		// The second car costs the remaining 10000, leaving 0.
		Tap("BuywCoins2");
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("car03"));
		Tap("Left");
		Tap("Garage");
		// Going Left from the third car settles the choice on the second, whose model alone is
		// active in the garage and then in the race.
		Assert.Equal(new[] { false, true, false }, Camera.main.GetComponent<GUI_garage>().CarModels.Select(m => m.activeSelf));
		Tap("Play");
		Tap("Play");
		Run("frames 4");
		Assert.Equal(new[] { false, true, false }, Find<CarSetup>("Player").CarModels.Select(m => m.activeSelf));
	}

	[Fact]
	public void TheBuyButtonNeedsTheCoinsAndAnUnownedCarCannotBeChosen()
	{
		PlayerPrefs.SetInt("coins", 9999);
		ToGarage();
		Tap("Carselect");
		Tap("Right");
		Assert.NotNull(Drawn("BuywCoins1"));
		Tap("Right");
		Run("frames 1");
		// With 9999 coins, the 10000 price hides the second buy button. Garage is also hidden on
		// an unowned car, and the centre tap does not choose it, so currentcar stays 0.
		Assert.Null(Drawn("BuywCoins2"));
		Assert.Null(Drawn("Garage"));
		Run("tap 512 288");
		Assert.Equal(0, Find<Settings>("Settings").currentcar);
	}

	/// <summary>
	/// Each case gives the steering item's x and the gas pedal's x. The brake sits at 0 when gas is
	/// at 64, and otherwise at 896.
	/// </summary>
	[Theory]
	[InlineData(0, "steerwheel", 224, 960)]
	[InlineData(1, "steerwheel", 736, 64)]
	[InlineData(2, "steerleft", 96, 960)]
	[InlineData(3, "steerleft", 608, 64)]
	public void TheChosenControlSchemeLaysOutTheRace(int scheme, string steering, float steeringX, float gasX)
	{
		ToGarage();
		Tap("SteerSetup");
		for (int i = 0; i < scheme; i++) Tap("Right");
		// Even schemes are confirmed with Garage and odd ones with the centre tap, so both ways of
		// choosing are checked.
		if (scheme % 2 == 0) Tap("Garage");
		else Run("tap 512 288");
		Assert.Equal(scheme, Find<Settings>("Settings").currentcontrol);
		Tap("Play");
		Tap("Play");
		Run("frames 4");
		Assert.Equal(steeringX, Drawn(steering).rect.x);
		Assert.Equal(gasX, Drawn("gaspedal").rect.x);
		Assert.Equal(gasX == 64 ? 0 : 896, Drawn("breakpedal").rect.x);
	}

	[Fact]
	public void LevelPlacardsShowSavedBestTimesAndDeleteStatsClearsEverything()
	{
		PlayerPrefs.SetFloat("level01", 83.5f);
		PlayerPrefs.SetFloat("level12", 3700.25f);
		PlayerPrefs.SetInt("coins", 5);
		ToGarage();
		Transform levels = GameObject.Find("Levels").transform;
		System.Func<int, string> placard = i => levels.Find("Levels" + i).Find("TimeText").GetComponent<TextMesh>().text;
		// 83.5 s reads as 1 minute, 23 s and 500 ms, and a level with no saved time shows dashes.
		Assert.Equal("01:23:500", placard(1));
		Assert.Equal("--:--:---", placard(2));
		// 3700.25 s is 61 min 40.25 s. The shown minutes wrap at 60, giving 01:40:250.
		Assert.Equal("01:40:250", placard(12));
		Find<playerstats>("PlayerStats").DeleteStats();
		Assert.Equal(0, PlayerPrefs.GetFloat("level01"));
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
	}
}
