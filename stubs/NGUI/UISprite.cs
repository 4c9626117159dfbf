// Stand-in for NGUI's UISprite (NGUI can't be had here): a widget showing the atlas sprite named spriteName.
public class UISprite : UIWidget
{
	public string spriteName = "";
}
