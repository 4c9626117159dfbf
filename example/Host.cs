// The start: runs the typed commands (show, tap, back, wait, pause, resume) on the scenes, as the device and NGUI would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Maps scene indices to build methods so that Engine.LoadScene with an index runs the matching
	/// Build.
	/// </summary>
	public static void RegisterScenes()
	{
		Engine.RegisterScene(GlobalVar.SCENE_MENU, MenuScene.Build);
		Engine.RegisterScene(GlobalVar.SCENE_GAME, GameScene.Build);
	}

	/// <summary>
	/// Splits the trimmed line at its first space: "wait 0.5" gives command "wait" and argument
	/// "0.5". Empty input returns at once and an unknown command returns before Engine.Frame. Every
	/// other command, even a failed tap, advances one frame.
	/// </summary>
	public static string Run(string line)
	{
		line = line.Trim();
		if (line == "") {
			return "";
		}
		string command = line;
		string arg = "";
		int space = line.IndexOf(' ');
		if (space > 0) {
			command = line.Substring(0, space);
			arg = line.Substring(space + 1).Trim();
		}
		string output = "";
		switch (command) {
			case "show":
				output = Show();
				break;
			case "tap":
				TapButton button = FindButton(arg);
				if (button != null) {
					// SendMessage invokes the named method on any component of the target object.
					button.target.SendMessage(button.method);
				} else {
					output = "no button " + arg;
				}
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				break;
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse with a dot whatever the machine's
				// locale.
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
					Engine.Wait(seconds);
				} else {
					output = "usage: wait SECONDS";
				}
				break;
			case "pause":
				// These simulate the app losing and regaining focus, not the in-game pause button.
				Engine.ApplicationPause(true);
				break;
			case "resume":
				Engine.ApplicationPause(false);
				break;
			default:
				output = "unknown command: " + command;
				Console.WriteLine(output);
				return output;
		}
		if (output != "") {
			Console.WriteLine(output);
		}
		Engine.Frame();
		return output;
	}

	/// <summary>
	/// Returns the first active match in Engine.Objects order, or null when no object of that name
	/// is active.
	/// </summary>
	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.Objects) {
			if (go.name == name && go.activeInHierarchy) {
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// Writes one line per visible label and per visible sprite, so an object with both gives two
	/// lines, then the tappable button names. Example: label ScoreLabel "12" #000000.
	/// </summary>
	static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy || !OnScreen(go)) {
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) {
				// Newlines in label text are escaped so each entry stays on a single line.
				text.Append("label " + go.name + " \"" + label.text.Replace("\n", "\\n") + "\" " + Hex(label.color) + "\n");
			}
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) {
				// An empty sprite name is written as "-" so the fields stay space-separated.
				string spriteName = sprite.spriteName == "" ? "-" : sprite.spriteName;
				text.Append("sprite " + go.name + " " + spriteName + " " + Hex(sprite.color) + " " + sprite.width + "x" + sprite.height + "\n");
			}
		}
		List<string> names = new List<string>();
		foreach (TapButton button in Buttons()) {
			names.Add(button.gameObject.name);
		}
		text.Append("buttons:" + (names.Count > 0 ? " " + string.Join(", ", names) : ""));
		return text.ToString();
	}

	static List<TapButton> Buttons()
	{
		List<TapButton> buttons = new List<TapButton>();
		// Copied into a list so Covered can scan by index the objects created after each button.
		List<GameObject> objects = new List<GameObject>(Engine.Objects);
		for (int i = 0; i < objects.Count; i++) {
			TapButton button = objects[i].GetComponent<TapButton>();
			if (button != null && objects[i].activeInHierarchy && OnScreen(objects[i]) && !Covered(objects, i)) {
				buttons.Add(button);
			}
		}
		return buttons;
	}

	// The scenes are built in depth order: an active, on-screen full-screen dim made after the button, and not
	// its ancestor, takes its taps, as NGUI sends a tap to the topmost collider.
	static bool Covered(List<GameObject> objects, int index)
	{
		for (int i = index + 1; i < objects.Count; i++) {
			UISprite dim = objects[i].GetComponent<UISprite>();
			if (dim != null && dim.spriteName == "Dim" && objects[i].activeInHierarchy && OnScreen(objects[i]) && !IsAncestor(objects[i].transform, objects[index].transform)) {
				return true;
			}
		}
		return false;
	}

	static bool IsAncestor(Transform ancestor, Transform t)
	{
		for (; t != null; t = t.parent) {
			if (t == ancestor) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Names repeat across panels, for example Restart, HowClose and HowNext. The first tappable
	/// match in creation order wins.
	/// </summary>
	static TapButton FindButton(string name)
	{
		foreach (TapButton button in Buttons()) {
			if (button.gameObject.name == name) {
				return button;
			}
		}
		return null;
	}

	static bool OnScreen(GameObject go)
	{
		Vector3 p = go.transform.position;
		// The visible width is scaled from the fixed 720 height: a 1920x1080 screen gives
		// 1920*720/1080/2 = 640, so the test is |x| <= 640 and |y| <= 360. It uses the world
		// position, so a panel at y 850 and everything on it count as off screen.
		float halfWidth = (float)Screen.width * GlobalVar.FIXED_HEIGHT / Screen.height / 2f;
		return Math.Abs(p.x) <= halfWidth && Math.Abs(p.y) <= GlobalVar.FIXED_HEIGHT / 2f;
	}

	static string Hex(Color c)
	{
		return "#" + Byte(c.r) + Byte(c.g) + Byte(c.b);
	}

	static string Byte(float f)
	{
		// Scales a 0..1 channel to a two-digit hex byte: 0.5 gives 127.5, which Math.Round takes
		// to 128, written "80". Out-of-range values clamp to 00 or FF.
		return Math.Max(0, Math.Min(255, (int)Math.Round(f * 255f))).ToString("X2");
	}

	internal static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			// The parent is set before localPosition, so x and y are relative to the parent.
			go.transform.parent = parent;
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	internal static UISprite Sprite(string name, Transform parent, float x, float y, string spriteName, int width, int height)
	{
		UISprite sprite = Make(name, parent, x, y).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.width = width;
		sprite.height = height;
		return sprite;
	}

	internal static UILabel Label(string name, Transform parent, float x, float y, string text)
	{
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A label with a localization key: saved in the scene in the language kept, it takes its text again when the
	// scene starts (the first launch picks the language in MainMenuController.Awake).
	internal static UILabel LocalizedLabel(string name, Transform parent, float x, float y, string key)
	{
		UILabel label = Label(name, parent, x, y, Localization.Get(key));
		label.gameObject.AddComponent<Localize>().key = key;
		return label;
	}

	// A button whose title has a localization key.
	internal static GameObject LocalizedButton(string name, Transform parent, float x, float y, GameObject target, string method, string key)
	{
		GameObject go = Button(name, parent, x, y, target, method, Localization.Get(key));
		// Child 0 is the title label that Button adds.
		go.transform.GetChild(0).gameObject.AddComponent<Localize>().key = key;
		return go;
	}

	/// <summary>
	/// A 240x80 Button sprite with a TapButton. A null title adds no label, while an empty title
	/// still adds one; the mode grids rely on that to get a label to fill.
	/// </summary>
	internal static GameObject Button(string name, Transform parent, float x, float y, GameObject target, string method, string title)
	{
		GameObject go = Sprite(name, parent, x, y, "Button", 240, 80).gameObject;
		TapButton button = go.AddComponent<TapButton>();
		button.target = target;
		button.method = method;
		if (title != null) {
			Label(name + "Label", go.transform, 0f, 0f, title).color = Color.black;
		}
		return go;
	}
}
