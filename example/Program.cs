/*
 * Drives the game from standard input. Main registers DemoScenes' scenes and prefabs and loads
 * scene 0, the title. It then hands each input line to Execute until input ends, Execute returns
 * false, or Application.Quit sets Host.QuitRequested. Each command queues input through Host and
 * runs one or more frames, so the game reacts before the next line is read. Numbers are parsed
 * with the invariant culture, so 0.5 reads the same on any machine.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads scene 0, then reads one command a line and runs frames between
/// them, until the input ends, "quit" or the game quits.
/// </summary>
public static class Program
{
	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Converts a world point to screen pixels with the main camera, so commands can give positions
	/// in level units. With the level's starting camera at (0, 2, -10) and size 6, world (0, 2)
	/// maps to screen (512, 384) on 1024×768.
	/// </summary>
	static void MouseAtWorld (float x, float y) {
		Host.MouseAt(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)));
	}

	/// <summary>
	/// Press and release fall in separate frames, so the key reads as down for one frame and up on
	/// the next.
	/// </summary>
	static void Tap (KeyCode key) {
		Host.Press(key);
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	static void Show () {
		Console.WriteLine("level: " + Host.LoadedLevel);
		MouseController mouse = Camera.main != null ? Camera.main.GetComponent<MouseController>() : null;
		foreach (Avatar a in DemoScenes.Avatars.Where(a => a != null)) {
			// mouse is null on the title camera, which has no MouseController, so selected reads
			// false there.
			bool selected = mouse != null && mouse.GetSelectedObjects().Contains(a.gameObject);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1}) at {2:F1} {3:F1}: health {4}, shield {5}, energy {6}, dead {7}, selected {8}",
				a.name, a is SquadMember ? "squad" : "enemy", a.transform.position.x, a.transform.position.y, a.Health, a.Shield, a.Energy, a.Dead, selected));
		}
		foreach (Door d in DemoScenes.Doors.Where(d => d != null)) {
			Console.WriteLine(d.name + ": " + (d.isOpen ? "open" : "closed") + (d.isLocked ? ", locked" : ""));
		}
		GameObject objectives = GameObject.Find("ObjectiveManager");
		if (objectives != null) {
			Console.WriteLine("objectives: " + objectives.GetComponent<ObjectiveManager>().ObjectivePanelText.text.Replace("\n", " | "));
		}
		GameObject minigame = GameObject.Find("Minigame");
		if (minigame != null) {
			LineRunnerController game = minigame.GetComponent<LineRunnerController>();
			Console.WriteLine("minigame: " + (game.Ingame ? "running, " + game.score + " of " + game.points + " points" : game.EndGame.text.Replace("\n", " | ")));
		}
		foreach (GameObject b in GameObject.FindGameObjectsWithTag(GameTags.GameTag).Where(g => g.GetComponent<UI_Rad_ContextElem>() != null)) {
			UI_Rad_ContextElem elem = b.GetComponent<UI_Rad_ContextElem>();
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "radial button {0} at {1:F1} {2:F1}", elem.text, b.transform.position.x, b.transform.position.y));
		}
	}

	public static void Main () {
		DemoScenes.Register();
		Application.LoadLevel(0);
		string line;
		// The quit flag is checked before a line is read, so a quit during the previous command
		// ends the loop without waiting for more input.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Execute(line)) {
		}
	}

	/// <summary>Runs one command and the frames it takes; false for "quit".</summary>
	public static bool Execute (string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0]) {
			case "quit":
				return false;
			case "key":
				// The remaining words are joined again, so key names that contain spaces pass
				// through whole.
				Tap(Input.KeyFromName(string.Join(" ", words.Skip(1))));
				break;
			case "hold":
				KeyCode held = Input.KeyFromName(words[1]);
				Host.Press(held);
				// The key is held for whole frames at 1/60 s, so 0.5 runs 30 frames; one more
				// frame then reports the release.
				Host.Run(Number(words[2]));
				Host.Release(held);
				Host.Step();
				break;
			case "mouse":
				MouseAtWorld(Number(words[1]), Number(words[2]));
				Host.Step();
				break;
			case "click":
				if (words.Length > 1 && words[1] == "ctrl") Host.Press(KeyCode.LeftControl);
				Host.MouseDown(0);
				Host.Step();
				Host.MouseUp(0);
				Host.Step();
				// LeftControl is released even when ctrl was not given.
				Host.Release(KeyCode.LeftControl);
				Host.Step();
				break;
			case "drag":
				Host.MouseDown(0);
				// The button is held for 0.6 s (36 frames) before the move, then the pointer jumps
				// to the target within one frame.
				Host.Run(0.6f);
				MouseAtWorld(Number(words[1]), Number(words[2]));
				Host.Step();
				Host.MouseUp(0);
				Host.Step();
				break;
			case "rclick":
				Host.MouseDown(1);
				Host.Step();
				Host.MouseUp(1);
				Host.Step();
				break;
			case "rhold":
				Host.MouseDown(1);
				Host.Run(0.6f);
				Host.MouseUp(1);
				Host.Step();
				// The menu opens on the release; its buttons take their labels a frame later.
				Host.Step();
				break;
			case "scroll":
				Host.Scroll(Number(words[1]));
				Host.Step();
				break;
			case "send":
				GameObject target = GameObject.Find(words[1]);
				if (target == null) Console.WriteLine("no object named " + words[1]);
				else target.SendMessage(words[2]);
				Host.Step();
				break;
			case "wait":
				Host.Run(Number(words[1]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
		return true;
	}
}
