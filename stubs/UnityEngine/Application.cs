// Stand-in for Unity's Application and level loading, and for the Android activity: the app's calls are printed as "native: NAME(ARGS)".
using System.Collections.Generic;

namespace UnityEngine {
	public enum SystemLanguage { English, Swedish }

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) {
			Engine.requestedLevel = index;
		}

		public static AsyncOperation LoadLevelAsync(int index) {
			LoadLevel(index);
			return Engine.loading = new AsyncOperation();
		}
	}

	public class AndroidJavaObject {
		public static readonly List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			System.Console.WriteLine("native: " + calls[calls.Count - 1]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {
		}

		/// <summary>
		/// Ignores fieldName and returns a new, empty object, where Unity reads the Java static
		/// field.
		/// </summary>
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() {
			return new T();
		}
	}
}
