/*
 * Checks the ad timer, the race-time ad, the objects that outlive scene loads, the music that
 * follows scene and setting, the loading overlay, and the purchased flag read from prefs. Each
 * test starts from a reset engine through Play, drives frames, keys and taps, and then reads the
 * printed output and the components found by tag or name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 and 11: the ad timer and the objects kept across scenes.
public class KeptTests : Play
{
	[Fact]
	public void AdTimerAllowsOneGarageAdPerPeriod()
	{
		ToGarage();
		AdTimer adtimer = Find<AdTimer>("AdTimer");
		// A one-unit period starting from zero. The asserts place its end between frame 45 and
		// frame 55, so exactly one garage ad shows. The second period only re-arms timetoshow and
		// shows no second ad while the garage stays open.
		adtimer.period = 1;
		adtimer.timer = 0;
		Run("frames 45");
		Assert.False(adtimer.timetoshow);
		Assert.DoesNotContain(Engine.Output, l => l.StartsWith("ad:"));
		Run("frames 10");
		Assert.Single(Engine.Output, "ad: default Finished");
		Run("frames 45");
		Assert.False(adtimer.timetoshow);
		Run("frames 10");
		Assert.True(adtimer.timetoshow);
		Assert.Single(Engine.Output, l => l.StartsWith("ad:"));
	}

	[Fact]
	public void ARaceShowsTheAllowedAdOnlyInItsFirstTwoSeconds()
	{
		ToRace();
		Run("frames 100");
		// The flag is set after 100 frames, which is past the race's first two seconds, so no ad
		// follows. The Retry reload then starts a new race, whose opening frames show the video ad
		// and clear the flag.
		Find<AdTimer>("AdTimer").timetoshow = true;
		Run("frames 5");
		Assert.DoesNotContain(Engine.Output, l => l.StartsWith("ad:"));
		Run("key Q", "frames 2");
		Tap("Retry");
		Run("frames 2");
		Assert.Single(Engine.Output, "ad: video Finished");
		Assert.False(Find<AdTimer>("AdTimer").timetoshow);
	}

	[Fact]
	public void KeptObjectsLiveOnAndSecondCopiesRemoveThemselves()
	{
		ToGarage();
		string[] tags = { "Settings", "Coins", "LeaderBoards", "AdTimer" };
		// Each kept object is held by identity, so it can be compared after the title scene loads
		// again.
		GameObject[] kept = tags.Select(GameObject.FindGameObjectWithTag).Append(GameObject.Find("Music")).ToArray();
		Assert.DoesNotContain(null, kept);
		Assert.NotNull(Find<Purchases>("Settings"));
		Application.LoadLevel(0);
		Run("frames 2");
		Assert.Equal("title", Application.loadedLevelName);
		// The title scene places its own copies again. One object per tag and a single music and
		// LoadingScreen mean those second copies removed themselves.
		Assert.Equal(kept, tags.Select(GameObject.FindGameObjectWithTag).Append(GameObject.Find("Music")));
		Assert.All(tags, t => Assert.Single(GameObject.FindGameObjectsWithTag(t)));
		Assert.Single(Object.FindObjectsOfType(typeof(music)));
		Assert.Single(Object.FindObjectsOfType(typeof(LoadingScreen)));
	}

	[Fact]
	public void MusicPlaysTitleMusicInMenusAndLevelMusicInRacesAndFollowsTheToggle()
	{
		Engine.Open(0);
		Run("frames 1");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.Equal("titlemusic", music.clip.name);
		Assert.True(music.isPlaying);
		ToRace();
		Assert.Equal("levelmusic", music.clip.name);
		Assert.True(music.isPlaying);
		// Turning music off takes effect on the next frame. Back in the garage, the clip switches
		// to title music.
		Find<Settings>("Settings").musicon = false;
		Run("frames 1");
		Assert.False(music.isPlaying);
		Run("key Q", "frames 2");
		Tap("Garage");
		Run("frames 1");
		Assert.Equal("titlemusic", music.clip.name);
	}

	[Fact]
	public void LoadingScreenShowsItsOverlayUntilNoLevelIsLoading()
	{
		Engine.Open(0);
		Tap("Play");
		GUITexture overlay = (GUITexture)GameObject.Find("LoadingScreen").GetComponent("GUITexture");
		Assert.Equal("texture", overlay.texture.name);
		// Play has already started the garage load. show() turns the overlay on, it stays on for
		// two frames while the load runs, and it is off by frame four.
		LoadingScreen.show();
		Assert.True(overlay.enabled);
		Run("frames 2");
		Assert.True(overlay.enabled);
		Run("frames 2");
		Assert.False(overlay.enabled);
	}

	[Fact]
	public void PurchasesReadsPurchasedFromThePrefs()
	{
		Engine.Open(0);
		Assert.False(Find<Purchases>("Settings").purchased);
		// Repeats the constructor's reset and registration so the title opens afresh. Its
		// Purchases then reads the pref set on the next line.
		Engine.Reset();
		Scenes.Register();
		PlayerPrefs.SetInt("Purchased", 1);
		Engine.Open(0);
		Assert.True(Find<Purchases>("Settings").purchased);
	}
}
