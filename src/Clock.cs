/*
 * Tracks a fixed-length round that begins when StartTimeRunning is called, reports elapsed time
 * and a timeout flag, and swings a needle sprite from 0 to -180 degrees over the round.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	private OTSprite timerNeedle;
	public float gameLength = 20.0f;

	private float StartTime { get; set; }
	
	public bool TimeOut {
		get {
			return Time.time >= StartTime + gameLength;
		}
	}
	public float TotalTime {
		get {
			return gameLength;
		}
	}
	
	public float GameTime {
		get {
			return TimeIsRunning ? Mathf.Min(Time.time - StartTime, gameLength) : 0.0f;
		}
	}
	
	public bool TimeIsRunning { get; set; }
	
	void Start() {
		timerNeedle = GameObject.Find("timer-needle").GetComponent<OTSprite>();
		TimeIsRunning = false;
		timerNeedle.rotation = 0.0f;
	}
	
	public void StartTimeRunning() {
		TimeIsRunning = true;
		StartTime = Time.time;
	}
	
	void Update() {
		if (TimeIsRunning) {
			// GameTime is capped at gameLength, so the needle stops at -180; at 10 seconds into a
			// 20-second round it points at -90.
			timerNeedle.rotation = -GameTime / gameLength * 180.0f;
		}
	}
}
