/*
 * Runs one session of a timed matching game on a grid of GameBlock tiles, in one of six modes read
 * from PlayerPrefs. Awake fixes the grid size and starting time limit, and Start lays out the grid
 * and waits for a first Yes or No press; after that, each right answer calls the mode's Fill
 * method to light a new tile, while Update advances each tile's timer and ends the game when time
 * runs out. Yes and No, or the YesMega and NoMega notification handlers for the multi-tile modes,
 * compare the answer with the shouldMatch flags that the Fill methods set, and they share score,
 * responcesTime and the currentBlock indices. The game-over coroutines show and save results and
 * report them to Google Play Games; other methods handle ads, pausing, the how-to-play pages,
 * screenshot sharing and muting.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Read from PlayerPrefs in Awake, so it is -1 only before Awake runs. It is compared with the
	/// GlobalVar mode constants throughout and indexes GlobalVar.modeColors at game over.
	/// </summary>
	private int currentMode = -1;
	/// <summary>
	/// Grid type chosen in Awake. CheckSize maps types 0 to 3 to a grid, and type 1 also decides
	/// whether a banner is shown during play in the classic, tension and classic-mix modes.
	/// </summary>
	private int currentType = -1;
	
	/// <summary>
	/// The inspector values are only defaults, because CheckSize overwrites all three for types 0
	/// to 3. blocksAmount must equal horizontalSize times verticalSize and must not exceed
	/// blocks.Length, since SetupField and the Fill methods index blocks[0] to blocks[blocksAmount
	/// - 1].
	/// </summary>
	public int horizontalSize = 2;
	public int verticalSize = 2;
	public int blocksAmount = 4;
	
	/// <summary>
	/// Grid tiles. The Fill methods pick indices from 0 to blocksAmount - 1, and the answer
	/// handlers reach the tiles through currentBlock, currentBlock2 and currentBlock3.
	/// </summary>
	public GameBlock[] blocks;
	/// <summary>
	/// showYesNo places entry 0 on the right side of the screen and entry 1 on the left.
	/// </summary>
	public GameObject[] yesNoBtns;
	public GameObject startLabel;
	/// <summary>
	/// Game-over panels: entry 0 is shown after every game, entry 1 for an ordinary result and
	/// entry 2 for a new high score.
	/// </summary>
	public GameObject[] overObject;
	
	public UILabel overTitleLabel;
	public UILabel[] regularOverLabels;
	public UILabel[] highOverLabels;
	public UILabel[] regularOverLabelsTension;
	public UILabel[] highOverLabelsTension;
	
	public UISprite gameoverBg;
	public UILabel scoreLabel;
	public UILabel timeLabel;
	public UILabel tensionTimeOverLabel;
	
	public GameObject pauseBtn;
	public UISprite soundBtn;
	public GameObject pausePanel;
	public GameObject shareBtn;
	
	/// <summary>
	/// Index of the tile holding the current question, or the first slot's question in the megamind
	/// modes. It stays -1 until the first fill, and Yes and No read -1 as "not started yet", so
	/// they call StartClicked instead of judging an answer.
	/// </summary>
	private int currentBlock = -1;
	
	public bool TapPlay = false;
	
	/// <summary>
	/// True while the timers run. Fill methods set it, and Pause and the game-over coroutines clear
	/// it. Update advances timers only while it is true, and every answer handler ignores input
	/// while it is false.
	/// </summary>
	private bool playing = false;
	/// <summary>
	/// Expected answer for the tile at currentBlock: true means Yes is right and false means No is
	/// right.
	/// </summary>
	private bool shouldMatch = false;
	/// <summary>
	/// Seconds since the tile at currentBlock was filled. Update counts it up and each fill resets
	/// it to 0; the tile's time bar receives startTime / timeOut.
	/// </summary>
	private float startTime = 0f;
	/// <summary>
	/// Tension mode decrements it on wrong answers, so it can go below zero there.
	/// </summary>
	public int score;
	/// <summary>
	/// Count of tension-mode answers, right or wrong. It is the divisor for the average reaction
	/// time in that mode, because score alone no longer counts the answers.
	/// </summary>
	private int tensiontotal;
	
	/// <summary>
	/// Time limit per question, in seconds. CheckSize sets it from the mode's constant, and
	/// FillClassic and FillArcade shorten it each round.
	/// </summary>
	public float timeOut = 5f;
	
	public AudioClip plusSound;
	public AudioClip minusSound;
	public AudioClip itsnotSound;
	public AudioClip dontStopSound;
	public AudioClip dontStopFinishSound;
	public AudioClip newRecordSound;
	
	public GameObject fakeMenu;
	public GameObject[] boxes;
	/// <summary>
	/// Vertical offset for the answer buttons. SetupField sets it per grid size, so SetupField must
	/// run before showYesNo.
	/// </summary>
	private float verticalBtnPos;
	/// <summary>
	/// Sum of the elapsed time at each answer. It is divided by score, or by tensiontotal in
	/// tension mode, to give the average reaction time that is shown, saved, shared and reported.
	/// </summary>
	private float responcesTime = 0;
	private bool paused = false;
	/// <summary>
	/// Set by the first game-over coroutine to run. It stops a second run, blocks all answer
	/// handlers, and makes Escape quit to the menu instead of pausing.
	/// </summary>
	private bool gameover = false;
	
	//mega
	private int currentBlock2 = -1;
	/// <summary>
	/// Tile indices of the second and third slots in the megamind modes. They stay -1 while unused,
	/// and the game-over code checks for that before resetting tiles.
	/// </summary>
	private int currentBlock3 = -1;
	
	/// <summary>
	/// Expected answers for the second and third slots, with the same meaning as shouldMatch.
	/// </summary>
	private bool shouldMatch2 = false;
	private bool shouldMatch3 = false;
	
	/// <summary>
	/// Elapsed-time counters for the second and third slots. Update advances them only while the
	/// slot's enabled flag is set.
	/// </summary>
	private float startTime2 = 0f;
	private float startTime3 = 0f;
	
	/// <summary>
	/// Whether each slot currently holds an unanswered question. Answering a slot clears its flag
	/// so a later Fill call can reuse it.
	/// </summary>
	private bool firstEnabled = false, secondEnabled = false, thirdEnabled = false;
	/// <summary>
	/// Number of occupied slots. Each fill adds one and each answer removes one, and YesMega and
	/// NoMega request a new question only when it falls to 0.
	/// </summary>
	private int filled = 0;
	
	//tension
	private int tensionTimeOutCounts = 0;
	/// <summary>
	/// Remaining tension play time, counted down every frame in Update. The tension game-over
	/// starts when it reaches 0.
	/// </summary>
	private float playTimeSeconds;
	/// <summary>
	/// When set, a single question timeout ends a tension game instead of moving on to a new
	/// question.
	/// </summary>
	private bool tensionMadness;
	
	//arcade
	private int arcadeNextFigure = -1;
	
	public FakeBlock leftFakeBlock;
	public FakeBlock rightFakeBlock;
	
	public GameObject howtoplayMenu, howtoplayMenu2, howtoplayMenu3;
	public GameObject darkBg;
	/// <summary>
	/// True while the how-to-play pages are open. Pause, Restart and QuitToMenu refuse to act while
	/// it is set, and Escape closes the pages instead.
	/// </summary>
	private bool howtoplay;
	/// <summary>
	/// Which how-to-play page is showing: 0, 1 or 2.
	/// </summary>
	private int howtoPlayState = 0;
	
	/// <summary>
	/// Set while a menu tween runs and cleared by MoreOpenFinished or QuitTrigger. HowToPlay,
	/// HowToPlayClose and HowStateNext return early while it is set, so page tweens never overlap.
	/// </summary>
	private bool animating = false;
	
	/// <summary>
	/// Set at game over when the score beat the stored best; Share increments its achievement only
	/// after such a game.
	/// </summary>
	private bool highScore = false;

	private bool soundEnabled = true;

	/// <summary>
	/// Mirrors whether a banner has been created, so showAds(true) never creates a second one.
	/// </summary>
	private bool adsVisible;

	/// <summary>
	/// True for as long as the ShareScreenshot coroutine runs.
	/// </summary>
	private bool isProcessing = false;

	/// <summary>
	/// Awake runs before Start, so mode, type, grid size and timeOut are all fixed before Start
	/// calls SetupField. When no preferences are stored, mode 0 and type 0 are used.
	/// </summary>
	void Awake()
	{
		currentMode = PlayerPrefs.GetInt(GlobalVar.PREF_MODE, 0);
		currentType = PlayerPrefs.GetInt(GlobalVar.PREF_TYPE, 0);

		CheckSize();
	}

	/// <summary>
	/// Lays out the grid, shows the start label and answer controls, and then waits: no question is
	/// filled until the first Yes or No press reaches StartClicked.
	/// </summary>
	void Start()
	{
		checkSound();
		// Logs the screen and the chosen mode and type names to Google Analytics.
		GoogleAnalytics.LogScreen("Game screen");
		GoogleAnalytics.LogEvent("Game", "Mode", GlobalVar.getModeName(currentMode));
		GoogleAnalytics.LogEvent("Game", "Type", GlobalVar.getTypeName(currentType, currentMode));
		SetupField();

		startLabel.SetActive(true);
		// ScaleFrom grows the label from zero to its current scale over 0.4 s.
		iTween.ScaleFrom(startLabel.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.4f));

		showYesNo(true);
		
		pauseBtn.SetActive(true);
		soundBtn.gameObject.SetActive(true);

		// Opens the how-to-play pages when GlobalVar.isFirstGameLaunch reports a first launch.
		CheckFirst();

		// A banner is shown during play only in these three modes and only for grid types other
		// than 1. Pause and OnApplicationPause follow the same split when they restore the banner.
		if (currentMode == GlobalVar.CLASSIC_MODE || currentMode == GlobalVar.TENSION_MODE || currentMode == GlobalVar.CLASSIC_MIX_MODE) {
			if (currentType != 1) {
				showAds(true);
			}
		}
	}

	/// <summary>
	/// Maps currentType to grid dimensions and currentMode to the starting time limit; for example,
	/// type 2 gives a 3 by 3 grid of 9 blocks. A type outside 0 to 3 leaves the inspector sizes
	/// unchanged. The two megamind modes also register for notifications, because their answers
	/// come from individual tiles rather than from the shared buttons.
	/// </summary>
	private void CheckSize()
	{
		switch (currentType)
		{
			case 0:
				horizontalSize = 2;
				verticalSize = 2;
				blocksAmount = 4;
				break;
			case 1:
				horizontalSize = 3;
				verticalSize = 2;
				blocksAmount = 6;
				break;
			case 2:
				horizontalSize = 3;
				verticalSize = 3;
				blocksAmount = 9;
				break;
			case 3:
				horizontalSize = 4;
				verticalSize = 3;
				blocksAmount = 12;
				break;
		}
		switch (currentMode) {
			case GlobalVar.CLASSIC_MODE:
				timeOut = GlobalVar.CLASSIC_TIMEOUT;
			break;
			case GlobalVar.MEGAMIND_MODE:
				timeOut = GlobalVar.MEGAMIND_TIMEOUT;
				// NotificationCenter calls the method with this name on this object. The
				// notification's data must carry the tile index under "id", which is why the Fill
				// methods pass the index to SetColorMega and SetFigureMegaArcade.
				NotificationCenter.DefaultCenter.AddObserver(this, "YesMega");
				NotificationCenter.DefaultCenter.AddObserver(this, "NoMega");
				break;
			case GlobalVar.TENSION_MODE:
				timeOut = GlobalVar.TENSION_TIMEOUT;
				// Tension mode reads its total play time and the madness flag from GlobalVar once,
				// at load time.
				playTimeSeconds = GlobalVar.getTensionTimeSec();
				tensionMadness = GlobalVar.isMadness();
				break;
			case GlobalVar.ARCADE_MODE:
				timeOut = GlobalVar.ARCADE_TIMEOUT;

				break;
			case GlobalVar.MEGAARCADE_MODE:
				timeOut = GlobalVar.MEGAARCADE_TIMEOUT;
				NotificationCenter.DefaultCenter.AddObserver(this, "YesMega");
				NotificationCenter.DefaultCenter.AddObserver(this, "NoMega");
				break;
			case GlobalVar.CLASSIC_MIX_MODE:
				timeOut = GlobalVar.CLASSICMIX_TIMEOUT;
				
				break;
		}
	}

	/// <summary>
	/// Sizes and places the active tiles as a grid centered on the origin of a virtual space that
	/// is GlobalVar.FIXED_HEIGHT units high and as wide as the screen's aspect ratio allows. It
	/// also sets verticalBtnPos for showYesNo. Tiles past blocksAmount keep whatever state they
	/// have in the scene.
	/// </summary>
	private void SetupField()
	{
		// Despite the names, verticalSpace is the spacing between columns along x and
		// horizontalSpace the spacing between rows along y. The multiplication comes first because
		// this is integer math: on a 480 by 800 screen with FIXED_HEIGHT at 800 and two columns,
		// 480 * 800 / 800 / 2 gives 240, while dividing the width by the height first would give
		// 0.
		int verticalSpace = Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / horizontalSize;
		// Row spacing less one gap. With FIXED_HEIGHT at 800, two rows and FIXED_SPACE at 20, this
		// is 800 / 2 - 20 = 380, and the sprites below are then 380 - 20 = 360 units high.
		int horizontalSpace = GlobalVar.FIXED_HEIGHT / verticalSize - GlobalVar.FIXED_SPACE;
	
		switch (blocksAmount)
		{
			case 4:
				// For the 2 by 2 grid the answer buttons sit a quarter of the virtual height below
				// the center.
				verticalBtnPos = GlobalVar.FIXED_HEIGHT / 4f;
				blocks[0].gameObject.SetActive(true);
				blocks[1].gameObject.SetActive(true);
				blocks[2].gameObject.SetActive(true);
				blocks[3].gameObject.SetActive(true);
				// The 2 by 2 order is not row by row: 0 is top-left, 1 bottom-right, 2 top-right
				// and 3 bottom-left. Half-spacing offsets center the grid on the origin.
				blocks[0].transform.localPosition = new Vector3(-verticalSpace / 2, horizontalSpace / 2, 0);
				blocks[1].transform.localPosition = new Vector3(verticalSpace / 2, -(horizontalSpace / 2), 0);
				blocks[2].transform.localPosition = new Vector3(verticalSpace / 2, horizontalSpace / 2, 0);
				blocks[3].transform.localPosition = new Vector3(-verticalSpace / 2, -(horizontalSpace / 2), 0);
				
				// Each tile is the spacing minus FIXED_SPACE in both directions, which leaves a
				// gap between neighbouring sprites.
				blocks[0].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[0].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				break;
			case 6:
				verticalBtnPos = GlobalVar.FIXED_HEIGHT / 2f - 10f;
				blocks[0].gameObject.SetActive(true);
				blocks[1].gameObject.SetActive(true);
				blocks[2].gameObject.SetActive(true);
				blocks[3].gameObject.SetActive(true);
				blocks[4].gameObject.SetActive(true);
				blocks[5].gameObject.SetActive(true);
				// The 3 by 2 grid is filled row by row: indices 0 to 2 form the top row at x =
				// -spacing, 0 and +spacing, and 3 to 5 the bottom row.
				blocks[0].transform.localPosition = new Vector3(-verticalSpace, horizontalSpace / 2, 0);
				blocks[1].transform.localPosition = new Vector3(0, horizontalSpace / 2, 0);
				blocks[2].transform.localPosition = new Vector3(verticalSpace, horizontalSpace / 2, 0);
				blocks[3].transform.localPosition = new Vector3(-verticalSpace, -(horizontalSpace / 2), 0);
				blocks[4].transform.localPosition = new Vector3(0, -(horizontalSpace / 2), 0);
				blocks[5].transform.localPosition = new Vector3(verticalSpace, -(horizontalSpace / 2), 0);
				
				blocks[0].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[0].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				break;
			case 9:
				verticalBtnPos = GlobalVar.FIXED_HEIGHT / 3f / 2f;
				blocks[0].gameObject.SetActive(true);
				blocks[1].gameObject.SetActive(true);
				blocks[2].gameObject.SetActive(true);
				blocks[3].gameObject.SetActive(true);
				blocks[4].gameObject.SetActive(true);
				blocks[5].gameObject.SetActive(true);
				blocks[6].gameObject.SetActive(true);
				blocks[7].gameObject.SetActive(true);
				blocks[8].gameObject.SetActive(true);
				// The 3 by 3 grid is filled row by row from the top-left, with index 4 in the
				// center.
				blocks[0].transform.localPosition = new Vector3(-verticalSpace, horizontalSpace, 0);
				blocks[1].transform.localPosition = new Vector3(0, horizontalSpace, 0);
				blocks[2].transform.localPosition = new Vector3(verticalSpace, horizontalSpace, 0);
				blocks[3].transform.localPosition = new Vector3(-verticalSpace, 0, 0);
				blocks[4].transform.localPosition = new Vector3(0, 0, 0);
				blocks[5].transform.localPosition = new Vector3(verticalSpace, 0, 0);
				blocks[6].transform.localPosition = new Vector3(-verticalSpace, -horizontalSpace, 0);
				blocks[7].transform.localPosition = new Vector3(0, -horizontalSpace, 0);
				blocks[8].transform.localPosition = new Vector3(verticalSpace, -horizontalSpace, 0);
				
				blocks[0].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[0].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[6].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[6].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[7].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[7].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[8].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[8].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				break;
			case 12:
				verticalBtnPos = GlobalVar.FIXED_HEIGHT / 3f / 2f;
				blocks[0].gameObject.SetActive(true);
				blocks[1].gameObject.SetActive(true);
				blocks[2].gameObject.SetActive(true);
				blocks[3].gameObject.SetActive(true);
				blocks[4].gameObject.SetActive(true);
				blocks[5].gameObject.SetActive(true);
				blocks[6].gameObject.SetActive(true);
				blocks[7].gameObject.SetActive(true);
				blocks[8].gameObject.SetActive(true);
				blocks[9].gameObject.SetActive(true);
				blocks[10].gameObject.SetActive(true);
				blocks[11].gameObject.SetActive(true);
				// The 4 by 3 grid has columns at -1.5, -0.5, +0.5 and +1.5 spacings and rows at
				// +spacing, 0 and -spacing, filled row by row from the top-left. Halving is
				// integer division, so an odd spacing loses one unit.
				blocks[0].transform.localPosition = new Vector3(-(verticalSpace + verticalSpace / 2), horizontalSpace, 0);
				blocks[1].transform.localPosition = new Vector3(-(verticalSpace / 2), horizontalSpace, 0);
				blocks[2].transform.localPosition = new Vector3(verticalSpace / 2, horizontalSpace, 0);
				blocks[3].transform.localPosition = new Vector3((verticalSpace + verticalSpace / 2), horizontalSpace, 0);
				blocks[4].transform.localPosition = new Vector3(-(verticalSpace + verticalSpace / 2), 0, 0);
				blocks[5].transform.localPosition = new Vector3(-(verticalSpace / 2), 0, 0);
				blocks[6].transform.localPosition = new Vector3(verticalSpace / 2, 0, 0);
				blocks[7].transform.localPosition = new Vector3((verticalSpace + verticalSpace / 2), 0, 0);
				blocks[8].transform.localPosition = new Vector3(-(verticalSpace + verticalSpace / 2), -horizontalSpace, 0);
				blocks[9].transform.localPosition = new Vector3(-(verticalSpace / 2), -horizontalSpace, 0);
				blocks[10].transform.localPosition = new Vector3(verticalSpace / 2, -horizontalSpace, 0);
				blocks[11].transform.localPosition = new Vector3((verticalSpace + verticalSpace / 2), -horizontalSpace, 0);
				
				blocks[0].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[0].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[1].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[2].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[3].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[4].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[5].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[6].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[6].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[7].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[7].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[8].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[8].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[9].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[9].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[10].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[10].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				blocks[11].GetComponent<UISprite>().width = (verticalSpace - GlobalVar.FIXED_SPACE);
				blocks[11].GetComponent<UISprite>().height = (horizontalSpace - GlobalVar.FIXED_SPACE);
				break;
		}
	}
	
	/// <summary>
	/// Called by the first Yes or No press. It hides the start label, shows the score (plus the
	/// timer label in tension mode) and fills the first question for the mode. After this
	/// currentBlock is no longer -1, so later presses are judged as answers.
	/// </summary>
	public void StartClicked()
	{
		startLabel.SetActive(false);
		if (currentMode != GlobalVar.TENSION_MODE) {
			scoreLabel.gameObject.SetActive(true);
			scoreLabel.text = "" + score;
		} else {
			scoreLabel.gameObject.SetActive(true);
			scoreLabel.text = "" + score;
			scoreLabel.color = Color.white;
			timeLabel.gameObject.SetActive(true);
		}
		
		switch (currentMode) {
			case GlobalVar.CLASSIC_MODE:
				FillClassic();
				break;
			case GlobalVar.MEGAMIND_MODE:
				FillMegamind();
				break;
			case GlobalVar.TENSION_MODE:
				FillTension();
				break;
			case GlobalVar.ARCADE_MODE:
				FillArcade();
				break;
			case GlobalVar.MEGAARCADE_MODE:
				FillMegamindArcade();
				break;
			case GlobalVar.CLASSIC_MIX_MODE:
				FillClassicMix();
				break;
		}
	}

	/// <summary>
	/// Lights a tile that differs from the previous one with a color and a label and records
	/// whether they match. Random.Range with int bounds excludes the upper bound, so matchColor is
	/// 0 or 1: half the time the label is forced to match, and otherwise it is drawn at random and
	/// can still match. With 4 blocks the chance of a match is 0.5 + 0.5 * 1/4 = 0.625.
	/// </summary>
	private void FillClassic()
    {
		int randBlock = UnityEngine.Random.Range(0, blocksAmount);
		// Re-rolls so the same tile never lights twice in a row. The loop relies on blocksAmount
		// being at least 2.
		while (randBlock == currentBlock) {
			randBlock = UnityEngine.Random.Range(0, blocksAmount);
		}
		currentBlock = randBlock;
		
		int randColor = UnityEngine.Random.Range(0, blocksAmount);
		int matchColor = UnityEngine.Random.Range(0, 2);
		
		int randRightColor = -1;
		if (matchColor == 0) {
			randRightColor = randColor;
		} else {
    		randRightColor = UnityEngine.Random.Range(0, blocksAmount);
		}
		
		// The color comes from the palette of the current type and the label from
		// getColorClassicName. shouldMatch is decided by comparing the two indices, not the
		// resulting strings.
		blocks[currentBlock].SetColor(GlobalVar.getColorClassic(currentType, randColor), GlobalVar.getColorClassicName(randRightColor));
		
		if (randColor == randRightColor) {
			shouldMatch = true;
		} else {
			shouldMatch = false;
		}
		
		// Resets the counter that Update reads. playing is set here as well because the game
		// starts with it false.
		startTime = 0;
		playing = true;
		
		// Each new question shortens the limit by one step while the limit is still above the
		// minimum. The test comes before the subtraction, so the final limit can end up to one
		// step below CLASSIC_MIN_TIME.
		if (timeOut > GlobalVar.CLASSIC_MIN_TIME) {
			timeOut -= GlobalVar.CLASSIC_TIMEOUT_STEP;
		}
    }
	
	/// <summary>
	/// Fills one free slot in the megamind mode, and the number of slots allowed grows with score:
	/// below 4 only the first slot is used, from 4 to 6 up to two slots, and from 7 up to three.
	/// Each call fills at most one slot, the first free one in order, and returns early when the
	/// allowed number of slots is already occupied. Colors are drawn from the 12-color set whatever
	/// the grid type.
	/// </summary>
	private void FillMegamind()
    {	
		if (score < 4) {
			// With a single slot, a new question is drawn only after the previous one was answered
			// and firstEnabled cleared.
			if (!firstEnabled) {
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				while (randBlock == currentBlock) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				// The tile index is passed along so the tile can send it back as the "id" in its
				// YesMega or NoMega notification.
				blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);
				
				if (randColor == randRightColor) {
					shouldMatch = true;
				} else {
					shouldMatch = false;
				}
				
				startTime = 0;
				
				firstEnabled = true;
				// YesMega and NoMega decrement this, and they fill a new question only once it is
				// back at 0.
				filled ++;
				playing = true;
			}
		}
		else if (score < 7)
		{
			if (!firstEnabled)
			{
				// With score from 4 to 6 two slots are allowed, so no fill happens once more than
				// one is occupied.
				if (filled > 1) {
					return;
				}
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				// The new tile must differ from both slot indices. An answered slot keeps its old
				// index, so the tile that was just answered is also avoided.
				while (randBlock == currentBlock || randBlock == currentBlock2) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);

				if (randColor == randRightColor) {
					shouldMatch = true;
				} else {
					shouldMatch = false;
				}
				
				startTime = 0;
				
				firstEnabled = true;
				filled ++;
				playing = true;
			} else if (!secondEnabled) {
				if (filled > 1) {
					return;
				}
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				while (randBlock == currentBlock || randBlock == currentBlock2) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock2 = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				blocks[currentBlock2].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock2);

				if (randColor == randRightColor) {
					shouldMatch2 = true;
				} else {
					shouldMatch2 = false;
				}
				
				startTime2 = 0;
				
				secondEnabled = true;
				filled ++;
				playing = true;
			}
		}
		else
		{
			if (!firstEnabled)
			{
				// From score 7 three slots are allowed. The re-roll excludes up to three indices,
				// which needs at least 4 tiles; the 2 by 2 grid has exactly 4.
				if (filled > 2) {
					return;
				}
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);

				if (randColor == randRightColor) {
					shouldMatch = true;
				} else {
					shouldMatch = false;
				}
				
				startTime = 0;
				
				firstEnabled = true;
				filled ++;
				playing = true;
			} else if (!secondEnabled)
			{
				if (filled > 2) {
					return;
				}
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock2 = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				blocks[currentBlock2].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock2);

				if (randColor == randRightColor) {
					shouldMatch2 = true;
				} else {
					shouldMatch2 = false;
				}
				
				startTime2 = 0;
				
				secondEnabled = true;
				filled ++;
				playing = true;
			} else if (!thirdEnabled)
			{
				if (filled > 2) {
					return;
				}
				int randBlock = UnityEngine.Random.Range(0, blocksAmount);
				while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
					randBlock = UnityEngine.Random.Range(0, blocksAmount);
				}
				currentBlock3 = randBlock;
				
				int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				int matchColor = UnityEngine.Random.Range(0, 2);
				
				int randRightColor = -1;
				if (matchColor == 0) {
					randRightColor = randColor;
				} else {
					randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
				}
				
				blocks[currentBlock3].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock3);

				if (randColor == randRightColor) {
					shouldMatch3 = true;
				} else {
					shouldMatch3 = false;
				}
				
				startTime3 = 0;
				
				thirdEnabled = true;
				filled ++;
				playing = true;
			}
		}
    }
	
	/// <summary>
	/// Works like FillClassic, but also picks a second color index that always differs from the
	/// displayed color and passes it to SetColorMix. The answer still depends only on the displayed
	/// color and the label, and the time limit never changes in this mode.
	/// </summary>
	private void FillTension()
	{
		int randBlock = UnityEngine.Random.Range(0, blocksAmount);
		while (randBlock == currentBlock) {
			randBlock = UnityEngine.Random.Range(0, blocksAmount);
		}
		currentBlock = randBlock;
		
		int randColor = UnityEngine.Random.Range(0, blocksAmount);
		int matchColor = UnityEngine.Random.Range(0, 2);
		
		int randRightColor = -1;
		if (matchColor == 0) {
			randRightColor = randColor;
		} else {
			randRightColor = UnityEngine.Random.Range(0, blocksAmount);
		}
		// This loop needs at least two indices in range; types 0 to 3 give blocksAmount of 4 or
		// more.
		int randMixedColor = UnityEngine.Random.Range (0, blocksAmount);
		while (randMixedColor == randColor) {
			randMixedColor = UnityEngine.Random.Range (0, blocksAmount);
		}
		
		blocks[currentBlock].SetColorMix(GlobalVar.getColorClassic(currentType, randColor), GlobalVar.getColorClassicName(randRightColor), GlobalVar.getColorClassic(currentType, randMixedColor));
		
		if (randColor == randRightColor) {
			shouldMatch = true;
		} else {
			shouldMatch = false;
		}
		
		startTime = 0;
		playing = true;
	}
	
	/// <summary>
	/// Arcade rounds are color questions like FillClassic, except that every few rounds a figure
	/// question replaces one. On the first call arcadeNextFigure is seeded from Random.Range(N - 1,
	/// N + 2), which gives N - 1 to N + 1, and every call then counts it down by one. If it is
	/// seeded to 5, calls 1 to 5 show colors and leave it at 4, 3, 2, 1 and 0; call 6 sees 0, shows
	/// a figure and reseeds.
	/// </summary>
	private void FillArcade()
	{
		if (arcadeNextFigure == 0)
		{
			arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
			
			int randBlock = UnityEngine.Random.Range(0, blocksAmount);
			while (randBlock == currentBlock) {
				randBlock = UnityEngine.Random.Range(0, blocksAmount);
			}
			currentBlock = randBlock;
			
			int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
			int matchFigure = UnityEngine.Random.Range(0, 2);
			
			int randRightFigure = -1;
			if (matchFigure == 0) {
				randRightFigure = randFigure;
			} else {
				randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
			}
			
			// The figure is drawn in a random palette color that does not affect the answer; only
			// the figure index and the named figure are compared.
			blocks[currentBlock].SetFigureArcade(GlobalVar.getColorClassic(currentType, UnityEngine.Random.Range(0, blocksAmount)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure));
			
			if (randFigure == randRightFigure) {
				shouldMatch = true;
			} else {
				shouldMatch = false;
			}
		} else {
			if (arcadeNextFigure == -1)
			{
				arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
			}

			int randBlock = UnityEngine.Random.Range(0, blocksAmount);
			while (randBlock == currentBlock) {
				randBlock = UnityEngine.Random.Range(0, blocksAmount);
			}
			currentBlock = randBlock;
			
			int randColor = UnityEngine.Random.Range(0, blocksAmount);
			int matchColor = UnityEngine.Random.Range(0, 2);
			
			int randRightColor = -1;
			if (matchColor == 0) {
				randRightColor = randColor;
			} else {
				randRightColor = UnityEngine.Random.Range(0, blocksAmount);
			}
			
			blocks[currentBlock].SetColor(GlobalVar.getColorClassic(currentType, randColor), GlobalVar.getColorClassicName(randRightColor));
			
			if (randColor == randRightColor) {
				shouldMatch = true;
			} else {
				shouldMatch = false;
			}
		}
		
		// The countdown runs for both kinds of question, so a freshly seeded value loses one step
		// in the same call.
		arcadeNextFigure --;

		startTime = 0;
		playing = true;

		// The limit shrinks as in classic mode, using the arcade minimum and step.
		if (timeOut > GlobalVar.ARCADE_MIN_TIME) {
			timeOut -= GlobalVar.ARCADE_TIMEOUT_STEP;
		}
	}
	
	/// <summary>
	/// Combines the slot scheme of FillMegamind with the figure countdown of FillArcade. Each call
	/// fills the first free slot that the score allows, and makes it a figure question when
	/// arcadeNextFigure is 0 on entry. The first seeding, from -1, draws around ARCADE_NEXT_FIGURE,
	/// while each reseeding after a figure draws around MEGAARCADE_NEXT_FIGURE. The time limit does
	/// not shrink in this mode.
	/// </summary>
	private void FillMegamindArcade()
	{	
		if (score < 4) {
			if (!firstEnabled) {
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					// The figure's color comes from the 12-color set and does not affect the
					// answer, and the tile index is passed so the tile's notification carries it
					// as the id.
					blocks[currentBlock].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock);
					
					if (randFigure == randRightFigure) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);
					
					if (randColor == randRightColor) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				}
				
				// The countdown is shared by all slots, so figure questions come after a number of
				// fills, whichever slots they went to.
				arcadeNextFigure --;
				
				startTime = 0;
				
				firstEnabled = true;
				filled ++;
				playing = true;
			}
		}
		else if (score < 7) {
			if (!firstEnabled) {
				if (filled > 1) {
					return;
				}
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					blocks[currentBlock].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock);
					
					if (randFigure == randRightFigure) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);
					
					if (randColor == randRightColor) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				}
				
				arcadeNextFigure --;
				
				startTime = 0;
				
				firstEnabled = true;
				filled ++;
				playing = true;
			} else if (!secondEnabled) {
				if (filled > 1) {
					return;
				}
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock2 = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					blocks[currentBlock2].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock2);
					
					if (randFigure == randRightFigure) {
						shouldMatch2 = true;
					} else {
						shouldMatch2 = false;
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock2 = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock2].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock2);
					
					if (randColor == randRightColor) {
						shouldMatch2 = true;
					} else {
						shouldMatch2 = false;
					}
				}
				
				arcadeNextFigure --;
				
				startTime2 = 0;
				
				secondEnabled = true;
				filled ++;
				playing = true;
			}
		}
		else {
			if (!firstEnabled) {
				if (filled > 2) {
					return;
				}
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					blocks[currentBlock].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock);
					
					if (randFigure == randRightFigure) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock);
					
					if (randColor == randRightColor) {
						shouldMatch = true;
					} else {
						shouldMatch = false;
					}
				}
				
				arcadeNextFigure --;
				
				startTime = 0;
				
				firstEnabled = true;
				filled ++;
				playing = true;
			} else if (!secondEnabled) {
				if (filled > 2) {
					return;
				}
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock2 = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					blocks[currentBlock2].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock2);
					
					if (randFigure == randRightFigure) {
						shouldMatch2 = true;
					} else {
						shouldMatch2 = false;
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock2 = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock2].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock2);
					
					if (randColor == randRightColor) {
						shouldMatch2 = true;
						print("should match");
					} else {
						shouldMatch2 = false;
						print("should not match");
					}
				}
				
				arcadeNextFigure --;
				
				startTime2 = 0;
				
				secondEnabled = true;
				filled ++;
				playing = true;
			} else if (!thirdEnabled) {
				if (filled > 2) {
					return;
				}
				if (arcadeNextFigure == 0)
				{
					arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.MEGAARCADE_NEXT_FIGURE - 1, GlobalVar.MEGAARCADE_NEXT_FIGURE + 2);
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock3 = randBlock;
					
					int randFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					int matchFigure = UnityEngine.Random.Range(0, 2);
					
					int randRightFigure = -1;
					if (matchFigure == 0) {
						randRightFigure = randFigure;
					} else {
						randRightFigure = UnityEngine.Random.Range(0, GlobalVar.figureSprites.Length);
					}
					
					blocks[currentBlock3].SetFigureMegaArcade(GlobalVar.getColorMega(UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length)), GlobalVar.getFigureSpriteName(randFigure), GlobalVar.getFigureName(randRightFigure), currentBlock3);
					
					if (randFigure == randRightFigure) {
						shouldMatch3 = true;
						print("should match");
					} else {
						shouldMatch3 = false;
						print("should not match");
					}
				} else {
					if (arcadeNextFigure == -1)
					{
						arcadeNextFigure = UnityEngine.Random.Range(GlobalVar.ARCADE_NEXT_FIGURE - 1, GlobalVar.ARCADE_NEXT_FIGURE + 2);
					}
					
					int randBlock = UnityEngine.Random.Range(0, blocksAmount);
					while (randBlock == currentBlock || randBlock == currentBlock2 || randBlock == currentBlock3) {
						randBlock = UnityEngine.Random.Range(0, blocksAmount);
					}
					currentBlock3 = randBlock;
					
					int randColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					int matchColor = UnityEngine.Random.Range(0, 2);
					
					int randRightColor = -1;
					if (matchColor == 0) {
						randRightColor = randColor;
					} else {
						randRightColor = UnityEngine.Random.Range(0, GlobalVar.classic12Colors.Length);
					}
					
					blocks[currentBlock3].SetColorMega(GlobalVar.getColorMega(randColor), GlobalVar.getColorClassicName(randRightColor), currentBlock3);
					
					if (randColor == randRightColor) {
						shouldMatch3 = true;
						print("should match");
					} else {
						shouldMatch3 = false;
						print("should not match");
					}
				}
				
				arcadeNextFigure --;
				
				startTime3 = 0;
				
				thirdEnabled = true;
				filled ++;
				playing = true;
			}
		}
	}
	
	/// <summary>
	/// Same scheme as FillTension, used by the classic-mix mode: a differing second color goes to
	/// the tile, but the answer depends only on the displayed color and the label, and the time
	/// limit stays fixed.
	/// </summary>
	private void FillClassicMix()
    {
		int randBlock = UnityEngine.Random.Range(0, blocksAmount);
		while (randBlock == currentBlock) {
			randBlock = UnityEngine.Random.Range(0, blocksAmount);
		}
		currentBlock = randBlock;
		
		int randColor = UnityEngine.Random.Range(0, blocksAmount);
		int matchColor = UnityEngine.Random.Range(0, 2);
		
		int randRightColor = -1;
		if (matchColor == 0) {
			randRightColor = randColor;
		} else {
    		randRightColor = UnityEngine.Random.Range(0, blocksAmount);
		}
		
		int randMixedColor = UnityEngine.Random.Range (0, blocksAmount);
		while (randMixedColor == randColor) {
			randMixedColor = UnityEngine.Random.Range (0, blocksAmount);
		}
		
		blocks[currentBlock].SetColorMix(GlobalVar.getColorClassic(currentType, randColor), GlobalVar.getColorClassicName(randRightColor), GlobalVar.getColorClassic(currentType, randMixedColor));
		
		if (randColor == randRightColor) {
			shouldMatch = true;
			print("should match");
		} else {
			shouldMatch = false;
			print("should not match");
		}
		
		startTime = 0;
		playing = true;
    }
	
	/// <summary>
	/// Unity calls this with true when the app goes to the background and with false when it
	/// returns. Going away pauses the game unless it is already paused, and removes the banner
	/// while leaving adsVisible true. On return the flag is cleared first, because showAds(true)
	/// does nothing while it is set, so the banner is created again.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus)
		{
			if (!paused) Pause();
			if (adsVisible) {
				AdMob.destroyBanner();
			}
		} 
		else 
		{
			if (adsVisible) {
				adsVisible = false;
				showAds(true);
			}
		}
	}
	
	/// <summary>
	/// Advances the active timers every frame and ends the game when one passes timeOut; only
	/// tension mode handles a single timeout without ending the game. Escape, which Unity also
	/// raises for the Android back key, closes the how-to-play pages, toggles pause, or quits to
	/// the menu after game over.
	/// </summary>
	void Update()
	{
		if (playing) {
			switch (currentMode) {
			case GlobalVar.CLASSIC_MODE:
				// The counter is compared before it is increased, so the game ends on the first
				// frame after the elapsed time has passed timeOut. GameOver clears playing before
				// its first yield, so this branch starts the coroutine only once.
				if (startTime <= timeOut) {
					startTime += Time.deltaTime;
					// Fraction of the limit already used, from 0 up to about 1.
					blocks[currentBlock].TimeSlider(startTime / timeOut);
				} else {
					AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
					blocks[currentBlock].SetTimeOut();
					StartCoroutine(GameOver());
				}
				break;
			case GlobalVar.MEGAMIND_MODE:
				if (firstEnabled) {
					if (startTime <= timeOut) {
						startTime += Time.deltaTime;
						blocks[currentBlock].TimeSlider(startTime / timeOut);
						
						// While the first slot runs, a second question is added once the first has
						// been up 1.5 s, provided only one slot is filled and the second is free.
						// The score test is strict, so it first applies at 5.
						if (startTime >= 1.5f && score > 4 && filled < 2 && !secondEnabled) {
							FillMegamind();
						}
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock].SetTimeOut();
						// Several slots can time out in the same frame; the gameover flag makes
						// any extra GameOver coroutines return without doing anything.
						StartCoroutine(GameOver());
					}
				}
				
				if (secondEnabled) {
					if (startTime2 <= timeOut) {
						startTime2 += Time.deltaTime;
						blocks[currentBlock2].TimeSlider(startTime2 / timeOut);
						
						// The third slot is added in the same way, 1.5 s after the second question
						// appeared, once the score is above 7 and two slots are filled.
						if (startTime2 >= 1.5f && score > 7 && filled < 3 && !thirdEnabled) {
							FillMegamind();
						}
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock2].SetTimeOut();
						StartCoroutine(GameOver());
					}
				}
				
				if (thirdEnabled) {
					if (startTime3 <= timeOut) {
						startTime3 += Time.deltaTime;
						blocks[currentBlock3].TimeSlider(startTime3 / timeOut);
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock3].SetTimeOut();
						StartCoroutine(GameOver());
					}
				}
				break;
			case GlobalVar.TENSION_MODE:
				
				// The total play time counts down whatever the player does; when it reaches 0 the
				// label shows 0.0 and the tension game-over starts.
				playTimeSeconds -= Time.deltaTime;
				
				if (playTimeSeconds <= 0) {
					timeLabel.text = string.Format("{0:0}.{1:0}" + Localization.Get("SecondsLowerShort"), 0, 0);
					StartCoroutine(GameOverTension());
				} else {
					// Splits the remaining time for display. For 12.37 s, seconds is 12 and
					// secondsDec is (int)(123.7 % 10) = 3, so the label shows 12.3 followed by the
					// localized seconds suffix.
					int seconds = (int)playTimeSeconds;
					int secondsDec = (int)(playTimeSeconds * 10 % 10);
					
					timeLabel.text = string.Format("{0:0}.{1:0}" + Localization.Get("SecondsLowerShort"), seconds, secondsDec);
					
					if (startTime <= timeOut) {
						startTime += Time.deltaTime;
						blocks[currentBlock].TimeSlider(startTime / timeOut);
					} else {
						// In tension mode a question timeout does not end the game by itself;
						// TensionTimeout decides what happens.
						TensionTimeout();
					}
				}
				break;
			case GlobalVar.ARCADE_MODE:
				if (startTime <= timeOut) {
					startTime += Time.deltaTime;
					blocks[currentBlock].TimeSlider(startTime / timeOut);
				} else {
					AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
					blocks[currentBlock].SetTimeOut();
					StartCoroutine(GameOver());
				}
				break;
			// Same slot timers and 1.5 s top-up rule as the megamind branch, filling through
			// FillMegamindArcade.
			case GlobalVar.MEGAARCADE_MODE:
				if (firstEnabled) {
					if (startTime <= timeOut) {
						startTime += Time.deltaTime;
						blocks[currentBlock].TimeSlider(startTime / timeOut);
						
						if (startTime >= 1.5f && score > 4 && filled < 2 && !secondEnabled) {
							FillMegamindArcade();
						}
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock].SetTimeOut();
						StartCoroutine(GameOver());
					}
				}
				
				if (secondEnabled) {
					if (startTime2 <= timeOut) {
						startTime2 += Time.deltaTime;
						blocks[currentBlock2].TimeSlider(startTime2 / timeOut);
						
						if (startTime2 >= 1.5f && score > 7 && filled < 3 && !thirdEnabled) {
							FillMegamindArcade();
						}
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock2].SetTimeOut();
						StartCoroutine(GameOver());
					}
				}
				
				if (thirdEnabled) {
					if (startTime3 <= timeOut) {
						startTime3 += Time.deltaTime;
						blocks[currentBlock3].TimeSlider(startTime3 / timeOut);
					} else {
						AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
						blocks[currentBlock3].SetTimeOut();
						StartCoroutine(GameOver());
					}
				}
				break;
			case GlobalVar.CLASSIC_MIX_MODE:
				if (startTime <= timeOut) {
					startTime += Time.deltaTime;
					blocks[currentBlock].TimeSlider(startTime / timeOut);
				} else {
					AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
					blocks[currentBlock].SetTimeOut();
					StartCoroutine(GameOver());
				}
				break;
			}
		}
		
		// Escape is checked on every frame, even while paused or after game over.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (howtoplay) {
				HowToPlayClose();
			} else {
				if (!gameover) {
					Pause();
				} else {
					QuitToMenu();
				}
			}
		}
	}
	
	/// <summary>
	/// Handles one question timing out in tension mode. With madness on the game ends; otherwise
	/// the elapsed time is added to responcesTime, so timeouts count toward the average reaction
	/// time shown later, the score flashes white and a new question is filled. The run of timeouts
	/// drives the warnings: at TENSION_MAX_TIMEOUT a localized label appears, and one more timeout
	/// hides it, resets the count and pauses.
	/// </summary>
	void TensionTimeout () {
		if (tensionMadness) {
			StartCoroutine(GameOverTension());
		} else {
			tensionTimeOutCounts ++;
			responcesTime += startTime;

			scoreLabel.text = "" + score;
			scoreLabel.color = Color.white;

			iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
			iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
			blocks[currentBlock].SetTimeOutTension();
			
			if (tensionTimeOutCounts == GlobalVar.TENSION_MAX_TIMEOUT + 1)
			{
				AudioSource.PlayClipAtPoint(this.dontStopFinishSound, this.transform.position);
				tensionTimeOverLabel.gameObject.SetActive(false);
				tensionTimeOutCounts = 0;
				// FillTension runs before Pause, so a fresh question is waiting when play resumes,
				// and Pause clears playing so its timer stays still until then.
				FillTension ();
				Pause();
			}
			else if (tensionTimeOutCounts == GlobalVar.TENSION_MAX_TIMEOUT)
			{
				AudioSource.PlayClipAtPoint(this.dontStopSound, this.transform.position);
				print ("now");
				tensionTimeOverLabel.text = Localization.Get("StartPlaying");
				tensionTimeOverLabel.gameObject.SetActive(true);
				FillTension ();
			}
			else
			{
				AudioSource.PlayClipAtPoint(this.dontStopSound, this.transform.position);
				FillTension ();
			}
		}
	}

	/// <summary>
	/// Handles the shared Yes button, with the guards in this order: ignored after game over or
	/// while paused, the first press starts the game, and presses are ignored while not playing. A
	/// right answer adds a point and fills the next question for the mode. A wrong answer ends the
	/// game, except in tension mode, where it costs a point and play moves on.
	/// </summary>
	public void Yes()
	{
		if (gameover) {
			return;
		}
		
		if (paused) {
			return;
		}
		
		if (currentBlock == -1) {
			StartClicked();
			return;
		}
		
		if (!playing) {
			return;
		}
		
		if (shouldMatch)
		{
			if (currentMode == GlobalVar.TENSION_MODE)
			{
				// In tension mode every answer counts toward tensiontotal and clears the timeout
				// run and its warning label.
				tensiontotal++;
				tensionTimeOutCounts = 0;
				tensionTimeOverLabel.gameObject.SetActive(false);
				
				score++;
				responcesTime += startTime;

				scoreLabel.text = "" + score;
				// The score color shows whether the last tension answer was right.
				scoreLabel.color = GlobalVar.getColorYesNo(true);
				
				// Two chained tweens: the label grows to 1.2 over 0.2 s, then shrinks back to 1
				// starting at 0.2 s.
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRightTension (true);
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				FillTension ();
			}
			else
			{
				score ++;
				responcesTime += startTime;

				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);

				// showYesNo keeps the buttons hidden in the megamind modes, whose answers arrive
				// through YesMega, so the default case here serves classic mode.
				switch (currentMode) {
					case GlobalVar.ARCADE_MODE:
						FillArcade();
						break;
					case GlobalVar.CLASSIC_MIX_MODE:
						FillClassicMix();
						break;
					default:
						FillClassic();
						break;
				}
			}
		}
		else
		{
			if (currentMode == GlobalVar.TENSION_MODE)
			{
				tensiontotal++;
				tensionTimeOutCounts = 0;
				tensionTimeOverLabel.gameObject.SetActive(false);
				
				score--;
				responcesTime += startTime;
				
				scoreLabel.text = "" + score;
				scoreLabel.color = GlobalVar.getColorYesNo(false);
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRightTension (false);
				AudioSource.PlayClipAtPoint(this.minusSound, this.transform.position);
				FillTension ();
			}
			else
			{
				// SetWrong receives true for a wrong Yes; No passes false.
				blocks[currentBlock].SetWrong(true);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		}
	}
	
	/// <summary>
	/// Handles a Yes from one tile in the megamind modes, identified by the id in the notification
	/// data. The id is checked against the three slot indices in turn, and the matching slot is
	/// freed and filled decremented before the answer is judged. A right answer adds a point and
	/// fills a new question only when no slot is left open; a wrong one ends the game. An id that
	/// matches no slot changes nothing apart from the log line.
	/// </summary>
	public void YesMega (NotificationCenter.Notification notification)
	{
		if (gameover) {
			return;
		}
		
		if (!playing) {
			return;
		}
		
		// The cast unboxes the value stored under "id", so the data must hold an int there.
		int id = (int)notification.data["id"];
		
		if (currentBlock == id)
		{
			// The index stays in currentBlock after the slot is freed, so later fills avoid this
			// tile and game over can still reset it.
			firstEnabled = false;
			filled --;
			if (shouldMatch)
			{
				score ++;
				responcesTime += startTime;

				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				// While other slots are still open nothing is filled here; further questions come
				// from Update's timer checks or from answering the remaining slots.
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock].SetWrong(true);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		} else if (currentBlock2 == id) {
			secondEnabled = false;
			filled --;
			if (shouldMatch2)
			{
				score ++;
				responcesTime += startTime2;

				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock2].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock2].SetWrong(true);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		} else if (currentBlock3 == id) {
			thirdEnabled = false;
			filled --;
			if (shouldMatch3)
			{
				score ++;
				responcesTime += startTime3;

				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock3].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock3].SetWrong(true);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		}
		
		print ("yes id:" + notification.data["id"]);
	}
	
	/// <summary>
	/// Mirror of Yes with the expected answer reversed: No is right when shouldMatch is false.
	/// </summary>
	public void No()
	{
		if (gameover) {
			return;
		}
		
		if (paused) {
			return;
		}
		
		if (currentBlock == -1) {
			StartClicked();
			return;
		}
		
		if (!playing) {
			return;
		}
		
		if (!shouldMatch)
		{
			if (currentMode == GlobalVar.TENSION_MODE)
			{
				tensiontotal++;
				tensionTimeOutCounts = 0;
				tensionTimeOverLabel.gameObject.SetActive(false);
				
				score ++;
				responcesTime += startTime;

				scoreLabel.text = "" + score;
				scoreLabel.color = GlobalVar.getColorYesNo(true);
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRightTension (true);
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				FillTension ();
			}
			else
			{
				score ++;
				responcesTime += startTime;
				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);

				switch (currentMode) {
					case GlobalVar.ARCADE_MODE:
						FillArcade();
						break;
					case GlobalVar.CLASSIC_MIX_MODE:
						FillClassicMix();
						break;
					default:
						FillClassic();
						break;
				}
			}
		}
		else
		{
		
			if (currentMode == GlobalVar.TENSION_MODE)
			{
				tensiontotal++;
				tensionTimeOutCounts = 0;
				tensionTimeOverLabel.gameObject.SetActive(false);
				
				score--;
				responcesTime += startTime;

				scoreLabel.text = "" + score;
				scoreLabel.color = GlobalVar.getColorYesNo(false);

				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRightTension (false);
				AudioSource.PlayClipAtPoint(this.minusSound, this.transform.position);
				FillTension ();
			}
			else
			{
				// false marks a wrong No, as opposed to the true that Yes passes.
				blocks[currentBlock].SetWrong(false);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		}
	}
	
	/// <summary>
	/// Mirror of YesMega for the No answer: the slot is freed before judging, a right answer scores
	/// and refills only when no slot is left open, and a wrong one ends the game.
	/// </summary>
	public void NoMega (NotificationCenter.Notification notification)
	{
		if (gameover) {
			return;
		}
		
		if (!playing) {
			return;
		}
		
		int id = (int)notification.data["id"];
		
		if (currentBlock == id)
		{
			firstEnabled = false;
			filled --;
			if (!shouldMatch)
			{
				score ++;
				responcesTime += startTime;
				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock].SetWrong(false);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		} else if (currentBlock2 == id) {
			secondEnabled = false;
			filled --;
			if (!shouldMatch2)
			{
				score ++;
				responcesTime += startTime2;
				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock2].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock2].SetWrong(false);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		} else {
			thirdEnabled = false;
			filled --;
			if (!shouldMatch3)
			{
				score ++;
				responcesTime += startTime3;

				scoreLabel.text = "" + score;
				
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(scoreLabel.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 0.2f));
				blocks[currentBlock3].SetRight();
				AudioSource.PlayClipAtPoint(this.plusSound, this.transform.position);
				
				if (filled == 0) {
					if (currentMode == GlobalVar.MEGAMIND_MODE) {
						FillMegamind();
					} else {
						FillMegamindArcade();
					}
				}
			} else {
				blocks[currentBlock3].SetWrong(false);
				AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
				StartCoroutine(GameOver());
			}
		}
		
		print ("no id:" + notification.data["id"]);
	}

	/// <summary>
	/// Game over for every mode except tension. It runs once because of the gameover flag, hides
	/// the controls, and waits 1.8 s so the wrong or timed-out tile stays visible. It then may show
	/// an interstitial, resets the used tiles, and grows the result background out of the last
	/// tile. After another 0.2 s it fills either the high-score panel or the regular panel, saves
	/// and reports the results, and updates achievements.
	/// </summary>
	IEnumerator GameOver()
	{
		if (!gameover) {
			gameover = true;
			// Clearing playing before the first yield stops Update's timers at once, so the
			// timeout branch does not start this coroutine again on the next frame.
			playing = false;

			soundBtn.gameObject.SetActive(false);
			pauseBtn.SetActive(false);
			showYesNo(false);
			
			yield return new WaitForSeconds(1.8f);
			// The interstitial is requested only when GlobalVar.showInter() returns true.
			if (GlobalVar.showInter()) {
				showInterstitial();
			}
			scoreLabel.gameObject.SetActive(false);
			timeLabel.gameObject.SetActive(false);

			// Only slots that were ever used hold an index; -1 entries are skipped.
			if (currentBlock > -1) {
				blocks[currentBlock].ResetWrong();
			}

			if (currentBlock2 > -1) {
				blocks[currentBlock2].ResetWrong();
			}

			if (currentBlock3 > -1) {
				blocks[currentBlock3].ResetWrong();
			}

			// The background covers the virtual screen less 90 units on each axis, with the same
			// integer width formula as SetupField.
			gameoverBg.width = (Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height) - 90;
			gameoverBg.height = GlobalVar.FIXED_HEIGHT - 90;
			gameoverBg.color = GlobalVar.modeColors[currentMode];
			gameoverBg.gameObject.SetActive(true);
			// MoveFrom starts the panel at the last tile's position and slides it back to its own
			// position while the panel scales up from 0.2.
			iTween.MoveFrom(gameoverBg.gameObject, iTween.Hash("islocal", true, "position", blocks[currentBlock].gameObject.transform.localPosition, "time", 0.5f));
			iTween.ScaleFrom(gameoverBg.gameObject, iTween.Hash("scale", new Vector3(0.2f, 0.2f, 1f), "time", 0.5f));
			
			yield return new WaitForSeconds(0.2f);
			// Puts a banner on the result screen; if one is already up, showAds returns without
			// creating another.
			showAds(true);
			overObject[0].SetActive(true);
			
			overTitleLabel.text = GlobalVar.getModeName(currentMode) + " " + GlobalVar.getTypeName(currentType, currentMode);
			// Only a score strictly above the stored best counts as a record; a tie shows the
			// regular panel.
			if (score > GlobalVar.getHighScore (currentMode, currentType))
			{
				highScore = true;
				
				AudioSource.PlayClipAtPoint(this.newRecordSound, this.transform.position);
				if (PlayGamesPlatform.Instance.IsAuthenticated()) {
					PlayGamesPlatform.Instance.ReportScore (score, GlobalVar.getPointsLeaderBoardId (currentMode, currentType), (bool success) => {
					});
					// The reaction leaderboard receives the average in whole milliseconds: 12.6 s
					// over 9 points gives 1.4 s, reported as 1400.
					PlayGamesPlatform.Instance.ReportScore ((long)(responcesTime / score * 1000), GlobalVar.getBestReaction (currentMode), (bool success) => {
					});
				}
				highOverLabels[0].text = score + "";
				highOverLabels[1].text = (responcesTime / score).ToString("N3") + Localization.Get("SecondsLowerShort");
				
				// Stores the new best score together with its average reaction time for this mode
				// and type.
				GlobalVar.SaveHighScore (currentMode, currentType, score, responcesTime / score);
				overObject[2].SetActive(true);
				// Four chained tweens pulse the label to 1.2, 0.8 and 1.2 and back to 1, finishing
				// at 1.2 s.
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				AnimateShare();
			}
			else
			{
				regularOverLabels[0].text = score + "";
				// Scores of 0 or below show 0.000 instead of dividing by the score.
				if (score > 0) {
					regularOverLabels[1].text = (responcesTime / score).ToString("N3") + Localization.Get("SecondsLowerShort");
				} else {
					regularOverLabels[1].text = (0).ToString("N3") + Localization.Get("SecondsLowerShort");
				}
				regularOverLabels[2].text = GlobalVar.getHighScore (currentMode, currentType) + "";
				regularOverLabels[3].text = GlobalVar.getAverageSpeedScore (currentMode, currentType).ToString("N3") + Localization.Get("SecondsLowerShort");
				overObject[1].SetActive(true);
				
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
			}
			// The puppy achievement is incremented while GlobalVar.allPlayed() returns 3 or less,
			// and only when the player is signed in.
			if (GlobalVar.allPlayed() <= 3 && PlayGamesPlatform.Instance.IsAuthenticated())
			{
				PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementPuppy, 1, (bool success) => {
				});
			}
			CheckAchievements();
		}
	}

	/// <summary>
	/// Game over for tension mode. It follows the same steps as GameOver but first sets a message:
	/// in madness runs, "WellDone" when the time ran out, or "YouFailed" with a looping pulse after
	/// a question timeout; in normal runs the message appears only when the time ran out, which is
	/// the only way such a run reaches this coroutine. Averages divide by tensiontotal, and results
	/// are stored and looked up separately for madness runs.
	/// </summary>
	IEnumerator GameOverTension () {
		if (!gameover) {
			gameover = true;
			playing = false;

			soundBtn.gameObject.SetActive(false);
			pauseBtn.SetActive(false);
			showYesNo(false);
			
			if (tensionMadness)
			{
				if (playTimeSeconds <= 0)
				{
					tensionTimeOverLabel.text = Localization.Get("WellDone");
					// The persistence achievement needs at least 130 points at the end of the run;
					// madness and normal runs report different achievement ids.
					if (PlayGamesPlatform.Instance.IsAuthenticated() && score >= 130) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPersistentm, 100, (bool success) => {
						});
					}
				}
				else
				{
					AudioSource.PlayClipAtPoint(this.itsnotSound, this.transform.position);
					tensionTimeOverLabel.text = Localization.Get("YouFailed");
					// The pingPong loop keeps the label pulsing between 0.7 and full size until it
					// is hidden after the 1.8 s wait.
					iTween.ScaleFrom (tensionTimeOverLabel.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 1f), "time", 0.2f, "name", "anim", "looptype", iTween.LoopType.pingPong));
				}
				tensionTimeOverLabel.gameObject.SetActive(true);
			}
			else
			{
				if (playTimeSeconds <= 0)
				{
					tensionTimeOverLabel.text = Localization.Get("WellDone");
					tensionTimeOverLabel.gameObject.SetActive(true);
					if (PlayGamesPlatform.Instance.IsAuthenticated() && score >= 130) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPersistentb, 100, (bool success) => {
						});
					}
				}
			}
			
			yield return new WaitForSeconds(1.8f);
			if (GlobalVar.showInter()) {
				showInterstitial();
			}
			scoreLabel.gameObject.SetActive(false);
			timeLabel.gameObject.SetActive(false);
			tensionTimeOverLabel.gameObject.SetActive(false);

			if (currentBlock > -1) {
				blocks[currentBlock].ResetWrong();
			}
			
			if (currentBlock2 > -1) {
				blocks[currentBlock2].ResetWrong();
			}

			if (currentBlock3 > -1) {
				blocks[currentBlock3].ResetWrong();
			}
			
			gameoverBg.width = (Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height) - 90;
			gameoverBg.height = GlobalVar.FIXED_HEIGHT - 90;
			gameoverBg.color = GlobalVar.modeColors[currentMode];
			gameoverBg.gameObject.SetActive(true);
			iTween.MoveFrom(gameoverBg.gameObject, iTween.Hash("islocal", true, "position", blocks[currentBlock].gameObject.transform.localPosition, "time", 0.5f));
			iTween.ScaleFrom(gameoverBg.gameObject, iTween.Hash("scale", new Vector3(0.2f, 0.2f, 1f), "time", 0.5f));
			
			yield return new WaitForSeconds(0.2f);
			showAds(true);
			overObject[0].SetActive(true);
			
			// The tension title adds GlobalVar.getTimeName() between the mode name and the type
			// name.
			overTitleLabel.text = GlobalVar.getModeName(currentMode) + " " + GlobalVar.getTimeName() + " " + GlobalVar.getTypeName(currentType, currentMode);
			if (score > GlobalVar.getHighScoreTension (currentMode, currentType, tensionMadness)) {
				highScore = true;
				
				AudioSource.PlayClipAtPoint(this.newRecordSound, this.transform.position);
				if (PlayGamesPlatform.Instance.IsAuthenticated()) {
					PlayGamesPlatform.Instance.ReportScore (score, GlobalVar.getPointsTensionLeaderBoardId (tensionMadness, currentType), (bool success) => {
					});
					// Average time per answered question in milliseconds; it divides by
					// tensiontotal rather than by score because wrong answers lower the score.
					PlayGamesPlatform.Instance.ReportScore ((long)(responcesTime / tensiontotal * 1000), GlobalVar.getBestReactionTension (tensionMadness), (bool success) => {
					});
				}
				highOverLabels[0].text = score + "";
				highOverLabels[1].text = (responcesTime / tensiontotal).ToString("N3") + Localization.Get("SecondsLowerShort");
				GlobalVar.SaveHighScoreTension(currentMode, currentType, score, responcesTime / tensiontotal, tensionMadness);
				overObject[2].SetActive(true);
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(highOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(highOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				AnimateShare();
			}
			else
			{
				regularOverLabels[0].text = score + "";
				// The test is on score, but the division is by tensiontotal.
				if (score > 0) {
					regularOverLabels[1].text = (responcesTime / tensiontotal).ToString("N3") + Localization.Get("SecondsLowerShort");
				} else {
					regularOverLabels[1].text = (0).ToString("N3") + Localization.Get("SecondsLowerShort");
				}
				regularOverLabels[2].text = GlobalVar.getHighScoreTension (currentMode, currentType, tensionMadness) + "";
				regularOverLabels[3].text = GlobalVar.getAverageSpeedScoreTension (currentMode, currentType, tensionMadness).ToString("N3") + Localization.Get("SecondsLowerShort");
				overObject[1].SetActive(true);
				
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(regularOverLabels[0].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
				
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.4f, "delay", 0.2f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.4f, "delay", 0.6f));
				iTween.ScaleTo(regularOverLabels[1].gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 1f));
			}
			if (GlobalVar.allPlayed() <= 3 && PlayGamesPlatform.Instance.IsAuthenticated())
			{
				PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementPuppy, 1, (bool success) => {
				});
			}
			CheckAchievements();
		}
	}

	/// <summary>
	/// Shows or hides the shared answer buttons; the megamind modes never use them, so it returns
	/// at once there. The buttons sit 70 units in from each edge of the virtual width, and for
	/// types 0 and 1 they are placed 64 units higher than for the larger grids. When shown, they
	/// slide in over 0.8 s from one screen width beyond each side.
	/// </summary>
	void showYesNo(bool show)
	{
		if (currentMode == GlobalVar.MEGAMIND_MODE || currentMode == GlobalVar.MEGAARCADE_MODE)
		{
			return;
		}
		if (show)
		{
			if (currentType > 1) {
				// On a 480 by 800 screen with FIXED_HEIGHT at 800 the half-width is 240, so button
				// 0 sits at x = 170 and button 1 at x = -170.
				yesNoBtns[0].transform.localPosition = new Vector3(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f - 70, -verticalBtnPos, 0);
				yesNoBtns[1].transform.localPosition = new Vector3(-(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f) + 70, -verticalBtnPos, 0);
			} else {
				yesNoBtns[0].transform.localPosition = new Vector3(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f - 70, -(verticalBtnPos - 64f), 0);
				yesNoBtns[1].transform.localPosition = new Vector3(-(Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f) + 70, -(verticalBtnPos - 64f), 0);
			}
			yesNoBtns[0].SetActive(true);
			yesNoBtns[1].SetActive(true);
			iTween.MoveFrom(yesNoBtns[0], iTween.Hash("islocal", true, "x", Screen.width, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuad));
			iTween.MoveFrom(yesNoBtns[1], iTween.Hash("islocal", true, "x", -Screen.width, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuad));
		}
		else
		{
			yesNoBtns[0].SetActive(false);
			yesNoBtns[1].SetActive(false);
		}
	}

	/// <summary>
	/// Refused while the how-to-play pages are open; otherwise it starts the closing box animation,
	/// which loads the menu scene when it ends.
	/// </summary>
	public void QuitToMenu()
	{
		if (howtoplay) {
			return;
		}
		SetupBoxes();
	}
	
	/// <summary>
	/// Arranges ten boxes into a mosaic over the screen and tweens each one in from farther out
	/// along one axis. The tween on boxes[8] ends at 0.5 s, no earlier than any other box, and
	/// calls QuitTrigger. animating is set so the how-to-play controls stay inert until the scene
	/// changes.
	/// </summary>
	private void SetupBoxes()
	{
		animating = true;
		
		int screenWidth = Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height;
		int boxDist = GlobalVar.FIXED_SPACE;
		// Columns are a quarter of the virtual width and rows a quarter of the height, less a gap.
		// Boxes 0 to 5 are half-height, and boxes 6 to 9 are quarter-height.
		int boxWidth = screenWidth / 4 - boxDist;
		int boxHeight = GlobalVar.FIXED_HEIGHT / 4 - boxDist;
		
		int boxBigHeight = GlobalVar.FIXED_HEIGHT / 2 - boxDist;
		
		// Boxes 6 to 9 form the right-hand column, from top (6) to bottom (9), centered a quarter
		// screen width plus half a box to the right of center.
		boxes[6].transform.localPosition = new Vector3(screenWidth / 4f + (boxWidth / 2f) + boxDist, boxHeight + (boxDist * 2) + (boxHeight + boxDist) / 2f, 0f);
		boxes[6].GetComponent<UISprite>().width = boxWidth;
		boxes[6].GetComponent<UISprite>().height = boxHeight;
		
		boxes[7].transform.localPosition = new Vector3(screenWidth / 4f + boxDist + boxWidth / 2f, (boxHeight + boxDist) / 2f + boxDist, 0f);
		boxes[7].GetComponent<UISprite>().width = boxWidth;
		boxes[7].GetComponent<UISprite>().height = boxHeight;
		
		boxes[8].transform.localPosition = new Vector3(screenWidth / 4f + boxDist + boxWidth / 2f, -((boxHeight + boxDist) / 2f + boxDist), 0f);
		boxes[8].GetComponent<UISprite>().width = boxWidth;
		boxes[8].GetComponent<UISprite>().height = boxHeight;
		
		boxes[9].transform.localPosition = new Vector3(screenWidth / 4f + boxDist + boxWidth / 2f, -(boxHeight + boxDist * 2 + (boxHeight + boxDist) / 2f), 0f);
		boxes[9].GetComponent<UISprite>().width = boxWidth;
		boxes[9].GetComponent<UISprite>().height = boxHeight;
		
		// Boxes 0 and 1 form the left column, 2 and 3 the left-middle column and 4 and 5 the
		// right-middle column, with the even index in the upper half each time.
		boxes[0].transform.localPosition = new Vector3(-(screenWidth / 4f + boxDist + boxWidth / 2f), (boxBigHeight + boxDist) / 2 + boxDist / 2, 0f);
		boxes[0].GetComponent<UISprite>().width = boxWidth;
		boxes[0].GetComponent<UISprite>().height = boxBigHeight;
		
		boxes[1].transform.localPosition = new Vector3(-(screenWidth / 4f + boxDist + boxWidth / 2f), -((boxBigHeight + boxDist) / 2 + boxDist / 2), 0f);
		boxes[1].GetComponent<UISprite>().width = boxWidth;
		boxes[1].GetComponent<UISprite>().height = boxBigHeight;
		
		boxes[2].transform.localPosition = new Vector3(-(boxWidth / 2f + boxDist), (boxBigHeight + boxDist) / 2 + boxDist / 2, 0f);
		boxes[2].GetComponent<UISprite>().width = boxWidth;
		boxes[2].GetComponent<UISprite>().height = boxBigHeight;
		
		boxes[3].transform.localPosition = new Vector3(-(boxWidth / 2f + boxDist), -((boxBigHeight + boxDist) / 2 + boxDist / 2), 0f);
		boxes[3].GetComponent<UISprite>().width = boxWidth;
		boxes[3].GetComponent<UISprite>().height = boxBigHeight;
		
		boxes[4].transform.localPosition = new Vector3((boxWidth / 2f + boxDist), (boxBigHeight + boxDist) / 2 + boxDist / 2, 0f);
		boxes[4].GetComponent<UISprite>().width = boxWidth;
		boxes[4].GetComponent<UISprite>().height = boxBigHeight;
		
		boxes[5].transform.localPosition = new Vector3((boxWidth / 2f + boxDist), -((boxBigHeight + boxDist) / 2 + boxDist / 2), 0f);
		boxes[5].GetComponent<UISprite>().width = boxWidth;
		boxes[5].GetComponent<UISprite>().height = boxBigHeight;
		
		fakeMenu.SetActive(true);

		// MoveFrom starting from a multiple of the box's own coordinate makes each box fly in
		// toward its place from farther out along x or y.
		iTween.MoveFrom(boxes[0], iTween.Hash("x", boxes[0].transform.localPosition.x * 2f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
		iTween.MoveFrom(boxes[1], iTween.Hash("x", boxes[1].transform.localPosition.x * 2f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
		iTween.MoveFrom(boxes[2], iTween.Hash("y", boxes[2].transform.localPosition.y * 4f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));

		iTween.MoveFrom(boxes[3], iTween.Hash("y", boxes[3].transform.localPosition.y * 2f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
		iTween.MoveFrom(boxes[4], iTween.Hash("y", boxes[4].transform.localPosition.y * 4f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
		iTween.MoveFrom(boxes[5], iTween.Hash("y", boxes[5].transform.localPosition.y * 4f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.2f));

		iTween.MoveFrom(boxes[6], iTween.Hash("x", boxes[6].transform.localPosition.x * 2f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0f));
		iTween.MoveFrom(boxes[7], iTween.Hash("x", boxes[7].transform.localPosition.x * 4f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
		// iTween looks the callback up by name on this object, so renaming QuitTrigger would stop
		// the scene change.
		iTween.MoveFrom(boxes[8], iTween.Hash("x", boxes[8].transform.localPosition.x * 2f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.2f, "oncomplete", "QuitTrigger", "oncompletetarget", gameObject));
		iTween.MoveFrom(boxes[9], iTween.Hash("x", boxes[9].transform.localPosition.x * 2f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.1f));
	}
	
	/// <summary>
	/// Last step of quitting: removes the banner, tells GlobalVar that the menu is entered from a
	/// game, and loads the menu scene.
	/// </summary>
	public void QuitTrigger()
	{
		showAds(false);
		animating = false;
		GlobalVar.setFromGame();
		Application.LoadLevel(GlobalVar.SCENE_MENU);
	}
	
	/// <summary>
	/// The banner is removed before the how-to-play check, so it goes even when the restart is
	/// refused. Reloading the current scene runs Awake and Start again with fresh field values.
	/// </summary>
	public void Restart()
	{
		showAds(false);
		if (howtoplay) {
			return;
		}
		Application.LoadLevelAsync(Application.loadedLevel);
	}
	
	/// <summary>
	/// Toggles pause, and does nothing while how-to-play is open or after game over. Pausing shows
	/// the banner and the pause panel and stops the timers. Resuming removes the banner only where
	/// Start did not show one during play (type 1 in the classic, tension and classic-mix modes,
	/// and every other mode), so a banner that was up during play stays. Before the game has
	/// started, the start label is hidden while paused and shown again on resume, instead of
	/// restarting timers.
	/// </summary>
	public void Pause()
	{
		if (howtoplay) {
			return;
		}
		if (gameover) {
			return;
		}
		if (paused)
		{
			if (currentMode == GlobalVar.CLASSIC_MODE || currentMode == GlobalVar.TENSION_MODE || currentMode == GlobalVar.CLASSIC_MIX_MODE) {
				if (currentType == 1) {
					showAds(false);
				}
			} else {
				showAds(false);
			}
			if (currentBlock == -1) {
				startLabel.SetActive(true);
			} else {
				playing = true;
			}
			pausePanel.SetActive(false);
		}
		else
		{
			showAds(true);
			if (currentBlock == -1) {
				startLabel.SetActive(false);
			}
			playing = false;
			pausePanel.SetActive(true);
		}
		// The flag flips last, so the branches above see the state from before the toggle.
		paused = !paused;
	}
	
	/// <summary>
	/// Captures the screen, saves it as a PNG in persistent storage named after the current time,
	/// and on a device opens the Android share chooser with the image and a localized result text.
	/// WaitForEndOfFrame must come first because ReadPixels reads the finished frame buffer.
	/// </summary>
	public IEnumerator ShareScreenshot() {
		isProcessing = true;
		yield return new WaitForEndOfFrame();
			
		// The RGB24 texture is destroyed as soon as it is encoded, so only the PNG bytes stay in
		// memory.
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
			
		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
			
		// The timestamp has one-second resolution, so two shares within the same second write to
		// the same file.
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
			
		// The AndroidJava calls need a running Android player, so in the editor only the file is
		// written.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaObject _ext_text = intentClass.GetStatic<AndroidJavaObject>("EXTRA_TEXT");
			if (currentMode != GlobalVar.TENSION_MODE) {
				// The localized text receives the score, the average reaction time (0 when the
				// score is not positive) and the mode name as format arguments 0, 1 and 2.
				intentObject.Call<AndroidJavaObject>("putExtra", _ext_text, string.Format(Localization.Get("ShareResultButton"), score.ToString(), (score > 0 ? responcesTime / score : 0).ToString("N3"), GlobalVar.getModeName(currentMode)));
			} else {
				intentObject.Call<AndroidJavaObject>("putExtra", _ext_text, string.Format(Localization.Get("ShareResultButton"), score.ToString(), (score > 0 ? responcesTime / tensiontotal : 0).ToString("N3"), GlobalVar.getModeName(currentMode)));
			}
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Select service:");
			currentActivity.Call("startActivity", jChooser);
		}
		isProcessing = false;
	}

	/// <summary>
	/// Logs the share, increments the sharing achievement only after a record game, and starts the
	/// screenshot coroutine.
	/// </summary>
	public void Share()
	{
		GoogleAnalytics.LogEvent("Menu", "Game", "Share");
		if (PlayGamesPlatform.Instance.IsAuthenticated() && highScore)
		{
			PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSocialSpirit, 1, (bool success) => {
			});
		}
		StartCoroutine(ShareScreenshot());
	}

	/// <summary>
	/// Pulses the share button twice, starting 2 s after the call. The last tween's oncomplete
	/// calls this method again, so the pulse repeats every 2.8 s for as long as the object lives.
	/// </summary>
	void AnimateShare()
	{
		iTween.ScaleTo(shareBtn, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f, "delay", 2.0f));
		iTween.ScaleTo(shareBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 2.2f));
		iTween.ScaleTo(shareBtn, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.2f, "delay", 2.4f));
		iTween.ScaleTo(shareBtn, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "delay", 2.6f, "oncomplete", "AnimateShare", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Opens the first how-to-play page: it sizes all three pages to the virtual screen less
	/// margins, drops page 0 from y 850 to 0, dims the background and starts both sample blocks
	/// animating. It is refused while another tween runs or when the pages are already open.
	/// </summary>
	public void HowToPlay()
	{
		if (animating) {
			return;
		}
		if (howtoplay) {
			return;
		}
		showAds(false);
		GoogleAnalytics.LogScreen("HowToPlay menu screen");
		animating = true;
		howtoplay = true;
		
		howtoplayMenu.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		// FIXED_HEIGHT * Screen.width / Screen.height is the virtual screen width; 62 units are
		// taken off it and 42 off the height.
		howtoplayMenu.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		
		howtoplayMenu2.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		howtoplayMenu2.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		// Sorter.Recount is called after each resize, and again before a page slides in.
		howtoplayMenu2.GetComponent<Sorter>().Recount();
		
		howtoplayMenu3.GetComponent<UISprite>().height = GlobalVar.FIXED_HEIGHT - 42;
		howtoplayMenu3.GetComponent<UISprite>().width = GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62;
		howtoplayMenu3.GetComponent<Sorter>().Recount();
		
		howtoplayMenu.transform.localPosition = new Vector3(0f, 850f, 0f);
		
		darkBg.SetActive(true);
		
		animateTopDown (howtoplayMenu, false);
		
		StartHowToPlayAnimations(true);
	}
	
	/// <summary>
	/// Closes whichever page is showing by moving it up to y 850, stops the sample blocks and
	/// resets to page 0. If the game is paused, the banner comes back, since HowToPlay removed it.
	/// </summary>
	public void HowToPlayClose()
	{
		if (animating) {
			return;
		}
		darkBg.SetActive(false);
		
		StartHowToPlayAnimations(false);
		
		animating = true;
		howtoplay = false;
		switch (howtoPlayState) {
			case 0:
				animateTopDown (howtoplayMenu, true);
				break;
			case 1:
				animateTopDown (howtoplayMenu2, true);
				break;
			case 2:
				animateTopDown (howtoplayMenu3, true);
				break;
		}
		howtoPlayState = 0;
		if (paused) {
			showAds(true);
		}
	}
	
	/// <summary>
	/// Slides the current page out to x -2000 and the next one in from x 2000, cycling 0, 1, 2, 0.
	/// The incoming page's tween clears animating when it completes.
	/// </summary>
	public void HowStateNext()
	{
		if (animating) {
			return;
		}
		animating = true;
		howtoplay = true;
		
		switch (howtoPlayState)
		{
			case 0:
				howtoPlayState = 1;
				GoogleAnalytics.LogScreen("HowToPlay palette screen");
				howtoplayMenu2.GetComponent<Sorter>().Recount();
				howtoplayMenu2.transform.localPosition = new Vector3(2000f, 0f, 0f);
				
				iTween.MoveTo(howtoplayMenu, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
				iTween.MoveTo(howtoplayMenu2, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
				
				break;
			case 1:
				howtoPlayState = 2;
				GoogleAnalytics.LogScreen("HowToPlay figures screen");
				howtoplayMenu3.GetComponent<Sorter>().Recount();
				howtoplayMenu3.transform.localPosition = new Vector3(2000f, 0f, 0f);
				
				iTween.MoveTo(howtoplayMenu2, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
				iTween.MoveTo(howtoplayMenu3, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
				
				break;
			case 2:
				howtoPlayState = 0;
				howtoplayMenu.transform.localPosition = new Vector3(2000f, 0f, 0f);
				
				iTween.MoveTo(howtoplayMenu3, iTween.Hash("x", -2000f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
				iTween.MoveTo(howtoplayMenu, iTween.Hash("x", 0, "time", 0.6f, "islocal", true, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
				
				break;
		}
	}
	
	private void StartHowToPlayAnimations(bool show)
	{
		if (show)
		{
			leftFakeBlock.StartAnimate();
			rightFakeBlock.StartAnimate();
		}
		else
		{
			leftFakeBlock.StopAnimate();
			rightFakeBlock.StopAnimate();
		}
	}
	
	/// <summary>
	/// Moves a page to y 850 (out of view above) or to y 0 (centered) over 0.3 s; both directions
	/// end by calling MoreOpenFinished.
	/// </summary>
	private void animateTopDown (GameObject go, bool top)
	{
		if (top)
		{
			iTween.MoveTo(go, iTween.Hash("y", 850f, "islocal", true, "time", 0.3f, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
		}
		else
		{
			iTween.MoveTo(go, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "oncomplete", "MoreOpenFinished", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
		}
	}
	
	/// <summary>
	/// iTween calls this by its string name from the oncomplete entries, so it must keep this name.
	/// </summary>
	public void MoreOpenFinished()
	{
		animating = false;
	}
	
	private void CheckFirst()
	{
		if (GlobalVar.isFirstGameLaunch()) {
			HowToPlay();
		}
	}

	/// <summary>
	/// Reports Play Games progress after each game. A speed achievement needs 40 or more points
	/// with an average under 1 s. Each mode then increments its beginner and "smart" achievements
	/// and unlocks its perfect-work achievement at its own score: 50 for classic, 100 for megamind,
	/// 50 for arcade, 100 for megamind arcade and 30 for classic mix, with none for tension.
	/// Nothing is sent while the player is not signed in.
	/// </summary>
	private void CheckAchievements()
	{
		// The && short-circuit means the division runs only once the score is at least 40.
		if (PlayGamesPlatform.Instance.IsAuthenticated() && (score >= 40 && responcesTime / score < 1.0f)) {
			PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementSpeedy, 100, (bool success) => {
			});
		}
		switch (currentMode) {
			case GlobalVar.CLASSIC_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementClassicBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInClassic, 1, (bool success) => {
					});
					if (score >= 50) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPerfectWorkInClassic, 100, (bool success) => {
						});
					}
				}
				break;
			case GlobalVar.MEGAMIND_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementMegamindBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInMegamind, 1, (bool success) => {
					});
					if (score >= 100) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPerfectWorkInMegamind, 100, (bool success) => {
						});
					}
				}
				break;
			case GlobalVar.TENSION_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementTensionBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInTension, 1, (bool success) => {
					});
				}
				break;
			case GlobalVar.ARCADE_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementArcadeBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInArcade, 1, (bool success) => {
					});
					if (score >= 50) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPerfectWorkInArcade, 100, (bool success) => {
						});
					}
				}
				break;
			case GlobalVar.MEGAARCADE_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementMegamindArcadeBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInMegamindArcade, 1, (bool success) => {
					});
					if (score >= 100) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPerfectWorkInMegamindArcade, 100, (bool success) => {
						});
					}
				}
				break;
			case GlobalVar.CLASSIC_MIX_MODE:
				if (PlayGamesPlatform.Instance.IsAuthenticated())
				{
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementClassicMixBeginner, 1, (bool success) => {
					});
					PlayGamesPlatform.Instance.IncrementAchievement(GlobalVar.achievementSmartInClassicMix, 1, (bool success) => {
					});
					if (score >= 30) {
						PlayGamesPlatform.Instance.ReportProgress(GlobalVar.achievementPerfectWorkInClassicMix, 100, (bool success) => {
						});
					}
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Creates a bottom-centered smart banner at most once, tracked by adsVisible; hiding always
	/// destroys the banner and clears the flag.
	/// </summary>
	void showAds(bool show) {
		if (show) {
			if (adsVisible) {
				return;
			}
			adsVisible = true;
			AdMob.setTestDevices(new string[] { "YOUR_TEST_DEVICE_ID" });
			AdMob.createBanner(GlobalVar.mobileiOs, GlobalVar.mobileAndroid, AdMobBanner.SmartBannerPortrait, AdMobLocation.BottonCenter);
		} else {
			adsVisible = false;
			AdMob.destroyBanner();
		}
	}

	/// <summary>
	/// Shows an interstitial at once if one is loaded; otherwise it requests one and sets
	/// launchOnReady so interstitialReceivedAdEvent shows it when it arrives.
	/// </summary>
	void showInterstitial() {
		if (AdMob.isInterstitalReady()) {
			AdMob.displayInterstital();
		} else {
			launchOnReady = true;
			AdMob.requestInterstital(GlobalVar.interAndroid, GlobalVar.interiOs);
		}
	}

	/// <summary>
	/// Subscribes to the AdMob interstitial events while the object is enabled; OnDisable removes
	/// the same handlers so a controller from an unloaded scene is not called.
	/// </summary>
	void OnEnable() {
		launchOnReady = false;
		// Listen for AdMob interstitial events.
		AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
		AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
	}
	
	void OnDisable() {
		// Remove all the AdMob event listeners.
		AdMob.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
	}

	/// <summary>
	/// True while a requested interstitial should be shown as soon as it loads. It is cleared on
	/// enable, when the ad is displayed, and when loading fails.
	/// </summary>
	bool launchOnReady;

	void interstitialReceivedAdEvent() {
		Debug.Log("interstitialReceivedAdEvent");
		if (launchOnReady) {
			launchOnReady = false;
			AdMob.displayInterstital();
		}
	}
	
	void interstitialFailedToReceiveAdEvent(string error) {
		Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
		launchOnReady = false;
	}
	
	void interstitialPresentingScreenEvent() {
		Debug.Log("interstitialPresentingScreenEvent");
	}

	/// <summary>
	/// Applies the stored sound setting: the global AudioListener volume is set to 0 or 1, and the
	/// button sprite matches it.
	/// </summary>
	private void checkSound()
	{
		soundEnabled = GlobalVar.getSound();
		if (soundEnabled) {
			soundBtn.spriteName = "MusicOn";
			AudioListener.volume = 1;
		} else {
			soundBtn.spriteName = "MusicOff";
			AudioListener.volume = 0;
		}
	}

	/// <summary>
	/// Flips the setting, applies it and stores it through GlobalVar, so checkSound reads the new
	/// value when the scene loads again.
	/// </summary>
	public void SoundSwitch()
	{
		soundEnabled = !soundEnabled;
		if (soundEnabled) {
			soundBtn.spriteName = "MusicOn";
			AudioListener.volume = 1;
			GlobalVar.setSound(true);
		} else {
			soundBtn.spriteName = "MusicOff";
			AudioListener.volume = 0;
			GlobalVar.setSound(false);
		}
	}
}
