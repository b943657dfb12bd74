using System;
using UnityEngine;

public class Acceleration : MonoBehaviour {
	/// <summary>
	/// Static, so shared by every instance.
	/// </summary>
	public static float Sensitivity = 1.0f;
	
	public float accelerationMinimumCutoff;
	public float accelerationMaximum;
	
	public float AccelerationDelta { get { return Mathf.Min(Mathf.Abs(currentAcceleration - lastAcceleration), accelerationMaximum); } }


	private float lastAcceleration;
	private float currentAcceleration;

	/// <summary>
	/// Compares with lastAcceleration. Changes below the cutoff make both readings equal, so
	/// AccelerationDelta is 0. Larger changes give the difference, capped at accelerationMaximum.
	/// </summary>
	public void UpdateAcceleration(float accelerationSize) {
		// Convert raw acceleration to our own range
		float newAcceleration = accelerationSize * Sensitivity;
		
		// If the acceleration delta is lower than our cutoff, we need to flatten our signal
		if (Mathf.Abs(newAcceleration - lastAcceleration) < accelerationMinimumCutoff)
		{
			// Flatten readings
			lastAcceleration = currentAcceleration = newAcceleration;
		}
		else {
			// Update measurements
			lastAcceleration = currentAcceleration;
			
			// And update
			currentAcceleration = newAcceleration;
		}
	}
}
