// Stand-in for Unity's Component, Transform and MonoBehaviour.
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

		public Vector3 position {
			// Adds the parents' local positions only; Unity also applies the parents' rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines() {
			Engine.StopAllCoroutines(this);
		}

		public static void print(object message) {
			System.Console.WriteLine(message);
		}
	}
}
