// The start: builds the scene, then plays it from typed commands (see Terminal.HELP).
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		int seed = Environment.TickCount;
		int at = Array.IndexOf(args, "--seed");
		if (at >= 0 && at + 1 < args.Length) seed = int.Parse(args[at + 1]);
		System.Console.WriteLine("seed " + seed);
		System.Console.WriteLine(Terminal.HELP);
		Scene.Build(seed);
		string line;
		while ((line = System.Console.ReadLine()) != null && Terminal.Run(line))
		{
		}
	}
}
