/*
 * Checks game rules that hold across scenes and launches: localized colour and figure words, grid
 * names per mode, stored high scores, Classic tile timing, the idle timeouts of Tension's Balance
 * and Madness, tile refill, and when how-to-play opens. Like the other game tests, it builds on
 * GameTest, playing through commands and reading widgets. Current gives the one tile still waiting
 * for an answer, and Over tells whether the game-over background exists.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests : GameTest
{
	static GameBlock Current()
	{
		// This is the live tile without a result mark. Single throws unless exactly one such tile
		// exists.
		return LiveTiles().Single(t => !t.mark.gameObject.activeSelf);
	}

	static bool Over()
	{
		return Host.Find("GameOverBg") != null;
	}

	[Fact]
	public void ColourAndFigureWordsAgreeInEveryLanguage()
	{
		// Takes the language names from the header of the localization file; ten are expected. Get
		// returns the key itself for a missing word, so words starting with Color or Figure would
		// mean untranslated keys.
		string header = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt")).First();
		string[] languages = header.Split(',').Skip(1).Select(l => l.Trim()).ToArray();
		Assert.Equal(10, languages.Length);
		Assert.Equal("NoSuchKey", Localization.Get("NoSuchKey"));
		foreach (string language in languages) {
			Localization.language = language;
			string[] colours = Enumerable.Range(0, 12).Select(GlobalVar.getColorClassicName).ToArray();
			string[] figures = Enumerable.Range(0, GlobalVar.figureSprites.Length).Select(GlobalVar.getFigureName).ToArray();
			Assert.Equal(12, colours.Distinct().Count());
			Assert.Equal(figures.Length, figures.Distinct().Count());
			Assert.DoesNotContain(colours, w => w.StartsWith("Color"));
			Assert.DoesNotContain(figures, w => w.StartsWith("Figure"));
		}
		Localization.language = "English";
		// Each sampled colour is matched to the classic colour nearest by squared RGB distance;
		// for example, (1,0,0) against an exact red gives 0. That index must carry the English
		// word at the same place, and getColorClassic with 3 as its first argument must return the
		// same colour.
		Color[] seen = {
			new Color(1f, 0f, 0f), new Color(0f, 0.6f, 0f), new Color(0f, 0f, 1f), new Color(1f, 1f, 0f),
			new Color(1f, 0.55f, 0f), new Color(0.5f, 0f, 0.6f), new Color(1f, 0.4f, 0.7f), new Color(0.55f, 0.27f, 0.07f),
			new Color(0f, 0f, 0f), new Color(0.5f, 0.5f, 0.5f), new Color(0.25f, 0.88f, 0.82f), new Color(0.5f, 0.5f, 0f)
		};
		string[] english = { "Red", "Green", "Blue", "Yellow", "Orange", "Purple", "Pink", "Brown", "Black", "Gray", "Turquoise", "Olive" };
		for (int i = 0; i < 12; i++) {
			Color c = seen[i];
			int nearest = Enumerable.Range(0, 12).OrderBy(j => {
				Color k = GlobalVar.classic12Colors[j];
				return (k.r - c.r) * (k.r - c.r) + (k.g - c.g) * (k.g - c.g) + (k.b - c.b) * (k.b - c.b);
			}).First();
			Assert.Equal(english[i], GlobalVar.getColorClassicName(nearest));
			Assert.Equal(GlobalVar.classic12Colors[nearest], GlobalVar.getColorClassic(3, nearest));
		}
		Assert.Equal("Star", GlobalVar.getFigureName(Array.IndexOf(GlobalVar.figureSprites, "Star")));
	}

	[Fact]
	public void OnlyMegamindModesNameGridsPlusThree()
	{
		// Megamind and MegaArcade have three grid types and the other modes four. Only the mega
		// names end in " +3", and type 0 to 3 names start with 4, 6, 9 and 12.
		for (int mode = 0; mode < 6; mode++) {
			bool mega = mode == GlobalVar.MEGAMIND_MODE || mode == GlobalVar.MEGAARCADE_MODE;
			for (int type = 0; type < (mega ? 3 : 4); type++) {
				string name = GlobalVar.getTypeName(type, mode);
				Assert.Equal(mega, name.EndsWith(" +3"));
				Assert.StartsWith(new[] { "4 ", "6 ", "9 ", "12 " }[type], name);
			}
		}
	}

	[Fact]
	public void HighScoresKeptPerModeGridAndTimeKindAcrossLaunches()
	{
		// Stores a distinct score and speed for each mode and grid; for example, mode 2 grid 3
		// gets score 24 and speed 2.3. Tension records are stored separately for true and false,
		// and Relaunch then reads everything back from the data folder.
		for (int mode = 0; mode < 6; mode++) {
			for (int type = 0; type < 4; type++) {
				GlobalVar.SaveHighScore(mode, type, mode * 10 + type + 1, mode + type / 10f);
			}
		}
		for (int type = 0; type < 4; type++) {
			GlobalVar.SaveHighScoreTension(GlobalVar.TENSION_MODE, type, 100 + type, 1f, true);
			GlobalVar.SaveHighScoreTension(GlobalVar.TENSION_MODE, type, 200 + type, 2f, false);
		}
		Relaunch();
		for (int mode = 0; mode < 6; mode++) {
			for (int type = 0; type < 4; type++) {
				Assert.Equal(mode * 10 + type + 1, GlobalVar.getHighScore(mode, type));
				Assert.Equal(mode + type / 10f, GlobalVar.getAverageSpeedScore(mode, type), 4);
			}
		}
		for (int type = 0; type < 4; type++) {
			Assert.Equal(100 + type, GlobalVar.getHighScoreTension(GlobalVar.TENSION_MODE, type, true));
			Assert.Equal(200 + type, GlobalVar.getHighScoreTension(GlobalVar.TENSION_MODE, type, false));
			Assert.Equal(2f, GlobalVar.getAverageSpeedScoreTension(GlobalVar.TENSION_MODE, type, false));
		}
	}

	[Fact]
	public void ClassicTileTimeShrinksToMinimumAndTimeoutEndsGame()
	{
		Play("Classic", "Grid1");
		Run("tap Start");
		for (int i = 1; i < 10; i++) {
			Answer(true);
		}
		// Nine answers bring the tenth tile. It must still be unmarked 0.1 s before the starting
		// timeout less ten steps.
		Run(FormattableString.Invariant($"wait {GlobalVar.CLASSIC_TIMEOUT - 10 * GlobalVar.CLASSIC_TIMEOUT_STEP - 0.1f}"));
		Assert.False(Current().mark.gameObject.activeSelf);
		for (int i = 10; i < 40; i++) {
			Answer(true);
		}
		GameBlock tile = Current();
		int frames = 0;
		// Steps single frames, up to 90, until the tile gets its mark. After 39 answers the time
		// has reached its minimum, so the elapsed frame time must lie between CLASSIC_MIN_TIME and
		// 0.05 s above it.
		for (; !tile.mark.gameObject.activeSelf && frames < 90; frames++) {
			Run("wait 0");
		}
		Assert.InRange(frames * Time.deltaTime, GlobalVar.CLASSIC_MIN_TIME - 1e-3f, GlobalVar.CLASSIC_MIN_TIME + 0.05f);
		Assert.Equal("TimeOut", tile.mark.spriteName);
		Run("wait 2.1");
		Assert.True(Over());
		// All 39 answers were right: nine first, then thirty more.
		Assert.Equal(39, GlobalVar.getHighScore(GlobalVar.CLASSIC_MODE, 0));
	}

	[Fact]
	public void BalanceTimeoutsWarnThenPauseWithoutEnding()
	{
		Tension("Grid2");
		Run("tap Start");
		// Each 2.1 s wait lets one tile time out. The warning label may appear only at the
		// TENSION_MAX_TIMEOUT-th timeout and the Resume panel only after it, while the game never
		// ends.
		for (int i = 1; i <= GlobalVar.TENSION_MAX_TIMEOUT + 1; i++) {
			Run("wait 2.1");
			Assert.False(Over());
			bool warned = Host.Find("TensionTimeOverLabel") != null;
			Assert.Equal(i == GlobalVar.TENSION_MAX_TIMEOUT, warned);
			if (warned) {
				Assert.Equal("Start playing!", Get<UILabel>("TensionTimeOverLabel").text);
			}
			Assert.Equal(i > GlobalVar.TENSION_MAX_TIMEOUT, Run("show").Contains("Resume"));
		}
		int sounds = Engine.Output.Count(line => line.StartsWith("[sound]"));
		Run("tap Resume");
		// Resume plays no sound, and the timeout count starts again: the warning returns only at
		// the same count after it.
		Assert.Equal(sounds, Engine.Output.Count(line => line.StartsWith("[sound]")));
		for (int i = 1; i <= GlobalVar.TENSION_MAX_TIMEOUT; i++) {
			Run("wait 2.1");
			Assert.Equal(i == GlobalVar.TENSION_MAX_TIMEOUT, Host.Find("TensionTimeOverLabel") != null);
		}
		Assert.False(Over());
	}

	[Fact]
	public void MadnessTimeoutFailsAndKeepsItsOwnRecord()
	{
		Tension("Grid1");
		Run("tap Start");
		// A Madness timeout fails the run at once. Its score of 1 goes to the Madness record
		// (true), and the Balance record and the plain high score stay 0.
		Answer(true);
		Run("wait 2.1");
		Assert.Equal("You failed!", Get<UILabel>("TensionTimeOverLabel").text);
		Run("wait 2.1");
		Assert.True(Over());
		Assert.Equal("1", Get<UILabel>("HighScore").text);
		Assert.Equal(1, GlobalVar.getHighScoreTension(GlobalVar.TENSION_MODE, 0, true));
		Assert.Equal(0, GlobalVar.getHighScoreTension(GlobalVar.TENSION_MODE, 0, false));
		Assert.Equal(0, GlobalVar.getHighScore(GlobalVar.TENSION_MODE, 0));
	}

	[Fact]
	public void RefilledTileIsNotBlankedByItsEarlierAnswer()
	{
		Tension("Grid2");
		Run("tap Start");
		GameBlock older = null, last = null, now = null;
		// Keeps answering the unanswered tile until the tile answered two turns back comes up
		// again, that is, a tile refilled soon after it was answered. Half a second later it must
		// still show its word and no mark, while the tile answered just before has its word
		// hidden.
		for (int i = 0; i < 80; i++) {
			now = Current();
			if (now == older) {
				break;
			}
			Run("tap " + (Matches(now) ? "Yes" : "No"));
			older = last;
			last = now;
		}
		Assert.Same(older, now);
		Run("wait 0.5");
		Assert.True(now.wordLabel.gameObject.activeSelf);
		Assert.False(now.mark.gameObject.activeSelf);
		Assert.False(last.wordLabel.gameObject.activeSelf);
	}

	[Fact]
	public void HowToPlayOpensOnlyOnTheFirstGame()
	{
		// How-to-play opens on the first game only. It must not open after a restart, and not
		// after a relaunch that reads the kept settings back.
		string[] open = { "wait 1", "tap Classic", "wait 1", "tap Grid1", "wait 1", "wait 1" };
		Launch();
		Run(open);
		Assert.Contains("HowNext", Run("show"));
		Run("tap HowClose", "wait 1", "tap Pause", "tap Restart", "wait 1", "wait 1");
		Assert.DoesNotContain("HowNext", Run("show"));
		Relaunch();
		Run(open);
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
		Assert.DoesNotContain("HowNext", Run("show"));
	}
}
