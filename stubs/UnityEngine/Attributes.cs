// Stand-in for Unity's script attributes.
using System;

namespace UnityEngine {
	public class SerializeField : Attribute {
	}

	public class RangeAttribute : Attribute {
		/// <summary>
		/// min and max are dropped; Unity's RangeAttribute keeps them as fields.
		/// </summary>
		public RangeAttribute(float min, float max) {
		}
	}

	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}
