// The start: a console host that does the engine's part (scenes, frames, input, contacts) and reads typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Snapshot of every non-constant static field in the game's assembly, taken on the first Host
	/// construction. List values are stored as new List&lt;object&gt; copies, so later adds or
	/// removes on the live list leave the snapshot unchanged; the elements themselves are the same
	/// objects.
	/// </summary>
	static Dictionary<FieldInfo, object> firstStatics;

	/// <summary>
	/// Set only by End; Run and the standard-input loop stop reading commands once it is true.
	/// </summary>
	public bool ended { get; private set; }

	// Options: --screen WxH, --offline, --prefs FILE, --seed N.
	public Host(params string[] args)
	{
		// Default prefs file; the --prefs option replaces it before the load below.
		string prefs = "playerprefs.txt";
		Engine.Reset();
		RestoreStatics();
		// Defaults are set before the arguments are read so that --screen and --offline can
		// override them.
		Screen.width = 1080;
		Screen.height = 1920;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Without --seed each run gets a different sequence; --seed re-initialises the generator
		// after this call. Unrecognised options fall through the switch and are ignored.
		UnityEngine.Random.InitState(Environment.TickCount);
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			case "--screen":
				// "--screen 720x1280" splits into "720" and "1280", giving width 720 and height
				// 1280.
				string[] size = args[++i].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
				break;
			case "--offline":
				Application.internetReachability = NetworkReachability.NotReachable;
				break;
			case "--prefs":
				prefs = args[++i];
				break;
			case "--seed":
				UnityEngine.Random.InitState(int.Parse(args[++i]));
				break;
			}
		}
		// Prefs load only after the options are read, so --prefs is honoured; both scenes are
		// registered before Loading is loaded.
		PlayerPrefs.Load(prefs);
		Engine.RegisterScene("Loading", Scenes.Loading);
		Engine.RegisterScene("MainGame", Scenes.MainGame);
		Engine.LoadScene("Loading");
	}

	// Each start of the player begins with the scripts' static fields as they were first set.
	static void RestoreStatics()
	{
		Assembly game = typeof(GameMaster).Assembly;
		BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		// The first call only records values. Every later call writes the recorded values back.
		if (firstStatics == null) {
			firstStatics = new Dictionary<FieldInfo, object>();
			// Open generic types are skipped because their static fields cannot be read without
			// type arguments.
			foreach (Type type in game.GetTypes().Where(t => !t.IsGenericTypeDefinition)) {
				// Forces the static initialisers to run now, so the snapshot holds their first
				// values rather than field defaults.
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(flags).Where(f => !f.IsLiteral)) {
					object value = f.GetValue(null);
					firstStatics[f] = value is IList ? ((IList)value).Cast<object>().ToList() : value;
				}
			}
			// On the first call the fields already hold their first values, so nothing needs
			// writing.
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> pair in firstStatics) {
			// Lists are restored in place by clearing and refilling them. Any object still holding
			// the old list reference sees the restored contents, and readonly list fields can be
			// restored too; other readonly fields are left as they are.
			IList list = pair.Key.GetValue(null) as IList;
			if (list != null) {
				list.Clear();
				// The cast holds because the snapshot stored every list value as a List<object>.
				foreach (object item in (List<object>)pair.Value) { list.Add(item); }
			}
			else if (!pair.Key.IsInitOnly) {
				pair.Key.SetValue(null, pair.Value);
			}
		}
	}

	// Ends the run: the prefs are saved.
	public void End()
	{
		// Repeated calls save the prefs only once.
		if (!ended) {
			ended = true;
			PlayerPrefs.Save();
		}
	}

	public void Run(string commands)
	{
		// Trimming each line also drops a trailing '\r', so CRLF scripts work; lines after the one
		// that ends the host are not run.
		foreach (string line in commands.Split('\n')) {
			if (ended) { return; }
			Command(line.Trim());
		}
	}

	public void Command(string line)
	{
		List<string> a = Split(line);
		// Empty or all-space lines yield no parts and are ignored.
		if (a.Count == 0) { return; }
		try {
			Act(a, line);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException) {
			Console.WriteLine("bad command: " + line + " (" + (e is ArgumentOutOfRangeException ? "too few arguments" : e.Message) + ")");
		}
		// A quit requested by game code during the command ends the host and saves the prefs.
		if (Application.quitRequested) { End(); }
	}

	void Act(List<string> a, string line)
	{
		switch (a[0]) {
		case "frames":
			Frames(int.Parse(a[1]));
			break;
		case "mouse":
			float mx = Num(a[2]), my = Num(a[3]);
			// Any action other than "down" or "move" is treated as a release.
			if (a[1] == "down") { Input.MouseDown(mx, my); }
			else if (a[1] == "move") { Input.MouseMove(mx, my); }
			else { Input.MouseUp(mx, my); }
			break;
		case "touch":
			// Any phase other than "began" or "moved" is treated as Ended.
			TouchPhase phase = a[1] == "began" ? TouchPhase.Began : a[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
			Input.TouchAt(phase, Num(a[2]), Num(a[3]));
			break;
		case "tap":
			// Presses at the named object's screen position for one frame, then releases it for
			// one frame.
			Vector3 p = ScreenPoint(Find(a[1]));
			Input.MouseDown(p.x, p.y);
			Frames(1);
			Input.MouseUp(p.x, p.y);
			Frames(1);
			break;
		case "key":
			Input.Escape();
			break;
		case "trigger":
		case "untrigger":
			// Both names must resolve to live objects with a Collider; otherwise the
			// ArgumentException is reported as a bad command.
			Engine.Contact(FindCollider(a[1]), FindCollider(a[2]), a[0] == "trigger" ? "OnTriggerEnter" : "OnTriggerExit", false);
			break;
		case "collide":
		case "uncollide":
			Engine.Contact(FindCollider(a[1]), FindCollider(a[2]), a[0] == "collide" ? "OnCollisionEnter" : "OnCollisionExit", true);
			break;
		case "alert":
			Prime31.EtceteraAndroidManager.ClickAlertButton(a[1]);
			break;
		case "pause":
		case "resume":
			// Only objects active in the hierarchy receive the message: true for "pause" and false
			// for "resume".
			foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy)) {
				go.SendMessage("OnApplicationPause", a[0] == "pause");
			}
			break;
		case "gui":
			// Newlines inside a label become " | ", so each label stays on one output line.
			foreach (string label in GUI.lastFrameLabels) { Console.WriteLine("gui: " + label.Replace("\n", " | ")); }
			break;
		case "state":
			Console.WriteLine(State());
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	public void Frames(int count)
	{
		// Stops early once a quit is requested, so "frames 100" may run fewer frames.
		for (int i = 0; i < count && !Application.quitRequested; i++) { Engine.Frame(); }
	}

	public static string State()
	{
		GameMaster gm = GameMaster.instance;
		// With no GameMaster the same keys are printed with placeholder values, so the line format
		// stays fixed for scripts that parse it.
		if (gm == null) {
			return "state: scene=" + Engine.sceneName + " status=- score=0 best=0 coins=0 runcoins=0 character=- owned=0 timescale=" + Time.timeScale.ToString("F2", CultureInfo.InvariantCulture);
		}
		return string.Format(CultureInfo.InvariantCulture, "state: scene={0} status={1} score={2} best={3} coins={4} runcoins={5} character={6} owned={7} timescale={8:F2}",
			Engine.sceneName, gm.GameStatus, gm.CurrentScore, gm.HighestScore, gm.CurrentCoin, gm.CurrentMatchCoin, PlayerPrefs.GetString("currentCharacterName", "-"), gm.ownedCharacter.Count, Time.timeScale);
	}

	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		// Throws instead of returning null, so Command reports an unknown name as a bad command.
		if (go == null) { throw new ArgumentException("no live object named " + name); }
		return go;
	}

	static GameObject FindCollider(string name)
	{
		GameObject go = Find(name);
		if (go.GetComponent<Collider>() == null) { throw new ArgumentException(name + " has no Collider"); }
		return go;
	}

	public static Vector3 ScreenPoint(GameObject go)
	{
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	/// <summary>
	/// Uses the invariant culture so "0.5" parses the same way under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Splits on spaces only, not tabs, and skips repeated spaces. A double-quoted part may hold
	/// spaces: tap "Play Button" gives ["tap", "Play Button"]. An unclosed quote runs to the end of
	/// the line, and "" yields an empty part.
	/// </summary>
	static List<string> Split(string line)
	{
		List<string> parts = new List<string>();
		int i = 0;
		while (i < line.Length) {
			if (line[i] == ' ') { i++; continue; }
			if (line[i] == '"') {
				int end = line.IndexOf('"', i + 1);
				if (end < 0) { end = line.Length; }
				parts.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
			}
			else {
				int end = line.IndexOf(' ', i);
				if (end < 0) { end = line.Length; }
				parts.Add(line.Substring(i, end - i));
				i = end;
			}
		}
		return parts;
	}
}
