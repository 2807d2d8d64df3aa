// Stand-in for the Unity engine, which cannot run here: not Unity, only the members that the game's
// scripts and its console start call, each doing its plain work. Engine is the stand-in's own frame
// loop, which the start drives.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.05f;
		public static bool quit;
		/// <summary>What the last frame's OnGUI drew, a line each.</summary>
		public static readonly List<string> drawn = new List<string>();
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static int pendingLevel = -1;
		static readonly List<(float due, MonoBehaviour owner, System.Action act)> timers = new List<(float, MonoBehaviour, System.Action)>();
		static readonly List<(float due, Object obj)> destroys = new List<(float, Object)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static System.Action<int> builder;

		public static void Log(string line) { System.Console.WriteLine(line); }

		/// <summary>A new run: time 0, settings read again, no scene until LoadLevel.</summary>
		public static void Start(RuntimePlatform platform, System.Action<int> buildScene)
		{
			Application.platform = platform;
			builder = buildScene;
			quit = false;
			Time.time = Time.frameCount = 0;
			AudioListener.level = 1;
			PlayerPrefs.Reload();
			Clear();
		}

		/// <summary>Clears the scene and has the start build the scene of that build index.</summary>
		public static void LoadLevel(int index)
		{
			Clear();
			Log("level " + index);
			builder(index);
		}

		/// <summary>A game object that is not in the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		/// <summary>One frame. press is where the screen is pressed (pixels from the top left), if it is.</summary>
		public static void Frame(Vector2? press, bool click, bool back)
		{
			Time.frameCount++;
			Time.time = Time.frameCount * Step;
			Input.Set(press, click, back);
			foreach (MonoBehaviour b in Live()) if (started.Add(b)) Call(b, "Start");
			Each("Update");
			foreach (var t in timers.ToArray()) {
				if (t.due > Time.time) continue;
				timers.Remove(t);
				if (!t.owner.gameObject.destroyed) t.act();
			}
			Each("LateUpdate");
			drawn.Clear();
			Each("OnGUI");
			foreach (var d in destroys.ToArray()) {
				if (d.due > Time.time) continue;
				destroys.Remove(d);
				d.obj.Remove();
			}
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
		}

		internal static void Draw(string kind, Rect rect, string what)
		{
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#} {2:0.#} {3:0.#} {4:0.#} {5}", kind, rect.x, rect.y, rect.width, rect.height, what));
		}

		internal static void Schedule(float due, MonoBehaviour owner, System.Action act) { timers.Add((due, owner, act)); }

		internal static void Destroy(Object obj, float delay) { destroys.Add((Time.time + delay, obj)); }

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Schedule(Time.time + (wait == null ? 0 : wait.seconds), owner, () => Resume(owner, routine));
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, Any, null, System.Type.EmptyTypes, null);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Clear()
		{
			scene.Clear();
			timers.Clear();
			destroys.Clear();
			started.Clear();
			drawn.Clear();
			pendingLevel = -1;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live()) if (started.Contains(b)) Call(b, method);
		}

		/// <summary>The enabled behaviours on active objects.</summary>
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in scene) {
				if (!g.activeSelf) continue;
				foreach (Component c in g.components) if (c is MonoBehaviour b && b.enabled) live.Add(b);
			}
			return live;
		}
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component part = c.Copy();
				part.gameObject = copy;
				copy.components.Add(part);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log("spawn " + copy.name);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { if (obj != null) Engine.Destroy(obj, t); }

		internal virtual void Remove() { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (value != activeSelf) Engine.Log("active " + name + (value ? " true" : " false"));
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T part) return part;
			return null;
		}

		/// <summary>An active object of the scene by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.scene) if (g.activeSelf && g.name == name) return g;
			return null;
		}

		internal override void Remove()
		{
			if (destroyed) return;
			destroyed = true;
			Engine.scene.Remove(this);
			Engine.Log("destroy " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }

		internal override void Remove() { gameObject.components.Remove(this); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>Nothing here has a parent, so the local position is the position.</summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method, private ones too, after time seconds unless this object is gone.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(Time.time + time, this, () => Engine.Call(this, methodName));
		}

		/// <summary>Runs to the first yield now, and on from there in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type requiredComponent) { }
	}
}
