using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts a game on the console. It reads commands from standard input, one a line, and prints the
/// screen after loading and after each command. An optional argument seeds the random draws.
/// </summary>
public static class Program
{
	public static void Main(string[] args) {
		if (args.Length > 0) {
			UnityEngine.Random.InitState(int.Parse(args[0]));
		}
		GameScene scene = GameScene.Load();
		Console.WriteLine(scene.Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) {
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(Run(scene, line.Trim()));
			}
		}
	}

	/// <summary>
	/// Only what is shown can be hovered or clicked; otherwise the answer says so.
	/// </summary>
	static string Run(GameScene scene, string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int a = 0, b = 0;
		float seconds;
		bool oneNumber = words.Length == 2 && int.TryParse(words[1], out a);
		bool twoNumbers = words.Length == 3 && int.TryParse(words[1], out a) && int.TryParse(words[2], out b);
		List<GameObject> queue = scene.QueueCards();
		if ((words[0] == "hover" || words[0] == "leave" || words[0] == "click") && oneNumber) {
			if (a < 0 || a >= queue.Count) {
				return "There is no queue card " + a + ".";
			}
			if (words[0] == "hover") {
				scene.Hover(queue[a]);
			} else if (words[0] == "leave") {
				scene.Leave(queue[a]);
			} else {
				scene.Click(queue[a]);
			}
		} else if ((words[0] == "place" || words[0] == "drag") && twoNumbers) {
			HexLegal cell = scene.LegalCell(a, b);
			if (cell == null) {
				return "No legal cell is shown at " + a + "," + b + ".";
			}
			if (words[0] == "place") {
				scene.Click(cell.gameObject);
			} else {
				scene.Drag(cell.gameObject);
			}
		} else if (words[0] == "bailout" && words.Length == 1) {
			if (!scene.bailoutWindow.activeInHierarchy) {
				return "The bailout window is not shown.";
			}
			scene.ClickBailout();
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			scene.Wait(seconds);
		} else {
			return "Unknown command: " + command + " (commands: hover N, leave N, click N, place X Y, drag X Y, bailout, wait S)";
		}
		return scene.Screen();
	}
}
