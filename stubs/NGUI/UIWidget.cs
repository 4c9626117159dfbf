// Stand-in for NGUI's UIWidget (NGUI can't be had here): the size and tint every sprite and label has.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}
