/*
 * Drives one game tile. The Fill setters show a colour, a word in white or a mix colour, an
 * optional figure and, in the Mega modes, yes/no buttons. Mark overlays a result sprite and hides
 * the buttons, and Idle blanks the tile. Each of the three raises a version counter. Yes and No
 * post YesMega or NoMega notifications carrying the id from the Mega setters, or -1 if none was
 * given.
 */
using System.Collections;
using UnityEngine;

public class GameBlock : MonoBehaviour
{
	public UILabel wordLabel;
	public UISprite figureSprite;
	public UISprite timeBar;
	public UISprite mark;
	public GameObject yesButton;
	public GameObject noButton;
	
	private UISprite tile;
	private int id = -1;
	private int version = 0;
	
	void Awake ()
	{
		// The tile sprite must be fetched before Idle, which colours it.
		tile = GetComponent<UISprite>();
		Idle();
	}
	
	public void SetColor (Color color, string word)
	{
		Fill(color, word, Color.white, null, false);
	}
	
	public void SetColorMix (Color color, string word, Color mixColor)
	{
		Fill(color, word, mixColor, null, false);
	}
	
	public void SetFigureArcade (Color color, string spriteName, string word)
	{
		Fill(color, word, Color.white, spriteName, false);
	}
	
	public void SetColorMega (Color color, string word, int id)
	{
		this.id = id;
		Fill(color, word, Color.white, null, true);
	}
	
	public void SetFigureMegaArcade (Color color, string spriteName, string word, int id)
	{
		this.id = id;
		Fill(color, word, Color.white, spriteName, true);
	}
	
	public void Yes ()
	{
		Answer("YesMega");
	}
	
	public void No ()
	{
		Answer("NoMega");
	}
	
	/// <summary>
	/// Clamps to 0..1 and sizes the bar from the tile width: on a 300-wide tile 0.5 gives 150 and
	/// 1.3 gives 300.
	/// </summary>
	public void TimeSlider (float f)
	{
		if (f < 0f) {
			f = 0f;
		} else if (f > 1f) {
			f = 1f;
		}
		timeBar.width = (int)(tile.width * f);
	}
	
	public void SetRight ()
	{
		Idle();
	}
	
	public void SetRightTension (bool right)
	{
		Mark(right ? "Right" : "Wrong");
		StartCoroutine(IdleLater(version));
	}
	
	public void SetWrong (bool yesPressed)
	{
		Mark(yesPressed ? "WrongYes" : "WrongNo");
	}
	
	public void SetTimeOut ()
	{
		Mark("TimeOut");
	}
	
	public void SetTimeOutTension ()
	{
		Mark("TimeOut");
		StartCoroutine(IdleLater(version));
	}
	
	public void ResetWrong ()
	{
		Idle();
	}
	
	private void Fill (Color color, string word, Color wordColor, string spriteName, bool buttons)
	{
		version++;
		tile.color = color;
		wordLabel.text = word;
		wordLabel.color = wordColor;
		wordLabel.gameObject.SetActive(true);
		if (spriteName != null) {
			figureSprite.spriteName = spriteName;
		}
		figureSprite.gameObject.SetActive(spriteName != null);
		mark.gameObject.SetActive(false);
		yesButton.SetActive(buttons);
		noButton.SetActive(buttons);
		timeBar.width = 0;
	}
	
	private void Answer (string message)
	{
		NotificationCenter.DefaultCenter.PostNotification(this, message, new Hashtable { { "id", id } });
	}
	
	private void Mark (string spriteName)
	{
		version++;
		mark.spriteName = spriteName;
		mark.gameObject.SetActive(true);
		yesButton.SetActive(false);
		noButton.SetActive(false);
	}
	
	private void Idle ()
	{
		version++;
		tile.color = Color.white;
		wordLabel.gameObject.SetActive(false);
		figureSprite.gameObject.SetActive(false);
		mark.gameObject.SetActive(false);
		yesButton.SetActive(false);
		noButton.SetActive(false);
		timeBar.width = 0;
	}
	
	/// <summary>
	/// The version is captured after Mark's increment. If a Fill or another mark arrives within 0.3
	/// s the counter moves on, and the late Idle is skipped so the newer content stays.
	/// </summary>
	private IEnumerator IdleLater (int wanted)
	{
		yield return new WaitForSeconds(0.3f);
		if (version == wanted) {
			Idle();
		}
	}
}
