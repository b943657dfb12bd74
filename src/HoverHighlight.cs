/*
 * Mirrors a ButtonTrigger's hover flag onto this sprite's alpha: highlightAlpha while hovered, 0
 * otherwise. The setter touches the sprite only when the flag changes, and Disable and Enable
 * clear the alpha before switching the object.
 */
using UnityEngine;

public class HoverHighlight : MonoBehaviour {

	public float highlightAlpha;

	private bool hover = false;
	private OTSprite sprite;
	private ButtonTrigger buttonTrigger;	

	private bool Hover {
		get {
			return hover;
		}
		set {
			if (hover == value) {
				return;
			}
			hover = value;	
			sprite.alpha = value ? highlightAlpha : 0.0f;
		}
	}
	
	private void Awake() {
		buttonTrigger = GetComponent<ButtonTrigger>();
		sprite = GetComponent<OTSprite>();
		
		sprite.alpha = 0.0f;
	}
	
	private void Update() {
		Hover = buttonTrigger.Hover;
	}
	
	public void Disable() {
		sprite.alpha = 0.0f;
		gameObject.SetActive(false);
	}
	
	public void Enable() {
		sprite.alpha = 0.0f;
		gameObject.SetActive(true);
	}
}
