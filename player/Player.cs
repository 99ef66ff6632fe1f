// The start: a console program that does the Unity player's part for these scripts, on the
// stand-in's engine side. It loads the scene named on its command line, runs frames, prints the
// screen's text when it changed and reads a line: a number or a caption clicks that button or
// toggle, an empty line runs a frame. End of input ends it.
using System;
using UnityEngine;

public static class Player {
	// The scenes of this project, each with its script.
	public static void AddScenes() {
		Engine.Scenes["selecttestScene"] = new Type[] { typeof(selecttest) };
		Engine.Scenes["ConfirmScene"] = new Type[] { typeof(Confirm) };
		Engine.Scenes["CopyrightScene"] = new Type[] { typeof(CopyrightScene) };
		Engine.Scenes["FinalScoreScene"] = new Type[] { typeof(FinalScoreCode) };
		Engine.Scenes["anasel"] = new Type[] { typeof(AnaSelCode) };
	}

	public static void Main(string[] args) {
		AddScenes();
		Engine.Start(args.Length > 0 ? args[0] : "selecttestScene");
		string scene = Engine.SceneName;
		string shown = null;
		if (scene == null) { return; }
		Console.WriteLine("== " + scene);
		while (true) {
			// A frame, and more while a coroutine is still going or the scene has just changed.
			bool changed;
			do {
				Engine.Frame();
				changed = Engine.SceneName != scene;
				if (changed) {
					scene = Engine.SceneName;
					Console.WriteLine("== " + scene);
					shown = null;
				}
			} while ((changed || Engine.Running) && !Engine.Stopped);
			if (Engine.Stopped) {
				Console.WriteLine("== quit");
				return;
			}
			if (Engine.ScreenText != shown) {
				shown = Engine.ScreenText;
				Console.Write(shown);
			}
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) { return; }
			if (line.Trim() != string.Empty) {
				// The click acts in the next frame; what it did shows in the one after.
				Engine.Click(line.Trim());
				Engine.Frame();
			}
		}
	}
}
