/*
 * Turns each typed line into input for the stub engine: the first word picks the action, and the
 * rest are numbers or object names. Touches get the lowest free finger id. They are given in GUI
 * points but stored with y from the bottom. Tap, swipe and release run the frames that show each
 * phase.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The typed commands: frames, touches and clicks in GUI points (y from the top), keys, the
// triggers and hits that the host's physics would send, how the next ad ends, and what was drawn.
public static class Commands
{
	public static void Run(string line)
	{
		string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "frames":
				// n(1) is parsed on each pass and compared as a float, so "frames 2.5" runs three
				// frames.
				for (int i = 0; i < n(1); i++) Engine.Frame();
				break;
			case "tap":
				// The first frame shows the finger as Began. The second sees it Ended together
				// with the click in OnGUI, and then drops it.
				int id = Finger(n(1), n(2));
				Engine.Frame();
				Lift(id);
				Engine.Click(n(1), n(2));
				Engine.Frame();
				break;
			case "swipe":
				id = Finger(n(1), n(2));
				Engine.Frame();
				Move(id, n(3), n(4), TouchPhase.Moved);
				Engine.Frame();
				Lift(id);
				Engine.Frame();
				break;
			case "hold":
				Finger(n(1), n(2));
				break;
			case "release":
				foreach (Touch t in Engine.touches.ToList()) Lift(t.fingerId);
				Engine.Frame();
				break;
			case "key":
				Engine.Press(Key(w[1]));
				break;
			case "keyup":
				Engine.Release(Key(w[1]));
				break;
			case "trigger":
				Engine.Trigger(Named(w[1]), Named("Chassis").GetComponent<Collider>(), w[2] == "enter");
				break;
			case "hit":
				Engine.Hit(Named("Player"), Named("Terrain"), new Vector3(n(1), 0, 0));
				break;
			case "ads":
				Engine.skipNextAd = w[1] == "skip";
				break;
			case "show":
				foreach (GUIItem item in Engine.Drawn) Engine.Print(item.ToString());
				break;
			default:
				Engine.Print("unknown command: " + w[0]);
				break;
		}
	}

	static GameObject Named(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) throw new ArgumentException("no object " + name + " in this scene");
		return g;
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	static int Finger(float x, float y)
	{
		// This is the lowest fingerId from 0 to 9 that is not in use; with all ten taken, First
		// throws.
		int id = Enumerable.Range(0, 10).First(i => Engine.touches.All(t => t.fingerId != i));
		Engine.touches.Add(new Touch { fingerId = id });
		Move(id, x, y, TouchPhase.Began);
		return id;
	}

	static void Lift(int id)
	{
		Touch t = Engine.touches.First(f => f.fingerId == id);
		// Flips the stored y back to a GUI point so that Move keeps the position: at height 576, a
		// stored 476 gives 100, which is stored again as 476.
		Move(id, t.position.x, Screen.height - t.position.y, TouchPhase.Ended);
	}

	// The scripts read touches with y from the bottom.
	static void Move(int id, float x, float y, TouchPhase phase)
	{
		int i = Engine.touches.FindIndex(t => t.fingerId == id);
		Engine.touches[i] = new Touch { fingerId = id, position = new Vector2(x, Screen.height - y), phase = phase };
	}
}
