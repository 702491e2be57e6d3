// The start's example: reads the typed commands and runs the frames of 1/30 s.
using System;
using System.Globalization;
using UnityEngine;

public static class Terminal
{
	/// <summary>
	/// Every step advances 1/30 s, so "wait 1" runs 30 frames and "wait 0.5" runs 15.
	/// </summary>
	public const float FRAME = 1f / 30;
	public const string HELP = "commands: tap, back, wait SECONDS, press NAME, pause, resume, show, quit";

	// Returns false once the game has quit.
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		// A blank line runs no frame.
		if (words.Length == 0) return !Engine.HasQuit;
		// A tap or back lasts one frame, because Engine.Step clears the flag afterwards.
		if (words[0] == "tap") Engine.Step(FRAME, tap: true);
		else if (words[0] == "back") Engine.Step(FRAME, back: true);
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// The loop stops early once the game quits.
			for (int i = 0; i < Math.Round(seconds / FRAME) && !Engine.HasQuit; i++) Engine.Step(FRAME);
		}
		else if (words[0] == "press" && words.Length == 2) MainController.Instance.SendMessage(words[1]);
		else if (words[0] == "pause" || words[0] == "resume") Engine.Broadcast("OnApplicationPause", words[0] == "pause");
		else if (words[0] == "show") System.Console.Write(Scene.Show());
		else if (words[0] == "quit") Application.Quit();
		else System.Console.WriteLine(HELP);
		return !Engine.HasQuit;
	}
}
