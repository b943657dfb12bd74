/*
 * Base type for objects that receive the message string of a clicked ButtonTrigger.
 */
using UnityEngine;

public abstract class AbstractButtonCoordinator : MonoBehaviour {
	public abstract void ButtonClicked(string message);
}
