// The start: builds the menu scene in code, as Unity would load it, and fills the scripts' fields.
using UnityEngine;

public static class MenuScene
{
	/// <summary>
	/// Parallel arrays: entry i of boxNames is the box object's name and entry i of boxMethods is
	/// the message its tap sends.
	/// </summary>
	static readonly string[] boxNames = { "Classic", "Megamind", "Tension", "Arcade", "MegaArcade", "ClassicMix", "Leaderboards", "Achievements", "Share", "More" };
	static readonly string[] boxMethods = { "ClassicModes", "MegamindModes", "TensionModes", "ArcadedModes", "Mega_ArcadeModes", "ClassicMixModes", "LeaderBoards", "Achivements", "Share", "MoreOpen" };
	/// <summary>
	/// The three language arrays are read with the same index, so all must keep the same length and
	/// order (twelve entries).
	/// </summary>
	static readonly string[] langNames = { "LangAuto", "LangEnglish", "LangGerman", "LangFrench", "LangSpanish", "LangPortuguese", "LangRussian", "LangPolish", "LangKorean", "LangJapanese", "LangLithuanian", "LanguagesBack" };
	static readonly string[] langMethods = { "LangAuto", "LangEnglish", "LangGerman", "LangFrance", "LangSpain", "LangPortuges", "LangRussian", "LangPoland", "LangKorean", "LangJapanese", "LangLithuania", "LanguagesClose" };
	/// <summary>
	/// Only the first and last entries act as localization keys; the language names are shown
	/// exactly as written.
	/// </summary>
	static readonly string[] langTitles = { "Auto", "English", "Deutsch", "Français", "Espanol", "Português", "Русский", "Polskie", "한국어", "日本語", "Lietuvių", "Back" };
	/// <summary>
	/// Keys for boxes 6 to 9; boxes 0 to 5 take GlobalVar.modeKeys.
	/// </summary>
	static readonly string[] boxKeys = { "Leaderboards", "Achievements", "Share", "More" };

	/// <summary>
	/// Creates the MainMenu object with its controller and builds every menu panel into its fields.
	/// Creation order sets which Dim blocks which buttons. MoreContainer, made after the boxes and
	/// the mode grids, blocks them while active. QuitBlock, made after the how-to-play pages,
	/// blocks every earlier button. The quit and rate dialogs are made afterwards and stay
	/// tappable.
	/// </summary>
	public static void Build()
	{
		GameObject main = new GameObject("MainMenu");
		MainMenuController menu = main.AddComponent<MainMenuController>();

		menu.dinFont = new GameObject("DinFont").AddComponent<UIFont>();
		menu.fonts = new Font[] { new Font("DIN"), new Font("DINLatin"), new Font("NanumGothic"), new Font("MSGothic") };

		menu.boxes = BuildBoxes(null, main);

		// The mode panel sits at x -1280, beyond the visible width, so its grid buttons are not
		// tappable until it moves.
		Modes modes = Host.Sprite("Modes", null, -1280f, 0f, "Box", 100, GlobalVar.FIXED_HEIGHT).gameObject.AddComponent<Modes>();
		modes.buttons = new UISprite[4];
		modes.labels = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			// Grid1 to Grid4 send Mode1 to Mode4. Each gets an empty title so a label child exists
			// for Modes to fill.
			GameObject grid = Host.Button("Grid" + (i + 1), modes.transform, 0f, 0f, main, "Mode" + (i + 1), "");
			modes.buttons[i] = grid.GetComponent<UISprite>();
			modes.labels[i] = grid.transform.GetChild(0).GetComponent<UILabel>();
		}
		// A separate, initially inactive container for the tension grids, which send their own
		// method names.
		modes.tensionMode = Host.Make("TensionMode", modes.transform, 0f, 0f);
		string[] tensionMethods = { "Mode1Tension", "Mode2Tension", "Mode3Tension", "Mode4Tenstion" };
		modes.tensionbuttons = new UISprite[4];
		modes.tensionlabels = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			GameObject grid = Host.Button("TensionGrid" + (i + 1), modes.tensionMode.transform, 0f, 0f, main, tensionMethods[i], "");
			modes.tensionbuttons[i] = grid.GetComponent<UISprite>();
			modes.tensionlabels[i] = grid.transform.GetChild(0).GetComponent<UILabel>();
		}
		modes.tensionMode.SetActive(false);
		menu.modes = modes;

		// A full-screen black Dim that blocks the boxes and mode grids while active.
		menu.moreContainer = Host.Sprite("MoreContainer", null, 0f, 0f, "Dim", 1280, 720).gameObject;
		menu.moreContainer.GetComponent<UISprite>().color = Color.black;
		menu.moreContainer.SetActive(false);

		// Panels are created active but above the screen.
		menu.moreMenu = Panel("MoreMenu");
		Host.LocalizedLabel("MoreTitle", menu.moreMenu.transform, 0f, 270f, "More").color = Color.black;
		Host.LocalizedButton("HowToPlay", menu.moreMenu.transform, 0f, 160f, main, "HowToPlay", "HowToPlay");
		Host.LocalizedButton("Languages", menu.moreMenu.transform, 0f, 60f, main, "Languages", "Languages");
		Host.LocalizedButton("About", menu.moreMenu.transform, 0f, -40f, main, "About", "About");
		Host.LocalizedButton("Rate", menu.moreMenu.transform, 0f, -140f, main, "RateGame", "Rate");
		Host.LocalizedButton("MoreBack", menu.moreMenu.transform, 0f, -260f, main, "MoreClose", "Back");

		menu.langMenu = Panel("LanguagesMenu");
		menu.langMenu.AddComponent<Sorter>();
		for (int i = 0; i < langNames.Length; i++) {
			// The Auto and Back entries take localized titles; the language names stay
			// unlocalized.
			if (i == 0 || i == langNames.Length - 1) {
				Host.LocalizedButton(langNames[i], menu.langMenu.transform, 0f, 0f, main, langMethods[i], langTitles[i]);
			} else {
				Host.Button(langNames[i], menu.langMenu.transform, 0f, 0f, main, langMethods[i], langTitles[i]);
			}
		}

		menu.aboutMenu = Panel("AboutMenu");
		Host.Label("AboutTitle", menu.aboutMenu.transform, 0f, 250f, "Smarty Tiles").color = Color.black;
		Host.LocalizedButton("Mail", menu.aboutMenu.transform, -300f, 100f, main, "SupportMail", "Mail");
		Host.Button("Facebook", menu.aboutMenu.transform, 0f, 100f, main, "Facebook", "Facebook");
		Host.Button("Gplus", menu.aboutMenu.transform, 300f, 100f, main, "Gplus", "Google+");
		Host.Button("Twitter", menu.aboutMenu.transform, -150f, -20f, main, "Twitter", "Twitter");
		Host.LocalizedButton("Web", menu.aboutMenu.transform, 150f, -20f, main, "Webpage", "Web");
		Host.LocalizedButton("AboutBack", menu.aboutMenu.transform, 0f, -250f, main, "AboutClose", "Back");

		GameObject[] pages = BuildHowToPlay(main, out menu.leftFakeBlock, out menu.rightFakeBlock);
		menu.howtoplayMenu = pages[0];
		menu.howtoplayMenu2 = pages[1];
		menu.howtoplayMenu3 = pages[2];

		// Made after the how-to-play pages, so when active it blocks them and every earlier
		// button.
		menu.quitBlock = Host.Sprite("QuitBlock", null, 0f, 0f, "Dim", 1280, 720).gameObject;
		menu.quitBlock.GetComponent<UISprite>().color = Color.black;
		menu.quitBlock.SetActive(false);

		// The quit and rate dialogs are created after QuitBlock, which keeps them tappable above
		// it; both wait at y 850.
		menu.quitMenu = Host.Sprite("QuitMenu", null, 0f, 850f, "Panel", 640, 320).gameObject;
		Host.LocalizedLabel("QuitText", menu.quitMenu.transform, 0f, 70f, "QuitText").color = Color.black;
		Host.LocalizedButton("QuitYes", menu.quitMenu.transform, -140f, -70f, main, "QuitBtn", "Yes");
		Host.LocalizedButton("QuitNo", menu.quitMenu.transform, 140f, -70f, main, "QuitNo", "No");

		menu.rateMenu = Host.Sprite("RateMenu", null, 0f, 850f, "Panel", 840, 320).gameObject;
		Host.LocalizedLabel("RateText", menu.rateMenu.transform, 0f, 70f, "RateText").color = Color.black;
		Host.LocalizedButton("RateNow", menu.rateMenu.transform, -260f, -70f, main, "RateFromDialog", "RateNow");
		Host.LocalizedButton("RateLater", menu.rateMenu.transform, 0f, -70f, main, "RateLater", "RateLater");
		Host.LocalizedButton("RateNo", menu.rateMenu.transform, 260f, -70f, main, "NoRate", "RateNo");

		menu.loadingSign = Host.Sprite("LoadingSign", null, 0f, 0f, "Loading", 120, 120).gameObject;
		menu.loadingSign.SetActive(false);
	}

	// The ten boxes of the menu; buttons when target is given, else plain (the game scene's fake menu).
	internal static GameObject[] BuildBoxes(Transform parent, GameObject target)
	{
		GameObject[] boxes = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			string key = i < 6 ? GlobalVar.modeKeys[i] : boxKeys[i - 6];
			if (target != null) {
				boxes[i] = Host.LocalizedButton(boxNames[i], parent, 0f, 0f, target, boxMethods[i], key);
			} else {
				boxes[i] = Host.Sprite(boxNames[i], parent, 0f, 0f, "Box", 100, 100).gameObject;
				Host.LocalizedLabel(boxNames[i] + "Label", boxes[i].transform, 0f, 0f, key).color = Color.black;
			}
			// Both branches end with the Box sprite name, replacing the Button sprite that
			// Host.Button sets.
			boxes[i].GetComponent<UISprite>().spriteName = "Box";
		}
		return boxes;
	}

	// The three how-to-play pages (waiting above the screen), with HowNext and HowClose sent to target.
	internal static GameObject[] BuildHowToPlay(GameObject target, out FakeBlock left, out FakeBlock right)
	{
		GameObject page = Panel("HowToPlayMenu");
		Host.LocalizedLabel("HowToPlayText", page.transform, 0f, 250f, "HowToPlayText").color = Color.black;
		left = FakeTile("LeftFakeBlock", page.transform, -220f);
		right = FakeTile("RightFakeBlock", page.transform, 220f);
		Host.LocalizedButton("HowClose", page.transform, -220f, -260f, target, "HowToPlayClose", "Close");
		Host.LocalizedButton("HowNext", page.transform, 220f, -260f, target, "HowStateNext", "Next");

		GameObject palette = Panel("HowToPlayMenu2");
		palette.AddComponent<Sorter>();
		// The loop runs over classic12Colors but also reads colorKeys at the same index, so
		// colorKeys must be at least as long.
		for (int i = 0; i < GlobalVar.classic12Colors.Length; i++) {
			UISprite swatch = Host.Sprite("Color" + i, palette.transform, 0f, 0f, "Tile", 160, 100);
			swatch.color = GlobalVar.classic12Colors[i];
			Host.LocalizedLabel("Color" + i + "Label", swatch.transform, 0f, 0f, GlobalVar.colorKeys[i]);
		}
		Host.LocalizedButton("HowClose", palette.transform, 0f, 0f, target, "HowToPlayClose", "Close");
		Host.LocalizedButton("HowNext", palette.transform, 0f, 0f, target, "HowStateNext", "Next");

		GameObject figures = Panel("HowToPlayMenu3");
		figures.AddComponent<Sorter>();
		for (int i = 0; i < GlobalVar.figureSprites.Length; i++) {
			UISprite figure = Host.Sprite("Figure" + i, figures.transform, 0f, 0f, GlobalVar.figureSprites[i], 100, 100);
			Host.LocalizedLabel("Figure" + i + "Label", figure.transform, 0f, -60f, "Figure" + GlobalVar.figureSprites[i]).color = Color.black;
		}
		Host.LocalizedButton("HowClose", figures.transform, 0f, 0f, target, "HowToPlayClose", "Close");
		Host.LocalizedButton("HowNext", figures.transform, 0f, 0f, target, "HowStateNext", "Next");

		return new GameObject[] { page, palette, figures };
	}

	/// <summary>
	/// A 260x260 tile at y 20 with a word label child; its FakeBlock changes the colour and word.
	/// </summary>
	static FakeBlock FakeTile(string name, Transform parent, float x)
	{
		GameObject go = Host.Sprite(name, parent, x, 20f, "Tile", 260, 260).gameObject;
		FakeBlock block = go.AddComponent<FakeBlock>();
		block.wordLabel = Host.Label(name + "Word", go.transform, 0f, 0f, "");
		return block;
	}

	// A menu that slides in from above: waits off screen at y 850, active.
	static GameObject Panel(string name)
	{
		// Integer arithmetic fills the screen less a margin: on 1280x720 the width is 720*1280/720
		// - 62 = 1218 and the height is 720 - 42 = 678.
		return Host.Sprite(name, null, 0f, 850f, "Panel", GlobalVar.FIXED_HEIGHT * Screen.width / Screen.height - 62, GlobalVar.FIXED_HEIGHT - 42).gameObject;
	}
}
