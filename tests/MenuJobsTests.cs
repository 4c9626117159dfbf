/*
 * Drives the menu scene as a player does: mode boxes flying in and opening their grids, Tension's
 * time kinds, the More panel with languages, about, how-to-play, share and rate, leaderboards, and
 * the quit and rate dialogs. Tappable reads the button list at the end of the show output, so most
 * checks are about which buttons can be tapped after each step. Waits of a second let a slide or
 * fly-in finish first, and language tests set the UI culture through InCulture, which restores it
 * afterwards.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobsTests : GameTest
{
	string[] Tappable()
	{
		string shown = Run("show");
		// Takes the text after the last "buttons:" and splits it into trimmed names with empty
		// ones dropped; for example, "buttons: Yes, No" gives Yes and No.
		return shown.Substring(shown.LastIndexOf("buttons:") + 8).Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
	}

	void LaunchAfterWhenRateQuits()
	{
		// Adds WHEN_RATE to the rate count, as that many quits would, then relaunches so the rate
		// dialog is due.
		for (int i = 0; i < GlobalVar.WHEN_RATE; i++) {
			GlobalVar.setRateUp();
		}
		Relaunch();
	}

	void Open(string menu)
	{
		Run("tap More", "wait 1", "tap " + menu, "wait 1");
	}

	static string ClassicTitle()
	{
		return Get<UILabel>("ClassicLabel").text;
	}

	static void InCulture(string name, Action test)
	{
		// The saved culture is put back in finally, so a failing assertion does not leave another
		// culture for later tests.
		CultureInfo saved = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(name);
		try {
			test();
		} finally {
			CultureInfo.CurrentUICulture = saved;
		}
	}

	[Fact]
	public void Job01_MenuOpensFlyingInWithSavedSettings()
	{
		// Sound off and the game service on are saved before launch. The boxes are not tappable
		// until the fly-in second passes; after that, ten buttons show, the volume is 0, and
		// sign-in and the banner's removal are printed.
		GlobalVar.setSound(false);
		GlobalVar.setUseGameService(true);
		Launch();
		Assert.DoesNotContain("Classic", Tappable());
		Run("wait 1");
		Assert.Equal(10, Tappable().Length);
		Assert.Equal(356, Get<UISprite>("Classic").height);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Printed("[games] signed in"));
		Assert.True(Printed("[ads] banner removed"));
	}

	[Theory]
	[InlineData("Classic", 0, 4, "Mode4x4")]
	[InlineData("Megamind", 1, 3, "Mode4x4+3")]
	[InlineData("Tension", 2, 2, "Madness180")]
	[InlineData("Arcade", 3, 4, "Mode4x4")]
	[InlineData("MegaArcade", 4, 3, "Mode4x4+3")]
	[InlineData("ClassicMix", 5, 4, "Mode4x4")]
	public void Job02_ModeBoxSlidesInItsGridsAndBackClosesIt(string box, int mode, int grids, string first)
	{
		// Each row gives a mode box, its index into modeColors, its grid count and the key of its
		// first grid's label. Back must close the grids and bring the box back without opening the
		// quit dialog.
		Launch();
		Run("wait 1", "tap " + box, "wait 1");
		string[] shown = Tappable();
		Assert.Equal(grids, shown.Count(b => b.StartsWith("Grid")));
		Assert.DoesNotContain(box, shown);
		Assert.Equal(GlobalVar.modeColors[mode], Get<UISprite>("Grid1").color);
		Assert.Equal(Localization.Get(first), Get<UILabel>("Grid1Label").text);
		Run("back", "wait 1");
		shown = Tappable();
		Assert.DoesNotContain("Grid1", shown);
		Assert.Contains(box, shown);
		Assert.DoesNotContain("QuitYes", shown);
	}

	[Fact]
	public void Job03_GridFliesBoxesOutSavesChoiceAndLoadsGame()
	{
		Launch();
		// Tapping a grid starts the boxes flying out. At 0.2 s the menu is still loaded but the
		// boxes are gone; a second later the game scene holds nine tiles, and Arcade with grid
		// index 2 is saved.
		Run("wait 1", "tap Arcade", "wait 1", "tap Grid3", "wait 0.2");
		Assert.Equal(GlobalVar.SCENE_MENU, Application.loadedLevel);
		Assert.DoesNotContain("Classic", Tappable());
		Run("wait 1");
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
		Assert.Equal(GlobalVar.ARCADE_MODE, PlayerPrefs.GetInt(GlobalVar.PREF_MODE));
		Assert.Equal(2, PlayerPrefs.GetInt(GlobalVar.PREF_TYPE));
		Assert.Equal(9, Engine.Objects.Count(go => go.activeInHierarchy && go.GetComponent<GameBlock>() != null));
	}

	[Theory]
	[InlineData("Grid1", "Grid2", true)]
	[InlineData("Grid2", "Grid1", false)]
	public void Job04_TensionTimeKindOpensGridsInItsPlace(string kind, string other, bool madness)
	{
		// Madness is Grid1 and Balance Grid2. The tapped kind gives way to four TensionGrid
		// buttons while the other kind stays, and TensionGrid4 saves grid index 3.
		Launch();
		Run("wait 1", "tap Tension", "wait 1", "tap " + kind, "wait 1");
		string[] shown = Tappable();
		Assert.DoesNotContain(kind, shown);
		Assert.Contains(other, shown);
		Assert.Equal(4, shown.Count(b => b.StartsWith("TensionGrid")));
		Run("tap TensionGrid4", "wait 1");
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
		Assert.Equal(GlobalVar.TENSION_MODE, PlayerPrefs.GetInt(GlobalVar.PREF_MODE));
		Assert.Equal(3, PlayerPrefs.GetInt(GlobalVar.PREF_TYPE));
		Assert.Equal(madness, GlobalVar.isMadness());
	}

	[Fact]
	public void Job05_MoreOpensAndMoreBackOrBackCloses()
	{
		Launch();
		Run("wait 1", "tap More", "wait 1");
		Assert.Contains("Languages", Tappable());
		// While More is open, the mode boxes refuse taps. MoreBack and the back key both close it
		// without the quit dialog and remove MoreContainer.
		Assert.Equal("no button Classic", Run("tap Classic"));
		Run("tap MoreBack", "wait 1");
		Assert.DoesNotContain("Languages", Tappable());
		Run("tap More", "wait 1", "back", "wait 1");
		string[] shown = Tappable();
		Assert.DoesNotContain("Languages", shown);
		Assert.DoesNotContain("QuitYes", shown);
		Assert.Null(Get<UISprite>("MoreContainer"));
	}

	[Fact]
	public void Job06_PickedLanguageReloadsMenuAndIsKept()
	{
		InCulture("en-US", () => {
			Launch();
			Run("wait 1");
			Open("Languages");
			// Right after the language tap the boxes keep their height; only a second later do the
			// labels read German, with no loading sign left. The choice survives a relaunch,
			// including Tension's grid labels.
			Run("tap LangGerman");
			Assert.Equal(356, Get<UISprite>("Classic").height);
			Run("wait 1");
			Assert.Equal("Klassisch", ClassicTitle());
			Assert.Equal("Mehr", Get<UILabel>("MoreLabel").text);
			Assert.Null(Get<UISprite>("LoadingSign"));
			Relaunch();
			Assert.Equal("Klassisch", ClassicTitle());
			Run("tap Tension", "wait 1");
			Assert.Equal("Wahnsinn 180 s", Get<UILabel>("Grid1Label").text);
		});
	}

	[Fact]
	public void Job07_AboutOpensContactAddresses()
	{
		Launch();
		Run("wait 1");
		Open("About");
		// Each contact button prints its address as a url line: mail as a mailto, then the four
		// pages.
		Run("tap Mail", "tap Facebook", "tap Gplus", "tap Twitter", "tap Web");
		Assert.True(Printed("[url] mailto:" + GlobalVar.SUPPORT_EMAIL));
		foreach (string page in new[] { GlobalVar.FACEBOOK_PAGE, GlobalVar.GPLUS_PAGE, GlobalVar.TWITTER_PAGE, GlobalVar.WEB_PAGE }) {
			Assert.Contains("[url] " + page, Engine.Output);
		}
		Run("tap AboutBack", "wait 1");
		string[] shown = Tappable();
		Assert.Contains("About", shown);
		Assert.DoesNotContain("Mail", shown);
	}

	[Fact]
	public void Job08_HowToPlayPagesThroughAndClosesToMore()
	{
		Launch();
		Run("wait 1");
		Open("HowToPlay");
		string[] words = Enumerable.Range(0, 12).Select(GlobalVar.getColorClassicName).ToArray();
		// The first page's two sample tiles show colour words, the next pages show Color0 and then
		// Figure0 with the Circle sprite, and closing returns to More.
		Assert.Contains(Get<UILabel>("LeftFakeBlockWord").text, words);
		Assert.Contains(Get<UILabel>("RightFakeBlockWord").text, words);
		Run("tap HowNext", "wait 1");
		Assert.Contains("sprite Color0 ", Run("show"));
		Run("tap HowNext", "wait 1");
		Assert.Contains("sprite Figure0 Circle", Run("show"));
		Run("tap HowClose", "wait 1");
		string[] shown = Tappable();
		Assert.Contains("HowToPlay", shown);
		Assert.DoesNotContain("HowNext", shown);
	}

	[Fact]
	public void Job09_ShareSendsTextIntent()
	{
		Launch();
		Run("wait 1", "tap Share");
		// The menu's share sends plain text with the app name as subject and the localized
		// ShareMenuButton text.
		Assert.Contains("[intent] chooser=Select service:; action=android.intent.action.SEND; type=text/plain; subject=" + GlobalVar.APP_NAME + "; text=" + Localization.Get("ShareMenuButton"), Engine.Output);
	}

	[Fact]
	public void Job10_LeaderboardsSignsInFirstThenAchievementsShowsAtOnce()
	{
		Launch();
		Run("wait 1");
		// Nothing about the game service is printed at launch. The first Leaderboards tap signs in
		// before showing, and Achievements then shows with no second sign-in; the service setting
		// stays on.
		Assert.False(Printed("[games]"));
		Run("tap Leaderboards", "tap Achievements");
		string[] games = Engine.Output.Where(line => line.StartsWith("[games]")).ToArray();
		Assert.Equal(new[] { "[games] signed in as the local player", "[games] leaderboards: no scores", "[games] achievements: none" }, games);
		Assert.True(GlobalVar.useGameService());
	}

	[Fact]
	public void Job11_RateOpensStoreAndDialogComesAfterWhenRateQuits()
	{
		Launch();
		Run("wait 1");
		Open("Rate");
		// Rating from More opens the store link. For WHEN_RATE launches each quit adds to the
		// count without the dialog, the next launch shows RateNow, and tapping it opens the link
		// and closes the dialog.
		Assert.Contains("[url] " + GlobalVar.RATE_LINK, Engine.Output);
		for (int i = 0; i < GlobalVar.WHEN_RATE; i++) {
			Relaunch();
			Assert.DoesNotContain("RateNow", Tappable());
			Run("back", "wait 1", "tap QuitYes");
		}
		Relaunch();
		Run("tap RateNow", "wait 1");
		Assert.Contains("[url] " + GlobalVar.RATE_LINK, Engine.Output);
		Assert.DoesNotContain("RateNow", Tappable());
	}

	[Fact]
	public void Job12_BackOpensQuitDialogNoClosesYesCountsAndQuits()
	{
		Launch();
		// Back opens the quit dialog and QuitNo closes it. QuitYes adds one to the rate count,
		// requests a quit and prints it.
		Run("wait 1", "back", "wait 1");
		Assert.Contains("QuitNo", Tappable());
		Run("tap QuitNo", "wait 1");
		Assert.DoesNotContain("QuitNo", Tappable());
		Run("back", "wait 1", "tap QuitYes");
		Assert.Equal(1, GlobalVar.getRate());
		Assert.True(Engine.QuitRequested);
		Assert.True(Printed("[quit]"));
	}

	[Fact]
	public void FirstRunFollowsSystemLanguageAndLangAutoFollowsItAgain()
	{
		// With a French system culture, the first run is in French. Picking English and then
		// LangAuto follows the culture again, and a Russian culture after relaunch gives Russian.
		InCulture("fr-FR", () => {
			Launch();
			Run("wait 1");
			Assert.Equal("Classique", ClassicTitle());
			Open("Languages");
			Run("tap LangEnglish", "wait 1");
			Open("Languages");
			Run("tap LangAuto", "wait 1");
			Assert.Equal("Classique", ClassicTitle());
			CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
			Relaunch();
			Assert.Equal("Классика", ClassicTitle());
		});
	}

	[Theory]
	[InlineData("Megamind", "Grid3")]
	[InlineData("More", "MoreBack")]
	public void SecondBoxFirstSendsOpenModeBack(string box, string opened)
	{
		Launch();
		// With Classic's grids open, tapping another box or More first sends Classic back: its box
		// shows again, Grid4 is gone, and the newly opened part's button can be tapped.
		Run("wait 1", "tap Classic", "wait 1", "tap " + box, "wait 1");
		string screen = Run("show");
		Assert.Contains("sprite Classic ", screen);
		Assert.DoesNotContain("sprite Grid4 ", screen);
		Assert.Contains(opened, Tappable());
		Assert.Equal(356, Get<UISprite>("Arcade").height);
	}

	[Theory]
	[InlineData("tap RateLater")]
	[InlineData("back")]
	public void RateLaterStartsTheCountAgain(string later)
	{
		// RateLater and the back key both dismiss the due rate dialog, set the count to 0 and
		// leave the quit dialog closed.
		LaunchAfterWhenRateQuits();
		Run(later, "wait 1");
		Assert.Equal(0, GlobalVar.getRate());
		string[] shown = Tappable();
		Assert.DoesNotContain("RateLater", shown);
		Assert.DoesNotContain("QuitYes", shown);
	}

	[Theory]
	[InlineData("RateNow")]
	[InlineData("RateNo")]
	public void RateNowOrNoIsNotAskedAgain(string answer)
	{
		LaunchAfterWhenRateQuits();
		// After RateNow or RateNo, one more quit and a relaunch still bring no rate dialog.
		Run("tap " + answer, "wait 1", "back", "wait 1", "tap QuitYes");
		Relaunch();
		Assert.DoesNotContain("RateLater", Tappable());
	}
}
