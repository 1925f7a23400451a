// Stand-in for the engine's runtime services: time, input, log, application, screen, prefs, settings, GUI, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Fixed at one sixtieth of a second in this stub, unlike Unity, which reports the real
		/// time the last frame took.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		public static float time { get; private set; }

		internal static void Reset() { timeScale = 1f; time = 0; deltaTime = 0; }

		internal static void BeginFrame()
		{
			// Each frame counts as exactly 1/60 s times timeScale, so at timeScale 0.5 deltaTime
			// is about 0.0083 whatever real time passed, where Unity measures the frame.
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static bool held, down, up, pendingDown, pendingUp, pendingEscape, escape;
		static Vector3 pendingPosition;
		static Touch? pendingTouch, touch;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration;

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the one stored touch is returned, unlike Unity, which keeps one
		/// entry per finger.
		/// </summary>
		public static Touch GetTouch(int index) { return touch.Value; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, which also tracks the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }

		internal static void Reset()
		{
			held = down = up = pendingDown = pendingUp = pendingEscape = escape = false;
			touch = pendingTouch = null;
			mousePosition = pendingPosition = Vector3.zero;
			acceleration = Vector3.zero;
		}

		// What the host sets takes effect on the next frame.
		public static void MouseDown(float x, float y) { pendingDown = true; pendingPosition = new Vector3(x, y, 0); }
		public static void MouseMove(float x, float y) { pendingPosition = new Vector3(x, y, 0); }
		public static void MouseUp(float x, float y) { pendingUp = true; pendingPosition = new Vector3(x, y, 0); }
		public static void TouchAt(TouchPhase phase, float x, float y) { pendingTouch = new Touch { phase = phase, position = new Vector2(x, y) }; }
		public static void Escape() { pendingEscape = true; }

		internal static void BeginFrame()
		{
			mousePosition = pendingPosition;
			down = pendingDown;
			up = pendingUp && !pendingDown;
			if (down) { held = true; }
			if (up) { held = false; pendingUp = false; }
			pendingDown = false;
			escape = pendingEscape;
			pendingEscape = false;
			touch = pendingTouch;
			pendingTouch = null;
			if (touch.HasValue) {
				// The first finger also drives the mouse, as on the phone.
				mousePosition = pendingPosition = touch.Value.position;
				if (touch.Value.phase == TouchPhase.Began) { down = held = true; }
				if (touch.Value.phase == TouchPhase.Ended || touch.Value.phase == TouchPhase.Canceled) { up = true; held = false; }
			}
		}

		internal static void EndFrame() { down = up = escape = false; touch = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class AsyncOperation
	{
		internal string scene;
		internal bool done;

		public bool isDone { get { return done; } }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested { get; private set; }

		internal static void Reset() { quitRequested = false; }

		public static void LoadLevel(string name) { Engine.pendingScene = name; }

		// The scene is made at the end of the frame in which activation is allowed.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loading.Add(op);
			return op;
		}

		public static void Quit()
		{
			quitRequested = true;
			PlayerPrefs.Save();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080 by 1920 screen that code may assign, unlike Unity, where these are
		/// read-only and give the real size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values reach disk only when Save writes them as a tab-separated file at path, unlike
		/// Unity, which keeps prefs in platform storage.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string path;

		// Reads what an earlier start saved in the file the host names.
		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) { return; }
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) { continue; }
				string key = Unescape(parts[0]);
				if (parts[1] == "int") { values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture); }
				else { values[key] = Unescape(parts[2]); }
			}
		}

		public static void Save()
		{
			if (path == null) { return; }
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				bool isInt = pair.Value is int;
				text.Append(Escape(pair.Key)).Append('\t').Append(isInt ? "int" : "string").Append('\t');
				text.Append(isInt ? ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)pair.Value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
				}
				else { b.Append(s[i]); }
			}
			return b.ToString();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public static class GUI
	{
		static readonly List<string> labels = new List<string>();
		public static IList<string> lastFrameLabels { get { return labels.AsReadOnly(); } }

		internal static void Reset() { labels.Clear(); }
		internal static void BeginFrame() { labels.Clear(); }

		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }

		// True when the mouse is released inside the rect this frame; GUI rows count from the top.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (!Input.GetMouseButtonUp(0)) { return false; }
			Vector3 mouse = Input.mousePosition;
			return position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}

	// A real HTTP GET; the frame that makes it waits for the answer a few seconds at most, as a slow frame would.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		/// <summary>
		/// The constructor blocks for up to five seconds waiting for the answer, unlike Unity's
		/// WWW, which returns at once and downloads in the background.
		/// </summary>
		public WWW(string url)
		{
			request = Task.Run(async () => {
				HttpResponseMessage response = await client.GetAsync(url);
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) { throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase); }
				return body;
			});
			try { request.Wait(TimeSpan.FromSeconds(5)); }
			catch (AggregateException) { }
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : string.Empty; } }
		public string error {
			get {
				if (!request.IsCompleted || request.Status == TaskStatus.RanToCompletion) { return null; }
				Exception e = request.Exception != null ? request.Exception.GetBaseException() : new TimeoutException("timed out");
				return e.Message;
			}
		}
	}
}
