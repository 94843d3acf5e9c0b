// Stand-in for the Unity engine, the host of the scripts in src/: not rebuilt, only the members that
// the scripts, the other stand-ins, the example and the tests call. Host.Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// Empty in this stub; Unity keeps the target alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		private List<Component> components = new List<Component> ();
		public string name;

		public GameObject () {
			all.Add (this);
		}

		public static GameObject Find (string name) {
			return all.Find (g => g.name == name);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Call (c, "Awake", null);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		/// <summary>
		/// A method that no component has is skipped silently here, while Unity's SendMessage by
		/// default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ())
				Call (c, methodName, value);
		}

		private static void Call (Component c, string methodName, object value) {
			MethodInfo m = c.GetType ().GetMethod (methodName, MonoBehaviour.flags);
			if (m != null)
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { value });
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Component {
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<Coroutine> running = new List<Coroutine> ();

		public Coroutine StartCoroutine (string methodName, object value) {
			IEnumerator e = (IEnumerator)GetType ().GetMethod (methodName, flags).Invoke (this, new object[] { value });
			Coroutine c = new Coroutine { owner = this, name = methodName, routine = e };
			if (e.MoveNext ())
				running.Add (c);
			return c;
		}

		public void StopCoroutine (string methodName) {
			running.RemoveAll (c => c.owner == this && c.name == methodName);
		}
	}

	// The host's part: one frame, with the touches of that frame.
	public static class Host {
		public static void Frame (params Touch[] touches) {
			Input.touches = touches;
			foreach (GameObject g in GameObject.all.ToArray ())
				g.SendMessage ("Update", null);
			foreach (Coroutine c in MonoBehaviour.running.ToArray ())
				if (!c.routine.MoveNext ())
					MonoBehaviour.running.Remove (c);
			foreach (GameObject g in GameObject.all.ToArray ())
				g.SendMessage ("LateUpdate", null);
			Input.touches = new Touch[0];
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Time {
		private static System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew ();
		public static float realtimeSinceStartup { get { return (float)watch.Elapsed.TotalSeconds; } }
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints, kept in memory for this run; Unity's PlayerPrefs also stores floats and
		/// strings and keeps them on disk.
		/// </summary>
		private static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches [index];
		}
	}

	public class AndroidJavaObject : IDisposable {
		private Type type;

		/// <summary>
		/// The name is looked up as a .NET type and no object is created, unlike Unity, which
		/// builds a Java object through JNI.
		/// </summary>
		public AndroidJavaObject (string className) {
			type = Type.GetType (className);
		}

		public void CallStatic (string methodName, params object[] args) {
			type.GetMethod (methodName).Invoke (null, args);
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			return (T)type.GetMethod (methodName).Invoke (null, args);
		}

		public T GetStatic<T> (string fieldName) {
			return (T)type.GetField (fieldName).GetValue (null);
		}

		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
