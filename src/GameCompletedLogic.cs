/*
 * Shows the start image for the current language and, on any button message, sends the score and
 * finishes the game through /NativeBridge when that object exists.
 */
using UnityEngine;
	
public class GameCompletedLogic : AbstractButtonCoordinator {
	public OTSprite startText;
	
	[SerializeField]
	public Texture[] startTextImages;
	
	private void Start() {
		startText.image = startTextImages[LanguageManager.CurrentLanguageIndex];
	}
	
	public override void ButtonClicked(string message) {
		GameObject nativeBridge = GameObject.Find("/NativeBridge");
		if (nativeBridge != null) {
			NativeBridge nb = nativeBridge.GetComponent<NativeBridge>();
			nb.SendScore ();
			nb.FinishGame (true);
		}
	}
}
