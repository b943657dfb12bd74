/*
 * Each frame, casts a ray from the mouse through the first camera; on a button-down while the ray
 * hits this object, sends message to the coordinator.
 */
using UnityEngine;

public class ButtonTrigger : MonoBehaviour {
	public AbstractButtonCoordinator coordinator;
	public string message;

	public bool Hover { get; private set; }

	private void Update() {
		RaycastHit hit;
		Hover = Physics.Raycast(Camera.allCameras[0].ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform;
		if (Hover && Input.GetMouseButtonDown(0)) {
			coordinator.ButtonClicked(message);
		}
	}
}
