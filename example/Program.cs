/*
 * Reads commands from standard input, one per line, until input ends or a line is "quit", and
 * drives the engine with them. Main first calls Start, which loads the first level in build order
 * and runs one frame. Each later line is split into words and dispatched. click and drag find an
 * active object by name, turn its position into a screen point, and feed press, move and release
 * to the tk2d UI manager. wait runs whole frames, and show prints the level, the active objects
 * and the stored preferences.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: starts the game on level 0, runs its frames and turns the commands typed
/// on standard input (click, drag, wait, show, quit) into pointer input.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame at 60 per second; wait rounds to whole frames of this length, so "wait 0.5" runs
	/// 30 frames and "wait 0.001" runs none.
	/// </summary>
	const float FrameTime = 1f / 60;
	// A drag moves the pointer this far, in world units, each frame.
	const float DragStep = 0.1f;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Execute(line);
		}
	}

	public static void Start()
	{
		Engine.Start(Levels.BuildOrder);
		Frames(1);
	}

	public static void Execute(string line)
	{
		// A null separator splits on any whitespace and RemoveEmptyEntries drops runs of it, so a
		// blank line yields no words and is ignored.
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		double seconds;
		if (words.Length == 0) return;
		// A wrong word count, or a wait number that fails to parse in the invariant culture, falls
		// through to the unknown-command message.
		if (words[0] == "click" && words.Length == 2) Click(words[1]);
		else if (words[0] == "drag" && words.Length == 3) Drag(words[1], words[2]);
		else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Frames((int)Math.Round(seconds / FrameTime));
		else if (words[0] == "show" && words.Length == 1) Show();
		else Console.WriteLine("unknown command: " + line.Trim());
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
	}

	// The press and release, then the frames of the handler's zero wait and of the Starts of what
	// it shows or loads.
	static void Click(string name)
	{
		var target = Find(name);
		if (target == null) return;
		var point = ScreenPoint(target);
		tk2dUIManager.Instance.Press(point);
		tk2dUIManager.Instance.Release(point);
		Frames(2);
	}

	static void Drag(string name, string targetName)
	{
		GameObject from = Find(name), to = Find(targetName);
		if (from == null || to == null) return;
		Vector2 start = ScreenPoint(from), end = ScreenPoint(to);
		// A distance of 1.05 gives ceil(10.5) = 11 steps, and a zero distance still takes one
		// step. Each step moves to fraction i/steps, so the last move lands exactly on end.
		int steps = Math.Max(1, (int)Math.Ceiling(Vector2.Distance(start, end) / DragStep));
		tk2dUIManager.Instance.Press(start);
		for (int i = 1; i <= steps; i++)
		{
			float t = (float)i / steps;
			tk2dUIManager.Instance.Move(new Vector2(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t));
			Frames(1);
		}
		tk2dUIManager.Instance.Release(end);
	}

	static GameObject Find(string name)
	{
		var found = GameObject.Find(name);
		if (found == null) Console.WriteLine("no active object " + name);
		return found;
	}

	static Vector2 ScreenPoint(GameObject target)
	{
		// Subtracting the first active camera's position undoes Camera.ScreenToWorldPoint, so the
		// UI manager's ray starts at the object's own x and y.
		return target.transform.position - UnityEngine.Object.FindObjectOfType<Camera>().transform.position;
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var line = o.name + " " + Format(o.transform.position);
			var scale = o.transform.localScale;
			// Scale is printed only when it differs from the default 1,1,1.
			if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale " + Format(scale);
			var animator = o.GetComponent<Animator>();
			if (animator != null)
			{
				line += animator.enabled ? " animator on" : " animator off";
				foreach (var b in animator.bools.Where(b => b.Value)) line += " " + b.Key;
			}
			Console.WriteLine(line);
		}
		foreach (var key in PlayerPrefs.Keys) Console.WriteLine("pref " + key + "=" + PlayerPrefs.GetInt(key));
	}

	static string Format(Vector3 v)
	{
		// Adding 0 turns a rounded negative zero into 0, so -0.001 prints "0" instead of "-0".
		return string.Join(",", new[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) + 0).ToString(CultureInfo.InvariantCulture)));
	}
}
