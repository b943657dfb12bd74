// Stand-in for Orthello's OTSprite: an image with its alpha, rotation, position and size kept on the transform; drawing is not rebuilt.
using UnityEngine;

public class OTSprite : MonoBehaviour {
	public Texture image;
	public float alpha = 1.0f;

	public float rotation {
		get { return transform.eulerAngles.z; }
		set { transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, value); }
	}

	public Vector2 position {
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
	}

	public Vector2 size {
		get { return transform.localScale; }
		set { transform.localScale = new Vector3(value.x, value.y, transform.localScale.z); }
	}
}
