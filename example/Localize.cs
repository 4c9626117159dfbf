// The start: a label's localization key; the label takes its text from Localization.Get(key) when the scene starts
// (as NGUI's UILocalize does), after MainMenuController.Awake has picked the language.
using UnityEngine;

public class Localize : MonoBehaviour
{
	public string key;

	void Start()
	{
		GetComponent<UILabel>().text = Localization.Get(key);
	}
}
