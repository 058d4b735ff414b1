// Stand-in for the Unity engine (not Unity's code): the host's side. It holds the build list of
// scenes, loads them, runs the frames and their messages, and takes the input, physics contacts
// and GUI clicks that the host (the example or a test) hands it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public class GUIItem
	{
		public string kind, text;
		public Rect rect;
		public float angle;

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} \"{1}\" x {2:0.##} y {3:0.##} w {4:0.##} h {5:0.##}{6}",
				kind, text, rect.x, rect.y, rect.width, rect.height, angle == 0 ? "" : string.Format(" rotated {0:0.#}", angle));
		}
	}

	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

		public static TextWriter Out = Console.Out;
		public static readonly List<string> Output = new List<string>();
		// What the last OnGUI pass drew.
		public static readonly List<GUIItem> Drawn = new List<GUIItem>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool skipNextAd;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static int pendingLevel = -1;
		internal static Vector2? click;

		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<Component> made = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Action> physics = new List<Action>();
		static readonly List<GameObject[]> contacts = new List<GameObject[]>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> building;
		static int frame;

		public static void Print(string line)
		{
			Output.Add(line);
			Out.WriteLine(line);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.Kill();
			foreach (IList list in new IList[] { Output, Drawn, touches, loads, made, routines, physics, contacts }) list.Clear();
			scenes.Clear(); keys.Clear(); keysDown.Clear(); PlayerPrefs.values.Clear();
			PlayerPrefs.file = null;
			pendingLevel = -1; click = null; skipNextAd = false;
			Time.timeScale = 1;
			Screen.width = 1024; Screen.height = 576;
			GUI.matrix = Matrix4x4.identity;
			GUI.skin = new GUISkin();
			Advertisement.Reset();
			Social.scores.Clear();
		}

		public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

		public static void Register(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static int Index(string name) { return scenes.First(s => s.Value.Key == name).Key; }

		// Opens the first scene: no OnLevelWasLoaded, as in Unity.
		public static void Open(int level)
		{
			Application.loadedLevel = level;
			Application.loadedLevelName = scenes[level].Key;
			Print("scene " + level + " " + scenes[level].Key);
			building = new List<Component>();
			scenes[level].Value();
			List<Component> awake = building;
			building = null;
			foreach (Component c in awake) if (c) Send(c, "Awake");
		}

		static void Switch(int level)
		{
			foreach (GameObject g in objects.ToList()) if (!g.transform.parent && !g.kept) g.Kill();
			made.RemoveAll(c => !c);
			Open(level);
			foreach (MonoBehaviour m in made.OfType<MonoBehaviour>().ToList()) if (Alive(m)) Send(m, "OnLevelWasLoaded", level);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		// Awake runs at once, or after the whole scene is built while one is.
		internal static void Added(Component c)
		{
			made.Add(c);
			if (building != null) building.Add(c);
			else if (c is MonoBehaviour) Send(c, "Awake");
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[key] = m;
			}
			return m;
		}

		// An exception is printed and the frame goes on, as Unity's console does.
		static void Fail(Exception e)
		{
			if (e is TargetInvocationException) e = e.InnerException;
			Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(c, args); }
			catch (Exception e) { Fail(e); }
		}

		static bool Alive(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		static void SendAll(string message)
		{
			foreach (MonoBehaviour m in made.OfType<MonoBehaviour>().ToList()) if (m.started && Alive(m)) Send(m, message);
		}

		static void SendTo(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) if (m) Send(m, message, arg);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext()) routines.Add(new Routine { owner = owner, body = body, frame = frame });
		}

		// Physics messages the host queues; they reach the scripts in the next frame's physics step.
		public static void Trigger(GameObject trigger, Collider other, bool enter)
		{
			physics.Add(() => SendTo(trigger, enter ? "OnTriggerEnter" : "OnTriggerExit", other));
		}

		public static void Hit(GameObject body, GameObject other, Vector3 relativeVelocity)
		{
			physics.Add(() => SendTo(body, "OnCollisionEnter", new Collision { relativeVelocity = relativeVelocity, transform = other.transform }));
		}

		// A pair in contact gets OnCollisionStay each physics step until Separate.
		public static void Contact(GameObject a, GameObject b) { contacts.Add(new[] { a, b }); }

		public static void Separate(GameObject a, GameObject b)
		{
			contacts.RemoveAll(p => p[0] == a && p[1] == b);
			physics.Add(() => { SendTo(a, "OnCollisionExit", new Collision { transform = b.transform }); SendTo(b, "OnCollisionExit", new Collision { transform = a.transform }); });
		}

		public static void Press(KeyCode key) { keys.Add(key); keysDown.Add(key); }
		public static void Release(KeyCode key) { keys.Remove(key); }

		// A click at a GUI point lands in this frame's OnGUI pass.
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		public static void Frame()
		{
			for (int i = 0; i < made.Count; i++)
			{
				MonoBehaviour m = made[i] as MonoBehaviour;
				if (m != null && !m.started && Alive(m)) { m.started = true; Send(m, "Start"); }
			}
			if (Time.timeScale != 0)
			{
				// Exactly one FixedUpdate and one physics step of 0.02 run per frame, while Unity
				// may run none or several per frame depending on elapsed time.
				SendAll("FixedUpdate");
				foreach (Rigidbody body in made.OfType<Rigidbody>().Where(b => b)) body.Step();
				contacts.RemoveAll(p => !p[0] || !p[1]);
				foreach (GameObject[] p in contacts.ToList())
				{
					SendTo(p[0], "OnCollisionStay", new Collision { transform = p[1].transform });
					SendTo(p[1], "OnCollisionStay", new Collision { transform = p[0].transform });
				}
			}
			// Queued trigger and hit messages are delivered even while timeScale is 0, unlike
			// Unity, where a paused physics step sends none.
			foreach (Action a in physics.ToList()) a();
			physics.Clear();
			SendAll("Update");
			foreach (Routine r in routines.ToList())
			{
				AsyncOperation op = r.body.Current as AsyncOperation;
				// A yield of anything but an unfinished AsyncOperation resumes on the next frame.
				// A yield that Unity would hold for a set time, such as WaitForSeconds, does not
				// wait here.
				if (r.owner && (r.frame == frame || (op != null && !op.isDone))) continue;
				try { if (r.owner && r.body.MoveNext()) continue; }
				catch (Exception e) { Fail(e); }
				routines.Remove(r);
			}
			Drawn.Clear();
			// OnGUI runs once per frame here, whereas Unity calls it for several events each
			// frame, such as layout and repaint.
			foreach (MonoBehaviour m in made.OfType<MonoBehaviour>().ToList())
				if (m.started && Alive(m) && Method(m.GetType(), "OnGUI") != null)
				{
					GUI.changed = false;
					Send(m, "OnGUI");
				}
			click = null;
			foreach (AsyncOperation op in loads.ToList())
			{
				if (op.progress >= 0.9f && op.allowSceneActivation)
				{
					loads.Remove(op);
					Switch(op.level);
					op.progress = 1;
					op.isDone = true;
				}
				else op.progress = Mathf.Min(op.progress + 0.3f, 0.9f);
			}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Switch(level);
			}
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
			keysDown.Clear();
			frame++;
		}

		// Drawn under GUI.matrix: a scaled rect is given as it shows, a rotated one with its angle.
		internal static void Draw(string kind, Rect r, string text)
		{
			Matrix4x4 m = GUI.matrix;
			float angle = (float)Math.Round(Math.Atan2(m.m10, m.m00) * 180 / Math.PI, 1);
			Vector2 a = m.MultiplyPoint(new Vector2(r.x, r.y)), b = m.MultiplyPoint(new Vector2(r.x + r.width, r.y + r.height));
			if (angle == 0) r = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			Drawn.Add(new GUIItem { kind = kind, text = text, rect = r, angle = angle });
		}

		internal static bool Clicked(Rect r)
		{
			if (click == null || !r.Contains(click.Value)) return false;
			click = null;
			GUI.changed = true;
			return true;
		}
	}
}
