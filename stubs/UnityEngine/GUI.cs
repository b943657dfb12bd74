// Stand-in for Unity's immediate GUI and textures: sliders and buttons follow the host's mouse, nothing is drawn, and OnGUI runs once a frame as the repaint event.
namespace UnityEngine {
	public class Texture : Object {
		public int width;
		public int height;
	}

	public class GUIStyle {
		public float fixedWidth;
		public float fixedHeight;
	}

	public enum EventType {
		Repaint
	}

	public class Event {
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUI {
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			if (!Input.mouseHeld || !position.Contains(Input.GuiMouse)) {
				return value;
			}
			return Mathf.Lerp(leftValue, rightValue, (Input.GuiMouse.x - position.x) / position.width);
		}

		public static bool Button(Rect position, string text) {
			return Input.GetMouseButtonDown(0) && position.Contains(Input.GuiMouse);
		}

		public static void Label(Rect position, Texture image, GUIStyle style) {
		}
	}
}
