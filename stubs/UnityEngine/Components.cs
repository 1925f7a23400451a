// Stand-in for the engine's built-in components: camera, physics, rendering, animation and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 16f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		// Orthographic: the ray starts on the camera's plane and runs along its forward axis.
		public Ray ScreenPointToRay(Vector3 point)
		{
			// Every camera is treated as orthographic here, with a default size of 16, whereas
			// Unity defaults to a perspective camera and casts rays from its eye point.
			float dx = (point.x / Screen.width - 0.5f) * 2 * HalfWidth;
			float dy = (point.y / Screen.height - 0.5f) * 2 * orthographicSize;
			return new Ray(transform.position + transform.right * dx + transform.up * dy, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 d = world - transform.position;
			float dx = Vector3.Dot(d, transform.right), dy = Vector3.Dot(d, transform.up);
			return new Vector3((dx / (2 * HalfWidth) + 0.5f) * Screen.width, (dy / (2 * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, transform.forward));
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map) { orthographicSize = ((Camera)source).orthographicSize; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest enabled collider of an active object on a layer in the mask; each is a box of size 1 scaled by lossyScale.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.LiveObjects()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) { continue; }
				Collider col = go.GetComponent<Collider>();
				if (col == null || !col.enabled) { continue; }
				float t;
				if (HitBox(ray, go.transform.position, go.transform.lossyScale, out t) && t <= best) {
					best = t;
					found = true;
					hitInfo = new RaycastHit { collider = col, point = ray.origin + ray.direction * t };
				}
			}
			return found;
		}

		/// <summary>
		/// Boxes here are axis-aligned and ignore rotation and any mesh shape, unlike Unity. A ray
		/// that starts inside a box hits it at distance 0 here, while Unity reports no hit for that
		/// collider.
		/// </summary>
		static bool HitBox(Ray ray, Vector3 center, Vector3 size, out float t)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { center.x, center.y, center.z }, h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
			t = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i]) { return false; }
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) { return false; }
			}
			t = near;
			return true;
		}
	}

	/// <summary>
	/// The body moves only by its own velocity and by gravity in Step, with no mass and no
	/// collision push-back, unlike Unity's rigidbody.
	/// </summary>
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		readonly List<GameObject> grounds = new List<GameObject>();

		/// <summary>
		/// Force and Acceleration act alike here because there is no mass, unlike Unity, which
		/// divides Force by the body's mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
		}

		// A body resting on what it touched stays there until it moves up or leaves it.
		internal void Land(GameObject ground)
		{
			if (velocity.y <= 0 && !grounds.Contains(ground)) { grounds.Add(ground); velocity.y = 0; }
		}
		internal void Leave(GameObject ground) { grounds.Remove(ground); }

		internal void Step(float dt)
		{
			grounds.RemoveAll(g => g == null || !g.activeInHierarchy);
			if (velocity.y > 0) { grounds.Clear(); }
			if (useGravity && grounds.Count == 0) { velocity += Physics.gravity * dt; }
			if (grounds.Count > 0 && velocity.y < 0) { velocity.y = 0; }
			transform.position += velocity * dt;
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Rigidbody r = (Rigidbody)source;
			velocity = r.velocity;
			useGravity = r.useGravity;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			enabled = ((Collider)source).enabled;
			isTrigger = ((Collider)source).isTrigger;
		}
	}

	public sealed class BoxCollider : Collider { }

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			sharedMesh = ((MeshCollider)source).sharedMesh;
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class Collision
	{
		readonly GameObject other;

		internal Collision(GameObject other) { this.other = other; }

		public GameObject gameObject { get { return other; } }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;

		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// Seen while it is alive.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			enabled = ((Renderer)source).enabled;
			material = ((Renderer)source).material;
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map) { enableEmission = ((ParticleSystem)source).enableEmission; }
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		public void AddEvent(float time, string functionName) { events.Add(new KeyValuePair<float, string>(time, functionName)); }
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		internal bool playing;
		internal float firedUpTo = -1;

		public float length { get { return clip.length; } }
	}

	// Clips by name; playing advances time by deltaTime × speed, fires the events passed, and ends at the clip's length.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip;
		public bool playAutomatically = true;
		public readonly List<string> playedClips = new List<string>();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) {
					s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
					states[name] = s;
				}
				return s;
			}
		}

		public AnimationClip AddClip(string name, float length)
		{
			AnimationState s = this[name];
			s.clip.length = length;
			return s.clip;
		}

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		public bool Play() { return clip != null && Play(clip); }
		/// <summary>
		/// An unknown name creates a one-second clip and still returns true, unlike Unity, which
		/// returns false when no clip has that name.
		/// </summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			playedClips.Add(name);
			foreach (AnimationState other in states.Values) {
				if (other != s) { other.playing = false; }
			}
			if (!s.playing) {
				s.playing = true;
				s.firedUpTo = s.time - 0.0001f;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
		}

		internal void OnAlive()
		{
			if (playAutomatically && enabled) { Play(); }
		}

		internal void Advance(float dt)
		{
			if (!enabled) { return; }
			foreach (AnimationState s in states.Values.ToArray()) {
				if (!s.playing) { continue; }
				s.time += dt * s.speed;
				bool ended = s.speed > 0 && s.time >= s.clip.length;
				float upTo = ended ? s.clip.length : s.time;
				foreach (KeyValuePair<float, string> e in s.clip.events.ToArray()) {
					if (e.Key > s.firedUpTo && e.Key <= upTo) { gameObject.SendMessage(e.Value); }
				}
				s.firedUpTo = Math.Max(s.firedUpTo, upTo);
				if (ended && s.playing) { s.playing = false; s.time = 0; }
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)source;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			enabled = a.enabled;
			foreach (AnimationState s in a.states.Values) {
				states[s.name] = new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed };
			}
		}
	}

	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	// Keeps time as a source would; no sound is made.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1f;
		float played = -1;
		public readonly List<string> playedClips = new List<string>();

		public bool isPlaying { get { return played >= 0 && clip != null && (loop || played < clip.length); } }

		public void Play()
		{
			played = 0;
			if (clip != null) { playedClips.Add(clip.name); }
		}
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) { playedClips.Add(oneShot.name); } }
		public void Stop() { played = -1; }

		internal void Advance(float dt)
		{
			if (played >= 0) { played += dt * Math.Abs(pitch); }
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			AudioSource a = (AudioSource)source;
			clip = a.clip;
			loop = a.loop;
			mute = a.mute;
			pitch = a.pitch;
		}
	}
}
