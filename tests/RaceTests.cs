/*
 * Drives a race through pedals, keys, the steering wheel, arrows, hits and triggers, then checks
 * the car's inputs, hinge limits, sound volumes and pitches, the timer and pause, failing, winning
 * and its coin payouts, ads, and the Next button. Timer asserts imply 0.02 s per frame, because 25
 * frames show 0.5 s and 100 frames save 2 s.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7-9: driving, race flow, win and coins.
public class RaceTests : Play
{
	static CarController Car() { return Find<CarController>("Player"); }
	static GUI_ingame Gui() { return Camera.main.GetComponent<GUI_ingame>(); }

	/// <summary>
	/// Holds a touch at the centre of the item drawn with this text.
	/// </summary>
	static void HoldOn(string drawn)
	{
		Rect r = Drawn(drawn).rect;
		Run(FormattableString.Invariant($"hold {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	[Fact]
	public void PedalsAndKeysDriveTheWheelsAndTheEngineSound()
	{
		ToRace();
		CarController car = Car();
		Rigidbody wheel = car.rearleftWheel.GetComponent<Rigidbody>();
		float height = Drawn("gaspedal").rect.height;
		HoldOn("gaspedal");
		Run("frames 12");
		Assert.Equal(1, car.v);
		// After 12 frames of gas, v is 1 and the rear left wheel spins at −20 about z.
		Assert.Equal(-20, wheel.angularVelocity.z, 3);
		Assert.True(Drawn("gaspedal").rect.height < height);
		Assert.Equal(1, car.accelerate.volume);
		Assert.Equal(0, car.idle.volume);
		// With a wheel spin of 20, accelerate pitch is 0.75 + 20/30 and idle pitch is 0.8 + 20/40.
		Assert.Equal(0.75f + 20 / 30f, car.accelerate.pitch, 3);
		Assert.Equal(0.8f + 20 / 40f, car.idle.pitch, 3);
		Run("release", "frames 4");
		// After release, v falls back to 0.5 within four frames. S then takes it to −0.3 in three
		// frames, and W to 0.2 in two.
		Assert.Equal(0.5f, car.v, 3);
		Run("key S", "frames 3");
		Assert.Equal(-0.3f, car.v, 3);
		Run("keyup S", "key W", "frames 2");
		Assert.Equal(0.2f, car.v, 3);
	}

	[Fact]
	public void NoPedalClickUntilAPedalIsPressedAndReleased()
	{
		ToRace();
		Run("frames 5");
		Assert.DoesNotContain("audio: pedaloff", Engine.Output);
		HoldOn("breakpedal");
		Run("frames 2");
		Assert.True(Car().v < 0);
		Run("release", "frames 2");
		// A single press and release gives exactly one pedalon and one pedaloff, and neither plays
		// before the press.
		Assert.Single(Engine.Output, "audio: pedalon");
		Assert.Single(Engine.Output, "audio: pedaloff");
	}

	[Fact]
	public void TheWheelSteersBothHingesAndTurnsTheDrawnWheel()
	{
		ToRace();
		CarController car = Car();
		Run("hold 356 476", "frames 40");
		// A hold right of the wheel's centre brings h to 0.5. Both hinge limits follow h times 35,
		// which is 17.5, and the drawn wheel turns 45 degrees.
		Assert.Equal(0.5f, car.h, 2);
		Assert.Equal(17.5f, car.leftSteer.limits.min, 1);
		Assert.Equal(17.5f, car.rightSteer.limits.min, 1);
		Assert.Equal(45, Drawn("steerwheel").angle, 0);
		Run("release", "frames 40");
		Assert.Equal(0, car.h, 2);
	}

	[Fact]
	public void ArrowsSteerWhileHeldAndShowTheirPressedTexture()
	{
		ToGarage();
		Find<Settings>("Settings").currentcontrol = 3;
		Tap("Play");
		Tap("Play");
		Run("frames 4", "hold 900 500", "frames 40");
		Assert.Equal(1, Car().h, 2);
		// A held right arrow gives h 1, so the hinge limit reaches the full 35.
		Assert.Equal(35, Car().rightSteer.limits.min, 1);
		Assert.NotNull(Drawn("steerrighttap"));
		Assert.NotNull(Drawn("steerleft"));
	}

	/// <summary>
	/// The speeds probe the edges of each hit sound: below 1 plays nothing, and 1, 5, 9 and 10 each
	/// pick the next clip.
	/// </summary>
	[Theory]
	[InlineData(0.9f, null)]
	[InlineData(1f, "hit1")]
	[InlineData(5f, "hit2")]
	[InlineData(9f, "hit3")]
	[InlineData(10f, "hit4")]
	public void AHitPlaysTheSoundOfItsForce(float speed, string clip)
	{
		ToRace();
		int mark = Engine.Output.Count;
		Run(FormattableString.Invariant($"hit {speed}"), "frames 1");
		Assert.Equal(clip == null ? new string[0] : new[] { "audio: " + clip }, Since(mark).Where(l => l.StartsWith("audio: hit")));
	}

	[Fact]
	public void SoundOffStopsTheCarSounds()
	{
		ToRace();
		CarController car = Car();
		Assert.True(car.skid.isPlaying && car.idle.isPlaying && car.crowd.isPlaying && car.accelerate.isPlaying);
		Find<Settings>("Settings").soundon = false;
		int mark = Engine.Output.Count;
		Run("frames 1", "hit 5", "frames 1");
		Assert.False(car.skid.isPlaying || car.idle.isPlaying || car.crowd.isPlaying || car.accelerate.isPlaying);
		Assert.DoesNotContain(Since(mark), l => l.StartsWith("audio:"));
	}

	[Fact]
	public void StartTriggerTimesPauseStopsTimeAndLeavingTheLevelFails()
	{
		ToRace();
		Run("frames 10");
		Assert.NotNull(Drawn("TIME: 00:00:000"));
		Assert.NotNull(Drawn("BEST: --:--:---"));
		Run("trigger Start enter", "frames 25");
		Tap("Pause");
		// Pause sets timeScale to 0, so the timer text stays the same across the next 20 frames.
		Assert.Equal(0, Time.timeScale);
		string time = Engine.Drawn.Find(i => i.text.StartsWith("TIME")).text;
		Assert.StartsWith("TIME: 00:00:5", time);
		Run("frames 20");
		Assert.NotNull(Drawn(time));
		Assert.NotNull(Drawn("Retry"));
		Tap("Resume");
		Assert.Equal(1, Time.timeScale);
		// Leaving the LevelLimit fails the race, which removes Resume. Retry then reloads scene 1
		// a second time.
		Run("trigger LevelLimit exit", "frames 2");
		Assert.True(Gui().failed);
		Assert.Contains("audio: failsound", Engine.Output);
		Assert.Null(Drawn("Resume"));
		Tap("Retry");
		Run("frames 1");
		Assert.Equal(2, Engine.Output.Count(l => l == "scene 1 level01"));
		Assert.False(Gui().failed);
	}

	[Fact]
	public void ARecordIsSavedPaysOneHundredGoesToTheLeaderboardOnceAndStopsSkidAndAccelerate()
	{
		PlayerPrefs.SetInt("coins", 1000);
		ToRace();
		Run("trigger Start enter", "frames 100", "trigger Finish enter", "frames 10");
		// Ten frames after the finish, the shown coins have only begun counting up from 1000
		// toward the 100 reward.
		Assert.InRange(Find<coinscomp>("Coins").coins, 1005, 1010);
		int mark = Engine.Output.Count;
		Run("frames 110");
		Assert.Single(Since(mark), l => l.Contains("Coins saved"));
		Assert.DoesNotContain(Since(mark), l => l == "audio: skid" || l == "audio: accelerate");
		Assert.False(Car().skid.isPlaying || Car().accelerate.isPlaying);
		Assert.True(Car().idle.isPlaying && Car().crowd.isPlaying);
		// 100 frames between the triggers are saved as a best time of 2 s, and the score goes to
		// the leaderboard exactly once.
		Assert.Equal(2, PlayerPrefs.GetFloat("level01"), 1);
		Assert.Contains(Engine.Drawn, i => i.text.StartsWith("NEW RECORD: 00:02:0"));
		Assert.Equal(1100, PlayerPrefs.GetInt("coins"));
		Assert.Single(Engine.Output, l => l.StartsWith("leaderboard YOUR_LEADERBOARD_ID_01: 20"));
		Tap("Next");
		Run("frames 4");
		Assert.Equal("level02", Application.loadedLevelName);
	}

	[Fact]
	public void ASlowerRunShowsCurrentAndBestAndPaysFiftyEvenWithSoundOff()
	{
		PlayerPrefs.SetFloat("level01", 1);
		ToRace();
		Find<Settings>("Settings").soundon = false;
		Run("trigger Start enter", "frames 100", "trigger Finish enter", "frames 60");
		Assert.Equal(1, PlayerPrefs.GetFloat("level01"));
		Assert.Contains(Engine.Drawn, i => i.text.StartsWith("CURRENT: 00:02:0"));
		// A 2 s run does not beat the saved 1 s, so the best is kept and only 50 coins are paid,
		// even with sound off.
		Assert.NotNull(Drawn("BEST: 00:01:000"));
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void QWinsAndOnlyAFinishedRewardedVideoPaysTheRaceCoinsAgainEvenWithSoundOff()
	{
		ToRace();
		Run("trigger Start enter", "frames 10", "key Q", "frames 110");
		Assert.True(Gui().win);
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		// The next ad ends Skipped, and a skipped video pays nothing.
		Run("ads skip");
		Tap("extracoins");
		Run("frames 110");
		Assert.Contains("ad: rewardedVideo Skipped", Engine.Output);
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		Find<Settings>("Settings").soundon = false;
		Tap("extracoins");
		Run("frames 110");
		// A finished video pays the race's 100 again, with no cashier sound when sound is off, and
		// the button is then gone.
		Assert.Equal(200, PlayerPrefs.GetInt("coins"));
		Assert.DoesNotContain("audio: cashiersound", Engine.Output);
		Assert.Null(Drawn("extracoins"));
	}

	// Opened alone, as in the editor: no Settings, Coins or LeaderBoards object from the title.
	[Fact]
	public void ALevelOpenedAloneDrivesByTouchAndDrawsItsWinPanel()
	{
		// Scene 1 opened directly, without the title, still drives by touch and draws its win
		// panel.
		Engine.Open(1);
		Run("frames 1");
		HoldOn("gaspedal");
		Run("frames 12");
		Assert.Equal(1, Car().v);
		Run("release", "trigger Start enter", "frames 10", "key Q", "frames 3");
		Assert.NotNull(Drawn("Garage"));
		Assert.NotNull(Drawn("Next"));
		Tap("Retry");
		// This second run takes 20 frames against the first run's 10, so it is slower and the
		// panel shows CURRENT.
		Run("frames 1", "trigger Start enter", "frames 20", "key Q", "frames 3");
		Assert.Contains(Engine.Drawn, i => i.text.StartsWith("CURRENT: "));
	}

	[Fact]
	public void TheLastLevelHasNoNextButton()
	{
		// Left from the first level wraps to level28, and winning there draws Retry but no Next.
		ToRace("Left");
		Assert.Equal("level28", Application.loadedLevelName);
		Run("key Q", "frames 2");
		Assert.NotNull(Drawn("Retry"));
		Assert.Null(Drawn("Next"));
	}
}
