/*
 * Plays whole games through the host's text commands and checks each mode from outside: the tiles,
 * buttons and banner per mode and grid, scoring and timeouts in Classic, Megamind, Tension,
 * Arcade, MegaArcade and ClassicMix, and what game over, pause, restart, share, how-to-play and
 * the sound switch leave behind. Each test starts from GameTest's reset engine and data folder,
 * opens a game with Play or Tension, and then drives it with tap, wait, back, pause and resume
 * commands. Results are read from widgets found by name, from printed lines such as [ads] or
 * [sound], and from records kept by GlobalVar.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameJobsTests : GameTest
{
	/// <summary>
	/// The twelve colour words and the words for figure indices 0 to 5, taken in the current
	/// language, are what a tile's word label may show.
	/// </summary>
	static readonly string[] colours = Enumerable.Range(0, 12).Select(GlobalVar.getColorClassicName).ToArray();
	static readonly string[] figures = Enumerable.Range(0, 6).Select(GlobalVar.getFigureName).ToArray();

	// Answers one tile with its own buttons.
	void Tap(GameBlock tile, bool right)
	{
		// The button name is the tile's name followed by Yes or No. Yes is chosen when "word
		// matches" equals the wanted rightness, so a tile whose word does not match, answered
		// right, gets No.
		Run("tap " + tile.name + (Matches(tile) == right ? "Yes" : "No"));
	}

	/// <summary>
	/// Starts the game and gives that many right answers on the shared Yes/No buttons, then one
	/// wrong one. The trailing three-second wait lets the game reach its game-over screen, which
	/// callers then inspect.
	/// </summary>
	void Lose(int right)
	{
		Run("tap Start");
		for (int i = 0; i < right; i++) {
			Answer(true);
		}
		Answer(false);
		Run("wait 3");
	}

	/// <summary>
	/// Each row gives a mode box, a grid button, the tile count expected, the buttons left once the
	/// first how-to-play is closed, and whether a banner is shown. Only the Classic row expects a
	/// banner, and Megamind has no shared Yes/No.
	/// </summary>
	[Theory]
	[InlineData("Classic", "Grid3", 9, "Yes, No, Start, Pause, Sound", true)]
	[InlineData("ClassicMix", "Grid2", 6, "Yes, No, Start, Pause, Sound", false)]
	[InlineData("Megamind", "Grid1", 4, "Start, Pause, Sound", false)]
	public void Job13_GameScreenLaysOutTilesButtonsBannerAndFirstHowToPlay(string mode, string grid, int tiles, string buttons, bool banner)
	{
		Launch();
		Run("wait 1", "tap " + mode, "wait 1", "tap " + grid, "wait 1", "wait 1");
		string screen = Run("show");
		// Counts the tile sprites in the show output. The positions check below then makes sure
		// that no two active tiles share a place.
		Assert.Equal(tiles, Regex.Matches(screen, @"sprite Tile\d+ Tile ").Count);
		GameBlock[] shown = Engine.Objects.Select(go => go.GetComponent<GameBlock>()).Where(b => b != null && b.gameObject.activeSelf).ToArray();
		Assert.Equal(tiles, shown.Select(b => b.transform.localPosition).Distinct().Count());
		Assert.Contains("label HowToPlayText", screen);
		// This is the first game, so how-to-play opens over it and only its two buttons are
		// tappable until HowClose.
		Assert.EndsWith("buttons: HowClose, HowNext", screen);
		Assert.EndsWith("buttons: " + buttons, Run("tap HowClose", "wait 1", "show"));
		Assert.Equal(banner, Printed("[ads] banner shown"));
	}

	[Fact]
	public void Job14_ClassicScoresSpeedsUpAndEndsOnTimeout()
	{
		Play("Classic", "Grid1");
		Run("tap Yes", "wait 0.5");
		GameBlock tile = LiveTiles().Single();
		Assert.Contains(tile.wordLabel.text, colours);
		Assert.Contains(tile.GetComponent<UISprite>().color, GlobalVar.classic12Colors);
		// Both widths are read half a second into a tile. The bar being wider after ten right
		// answers is what the test takes as the speed-up in its name.
		int bar = tile.timeBar.width;
		for (int i = 0; i < 10; i++) {
			Answer(true);
		}
		Assert.Equal("10", Get<UILabel>("ScoreLabel").text);
		Run("wait 0.5");
		Assert.True(LiveTiles().Single().timeBar.width > bar);
		Assert.False(Printed("itsnotSound"));
		// With no answer for four seconds the tile runs out, the timeout sound plays, and the
		// score of 10 becomes the shown high score.
		Run("wait 4");
		Assert.True(Printed("[sound] itsnotSound"));
		Assert.Equal("10", Get<UILabel>("HighScore").text);
	}

	/// <summary>
	/// Megamind has no shared Yes/No. Each round waits 3.2 s for tiles, records how many are live
	/// and answers each with its own buttons, until the score reaches 12 or 20 rounds pass.
	/// Distinct keeps the order of first appearance, so the live counts must first be 1, then 2,
	/// then 3.
	/// </summary>
	[Fact]
	public void Job15_MegamindShowsOneTwoThenThreeTilesAnsweredByTheirButtons()
	{
		Play("Megamind", "Grid1");
		Run("tap Start");
		Assert.Null(Host.Find("Yes"));
		List<int> counts = new List<int>();
		for (int round = 0; round < 20 && int.Parse(Get<UILabel>("ScoreLabel").text) < 12; round++) {
			Run("wait 3.2");
			GameBlock[] live = LiveTiles();
			counts.Add(live.Length);
			foreach (GameBlock tile in live) {
				Tap(tile, true);
			}
		}
		Assert.Equal(new[] { 1, 2, 3 }, counts.Distinct());
		// One wrong tap ends the game. The shown high score must equal the stored Grid1 Megamind
		// record.
		Tap(LiveTiles().First(), false);
		Run("wait 3");
		Assert.NotNull(Host.Find("GameOver"));
		Assert.Equal(Get<UILabel>("HighScore").text, GlobalVar.getHighScore(GlobalVar.MEGAMIND_MODE, 0).ToString());
	}

	/// <summary>
	/// This is Balance on four tiles. A right answer scores 1 and tints the score with the yes
	/// colour, and a wrong one takes it back to 0 in the no colour. After that the game is left
	/// unanswered: first the warning label appears, then the pause panel, and finally the round's
	/// end.
	/// </summary>
	[Fact]
	public void Job16_TensionCountsRightWrongTimeoutsAndTimeUp()
	{
		Tension("Grid2");
		Run("tap Start");
		Answer(true);
		Assert.Equal("1", Get<UILabel>("ScoreLabel").text);
		Assert.Equal(GlobalVar.getColorYesNo(true), Get<UILabel>("ScoreLabel").color);
		Run("wait 0.4");
		Answer(false);
		Assert.Equal("0", Get<UILabel>("ScoreLabel").text);
		Assert.Equal(GlobalVar.getColorYesNo(false), Get<UILabel>("ScoreLabel").color);
		Run("wait 0.4");
		Answer(true);
		Run("wait 6.5");
		Assert.Equal("Start playing!", Get<UILabel>("TensionTimeOverLabel").text);
		Assert.Null(Host.Find("PausePanel"));
		Run("wait 2");
		Assert.NotNull(Host.Find("PausePanel"));
		// Each Resume lets idle timeouts bring the pause back, so the loop keeps resuming a second
		// at a time until the label reads Well done. The ?. covers frames where the label does not
		// exist, and the 300 tries bound the loop.
		for (int i = 0; i < 300 && Get<UILabel>("TensionTimeOverLabel")?.text != "Well done!"; i++) {
			Run("tap Resume", "wait 1");
		}
		Assert.Equal("Well done!", Get<UILabel>("TensionTimeOverLabel").text);
		Run("wait 2");
		Assert.Equal("1", Get<UILabel>("HighScore").text);
		// The record of 1 is kept under false, the Balance side, because the game was opened
		// through Grid2.
		Assert.Equal(1, GlobalVar.getHighScoreTension(GlobalVar.TENSION_MODE, 0, false));
		// A Madness game with no answer at all fails within 2.2 s of Start.
		Tension("Grid1");
		Run("tap Start", "wait 2.2");
		Assert.Equal("You failed!", Get<UILabel>("TensionTimeOverLabel").text);
	}

	[Fact]
	public void Job17_ArcadeBringsAFigureTileEveryFewTiles()
	{
		Play("Arcade", "Grid1");
		Run("tap Start");
		int colourTiles = 0;
		// Counts right answers on colour tiles until the single live tile shows a figure; the loop
		// stops after ten at most.
		while (colourTiles < 10 && !LiveTiles().Single().figureSprite.gameObject.activeSelf) {
			Assert.Contains(LiveTiles().Single().wordLabel.text, colours);
			Answer(true);
			colourTiles++;
		}
		// The first figure must come after three to five colour tiles, and a right answer on it
		// adds one more point.
		Assert.InRange(colourTiles, 3, 5);
		Assert.Contains(LiveTiles().Single().wordLabel.text, figures);
		Answer(true);
		Assert.Equal((colourTiles + 1).ToString(), Get<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void Job18_MegaArcadeBringsFigureTilesWithTheirOwnButtons()
	{
		Play("MegaArcade", "Grid1");
		Run("tap Start");
		Assert.Null(Host.Find("Yes"));
		// Answers every live tile right with its own buttons every 0.2 s, for up to ten rounds,
		// until some live tile shows a figure. Exactly one live tile may then show a figure, and
		// it must have its own Yes button visible.
		for (int i = 0; i < 10 && !LiveTiles().Any(t => t.figureSprite.gameObject.activeSelf); i++) {
			Run("wait 0.2");
			foreach (GameBlock tile in LiveTiles()) {
				Tap(tile, true);
			}
		}
		GameBlock figure = LiveTiles().Single(t => t.figureSprite.gameObject.activeSelf);
		Assert.Contains(figure.wordLabel.text, figures);
		Assert.True(figure.yesButton.activeSelf);
		int score = int.Parse(Get<UILabel>("ScoreLabel").text);
		Tap(figure, true);
		Assert.Equal((score + 1).ToString(), Get<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void Job19_ClassicMixWritesTheWordInAnotherColour()
	{
		// Each tile's word is in one of the classic colours but never in the tile's own colour.
		// Matches still judges by the tile colour, so eight right answers score 8.
		Play("ClassicMix", "Grid4");
		Run("tap Start");
		for (int i = 0; i < 8; i++) {
			GameBlock tile = LiveTiles().Single();
			Assert.Contains(tile.wordLabel.color, GlobalVar.classic12Colors);
			Assert.NotEqual(tile.GetComponent<UISprite>().color, tile.wordLabel.color);
			Answer(true);
		}
		Assert.Equal("8", Get<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void Job20_GameOverSavesRecordsReportsAndCountsGames()
	{
		// With the game service on, a first loss at 2 points is a new record. Its sound, the
		// leaderboard report and an achievement step are printed, and the Grid1 Classic record
		// becomes 2.
		GlobalVar.setUseGameService(true);
		Play("Classic", "Grid1");
		Lose(2);
		Assert.NotNull(Host.Find("NewRecord"));
		Assert.Equal("2", Get<UILabel>("HighScore").text);
		// The reaction is shown as seconds with three decimals, for example 0.512s.
		Assert.Matches(@"^\d+\.\d{3}s$", Get<UILabel>("HighReaction").text);
		Assert.True(Printed("[sound] newRecordSound"));
		Assert.True(Printed("score 2 reported to LEADERBOARD_POINTS_CLASSIC_4"));
		Assert.True(Printed("achievement ACHIEVEMENT_CLASSIC_BEGINNER incremented"));
		Assert.Equal(2, GlobalVar.getHighScore(GlobalVar.CLASSIC_MODE, 0));
		// About a second after game over, the Share button is expected to be scaled above 1.
		Run("wait 1.1");
		Assert.True(Host.Find("Share").transform.localScale.x > 1f);
		Run("tap Restart", "wait 1");
		Lose(1);
		Assert.Null(Host.Find("NewRecord"));
		Assert.Equal("1", Get<UILabel>("OverScore").text);
		Assert.Equal("2", Get<UILabel>("OverBest").text);
		// After two game overs no interstitial has been asked for. The third one requests it,
		// AdMob here answers with its failure event, and the game logs that event. AllPlayed then
		// counts 3 games.
		Assert.False(Printed("interstitial"));
		Run("tap Restart", "wait 1");
		Lose(0);
		Assert.True(Printed("[ads] interstitial requested"));
		Assert.True(Printed("[log] interstitialFailedToReceiveAdEvent: no ad"));
		Assert.Equal(3, PlayerPrefs.GetInt("AllPlayed"));
	}

	[Fact]
	public void Job21_PauseStopsTheGameUntilResume()
	{
		Play("Classic", "Grid1");
		// Five paused seconds must pass without the timeout sound, and after Resume a right answer
		// still scores.
		Run("tap Start", "tap Pause", "wait 5");
		Assert.NotNull(Host.Find("PausePanel"));
		Assert.False(Printed("itsnotSound"));
		Run("tap Resume");
		Assert.Null(Host.Find("PausePanel"));
		Answer(true);
		Assert.Equal("1", Get<UILabel>("ScoreLabel").text);
		// The back key also opens the pause panel.
		Run("back");
		Assert.NotNull(Host.Find("PausePanel"));
		// After Resume closes the panel, the pause command acts as the app going to the
		// background. The panel must come back, and the banner's removal must be the last printed
		// line; resume then shows the banner again.
		Run("tap Resume", "pause");
		Assert.NotNull(Host.Find("PausePanel"));
		Assert.Equal("[ads] banner removed", Engine.Output.Last());
		Run("resume");
		Assert.StartsWith("[ads] banner shown", Engine.Output.Last());
		Run("pause");
		Assert.NotNull(Host.Find("PausePanel"));
	}

	[Fact]
	public void Job22_RestartReloadsAndMenuReturnsWithoutIntro()
	{
		Play("Classic", "Grid1");
		Run("tap Start");
		Answer(true);
		// Restart reloads the game scene to its state before Start: Start is shown, there is no
		// score label and there are no live tiles.
		Run("tap Pause", "tap Restart", "wait 1");
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
		Assert.NotNull(Host.Find("Start"));
		Assert.Null(Host.Find("ScoreLabel"));
		Assert.Empty(LiveTiles());
		Lose(0);
		Run("back");
		Assert.NotNull(Host.Find("FakeMenu"));
		// Back from game over shows FakeMenu first; this loop waits in short frames, at most 60,
		// for the menu scene.
		for (int i = 0; i < 60 && Application.loadedLevel != GlobalVar.SCENE_MENU; i++) {
			Run("wait 0.03");
		}
		Run("wait 0.03");
		// The Classic box's position one frame into the menu must equal its position a second
		// later. That means the boxes do not fly in on a return from a game.
		Vector3 box = Host.Find("Classic").transform.localPosition;
		Run("wait 1");
		Assert.Equal(GlobalVar.SCENE_MENU, Application.loadedLevel);
		Assert.Equal(box, Host.Find("Classic").transform.localPosition);
	}

	[Fact]
	public void Job23_ShareSavesAScreenshotAndSendsTheResult()
	{
		Play("Classic", "Grid1");
		Lose(2);
		Run("tap Share", "wait 0.1");
		// Exactly one screenshot may be in the data folder, and its first four bytes are compared.
		// The intent must carry the result text and that file as its stream.
		string png = Directory.GetFiles(dataPath, "*.png").Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
		Assert.True(Printed("action=android.intent.action.SEND"));
		Assert.True(Printed("text=I scored 2 points in Smarty Tiles, Classic mode, with an average reaction of "));
		Assert.True(Printed("stream=file://" + png));
		Run("tap Restart", "wait 1");
		Lose(0);
		Run("tap Share", "wait 0.1");
		// A 0-point game still shares, with an average reaction of 0.000 s.
		Assert.True(Printed("text=I scored 0 points in Smarty Tiles, Classic mode, with an average reaction of 0.000 s!"));
	}

	[Fact]
	public void Job24_HowToPlayInGameOpensPagesAndCloses()
	{
		Play("Classic", "Grid1");
		// Opened from the pause panel, how-to-play pages from text to colours to figures, and
		// closing it returns to the panel with Resume.
		Run("tap Pause", "tap HowToPlay", "wait 0.5");
		Assert.Contains("label HowToPlayText", Run("show"));
		Run("tap HowNext", "wait 1");
		Assert.Contains("label Color0Label", Run("show"));
		Run("tap HowNext", "wait 1");
		Assert.Contains("label Figure0Label", Run("show"));
		Run("tap HowClose", "wait 0.5");
		string screen = Run("show");
		Assert.DoesNotContain("Figure0Label", screen);
		Assert.Contains("Resume", screen);
	}

	[Fact]
	public void Job25_SoundSwitchesAndIsKept()
	{
		Play("Classic", "Grid1");
		Run("tap Sound");
		Assert.Equal("MusicOff", Get<UISprite>("Sound").spriteName);
		Assert.Equal(0f, AudioListener.volume);
		// Resetting the engine while keeping the data folder acts as a new launch. The sound-off
		// choice must survive it, and tapping Sound again restores full volume and the stored
		// setting.
		Engine.Reset();
		Engine.DataPath = dataPath;
		Play("Classic", "Grid1");
		Assert.Equal("MusicOff", Get<UISprite>("Sound").spriteName);
		Assert.Equal(0f, AudioListener.volume);
		Run("tap Sound");
		Assert.Equal("MusicOn", Get<UISprite>("Sound").spriteName);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(GlobalVar.getSound());
	}
}
