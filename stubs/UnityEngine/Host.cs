// Stand-in for the Unity engine (not Unity itself): input that the host sets, time, the screen, saved settings,
// level loading and the other engine services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { LeftControl, Q, J, L }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Keys go by Unity's names ("space", "escape", "left ctrl", "w", "up"); mouse button 0 is "mouse 0".</summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> pressing = new HashSet<string>(), releasing = new HashSet<string>();
		/// <summary>Set by the host for each frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;

		static string Name(KeyCode key) => key == KeyCode.LeftControl ? "left ctrl" : key.ToString().ToLowerInvariant();
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(Name(key));
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
		public static bool GetKeyUp(string name) => up.Contains(name);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
		/// <summary>Horizontal: a/d and the left/right arrows; Vertical: s/w and the down/up arrows; -1, 0 or 1.</summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis("d", "right", "a", "left") : Axis("w", "up", "s", "down");
		static float Axis(string plus, string plusArrow, string minus, string minusArrow) =>
			(GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);

		/// <summary>Held from the next frame on, down in that frame.</summary>
		public static void Press(string name) => pressing.Add(name);
		/// <summary>Let go in the next frame.</summary>
		public static void Release(string name) => releasing.Add(name);

		internal static void NextFrame()
		{
			down = new HashSet<string>(pressing);
			up = new HashSet<string>(releasing);
			held.UnionWith(down);
			held.ExceptWith(up);
			pressing.Clear();
			releasing.Clear();
		}

		internal static void Reset()
		{
			foreach (HashSet<string> keys in new[] { held, down, up, pressing, releasing }) keys.Clear();
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Frames are a fixed 1/30 s of scaled time.</summary>
		public static float deltaTime => Engine.FrameTime * timeScale;
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line, so values carry over between runs.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			var values = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (string[] pair in File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
					values[pair[0].Trim()] = pair[1].Trim();
			return values;
		}

		public static int GetInt(string key) => Read().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

		public static void SetInt(string key, int value)
		{
			var values = Read();
			values[key] = value.ToString();
			File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>Loads a level that the host registered, at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	/// <summary>Editor drawing: the player never calls OnDrawGizmos.</summary>
	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
