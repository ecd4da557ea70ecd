// Stand-in for the Unity engine, a host that is not rebuilt here: only the members that src/ calls,
// plus what the engine does to run scripts (Engine: frames, Start/Update, coroutines, timed
// Destroy, contacts and scene loads). No rendering and no physics: contacts are handed in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => turn(0, 1, 0, y) * turn(1, 0, 0, x) * turn(0, 0, 1, z);
		static Quaternion turn(float ax, float ay, float az, float degrees)
		{
			float h = degrees * MathF.PI / 360, s = MathF.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public class Object
	{
		public string name;

		// Copies a template into the scene, with fresh copies of its behaviours.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = (GameObject)original;
			// Copies are named by the original name plus a running count, where Unity appends
			// (Clone); the Transform gets only the given position and rotation.
			var g = new GameObject(o.name + ++Engine.copies) { tag = o.tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			foreach (var b in o.behaviours)
			{
				var c = (MonoBehaviour)b.MemberwiseClone();
				c.gameObject = g;
				c.started = false;
				g.behaviours.Add(c);
			}
			return g;
		}

		/// <summary>
		/// Only a GameObject is removed after t seconds; a Component passed here becomes null and
		/// nothing is removed, while Unity destroys the component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.resume(null, Engine.destroying(obj, t));
		public static void DontDestroyOnLoad(Object obj) => Engine.kept.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
		/// <summary>
		/// Only sets the flag, while Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => behaviours.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			var b = new T { gameObject = this };
			behaviours.Add(b);
			return b;
		}
		/// <summary>
		/// A tag that was never defined gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(string methodName) => Engine.resume(gameObject, (IEnumerator)Engine.method(this, methodName).Invoke(this, null));
	}

	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time { public static float deltaTime; }

	public static class Random
	{
		static System.Random draw = new System.Random();
		/// <summary>
		/// The result stays below max, while Unity's float Range can return max itself.
		/// </summary>
		public static float Range(float min, float max) => Math.Min(min + (max - min) * (float)draw.NextDouble(), MathF.BitDecrement(max));
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, while Unity saves them between runs.
		/// </summary>
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue) => saved.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => saved.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static void SetFloat(string key, float value) => saved[key] = value;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void Quit() => Engine.quit = true;
	}

	// What the engine does to run scripts; the start lays out the scenes through layout.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<GameObject> kept = new HashSet<GameObject>();
		public static string scene, next;
		public static bool quit;
		public static double now;
		public static int copies;
		public static Action<string> layout;
		static List<(double at, GameObject owner, IEnumerator routine)> waiting = new();

		public static void reset()
		{
			objects.Clear(); kept.Clear(); waiting.Clear();
			next = null; quit = false;
		}

		// One frame of dt seconds; true when it ended with a scene load.
		public static bool step(float dt)
		{
			Time.deltaTime = dt;
			now += dt;
			var live = objects.Where(g => g.activeSelf).ToList();
			foreach (var b in live.SelectMany(g => g.behaviours).Where(b => !b.started).ToList())
			{
				b.started = true;
				call(b, "Start");
			}
			foreach (var g in live.Where(g => g.activeSelf && objects.Contains(g))) send(g, "Update");
			foreach (var w in waiting.Where(w => w.at <= now + 1e-4).ToList())
			{
				waiting.Remove(w);
				if (w.owner == null || objects.Contains(w.owner)) resume(w.owner, w.routine);
			}
			if (next == null) return false;
			open(next);
			return true;
		}

		public static void open(string name)
		{
			next = null;
			objects.RemoveAll(g => !kept.Contains(g));
			scene = name;
			layout(name);
		}

		// Two active objects meet: each one's behaviours hear of the other.
		public static void touch(GameObject a, GameObject b)
		{
			if (!a.activeSelf || !b.activeSelf) return;
			foreach (var (g, other) in new[] { (a, b), (b, a) })
			{
				send(g, "OnTriggerEnter", new Collider { gameObject = other });
				send(g, "OnCollisionEnter", new Collision { gameObject = other });
			}
		}

		// Calls a message by name, private ones too, on each behaviour that has it.
		public static void send(GameObject g, string message, params object[] args)
		{
			foreach (var b in g.behaviours.ToList()) call(b, message, args);
		}

		internal static MethodInfo method(MonoBehaviour b, string name) =>
			b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		static void call(MonoBehaviour b, string message, params object[] args)
		{
			try { method(b, message)?.Invoke(b, args); }
			catch (Exception e)
			{
				e = e.InnerException ?? e;
				Console.WriteLine($"{e.GetType().Name} in {b.GetType().Name}.{message}: {e.Message}");
			}
		}

		// Runs a coroutine up to its next yield and waits out its WaitForSeconds.
		internal static void resume(GameObject owner, IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add((now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
		}

		internal static IEnumerator destroying(Object obj, float t)
		{
			yield return new WaitForSeconds(t);
			objects.Remove(obj as GameObject);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; }
	public class Slider : MonoBehaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.next = sceneName;
	}
}
