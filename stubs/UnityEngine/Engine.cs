// Stand-in for Unity's player loop, the host side: the host registers a builder a level, starts a level and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int requestedLevel = -1;
		internal static AsyncOperation loading;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
		}

		public static void Start(int level) {
			objects.Clear();
			routines.Clear();
			AndroidJavaObject.calls.Clear();
			Time.time = 0.0f;
			Load(level);
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) {
				Frame();
			}
		}

		/// <summary>
		/// Awake and Start reach new behaviours only at the next frame, level load, SetActive(true)
		/// or Instantiate, whereas Unity calls Awake as soon as the component is added to an active
		/// object.
		/// </summary>
		public static void Frame() {
			Routine[] due = routines.ToArray();
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Wake(behaviour);
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (started.Add(behaviour) && Send(behaviour, "Start") is IEnumerator routine) {
					behaviour.StartCoroutine(routine);
				}
			}
			Send("Update");
			foreach (Routine routine in due) {
				if (routines.Contains(routine) && (!routine.owner.gameObject.activeInHierarchy || !Step(routine))) {
					routines.Remove(routine);
				}
			}
			Send("OnGUI");
			foreach (GameObject gameObject in destroyed) {
				Remove(gameObject);
			}
			destroyed.Clear();
			if (requestedLevel >= 0) {
				Load(requestedLevel);
			}
			Input.EndFrame();
			Time.time += Time.deltaTime;
		}

		internal static void Wake(GameObject gameObject) {
			foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>()) {
				Wake(behaviour);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine routine = new Routine { owner = owner, steps = steps };
			if (Step(routine)) {
				routines.Add(routine);
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner) {
			routines.RemoveAll(routine => routine.owner == owner);
		}

		static void Load(int level) {
			requestedLevel = -1;
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) {
				Remove(gameObject);
			}
			levels[level]();
			Application.loadedLevel = level;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Wake(behaviour);
				Send(behaviour, "OnLevelWasLoaded", level);
			}
			if (loading != null) {
				loading.isDone = true;
				loading = null;
			}
		}

		static void Remove(GameObject root) {
			foreach (GameObject gameObject in objects.Where(o => o.root == root).ToList()) {
				gameObject.destroyed = true;
				objects.Remove(gameObject);
			}
		}

		static bool Step(Routine routine) {
			// Only an AsyncOperation holds a routine; any other yielded value resumes it on the
			// next frame, with no waiting as Unity's yield instructions would do.
			AsyncOperation operation = routine.steps.Current as AsyncOperation;
			return operation != null && !operation.isDone || routine.steps.MoveNext();
		}

		static List<MonoBehaviour> Behaviours() {
			return Object.FindObjectsOfType<MonoBehaviour>().ToList();
		}

		static void Wake(MonoBehaviour behaviour) {
			if (awoken.Add(behaviour)) {
				Send(behaviour, "Awake");
			}
		}

		static void Send(string message) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.gameObject.activeInHierarchy && started.Contains(behaviour)) {
					Send(behaviour, message);
				}
			}
		}

		static object Send(MonoBehaviour behaviour, string message, params object[] args) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return null;
			}
			return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}
}
