/*
 * Builds the four levels in code in place of scene files. Register maps indices 0 to 3 to builders
 * that Engine runs when it loads that level. Malt and Hops both start from Round, which makes the
 * camera, clock, game logic and start and finish overlays; their later lookups by path depend on
 * it. Make creates a positioned, scaled object, Sprite adds a sprite of the given type with a
 * named placeholder texture, and Button adds a clickable, highlighted collider that sends a
 * message to a coordinator. Textures are 64 by 64 blanks that carry only a name, which is what
 * Describe reports.
 */
using System;
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Engine.levels[0] = Loading;
		Engine.levels[1] = Malt;
		Engine.levels[2] = Hops;
		Engine.levels[3] = Completed;
	}

	private static void Loading() {
		new GameObject("Loading", typeof(LoadingGUI)).GetComponent<LoadingGUI>().loadingTexture = Blank("loading");
		// NativeBridge marks its object kept in Awake, so this single bridge survives the loads of
		// the later levels.
		new GameObject("NativeBridge", typeof(NativeBridge));
	}

	private static void Malt() {
		// Round must run first: the Find calls below look up overlays it creates, and a path
		// starting with / matches only root objects.
		MaltGameLogic logic = Round<MaltGameLogic>();
		logic.startOverlay = GameObject.Find("/StartOverlay");
		logic.startText = GameObject.Find("/StartOverlay/start-text").GetComponent<OTSprite>();
		logic.startTextImages = Texts("malt-start");
		logic.finishOverlay = GameObject.Find("/FinishOverlay").GetComponent<FinishOverlay>();
		logic.minimumScore = 500000;

		ScoreCounter scoreCounter = Make("ScoreCounter", null, 0, 0, 1, 1, typeof(ScoreCounter)).GetComponent<ScoreCounter>();
		scoreCounter.stopDelay = 0.1f;
		scoreCounter.stopDuration = 0.5f;
		scoreCounter.digits = new Digit[8];
		for (int i = 0; i < scoreCounter.digits.Length; i++) {
			// Eight digits, 60 apart from x -210 to 210 at y 277, the row that Program.Describe
			// reads as the score.
			scoreCounter.digits[i] = Make("Digit" + i, scoreCounter.gameObject, -210 + 60 * i, 277, 1, 1, typeof(Digit)).GetComponent<Digit>();
		}

		GameObject grain = Make("Grain", null, 0, 520, 1, 1, typeof(GrainTapDetector));
		// With prefab set, the stub treats the grain and its children as inactive, so the template
		// gets no updates and is hidden from Find and FindObjectsOfType; copies made by
		// Instantiate start with prefab false and run.
		grain.prefab = true;
		GrainTapDetector detector = grain.GetComponent<GrainTapDetector>();
		detector.mainGrain = Sprite<OTSprite>("mainGrain", grain, 0, 0, 40, 60, "grain", typeof(BoxCollider), typeof(Rigidbody2D)).gameObject;
		detector.crushGrain = Sprite<OTSprite>("crushGrain", grain, 0, 0, 50, 40, "crushed-grain").gameObject;
		detector.crushGrain.SetActive(false);
		logic.grainPrefabToInstantiate = grain.transform;

		MaltHeapController heap = Make("MaltHeapController", null, 0, -420, 1, 1, typeof(MaltHeapController)).GetComponent<MaltHeapController>();
		heap.malt = new OTSprite[5];
		for (int i = 0; i < heap.malt.Length; i++) {
			// Five layers stacked 15 apart, each 40 narrower than the one below: widths 300, 260,
			// 220, 180 and 140.
			heap.malt[i] = Sprite<OTSprite>("malt-" + (i + 1), heap.gameObject, 0, 15 * i, 300 - 40 * i, 30, "malt-" + (i + 1));
		}
		heap.maltFadeSpeed = 0.5f;
		heap.maltScoreInterval = 100000;
	}

	private static void Hops() {
		HopsGame logic = Round<HopsGame>();
		logic.startText = GameObject.Find("/StartOverlay/start-text").GetComponent<OTSprite>();
		logic.startTextImages = Texts("hops-start");
		logic.finishOverlay = GameObject.Find("/FinishOverlay").GetComponent<FinishOverlay>();
		logic.scorePerSecond = 30000;
		logic.minimumScore = 150000;
		logic.scoreSensitivity = 10;
		logic.bubbleEmission = 50.0f;
		logic.fireEmission = 40.0f;

		// Describe reports this ParticleSystem's emissionRate as bubbles.
		Make("Bubbles_Emitter_3", Make("Bubbles_v3", logic.gameObject, -60, 0, 1, 1), 0, 0, 1, 1, typeof(ParticleSystem));
		GameObject flame = Make("Flame", logic.gameObject, -60, -200, 1, 1);
		// Describe reports only the first ParticleEmitter it finds, as fire.
		Make("flame-left", flame, -40, 0, 1, 1, typeof(ParticleEmitter));
		Make("flame-right", flame, 40, 0, 1, 1, typeof(ParticleEmitter));

		Thermometer thermometer = Make("Thermometer", logic.gameObject, 220, 0, 1, 1, typeof(Thermometer)).GetComponent<Thermometer>();
		// Describe reports this nine-patch's height, its y scale, as bar.
		Sprite<OTScale9Sprite>("Thermometer9Patch", thermometer.gameObject, 0, 0, 40, 100, "thermometer-bar");
		Sprite<OTSprite>("ThermometerLabel", thermometer.gameObject, 0, -220, 120, 40, null);
		thermometer.thermometerLabels = new Texture[] { Blank("too-cold"), Blank("ok"), Blank("perfect"), Blank("too-hot"), Blank("too-hot-blink") };
		thermometer.targetTemperature = 60.0f;
		thermometer.ambientTemperature = 20.0f;
		thermometer.killTemperature = 100.0f;
		thermometer.killDelay = 2.0f;
		thermometer.heatingFactor = 600.0f;
		thermometer.coolingFactor = 0.5f;
		thermometer.perfectRange = 3.0f;
		thermometer.okRange = 5.0f;
		thermometer.tooHotRange = 10.0f;

		GameObject slider = Make("Slider", null, 0, -300, 1, 1);
		Sprite<OTSprite>("slider-base", slider, 0, 0, 500, 80, "slider-base");
		Sprite<OTSprite>("slider-button", slider, 0, 0, 80, 80, "slider-button");
	}

	private static void Completed() {
		// Completed does not use Round, so it makes its own camera; ButtonTrigger and Describe
		// both use Camera.allCameras[0].
		Make("Main Camera", null, 0, 0, 1, 1, typeof(Camera));
		GameCompletedLogic logic = Make("GameLogic", null, 0, 0, 1, 1, typeof(GameCompletedLogic)).GetComponent<GameCompletedLogic>();
		logic.startText = Sprite<OTSprite>("completed-text", logic.gameObject, 0, 100, 400, 200, null);
		logic.startTextImages = Texts("completed");
		Button("OkHover", Sprite<OTSprite>("OkFrame", null, 0, -200, 200, 70, "ok-frame").gameObject, 0, 0, logic, "FinishOverlayClicked");
	}

	private static T Round<T>() where T : AbstractButtonCoordinator {
		Make("Main Camera", null, 0, 0, 1, 1, typeof(Camera));
		Sprite<OTSprite>("timer-needle", Make("Clock", null, 240, 400, 1, 1, typeof(Clock)), 0, 0, 8, 60, "timer-needle");
		// The logic is created before the buttons below, which need it as their coordinator.
		T logic = Make("GameLogic", null, 0, 0, 1, 1, typeof(T)).GetComponent<T>();

		GameObject start = Make("StartOverlay", null, 0, 0, 1, 1, typeof(SetAlphaOnChildSprites));
		start.transform.localPosition = new Vector3(0, 0, -2);
		Sprite<OTSprite>("start-text", start, 0, 100, 400, 200, null);
		Button("start-button", start, 0, -100, logic, "GameStart");

		GameObject finish = Make("FinishOverlay", null, 0, 0, 1, 1, typeof(FinishOverlay), typeof(SetAlphaOnChildSprites));
		finish.transform.localPosition = new Vector3(0, 0, -1);
		Sprite<OTTextSprite>("finish-title", finish, 0, 150, 400, 60, null);
		Sprite<OTTextSprite>("finish-body", finish, 0, 50, 400, 100, null);
		Button("OkHover", Sprite<OTSprite>("OkFrame", finish, -120, -410, 200, 70, "ok-frame").gameObject, 0, 0, logic, "FinishOverlayClicked");
		GameObject quit = Sprite<OTSprite>("QuitFrame", finish, 120, -410, 200, 70, "quit-frame").gameObject;
		Button("QuitHover", quit, 0, 0, logic, "FinishOverlayQuit");
		Sprite<OTTextSprite>("QuitText", quit, 0, 0, 200, 70, null);
		// The finish overlay starts invisible: all its active child sprites get alpha 0, so
		// Describe does not list them until the alpha is raised again.
		finish.GetComponent<SetAlphaOnChildSprites>().alpha = 0.0f;
		return logic;
	}

	private static void Button(string name, GameObject parent, float x, float y, AbstractButtonCoordinator coordinator, string message) {
		// Every button is a 200 by 70 highlight sprite; its BoxCollider makes it a raycast target
		// and lists it in Describe's click entries.
		OTSprite sprite = Sprite<OTSprite>(name, parent, x, y, 200, 70, "highlight", typeof(HoverHighlight), typeof(ButtonTrigger), typeof(BoxCollider));
		sprite.GetComponent<HoverHighlight>().highlightAlpha = 0.5f;
		sprite.GetComponent<ButtonTrigger>().coordinator = coordinator;
		sprite.GetComponent<ButtonTrigger>().message = message;
	}

	private static T Sprite<T>(string name, GameObject parent, float x, float y, float width, float height, string image, params Type[] components) where T : OTSprite {
		T sprite = (T)Make(name, parent, x, y, width, height, components).AddComponent(typeof(T));
		// A null image leaves the sprite without a texture, so Describe lists it only if it is a
		// text sprite with text.
		sprite.image = image == null ? null : Blank(image);
		return sprite;
	}

	private static GameObject Make(string name, GameObject parent, float x, float y, float width, float height, params Type[] components) {
		GameObject gameObject = new GameObject(name, components);
		// A null parent makes a root object, which the next level load removes unless it is marked
		// kept.
		gameObject.transform.parent = parent == null ? null : parent.transform;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		// Width and height go into the scale, which OTSprite.size reads back as the sprite's size.
		gameObject.transform.localScale = new Vector3(width, height, 1);
		return gameObject;
	}

	private static Texture[] Texts(string name) {
		return new Texture[] { Blank(name + "-en"), Blank(name + "-sv") };
	}

	private static Texture Blank(string name) {
		return new Texture { name = name, width = 64, height = 64 };
	}
}
