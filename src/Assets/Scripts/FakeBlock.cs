/*
 * Animates a demo tile once a second with a random classic colour and a localized colour word.
 * Half the time the word matches the colour; otherwise it is a second random pick, which may still
 * match. StartAnimate stops earlier loops first, so only one runs.
 */
using System.Collections;
using UnityEngine;

public class FakeBlock : MonoBehaviour
{
	public UILabel wordLabel;
	
	public void StartAnimate ()
	{
		StopAllCoroutines();
		StartCoroutine(Animate());
	}
	
	public void StopAnimate ()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator Animate ()
	{
		while (true)
		{
			int i = Random.Range(0, GlobalVar.classic12Colors.Length);
			int j = Random.Range(0, 2) == 0 ? i : Random.Range(0, GlobalVar.classic12Colors.Length);
			GetComponent<UISprite>().color = GlobalVar.classic12Colors[i];
			wordLabel.text = GlobalVar.getColorClassicName(j);
			yield return new WaitForSeconds(1f);
		}
	}
}
