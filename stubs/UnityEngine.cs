// Stand-in for the Unity engine (namespace UnityEngine): Unity cannot run here. It is plain and holds
// only the members that the game's scripts call, plus EngineLoop, the part of the engine that the
// console host drives (scene builders by name, the frame clock, Awake/Start/Update and Invoke).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object o)
		{
			EngineLoop.Destroy(o);
		}

		/// <summary>Keeps the object's root through scene loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>The first active object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			return EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method, private ones too, once the clock has advanced by time.</summary>
		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add(new EngineLoop.Call { target = this, method = methodName, due = Time.time + time });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>Position follows the parent by offset only; rotations are kept as local Euler angles.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		/// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			parent = p;
			position = world;
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			const float deg = (float)(180 / Math.PI);
			localEulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * deg, (float)Math.Atan2(d.x, d.z) * deg, 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}

	public class Camera : Behaviour { }
	public class Canvas : Behaviour { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	/// <summary>There is no sound device here: a clip that plays is logged.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Debug.Log("AudioSource plays " + clip.name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>Holds its Euler angles; no rotation arithmetic is done here.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static event Action quitting;

		/// <summary>The scene is loaded at the start of the next frame.</summary>
		public static void LoadLevel(string name)
		{
			EngineLoop.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			if (quitting != null)
				quitting();
		}
	}

	/// <summary>
	/// Ints and strings in memory. Where PLAYERPREFS_FILE names a file, they are loaded from it at
	/// first use and every change is saved to it.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		static Store store;

		static Store Data
		{
			get
			{
				if (store == null)
					store = !string.IsNullOrEmpty(file) && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), json) : new Store();
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Data.strings.Remove(key);
			Data.ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Data.ints.Remove(key);
			Data.strings[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		static void Save()
		{
			if (!string.IsNullOrEmpty(file))
				File.WriteAllText(file, JsonSerializer.Serialize(store, json));
		}
	}

	/// <summary>There is no Android here: a call is logged and answers the type's default.</summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		/// <summary>Holds no Java reference here, so there is nothing to release.</summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// The engine's part that the host drives. Each frame: new behaviours get Awake, then Start; a
	/// pending scene load replaces every object not kept by DontDestroyOnLoad with the objects of
	/// the scene's builder; the clock advances; Update runs; then the Invokes that have come due.
	/// </summary>
	public static class EngineLoop
	{
		public const float FrameTime = 0.05f;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Runs the frames that fill the given seconds of the clock.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		/// <summary>Destroys every object, kept ones too, and sets the clock back to 0.</summary>
		public static void Reset()
		{
			objects.ToList().ForEach(g => Kill(g));
			invokes.Clear();
			pendingLevel = null;
			Time.time = 0;
			Application.loadedLevelName = string.Empty;
		}

		static void Frame()
		{
			StartNew();
			if (pendingLevel != null)
				Load();
			Time.time += FrameTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
				if (b && b.enabled && b.gameObject.activeInHierarchy)
					Send(b, "Update");
			foreach (Call c in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
			{
				invokes.Remove(c);
				if (c.target && !Send(c.target, c.method))
					Debug.Log("Trying to Invoke method: " + c.target.GetType().Name + "." + c.method + " couldn't be called.");
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());
		}

		static void StartNew()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				if (b)
					Send(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled).ToList())
			{
				b.started = true;
				if (b)
					Send(b, "Start");
			}
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded: no builder is registered for it");
				return;
			}
			foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keep).ToList())
				Kill(g);
			Application.loadedLevelName = name;
			Debug.Log("Loaded scene " + name);
			build();
			StartNew();
		}

		internal static void Destroy(Object o)
		{
			Component c = o as Component;
			if (c != null)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			Transform top = ((GameObject)o).transform;
			foreach (GameObject g in objects.Where(g => IsUnder(g.transform, top)).ToList())
				Kill(g);
		}

		static bool IsUnder(Transform t, Transform top)
		{
			return t == top || (t.parent != null && IsUnder(t.parent, top));
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		/// <summary>Calls a parameterless method by name, private ones and inherited ones too.</summary>
		static bool Send(MonoBehaviour b, string method)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
