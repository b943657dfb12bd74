// Stand-in for Unity's UnityEngine.Object: names, Destroy, DontDestroyOnLoad, Instantiate and FindObjectsOfType.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static void Destroy(Object obj) {
			// Only GameObjects can be destroyed here: a component fails the cast, where Unity
			// removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.root.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject copy = (original as GameObject ?? ((Component)original).gameObject).Copy(clones);
			foreach (Object clone in clones.Values) {
				for (System.Type type = clone.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue(clone) as Object;
						if (value != null && clones.ContainsKey(value)) {
							field.SetValue(clone, clones[value]);
						}
					}
				}
			}
			Engine.Wake(copy);
			return clones[original];
		}

		internal Object Clone() {
			return (Object)MemberwiseClone();
		}
	}
}
