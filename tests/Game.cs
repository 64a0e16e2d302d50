// Test helper: plays the host's part as the example does, through the project's levels and prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Offworld;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static List<string> log = new List<string>();

	static Game()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "offworld-tests-" + Environment.ProcessId));
		Debug.output = log.Add;
		Host.levels = Levels.list;
		Host.prefabs = Prefabs.list;
	}

	public static void Open(int level)
	{
		PlayerPrefs.DeleteAll();
		Reopen(level);
	}

	// Opens a level keeping what PlayerPrefs holds, as a second start of the game does.
	public static void Reopen(int level)
	{
		Input.held.Clear();
		Input.axes.Clear();
		OffworldData.playAudio = true;
		OffworldData.yInvert = false;
		Screen.lockCursor = false;
		log.Clear();
		Host.LoadLevel(level);
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
		}
	}

	public static void Press(KeyCode key)
	{
		Input.held.Add(key);
		Frames(1);
		Input.held.Remove(key);
		Frames(1);
	}

	public static void Click(string name)
	{
		UICamera.Click(name);
		Frames(2);
	}

	public static GameManager Manager
	{
		get { return GameObject.Find("GameController").GetComponent<GameManager>(); }
	}

	// Menu, Play, a side and a ship, then Space once the respawn countdown is over.
	public static Player Spawn(string side, string ship)
	{
		Open(0);
		Click("PlayButton");
		Click(side);
		Frames(1);
		Click(ship);
		Frames(100);
		Press(KeyCode.Space);
		return Manager.GetLocalPlayer().player;
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
