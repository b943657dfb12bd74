/*
 * Sets one alpha on every OTSprite of this object and its active children, either at once through
 * alpha or over time. AnimateToValue records start, target and duration, and each Update lerps by
 * elapsed / duration, clamped: 1 to 0 over 0.5 s gives 0.5 after 0.25 s. When time is up,
 * animationFinished is cleared before it is called, so it runs once and may set a new callback.
 */
using UnityEngine;

public class SetAlphaOnChildSprites : MonoBehaviour {
	public delegate void AnimationFinishedDelegate();

	public AnimationFinishedDelegate animationFinished;

	private float currentAlpha = 1.0f;
	private float startAlpha;
	private float targetAlpha;
	private float duration;
	private float elapsed;
	private bool animating = false;

	public float alpha {
		get {
			return currentAlpha;
		}
		set {
			currentAlpha = value;
			foreach (OTSprite sprite in GetComponentsInChildren<OTSprite>()) {
				sprite.alpha = value;
			}
		}
	}

	public void AnimateToValue(float target, float seconds) {
		startAlpha = currentAlpha;
		targetAlpha = target;
		duration = seconds;
		elapsed = 0.0f;
		animating = true;
	}

	private void Update() {
		if (!animating) {
			return;
		}
		elapsed += Time.deltaTime;
		alpha = Mathf.Lerp(startAlpha, targetAlpha, elapsed / duration);
		if (elapsed >= duration) {
			animating = false;
			AnimationFinishedDelegate finished = animationFinished;
			animationFinished = null;
			if (finished != null) {
				finished();
			}
		}
	}
}
