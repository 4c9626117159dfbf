/*
 * Lays out an NGUI mode-selection panel: a column of sized, coloured and localized buttons whose
 * count depends on the game mode and on whether the screen is taller than 320 pixels, plus a
 * second button set shown through tensionMode. Awake caches the panel sprite and the screen class.
 * Initialize must run next, because it sets the panel width that every later layout reuses.
 * SetupMode then places the panel and its buttons for one mode. SetupTension opens the second set
 * in the slot of one of the two TENSION_MODE buttons and records which one was opened; isInTension
 * reports that until the next SetupMode clears it.
 */
using UnityEngine;

public class Modes : MonoBehaviour
{

	/// <summary>
	/// buttons and labels are indexed together, so labels[i] holds the text of buttons[i]. The
	/// layouts below touch indices up to 3, so both arrays need at least four entries.
	/// </summary>
	public UISprite[] buttons;
	public UILabel[] labels;
	/// <summary>
	/// Shown only while a tension choice is open: SetupMode hides it, and SetupTension shows it,
	/// moves it and animates it.
	/// </summary>
	public GameObject tensionMode;
	/// <summary>
	/// Parallel to tensionlabels. SetupTension lays these out in the same four-or-three pattern as
	/// the main buttons, but inside half the fixed height.
	/// </summary>
	public UISprite[] tensionbuttons;
	public UILabel[] tensionlabels;
	/// <summary>
	/// The panel's own sprite, fetched in Awake; Initialize resizes it, so Initialize depends on
	/// Awake having run first.
	/// </summary>
	private UISprite sprite;
	/// <summary>
	/// Panel width set by Initialize. Every button gets this width and the side-by-side mode panels
	/// are offset by it; it is zero until Initialize runs.
	/// </summary>
	private int mwidth;
	/// <summary>
	/// posX and posY hold the last local position given to the panel, which getOrigX and getOrigY
	/// read back.
	/// </summary>
	private float posX;
	private float posY;
	/// <summary>
	/// Decided once in Awake. True selects the four-button layouts; false selects shorter layouts
	/// with one button fewer.
	/// </summary>
	private bool bigscreen = true;
	/// <summary>
	/// Gap in UI units kept between buttons and between neighbouring panels; every height and
	/// offset below adds or subtracts it.
	/// </summary>
	private int spaceBetween = 2;
	/// <summary>
	/// Together with tensionInCurrent, records which tension button is open; false and -1 mean
	/// none.
	/// </summary>
	private bool tensionIn;
	private int tensionInCurrent = -1;

	void Awake ()
	{
		// Screens 320 pixels tall or less get fewer, taller buttons. Because this runs only once,
		// a later resolution change does not switch layouts.
		if (Screen.height <= 320) {
			bigscreen = false;
		}
		sprite = gameObject.GetComponent<UISprite> ();
	}

	public void Initialize (int width)
	{
		sprite.width = width;
		mwidth = width;
		sprite.height = GlobalVar.FIXED_HEIGHT;
		// Screen.width * FIXED_HEIGHT / Screen.height is the screen width in units where the
		// screen height equals FIXED_HEIGHT; it is integer arithmetic, so the quotient is
		// truncated. Negating it places the panel a full scaled screen width to the left; on a
		// screen twice as wide as it is tall, posX is -2 * FIXED_HEIGHT. posY is left as it was.
		posX = -(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height);
		gameObject.transform.localPosition = new Vector3 (posX, 0f, 0f);
	}

	/// <summary>
	/// Returns the value stored by the last Initialize or SetupMode, not the transform's live
	/// position, so later changes to the transform are not reflected.
	/// </summary>
	public float getOrigX ()
	{
		return posX;
	}

	public float getOrigY ()
	{
		return posY;
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Clears any open tension choice first, so isInTension returns false afterwards whatever mode
	/// is passed. Each case then places the whole panel and rebuilds its visible buttons. A mode
	/// that matches no case leaves the panel and buttons as they were, but tensionMode is still
	/// hidden.
	/// </summary>
	public void SetupMode (int mode)
	{
		tensionInCurrent = -1;
		tensionIn = false;
		tensionMode.SetActive (false);
		switch (mode) {
		case GlobalVar.CLASSIC_MODE:	//4x4, 6x6, 9x9, 12x12
			// x is -(W/2 + mwidth/2 + gap), where W is the truncated scaled screen width from
			// Initialize. Dividing by 2f lets the half be fractional, and y is 0.
			posX = -(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f + (mwidth / 2f + spaceBetween));
			posY = 0f;
			gameObject.transform.localPosition = new Vector3 (posX, 0f, 0f);
			if (bigscreen) {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (true);
				// Four rows: h = F/4 - gap, with centres at ±(F/4 + gap + h/2) and ±(gap + h/2),
				// and h/2 truncated. With a fixed height of, say, 400: h = 98 and the centres are
				// 151, 51, -51 and -151. The column then spans -200 to 200, with 2 units between
				// the outer pairs and 4 across the middle.
				int h = (GlobalVar.FIXED_HEIGHT / 4) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 4) + spaceBetween + (h / 2), 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, spaceBetween + (h / 2), 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(spaceBetween + (h / 2)), 0f);
				buttons [3].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 4) + -(spaceBetween + (h / 2)), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;
				buttons [3].GetComponent<UISprite> ().height = h;
				buttons [3].GetComponent<UISprite> ().width = mwidth;

				// Button fills alternate between the mode colour and white, and each label takes
				// the opposite colour so its text contrasts with its own button.
				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [3].GetComponent<UISprite> ().color = Color.white;

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");
				labels [3].text = Localization.Get ("Mode12x12");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
				labels [3].color = GlobalVar.modeColors [mode];
			} else {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (false);
				// Three rows: h = F/3 - gap, with centres at F/3 + gap, 0 and the negative. With a
				// fixed height of, say, 600: h = 198 and the centres are 202, 0 and -202.
				int h = (GlobalVar.FIXED_HEIGHT / 3) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 3) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 3) + -(spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
			}
			break;
		case GlobalVar.MEGAMIND_MODE:	//4x4+3, 6x6+3, 9x9+3
			posY = 0f;
			// Same x placement as the classic case, but only three buttons (big screen) or two
			// (small screen) with the +3 labels, so 9x9+3 is the one dropped on small screens.
			posX = -(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f + (mwidth / 2f + spaceBetween));
			gameObject.transform.localPosition = new Vector3 (posX, 0f, 0f);
			if (bigscreen) {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (false);
				int h = (GlobalVar.FIXED_HEIGHT / 3) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 3) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 3) + -(spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

				labels [0].text = Localization.Get ("Mode4x4+3");
				labels [1].text = Localization.Get ("Mode6x6+3");
				labels [2].text = Localization.Get ("Mode9x9+3");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
			} else {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (false);
				buttons [3].gameObject.SetActive (false);
				// Two rows: h = F/2 - gap, with centres at ±(h/2 + gap). With a fixed height of
				// 400: h = 198 and the centres are ±101, so each button covers 2 to 200 or its
				// mirror, 4 units apart.
				int h = (GlobalVar.FIXED_HEIGHT / 2) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (h / 2) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, -((h / 2) + spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;

				labels [0].text = Localization.Get ("Mode4x4+3");
				labels [1].text = Localization.Get ("Mode6x6+3");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
			}
			break;
		case GlobalVar.TENSION_MODE:	//180 madness, 180 balance
			// TENSION, ARCADE, MEGAARCADE and CLASSIC_MIX place the panel on a 2x2 grid. x is
			// ±(mwidth + gap)/2 and y is ±(F + gap), so neighbours sit one panel width plus gap
			// apart sideways and one fixed height plus gap apart vertically. Here that is the
			// upper-left cell, and this case always shows two buttons whatever bigscreen says.
			posY = GlobalVar.FIXED_HEIGHT + spaceBetween;
			posX = -((mwidth + spaceBetween) / 2f);
			gameObject.transform.localPosition = new Vector3 (posX, posY, 0f);
			buttons [0].gameObject.SetActive (true);
			buttons [1].gameObject.SetActive (true);
			buttons [2].gameObject.SetActive (false);
			buttons [3].gameObject.SetActive (false);
			// Named h2 because it is declared directly in the switch section, which shares one
			// scope with every case; reusing h would clash with the h declared inside the other
			// cases' blocks.
			int h2 = (GlobalVar.FIXED_HEIGHT / 2) - spaceBetween;
			buttons [0].transform.localPosition = new Vector3 (0f, (h2 / 2) + spaceBetween, 0f);
			buttons [1].transform.localPosition = new Vector3 (0f, -((h2 / 2) + spaceBetween), 0f);

			buttons [0].GetComponent<UISprite> ().height = h2;
			buttons [0].GetComponent<UISprite> ().width = mwidth;
			buttons [1].GetComponent<UISprite> ().height = h2;
			buttons [1].GetComponent<UISprite> ().width = mwidth;

			buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
			buttons [1].GetComponent<UISprite> ().color = Color.white;


			labels [0].text = Localization.Get ("Madness180");
			labels [1].text = Localization.Get ("Balance180");
			labels [0].color = Color.white;
			labels [1].color = GlobalVar.modeColors [mode];
			break;
		case GlobalVar.ARCADE_MODE:
			// Lower-left cell of the grid; the button layouts match the classic case exactly.
			posY = -(GlobalVar.FIXED_HEIGHT + spaceBetween);
			posX = -((mwidth + spaceBetween) / 2f);
			gameObject.transform.localPosition = new Vector3 (posX, posY, 0f);
			if (bigscreen) {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (true);
				int h = (GlobalVar.FIXED_HEIGHT / 4) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 4) + spaceBetween + (h / 2), 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, spaceBetween + (h / 2), 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(spaceBetween + (h / 2)), 0f);
				buttons [3].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 4) + -(spaceBetween + (h / 2)), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;
				buttons [3].GetComponent<UISprite> ().height = h;
				buttons [3].GetComponent<UISprite> ().width = mwidth;
				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [3].GetComponent<UISprite> ().color = Color.white;

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");
				labels [3].text = Localization.Get ("Mode12x12");
				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
				labels [3].color = GlobalVar.modeColors [mode];
			} else {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (false);
				int h = (GlobalVar.FIXED_HEIGHT / 3) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 3) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 3) + -(spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
			}
			break;
		case GlobalVar.MEGAARCADE_MODE:
			// Upper-right cell of the grid; the button layouts match the megamind case.
			posY = GlobalVar.FIXED_HEIGHT + spaceBetween;
			posX = (mwidth + spaceBetween) / 2f;
			gameObject.transform.localPosition = new Vector3 (posX, posY, 0f);
			if (bigscreen) {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (false);
				int h = (GlobalVar.FIXED_HEIGHT / 3) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 3) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 3) + -(spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

				labels [0].text = Localization.Get ("Mode4x4+3");
				labels [1].text = Localization.Get ("Mode6x6+3");
				labels [2].text = Localization.Get ("Mode9x9+3");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
			} else {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (false);
				buttons [3].gameObject.SetActive (false);
				int h = (GlobalVar.FIXED_HEIGHT / 2) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (h / 2) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, -((h / 2) + spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;

				labels [0].text = Localization.Get ("Mode4x4+3");
				labels [1].text = Localization.Get ("Mode6x6+3");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
			}
			break;
		case GlobalVar.CLASSIC_MIX_MODE:
			// Lower-right cell of the grid; the button layouts match the classic case.
			posY = -(GlobalVar.FIXED_HEIGHT + spaceBetween);
			posX = (mwidth + spaceBetween) / 2f;
			gameObject.transform.localPosition = new Vector3 (posX, posY, 0f);
			if (bigscreen) {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (true);
				int h = (GlobalVar.FIXED_HEIGHT / 4) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 4) + spaceBetween + (h / 2), 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, spaceBetween + (h / 2), 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(spaceBetween + (h / 2)), 0f);
				buttons [3].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 4) + -(spaceBetween + (h / 2)), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;
				buttons [3].GetComponent<UISprite> ().height = h;
				buttons [3].GetComponent<UISprite> ().width = mwidth;
				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [3].GetComponent<UISprite> ().color = Color.white;

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");
				labels [3].text = Localization.Get ("Mode12x12");
				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
				labels [3].color = GlobalVar.modeColors [mode];
			} else {
				buttons [0].gameObject.SetActive (true);
				buttons [1].gameObject.SetActive (true);
				buttons [2].gameObject.SetActive (true);
				buttons [3].gameObject.SetActive (false);
				int h = (GlobalVar.FIXED_HEIGHT / 3) - spaceBetween;
				buttons [0].transform.localPosition = new Vector3 (0f, (GlobalVar.FIXED_HEIGHT / 3) + spaceBetween, 0f);
				buttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
				buttons [2].transform.localPosition = new Vector3 (0f, -(GlobalVar.FIXED_HEIGHT / 3) + -(spaceBetween), 0f);

				buttons [0].GetComponent<UISprite> ().height = h;
				buttons [0].GetComponent<UISprite> ().width = mwidth;
				buttons [1].GetComponent<UISprite> ().height = h;
				buttons [1].GetComponent<UISprite> ().width = mwidth;
				buttons [2].GetComponent<UISprite> ().height = h;
				buttons [2].GetComponent<UISprite> ().width = mwidth;

				buttons [0].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
				buttons [1].GetComponent<UISprite> ().color = Color.white;
				buttons [2].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

				labels [0].text = Localization.Get ("Mode4x4");
				labels [1].text = Localization.Get ("Mode6x6");
				labels [2].text = Localization.Get ("Mode9x9");

				labels [0].color = Color.white;
				labels [1].color = GlobalVar.modeColors [mode];
				labels [2].color = Color.white;
			}
			break;
		}
	}

	/// <summary>
	/// True only while a tension choice is open and t equals the type last passed to SetupTension.
	/// Because tensionIn gates the comparison, after SetupMode it is false for every t, including
	/// -1.
	/// </summary>
	public bool isInTension (int t)
	{
		if (tensionIn) {
			if (t == tensionInCurrent)
				return true;
			return false;
		} else {
			return false;
		}
	}

	/// <summary>
	/// type picks which TENSION_MODE button is replaced: 0 hides the upper one, 1 the lower one,
	/// and mode only chooses colours. Any other type leaves both buttons and tensionMode's position
	/// untouched, yet is still recorded as open and still shows the sub-buttons.
	/// </summary>
	public void SetupTension (int type, int mode)
	{
		tensionInCurrent = type;
		tensionIn = true;
		tensionMode.SetActive (true);
		// w equals the two-button height from the TENSION_MODE layout, so tensionMode sits at the
		// same ±(w/2 + gap) centre as the button it hides.
		int w = GlobalVar.FIXED_HEIGHT / 2 - spaceBetween;
		bool toLeft = true;
		switch (type) {
		case 0:
			toLeft = true;
			buttons [0].gameObject.SetActive (false);
			buttons [1].gameObject.SetActive (true);
			tensionMode.transform.localPosition = new Vector3 (0f, (w / 2) + spaceBetween, 0f);
			break;
		case 1:
			toLeft = false;
			buttons [0].gameObject.SetActive (true);
			buttons [1].gameObject.SetActive (false);
			tensionMode.transform.localPosition = new Vector3 (0f, -((w / 2) + spaceBetween), 0f);
			break;

		}
		if (bigscreen) {
			// Four sub-rows of h = w/4 - gap, with centres computed in float division, unlike
			// SetupMode. With a fixed height of 400: w = 198, h = 47, and the centres are 75,
			// 25.5, -25.5 and -75.
			int h = (w / 4) - spaceBetween;
			tensionbuttons [0].gameObject.SetActive (true);
			tensionbuttons [1].gameObject.SetActive (true);
			tensionbuttons [2].gameObject.SetActive (true);
			tensionbuttons [3].gameObject.SetActive (true);
			tensionbuttons [0].transform.localPosition = new Vector3 (0f, (w / 4f) + spaceBetween + (h / 2f), 0f);
			tensionbuttons [1].transform.localPosition = new Vector3 (0f, spaceBetween + (h / 2f), 0f);
			tensionbuttons [2].transform.localPosition = new Vector3 (0f, -(spaceBetween + (h / 2f)), 0f);
			tensionbuttons [3].transform.localPosition = new Vector3 (0f, -((w / 4f) + spaceBetween + (h / 2f)), 0f);

			tensionbuttons [0].GetComponent<UISprite> ().height = h;
			tensionbuttons [0].GetComponent<UISprite> ().width = mwidth;
			tensionbuttons [1].GetComponent<UISprite> ().height = h;
			tensionbuttons [1].GetComponent<UISprite> ().width = mwidth;
			tensionbuttons [2].GetComponent<UISprite> ().height = h;
			tensionbuttons [2].GetComponent<UISprite> ().width = mwidth;
			tensionbuttons [3].GetComponent<UISprite> ().height = h;
			tensionbuttons [3].GetComponent<UISprite> ().width = mwidth;

			// The colour pattern starts with white, the inverse of the main column, and each label
			// again takes the opposite of its button.
			tensionbuttons [0].GetComponent<UISprite> ().color = Color.white;
			tensionbuttons [1].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
			tensionbuttons [2].GetComponent<UISprite> ().color = Color.white;
			tensionbuttons [3].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];

			tensionlabels [0].text = Localization.Get ("Mode4x4");
			tensionlabels [1].text = Localization.Get ("Mode6x6");
			tensionlabels [2].text = Localization.Get ("Mode9x9");
			tensionlabels [3].text = Localization.Get ("Mode12x12");

			tensionlabels [0].color = GlobalVar.modeColors [mode];
			tensionlabels [1].color = Color.white;
			tensionlabels [2].color = GlobalVar.modeColors [mode];
			tensionlabels [3].color = Color.white;
		} else {
			// Three sub-rows of h = w/3 - gap with integer centres. With a fixed height of 400: w
			// = 198, h = 64, and the centres are 68, 0 and -68.
			int h = (w / 3) - spaceBetween;
			tensionbuttons [0].gameObject.SetActive (true);
			tensionbuttons [1].gameObject.SetActive (true);
			tensionbuttons [2].gameObject.SetActive (true);
			tensionbuttons [3].gameObject.SetActive (false);
			tensionbuttons [0].transform.localPosition = new Vector3 (0f, (w / 3) + spaceBetween, 0f);
			tensionbuttons [1].transform.localPosition = new Vector3 (0f, 0f, 0f);
			tensionbuttons [2].transform.localPosition = new Vector3 (0f, -(w / 3) + -(spaceBetween), 0f);

			tensionbuttons [0].GetComponent<UISprite> ().height = h;
			tensionbuttons [0].GetComponent<UISprite> ().width = mwidth;
			tensionbuttons [1].GetComponent<UISprite> ().height = h;
			tensionbuttons [1].GetComponent<UISprite> ().width = mwidth;
			tensionbuttons [2].GetComponent<UISprite> ().height = h;
			tensionbuttons [2].GetComponent<UISprite> ().width = mwidth;

			tensionbuttons [0].GetComponent<UISprite> ().color = Color.white;
			tensionbuttons [1].GetComponent<UISprite> ().color = GlobalVar.modeColors [mode];
			tensionbuttons [2].GetComponent<UISprite> ().color = Color.white;

			tensionlabels [0].text = Localization.Get ("Mode4x4");
			tensionlabels [1].text = Localization.Get ("Mode6x6");
			tensionlabels [2].text = Localization.Get ("Mode9x9");

			tensionlabels [0].color = GlobalVar.modeColors [mode];
			tensionlabels [1].color = Color.white;
			tensionlabels [2].color = GlobalVar.modeColors [mode];
		}
		// MoveFrom animates tensionMode over 0.1 s from local y ±850 to the slot set above, so the
		// slot must be assigned before this call. Type 0, or an unmatched type, drops in from 850;
		// type 1 rises from -850.
		if (toLeft)
			iTween.MoveFrom (tensionMode, iTween.Hash ("y", 850f, "islocal", true, "time", 0.1f, "easetype", iTween.EaseType.easeInQuad));
		else
			iTween.MoveFrom (tensionMode, iTween.Hash ("y", -850f, "islocal", true, "time", 0.1f, "easetype", iTween.EaseType.easeInQuad));
	}

	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
}
