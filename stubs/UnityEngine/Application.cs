// Stand-in for the Unity engine (not Unity): the frame loop that the host calls, coroutines, scene
// loads, time, input, saved settings, resources and logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		class Routine { public Behaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		static readonly List<Routine> routines = new List<Routine>();
		static string levelToLoad;
		static bool inFrame;
		public static string loadedLevelName = "";
		public static bool quitAsked;
		public static string openedURL;

		// Outside a frame the load happens at once; inside one it ends the frame.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			levelToLoad = name;
			if (!inFrame) EndLoad();
		}

		public static void Quit() { quitAsked = true; Debug.Log("Application.Quit"); }

		public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }

		// Host side: runs one frame of the given length in seconds.
		public static void RunFrame(float seconds)
		{
			inFrame = true;
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			Debug.lines.Clear();
			for (var fresh = Live(false); fresh.Count > 0; fresh = Live(false)) {
				foreach (var b in fresh) {
					b.Wake();
					if (b.started || !b) continue;
					b.started = true;
					var routine = Call(b, "Start") as IEnumerator;
					if (routine != null) Run(b, routine);
				}
			}
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				foreach (var g in GameObject.all.ToArray()) {
					var body = g.GetComponent<Rigidbody>();
					// Only velocity times deltaTime is applied, once per frame after FixedUpdate.
					// There is no gravity, no collision and no fixed timestep, unlike Unity, which
					// steps physics at fixed intervals, applies gravity and resolves contacts.
					if (body && g.activeInHierarchy) g.transform.position += body.velocity * Time.deltaTime;
				}
			}
			Each("Update");
			foreach (var r in routines.ToArray()) {
				if (!r.owner) routines.Remove(r);
				else if (r.owner.gameObject.activeInHierarchy && Time.frameCount >= r.frame && Time.time + 1e-4f >= r.resumeAt) Step(r);
			}
			Each("OnGUI");
			Each("OnDrawGizmos");
			Input.down.Clear();
			inFrame = false;
			if (levelToLoad != null) EndLoad();
		}

		// Host side: destroys every object, kept ones too, and clears time scale, input and records.
		public static void Reset()
		{
			foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
			routines.Clear();
			Time.timeScale = 1;
			Input.Clear();
			loadedLevelName = "";
			quitAsked = false;
			openedURL = null;
		}

		static void EndLoad()
		{
			foreach (var g in GameObject.all.ToArray())
				if (!g.kept && g.transform.parent == null) Object.Destroy(g);
			loadedLevelName = levelToLoad;
			levelToLoad = null;
		}

		static List<Behaviour> Live(bool started)
		{
			var found = new List<Behaviour>();
			foreach (var g in GameObject.all.ToArray())
				if (g.activeInHierarchy)
					foreach (var c in g.components) {
						var b = c as Behaviour;
						if (b != null && b.enabled && b.started == started) found.Add(b);
					}
			return found;
		}

		static void Each(string methodName)
		{
			foreach (var b in Live(true))
				if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, methodName);
		}

		internal static void Run(Behaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		// WaitForSeconds waits scaled time; any other yield waits one frame.
		static void Step(Routine r)
		{
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			r.frame = Time.frameCount + 1;
		}

		internal static object Call(Behaviour b, string methodName, object value = null)
		{
			var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			var args = m.GetParameters().Length == 1 ? new[] { value } : null;
			// An exception thrown in a script reaches the host and ends the frame. Unity logs the
			// exception and goes on with the other scripts.
			return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { UpArrow, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// Host side: the stick's and the keyboard's state.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (!pressed) held.Remove(key);
			else if (held.Add(key)) down.Add(key);
		}

		internal static void Clear() { axes.Clear(); held.Clear(); down.Clear(); }
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? (string)values[key] : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	// Reads Resources/<path>.txt beside the program.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only TextAsset is ever built here, so any other T gives null even when the file
			// exists. Unity loads assets of any type.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}

	public static class Debug
	{
		// What the frame drew with DrawLine.
		public static readonly List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3, Vector3, Color)>();

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { lines.Add((start, end, color)); }
	}

	public static class GUI
	{
		// What the frame drew with DrawTexture.
		public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();

		public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image)); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
