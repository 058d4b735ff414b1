/*
 * Register hands the stub engine one builder per build index, and Engine.Open runs that builder
 * whenever its scene opens. Builders combine Make, which creates a named, tagged and optionally
 * parented object, with Add, which attaches a component and fills its empty public texture and
 * clip fields. Helpers build carousels, hidden car models and trigger volumes. Open collects Awake
 * calls until the builder returns, so fields set on a component after Add are in place before its
 * Awake. All 28 level indices share the one Level builder, so every level has the same layout.
 */
using System.Reflection;
using UnityEngine;

// The build list: 0 "title", 1-28 "level01".."level28", 29 "garage". Each builder makes the
// objects, tags, names and fields that the scripts look up. Missing art and sound are blank
// placeholders named after their fields; button borders keep buttons drawn together apart.
public static class Scenes
{
	public static void Register()
	{
		Engine.Register(0, "title", Title);
		// The "00" format pads to two digits: i = 5 registers "level05".
		for (int i = 1; i <= 28; i++) Engine.Register(i, "level" + i.ToString("00"), Level);
		Engine.Register(29, "garage", Garage);
	}

	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			// Only public fields that are still null get a placeholder, so values a script sets in
			// its field initialisers stay.
			if (f.FieldType == typeof(Texture2D) && f.GetValue(c) == null) f.SetValue(c, new Texture2D(128, 128) { name = f.Name });
			if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip { name = f.Name });
		}
		return c;
	}

	static AudioSource Source(GameObject g, string clip)
	{
		AudioSource s = g.AddComponent<AudioSource>();
		s.clip = new AudioClip { name = clip };
		return s;
	}

	static void Title()
	{
		GameObject cam = Make("Main Camera", "MainCamera");
		Add<Camera>(cam);
		Add<GUI_titlescreen>(cam);
		Add<AudioSource>(cam);
		GameObject settings = Make("Settings", "Settings");
		Add<Settings>(settings);
		Add<Purchases>(settings);
		Add<coinscomp>(Make("Coins", "Coins"));
		Add<LeaderBoards>(Make("LeaderBoards", "LeaderBoards"));
		GameObject adtimer = Make("AdTimer", "AdTimer");
		Add<AdTimer>(adtimer);
		Add<dontdestroy>(adtimer);
		music m = Add<music>(Make("Music"));
		// Uses titlemusic as Add left it, which is a placeholder named "titlemusic" unless music
		// sets one itself.
		m.gameObject.AddComponent<AudioSource>().clip = m.titlemusic;
		Add<LoadingScreen>(Make("LoadingScreen"));
		Add<Light>(Make("Directional light"));
	}

	static void Garage()
	{
		Add<playerstats>(Make("PlayerStats", "PlayerStats"));
		GameObject cam = Make("Main Camera", "MainCamera");
		Add<Camera>(cam);
		GUI_garage gui = Add<GUI_garage>(cam);
		Add<AudioSource>(cam);
		GameObject main = Make("CameraMain");
		Add<Camera>(main);
		main.transform.position = cam.transform.position = new Vector3(0, 5, -10);
		gui.Levels = Row("Levels", 28, "LevelCamera", new Vector3(0, 2, 10));
		gui.Cars = Row("Cars", 3, "CarCamera", new Vector3(10, 2, 0));
		gui.Controls = Row("Controls", 4, "ControlsCam", new Vector3(-10, 2, 0));
		foreach (Transform level in gui.Levels.transform) Add<TextMesh>(Make("TimeText", "Untagged", level.gameObject));
		// A null parent makes each garage car model a hidden root object.
		for (int i = 1; i <= 3; i++) gui.CarModels.Add(Model("Car0" + i, null));
		gui.carplacard02 = Make("Placard02");
		gui.carplacard03 = Make("Placard03");
		Add<Renderer>(gui.carplacard02);
		Add<Renderer>(gui.carplacard03);
		gui.cardefmat = new Material { name = "cardefmat" };
		gui.carboughtmat = new Material { name = "carboughtmat" };
		gui.garageButtonBorder = 200;
		gui.carButtonBorder = 150;
		gui.steerButtonBorder = 300;
		gui.leaderboardsButtonBorder = 450;
		gui.soundButtonBorder = 0;
		gui.musicButtonBorder = 150;
		gui.shadowButtonBorder = 300;
		gui.privacyButtonBorder = 40;
		Add<Light>(Make("Directional light"));
	}

	// A carousel: children one step apart, each with its camera.
	static GameObject Row(string name, int count, string camera, Vector3 step)
	{
		GameObject row = Make(name);
		for (int i = 0; i < count; i++)
		{
			GameObject item = Make(name + (i + 1), "Untagged", row);
			// Item i sits at step times i: Levels3 (i = 2) is at (0, 4, 20).
			item.transform.position = step * i;
			Add<Camera>(Make(camera, "Untagged", item));
		}
		return row;
	}

	static GameObject Model(string name, GameObject parent)
	{
		GameObject model = Make(name, "Untagged", parent);
		// Find and the tag lookups skip an inactive model until it is activated.
		model.SetActive(false);
		return model;
	}

	static GameObject Trigger(string name)
	{
		GameObject trigger = Make(name);
		Add<Collider>(trigger);
		return trigger;
	}

	static void Level()
	{
		GameObject cam = Make("Main Camera", "MainCamera");
		Add<Camera>(cam);
		Add<GUI_ingame>(cam);
		Add<AudioSource>(cam);
		GameObject player = Make("Player", "Player");
		Add<Rigidbody>(player);
		CarController car = Add<CarController>(player);
		CarSetup setup = Add<CarSetup>(player);
		for (int i = 1; i <= 3; i++) setup.CarModels.Add(Model("Car0" + i, player));
		car.centerofmass = Make("CenterOfMass", "Untagged", player).transform;
		// This is relative to the player, so the centre of mass sits half a unit below it.
		car.centerofmass.localPosition = new Vector3(0, -0.5f, 0);
		car.chassis = Make("Chassis", "PlayerChassis", player);
		Add<Collider>(car.chassis);
		GameObject terrain = Make("Terrain");
		Add<Collider>(terrain);
		GameObject[] wheels = new GameObject[4];
		// This order fixes which wheel each car field below gets: index 0 is front right, 1 rear
		// right, 2 front left and 3 rear left.
		string[] names = { "WheelFrontRight", "WheelRearRight", "WheelFrontLeft", "WheelRearLeft" };
		for (int i = 0; i < 4; i++)
		{
			wheels[i] = Make(names[i], "Wheel", player);
			Add<Rigidbody>(wheels[i]);
			Add<WheelInfo>(wheels[i]);
			// Every wheel starts out touching the terrain, so each physics step sends
			// OnCollisionStay to both the wheel and the terrain.
			Engine.Contact(wheels[i], terrain);
		}
		car.frontWheel = wheels[0];
		car.rearWheel = wheels[1];
		car.frontleftWheel = wheels[2];
		car.rearleftWheel = wheels[3];
		car.rightSteer = Add<HingeJoint>(wheels[0]);
		car.leftSteer = Add<HingeJoint>(wheels[2]);
		car.idle = Source(player, "idle");
		car.accelerate = Source(player, "accelerate");
		car.crowd = Source(player, "crowd");
		car.skid = Source(player, "skid");
		car.effects = Source(player, "effects");
		Follow3D follow = Add<Follow3D>(cam);
		follow.followed = follow.car = player;
		follow.yOffset = 3;
		follow.zOffset = -6;
		// The typed command "trigger Finish enter" finds this object by name and sends its scripts
		// OnTriggerEnter with the chassis collider.
		Add<CheckStartTrigger>(Trigger("Start"));
		Add<CheckFinishTrigger>(Trigger("Finish"));
		Add<CheckLevelLimit>(Trigger("LevelLimit"));
		Add<Light>(Make("Directional light"));
	}
}
