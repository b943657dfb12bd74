/*
 * Shows the end-of-round panel. GameFailed, GameWon and GameCompleted set localized title and body
 * text, activate the panel and fade it in over 0.25 seconds. The hover highlights stay disabled
 * until the fade's finish callback turns them back on. FadeOut fades the panel out over 0.5
 * seconds and hands its finish callback to the caller. Awake looks up every child by absolute
 * scene path, so the panel must sit at /FinishOverlay.
 */
using UnityEngine;


public class FinishOverlay : MonoBehaviour {

	private OTTextSprite finishTextTitle;
	private OTTextSprite finishTextBody;
	
	private HoverHighlight okHover;
	private HoverHighlight quitHover;

	private GameObject quit;
	private SetAlphaOnChildSprites alphasetter;
	
	private void Awake() {
		alphasetter = GetComponent<SetAlphaOnChildSprites>();
		
		quit = GameObject.Find("/FinishOverlay/QuitFrame");
		
		okHover = GameObject.Find("/FinishOverlay/OkFrame/OkHover").GetComponent<HoverHighlight>();
		quitHover = GameObject.Find("/FinishOverlay/QuitFrame/QuitHover").GetComponent<HoverHighlight>();
		
		finishTextBody = GameObject.Find("/FinishOverlay/finish-body").GetComponent<OTTextSprite>();
		finishTextTitle = GameObject.Find("/FinishOverlay/finish-title").GetComponent<OTTextSprite>();
	}
	
	private void Start() {
		GameObject.Find("/FinishOverlay/QuitFrame/QuitText").GetComponent<OTTextSprite>().text = LanguageManager.GetString(StringKeys.Quit);
	}
	
	public void GameFailed() {
		finishTextTitle.text = LanguageManager.GetString(StringKeys.FailTitle);
		finishTextBody.text = LanguageManager.GetString(StringKeys.FailBody);
		
		EnableFinishOverlay();
		alphasetter.animationFinished = EnableFinishHovers;
	}
	
	public void GameWon() {
		finishTextTitle.text = LanguageManager.GetString(StringKeys.WinTitle);
		finishTextBody.text = LanguageManager.GetString(StringKeys.WinBody);
		
		EnableFinishOverlay();
		alphasetter.animationFinished = EnableFinishHovers;
	}
	
	public void GameCompleted() {
		finishTextTitle.text = LanguageManager.GetString(StringKeys.CompletedTitle);
		finishTextBody.text = LanguageManager.GetString(StringKeys.CompletedBody);
		
		EnableFinishOverlay();
		alphasetter.animationFinished = EnableOkHover;
		
		// A completed game offers only the OK button, so the quit frame is hidden and only the OK
		// hover returns after the fade.
		quit.SetActive(false);
	}
	
	public void FadeOut(SetAlphaOnChildSprites.AnimationFinishedDelegate callback) {
		alphasetter.AnimateToValue(0.0f, 0.5f);
		alphasetter.animationFinished = callback;
		
		// Hovers are switched off at once so neither button reacts while the panel fades out.
		DisableFinishHovers();
	}
	
	private void EnableFinishOverlay() {
		gameObject.SetActive(true);
		alphasetter.alpha = 0.0f;
		alphasetter.AnimateToValue(1.0f, 0.25f);
		
		DisableFinishHovers();
	}
	
	/// <summary>
	/// Called on every fade-in as well as fade-out, so highlights never show while the panel's
	/// alpha is animating.
	/// </summary>
	private void DisableFinishHovers() {
		okHover.Disable();
		quitHover.Disable();
	}
	
	private void EnableFinishHovers() {
		okHover.Enable();
		quitHover.Enable();
	}
	
	private void EnableOkHover() {
		okHover.Enable();
	}
}
