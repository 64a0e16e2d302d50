// The host's part of the Unity player, as a console program: opens level 0, then reads one command a
// line (see README.md), runs frames, feeds the typed input and prints what the screen shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using Offworld;

public static class Program
{
	/// <summary>
	/// Counts each debug line printed since the last Counts call, so a line repeated during one
	/// command is shown once and then summed.
	/// </summary>
	static Dictionary<string, int> seen = new Dictionary<string, int>();

	public static void Main()
	{
		// Debug output goes through Print before level 0 is built, so messages from its Awake and
		// first frame are collapsed too.
		Debug.output = Print;
		Host.levels = Levels.list;
		Host.prefabs = Prefabs.list;
		Host.LoadLevel(0);
		Frames(1);
		Counts();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Split with a limit of 2 keeps everything after the first space as one argument:
			// "submit PlayerNameInput some name" passes "PlayerNameInput some name" on.
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			// Enum.Parse throws ArgumentException on an unknown key name and the number parsers
			// throw FormatException on bad text; the catch reports these and the loop goes on.
			try
			{
				switch (words[0])
				{
					case "frames":
						Frames(int.Parse(rest));
						break;
					// The key is held for one frame and released in the next, so GetKeyDown is
					// true in the first frame and GetKeyUp in the second.
					case "press":
						Input.held.Add(Key(rest));
						Frames(1);
						Input.held.Remove(Key(rest));
						Frames(1);
						break;
					// down and up only change the held keys; nothing runs until a later frames or
					// press command.
					case "down":
						Input.held.Add(Key(rest));
						break;
					case "up":
						Input.held.Remove(Key(rest));
						break;
					case "axis":
						// The axis name may contain spaces, so the value is split off at the last
						// space: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
						int split = rest.LastIndexOf(' ');
						Input.axes[rest.Substring(0, split)] = float.Parse(rest.Substring(split + 1));
						break;
					case "click":
						UICamera.Click(rest);
						Frames(2);
						break;
					case "submit":
						string[] input = rest.Split(' ', 2);
						UICamera.Submit(input[0], input.Length > 1 ? input[1] : "");
						Frames(2);
						break;
					case "button":
						GUI.click = rest;
						Frames(2);
						break;
					case "field":
						string[] field = rest.Split(' ', 2);
						GUI.typed[field[0]] = field.Length > 1 ? field[1] : "";
						Frames(2);
						break;
					case "screen":
						Screen();
						break;
					case "world":
						World();
						break;
					case "level":
						Host.LoadLevel(int.Parse(rest));
						Frames(1);
						break;
					case "":
						break;
					default:
						Console.WriteLine("unknown command: " + line);
						break;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
			// Runs after every command, even a failed one, so each repeat count covers a single
			// command.
			Counts();
		}
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
		}
	}

	static void Print(string line)
	{
		if (seen.ContainsKey(line))
		{
			seen[line]++;
			return;
		}
		seen[line] = 1;
		Console.WriteLine(line);
	}

	/// <summary>
	/// A line seen three times prints as "(3x) text" after its first printing; the counts then
	/// start again from empty.
	/// </summary>
	static void Counts()
	{
		foreach (KeyValuePair<string, int> line in seen)
		{
			if (line.Value > 1)
			{
				Console.WriteLine("(" + line.Value + "x) " + line.Key);
			}
		}
		seen.Clear();
	}

	static void Screen()
	{
		Console.WriteLine("screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " full screen" : "") + (UnityEngine.Screen.lockCursor ? ", cursor locked" : ""));
		foreach (GameObject go in Host.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIButton button = go.GetComponent<UIButton>();
			UIInput input = go.GetComponent<UIInput>();
			AudioSource music = go.GetComponent<AudioSource>();
			if (label != null)
			{
				// Parent and name are printed together because names such as Label and MenuButton
				// occur under several parents.
				Console.WriteLine("label " + go.transform.parent.name + "/" + go.name + ": " + label.text);
			}
			if (sprite != null && sprite.enabled)
			{
				Console.WriteLine("sprite " + go.name + " " + go.transform.localScale.x + " " + sprite.color);
			}
			if (button != null)
			{
				Console.WriteLine("button " + go.name + (button.isEnabled ? "" : " (disabled)"));
			}
			if (input != null)
			{
				Console.WriteLine("input " + go.name + ": " + input.text);
			}
			if (music != null && go.tag == "MainCamera")
			{
				Console.WriteLine("music " + (music.isPlaying ? "playing" : "paused"));
			}
		}
		// Labels drawn at the same y share one row, the first as its ToString and the rest as
		// their text after two spaces; anything else sets y to -1, so the next label opens a new
		// row.
		string row = null;
		float y = -1;
		foreach (Drawn drawn in GUI.drawn)
		{
			if (drawn.kind == "label" && drawn.y == y)
			{
				row += "  " + drawn.text;
				continue;
			}
			if (row != null)
			{
				Console.WriteLine(row);
			}
			row = drawn.ToString();
			y = drawn.kind == "label" ? drawn.y : -1;
		}
		if (row != null)
		{
			Console.WriteLine(row);
		}
	}

	static void World()
	{
		foreach (GameObject go in Host.Objects)
		{
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			// Lists root objects, tagged objects and any child whose particles are playing.
			if (go.transform.parent == null || go.tag != "Untagged" || (particles != null && particles.isPlaying))
			{
				Console.WriteLine(go.tag + " " + go.name + " " + go.transform.position);
			}
		}
	}
}
