// Stand-in for Orthello's OTScale9Sprite: a nine-patch sprite; rebuilding its mesh draws nothing here.
public class OTScale9Sprite : OTSprite {
	public bool dirtyChecks;

	public void Rebuild() {
	}

	public void ForceUpdate() {
	}
}
