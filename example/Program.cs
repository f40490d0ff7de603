// The start: does Unity's part for the game. It builds the scenes, loads start_01, then plays the typed commands
// (wait, press, release, tap, drag, click, look; # starts a comment) until its input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	public static void Main()
	{
		Engine.LevelLoaded += name => Console.WriteLine("level " + name);
		Scenes.Register();
		Engine.Load("start_01");
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	public static void Do(string line)
	{
		// Text after '#' is dropped and runs of spaces collapse, so "tap 10 20 # note" gives
		// ["tap","10","20"] and a blank or comment-only line returns below.
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Numbers parse with the invariant culture, so "0.5" reads the same in any locale; a
		// missing or malformed argument throws.
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Engine.Run(F(1)); break;
			// The rest of the words are rejoined, so a two-word key name like "left ctrl" survives
			// the split.
			case "press": Input.Press(string.Join(" ", w.Skip(1))); break;
			case "release": Input.Release(string.Join(" ", w.Skip(1))); break;
			case "tap":
				Finger(F(1), F(2), TouchPhase.Began);
				Finger(F(1), F(2), TouchPhase.Ended);
				break;
			case "drag":
				// For example, 0.5 s at a frame time of 1/30 gives 15 frames and 16 touches; the
				// minimum of 1 keeps Began and Ended on separate frames.
				int frames = Math.Max(1, (int)Math.Round(F(5) / Engine.FrameTime));
				for (int i = 0; i <= frames; i++)
					Finger(F(1) + (F(3) - F(1)) * i / frames, F(2) + (F(4) - F(2)) * i / frames, i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved);
				break;
			case "click":
				Input.mousePosition = new Vector3(F(1), F(2), 0);
				Input.Press("mouse 0");
				// The press gets one stepped frame before the release is queued.
				Engine.Step();
				Input.Release("mouse 0");
				break;
			case "look":
				Console.WriteLine("level " + Engine.level);
				foreach (GameObject o in Engine.Objects.Where(o => o.active))
				{
					TextMesh text = o.GetComponent(typeof(TextMesh)) as TextMesh;
					Console.WriteLine(o.name + " " + o.transform.position + (o.renderer == null ? "" : o.renderer.enabled ? " shown" : " hidden")
						+ (text == null ? "" : " \"" + text.text + "\""));
				}
				break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	/// <summary>One frame with one touch, then none.</summary>
	static void Finger(float x, float y, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Step();
		Input.touches = new Touch[0];
	}
}
