// Stand-in for the Unity player loop (Unity can't be had here): scenes, component messages, frames of 1/30 s and coroutines, driven by the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public double resumeAt;
			public bool endOfFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		private static List<Routine> routines = new List<Routine> ();
		private static bool building;
		private static int pendingScene = -1;
		private static KeyCode? pendingKey;
		private static string dataPath;
		private static int frameCount;
		internal static int loadedScene;
		internal static KeyCode? keyDown;
		internal static double time;

		public static readonly List<string> Output = new List<string> ();
		public static bool QuitRequested;
		public static event Action Resetting;

		public static IEnumerable<GameObject> Objects {
			get { return objects.ToArray (); }
		}

		public static string DataPath {
			get {
				if (dataPath == null) {
					dataPath = Environment.GetEnvironmentVariable ("SMARTY_TILES_DATA");
					if (string.IsNullOrEmpty (dataPath)) {
						dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".smarty-tiles");
					}
				}
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set {
				dataPath = value;
				PlayerPrefs.Forget ();
			}
		}

		public static void RegisterScene (int index, Action build)
		{
			scenes [index] = build;
		}

		public static void LoadScene (int index)
		{
			Unload ();
			pendingScene = -1;
			loadedScene = index;
			building = true;
			try {
				scenes [index] ();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (go.activeInHierarchy) {
					Wake (go, false);
				}
			}
			Start (Behaviours ());
		}

		internal static void LoadLater (int index)
		{
			pendingScene = index;
		}

		public static void Frame ()
		{
			frameCount++;
			time += Time.deltaTime;
			keyDown = pendingKey;
			pendingKey = null;
			List<Behaviour> behaviours = Behaviours ();
			Start (behaviours);
			foreach (Behaviour b in behaviours) {
				if (Running (b) && b.started) {
					Call (b, "Update", null);
				}
			}
			keyDown = null;
			foreach (Routine r in routines.ToArray ()) {
				if (routines.Contains (r) && !r.endOfFrame && r.resumeFrame <= frameCount && r.resumeAt <= time + 1e-6) {
					Step (r);
				}
			}
			foreach (Routine r in routines.ToArray ()) {
				if (routines.Contains (r) && r.endOfFrame) {
					Step (r);
				}
			}
			if (pendingScene >= 0) {
				LoadScene (pendingScene);
			}
		}

		// The behaviours in the order they were added.
		private static List<Behaviour> Behaviours ()
		{
			List<Behaviour> behaviours = new List<Behaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components) {
					if (c is Behaviour b) {
						behaviours.Add (b);
					}
				}
			}
			// Update follows creation order here, while Unity fixes no order between scripts
			// unless a script execution order is set.
			behaviours.Sort ((x, y) => x.order.CompareTo (y.order));
			return behaviours;
		}

		// The Start pass: each running behaviour that has not started yet.
		private static void Start (List<Behaviour> behaviours)
		{
			foreach (Behaviour b in behaviours) {
				if (Running (b) && !b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
			}
		}

		public static void Wait (float seconds)
		{
			// The clock moves by Time.deltaTime on each Frame call, whatever real time passes,
			// unlike Unity's measured frame time.
			int frames = (int)Math.Ceiling (seconds / Time.deltaTime - 1e-3);
			for (int i = 0; i < frames && !QuitRequested; i++) {
				Frame ();
			}
		}

		public static void PressKey (KeyCode key)
		{
			pendingKey = key;
		}

		public static void ApplicationPause (bool paused)
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour b && b.awoken) {
						Call (b, "OnApplicationPause", paused);
					}
				}
			}
		}

		public static void Print (string tag, string text)
		{
			string line = "[" + tag + "] " + text;
			Console.WriteLine (line);
			Output.Add (line);
		}

		public static void Reset ()
		{
			Unload ();
			pendingScene = -1;
			pendingKey = null;
			time = 0;
			frameCount = 0;
			Output.Clear ();
			QuitRequested = false;
			AudioListener.volume = 1f;
			PlayerPrefs.Forget ();
			if (Resetting != null) {
				Resetting ();
			}
		}

		private static void Unload ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components.ToArray ()) {
						if (c is MonoBehaviour b && b.awoken) {
							// Unloading sends OnDisable to awoken behaviours but never OnDestroy,
							// which Unity also sends when a scene unloads.
							Call (b, "OnDisable", null);
						}
					}
				}
			}
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear ();
			routines.Clear ();
		}

		private static bool Running (Behaviour b)
		{
			return !b.destroyed && b.awoken && b.gameObject.activeInHierarchy;
		}

		internal static void Added (Component c)
		{
			if (!building && c is Behaviour b && c.gameObject.activeInHierarchy) {
				Awake (b);
			}
		}

		internal static void Activated (GameObject go)
		{
			if (!building) {
				Wake (go, true);
			}
		}

		private static void Wake (GameObject go, bool children)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is Behaviour b) {
					Awake (b);
				}
			}
			if (children) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					if (child.gameObject.activeSelf) {
						Wake (child.gameObject, true);
					}
				}
			}
		}

		private static void Awake (Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
			if (!b.destroyed) {
				Call (b, "OnEnable", null);
			}
		}

		internal static void Deactivated (GameObject go)
		{
			if (building) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				Disable (c);
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) {
					Deactivated (child.gameObject);
				}
			}
		}

		internal static void Disable (Component c)
		{
			if (c is MonoBehaviour b && b.awoken) {
				StopCoroutines (b);
				Call (b, "OnDisable", null);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		internal static void StopCoroutines (MonoBehaviour owner)
		{
			routines.RemoveAll (r => r.owner == (object)owner);
		}

		private static void Step (Routine r)
		{
			r.endOfFrame = false;
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.resumeFrame = frameCount + 1;
			r.resumeAt = 0;
			if (r.body.Current is WaitForSeconds wait) {
				r.resumeAt = time + wait.seconds;
			} else if (r.body.Current is WaitForEndOfFrame) {
				r.endOfFrame = true;
			}
		}

		internal static bool Call (Component target, string name, object value)
		{
			MethodInfo method = Find (target.GetType (), name);
			if (method == null) {
				return false;
			}
			try {
				if (method.GetParameters ().Length == 0) {
					method.Invoke (target, null);
				} else {
					method.Invoke (target, new object[] { value });
				}
			} catch (TargetInvocationException e) {
				// An exception from a message is rethrown to the caller and ends the frame,
				// whereas Unity logs it and goes on with the other scripts.
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		private static MethodInfo Find (Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue ((type, name), out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters ().Length <= 1) {
						found = m;
						break;
					}
				}
			}
			methods [(type, name)] = found;
			return found;
		}
	}
}
