// Plays the host's scene as a user at the terminal would, with its own prefs file, and collects what it prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	readonly TextWriter console = System.Console.Out;
	readonly StringWriter output = new StringWriter();

	public Game(int seed = 1, string prefs = null)
	{
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		PlayerPrefs.path = Prefs;
		System.Console.SetOut(output);
		Scene.Build(seed);
	}

	public string Prefs { get; }

	public MainController Mc
	{
		get { return MainController.Instance; }
	}

	public Ship Ship
	{
		get { return Ship.Instance; }
	}

	// Runs the commands and returns what they printed.
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) Terminal.Run(command);
		return output.ToString().Substring(from);
	}

	public string Show()
	{
		return Scene.Show();
	}

	public bool Shown(string name)
	{
		return Show().Contains(name);
	}

	// Starts a run from the tutorial or the result screen and lets the ship move in.
	public void Start()
	{
		if (Shown("TUTORIAL")) Run("tap", "wait 0.6");
		else Run("press OnPlayButton", "wait 0.6");
	}

	// Lets the run go on until the result screen shows; returns what was printed.
	public string PlayToResult()
	{
		string printed = "";
		for (int i = 0; i < 120 && !Shown("RESULT_MAIN"); i++) printed += Run("wait 0.5");
		Assert.True(Shown("RESULT_MAIN"), "the run did not end");
		return printed;
	}

	public void Dispose()
	{
		System.Console.SetOut(console);
	}
}
