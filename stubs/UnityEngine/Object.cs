// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false in a condition, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) { return aNull && bNull; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		internal bool keepOnLoad;
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.active) { return false; }
				}
				return !destroyed;
			}
		}

		internal bool IsPrefab { get { return transform.root.gameObject.isPrefab; } }

		public void SetActive(bool value)
		{
			if (active == value) { return; }
			bool wasLive = activeInHierarchy;
			active = value;
			if (IsPrefab || Engine.building) { return; }
			if (!wasLive && activeInHierarchy) { Engine.Awaken(this); }
			else if (wasLive && !activeInHierarchy) { Engine.Disable(this); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!IsPrefab && !Engine.building && activeInHierarchy) { Engine.Wake(c); }
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) { return c; }
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy && !IsPrefab) { return null; }
			T found = GetComponent<T>();
			if (found != null) { return found; }
			foreach (Transform child in transform.children) {
				if (!child.gameObject.activeSelf) { continue; }
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) { return found; }
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			// A message that no component has a method for is dropped without a log here, unlike
			// Unity, whose default SendMessage logs an error when nothing receives it.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) { Engine.Call(c, methodName, value); }
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects) {
				// A tag that is not defined gives null in this stub, unlike Unity, which throws
				// for an undefined tag.
				if (go.tag == tag && !go.IsPrefab && go.activeInHierarchy) { return go; }
			}
			return null;
		}

		// A live object by name, or by path from a root ("Parent/Child").
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || go.IsPrefab || !go.activeInHierarchy) { continue; }
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0) { return go; }
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject attached;

		public GameObject gameObject { get { return attached; } internal set { attached = value; } }
		public Transform transform { get { return attached.transform; } }
		public string tag { get { return attached.tag; } set { attached.tag = value; } }
		public override string name { get { return attached.name; } set { attached.name = value; } }

		public T GetComponent<T>() where T : class { return attached.GetComponent<T>(); }
		public Component GetComponent(Type type) { return attached.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return attached.GetComponentInChildren<T>(); }

		// Copies what the engine serializes when it clones an object.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Engine.CopyFields(source, this, GetType(), map, false);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) { return; }
				isEnabled = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy && !gameObject.IsPrefab && !Engine.building) {
					if (value) { Engine.Wake(this); } else { Engine.Sleep((MonoBehaviour)this); }
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool live;
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (Engine.Step(routine)) { coroutines.Add(routine); }
			return new Coroutine();
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			// Non-public fields are never copied here, unlike Unity, which also clones private
			// fields marked SerializeField.
			Engine.CopyFields(source, this, GetType(), map, true);
			((Behaviour)this).enabled = ((Behaviour)source).enabled;
		}
	}

	public sealed class Coroutine { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, unlike Unity, which
		/// adds it as well.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
