// Stand-in for the Unity engine (not Unity's code): scene loading, time, screen, input, saved
// preferences, the log and the immediate-mode GUI, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return Engine.loads.Count > 0; } }

		// The switch comes at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Engine.Index(name)); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { level = index };
			Engine.loads.Add(op);
			return op;
		}

		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Engine.Index(name)); }
		public static void OpenURL(string url) { Engine.Print("url: " + url); }
	}

	// Progress climbs to 0.9 over a few frames; with activation allowed the scene then switches.
	public class AsyncOperation
	{
		internal int level;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds per frame, scaled by timeScale; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 576;
		/// <summary>
		/// This takes effect at once; Unity applies a new resolution when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum KeyCode { None, Space, A, D, Q, S, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	// position has y from the bottom of the screen.
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches.ToArray(); } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here, while Unity logs it as Null.
		/// </summary>
		public static void Log(object message) { Engine.Print(message.ToString()); }
	}

	// Kept in memory, and in a file when the host names one.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		/// <summary>
		/// Writes the file on every set; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
		}

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
				values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2], CultureInfo.InvariantCulture) : float.Parse(f[2], CultureInfo.InvariantCulture);
		}
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIContent
	{
		public string text, tooltip;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	// Each call is recorded for the host; a click the host sent goes to the first Button or Toggle
	// whose rect holds it.
	public static class GUI
	{
		public static bool changed;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("DrawTexture", position, image ? image.name : ""); }
		public static void Label(Rect position, string text) { Engine.Draw("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, GUIContent content) { Label(position, content.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content.text); }

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			// Records the tooltip as the button's text and ignores the style; Unity draws
			// content.text.
			Engine.Draw("Button", position, content.tooltip);
			return Engine.Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
		{
			Engine.Draw("Toggle", position, content.tooltip + (value ? " on" : " off"));
			return Engine.Clicked(position) ? !value : value;
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.matrix = Move(pivot) * new Matrix4x4 { m00 = scale.x, m11 = scale.y } * Move(-pivot) * GUI.matrix;
		}

		// Clockwise on the screen, whose y runs down.
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			double a = angle * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			GUI.matrix = Move(pivot) * new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c } * Move(-pivot) * GUI.matrix;
		}

		static Matrix4x4 Move(Vector2 by) { return new Matrix4x4 { m00 = 1, m11 = 1, m03 = by.x, m13 = by.y }; }
	}
}
