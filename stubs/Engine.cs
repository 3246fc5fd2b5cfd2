// Stand-in for the Unity engine's object model (UnityEngine): objects, components, messages, coroutines and the host-fed statics. It runs no physics, rendering or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// Only a null check, unlike Unity, where a destroyed object also counts as false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public bool CompareTag(string otherTag) { return gameObject.tag == otherTag; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		readonly List<KeyValuePair<IEnumerator, float>> waiting = new List<KeyValuePair<IEnumerator, float>>();

		/// <summary>Runs the routine to its first yield; a WaitForSeconds holds it until Time.time has reached its end.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		internal void ResumeCoroutines()
		{
			foreach (KeyValuePair<IEnumerator, float> entry in waiting.ToArray())
			{
				if (Time.time >= entry.Value)
				{
					waiting.Remove(entry);
					StartCoroutine(entry.Key);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Attaches a new component, after the ones its [RequireComponent] names. Awake is left to the host.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (components.Find(c => required.type.IsInstanceOfType(c)) == null)
					AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		/// <summary>Calls the named method, of any visibility, on each enabled component of an active object; the host sends the engine's messages this way. After Update, waiting coroutines go on.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeSelf)
				return;
			foreach (Component component in components.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				// Disabled components are skipped, whereas Unity's SendMessage also reaches
				// disabled scripts. A message that no component handles passes silently, where
				// Unity's default reports an error.
				if (behaviour != null && !behaviour.enabled)
					continue;
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
				if (methodName == "Update" && component is MonoBehaviour)
					((MonoBehaviour)component).ResumeCoroutines();
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>Objects here have no parents, so the local position is the position.</summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		/// <summary>
		/// A plain field that only the host advances, unlike Unity's read-only Time.time, which the
		/// engine moves forward.
		/// </summary>
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Only these keys exist here; Unity's KeyCode has many more.
	/// </summary>
	public enum KeyCode { S, B, H, F1, F2, F3, F4, F5, F6, Alpha2, Alpha3, Alpha4, Alpha5 }

	/// <summary>The host sets the axes and the keys pressed or released in the current frame.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static float GetAxis(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Debug.Log("screenshot \"" + filename + "\" at size " + superSize);
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Random
	{
		static System.Random source = new System.Random();
		public static int seed { set { source = new System.Random(value); } }
		public static float value { get { return (float)source.NextDouble(); } }
		/// <summary>From min up to, but not including, max.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
	}
}
