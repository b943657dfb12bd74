using UnityEngine;

public class MaltGameLogic : AbstractButtonCoordinator {
	[SerializeField]
	public Texture[] startTextImages;
	public OTSprite startText;
	
	public int minimumScore;
	
	public GameObject startOverlay;
	public FinishOverlay finishOverlay;
	
	private ScoreCounter scoreCounter;

	private MaltHeapController maltHeapController;
	
	// sätt in i spelet
	public Transform grainPrefabToInstantiate;
	
	public int maxInstantiate = 55;
	private double instantiateInterval = 0.3;
	private int instantiated;
	private double lastInstantiateTime;
	private Clock gameClock;
	
	public enum GameState {
		Fail,
		Started, // spel
		Stopped,
		Win
	}
	
	private GameState state;
	public GameState State {
		get {
			return state;
		}
		private set {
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
	
	void Start() {
		// hitta scores och ta bort de som inte ska få leva
		ScoreCounter[] scoreCounters = FindObjectsOfType<ScoreCounter>();
		// Keeps the counter at index 0 and destroys every other ScoreCounter.
		for (int i = 1; i < scoreCounters.Length; i++) {
			Destroy(scoreCounters[i].gameObject);
		}
		
		// sätt state
		State = GameState.Stopped;
		startOverlay.SetActive(true);
		
		// sätt texter
		startText.image = startTextImages[LanguageManager.CurrentLanguageIndex];
				
		// referensen till scorecounter (för att kunna sätta score=0 fast även få scorecounterns värde)
		gameClock = GameObject.Find("/Clock").GetComponent<Clock>();
		scoreCounter = GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>();
		maltHeapController = GameObject.Find("/MaltHeapController").GetComponent<MaltHeapController>();
	}

	private void GameStart() {
		// göm startrutan
		startOverlay.SetActive(false);
		
		scoreCounter.ResetScore();
		
		State = GameState.Started;
		
		gameClock.StartTimeRunning(); // starta klockan, nu ska spelaren kunna spela banan
		
		// Spawning is timed on GameTime, so the first grain appears just over 0.3 s after start.
		lastInstantiateTime = gameClock.GameTime;
		instantiated = 0;
		
		maltHeapController.FadeHeap();
	}
	
	void Update() {
		// ifall tiden börjat rinna i clocken och spelet ska köras...
		// barnen kollas av i malt/GrainTapDetector
		if (State == GameState.Started) {
			
			// förse med korn
			if (instantiated < maxInstantiate && gameClock.GameTime > lastInstantiateTime + instantiateInterval) {
				
				// update the time to now
				lastInstantiateTime = gameClock.GameTime;
				instantiated++;
				
				// skapa kornet
				Transform grain = Instantiate(grainPrefabToInstantiate) as Transform;
				
				// randoma vinkel (åt höger i 2d)
				Vector3 newGrainAngles = grain.eulerAngles;
				// Random.Range with floats includes both ends, 0 and 359.
				newGrainAngles.z = Random.Range(0.0f, 359.0f);
				grain.eulerAngles = newGrainAngles;
				
				// randoma position	längs x-led
				Vector3 newGrainPos = grain.position;
				newGrainPos.x = Random.Range(-217.8f, 217.8f); // highres
				grain.position = newGrainPos;
				
				// rappa till det ordentligt (fizyks)
				Rigidbody2D[] childrenRbs = grain.GetComponentsInChildren<Rigidbody2D>();
				foreach (Rigidbody2D childrenRb in childrenRbs) {
					// Only Rigidbody2D children receive the random spin and push.
					childrenRb.AddTorque(Random.Range(-0.5f, 0.5f)); // roll moment
					childrenRb.AddForce(new Vector2(Random.Range(-50.0f, 50.0f), Random.Range(-50.0f, 50.0f)));
				}
			}
			
			// ifall spelet är slut, visa en skärm och fade
			if (gameClock.TimeOut) {
				// A win needs ScoreEarned of at least minimumScore.
				State = scoreCounter.ScoreEarned < minimumScore ? GameState.Fail : GameState.Win;
			}
		} else if (State == GameState.Stopped && Input.GetKey(KeyCode.Escape)) {
			GameObject nativeBridge = GameObject.Find("/NativeBridge");
			if (nativeBridge != null) {
				nativeBridge.GetComponent<NativeBridge>().FinishGame(false);
			}
		}
	}
	
	public override void ButtonClicked(string message) {
		if (message.Equals("GameStart")) {
			SetAlphaOnChildSprites alphaSetter = startOverlay.GetComponent<SetAlphaOnChildSprites>();
			alphaSetter.AnimateToValue(0.0f, 0.5f);
			// GameStart waits until the start overlay has faded out.
			alphaSetter.animationFinished = GameStart;
			
			startOverlay.GetComponentInChildren<HoverHighlight>().Disable();
		} else if (message.Equals("FinishOverlayClicked")) {
			// om man vunnit: nästa bana
			if (State == GameState.Win) {
				// A win loads the next scene, and a loss fades the overlay and restarts.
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
