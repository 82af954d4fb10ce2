/*
 * Reads commands from standard input and plays them against the scene. Main points PlayerPrefs at
 * a file, builds the scene once, then hands each line to Run until input ends. Run splits the line
 * on spaces and dispatches on its first word. Each command that moves the game on does so through
 * Engine.Step, one frame per call, with simulated presses held in Input between steps.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Does Unity's part: builds the scene, runs frames and carries out typed commands.</summary>
public static class Host
{
	public const float PlaneY = -10;

	public static void Main()
	{
		PlayerPrefs.UseFile("PlayerPrefs.txt");
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # do nothing, so command scripts can
		// carry comments.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "wait": Frames(Number(words, 1, 1)); break;
			case "click": Click(string.Join(" ", words.Skip(1))); break;
			case "key":
				KeyCode key;
				if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) { Console.WriteLine("no such key"); break; }
				Input.Press(key);
				Engine.Step();
				Input.Release(key);
				Engine.Step();
				break;
			case "shoot":
				if (words.Length < 3) { Console.WriteLine("usage: shoot X Z [S]"); break; }
				// The target lies on the play plane and is turned into a screen point, so X and Z
				// are world coordinates seen through the main camera.
				Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words, 1, 0), PlaneY, Number(words, 2, 0)));
				Input.Press(KeyCode.Mouse0);
				// With no S given, Number returns 0, and Max raises that to one frame's time, so
				// the button stays down for at least one Engine.Step.
				Frames(Math.Max(Number(words, 3, 0), Time.deltaTime));
				Input.Release(KeyCode.Mouse0);
				Engine.Step();
				break;
			case "show":
				if (words.Length == 1) foreach (GameObject g in Engine.Roots) Console.WriteLine(Describe(g));
				else
				{
					GameObject g = GameObject.Find(string.Join(" ", words.Skip(1)));
					if (g == null) Console.WriteLine("no active object " + string.Join(" ", words.Skip(1)));
					else Show(g, "");
				}
				break;
			default: Console.WriteLine("commands: wait S, click NAME, key KEY, shoot X Z [S], show [NAME], # comment"); break;
		}
	}

	static float Number(string[] words, int i, float otherwise)
	{
		// A word that is not a number makes float.Parse throw. The invariant culture means the
		// decimal separator is always a dot.
		return words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : otherwise;
	}

	static void Frames(float seconds)
	{
		// The step count is seconds / deltaTime rounded. For example, wait 0.5 at a deltaTime of
		// 0.02 gives 25 steps.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Step();
	}

	static void Click(string name)
	{
		GameObject g = GameObject.Find(name);
		tk2dUIItem button = g == null ? null : g.GetComponent<tk2dUIItem>();
		if (g == null) Console.WriteLine("no active object " + name);
		else if (button == null) Console.WriteLine(name + " is not a button");
		else if (!button.SimulateClick()) Console.WriteLine(name + " is locked");
		else Engine.Step();
	}

	static void Show(GameObject g, string indent)
	{
		// An inactive object is skipped together with its whole subtree, because the recursion
		// stops here.
		if (!g.activeSelf) return;
		Console.WriteLine(indent + Describe(g));
		foreach (GameObject c in Engine.Children(g)) Show(c, indent + "  ");
	}

	static string Describe(GameObject g)
	{
		string s = g.name + " " + g.transform.position;
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		tk2dSlicedSprite sprite = g.GetComponent<tk2dSlicedSprite>();
		if (text != null) s += " \"" + text.text + "\"";
		if (sprite != null && sprite.spriteId >= 0) s += " " + sprite.collection[sprite.spriteId];
		// A button counts as locked when its collider is disabled, the same state that makes
		// SimulateClick refuse in Click.
		if (g.GetComponent<tk2dUIItem>() != null && !g.collider.enabled) s += " [locked]";
		return s;
	}
}
