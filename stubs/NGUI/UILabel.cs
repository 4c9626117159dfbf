// Stand-in for NGUI's UILabel (NGUI can't be had here): a widget showing text.
public class UILabel : UIWidget
{
	public string text = "";
}
