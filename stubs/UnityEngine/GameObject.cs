// Stand-in for Unity's GameObject: a named node of the level with its components; the host builds the levels from these.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		/// <summary>
		/// prefab is not a Unity member. When true, the object and its children count as inactive;
		/// copies made by Instantiate start with it false.
		/// </summary>
		public bool prefab;
		internal bool kept;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] components) {
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (Type type in components) {
				AddComponent(type);
			}
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		internal GameObject root {
			get { return transform.parent == null ? this : transform.parent.gameObject.root; }
		}

		internal IEnumerable<GameObject> Children() {
			return Engine.objects.Where(o => o.transform.parent == transform).ToList();
		}

		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			foreach (GameObject gameObject in Engine.objects) {
				Transform step = gameObject.transform;
				int i = path.Length - 1;
				while (i >= 0 && step != null && step.name == path[i]) {
					step = step.parent;
					i--;
				}
				if (gameObject.activeInHierarchy && (i < 0 || i == 0 && path[0] == "" && step == null)) {
					return gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity; activating only wakes behaviours that have
		/// not yet had Awake.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				Engine.Wake(this);
			}
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			if (!activeInHierarchy) {
				return new T[0];
			}
			return components.OfType<T>().Concat(Children().SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
		}

		internal GameObject Copy(Dictionary<Object, Object> clones) {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			clones[this] = copy;
			copy.components = components.Select(c => (Component)c.Clone()).ToList();
			for (int i = 0; i < components.Count; i++) {
				clones[components[i]] = copy.components[i];
			}
			foreach (GameObject child in Children()) {
				child.Copy(clones);
			}
			return copy;
		}
	}
}
