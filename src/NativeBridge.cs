/*
 * Forwards the score and the end of the game to the Android activity, keeping its object across
 * level loads. SendScore needs a root ScoreCounter.
 */
using UnityEngine;

public class NativeBridge : MonoBehaviour {
	private AndroidJavaObject activity;

	private void Awake() {
		DontDestroyOnLoad(gameObject);
		activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}

	public void SendScore() {
		activity.Call("sendScore", GameObject.Find("/ScoreCounter").GetComponent<ScoreCounter>().Score);
	}

	public void FinishGame(bool completed) {
		activity.Call("finishGame", completed);
	}
}
