// Plays the host's scene as a user at the terminal would, with its own prefs file, and collects what it prints.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	readonly TextWriter console = System.Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	public Game(int seed = 1, string prefs = null)
	{
		Prefs = prefs ?? NewPrefs();
		PlayerPrefs.path = Prefs;
		System.Console.SetOut(output);
		// A start is a new process: the game's user singleton begins empty.
		typeof(User).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scene.Build(seed);
	}

	public string Prefs { get; }

	// A new, empty prefs file, which PlayerPrefs now uses.
	public static string NewPrefs()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		return PlayerPrefs.path;
	}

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

	// Starts a run and leaves it at once by the pause menu, for the result screen.
	public void ToResult()
	{
		Start();
		Run("press OnPauseButton", "press OnMenuButton");
	}

	// Lets the run go on until the result screen shows; returns what was printed.
	public string PlayToResult()
	{
		string printed = "";
		for (int i = 0; i < 120 && !Shown("RESULT_MAIN"); i++) printed += Run("wait 0.5");
		Assert.True(Shown("RESULT_MAIN"), "the run did not end");
		return printed;
	}

	// Puts an item of the type where the ship is, as if it had come down onto it.
	public Item Drop(int type, float dx = 0, float dy = 0)
	{
		Item item = Mc.GetAvailableItem();
		item.Activate(type, MOVE_TYPE.STATIC, 0);
		item.transform.localPosition = new Vector3(Ship.transform.localPosition.x + dx, Ship.transform.localPosition.y + dy, 0);
		return item;
	}

	public void Dispose()
	{
		System.Console.SetOut(console);
		CultureInfo.CurrentCulture = culture;
	}
}
