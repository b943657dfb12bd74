using System;
using UnityEngine;


public class ScoreCounter : MonoBehaviour
{
	/// <summary>
	/// Divided by 25 this needs 8 digit wheels to show in full.
	/// </summary>
	private const int MAX_SCORE = 999999999;
	public float rotationSpeed = -3.0f;
	public float stopDelay;
	public float stopDuration;
	public Digit[] digits;

	private int oldScore = 0;
	private int score = 0;

	private int DigitCount
	{
		get
		{
			return digits.Length;
		}
	}

	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			// Only update if we have a new score
			if (value == score)
				return;

			// Clamp score to max value
			if (value > MAX_SCORE) {
				// Values above the cap are ignored once capped, so no spin restarts.
				if (score == MAX_SCORE)
					// If the score is already set to MAX_SCORE, we are capped
					return;
				else
					score = MAX_SCORE;
			}
			else
				score = value;

			// Update Digit objects
			StartSpin();
		}
	}

	public int ScoreEarned
	{
		get
		{
			return score - oldScore;
		}
	}

	/// <summary>
	/// Stores the score at level start, the base for ScoreEarned and ResetScore.
	/// </summary>
	void OnLevelWasLoaded()
	{
		// Save score
		oldScore = Score;
	}
	// Use this for initialization
	void Start ()
	{

		foreach (Digit digit in digits) {
			digit.RotationSpeed = rotationSpeed;
		}

		// Keep score object between scenes
		DontDestroyOnLoad(this);
	}

	private void StartSpin()
	{
		// Convert the score to an integer array
		int[] scoreDigits = new int[DigitCount];
		// For example 1234 points gives 49 steps, so four wheels show 0049; higher digits that
		// don't fit are dropped.
		int steps = Score / 25;	// 25 pts for every digit step
		for (int i = DigitCount - 1; i >= 0; i--) {
			scoreDigits[i] = steps % 10;
			steps /= 10;
		}

		// Spin each digit towards the new target digit
		for (int i = 0; i < DigitCount; i++) {
			// Only wheels whose digit changes are restarted.
			if (digits[i].TargetDigit != scoreDigits[i]) {
				digits[i].TargetDigit = scoreDigits[i];
				digits[i].SpinToNumber();
			}
		}	
	}

	public void ZeroScore()
	{
		Score = oldScore = 0;
	}

	public void ResetScore()
	{
		Score = oldScore;
	}
}
