// The start: does the engine's part. Reads commands from standard input, one a line (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Scenes are registered the first time Program is touched, so Engine.scenes is already filled
	/// when the first load command reaches Run.
	/// </summary>
	static Program() { Scenes.Register(); }

	public static void Main() {
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line) {
		// Splitting into at most two parts keeps a name with spaces whole: "load GamePlay 1" gives
		// the command load and the rest "GamePlay 1".
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		// This lookup runs for every command. With no Shark object, trigger, collide and leave
		// throw, and the catch below reports the error.
		GameObject shark = GameObject.Find("Shark");
		try {
			switch (words[0]) {
			case "load": Engine.Load(rest); break;
			case "click": Click(rest); break;
			case "key": Engine.key = Enum.Parse<KeyCode>(rest); Engine.Frame(); break;
			case "stick":
				string[] stick = rest.Split(' ');
				// The value is clamped, so 3 is stored as 1 and -5 as -1. A line with no value
				// throws on stick[1].
				GameObject.Find("TouchController").GetComponent<TouchController>().axes[stick[0]] = Math.Clamp(float.Parse(stick[1]), -1, 1);
				break;
			// A count of zero or less runs no frame.
			case "frames": for (int i = int.Parse(rest); i > 0; i--) Engine.Frame(); break;
			case "trigger": shark.BroadcastMessage("OnTriggerEnter", Nearest(rest).GetComponent<Collider>()); break;
			case "collide": shark.BroadcastMessage("OnCollisionEnter", new Collision { gameObject = Nearest(rest) }); break;
			case "leave": shark.BroadcastMessage("OnCollisionExit", new Collision { gameObject = Nearest(rest) }); break;
			case "screen":
				string[] size = rest.Split(' ');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
				break;
			case "show": Console.WriteLine(Engine.Show(GameObject.Find(rest))); break;
			case "": break;
			default: Console.WriteLine("no such command: " + line); break;
			}
		} catch (Exception e) {
			Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
		}
	}

	// The active object with that tag nearest to the shark's mouth.
	static GameObject Nearest(string tag) {
		Vector3 mouth = GameObject.Find("Mouth").transform.position;
		// First throws when nothing has the tag, and Run's catch reports that error.
		return GameObject.FindGameObjectsWithTag(tag).OrderBy(o => Vector3.Distance(o.transform.position, mouth)).First();
	}

	// Presses the on-screen button wired to that method, if its window is shown; one frame then runs.
	static void Click(string method) {
		// The first match wins. LoadMainMenu is wired on several windows, but only a window active
		// in the hierarchy counts.
		Scenes.Button button = Scenes.buttons.FirstOrDefault(b => b.method == method && b.window.activeInHierarchy);
		if (button == null) {
			Console.WriteLine("no button for " + method + " on screen");
			return;
		}
		Engine.Send(button.script, method);
		Engine.Frame();
	}
}
