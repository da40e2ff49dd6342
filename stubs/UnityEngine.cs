// Stand-in for the Unity engine: only the members the game's scripts call, and the frame loop that runs
// them. It keeps the scene's objects and runs their behaviours, coroutines and messages; it has no physics,
// no rendering and no audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Takes effect at once, whereas Unity waits until after the current Update loop. The
		/// behaviours of a destroyed GameObject get only OnDisable, not OnDestroy as in Unity.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			if (Engine.objects.Remove(go))
			{
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
					Engine.Call(b, "OnDisable");
			}
		}

		public static GameObject Instantiate(GameObject original)
		{
			// Components are shallow copies and the copy always starts active, unlike Unity, whose
			// copy keeps the original's active state. Its behaviours get OnEnable and Start only
			// at the next Frame, whereas Unity sends Awake and OnEnable during the call.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Behaviour)
					((Behaviour)clone).started = false;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Picks the first enabled camera on an active object, whereas Unity's Camera.main
			// needs the MainCamera tag.
			get { return Engine.objects.Where(o => o.active).SelectMany(o => o.components).OfType<Camera>().FirstOrDefault(c => c.enabled); }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only sets a flag: nothing is heard, and isPlaying stays true until Stop, whereas in
		/// Unity it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		// Set by the host: held axes, this frame's touches, the pointer and whether its button is held.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool mouseButton;
		internal static bool lastMouseButton;

		/// <summary>
		/// An axis never set reads 0 here, whereas Unity throws for an axis not defined in its
		/// input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return mouseButton; }
		/// <summary>
		/// The button index is ignored, so every button reads as the one held, whereas Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseButton && !lastMouseButton; }
		public static bool GetMouseButtonUp(int button) { return !mouseButton && lastMouseButton; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isPlaying = true;

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		/// <summary>
		/// An unregistered name leaves an empty scene but still becomes loadedLevelName, whereas
		/// Unity reports an error for a level not in the build.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				Object.Destroy(go);
			loadedLevelName = name;
			Action build;
			if (Engine.scenes.TryGetValue(name, out build))
				build();
		}

		public static void Quit()
		{
			isPlaying = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Values live in memory for the run only, whereas Unity saves them to disk.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The engine's frame loop, which the host drives, and the scenes the host registers by name.
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		/// <summary>
		/// Sends no Awake, FixedUpdate or LateUpdate, all of which Unity sends.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			frame++;
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active)
					all.AddRange(go.components.OfType<Behaviour>().Where(b => b.enabled));
			foreach (Behaviour b in all)
			{
				if (b.started || !Live(b))
					continue;
				b.started = true;
				Call(b, "OnEnable");
				if (Live(b))
					Call(b, "Start");
			}
			foreach (Behaviour b in all)
				if (Live(b))
					Call(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || r.owner.gameObject.destroyed)
					routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until)
					Step(r);
			}
			Input.touches.Clear();
			Input.lastMouseButton = Input.mouseButton;
		}

		static bool Live(Behaviour b)
		{
			return !b.destroyed && !b.gameObject.destroyed && b.gameObject.active && b.enabled;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait != null ? wait.seconds : 0);
			r.frame = frame;
		}

		// Calls a message by name, of any access, instance or static, where the target has it.
		internal static void Call(object target, string methodName, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			if (m != null)
				m.Invoke(m.IsStatic ? null : target, m.GetParameters().Length == 0 ? null : new object[] { value });
		}
	}
}
