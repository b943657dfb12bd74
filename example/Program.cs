/*
 * Runs the game without a screen, driven by text lines. Start registers the level builders and
 * loads level 0. Main then passes each line read from standard input to Execute, which sets the
 * stubbed mouse or keys and advances Engine frames, and prints Describe's one-line summary of what
 * the scene shows. The loop stops at the end of input, or once a recorded native call starts with
 * finishGame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start();
		Console.WriteLine(Describe());
		string line;
		while (!AndroidJavaObject.calls.Any(call => call.StartsWith("finishGame")) && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Execute(line) ? Describe() : "can't read: " + line);
		}
	}

	public static void Start() {
		Scenes.Register();
		Engine.Start(0);
	}

	public static bool Execute(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		// A key press takes two frames: one with the key held so GetKeyDown fires, one released so
		// GetKeyUp fires. IsDefined rejects numeric names such as 9, which TryParse accepts.
		if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key) && Enum.IsDefined(key)) {
			Input.keysHeld.Add(key);
			Engine.Frame();
			Input.keysHeld.Remove(key);
			Engine.Frame();
			return true;
		}
		float[] numbers = new float[Math.Max(words.Length - 1, 0)];
		for (int i = 0; i < numbers.Length; i++) {
			if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) {
				return false;
			}
		}
		// The case is the verb plus how many numbers follow, so "drag 0 0 100 0 1" becomes "drag
		// 5"; a wrong count, an unknown verb or an unparsable number gives false.
		switch (words.Length == 0 ? "" : words[0] + " " + numbers.Length) {
		case "wait 1":
			Engine.Run(numbers[0]);
			return true;
		case "click 2":
			Drag(numbers[0], numbers[1], numbers[0], numbers[1], 1);
			return true;
		case "drag 5":
			// At 1/30 s a frame, a 1 s drag spans 30 frames; a duration under half a frame still
			// gets one frame.
			Drag(numbers[0], numbers[1], numbers[2], numbers[3], Math.Max(1, (int)Math.Round(numbers[4] / Time.deltaTime)));
			return true;
		}
		return false;
	}

	private static void Drag(float x1, float y1, float x2, float y2, int frames) {
		Input.mouseHeld = true;
		for (int i = 1; i <= frames; i++) {
			// i starts at 1, so the first frame is already one step along and the last frame lands
			// on the end point; a click (one frame) sits on its point, and the rising mouseHeld
			// makes that frame a button-down.
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, 0);
			Engine.Frame();
		}
		Input.mouseHeld = false;
	}

	public static string Describe() {
		List<string> parts = new List<string> { "level " + Application.loadedLevel };
		Digit[] digits = UnityEngine.Object.FindObjectsOfType<Digit>();
		if (digits.Length > 0) {
			// A digit's value comes from how far it sits below y 277: y 169 gives (277 - 169) / 54
			// = 2. The added 10 and the second % 10 keep negative results in 0 to 9.
			parts.Add("score " + string.Concat(digits.Select(digit => ((int)Math.Round((277 - digit.transform.localPosition.y) / 54) % 10 + 10) % 10)));
		}
		GameObject needle = GameObject.Find("timer-needle");
		if (needle != null) {
			parts.Add("clock " + Number(needle.GetComponent<OTSprite>().rotation));
		}
		// Sprites with alpha 0 are left out; text sprites report their text, others their image
		// name, and nameless entries are dropped below.
		IEnumerable<string> shown = UnityEngine.Object.FindObjectsOfType<OTSprite>().Where(sprite => sprite.alpha > 0).Select(sprite => sprite is OTTextSprite ? ((OTTextSprite)sprite).text : sprite.image?.name);
		shown = shown.Concat(UnityEngine.Object.FindObjectsOfType<LoadingGUI>().Select(loading => loading.loadingTexture.name));
		parts.Add("shows " + string.Join(", ", shown.Where(name => !string.IsNullOrEmpty(name))));
		parts.AddRange(UnityEngine.Object.FindObjectsOfType<OTScale9Sprite>().Select(bar => "bar " + Number(bar.size.y)));
		parts.AddRange(UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Select(bubbles => "bubbles " + Number(bubbles.emissionRate)));
		parts.AddRange(UnityEngine.Object.FindObjectsOfType<ParticleEmitter>().Take(1).Select(fire => "fire " + Number(fire.maxEmission)));
		parts.Add("click " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<BoxCollider>().Select(box => {
			// Each collider is reported at its screen point in the first camera, in the units that
			// click and drag take.
			Vector3 point = Camera.allCameras[0].WorldToScreenPoint(box.transform.position);
			return box.name + " " + Number(point.x) + " " + Number(point.y);
		})));
		return string.Join(" | ", parts);
	}

	private static string Number(float value) {
		// Prints at most one decimal with a dot: 12.34 gives 12.3 and 5.0 gives 5.
		return value.ToString("0.#", CultureInfo.InvariantCulture);
	}
}
