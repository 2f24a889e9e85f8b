/*
 * Registers the levels, loads the menu and runs one zero-length frame so it is built, then reads
 * commands from standard input until it ends. wait runs frames for the given seconds, and key
 * presses one letter or Space for a single frame. hover, leave and click send mouse messages to
 * the first object with that name, and show prints each active object's name, position and a
 * summary of its components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the levels from the commands of the README, typed one a line.
Levels.Register();
Application.LoadLevel(0);
Engine.Frame(0);
string line;
while ((line = Console.ReadLine()) != null) {
	// Splits at the first space only, so the argument keeps any spaces an object name holds.
	var words = line.Split(' ', 2, StringSplitOptions.TrimEntries);
	var arg = words.Length > 1 ? words[1] : "";
	var mouse = words[0] switch { "hover" => "OnMouseEnter", "leave" => "OnMouseExit", "click" => "OnMouseDown", _ => null };
	if (words[0] == "wait" && float.TryParse(arg, out var seconds)) Engine.Run(seconds);
	else if (words[0] == "key" && Enum.TryParse<KeyCode>(arg, true, out var key) && (arg.Length == 1 || key == KeyCode.Space)) Engine.Frame(Engine.Step, key);
	else if (mouse != null && Engine.Find(arg) is GameObject target) Engine.Mouse(target, mouse);
	else if (words[0] == "show") Show();
	else Console.WriteLine(mouse != null ? "no object named " + arg : "unknown command: " + line);
}

static void Show () {
	Console.WriteLine("level " + Application.levels[Application.loadedLevel].name);
	foreach (var g in Engine.objects.Where(o => o.activeInHierarchy)) {
		var shown = string.Concat(g.components.Select(c => c switch {
			TextMesh t => " \"" + t.text + "\"",
			Text t => " \"" + t.text + "\"",
			Light l => " light " + l.color,
			Monitor m => " screen " + m.matTela.color,
			Renderer r => r.enabled ? " " + r.materials?[0].shader.name : " blinking off",
			Image i => i.enabled ? " image " + i.sprite?.name + " " + i.color : " hidden",
			Scrollbar s => " bar " + s.size.ToString("0.##"),
			Animation a => a.played ? " played" : "",
			_ => ""
		}));
		Console.WriteLine(g.name + " " + g.transform.position + shown);
	}
}
