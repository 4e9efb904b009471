// Stand-in for the Unity engine: not Unity, only the members that the game's scripts, the host and the
// tests call, with a plain runtime (objects, messages, frames, box physics, scenes) that lets them run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		static double clock;
		static List<(string name, Action build)> scenes;
		public static Scene scene;
		static int pending = -1;
		static AsyncOperation loading;
		static List<Routine> routines = new List<Routine>();
		static List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator step;
			public double until;
		}

		public static void Start(params (string, Action)[] list)
		{
			scenes = list.ToList();
			quit = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.DeleteAll();
			Input.Clear(true);
			Load(0);
			Open();
		}

		public static void Load(int index, AsyncOperation op = null)
		{
			pending = index;
			loading = op;
		}

		public static void Load(string name, AsyncOperation op = null)
		{
			Load(scenes.FindIndex(s => s.name == name), op);
		}

		static void Open()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			contacts.Clear();
			scene = new Scene { name = scenes[pending].name, buildIndex = pending };
			pending = -1;
			if (loading != null)
				loading.isDone = true;
			scenes[scene.buildIndex].build();
			objects.ToList().ForEach(Wake);
			foreach (var b in Live())
				Begin(b);
		}

		public static void Frame()
		{
			clock += Time.deltaTime;
			// One FixedUpdate and one physics step of 0.02 s run per frame, and each frame lasts
			// 0.02 s scaled by timeScale, unlike Unity, where frame time is real and the number of
			// fixed steps per frame varies.
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics();
			}
			Each("Update");
			foreach (var r in routines.ToArray())
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (clock + 1e-6 >= r.until)
					Step(r);
			Input.Clear();
			foreach (var d in doomed.ToArray())
				if (clock + 1e-6 >= d.at)
					Destroy(d.obj);
			if (loading != null && loading.progress < 0.9f)
				loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			else if (pending >= 0)
				Open();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>()
				.Where(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		static void Begin(MonoBehaviour b)
		{
			if (!b.started)
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		static void Each(string message)
		{
			foreach (var b in Live())
			{
				Begin(b);
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message);
			}
		}

		public static object Call(MonoBehaviour b, string method, object arg = null)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}

		public static void Send(GameObject obj, string message, object arg = null)
		{
			foreach (var b in obj.components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled && obj.activeInHierarchy)
					Call(b, message, arg);
		}

		public static void Wake(GameObject obj)
		{
			if (obj.woken || !obj.activeInHierarchy)
				return;
			obj.woken = true;
			Send(obj, "Awake");
			Send(obj, "OnEnable");
		}

		public static void Run(MonoBehaviour owner, IEnumerator step)
		{
			var r = new Routine { owner = owner, step = step };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (r.step.MoveNext())
				r.until = clock + (r.step.Current is WaitForSeconds w ? w.seconds : 0);
			else
				routines.Remove(r);
		}

		public static void Destroy(GameObject obj, float seconds)
		{
			if (seconds > 0)
				doomed.Add((obj, clock + seconds));
			else
				Destroy(obj);
		}

		/// <summary>
		/// Destruction takes effect at once, unlike Unity, which destroys objects only after the
		/// current frame's updates.
		/// </summary>
		static void Destroy(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			doomed.RemoveAll(d => d.obj == obj);
		}

		static void Physics()
		{
			var now = new HashSet<(Collider, Collider)>();
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
			{
				rb.velocity.y -= 9.81f * 0.02f;
				rb.transform.position += rb.velocity * 0.02f;
				var own = rb.GetComponent<Collider>();
				foreach (var other in Object.FindObjectsOfType<Collider>())
					if (own != null && other != own && Touch(rb, own, other))
						now.Add((own, other));
			}
			foreach (var p in now)
				Contact(p, contacts.Contains(p) ? "Stay" : "Enter");
			foreach (var p in contacts.Where(p => !now.Contains(p)))
				Contact(p, "Exit");
			contacts = now;
		}

		/// <summary>
		/// Colliders are axis-aligned boxes that ignore rotation, and only the Rigidbody's own
		/// object is pushed out, along the axis of least overlap, unlike Unity's physics.
		/// </summary>
		static bool Touch(Rigidbody rb, Collider own, Collider other)
		{
			var d = other.transform.position - own.transform.position;
			int axis = 0;
			float least = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float overlap = (own.size[i] + other.size[i]) / 2 - Math.Abs(d[i]);
				if (overlap < 0)
					return false;
				if (overlap < least)
				{
					least = overlap;
					axis = i;
				}
			}
			if (own.isTrigger || other.isTrigger)
				return true;
			rb.transform.position[axis] -= Math.Sign(d[axis]) * least;
			rb.velocity[axis] = 0;
			return true;
		}

		static void Contact((Collider a, Collider b) p, string kind)
		{
			bool trigger = p.a.isTrigger || p.b.isTrigger;
			Send(p.a.gameObject, (trigger ? "OnTrigger" : "OnCollision") + kind, trigger ? p.b : new Collision(p.b));
			Send(p.b.gameObject, (trigger ? "OnTrigger" : "OnCollision") + kind, trigger ? p.a : new Collision(p.a));
		}
	}

	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// The clone keeps the original's name without Unity's (Clone) suffix, and child
			// objects are not copied.
			var clone = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in original.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			for (int i = 1; i < clone.components.Count; i++)
				Copy(original, clone, original.components[i], clone.components[i]);
			Engine.Wake(clone);
			return clone;
		}

		static void Copy(GameObject original, GameObject clone, Component from, Component to)
		{
			// Every instance field is copied, including private unserialized ones, and references
			// are shared except those to the original's own object and components, unlike Unity,
			// which copies only serialized fields.
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = f.GetValue(from);
					if (value is Component c && c.gameObject == original)
						value = clone.components[original.components.IndexOf(c)];
					if (value == original)
						value = clone;
					f.SetValue(to, value);
				}
		}

		public static void Destroy(Object obj, float seconds = 0)
		{
			// Only a GameObject can be destroyed here: a component throws InvalidCastException,
			// unlike Unity, which removes just that component.
			Engine.Destroy((GameObject)obj, seconds);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		public bool woken, destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			// Deactivating sends no OnDisable, unlike Unity.
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && woken)
				Engine.Send(this, "OnEnable");
			Engine.Wake(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public void LookAt(Transform target)
		{
			var d = target.position - position;
			double yaw = Math.Atan2(d.x, d.z) / 2, pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) / 2;
			rotation = new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool started;

		public void Invoke(string method, float time)
		{
			StartCoroutine(Later(method, time));
		}

		IEnumerator Later(string method, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, method);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}

		public void StartCoroutine(string method)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, method));
		}
	}

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public Vector3 position
		{
			get { return transform.position; }
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			velocity += new Vector3(x, y, z) * (mode == ForceMode.VelocityChange ? 1 : 0.02f / mass);
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;

		public Collision(Collider other)
		{
			collider = other;
			gameObject = other.gameObject;
		}
	}

	/// <summary>
	/// Play, Stop and clips are absent; only the enabled flag exists.
	/// </summary>
	public class AudioSource : Behaviour
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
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

		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set
			{
				if (i == 0) x = value;
				else if (i == 1) y = value;
				else z = value;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Max(0, Math.Min(1, value));
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		public static void Press(string key)
		{
			if (held.Add(key))
				down.Add(key);
		}

		public static void Release(string key)
		{
			if (held.Remove(key))
				up.Add(key);
		}

		public static void Clear(bool all = false)
		{
			down.Clear();
			up.Clear();
			if (all)
				held.Clear();
		}

		public static bool GetKey(string key) { return held.Contains(key); }
		public static bool GetKeyDown(string key) { return down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLower()); }
		public static bool GetKeyUp(string key) { return up.Contains(key); }
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime
		{
			get { return 0.02f * timeScale; }
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and only as ints, and Engine.Start clears them, unlike Unity,
		/// which keeps PlayerPrefs across runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int fallback = 0)
		{
			return values.TryGetValue(key, out int value) ? value : fallback;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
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
		public static void Quit()
		{
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.Load(name); }
		public static void LoadScene(int index) { Engine.Load(index); }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.Load(name, op);
			return op;
		}

		public static Scene GetActiveScene()
		{
			return Engine.scene;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Unity's onClick is a UnityEvent rather than a delegate, and Unity's Button has no onDown
		/// or onUp.
		/// </summary>
		public System.Action onClick, onDown, onUp;

		public void Fire(System.Action listeners)
		{
			if (interactable && gameObject.activeInHierarchy)
				listeners?.Invoke();
		}
	}
}
