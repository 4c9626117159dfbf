/*
 * Drives the main menu scene. It lays out ten tiles from the screen aspect ratio and, unless the
 * scene was entered from a game, flies them in. It then turns taps and the back key into tweened
 * transitions between the tile grid, a mode panel and a stack of pop-up menus. One animating flag
 * acts as a lock: entry points return early while it is set, and tween completion callbacks,
 * looked up by method name, clear it. Opening a mode while another is open first plays that mode's
 * Back animation, whose named callback re-enters a Pre method to finish. Choosing a type saves
 * mode and type and loads the game scene.
 */
using UnityEngine;


public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Tiles placed by SetupBoxes. Indices 0 to 5 are tall tiles, two per column in the three left
	/// columns (0 over 1, 2 over 3, 4 over 5). Indices 6 to 9 are short tiles stacked top to bottom
	/// in the rightmost column. Every index up to 9 is read directly, so the array needs at least
	/// ten entries.
	/// </summary>
	public GameObject[] boxes;
	/// <summary>
	/// Panel that slides over one tile column while a mode is open. It returns to its
	/// getOrigX/getOrigY position when a mode closes or a game loads.
	/// </summary>
	public Modes modes;
	/// <summary>
	/// Layout width in UI units: the fixed layout height scaled by the screen aspect. SetupBoxes
	/// sets it, and the Back methods reuse it to recompute original tile positions.
	/// </summary>
	private int allWidth;
	/// <summary>
	/// Height of a tall tile: half the fixed height less one gap. The mode animations shrink two
	/// tiles to half of this.
	/// </summary>
	private int leftItemsHeight;
	/// <summary>
	/// Width of every tile: a quarter of allWidth less one gap.
	/// </summary>
	private int rightItemsWidth;
	/// <summary>
	/// Gap between tiles in layout units. The gaps at the centre lines come out larger: twice this
	/// between the two middle columns and between the tall rows, and three times this at the middle
	/// of the right column.
	/// </summary>
	private int spaceBetween = GlobalVar.FIXED_SPACE;
	/// <summary>
	/// Mode whose panel is open, or -1 when the plain grid shows. Update, ResetCurrentMode and
	/// LoadGame branch on it.
	/// </summary>
	public int currentMode = -1;
	/// <summary>
	/// Type index 0 to 3, set by the Mode handlers and saved with the mode in LoadGameScene. It
	/// stays -1 until one of them runs.
	/// </summary>
	private int currentType = -1;
	public GameObject loadingSign;

	public GameObject moreMenu;
	public GameObject moreContainer;
	/// <summary>
	/// True while the more menu is down. Update closes it on the back key only after the about,
	/// languages and how-to-play screens, which replace it, are closed.
	/// </summary>
	private bool needDis = false;
	public GameObject langMenu;
	private bool languages = false;
	public GameObject aboutMenu;
	private bool about= false;
	public GameObject howtoplayMenu;
	public GameObject howtoplayMenu2;
	public GameObject howtoplayMenu3;
	private bool howtoplay = false;
	/// <summary>
	/// Index of the how-to-play page in view, 0 to 2. HowStateNext cycles it; HowToPlayClose uses
	/// it to raise the right page and then resets it to 0.
	/// </summary>
	private int howtoPlayState;
	/// <summary>
	/// Input lock shared by every handler. It is set when a transition starts and cleared by
	/// completion callbacks: the Dis methods, MoreOpenFinished, ClearStack and the Pre methods.
	/// </summary>
	private bool animating = false;
	public GameObject quitMenu;
	/// <summary>
	/// Whether the quit dialog is down. QuitGame picks the slide direction from it, then flips it.
	/// </summary>
	private bool quit = false;
	/// <summary>
	/// Shown whenever the quit or rating dialog drops and hidden when either closes.
	/// </summary>
	public GameObject quitBlock;
	/// <summary>
	/// True while the rating dialog is shown. The back key handles it before anything else.
	/// </summary>
	private bool rate = false;
	public GameObject rateMenu;
	/// <summary>
	/// Shared font whose dynamicFont is replaced when the language changes.
	/// </summary>
	public UIFont dinFont;
	/// <summary>
	/// Fonts chosen by language: index 0 for English and Russian, 1 for the other listed European
	/// languages, 2 for Korean and 3 for Japanese. At least four entries are required.
	/// </summary>
	public Font[] fonts;
	/// <summary>
	/// Animated blocks that run only while the how-to-play screen is open.
	/// </summary>
	public FakeBlock leftFakeBlock;
	public FakeBlock rightFakeBlock;

	// Use this for initialization
	void Awake () {
		// Runs in Awake so the language and font are set before any Start in the scene. With
		// false, it changes them only when GlobalVar reports the first language setup.
		CheckLang(false);
	}

	void Start () {
		checkSound();
		// Logs the screen view once per scene load.
		GoogleAnalytics.LogScreen("Main menu screen");
		// SetupBoxes must run before AnimateBoxes, because the fly-in tweens read each tile's
		// laid-out localPosition as their end point.
		SetupBoxes();
		AnimateBoxes();
		// Removes any banner left showing when the menu opens.
		AdMob.destroyBanner();
		// May drop the rating dialog, holding the lock until it lands.
		CheckRate();

		// Sized like the other pop-ups: 42 units shorter than the fixed height and 62 narrower
		// than the aspect-scaled width. With a fixed height of 720 on a 1280x720 screen, that
		// gives 678 by 1218.
		langMenu.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		langMenu.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
	}

	/// <summary>
	/// Sets the global listener volume to 1 or 0 from the stored sound preference, muting or
	/// unmuting all audio.
	/// </summary>
	void checkSound() {
		if (GlobalVar.getSound()) {
				AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}

	/// <summary>
	/// Runs on both pause and resume, removing the banner either way.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		AdMob.destroyBanner();
	}

	/// <summary>
	/// Plays the entrance only when the scene is not entered from a game. iTween.MoveFrom starts
	/// each tile at its coordinate multiplied by 2 or 4 along one axis and eases it back to the
	/// layout. A tile at x = 485 starts at 970 or 1940. The staggered delays and times finish all
	/// tiles within 0.5 s.
	/// </summary>
	void AnimateBoxes () {
		if (!GlobalVar.isFromGame()) {
			iTween.MoveFrom(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x*2, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
			iTween.MoveFrom(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x*2, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
			iTween.MoveFrom(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
			iTween.MoveFrom(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y*2, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
			iTween.MoveFrom(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
			iTween.MoveFrom(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.2f));
			iTween.MoveFrom(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*2, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
			iTween.MoveFrom(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
			iTween.MoveFrom(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*2, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.2f));
			iTween.MoveFrom(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*2, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
			// Tries game-service sign-in on menu entry only after the player has opted in, which
			// LeaderBoards and Achivements record through setUseGameService. The result is
			// ignored.
			if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated() && GlobalVar.useGameService()) {
				GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) => {});
			}
		}
	}

	/// <summary>
	/// Builds a four-column grid centred on the origin. Example: fixed height 720, a 1280x720
	/// screen and a gap of 10 give allWidth = 1280, tile width 1280/4 - 10 = 310, short height
	/// 720/4 - 10 = 170 and tall height 360 - 10 = 350. Column centres then fall at x = -485, -165,
	/// 165 and 485.
	/// </summary>
	void SetupBoxes () {
		// Multiplies before dividing so integer division keeps the aspect. Screen.width /
		// Screen.height alone would truncate to 1 on a 1280x720 screen.
		allWidth = Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height;
		rightItemsWidth = allWidth / 4 - spaceBetween;
		// The panel gets the width of one column, which it covers when a mode opens.
		modes.Initialize(rightItemsWidth);
		int rightItemsHeight = GlobalVar.FIXED_HEIGHT / 4 - spaceBetween;
		leftItemsHeight = GlobalVar.FIXED_HEIGHT / 2 - spaceBetween;
		// Short tiles 6 to 9 fill the right column top to bottom. With the example numbers, their
		// y centres are 280, 100, -100 and -280, each 170 tall.
		boxes[6].transform.localPosition = new Vector3(allWidth / 4f + rightItemsWidth/2f + spaceBetween, rightItemsHeight + spaceBetween*2 + (rightItemsHeight + spaceBetween)/2f, 0);
		boxes[6].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[6].GetComponent<UISprite>().height = rightItemsHeight;
		boxes[7].transform.localPosition = new Vector3(allWidth / 4f + spaceBetween + rightItemsWidth/2f, (rightItemsHeight + spaceBetween)/2f + spaceBetween, 0);
		boxes[7].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[7].GetComponent<UISprite>().height = rightItemsHeight;
		boxes[8].transform.localPosition = new Vector3(allWidth / 4f + spaceBetween + rightItemsWidth/2f, -((rightItemsHeight + spaceBetween)/2f + spaceBetween), 0);
		boxes[8].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[8].GetComponent<UISprite>().height = rightItemsHeight;
		boxes[9].transform.localPosition = new Vector3(allWidth / 4f + spaceBetween + rightItemsWidth/2f, -(rightItemsHeight + spaceBetween*2 + (rightItemsHeight + spaceBetween)/2f), 0);
		boxes[9].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[9].GetComponent<UISprite>().height = rightItemsHeight;
		// The upper tall tile of each pair sits at y = (350 + 10)/2 + 10/2 = 185 and spans 10 to
		// 360; the lower one mirrors it at -185. These int halves truncate when the sums are odd.
		boxes[0].transform.localPosition = new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), (leftItemsHeight + spaceBetween)/2 + spaceBetween/2, 0);
		boxes[0].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[0].GetComponent<UISprite>().height = leftItemsHeight;
		boxes[1].transform.localPosition = new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), -((leftItemsHeight + spaceBetween)/2 + spaceBetween/2), 0);
		boxes[1].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[1].GetComponent<UISprite>().height = leftItemsHeight;
		boxes[2].transform.localPosition = new Vector3(-(rightItemsWidth/2f + spaceBetween), (leftItemsHeight + spaceBetween)/2 + spaceBetween/2, 0);
		boxes[2].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[2].GetComponent<UISprite>().height = leftItemsHeight;
		boxes[3].transform.localPosition = new Vector3(-(rightItemsWidth/2f + spaceBetween), -((leftItemsHeight + spaceBetween)/2 + spaceBetween/2), 0);
		boxes[3].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[3].GetComponent<UISprite>().height = leftItemsHeight;
		boxes[4].transform.localPosition = new Vector3(rightItemsWidth/2f + spaceBetween, (leftItemsHeight + spaceBetween)/2 + spaceBetween/2, 0);
		boxes[4].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[4].GetComponent<UISprite>().height = leftItemsHeight;
		boxes[5].transform.localPosition = new Vector3(rightItemsWidth/2f + spaceBetween, -((leftItemsHeight + spaceBetween)/2 + spaceBetween/2), 0);
		boxes[5].GetComponent<UISprite>().width = rightItemsWidth;
		boxes[5].GetComponent<UISprite>().height = leftItemsHeight;
		// Activates every tile. A mode later hides one, and its Back method enables it again.
		boxes[0].gameObject.SetActive(true);
		boxes[1].gameObject.SetActive(true);
		boxes[2].gameObject.SetActive(true);
		boxes[3].gameObject.SetActive(true);
		boxes[4].gameObject.SetActive(true);
		boxes[5].gameObject.SetActive(true);
		boxes[6].gameObject.SetActive(true);
		boxes[7].gameObject.SetActive(true);
		boxes[8].gameObject.SetActive(true);
		boxes[9].gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// In Unity, Escape also reports the Android back key. Each press closes only the topmost
		// layer, in this order: rating dialog, how-to-play, about, languages, more menu, an open
		// mode. With none of these open, it toggles the quit dialog.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (rate) {
				RateLater();
				return;
			}
			if (howtoplay) {
				HowToPlayClose();
				return;
			}
			if (about) {
				AboutClose();
				return;
			}
			if (languages) {
				LanguagesClose();
				return;
			}
			if (needDis) {
				MoreClose();
				return;
			}
			if (currentMode >= 0) {
				// Closes the open mode through the self-retriggering path in ClearStack.
				ClearStack();
			} else {
				QuitGame();
			}
		}
	}

	/// <summary>
	/// Completion target for Back animations started from ClassicModes. The Back call still holds
	/// the lock, so it is cleared before retrying. By then currentMode is -1, so the mode opens.
	/// </summary>
	public void PreClassicModes() {
		animating = false;
		ClassicModes();
	}

	/// <summary>
	/// Opens the classic panel. If any mode is open, including this one, its Back animation runs
	/// first and PreClassicModes finishes later. Otherwise the panel slides over the column of
	/// boxes[0]. boxes[1] and boxes[3] stack in the lower half of the second column at half height.
	/// In the example, they land at y = -97.5 and -282.5 with height 175.
	/// </summary>
	public void ClassicModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreClassicModes")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.CLASSIC_MODE;
		modes.SetupMode(GlobalVar.CLASSIC_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[0].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[1], iTween.Hash("position", new Vector3(boxes[3].transform.localPosition.x, -(leftItemsHeight/4f + spaceBetween), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		// The lock is released by classicDis when this move ends, not by the height tween.
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(boxes[3].transform.localPosition.x, -(leftItemsHeight/4f*3f + spaceBetween*2f), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "classicDis", "oncompletetarget", gameObject));
		// Shrinks the pair from 350 to 175 in the example, over 0.3 s while the moves take 0.5 s.
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3f, "onupdate", "UpdateClassicSize", "onupdatetarget", gameObject));
	}

	/// <summary>
	/// Hides boxes[0], whose column the panel now covers, and releases the lock.
	/// </summary>
	public void classicDis() {
		boxes[0].SetActive(false);
		animating = false;
	}

	/// <summary>
	/// Reverses ClassicModes. Tiles return to positions recomputed from the layout fields and grow
	/// back to full height, boxes[0] reappears at once, and currentMode becomes -1 immediately.
	/// waitCallback names the method iTween calls on this object when the height tween ends. That
	/// method, a Pre method or ClearStack, releases the lock, which stays set until then.
	/// </summary>
	public void BackClassic (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		// Uses the same expression SetupBoxes used for boxes[1], in float arithmetic.
		iTween.MoveTo(boxes[1], iTween.Hash("position", new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), -((leftItemsHeight + spaceBetween)/2f + spaceBetween/2f), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), -((leftItemsHeight + spaceBetween)/2f + spaceBetween/2f), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateClassicSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		// Enabled at the start, so it is visible while the panel slides off.
		boxes[0].SetActive(true);
		currentMode = -1;
	}

	/// <summary>
	/// onupdate target of the height tween. Each interpolated value goes to both tiles sharing the
	/// narrowed column.
	/// </summary>
	public void UpdateClassicSize(int value) {
		boxes[1].GetComponent<UISprite>().height = value;
		boxes[3].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Retry entry for MegamindModes after a Back animation, working like PreClassicModes.
	/// </summary>
	public void PreMegamindModes() {
		animating = false;
		MegamindModes();
	}

	/// <summary>
	/// Opens the megamind panel over the column of boxes[1]. boxes[0] and boxes[2] stack in the
	/// upper half of the second column, at example y = 282.5 and 97.5 with height 175. megamindDis
	/// runs when boxes[2] arrives.
	/// </summary>
	public void MegamindModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreMegamindModes")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.MEGAMIND_MODE;
		modes.SetupMode(GlobalVar.MEGAMIND_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[1].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[0], iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, (leftItemsHeight/4f*3f + spaceBetween*2f), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, leftItemsHeight/4f + spaceBetween, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "megamindDis", "oncompletetarget", gameObject));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3, "onupdate", "UpdateMegamindSize", "onupdatetarget", gameObject));
	}

	/// <summary>
	/// Hides the tile under the panel and releases the lock.
	/// </summary>
	public void megamindDis() {
		boxes[1].SetActive(false);
		animating = false;
	}

	/// <summary>
	/// Undoes MegamindModes by restoring the upper tiles of the first two columns. Lock handling
	/// and waitCallback work as in BackClassic.
	/// </summary>
	public void BackMegamind (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[0], iTween.Hash("position", new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), (leftItemsHeight + spaceBetween)/2f + spaceBetween/2f, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), (leftItemsHeight + spaceBetween)/2f + spaceBetween/2f, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateMegamindSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		boxes[1].SetActive(true);
		currentMode = -1;
	}

	/// <summary>
	/// Height callback for the two upper tiles moved by the megamind transition.
	/// </summary>
	public void UpdateMegamindSize(int value) {
		boxes[0].GetComponent<UISprite>().height = value;
		boxes[2].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Retry entry for TensionModes after a Back animation.
	/// </summary>
	public void PreTensionModes() {
		animating = false;
		TensionModes();
	}

	/// <summary>
	/// Opens the tension panel over the second column (the x of boxes[2]). boxes[3] and boxes[1]
	/// stack in the lower half of the first column, at example y = -97.5 and -282.5. Here
	/// tensionDis hangs on the 0.3 s height tween, so the lock clears before the 0.5 s moves end.
	/// </summary>
	public void TensionModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreTensionModes")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.TENSION_MODE;
		modes.SetupMode(GlobalVar.TENSION_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(boxes[1].transform.localPosition.x, -(leftItemsHeight/4f + spaceBetween), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[1], iTween.Hash("position", new Vector3(boxes[1].transform.localPosition.x, -(leftItemsHeight/4f*3f + spaceBetween*2f), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3, "onupdate", "UpdateTensionSize", "onupdatetarget", gameObject, "oncomplete", "tensionDis", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Hides boxes[2], which the panel covers, and releases the lock.
	/// </summary>
	public void tensionDis() {
		boxes[2].SetActive(false);
		animating = false;
	}

	/// <summary>
	/// Undoes TensionModes. The panel returns to both getOrigX and getOrigY; the lower tiles go
	/// back to their SetupBoxes places.
	/// </summary>
	public void BackTension (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), modes.getOrigY(), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[1], iTween.Hash("position", new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), -((leftItemsHeight + spaceBetween)/2f + spaceBetween/2f), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), -((leftItemsHeight + spaceBetween)/2f + spaceBetween/2f), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateTensionSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		boxes[2].SetActive(true);
		currentMode = -1;
	}

	/// <summary>
	/// Height callback for the two lower tiles moved by the tension transition.
	/// </summary>
	public void UpdateTensionSize(int value) {
		boxes[3].GetComponent<UISprite>().height = value;
		boxes[1].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Retry entry for ArcadedModes after a Back animation.
	/// </summary>
	public void PreArcadedModes() {
		animating = false;
		ArcadedModes();
	}
	
	/// <summary>
	/// Opens the arcade panel over the second column. boxes[2] and boxes[0] stack in the upper half
	/// of the first column, at example y = 97.5 and 282.5. arcadeDis, on the height tween, then
	/// hides boxes[3].
	/// </summary>
	public void ArcadedModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreArcadedModes")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.ARCADE_MODE;
		modes.SetupMode(GlobalVar.ARCADE_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(boxes[0].transform.localPosition.x, leftItemsHeight/4f + spaceBetween, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[0], iTween.Hash("position", new Vector3(boxes[0].transform.localPosition.x, leftItemsHeight/4f*3f + spaceBetween*2f, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3, "onupdate", "UpdateArcadeSize", "onupdatetarget", gameObject, "oncomplete", "arcadeDis", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Hides the lower tile of the covered column and releases the lock.
	/// </summary>
	public void arcadeDis() {
		boxes[3].SetActive(false);
		animating = false;
	}

	/// <summary>
	/// Undoes ArcadedModes, sending boxes[0] and boxes[2] back to the upper row of the first two
	/// columns.
	/// </summary>
	public void BackArcade (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), modes.getOrigY(), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[0], iTween.Hash("position", new Vector3(-(allWidth / 4f + spaceBetween + rightItemsWidth/2f), (leftItemsHeight + spaceBetween)/2f + spaceBetween/2f, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), (leftItemsHeight + spaceBetween)/2f + spaceBetween/2f, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateArcadeSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		boxes[3].SetActive(true);
		currentMode = -1;
	}

	public void UpdateArcadeSize(int value) {
		boxes[2].GetComponent<UISprite>().height = value;
		boxes[0].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Retry entry for Mega_ArcadeModes. Its name travels as a string literal, so renaming it means
	/// changing that literal too, as with every Pre method and ClearStack.
	/// </summary>
	public void PreMega_ArcadeModess() {
		animating = false;
		Mega_ArcadeModes();
	}
	
	/// <summary>
	/// Opens the panel over the third column (the x of boxes[4]). boxes[3] keeps its column, and
	/// boxes[5] joins it; both shrink into its lower half at example y = -97.5 and -282.5.
	/// mega_arcadeDis then hides boxes[4].
	/// </summary>
	public void Mega_ArcadeModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreMega_ArcadeModess")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.MEGAARCADE_MODE;
		modes.SetupMode(GlobalVar.MEGAARCADE_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[4].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(boxes[3].transform.localPosition.x, -(leftItemsHeight/4f + spaceBetween), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[5], iTween.Hash("position", new Vector3(boxes[3].transform.localPosition.x, -(leftItemsHeight/4f*3f + spaceBetween*2f), 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3, "onupdate", "UpdateMega_ArcadeSize", "onupdatetarget", gameObject, "oncomplete", "mega_arcadeDis", "oncompletetarget", gameObject));
	}
	
	public void mega_arcadeDis() {
		boxes[4].SetActive(false);
		animating = false;
	}
	
	/// <summary>
	/// Undoes Mega_ArcadeModes, returning boxes[3] and boxes[5] to the lower row of the second and
	/// third columns.
	/// </summary>
	public void BackMega_Arcade (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), modes.getOrigY(), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[3], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), -((leftItemsHeight + spaceBetween)/2 + spaceBetween/2), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[5], iTween.Hash("position", new Vector3(rightItemsWidth/2f + spaceBetween, -((leftItemsHeight + spaceBetween)/2 + spaceBetween/2), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateMega_ArcadeSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		boxes[4].SetActive(true);
		currentMode = -1;
	}

	public void UpdateMega_ArcadeSize(int value) {
		boxes[3].GetComponent<UISprite>().height = value;
		boxes[5].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Retry entry for ClassicMixModes after a Back animation.
	/// </summary>
	public void PreClassicMixModes() {
		animating = false;
		ClassicMixModes();
	}
	
	/// <summary>
	/// Opens the panel over the third column (the x of boxes[5]). boxes[2] and boxes[4] stack in
	/// the upper half of the second column, at example y = 97.5 and 282.5. classicMixDis then hides
	/// boxes[5].
	/// </summary>
	public void ClassicMixModes() {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("PreClassicMixModes")) {
			return;
		}
		animating = true;
		currentMode = GlobalVar.CLASSIC_MIX_MODE;
		modes.SetupMode(GlobalVar.CLASSIC_MIX_MODE);
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(boxes[5].transform.localPosition.x, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, leftItemsHeight/4f + spaceBetween, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[4], iTween.Hash("position", new Vector3(boxes[2].transform.localPosition.x, leftItemsHeight/4f*3f + spaceBetween*2f, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight, "to", leftItemsHeight/2, "time", 0.3, "onupdate", "UpdateClassicMixSize", "onupdatetarget", gameObject, "oncomplete", "classicMixDis", "oncompletetarget", gameObject));
	}
	
	public void classicMixDis() {
		boxes[5].SetActive(false);
		animating = false;
	}
	
	/// <summary>
	/// Undoes ClassicMixModes, returning boxes[2] and boxes[4] to the upper row of the second and
	/// third columns.
	/// </summary>
	public void BackClassicMix (string waitCallback) {
		if (animating) {
			return;
		}
		animating = true;
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), modes.getOrigY(), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[2], iTween.Hash("position", new Vector3(-(rightItemsWidth/2f + spaceBetween), (leftItemsHeight + spaceBetween)/2 + spaceBetween/2, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(boxes[4], iTween.Hash("position", new Vector3(rightItemsWidth/2f + spaceBetween, (leftItemsHeight + spaceBetween)/2 + spaceBetween/2, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		iTween.ValueTo(gameObject, iTween.Hash("from", leftItemsHeight/2, "to", leftItemsHeight, "time", 0.3f, "onupdate", "UpdateClassicMixSize", "onupdatetarget", gameObject, "oncomplete", waitCallback, "oncompletetarget", gameObject));
		boxes[5].SetActive(true);
		currentMode = -1;
	}
	
	public void UpdateClassicMixSize(int value) {
		boxes[2].GetComponent<UISprite>().height = value;
		boxes[4].GetComponent<UISprite>().height = value;
	}

	/// <summary>
	/// Starts the Back animation for the open mode and returns true, so the caller stops and waits
	/// for waitCallback. With currentMode -1 or any unmatched value, it does nothing and returns
	/// false. It returns true even when the Back method returned early because the lock was set.
	/// </summary>
	private bool ResetCurrentMode (string waitCallback) {
		bool result = false;
		switch (currentMode) {
		case GlobalVar.CLASSIC_MODE:
			result = true;
			BackClassic(waitCallback);
			break;
		case GlobalVar.MEGAMIND_MODE:
			result = true;
			BackMegamind(waitCallback);
			break;
		case GlobalVar.TENSION_MODE:
			result = true;
			BackTension(waitCallback);
			break;
		case GlobalVar.ARCADE_MODE:
			result = true;
			BackArcade(waitCallback);
			break;
		case GlobalVar.MEGAARCADE_MODE:
			result = true;
			BackMega_Arcade(waitCallback);
			break;
		case GlobalVar.CLASSIC_MIX_MODE:
			result = true;
			BackClassicMix(waitCallback);
			break;
		}
		return result;
	}

	/// <summary>
	/// Type buttons. Outside tension mode, a tap loads the game with this type. In tension mode, it
	/// only stores the type under PREF_TIME_TENSION and passes it to modes.SetupTension; a
	/// ModeTension handler then loads the game.
	/// </summary>
	public void Mode1 () {
		currentType = 0;
		if (currentMode != GlobalVar.TENSION_MODE) {
			LoadGame();
		} else {
			PlayerPrefs.SetInt(GlobalVar.PREF_TIME_TENSION, currentType);
			PlayerPrefs.Save();
			modes.SetupTension(currentType, currentMode);
		}
	}

	/// <summary>
	/// Loads the game with type 0 without checking the mode.
	/// </summary>
	public void Mode1Tension () {
		currentType = 0;
		LoadGame();
	}

	/// <summary>
	/// Same as Mode1 with type 1.
	/// </summary>
	public void Mode2 () {
		currentType = 1;
		if (currentMode != GlobalVar.TENSION_MODE) {
			LoadGame();
		} else {
			PlayerPrefs.SetInt(GlobalVar.PREF_TIME_TENSION, currentType);
			PlayerPrefs.Save();
			modes.SetupTension(currentType, currentMode);
		}
	}

	/// <summary>
	/// Loads the game with type 1 without checking the mode.
	/// </summary>
	public void Mode2Tension () {
		currentType = 1;
		LoadGame();
	}

	/// <summary>
	/// Same as Mode1 with type 2.
	/// </summary>
	public void Mode3 () {
		currentType = 2;
		if (currentMode != GlobalVar.TENSION_MODE) {
			LoadGame();
		} else {
			PlayerPrefs.SetInt(GlobalVar.PREF_TIME_TENSION, currentType);
			PlayerPrefs.Save();
			modes.SetupTension(currentType, currentMode);
		}
	}

	/// <summary>
	/// Loads the game with type 2 without checking the mode.
	/// </summary>
	public void Mode3Tension () {
		currentType = 2;
		LoadGame();
	}

	/// <summary>
	/// Same as Mode1 with type 3.
	/// </summary>
	public void Mode4 () {
		currentType = 3;
		if (currentMode != GlobalVar.TENSION_MODE) {
			LoadGame();
		} else {
			PlayerPrefs.SetInt(GlobalVar.PREF_TIME_TENSION, currentType);
			PlayerPrefs.Save();
			modes.SetupTension(currentType, currentMode);
		}
	}

	/// <summary>
	/// Loads the game with type 3 without checking the mode.
	/// </summary>
	public void Mode4Tenstion () {
		currentType = 3;
		LoadGame();
	}

	/// <summary>
	/// Exit transition before the scene change. After 0.1 s, the panel slides back, and its
	/// completion calls LoadGameScene. Meanwhile the visible tiles fly outward by multiplying one
	/// coordinate by 2, 4 or 8, so a tile at x = 485 heads to 1940. Each case skips the tile the
	/// current mode hid. With currentMode -1, only the panel moves.
	/// </summary>
	private void LoadGame () {
		iTween.MoveTo(modes.gameObject, iTween.Hash("position", new Vector3(modes.getOrigX(), modes.getOrigY(), 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "LoadGameScene", "oncompletetarget", gameObject, "delay", 0.1f));
		switch (currentMode) {
		case GlobalVar.CLASSIC_MODE:
			iTween.MoveTo(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[1], iTween.Hash("y", boxes[1].transform.localPosition.y*8, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y*2, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		case GlobalVar.MEGAMIND_MODE:
			iTween.MoveTo(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y*8, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[0], iTween.Hash("y", boxes[0].transform.localPosition.y*2, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		case GlobalVar.TENSION_MODE:
			iTween.MoveTo(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[3], iTween.Hash("x", boxes[3].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		case GlobalVar.ARCADE_MODE:
			iTween.MoveTo(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[2], iTween.Hash("x", boxes[2].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		case GlobalVar.MEGAARCADE_MODE:
			iTween.MoveTo(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y*8, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		case GlobalVar.CLASSIC_MIX_MODE:
			iTween.MoveTo(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y*8, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0f));
			iTween.MoveTo(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x*4, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x*4, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			iTween.MoveTo(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.2f));
			iTween.MoveTo(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x*4, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInQuad, "delay", 0.1f));
			break;
		}
	}

	/// <summary>
	/// Saves the mode and type for the game scene before the asynchronous load starts.
	/// </summary>
	public void LoadGameScene () {
		PlayerPrefs.SetInt(GlobalVar.PREF_MODE, currentMode);
		PlayerPrefs.SetInt(GlobalVar.PREF_TYPE, currentType);
		PlayerPrefs.Save();
		Application.LoadLevelAsync(GlobalVar.SCENE_GAME);
	}

	private void empty() {}

	/// <summary>
	/// Retry entry for MoreOpen after a mode's Back animation.
	/// </summary>
	public void preMoreOpen () {
		animating = false;
		MoreOpen();
	}

	/// <summary>
	/// Drops the more menu, first closing any open mode through ResetCurrentMode. currentMode is
	/// set to -1 and moreContainer is activated. MoreOpenFinished releases the lock when the drop
	/// ends.
	/// </summary>
	public void MoreOpen () {
		if (animating) {
			return;
		}
		if (ResetCurrentMode("preMoreOpen")) {
			return;
		}
		animating = true;
		GoogleAnalytics.LogScreen("More menu screen");
		currentMode = -1;
		needDis = true;
		moreContainer.SetActive(true);
		moreMenu.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		moreMenu.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		animateTopDown(moreMenu, false);
	}

	/// <summary>
	/// Completion callback named by animateTopDown and HowStateNext. When two slides run together,
	/// the first to finish clears the lock.
	/// </summary>
	public void MoreOpenFinished () {
		animating = false;
	}

	/// <summary>
	/// Raises the more menu; its container is deactivated at once, not after the slide.
	/// </summary>
	public void MoreClose () {
		if (animating) {
			return;
		}
		animating = true;
		needDis = false;
		moreContainer.SetActive(false);
		animateTopDown(moreMenu, true);
	}

	/// <summary>
	/// Opens the Android share chooser through JNI with a plain-text intent. The subject is the app
	/// name and the text is localized. When signed in, it first reports full progress on a
	/// GlobalVar achievement. It checks the lock but does not take it.
	/// </summary>
	public void Share () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogEvent("Menu", "Main", "Share");
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
			GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementSpeedUpTheirBrain, 100, (bool success) => {});
		}
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent")) {
				// Builds an ACTION_SEND intent; its type and extras are set through Java calls.
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_SUBJECT"), GlobalVar.APP_NAME);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT"), Localization.Get("ShareMenuButton"));
				AndroidJavaObject jChooser = new AndroidJavaObject("android.content.Intent");
				// The chooser wraps the send intent under a fixed title.
				jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Select service:");
				// The chooser is started from the current Unity activity.
				using (AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("startActivity", jChooser);
				}
			}
		}
	}

	/// <summary>
	/// Shows the leaderboards, signing in first if needed. Opting in here lets AnimateBoxes try
	/// sign-in on later menu entries. The UI opens only when sign-in succeeds.
	/// </summary>
	public void LeaderBoards () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogEvent("Menu", "Main", "LeaderBoards");
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
			GlobalVar.setUseGameService(true);
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
			{
				if (success) {
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
				}
			});
		} else {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
	}

	/// <summary>
	/// Same flow as LeaderBoards, for the achievements screen.
	/// </summary>
	public void Achivements () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogEvent("Menu", "Main", "Achivements");
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
			GlobalVar.setUseGameService(true);
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{
					if (success) {
						GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
				}
			});
		} else {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Opens the GlobalVar rating link. The lock is checked, which matters when RateFromDialog
	/// calls it.
	/// </summary>
	public void RateGame () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogEvent("Menu", "Main", "Rate Game");
		Application.OpenURL(GlobalVar.RATE_LINK);
	}

	/// <summary>
	/// Toggles the quit dialog. When it is down, quitBlock hides and the dialog rises. Otherwise
	/// quitBlock shows and the dialog drops. MoreOpenFinished releases the lock.
	/// </summary>
	public void QuitGame () {
		if (animating) {
			return;
		}
		animating = true;
		if (quit) {
			quitBlock.SetActive(false);
			animateTopDown(quitMenu, true);
		} else {
			quitBlock.SetActive(true);
			animateTopDown(quitMenu, false);
		}
		quit = !quit;
	}
	
	/// <summary>
	/// Confirms quitting. GlobalVar.setRateUp is called before the application exits.
	/// </summary>
	public void QuitBtn () {
		GlobalVar.setRateUp();
		Application.Quit();
	}

	/// <summary>
	/// Declines quitting by toggling the dialog back up.
	/// </summary>
	public void QuitNo () {
		if (animating) {
			return;
		}
		QuitGame();
	}

	/// <summary>
	/// Closes the open mode and is its own completion callback. The first call starts the Back
	/// animation and returns. When that ends, iTween calls ClearStack again; currentMode is now -1,
	/// so it falls through and releases the lock. It starts without checking the lock.
	/// </summary>
	public void ClearStack () {
		if (ResetCurrentMode("ClearStack")) {
			return;
		}
		currentMode = -1;
		animating = false;
	}

	/// <summary>
	/// Raises the more menu and drops the language menu in one step. Both slides end in
	/// MoreOpenFinished.
	/// </summary>
	public void Languages () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogScreen("Languages menu screen");
		animating = true;
		languages = true;
		langMenu.GetComponent<Sorter>().Recount();
		animateTopDown(moreMenu, true);
		animateTopDown(langMenu, false);
	}

	/// <summary>
	/// Sends the language menu up and brings the more menu back down.
	/// </summary>
	public void LanguagesClose () {
		if (animating) {
			return;
		}
		animating = true;
		languages = false;
		animateTopDown(langMenu, true);
		animateTopDown(moreMenu, false);
	}

	/// <summary>
	/// Sizes the about menu like the other pop-ups, then swaps it in for the more menu.
	/// </summary>
	public void About () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogScreen("About menu screen");
		animating = true;
		about = true;
		aboutMenu.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		aboutMenu.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		animateTopDown(moreMenu, true);
		animateTopDown(aboutMenu, false);
	}
	
	/// <summary>
	/// Sends the about menu up and brings the more menu back down.
	/// </summary>
	public void AboutClose () {
		if (animating) {
			return;
		}
		animating = true;
		about = false;
		animateTopDown(aboutMenu, true);
		animateTopDown(moreMenu, false);
	}

	/// <summary>
	/// Opens the three-page how-to-play screen on page 0. All pages get the pop-up size. The first
	/// page is placed at y = 850, the raised position animateTopDown uses, so it drops in. The fake
	/// blocks start animating.
	/// </summary>
	public void HowToPlay () {
		if (animating) {
			return;
		}
		GoogleAnalytics.LogScreen("HowToPlay menu screen");
		animating = true;
		howtoplay = true;
		howtoplayMenu.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		howtoplayMenu.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		howtoplayMenu2.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		howtoplayMenu2.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		howtoplayMenu2.GetComponent<Sorter>().Recount();
		howtoplayMenu3.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		howtoplayMenu3.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		howtoplayMenu3.GetComponent<Sorter>().Recount();
		howtoplayMenu.transform.localPosition = new Vector3(0, 850, 0);
		animateTopDown(moreMenu, true);
		animateTopDown(howtoplayMenu, false);
		StartHowToPlayAnimations(true);
	}
	
	/// <summary>
	/// Stops the fake blocks and raises whichever page howtoPlayState points to. It then resets to
	/// page 0 and drops the more menu back in.
	/// </summary>
	public void HowToPlayClose () {
		if (animating) {
			return;
		}
		StartHowToPlayAnimations(false);
		animating = true;
		howtoplay = false;
		switch (howtoPlayState) {
		case 0:
			animateTopDown(howtoplayMenu, true);
			break;
		case 1:
			animateTopDown(howtoplayMenu2, true);
			break;
		case 2:
			animateTopDown(howtoplayMenu3, true);
			break;
		}
		howtoPlayState = 0;
		animateTopDown(moreMenu, false);
	}

	/// <summary>
	/// Sets language and font from the system language when forced or when GlobalVar reports
	/// first-time setup; otherwise Localization is left unchanged. An unlisted system language
	/// falls back to English with fonts[0].
	/// </summary>
	public void CheckLang (bool update) {
		if (GlobalVar.isFirstTimeLang() || update) {
			if (Application.systemLanguage.Equals(SystemLanguage.Russian)) {
				dinFont.dynamicFont = fonts[0];
				Localization.language = "Русский";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Spanish)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Espanol";
			} else if (Application.systemLanguage.Equals(SystemLanguage.German)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Deutsch";
			} else if (Application.systemLanguage.Equals(SystemLanguage.French)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Français";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Portuguese)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Português";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Polish)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Polskie";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Korean)) {
				dinFont.dynamicFont = fonts[2];
				Localization.language = "한국어";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Japanese)) {
				dinFont.dynamicFont = fonts[3];
				Localization.language = "日本語";
			} else if (Application.systemLanguage.Equals(SystemLanguage.Lithuanian)) {
				dinFont.dynamicFont = fonts[1];
				Localization.language = "Lietuvių";
			} else {
				dinFont.dynamicFont = fonts[0];
				Localization.language = "English";
			}
		}
	}

	/// <summary>
	/// Switches to automatic language. It stores the auto setting, applies the system language now,
	/// shows the loading sign and reloads this scene.
	/// </summary>
	public void LangAuto () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(true);
		CheckLang(true);
		GoogleAnalytics.LogEvent("Menu", "Language", "Auto");
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Fixed-language pattern shared by the Lang methods below. Each clears the auto setting, sets
	/// the font and Localization.language, logs the choice and reloads the scene. After the reload,
	/// Awake's CheckLang(false) overrides the choice only when GlobalVar reports first-time setup.
	/// </summary>
	public void LangEnglish () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[0];
		Localization.language = "English";
		GoogleAnalytics.LogEvent("Menu", "Language", "English");
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Same pattern with fonts[1].
	/// </summary>
	public void LangGerman () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Deutsch";
		GoogleAnalytics.LogEvent("Menu", "Language", "Deutsch");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangFrance () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Français";
		GoogleAnalytics.LogEvent("Menu", "Language", "Français");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangSpain () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Espanol";
		GoogleAnalytics.LogEvent("Menu", "Language", "Espanol");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangPortuges () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Português";
		GoogleAnalytics.LogEvent("Menu", "Language", "Português");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangRussian () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[0];
		Localization.language = "Русский";
		GoogleAnalytics.LogEvent("Menu", "Language", "Русский");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangPoland () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Polskie";
		GoogleAnalytics.LogEvent("Menu", "Language", "Polskie");
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Same pattern with fonts[2], the Korean font.
	/// </summary>
	public void LangKorean () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[2];
		Localization.language = "한국어";
		GoogleAnalytics.LogEvent("Menu", "Language", "한국어");
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Same pattern with fonts[3], the Japanese font.
	/// </summary>
	public void LangJapanese () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[3];
		Localization.language = "日本語";
		GoogleAnalytics.LogEvent("Menu", "Language", "日本語");
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LangLithuania () {
		loadingSign.SetActive(true);
		GlobalVar.setLang(false);
		dinFont.dynamicFont = fonts[1];
		Localization.language = "Lietuvių";
		GoogleAnalytics.LogEvent("Menu", "Language", "Lietuvių");
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Opens a mail draft to the GlobalVar support address, with subject and body given as
	/// URL-encoded query parameters.
	/// </summary>
	public void SupportMail () {
		GoogleAnalytics.LogEvent("Menu", "About", "Email");
		Application.OpenURL("mailto:" + GlobalVar.SUPPORT_EMAIL + "?subject=Smarty%20Tiles&body=Message");
	}

	/// <summary>
	/// This method and the three after it log the click, then open a page address stored in
	/// GlobalVar.
	/// </summary>
	public void Facebook () {
		GoogleAnalytics.LogEvent("Menu", "About", "Facebook");
		Application.OpenURL(GlobalVar.FACEBOOK_PAGE);
	}

	public void Gplus () {
		GoogleAnalytics.LogEvent("Menu", "About", "Google plus");
		Application.OpenURL(GlobalVar.GPLUS_PAGE);
	}

	public void Twitter () {
		GoogleAnalytics.LogEvent("Menu", "About", "Twitter");
		Application.OpenURL(GlobalVar.TWITTER_PAGE);
	}

	public void Webpage () {
		GoogleAnalytics.LogEvent("Menu", "About", "Web");
		Application.OpenURL(GlobalVar.WEB_PAGE);
	}

	/// <summary>
	/// Advances the pages in a cycle, 0 to 1 to 2 and back to 0. The incoming page is placed at x =
	/// 2000 and slides to 0 while the current one slides to -2000, both over 0.6 s. howtoplay is
	/// set again so the back key keeps closing this screen.
	/// </summary>
	public void HowStateNext () {
		if (animating) {
			return;
		}
		animating = true;
		howtoplay = true;
		switch (howtoPlayState) {
		case 0:
			howtoPlayState = 1;
			GoogleAnalytics.LogScreen("HowToPlay palette screen");
			howtoplayMenu2.GetComponent<Sorter>().Recount();
			howtoplayMenu2.transform.localPosition = new Vector3(2000, 0, 0);
			iTween.MoveTo(howtoplayMenu, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			// Only the incoming page's tween calls MoreOpenFinished, so the lock clears once.
			iTween.MoveTo(howtoplayMenu2, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			break;
		case 1:
			howtoPlayState = 2;
			GoogleAnalytics.LogScreen("HowToPlay figures screen");
			howtoplayMenu3.GetComponent<Sorter>().Recount();
			howtoplayMenu3.transform.localPosition = new Vector3(2000, 0, 0);
			iTween.MoveTo(howtoplayMenu2, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveTo(howtoplayMenu3, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			break;
		case 2:
			howtoPlayState = 0;
			// Page 0 re-enters from the right like the others.
			howtoplayMenu.transform.localPosition = new Vector3(2000, 0, 0);
			iTween.MoveTo(howtoplayMenu3, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveTo(howtoplayMenu, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			break;
		}
	}

	/// <summary>
	/// Starts or stops both fake blocks together.
	/// </summary>
	private void StartHowToPlayAnimations (bool show) {
		if (show) {
			leftFakeBlock.StartAnimate();
		rightFakeBlock.StartAnimate();
		} else {
			leftFakeBlock.StopAnimate();
			rightFakeBlock.StopAnimate();
		}
	}

	/// <summary>
	/// Slides a pop-up vertically over 0.3 s: true raises it to y = 850, false drops it to y = 0.
	/// Every call ends in MoreOpenFinished, which releases the lock after most menu transitions.
	/// </summary>
	private void animateTopDown (GameObject go, bool top) {
		if (top) {
			iTween.MoveTo(go, iTween.Hash("y", 850f, "islocal", true, "time", 0.3f, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
		} else {
			iTween.MoveTo(go, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
		}
	}

	/// <summary>
	/// Shows the rating dialog at menu start when GlobalVar's stored rating value equals WHEN_RATE.
	/// quitBlock shows behind it, and the lock holds until the drop ends.
	/// </summary>
	private void CheckRate () {
		if (GlobalVar.getRate() == GlobalVar.WHEN_RATE) {
			animating = true;
			quitBlock.SetActive(true);
			animateTopDown(rateMenu, false);
			rate = true;
		}
	}

	/// <summary>
	/// Closes the dialog and opens the rating link. It does not take the lock, so RateGame finds it
	/// clear and proceeds.
	/// </summary>
	public void RateFromDialog () {
		if (animating) {
			return;
		}
		rate = false;
		quitBlock.SetActive(false);
		animateTopDown(rateMenu, true);
		RateGame();
	}

	/// <summary>
	/// Closes the dialog and records a postponement through GlobalVar. The back key takes this
	/// path.
	/// </summary>
	public void RateLater () {
		if (animating) {
			return;
		}
		rate = false;
		quitBlock.SetActive(false);
		animateTopDown(rateMenu, true);
		GlobalVar.setRateLater();
	}

	/// <summary>
	/// Closes the dialog and records nothing through GlobalVar. Unlike RateLater, it holds the lock
	/// until the slide ends.
	/// </summary>
	public void NoRate () {
		if (animating) {
			return;
		}
		animating = true;
		rate = false;
		quitBlock.SetActive(false);
		animateTopDown(rateMenu, true);
	}
}
