// Stand-in for Unity's Input, Screen and Time; the host sets the mouse, the keys held and the touches before each frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { D, Escape, T, G }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseWasHeld;
		static readonly HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) {
			// The button argument is ignored: every button reads the single mouseHeld flag.
			return mouseHeld && !mouseWasHeld;
		}

		public static bool GetKey(KeyCode key) {
			return keysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysHeld.Contains(key) && !keysWereHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return !keysHeld.Contains(key) && keysWereHeld.Contains(key);
		}

		internal static Vector2 GuiMouse {
			get { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); }
		}

		internal static void EndFrame() {
			mouseWasHeld = mouseHeld;
			keysWereHeld.Clear();
			keysWereHeld.UnionWith(keysHeld);
		}
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame is a fixed 1/30 s, where Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 1.0f / 30.0f; } }
		public static float fixedDeltaTime { get { return 1.0f / 30.0f; } }
	}
}
