using UnityEngine;

using System.Collections;

public class MaltHeapController : MonoBehaviour {

	// massa sprites i lager över varandra
	public OTSprite[] malt;
	public float maltFadeSpeed;
	public int maltScoreInterval;
	
	// starta från botten och sniffa score och lägg till ett lager ovanpå, ska öka långsamt på alpha
	private int currentMaltLevel = 0;
	
	// ska just nu lyssna på scordecountern, hitta och följa med
	private ScoreCounter scoreCounter;
	
	void Start() {
		scoreCounter = GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>();
		FadeHeap();
	}

	void Update() {
		// fade every new level into visibility
		if (currentMaltLevel < malt.Length && scoreCounter.Score / maltScoreInterval > currentMaltLevel) {
			StartCoroutine(FadeMalt(malt[currentMaltLevel++]));
		}
	}
	
	IEnumerator FadeMalt(OTSprite malt) {
		while (malt.alpha < 1.0f) {
			// maltFadeSpeed is the seconds to full alpha. The last step may overshoot 1.
			malt.alpha += Time.deltaTime / maltFadeSpeed;
			yield return null;
		}
	}
	
	public void FadeHeap() {
		StopAllCoroutines();
		currentMaltLevel = 0;
		foreach (OTSprite sprite in malt) {
			sprite.alpha = 0.0f;
		}
	}
}
