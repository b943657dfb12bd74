/*
 * Runs the hops boiling round. An IMGUI slider sets Heat between 0 and 1, and each frame the
 * change in Heat drives the thermometer. Score accrues while the temperature stays within
 * scoreSensitivity degrees of its target. The round ends in Fail if the yeast dies, or if time
 * runs out with less than minimumScore earned; otherwise it ends in Win. The State setter shows
 * the matching finish overlay. Button messages start a round after the start overlay fades, retry
 * or load the next level, or quit through the native bridge.
 */
using UnityEngine;

public class HopsGame : AbstractButtonCoordinator {
	public OTSprite startText;

	[SerializeField]
	public Texture[] startTextImages;

	public int scorePerSecond;
	public int minimumScore;
	
	public int scoreSensitivity;
	public float bubbleEmission;
	public float fireEmission;
	
	public FinishOverlay finishOverlay;
	
	private enum GameState {
		Fail,
		Started, // spel
		Stopped,
		Win
	}
	
	/// <summary>
	/// The setter ignores repeated values and shows an overlay only for Fail or Win, so the initial
	/// Fail shows nothing.
	/// </summary>
	private GameState state = GameState.Fail;

	private ParticleSystem bubbles;
	private ParticleEmitter[] fireEmitters;
	private OTSprite sliderButton;
	private OTSprite sliderBackground;
		
	private GameObject startOverlay;
	
	private ScoreCounter scoreCounter;
	private Clock clock;
	private Thermometer thermometer;
	
	private GUIStyle sliderBackgroundStyle = new GUIStyle();
	private GUIStyle sliderPegStyle = new GUIStyle();
	
	private Rect sliderBackgroundRect;
	private Rect popupRect;
	
	private float OldHeat { get; set; }
	private float Heat { get; set; }
	private float DeltaHeat {
		get {
			return Mathf.Abs(Heat - OldHeat);
		}
	}
	
	private GameState State {
		get {			
			return state;
		}
		set {
			if (state == value) {
				return;
			}
			state = value;	
			
			switch (state) {
			case GameState.Fail:
				finishOverlay.GameFailed();
				break;
			case GameState.Win:
				finishOverlay.GameWon();
				break;
			}
		}
	}
	
	private int Score {
		get {
			return scoreCounter.Score;
		}
		set {
			scoreCounter.Score = value;
		}
	}
	
	private void Start() {
		// hitta nödvändiga referenser
		scoreCounter = GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>();
		clock = GameObject.Find("/Clock").GetComponent<Clock>();
		bubbles = GameObject.Find("/GameLogic/Bubbles_v3/Bubbles_Emitter_3").GetComponent<ParticleSystem>();
		fireEmitters = GameObject.Find("/GameLogic/Flame").GetComponentsInChildren<ParticleEmitter>();
		sliderButton = GameObject.Find("slider-button").GetComponent<OTSprite>();
		sliderBackground = GameObject.Find("slider-base").GetComponent<OTSprite>();
		thermometer = GameObject.Find("/GameLogic/Thermometer").GetComponent<Thermometer>();

		startOverlay = GameObject.Find("/StartOverlay");
		
		startText.image = startTextImages[LanguageManager.CurrentLanguageIndex];
		
		// hämta unity-position för sliderbakgrunden samt beräkna screenpositionen för skärmen
		GameObject slider = GameObject.Find("/Slider");
		
		// The slider's world bounds come from the background sprite's scale around /Slider and are
		// projected to screen space. The rect's y is flipped with Screen.height because GUI
		// coordinates grow downward while screen points grow upward.
		Vector3 sliderMinCorner = slider.transform.position - sliderBackground.transform.localScale * 0.5f;
		Vector3 sliderMaxCorner = slider.transform.position + sliderBackground.transform.localScale * 0.5f;
		Vector3 screenMinCorner = Camera.allCameras[0].WorldToScreenPoint(sliderMinCorner);
		Vector3 screenMaxCorner = Camera.allCameras[0].WorldToScreenPoint(sliderMaxCorner);
		Vector3 screenSize = screenMaxCorner - screenMinCorner;
		Vector3 screenCenter = Camera.allCameras[0].WorldToScreenPoint(slider.transform.position);
		sliderBackgroundRect = new Rect(screenCenter.x - screenSize.x * 0.5f, Screen.height - screenCenter.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
		
		// göm sliderpeggen
		sliderPegStyle.fixedWidth = 0;
		sliderPegStyle.fixedHeight = 0;
		
		thermometer.InitThermometer();
	}
	
	private void GameStart() {
		Heat = OldHeat = 0.5f;
		thermometer.ResetThermometer();
		startOverlay.SetActive(false);
		
		scoreCounter.ResetScore();
		
		State = GameState.Started;
		
		clock.StartTimeRunning();
	}
	
	private void Update() {		
		// om spelet körs...
		if (State == GameState.Started) {
			UpdateGame();

			thermometer.UpdateThermometer(DeltaHeat);
			
			UpdateBubbles();
			UpdateFire();
		} else {
			bubbles.emissionRate = 0.0f;
		}
	}
	
	private void UpdateGame() {
		// flytta "rattens" högra kant i samma storlek som sliderns vänstra

		float newX = sliderBackground.position.x + Mathf.Lerp((-sliderBackground.size.x + sliderButton.size.x) * 0.5f, (sliderBackground.size.x - sliderButton.size.x) * 0.5f, Heat);		
		sliderButton.position = new Vector2(newX, sliderButton.position.y);
		
		if (Input.GetKeyUp(KeyCode.D)) {
			Score += 100000;	
		}

		// With scoreSensitivity 10 and a temperature 4 degrees off target, (10 - 4) / 10 = 0.6, so
		// 60% of scorePerSecond is added, scaled by frame time and truncated to an int. Ten or
		// more degrees off adds nothing.
		float scorePercentage = (scoreSensitivity - Mathf.Abs(thermometer.targetTemperature - thermometer.Temperature)) / scoreSensitivity;
		Score += scorePercentage > 0.0f ? (int)(scorePercentage * scorePerSecond * Time.deltaTime) : 0;
		
		if (thermometer.YeastDead) {
			State = GameState.Fail;
		}
		
		// This check runs after the yeast check, so in a frame where both hold, the earned score
		// decides the outcome.
		if (clock.TimeOut) {
			State = scoreCounter.ScoreEarned < minimumScore ? GameState.Fail : GameState.Win;
		}
	}
	
	void UpdateBubbles() {
		bubbles.emissionRate = thermometer.TemperatureScale * bubbleEmission;
	}
	
	private void UpdateFire() {
		foreach (ParticleEmitter e in fireEmitters) {
			// Emission follows the square root of the heat change, so a change of 0.25 already
			// gives half of fireEmission.
			e.maxEmission = Mathf.Sqrt(DeltaHeat) * fireEmission;
		}
	}
	
	private void OnGUI() {
		if (State == GameState.Started) {
			OldHeat = Heat;
			// The previous value is saved before the slider is read, so DeltaHeat holds this
			// call's change.
			Heat = GUI.HorizontalSlider(sliderBackgroundRect, Heat, 0.0f, 1.0f, sliderBackgroundStyle, sliderPegStyle);
		}
	}
	
	public override void ButtonClicked(string message) {
		if (message.Equals("GameStart")) {
			SetAlphaOnChildSprites alphaSetter = startOverlay.GetComponent<SetAlphaOnChildSprites>();
			alphaSetter.AnimateToValue(0.0f, 0.5f);
			alphaSetter.animationFinished = GameStart;
			
			startOverlay.GetComponentInChildren<HoverHighlight>().Disable();
		}
		
		if (message.Equals("FinishOverlayClicked")) {
			// om man vunnit: nästa bana
			if (State == GameState.Win) {
				// A win loads the next scene in build order and skips the retry fade.
				Application.LoadLevel(Application.loadedLevel + 1);
				return;
			}
			
			// om man förlorat: starta ett nytt försök
			finishOverlay.FadeOut(GameStart);
		} else if (message.Equals("FinishOverlayQuit")) {
			GameObject nativeBridge = GameObject.Find("/NativeBridge");
			if (nativeBridge != null) {
				nativeBridge.GetComponent<NativeBridge>().FinishGame(false);
			}
		}
	}
}
