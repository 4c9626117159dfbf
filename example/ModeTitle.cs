// The start: a mode box's title, set when the scene starts (as NGUI's UILocalize does), after MainMenuController.Awake has picked the language.
using UnityEngine;

public class ModeTitle : MonoBehaviour
{
	public int mode;

	void Start()
	{
		GetComponent<UILabel>().text = GlobalVar.getModeName(mode);
	}
}
