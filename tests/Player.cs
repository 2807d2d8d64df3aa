using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the console start, as typed commands, with settings of its own.</summary>
public abstract class Player
{
	protected readonly string prefs = Path.GetTempFileName();

	protected Player()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		// What a fresh process of the game would have.
		Menu.isQuit = false;
		GameManager.isSnipper = false;
	}

	protected static string Start(bool editor = false) { return Capture(() => Game.Start(editor)); }

	/// <summary>Runs the commands and returns what the game printed.</summary>
	protected static string Play(params string[] commands)
	{
		return Capture(() => { foreach (string command in commands) Game.Command(command); });
	}

	/// <summary>Starts, taps Play on the menu and lets the level start.</summary>
	protected static string StartLevel(bool editor = false) { return Start(editor) + Play("tap 1139 389", "wait 0.05"); }

	protected static GameManager Manager { get { return GameObject.Find("Player").GetComponent<GameManager>(); } }

	protected static int Count(string output, string line) { return Lines(output).Count(l => l == line); }

	protected static string[] Lines(string output) { return output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray(); }

	/// <summary>The score that the HUD shows.</summary>
	protected static int Score() { return int.Parse(Regex.Match(Play("show"), @"Score : (\d+)").Groups[1].Value); }

	static string Capture(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			act();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
