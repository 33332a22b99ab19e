// The start: does the engine's part for the level scene. It selects the level as the menu would, loads scene 1 and
// passes the player's commands from standard input, one a line, printing after each what the screen shows.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 1);
		System.Console.WriteLine(Status());
		string line;
		while ((line = System.Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
			{
				Run(line);
				System.Console.WriteLine(Status());
			}
	}

	// A fresh engine with the level scene registered as scene 1, loaded with this level selected.
	public static void Start(int level)
	{
		Engine.Reset();
		Engine.RegisterScene(1, LevelScene.Build);
		Singleton<GameController>.Instance.SelectedLevel = level;
		// The menu offers only unlocked levels, so the level chosen counts as unlocked.
		if (Singleton<GameController>.Instance.getUnlockedLevels() < level)
			PlayerPrefs.SetInt("UnlockedLevels", level);
		Application.LoadLevel(1);
		Engine.Frame();
	}

	// wait S: S seconds of frames; tap; aim TAG; any other word presses the HUD's button of that name. A frame follows.
	public static void Run(string command)
	{
		string[] words = command.Split(' ').Where(w => w.Length > 0).ToArray();
		if (words[0] == "wait")
		{
			for (int i = 0; i < System.Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime); i++)
				Engine.Frame();
			return;
		}
		if (words[0] == "tap")
			Engine.Tap();
		else if (words[0] == "aim")
			Aim(words.Length > 1 ? words[1] : "");
		else
			Object.FindObjectOfType<UIController>().SendMessage(words[0]);
		Engine.Frame();
	}

	// Turns the view toward the nearest live object with that tag, as a finger drag would.
	static void Aim(string tag)
	{
		Transform view = Camera.main.transform;
		GameObject target = GameObject.FindGameObjectsWithTag(tag)
			.Where(g => g.GetComponent<BoxCollider>() == null || g.GetComponent<BoxCollider>().enabled)
			.OrderBy(g => Vector3.Distance(g.transform.position, view.position)).FirstOrDefault();
		if (target != null)
			view.LookAt(target.transform.position);
		else
			System.Console.WriteLine("nothing tagged " + tag + " to aim at");
	}

	// One line of what the screen shows.
	public static string Status()
	{
		UIController ui = Object.FindObjectOfType<UIController>();
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		GameObject[] panels = { ui.startGamePanel, ui.puaseGamePanel, ui.InventryEmpty, ui.StoreUIPanel, ui.levelCompletionPanle, ui.levelFailed };
		string shown = string.Join(" ", panels.Concat(ui.helperTextMsgs).Where(p => p.activeSelf).Select(p => p.name));
		if (ui.levelCompletionPanle.activeSelf)
			shown += string.Format(" (soldiers {0}, helicopters {1}, coins {2})", ui.levelCompletionText[0].text, ui.levelCompletionText[1].text, ui.levelCompletionText[2].text);
		int soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier").Count(g => g.GetComponent<BoxCollider>().enabled);
		float pathEnd = GameObject.FindGameObjectsWithTag("Tiles").Max(t => t.transform.position.z + t.GetComponent<BoxCollider>().size.z / 2);
		return string.Format(CultureInfo.InvariantCulture,
			"t {0:F1} x{1} | z {2:F0} | health {3} missiles {4} air strikes {5} medic packs {6} armour {7} | panels: {8} | soldiers {9} helicopters {10} trains {11} | killed {12} soldiers {13} helicopters | path {14:F0} ahead",
			Time.time, Time.timeScale, player.position.z, ui.health.text, ui.missileText.text, ui.air_strike.text, ui.medi_pack.text, ui.armourText.text,
			shown.Length > 0 ? shown : "none", soldiers, GameObject.FindGameObjectsWithTag("Enemy").Length, Object.FindObjectsOfType<train_movetowords>().Length,
			SceneController.soldier_killed, SceneController.heli_destroyed, pathEnd - player.position.z);
	}
}
