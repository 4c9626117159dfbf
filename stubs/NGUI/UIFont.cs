// Stand-in for NGUI's UIFont (NGUI can't be had here): the font the labels use, switched per language.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
}
