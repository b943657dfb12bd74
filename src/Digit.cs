using UnityEngine;

public class Digit : MonoBehaviour
{
	/// <summary>
	/// Wheel y wraps at UPPER_LIMIT, which is LOWER_LIMIT minus ten steps of 54, so a wrap lands
	/// back on the digit 0 face.
	/// </summary>
	private const float UPPER_LIMIT = -263.0f;
	private const float LOWER_LIMIT = 277.0f;
	private bool spinRunning = false;

	public float RotationSpeed { get; set; }

	public int TargetDigit { get; set; }

	private float TargetPosition { get; set; }

	private float LastPosition { get; set; }

	private bool TerminateSpin { get; set; }

	/// <summary>
	/// 54 units per digit, so 0 maps to 277 and 9 to -209.
	/// </summary>
	private float DigitPosition(int digit)
	{
		return -54.0f * digit + LOWER_LIMIT;
	}

	public void SpinToNumber()
	{
		TargetPosition = DigitPosition(TargetDigit);
		spinRunning = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// If we are currently spinning towards a target position
		if (spinRunning) {
			LastPosition = transform.localPosition.y;

			// Update position to next step
			transform.localPosition = CalcPosition();
			
			// If we passed our target position
			bool terminate = false;
			if (LastPosition > TargetPosition) {
				if (transform.localPosition.y <= TargetPosition)
					terminate = true;
			}
			// After a wrap y jumps up; landing below the target means the jump passed it, such as
			// digit 0 at 277.
			if (transform.localPosition.y > LastPosition) {
				if (transform.localPosition.y < TargetPosition)
					terminate = true;
			}

			if (terminate) {
				
				// Go to target position
				transform.localPosition = new Vector3(transform.localPosition.x, TargetPosition, transform.localPosition.z);
				spinRunning = false;
			}
		}
	}

	private Vector3 CalcPosition()
	{
		Vector3 newPos = transform.localPosition;
		newPos.y += RotationSpeed * 54.0f * 10.0f * Time.deltaTime;
		if (newPos.y < UPPER_LIMIT) {
			// Keeps the overshoot, so y = -270 becomes 270.
			newPos.y = LOWER_LIMIT + (newPos.y - UPPER_LIMIT);
		}

		return newPos;
	}
}
