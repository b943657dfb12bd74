// Stand-in for Orthello's OTTextSprite: a sprite that shows a text.
public class OTTextSprite : OTSprite {
	public string text;
}
