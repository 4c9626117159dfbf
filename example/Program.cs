// The start: loads the menu scene and plays it from the commands on standard input.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.InputEncoding = Encoding.UTF8;
		Host.RegisterScenes();
		Engine.LoadScene(GlobalVar.SCENE_MENU);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "exit") {
				break;
			}
			Host.Run(line);
			if (Engine.QuitRequested) {
				break;
			}
		}
	}
}
