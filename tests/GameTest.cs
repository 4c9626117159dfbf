using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes the start builds, in a temporary data folder, through the start's commands.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for every test, so each test gets its own folder and PlayerPrefs
	/// saved by one test never reach another.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "smarty-tiles-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Engine.DataPath = dataPath;
		Host.RegisterScenes();
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(dataPath, true);
	}

	// As the start does: the menu scene and its first frame.
	protected void Launch()
	{
		GlobalVar.isFromGame();
		Engine.LoadScene(GlobalVar.SCENE_MENU);
		Engine.Frame();
	}

	protected string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) {
			// Only the last command's output is returned, so callers put "show" last.
			output = Host.Run(command);
		}
		return output;
	}

	protected static bool Printed(string text)
	{
		// Any line printed since the last reset counts, so this cannot tell which game or screen
		// printed it.
		return Engine.Output.Any(line => line.Contains(text));
	}

	protected static T Get<T>(string name) where T : class
	{
		GameObject go = Host.Find(name);
		// Null when no object has that name, which lets tests assert that a panel or button is
		// gone.
		return go == null ? null : go.GetComponent<T>();
	}

	// A new launch of the program: PlayerPrefs are read back from the data folder.
	protected void Relaunch()
	{
		Engine.Reset();
		Engine.DataPath = dataPath;
		Launch();
		// One second more lets the menu boxes finish flying in, after which they can be tapped.
		Run("wait 1");
	}

	// Opens a Tension game of the time kind's grid button (Grid1 Madness, Grid2 Balance), 4 tiles.
	protected void Tension(string kind)
	{
		GlobalVar.isFirstGameLaunch();
		Launch();
		Run("wait 1", "tap Tension", "wait 1", "tap " + kind, "wait 1", "tap TensionGrid1", "wait 1", "wait 1");
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
	}

	// Opens a game from the menu as a player does, past the first game's how-to-play.
	protected void Play(string mode, string grid)
	{
		GlobalVar.isFirstGameLaunch();
		Launch();
		Run("wait 1", "tap " + mode, "wait 1", "tap " + grid, "wait 1", "wait 1");
		Assert.Equal(GlobalVar.SCENE_GAME, Application.loadedLevel);
	}

	// The tiles showing a word, and whether each word names what its tile shows, judged from the tile's widgets.
	protected static GameBlock[] LiveTiles()
	{
		// Tiles whose word label is hidden are left out, so in modes answered with the shared
		// Yes/No buttons only the tile being asked about is returned.
		return Engine.Objects.Select(go => go.GetComponent<GameBlock>()).Where(b => b != null && b.wordLabel.gameObject.activeInHierarchy).ToArray();
	}

	protected static bool Matches(GameBlock tile)
	{
		if (tile.figureSprite.gameObject.activeSelf) {
			return GlobalVar.getFigureName(Array.IndexOf(GlobalVar.figureSprites, tile.figureSprite.spriteName)) == tile.wordLabel.text;
		}
		// A colour tile is judged by exact equality of its sprite colour with a palette entry.
		int colour = Array.IndexOf(GlobalVar.classic12Colors, tile.GetComponent<UISprite>().color);
		return GlobalVar.getColorClassicName(colour) == tile.wordLabel.text;
	}

	// Answers the one live tile with the Yes/No buttons, right or wrong.
	protected void Answer(bool right)
	{
		// Single fails the test unless exactly one tile shows a word.
		GameBlock tile = LiveTiles().Single();
		Run("tap " + (Matches(tile) == right ? "Yes" : "No"));
	}
}
