/*
 * Plays the game end to end by feeding text commands (wait, click, drag, key) to Program.Execute
 * and then reading scene objects found by path. xUnit builds a new instance for each test, so the
 * constructor restarts the game first every time. Clicks are made by turning an object's world
 * position into screen coordinates through the first camera. Several tests change static state and
 * read it back, such as the system language, the recorded Android calls and the registered levels.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests() {
		Program.Start();
	}

	/// <summary>
	/// Each command is passed as the assertion message, so a failure names the command that Execute
	/// rejected.
	/// </summary>
	private static void Play(params string[] lines) {
		foreach (string line in lines) {
			Assert.True(Program.Execute(line), line);
		}
	}

	private static void Click(string path) {
		Click(GameObject.Find(path));
	}

	private static void Click(GameObject target) {
		Vector3 point = Camera.allCameras[0].WorldToScreenPoint(target.transform.position);
		// Invariant formatting keeps a '.' decimal separator whatever the machine's culture is, so
		// the command always has the same text.
		Play(FormattableString.Invariant($"click {point.x} {point.y}"));
	}

	/// <summary>
	/// The first wait lets the start overlay show up. The second covers the overlay fade, which
	/// ends between 0.3 and 0.6 seconds after the click.
	/// </summary>
	private static void StartRound() {
		Play("wait 1");
		Click("/StartOverlay/start-button");
		Play("wait 1");
	}

	/// <summary>
	/// Clicks only grains whose main sprite is active and whose y lies between 0 and 450. It polls
	/// in 0.1 s steps and does not return until count grains have been clicked.
	/// </summary>
	private static void CrushGrains(int count) {
		while (count > 0) {
			GrainTapDetector grain = UnityEngine.Object.FindObjectsOfType<GrainTapDetector>().FirstOrDefault(g => g.mainGrain.activeSelf && g.transform.position.y >= 0 && g.transform.position.y <= 450);
			if (grain == null) {
				Play("wait 0.1");
				continue;
			}
			Click(grain.mainGrain);
			count--;
		}
	}

	/// <summary>
	/// Sweeps alternate along y 180, 100→540 on even passes and 540→100 on odd ones, each taking
	/// sweepSeconds. About seconds / sweepSeconds passes are made.
	/// </summary>
	private static void Rub(float sweepSeconds, float seconds) {
		for (int i = 0; i * sweepSeconds < seconds; i++) {
			int from = i % 2 == 0 ? 100 : 540;
			Play(FormattableString.Invariant($"drag {from} 180 {640 - from} 180 {sweepSeconds}"));
		}
	}

	private static void AssertWonAndGoesOnTo(int level) {
		Assert.Equal("Well done!", Text("/FinishOverlay/finish-title"));
		Click("/FinishOverlay/OkFrame/OkHover");
		Play("wait 0.1");
		Assert.Equal(level, Application.loadedLevel);
	}

	private static string Text(string path) {
		return GameObject.Find(path).GetComponent<OTTextSprite>().text;
	}

	private static ScoreCounter Counter {
		get { return GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>(); }
	}

	[Fact]
	public void LoadingPictureShowsThenMaltLevelFollows() {
		Assert.Contains("level 0 | shows loading", Program.Describe());
		Play("wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void StartButtonHighlightsUnderMouseAndFadesOverlayBeforeRoundStarts() {
		Play("wait 1");
		OTSprite highlight = GameObject.Find("/StartOverlay/start-button").GetComponent<OTSprite>();
		// With the mouse over the button, the highlight sits at alpha 0.5. With the mouse off it,
		// the highlight drops to 0.
		Input.mousePosition = new Vector3(320, 380, 0);
		Play("wait 0.1");
		Assert.Equal(0.5f, highlight.alpha);
		Input.mousePosition = new Vector3(320, 600, 0);
		Play("wait 0.1");
		Assert.Equal(0.0f, highlight.alpha);

		Click("/StartOverlay/start-button");
		// Partway through the fade the state is still Stopped and the start text is half
		// transparent. The round starts only once the overlay is gone.
		Play("wait 0.3");
		MaltGameLogic logic = GameObject.Find("/GameLogic").GetComponent<MaltGameLogic>();
		Assert.Equal(MaltGameLogic.GameState.Stopped, logic.State);
		Assert.InRange(GameObject.Find("/StartOverlay/start-text").GetComponent<OTSprite>().alpha, 0.01f, 0.99f);
		Play("wait 0.3");
		Assert.Equal(MaltGameLogic.GameState.Started, logic.State);
		Assert.Null(GameObject.Find("/StartOverlay"));
		Assert.True(GameObject.Find("/Clock").GetComponent<Clock>().TimeIsRunning);
	}

	[Fact]
	public void MaltRoundWonByCrushingGrainsGoesOnToHops() {
		StartRound();
		CrushGrains(5);
		Assert.True(GameObject.Find("/MaltHeapController/malt-1").GetComponent<OTSprite>().alpha > 0.0f);
		Play("wait 20");
		AssertWonAndGoesOnTo(2);
	}

	[Fact]
	public void LostMaltRoundRetriedStartsFromStartScoreAndRegrowsHeap() {
		StartRound();
		// Making the heap fade quickly means two late grains can't reach the target, so the round
		// is lost.
		GameObject.Find("/MaltHeapController").GetComponent<MaltHeapController>().maltFadeSpeed = 10.0f;
		Play("wait 15");
		CrushGrains(2);
		Play("wait 5");
		Assert.Equal("Too bad!", Text("/FinishOverlay/finish-title"));
		Click("/FinishOverlay/OkFrame/OkHover");
		Play("wait 0.6");
		// A retry resets the score to 0 and empties the heap, and a single grain makes the bottom
		// sprite reappear.
		Assert.Equal(0, Counter.Score);
		OTSprite bottom = GameObject.Find("/MaltHeapController/malt-1").GetComponent<OTSprite>();
		Assert.Equal(0.0f, bottom.alpha);
		CrushGrains(1);
		Play("wait 0.2");
		Assert.True(bottom.alpha > 0.0f);
	}

	[Fact]
	public void HopsRoundWonByRubbingGoesOnToCompleted() {
		Play("wait 0.1");
		// Loading level 2 directly skips the malt round.
		Application.LoadLevel(2);
		StartRound();
		Rub(0.8f, 20.0f);
		Play("wait 1");
		AssertWonAndGoesOnTo(3);
	}

	[Fact]
	public void HopsRoundWithYeastKilledIsLost() {
		Play("wait 0.1");
		Application.LoadLevel(2);
		StartRound();
		// Fast 0.2 s sweeps are expected to kill the yeast and lose the round before the clock
		// runs out. The slower 0.8 s sweeps in the winning test do not.
		Rub(0.2f, 6.0f);
		Assert.True(GameObject.Find("/GameLogic/Thermometer").GetComponent<Thermometer>().YeastDead);
		Assert.False(GameObject.Find("/Clock").GetComponent<Clock>().TimeOut);
		Assert.Equal("Too bad!", Text("/FinishOverlay/finish-title"));
	}

	[Fact]
	public void SwedishDeviceShowsSwedishTexts() {
		Application.systemLanguage = SystemLanguage.Swedish;
		try {
			StartRound();
			Play("wait 20");
			Assert.Equal("Tyvärr!", Text("/FinishOverlay/finish-title"));
			Assert.Equal("Du nådde inte målpoängen.", Text("/FinishOverlay/finish-body"));
			Assert.Equal("Avsluta", Text("/FinishOverlay/QuitFrame/QuitText"));
			Assert.Equal("malt-start-sv", GameObject.Find("/GameLogic").GetComponent<MaltGameLogic>().startText.image.name);
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void CompletedButtonSendsScoreThenFinishesGame() {
		Play("wait 0.1");
		// The score set before level 3 loads is the one that gets sent, so it must survive the
		// level load.
		Counter.Score = 1234;
		Application.LoadLevel(3);
		Play("wait 0.1");
		Click("/OkFrame/OkHover");
		Assert.Equal(new[] { "sendScore(1234)", "finishGame(True)" }, AndroidJavaObject.calls);
	}

	[Fact]
	public void QuitOnLostRoundAndEscapeBeforeRoundFinishGame() {
		Play("wait 0.1", "key Escape");
		Assert.Equal(new[] { "finishGame(False)" }, AndroidJavaObject.calls);

		// After the restart only one finishGame call is expected, so the recorded calls must start
		// out empty again.
		Program.Start();
		StartRound();
		Play("wait 20");
		Click("/FinishOverlay/QuitFrame/QuitHover");
		Assert.Equal(new[] { "finishGame(False)" }, AndroidJavaObject.calls);
	}

	[Fact]
	public void ScoreWheelsTurnDownAndSettleOnScoreOverTwentyFive() {
		Play("wait 0.1");
		Counter.Score = 1234;
		Play("wait 1");
		// One second after the score is set to 1234, the wheels are still turning and show an
		// intermediate value.
		Assert.Contains("score 00000049 |", Program.Describe());
		Counter.Score = 1250;
		Play("wait 1");
		Assert.Equal(new[] { 277.0f, 277.0f, 277.0f, 277.0f, 277.0f, 277.0f, 7.0f, 277.0f }, Counter.digits.Select(digit => digit.transform.localPosition.y));
	}

	[Fact]
	public void MicrophoneLoudnessWhileConstantSpeakingStopsWhenHoldToSpeakIsReleased() {
		// Registers a level 4 that holds only a microphone object, then starts it.
		Engine.levels[4] = () => new GameObject("Microphone", typeof(MicControlC));
		Engine.Start(4);
		Microphone.devices = new[] { "mic" };
		// A constant ±0.02 signal is expected to read as loudness 20 to three decimal places.
		Microphone.sounds["mic"] = new[] { 0.02f, -0.02f };
		MicControlC mic = GameObject.Find("Microphone").GetComponent<MicControlC>();
		mic.micControl = MicControlC.micActivation.ConstantSpeak;
		Play("wait 0.1");
		Assert.Equal(20.0f, mic.loudness, 3);

		// Under HoldToSpeak with nothing held, recording stops and loudness drops to 0.
		mic.micControl = MicControlC.micActivation.HoldToSpeak;
		Play("wait 0.1");
		Assert.False(Microphone.IsRecording("mic"));
		Assert.Equal(0.0f, mic.loudness);
	}

	[Fact]
	public void AccelerationIgnoresChangesBelowCutoffAndCapsLargeOnes() {
		Acceleration acceleration = new GameObject("Acceleration", typeof(Acceleration)).GetComponent<Acceleration>();
		acceleration.accelerationMinimumCutoff = 0.5f;
		acceleration.accelerationMaximum = 2.0f;
		// With cutoff 0.5 and maximum 2: the change to 0.2 is below the cutoff and gives 0, the
		// jump to 5 is capped at 2, and 5→6 gives 1.
		acceleration.UpdateAcceleration(0.2f);
		Assert.Equal(0.0f, acceleration.AccelerationDelta);
		acceleration.UpdateAcceleration(5.0f);
		Assert.Equal(2.0f, acceleration.AccelerationDelta);
		acceleration.UpdateAcceleration(6.0f);
		Assert.Equal(1.0f, acceleration.AccelerationDelta);
	}
}
