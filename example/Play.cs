// Does Unity's part: builds the scene, takes commands as input and prints the screen after each.
using System;
using System.Linq;
using UnityEngine;

public static class Play {
	/// <summary>
	/// Builds an object holding one TextMesh; it is not put into Engine.scene here, so it shows on
	/// screen only once something adds it.
	/// </summary>
	static GameObject Text(string text, string tag = "txt") => new() { tag = tag, components = { new TextMesh { text = text } } };

	public static void Scene(int level) {
		// A null tag keeps this line out of the "txt" tag that the callout texts get.
		var wasd = Text("steer with WASD or the arrow keys", null);
		Engine.scene.Add(wasd);
		var player = new GameObject { name = "player", tag = "s", components = { new SpriteRenderer(), new Player { debugPlayer = true, wasdTxt = wasd } } };
		var decoy = new GameObject { name = "decoy", tag = "s", components = { new SpriteRenderer(), new AI() } };
		var gm = new GameManager { players = [player, decoy], textCallouts = [Text("click your sprite"), Text(""), Text("game over")] };
		GameObject.Instantiate(new GameObject { name = "Main Camera", components = { new Camera(), gm } }, Vector3.zero, Quaternion.identity);
	}

	public static string Command(string line) {
		var a = line.Split(' ');
		// Reads word i as a number; a missing or unparsable word gives 0, so a bare "wait" runs no
		// frame.
		float F(int i) => float.TryParse(a.ElementAtOrDefault(i), out var f) ? f : 0;
		switch (a[0]) {
			case "wait": Run(F(1)); break;
			case "steer": (Input.horizontal, Input.vertical) = (F(1), F(2)); Run(F(3)); break;
			// "click n" picks the nth active object tagged "s", counting from 1; out of range
			// gives null and sends no message, but the frame still runs.
			case "click": GameObject.FindGameObjectsWithTag("s").ElementAtOrDefault((int)F(1) - 1)?.SendMessage("OnMouseDown"); Engine.Frame(); break;
			case "escape": Input.keyDown = "escape"; Engine.Frame(); break;
		}
		(Input.horizontal, Input.vertical, Input.keyDown) = (0, 0, null);
		return Screen();
	}

	static void Run(float seconds) {
		// Frames run while t < seconds in steps of 1/64, so "wait 2.9" runs 186 frames, because
		// 185/64 is still below 2.9.
		for (float t = 0; t < seconds; t += Time.deltaTime) Engine.Frame();
	}

	/// <summary>
	/// Lists the texts of active objects in scene order, then one line per sprite, active or not,
	/// with its position to two decimals and its colour; null entries are dropped.
	/// </summary>
	static string Screen() => string.Join("\n", Engine.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<TextMesh>()?.text)
		.Concat(Engine.scene.Select(g => g.GetComponent<SpriteRenderer>() is { } s ? $"{g.name} at {g.transform.position:F2} {s.color}" : null))
		.OfType<string>());

	public static void Main() {
		Application.load = Scene;
		Application.LoadLevel(0);
		// The first pass uses an empty line, which matches no command and just prints the opening
		// screen; the loop ends at end of input or after Application.Quit.
		for (string line = ""; line != null && !Application.quit; line = Console.ReadLine()) Console.WriteLine(Command(line) + "\n");
	}
}
