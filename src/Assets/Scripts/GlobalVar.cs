/*
 * Shared constants, lookup tables and PlayerPrefs helpers. Mode indices 0 to 5 select entries of
 * modeKeys, modeIds and modeColors; type indices 0 to 3 select typeKeys and typeTiles. Settings
 * and scores go through PlayerPrefs, and each write here is saved at once. isFirstGameLaunch,
 * allPlayed and showInter write while they read, so each call changes what the next returns.
 * isFromGame clears its static flag on read.
 */
using UnityEngine;

public static class GlobalVar
{
	/// <summary>
	/// Layout height in UI units; Host.OnScreen and MenuScene.Panel derive widths from it.
	/// </summary>
	public const int FIXED_HEIGHT = 720;
	public const int FIXED_SPACE = 4;

	/// <summary>
	/// Indices passed to Engine.RegisterScene and Engine.LoadScene.
	/// </summary>
	public const int SCENE_MENU = 0;
	public const int SCENE_GAME = 1;

	/// <summary>
	/// Mode indices, also used to pick mode names, colours and leaderboard ids.
	/// </summary>
	public const int CLASSIC_MODE = 0;
	public const int MEGAMIND_MODE = 1;
	public const int TENSION_MODE = 2;
	public const int ARCADE_MODE = 3;
	public const int MEGAARCADE_MODE = 4;
	public const int CLASSIC_MIX_MODE = 5;

	public const float CLASSIC_TIMEOUT = 2.5f;
	public const float CLASSIC_MIN_TIME = 1f;
	public const float CLASSIC_TIMEOUT_STEP = 0.0625f;
	public const float MEGAMIND_TIMEOUT = 5f;
	public const float TENSION_TIMEOUT = 2f;
	public const int TENSION_MAX_TIMEOUT = 3;
	public const float ARCADE_TIMEOUT = 2.5f;
	public const float ARCADE_MIN_TIME = 1.25f;
	public const float ARCADE_TIMEOUT_STEP = 0.0625f;
	public const int ARCADE_NEXT_FIGURE = 4;
	public const float MEGAARCADE_TIMEOUT = 5f;
	public const int MEGAARCADE_NEXT_FIGURE = 4;
	public const float CLASSICMIX_TIMEOUT = 2.5f;
	/// <summary>
	/// Read only through getTensionTimeSec.
	/// </summary>
	private const int TENSION_TIME_SEC = 180;

	public const int WHEN_RATE = 5;
	/// <summary>
	/// showInter answers true on every third call.
	/// </summary>
	private const int INTER_EVERY = 3;

	/// <summary>
	/// Public keys are read directly by other code; the private ones are reached only through the
	/// helpers below.
	/// </summary>
	public const string PREF_MODE = "Mode";
	public const string PREF_TYPE = "Type";
	public const string PREF_TIME_TENSION = "TimeTension";
	private const string PREF_SOUND = "Sound";
	private const string PREF_FIRST_TIME_LANG = "FirstTimeLang";
	private const string PREF_FIRST_GAME_LAUNCH = "FirstGameLaunch";
	private const string PREF_RATE = "Rate";
	private const string PREF_USE_GAME_SERVICE = "UseGameService";
	private const string PREF_ALL_PLAYED = "AllPlayed";
	private const string PREF_INTER_COUNT = "InterCount";

	public const string APP_NAME = "Smarty Tiles";
	public const string RATE_LINK = "https://example.com/smarty-tiles/rate";
	public const string SUPPORT_EMAIL = "support@example.com";
	public const string FACEBOOK_PAGE = "https://example.com/smarty-tiles/facebook";
	public const string GPLUS_PAGE = "https://example.com/smarty-tiles/gplus";
	public const string TWITTER_PAGE = "https://example.com/smarty-tiles/twitter";
	public const string WEB_PAGE = "https://example.com/smarty-tiles";

	public const string mobileiOs = "ADMOB_BANNER_IOS";
	public const string mobileAndroid = "ADMOB_BANNER_ANDROID";
	public const string interiOs = "ADMOB_INTERSTITIAL_IOS";
	public const string interAndroid = "ADMOB_INTERSTITIAL_ANDROID";

	public const string achievementPuppy = "ACHIEVEMENT_PUPPY";
	public const string achievementSpeedy = "ACHIEVEMENT_SPEEDY";
	public const string achievementSocialSpirit = "ACHIEVEMENT_SOCIAL_SPIRIT";
	public const string achievementSpeedUpTheirBrain = "ACHIEVEMENT_SPEED_UP_THEIR_BRAIN";
	public const string achievementPersistentm = "ACHIEVEMENT_PERSISTENT_MADNESS";
	public const string achievementPersistentb = "ACHIEVEMENT_PERSISTENT_BALANCE";
	public const string achievementClassicBeginner = "ACHIEVEMENT_CLASSIC_BEGINNER";
	public const string achievementSmartInClassic = "ACHIEVEMENT_SMART_IN_CLASSIC";
	public const string achievementPerfectWorkInClassic = "ACHIEVEMENT_PERFECT_WORK_IN_CLASSIC";
	public const string achievementMegamindBeginner = "ACHIEVEMENT_MEGAMIND_BEGINNER";
	public const string achievementSmartInMegamind = "ACHIEVEMENT_SMART_IN_MEGAMIND";
	public const string achievementPerfectWorkInMegamind = "ACHIEVEMENT_PERFECT_WORK_IN_MEGAMIND";
	public const string achievementTensionBeginner = "ACHIEVEMENT_TENSION_BEGINNER";
	public const string achievementSmartInTension = "ACHIEVEMENT_SMART_IN_TENSION";
	public const string achievementArcadeBeginner = "ACHIEVEMENT_ARCADE_BEGINNER";
	public const string achievementSmartInArcade = "ACHIEVEMENT_SMART_IN_ARCADE";
	public const string achievementPerfectWorkInArcade = "ACHIEVEMENT_PERFECT_WORK_IN_ARCADE";
	public const string achievementMegamindArcadeBeginner = "ACHIEVEMENT_MEGAMIND_ARCADE_BEGINNER";
	public const string achievementSmartInMegamindArcade = "ACHIEVEMENT_SMART_IN_MEGAMIND_ARCADE";
	public const string achievementPerfectWorkInMegamindArcade = "ACHIEVEMENT_PERFECT_WORK_IN_MEGAMIND_ARCADE";
	public const string achievementClassicMixBeginner = "ACHIEVEMENT_CLASSIC_MIX_BEGINNER";
	public const string achievementSmartInClassicMix = "ACHIEVEMENT_SMART_IN_CLASSIC_MIX";
	public const string achievementPerfectWorkInClassicMix = "ACHIEVEMENT_PERFECT_WORK_IN_CLASSIC_MIX";

	/// <summary>
	/// Paired by index with colorKeys; FakeBlock and the palette page pick from this table by
	/// index.
	/// </summary>
	public static readonly Color[] classic12Colors = {
		new Color(0.90f, 0.12f, 0.12f),
		new Color(0.10f, 0.62f, 0.20f),
		new Color(0.12f, 0.30f, 0.90f),
		new Color(0.95f, 0.82f, 0.05f),
		new Color(1.00f, 0.50f, 0.00f),
		new Color(0.55f, 0.15f, 0.70f),
		new Color(1.00f, 0.45f, 0.70f),
		new Color(0.50f, 0.25f, 0.08f),
		new Color(0.00f, 0.00f, 0.00f),
		new Color(0.55f, 0.55f, 0.55f),
		new Color(0.05f, 0.75f, 0.75f),
		new Color(0.50f, 0.50f, 0.05f)
	};

	public static readonly string[] colorKeys = {
		"ColorRed", "ColorGreen", "ColorBlue", "ColorYellow", "ColorOrange", "ColorPurple",
		"ColorPink", "ColorBrown", "ColorBlack", "ColorGray", "ColorTurquoise", "ColorOlive"
	};

	/// <summary>
	/// Each entry serves both as a sprite name and, after the "Figure" prefix, as a localization
	/// key such as FigureCircle.
	/// </summary>
	public static readonly string[] figureSprites = {
		"Circle", "Square", "Triangle", "Star", "Heart", "Rhombus"
	};

	public static readonly Color[] modeColors = {
		new Color(0.16f, 0.50f, 0.73f),
		new Color(0.56f, 0.27f, 0.68f),
		new Color(0.75f, 0.22f, 0.17f),
		new Color(0.90f, 0.49f, 0.13f),
		new Color(0.15f, 0.68f, 0.38f),
		new Color(0.09f, 0.63f, 0.52f)
	};

	public static readonly string[] modeKeys = {
		"ModeClassic", "ModeMegamind", "ModeTension", "ModeArcade", "ModeMegaArcade", "ModeClassicMix"
	};

	private static readonly string[] modeIds = {
		"CLASSIC", "MEGAMIND", "TENSION", "ARCADE", "MEGAARCADE", "CLASSICMIX"
	};

	/// <summary>
	/// Paired by index with typeTiles: type 2 gives the key Mode9x9 and 9 tiles.
	/// </summary>
	private static readonly string[] typeKeys = {
		"Mode4x4", "Mode6x6", "Mode9x9", "Mode12x12"
	};

	private static readonly int[] typeTiles = { 4, 6, 9, 12 };

	/// <summary>
	/// A one-shot flag: set by setFromGame and cleared by the first isFromGame.
	/// </summary>
	private static bool fromGame = false;

	/// <summary>
	/// Indexes classic12Colors by i; type is not consulted.
	/// </summary>
	public static Color getColorClassic(int type, int i)
	{
		return classic12Colors[i];
	}

	public static Color getColorMega(int i)
	{
		return classic12Colors[i];
	}

	public static string getColorClassicName(int i)
	{
		return Localization.Get(colorKeys[i]);
	}

	public static string getFigureSpriteName(int i)
	{
		return figureSprites[i];
	}

	public static string getFigureName(int i)
	{
		return Localization.Get("Figure" + figureSprites[i]);
	}

	public static Color getColorYesNo(bool right)
	{
		if (right) {
			return new Color(0.20f, 0.80f, 0.25f);
		}
		return new Color(0.90f, 0.20f, 0.20f);
	}

	public static string getModeName(int mode)
	{
		return Localization.Get(modeKeys[mode]);
	}

	/// <summary>
	/// The Megamind modes add "+3" to the key: mode 1 with type 0 gives Mode4x4+3.
	/// </summary>
	public static string getTypeName(int type, int mode)
	{
		if (mode == MEGAMIND_MODE || mode == MEGAARCADE_MODE) {
			return Localization.Get(typeKeys[type] + "+3");
		}
		return Localization.Get(typeKeys[type]);
	}

	public static int getTensionTimeSec()
	{
		return TENSION_TIME_SEC;
	}

	/// <summary>
	/// A missing preference reads as 0, so Madness is the default.
	/// </summary>
	public static bool isMadness()
	{
		return PlayerPrefs.GetInt(PREF_TIME_TENSION, 0) == 0;
	}

	public static string getTimeName()
	{
		if (isMadness()) {
			return Localization.Get("Madness");
		}
		return Localization.Get("Balance");
	}

	/// <summary>
	/// Sound is on by default.
	/// </summary>
	public static bool getSound()
	{
		return PlayerPrefs.GetInt(PREF_SOUND, 1) == 1;
	}

	public static void setSound(bool on)
	{
		SetInt(PREF_SOUND, on ? 1 : 0);
	}

	public static bool isFirstTimeLang()
	{
		return PlayerPrefs.GetInt(PREF_FIRST_TIME_LANG, 1) == 1;
	}

	public static void setLang(bool firstTime)
	{
		SetInt(PREF_FIRST_TIME_LANG, firstTime ? 1 : 0);
	}

	/// <summary>
	/// Returns true only on the first call ever, storing 1 so every later call returns false.
	/// </summary>
	public static bool isFirstGameLaunch()
	{
		if (PlayerPrefs.GetInt(PREF_FIRST_GAME_LAUNCH, 0) == 0) {
			SetInt(PREF_FIRST_GAME_LAUNCH, 1);
			return true;
		}
		return false;
	}

	public static int getRate()
	{
		return PlayerPrefs.GetInt(PREF_RATE, 0);
	}

	/// <summary>
	/// setRateUp adds one to the stored count and setRateLater resets it to 0.
	/// </summary>
	public static void setRateUp()
	{
		SetInt(PREF_RATE, getRate() + 1);
	}

	public static void setRateLater()
	{
		SetInt(PREF_RATE, 0);
	}

	public static bool useGameService()
	{
		return PlayerPrefs.GetInt(PREF_USE_GAME_SERVICE, 0) == 1;
	}

	public static void setUseGameService(bool use)
	{
		SetInt(PREF_USE_GAME_SERVICE, use ? 1 : 0);
	}

	/// <summary>
	/// Increments the stored total and returns the new value; the first call returns 1.
	/// </summary>
	public static int allPlayed()
	{
		int played = PlayerPrefs.GetInt(PREF_ALL_PLAYED, 0) + 1;
		SetInt(PREF_ALL_PLAYED, played);
		return played;
	}

	/// <summary>
	/// Counts calls in PlayerPrefs: the third, sixth, ninth and so on return true.
	/// </summary>
	public static bool showInter()
	{
		int count = PlayerPrefs.GetInt(PREF_INTER_COUNT, 0) + 1;
		SetInt(PREF_INTER_COUNT, count);
		return count % INTER_EVERY == 0;
	}

	public static void setFromGame()
	{
		fromGame = true;
	}

	/// <summary>
	/// Reports the flag and clears it, so a second call returns false.
	/// </summary>
	public static bool isFromGame()
	{
		bool result = fromGame;
		fromGame = false;
		return result;
	}

	public static int getHighScore(int mode, int type)
	{
		return PlayerPrefs.GetInt(ScoreKey("HighScore", mode, type), 0);
	}

	public static float getAverageSpeedScore(int mode, int type)
	{
		return PlayerPrefs.GetFloat(ScoreKey("AverageSpeed", mode, type), 0f);
	}

	/// <summary>
	/// Writes both values unconditionally; the comparison with the old best is left to the caller.
	/// </summary>
	public static void SaveHighScore(int mode, int type, int score, float averageSpeed)
	{
		PlayerPrefs.SetInt(ScoreKey("HighScore", mode, type), score);
		PlayerPrefs.SetFloat(ScoreKey("AverageSpeed", mode, type), averageSpeed);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Tension keys are built from the tile count and time setting without the mode: type 1 with
	/// madness reads HighScoreTension_6_MADNESS.
	/// </summary>
	public static int getHighScoreTension(int mode, int type, bool madness)
	{
		return PlayerPrefs.GetInt(TensionKey("HighScoreTension", type, madness), 0);
	}

	public static float getAverageSpeedScoreTension(int mode, int type, bool madness)
	{
		return PlayerPrefs.GetFloat(TensionKey("AverageSpeedTension", type, madness), 0f);
	}

	public static void SaveHighScoreTension(int mode, int type, int score, float averageSpeed, bool madness)
	{
		PlayerPrefs.SetInt(TensionKey("HighScoreTension", type, madness), score);
		PlayerPrefs.SetFloat(TensionKey("AverageSpeedTension", type, madness), averageSpeed);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Mode 0 with type 3 gives LEADERBOARD_POINTS_CLASSIC_12.
	/// </summary>
	public static string getPointsLeaderBoardId(int mode, int type)
	{
		return "LEADERBOARD_POINTS_" + modeIds[mode] + "_" + typeTiles[type];
	}

	public static string getBestReaction(int mode)
	{
		return "LEADERBOARD_REACTION_" + modeIds[mode];
	}

	public static string getPointsTensionLeaderBoardId(bool madness, int type)
	{
		return "LEADERBOARD_POINTS_TENSION_" + TimeId(madness) + "_" + typeTiles[type];
	}

	public static string getBestReactionTension(bool madness)
	{
		return "LEADERBOARD_REACTION_TENSION_" + TimeId(madness);
	}

	private static string TimeId(bool madness)
	{
		return madness ? "MADNESS" : "BALANCE";
	}

	/// <summary>
	/// Mode 3 with type 0 gives HighScore_ARCADE_4.
	/// </summary>
	private static string ScoreKey(string kind, int mode, int type)
	{
		return kind + "_" + modeIds[mode] + "_" + typeTiles[type];
	}

	private static string TensionKey(string kind, int type, bool madness)
	{
		return kind + "_" + typeTiles[type] + "_" + TimeId(madness);
	}

	/// <summary>
	/// Saves right after each write so a value survives an abrupt exit.
	/// </summary>
	private static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
