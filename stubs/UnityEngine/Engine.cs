// Stand-in for the engine's player loop: scenes, messages, the frame, cloning and contacts.
// The example host drives it; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static string pendingScene;
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static string sceneName { get; private set; }

		// Ends every object of an earlier run and sets the clocks and input back, as a new start of the player does.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.IsPrefab) { Kill(go); }
			}
			objects.Clear();
			toDestroy.Clear();
			scenes.Clear();
			pendingScene = null;
			loading.Clear();
			sceneName = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Application.Reset();
			QualitySettings.SetQualityLevel(0);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// A prefab: an object that is never alive and serves only as a source for Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			loading.Clear();
			foreach (GameObject go in objects.ToArray()) {
				if (go.IsPrefab) { objects.Remove(go); }
				else if (!go.keepOnLoad && go.transform.parent == null) { Kill(go); }
			}
			objects.RemoveAll(go => go.destroyed);
			sceneName = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) {
				if (!go.IsPrefab && go.activeInHierarchy) { AwakenOne(go); }
			}
		}

		/// <summary>
		/// Runs one frame with no FixedUpdate or LateUpdate, stepping each Rigidbody once by the
		/// frame's deltaTime, unlike Unity, which runs physics and FixedUpdate on a fixed timestep
		/// and calls LateUpdate after Update.
		/// </summary>
		public static void Frame()
		{
			Input.BeginFrame();
			Time.BeginFrame();
			List<GameObject> live = objects.Where(go => !go.destroyed && !go.IsPrefab && go.activeInHierarchy).ToList();
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>(live);
			foreach (Rigidbody body in Components<Rigidbody>(live)) { body.Step(Time.deltaTime); }
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start", null); }
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.started && Alive(mb)) { Call(mb, "Update", null); }
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (!Alive(mb)) { continue; }
				foreach (IEnumerator routine in mb.coroutines.ToArray()) {
					if (!Alive(mb)) { break; }
					if (!Step(routine)) { mb.coroutines.Remove(routine); }
				}
			}
			foreach (Animation anim in Components<Animation>(live)) { anim.Advance(Time.deltaTime); }
			foreach (AudioSource audio in Components<AudioSource>(live)) { audio.Advance(Time.unscaledDeltaTime); }
			GUI.BeginFrame();
			// OnGUI is called once a frame here, unlike Unity, which can call it several times a
			// frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.started && Alive(mb)) { Call(mb, "OnGUI", null); }
			}
			Input.EndFrame();
			foreach (Object o in toDestroy.ToArray()) { Kill(o); }
			toDestroy.Clear();
			objects.RemoveAll(go => go.destroyed);
			AsyncOperation ready = loading.FirstOrDefault(op => op.allowSceneActivation);
			if (ready != null) {
				loading.Remove(ready);
				ready.done = true;
				pendingScene = ready.scene;
			}
			if (pendingScene != null) { LoadScene(pendingScene); }
		}

		static List<T> Components<T>(List<GameObject> live) where T : Component
		{
			return live.SelectMany(go => go.components.OfType<T>()).ToList();
		}

		static bool Alive(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(IEnumerator routine)
		{
			// Only a WWW or AsyncOperation that is not done holds a routine back; any other
			// yielded value, a WaitForSeconds or a nested Coroutine included, lets it go on next
			// frame, unlike Unity, which waits for those.
			object current = routine.Current;
			WWW www = current as WWW;
			if (www != null && !www.isDone) { return true; }
			AsyncOperation op = current as AsyncOperation;
			if (op != null && !op.isDone) { return true; }
			return routine.MoveNext();
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				methods[key] = m;
			}
			return m;
		}

		internal static void Call(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) { return; }
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")\n" + e.InnerException.StackTrace);
			}
		}

		// Awake once, then OnEnable, for a component coming alive on an active object.
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) {
				Animation anim = c as Animation;
				if (anim != null) { anim.OnAlive(); }
				return;
			}
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed && !mb.live) {
				mb.live = true;
				Call(mb, "OnEnable", null);
			}
		}

		internal static void Sleep(MonoBehaviour mb)
		{
			if (mb.live) {
				mb.live = false;
				Call(mb, "OnDisable", null);
			}
		}

		static void AwakenOne(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (!go.activeInHierarchy) { return; }
				Wake(c);
			}
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) { return; }
			AwakenOne(go);
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) { Awaken(child.gameObject); }
			}
		}

		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) { Sleep(mb); }
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) { Disable(child.gameObject); }
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !toDestroy.Contains(obj)) { toDestroy.Add(obj); }
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) { return; }
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour) { Sleep((MonoBehaviour)c); }
				Call(c, "OnDestroy", null);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (go.activeInHierarchy) { Disable(go); }
			KillTree(go);
			if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
		}

		static void KillTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) { KillTree(child.gameObject); }
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) { Call(mb, "OnDestroy", null); }
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		// The engine's Instantiate: the whole hierarchy, fields copied, references inside it pointed at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try {
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				copy.transform.SetParent(null, false);
				foreach (KeyValuePair<Object, Object> pair in map) {
					Component c = pair.Key as Component;
					if (c != null) { ((Component)pair.Value).CopyFrom(c, map); }
				}
				if (position.HasValue) { copy.transform.position = position.Value; }
				if (rotation.HasValue) { copy.transform.rotation = rotation.Value; }
			}
			finally { building = wasBuilding; }
			if (!building && copy.activeSelf) { Awaken(copy); }
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		const BindingFlags fieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, bool serializedOnly)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(fieldFlags)) {
					if (serializedOnly && !f.IsPublic) { continue; }
					if (f.IsNotSerialized || f.IsInitOnly) { continue; }
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) { return null; }
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (value is IList && type.IsGenericType) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) { list.Add(CopyValue(item, map)); }
				return list;
			}
			if (type.IsArray) {
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) { array.SetValue(CopyValue(array.GetValue(i), map), i); }
				return array;
			}
			if (type.IsClass && type != typeof(string) && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type)) {
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map, true);
				return copy;
			}
			return value;
		}

		// Contacts the host reports: to the collider's object and to the object of the Rigidbody above it.
		public static void Contact(GameObject a, GameObject b, string message, bool collision)
		{
			Send(a, b, message, collision);
			Send(b, a, message, collision);
		}

		static void Send(GameObject to, GameObject other, string message, bool collision)
		{
			object arg = collision ? (object)new Collision(other) : other.GetComponent<Collider>();
			to.SendMessage(message, arg);
			Rigidbody body = null;
			for (Transform t = to.transform; t != null && body == null; t = t.parent) { body = t.GetComponent<Rigidbody>(); }
			if (body == null) { return; }
			if (body.gameObject != to) { body.gameObject.SendMessage(message, arg); }
			if (message == "OnCollisionEnter") { body.Land(other); }
			if (message == "OnCollisionExit") { body.Leave(other); }
		}

		// A body placed at rest on the ground the scene puts it on.
		public static void Rest(Rigidbody body, GameObject ground) { body.Land(ground); }

		public static IEnumerable<GameObject> LiveObjects()
		{
			return objects.Where(go => !go.destroyed && !go.IsPrefab).ToList();
		}
	}
}
