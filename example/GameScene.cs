// The start: builds the game scene in code, as Unity would load it, and fills the scripts' fields.
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Creates the GameController object, then every piece of the game UI, assigning each to a
	/// controller field and leaving almost all of it inactive so the controller decides what shows.
	/// Creation order matters for Host.Covered: a Dim sprite takes the taps of every button created
	/// before it. So the pause panel, made after the tiles and the pause button, blocks them while
	/// it is active. The dark background, made later still, blocks the pause panel's buttons too.
	/// The how-to-play pages come last and stay tappable above it.
	/// </summary>
	public static void Build()
	{
		GameObject main = new GameObject("GameController");
		GameController game = main.AddComponent<GameController>();

		// Twelve tiles, each a 300x300 Tile sprite carrying its figure, word, result mark, time
		// bar and its own yes/no buttons.
		game.blocks = new GameBlock[12];
		for (int i = 0; i < 12; i++) {
			GameObject tile = Host.Sprite("Tile" + i, null, 0f, 0f, "Tile", 300, 300).gameObject;
			GameBlock block = tile.AddComponent<GameBlock>();
			block.figureSprite = Host.Sprite("Tile" + i + "Figure", tile.transform, 0f, 40f, "", 100, 100);
			block.wordLabel = Host.Label("Tile" + i + "Word", tile.transform, 0f, 0f, "");
			block.mark = Host.Sprite("Tile" + i + "Mark", tile.transform, 0f, 0f, "", 100, 100);
			// The time bar starts at width 0 and is never deactivated here; GameBlock.TimeSlider
			// widens it later.
			block.timeBar = Host.Sprite("Tile" + i + "TimeBar", tile.transform, 0f, -110f, "TimeBar", 0, 8);
			// These buttons target the tile itself, so a tap sends Yes or No to the tile's
			// GameBlock, which posts the answer with the tile's id.
			block.yesButton = Host.LocalizedButton("Tile" + i + "Yes", tile.transform, 70f, -60f, tile, "Yes", "Yes");
			block.noButton = Host.LocalizedButton("Tile" + i + "No", tile.transform, -70f, -60f, tile, "No", "No");
			// Narrowed from Button's default 240 so the pair fits side by side: at x -70 and 70
			// they span -130..-10 and 10..130, inside the 300-wide tile.
			block.yesButton.GetComponent<UISprite>().width = 120;
			block.noButton.GetComponent<UISprite>().width = 120;
			block.yesButton.SetActive(false);
			block.noButton.SetActive(false);
			// Children are switched off one by one so that, once the controller activates the
			// tile, only the background shows until GameBlock fills it.
			block.figureSprite.gameObject.SetActive(false);
			block.wordLabel.gameObject.SetActive(false);
			block.mark.gameObject.SetActive(false);
			tile.SetActive(false);
			game.blocks[i] = block;
		}

		// Two shared answer sprites with no title label, made tappable through Tap; they send Yes
		// and No to the controller rather than to a tile.
		game.yesNoBtns = new GameObject[] {
			Host.Sprite("Yes", null, 0f, 0f, "Yes", 120, 120).gameObject,
			Host.Sprite("No", null, 0f, 0f, "No", 120, 120).gameObject
		};
		Tap(game.yesNoBtns[0], main, "Yes");
		Tap(game.yesNoBtns[1], main, "No");
		game.yesNoBtns[0].SetActive(false);
		game.yesNoBtns[1].SetActive(false);

		UILabel start = Host.LocalizedLabel("Start", null, 0f, 0f, "Start");
		start.color = Color.black;
		Tap(start.gameObject, main, "StartClicked");
		game.startLabel = start.gameObject;
		game.startLabel.SetActive(false);

		// Inactive returns the label it hid, so creating and hiding fit in one assignment.
		game.scoreLabel = Inactive(Host.Label("ScoreLabel", null, 0f, 320f, "0"));
		game.timeLabel = Inactive(Host.Label("TimeLabel", null, 0f, 280f, ""));
		game.tensionTimeOverLabel = Inactive(Host.Label("TensionTimeOverLabel", null, 0f, 0f, ""));

		game.pauseBtn = Host.Sprite("Pause", null, -590f, 310f, "Pause", 64, 64).gameObject;
		Tap(game.pauseBtn, main, "Pause");
		game.pauseBtn.SetActive(false);
		// Kept as a UISprite rather than a GameObject so the controller can change its sprite
		// name; it starts as MusicOn.
		game.soundBtn = Host.Sprite("Sound", null, 590f, 310f, "MusicOn", 64, 64);
		Tap(game.soundBtn.gameObject, main, "SoundSwitch");
		game.soundBtn.gameObject.SetActive(false);

		game.gameoverBg = Host.Sprite("GameOverBg", null, 0f, 0f, "GameOverBg", 1190, 630);
		game.gameoverBg.gameObject.SetActive(false);

		// The game-over container holds the title and three buttons shown with either result
		// group. overObject lists the container first, then the regular group, then the new-record
		// group.
		GameObject over = Host.Make("GameOver", null, 0f, 0f);
		game.overTitleLabel = Host.Label("OverTitle", over.transform, 0f, 250f, "");
		GameObject regular = Host.Make("RegularResults", over.transform, 0f, 0f);
		game.regularOverLabels = new UILabel[] {
			Host.Label("OverScore", regular.transform, -200f, 80f, ""),
			Host.Label("OverReaction", regular.transform, 200f, 80f, ""),
			Host.Label("OverBest", regular.transform, -200f, -40f, ""),
			Host.Label("OverBestReaction", regular.transform, 200f, -40f, "")
		};
		GameObject high = Host.Make("HighScoreResults", over.transform, 0f, 0f);
		Host.LocalizedLabel("NewRecord", high.transform, 0f, 140f, "NewRecord");
		game.highOverLabels = new UILabel[] {
			Host.Label("HighScore", high.transform, -200f, 40f, ""),
			Host.Label("HighReaction", high.transform, 200f, 40f, "")
		};
		Host.LocalizedButton("Restart", over.transform, -280f, -230f, main, "Restart", "Restart");
		Host.LocalizedButton("Menu", over.transform, 0f, -230f, main, "QuitToMenu", "Menu");
		game.shareBtn = Host.LocalizedButton("Share", over.transform, 280f, -230f, main, "Share", "Share");
		regular.SetActive(false);
		high.SetActive(false);
		over.SetActive(false);
		game.overObject = new GameObject[] { over, regular, high };

		// Its Resume button sends Pause to the controller, the same message as the pause sprite.
		// Its buttons are its children, so Covered does not let the panel block them.
		game.pausePanel = Host.Sprite("PausePanel", null, 0f, 0f, "Dim", 1280, 720).gameObject;
		game.pausePanel.GetComponent<UISprite>().color = Color.black;
		Host.LocalizedButton("Resume", game.pausePanel.transform, 0f, 150f, main, "Pause", "Resume");
		Host.LocalizedButton("Restart", game.pausePanel.transform, 0f, 50f, main, "Restart", "Restart");
		Host.LocalizedButton("Menu", game.pausePanel.transform, 0f, -50f, main, "QuitToMenu", "Menu");
		Host.LocalizedButton("HowToPlay", game.pausePanel.transform, 0f, -150f, main, "HowToPlay", "HowToPlay");
		game.pausePanel.SetActive(false);

		game.plusSound = new AudioClip("plusSound");
		game.minusSound = new AudioClip("minusSound");
		game.itsnotSound = new AudioClip("itsnotSound");
		game.dontStopSound = new AudioClip("dontStopSound");
		game.dontStopFinishSound = new AudioClip("dontStopFinishSound");
		game.newRecordSound = new AudioClip("newRecordSound");

		// Built with a null target, so the ten boxes are plain labelled sprites with nothing to
		// tap.
		game.fakeMenu = Host.Make("FakeMenu", null, 0f, 0f);
		game.boxes = MenuScene.BuildBoxes(game.fakeMenu.transform, null);
		game.fakeMenu.SetActive(false);

		game.darkBg = Host.Sprite("DarkBg", null, 0f, 0f, "Dim", 1280, 720).gameObject;
		game.darkBg.GetComponent<UISprite>().color = Color.black;
		game.darkBg.SetActive(false);

		// The pages wait at y 850, outside what OnScreen accepts, so their buttons are not
		// tappable until moved; HowNext and HowClose go to the controller.
		GameObject[] pages = MenuScene.BuildHowToPlay(main, out game.leftFakeBlock, out game.rightFakeBlock);
		game.howtoplayMenu = pages[0];
		game.howtoplayMenu2 = pages[1];
		game.howtoplayMenu3 = pages[2];
	}

	/// <summary>
	/// Attaches the TapButton that Host's tap command looks up by object name; the tap then calls
	/// SendMessage(method) on target.
	/// </summary>
	static void Tap(GameObject go, GameObject target, string method)
	{
		TapButton button = go.AddComponent<TapButton>();
		button.target = target;
		button.method = method;
	}

	static UILabel Inactive(UILabel label)
	{
		label.gameObject.SetActive(false);
		return label;
	}
}
