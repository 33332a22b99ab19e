using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the level scene as the start builds it, with the player's commands.
static class Scene
{
	static StringWriter output;

	// Starts the level, runs the commands and returns what was printed.
	public static string Play(int level, params string[] commands)
	{
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start(level);
		Then(commands);
		return Printed;
	}

	public static string Printed { get { return output.ToString(); } }

	// Runs more commands and returns what they printed.
	public static string Then(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Run(command);
		return output.ToString().Substring(from);
	}

	// Plays frame by frame for up to that many seconds until the condition holds.
	public static bool Sometime(float seconds, Func<bool> condition)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			Engine.Frame();
			if (condition())
				return true;
		}
		return false;
	}

	// A new start of the scene, keeping what PlayerPrefs hold.
	public static void Reload()
	{
		Application.LoadLevel(1);
		Engine.Frame();
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static UIController UI { get { return Find<UIController>(); } }
	public static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	public static int AliveSoldiers() { return GameObject.FindGameObjectsWithTag("enemy_soldier").Count(s => s.GetComponent<BoxCollider>().enabled); }

	// Level 1 played up to its flag: the air strike at 45 s downs its one helicopter.
	public static void WinLevel1()
	{
		Play(1, "tap", "wait 45", "AirStrikeBtn");
		Sometime(15, () => UI.levelCompletionPanle.activeSelf);
	}
}
