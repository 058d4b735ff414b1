/*
 * Builds single scripts in a scene named "placed", through Place, so their fields are set before
 * Awake, then checks the positions, rects, texts and loads they produce. The last test instead
 * drives a wheel in a real race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12-17: the scripts a scene places, made here the way a scene makes them.
public class PlacedTests : Play
{
	/// <summary>
	/// Adds a fresh component of type T on a new object with the given name.
	/// </summary>
	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void FollowersKeepTheirObjectAtTheFollowedOnePlusTheOffsets()
	{
		Follow2D follow2 = null;
		Follow3D follow3 = null;
		Place(() => {
			GameObject followed = new GameObject("Followed");
			followed.transform.position = new Vector3(1, 2, 3);
			GameObject car = new GameObject("Car");
			car.transform.position = new Vector3(0, 10, 0);
			follow2 = Make<Follow2D>("Camera2D");
			follow2.followed = followed;
			follow2.xOffset = 1;
			follow2.yOffset = -1;
			follow2.transform.position = new Vector3(0, 0, -5);
			follow3 = Make<Follow3D>("Camera3D");
			follow3.followed = followed;
			follow3.car = car;
			follow3.xOffset = 1;
			follow3.yOffset = 2;
			follow3.zOffset = -3;
		});
		Run("frames 1");
		// x is 1 + 1 and y is 2 − 1, while z keeps the camera's own −5.
		Assert.Equal(new Vector3(2, 1, -5), follow2.transform.position);
		// x is 1 + 1 and z is 3 − 3 from the followed object, but y is the car's 10 plus 2.
		Assert.Equal(new Vector3(2, 12, 0), follow3.transform.position);
		// From (2,12,0) to (1,2,3) the differences are 1, 10 and −3, so the distance is √(1+100+9)
		// = √110.
		Assert.Equal((float)System.Math.Sqrt(110), follow3.distance, 4);
	}

	[Fact]
	public void OneFingerSwipesReadAsLeftRightOrJumpWithTheirBoxes()
	{
		SwipeControl swipe = null;
		Place(() => {
			swipe = Make<SwipeControl>("Swipe");
			swipe.guiSwipe = Make<GUIText>("Swipe text");
			swipe.guiState = Make<GUIText>("State text");
			swipe.guiSubst = Make<GUIText>("Subtraction text");
			swipe.guiStartXY = Make<GUIText>("Start text");
			swipe.guiEndXY = Make<GUIText>("End text");
		});
		// A leftward swipe of 200 with a 10-pixel rise reads as Left. The End box is drawn at the
		// end point with size 140 by 40.
		Run("swipe 300 200 100 210");
		Assert.Equal("Swipe Left", swipe.guiSwipe.text);
		Assert.Equal("x:300 y:200", swipe.guiStartXY.text);
		Assert.Equal("x:100 y:210", swipe.guiEndXY.text);
		Assert.Equal(new Rect(100, 210, 140, 40), Drawn("End").rect);
		Run("swipe 100 200 300 200");
		Assert.Equal("Swipe Right", swipe.guiSwipe.text);
		// A rise of 100 outweighs a 30-pixel sideways move, so this swipe reads as Jump.
		Run("swipe 100 300 130 200");
		Assert.Equal("Swipe Jump", swipe.guiSwipe.text);
		Assert.Equal("Ended", swipe.guiState.text);
	}

	[Fact]
	public void InGameGUIDrawsItsFourButtonsAtTheRectsOfStart()
	{
		Place(() => {
			InGameGUI gui = Make<InGameGUI>("Touch buttons");
			gui.touchUpTexture = new Texture2D(8, 8) { name = "up" };
			gui.touchDownTexture = new Texture2D(8, 8) { name = "down" };
			gui.touchLeftTexture = new Texture2D(8, 8) { name = "left" };
			gui.touchRightTexture = new Texture2D(8, 8) { name = "right" };
		});
		Run("frames 1");
		// All four buttons share y 426 and size 100, with two at the left edge and two mirrored at
		// the right.
		Assert.Equal(new Rect(50, 426, 100, 100), Drawn("up").rect);
		Assert.Equal(new Rect(200, 426, 100, 100), Drawn("down").rect);
		Assert.Equal(new Rect(724, 426, 100, 100), Drawn("left").rect);
		Assert.Equal(new Rect(874, 426, 100, 100), Drawn("right").rect);
	}

	[Fact]
	public void WebInterfaceOpensTheUrl()
	{
		Make<WebInterface>("Web").OpenWebsite("https://example.org/help");
		Assert.Equal("url: https://example.org/help", Engine.Output.Last());
	}

	[Fact]
	public void ExampleClassLoadsLevel02OnSpace()
	{
		Place(() => Make<ExampleClass>("Example"));
		Run("key space", "frames 4");
		// The first output line is skipped. The next two are the key name and a 0, before level02
		// loads.
		Assert.Equal(new[] { "space", "0" }, Engine.Output.Skip(1).Take(2));
		Assert.Equal("level02", Application.loadedLevelName);
	}

	[Fact]
	public void LoaderHoldsSceneTwoAtNinetyPercent()
	{
		Place(() => Make<loader>("Loader"));
		// Space starts loading scene two, but the load is held at 0.9, so the placed scene stays
		// current and the 90% label shows.
		Run("key space", "frames 10");
		Assert.Equal("placed", Application.loadedLevelName);
		Assert.True(Application.isLoadingLevel);
		Assert.NotNull(Drawn("90%"));
		Assert.Equal("0.9", Engine.Output.Last());
	}

	[Fact]
	public void WheelSkidEasesTowardSlipOverFiveAndDropsWhenTheWheelLeaves()
	{
		ToRace();
		CarController car = Find<CarController>("Player");
		WheelInfo wheel = car.rearWheel.GetComponent<WheelInfo>();
		car.rearWheel.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		Run("frames 1");
		// With a velocity of 10, skidcalc reads 0.2 after one frame and 0.38 after two.
		Assert.Equal(0.2f, wheel.skidcalc, 4);
		Run("frames 1");
		Assert.Equal(0.38f, wheel.skidcalc, 4);
		// The skid volume lags one frame behind skidcalc. After the wheel separates, skidcalc
		// drops to 0 while the volume still shows the previous 0.38.
		Assert.Equal(0.2f, car.skid.volume, 4);
		Engine.Separate(car.rearWheel, GameObject.Find("Terrain"));
		Run("frames 1");
		Assert.Equal(0, wheel.skidcalc);
		Assert.Equal(0.38f, car.skid.volume, 4);
	}
}
