// Stand-in for Unity's camera, box colliders and raycasts, with rigid bodies and particles that hold their values; neither the physics engine nor the renderer is rebuilt.
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public class BoxCollider : Component {
		internal bool Contains(Vector3 point) {
			Vector3 centre = transform.position;
			return Mathf.Abs(point.x - centre.x) <= transform.localScale.x * 0.5f && Mathf.Abs(point.y - centre.y) <= transform.localScale.y * 0.5f;
		}
	}

	public static class Physics {
		/// <summary>
		/// Unity casts along the ray's direction; this stub picks the box whose x/y extent holds
		/// the origin, lowest z first.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			BoxCollider box = Object.FindObjectsOfType<BoxCollider>().Where(b => b.Contains(ray.origin)).OrderBy(b => b.transform.position.z).FirstOrDefault();
			hitInfo = new RaycastHit { transform = box == null ? null : box.transform };
			return box != null;
		}
	}

	public class Camera : Component {
		public static Camera[] allCameras {
			get { return Object.FindObjectsOfType<Camera>(); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = position - Centre + transform.position };
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return position - transform.position + Centre;
		}

		static Vector3 Centre {
			get { return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f); }
		}
	}

	public class Rigidbody2D : Component {
		/// <summary>
		/// Unity applies torque; this stub ignores it.
		/// </summary>
		public void AddTorque(float torque) {
		}

		public void AddForce(Vector2 force) {
		}
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public class ParticleEmitter : Component {
		public float maxEmission;
	}
}
