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
		// Points the config folder at a temp folder for this process, so whatever the game writes
		// there stays out of the user's own config and apart from other test processes.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "offworld-tests-" + Environment.ProcessId));
		// Collects debug output so tests can search it through log.
		Debug.output = log.Add;
		Host.levels = Levels.list;
		Host.prefabs = Prefabs.list;
	}

	public static void Open(int level)
	{
		// Wiping PlayerPrefs makes every Open a first start, which the binding tests rely on.
		PlayerPrefs.DeleteAll();
		Reopen(level);
	}

	// Opens a level keeping what PlayerPrefs holds, as a second start of the game does.
	public static void Reopen(int level)
	{
		// Input, settings and the time step are static and would otherwise leak from one test into
		// the next.
		Input.held.Clear();
		Input.axes.Clear();
		OffworldData.playAudio = true;
		OffworldData.yInvert = false;
		Screen.lockCursor = false;
		Screen.SetResolution(1280, 720, false);
		Time.deltaTime = 1f / 30f;
		log.Clear();
		Host.LoadLevel(level);
		// One frame lets the level's start code run before the test looks at the scene.
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
		}
	}

	// Lets game time pass in quarter-second frames.
	public static void Wait(float seconds)
	{
		Time.deltaTime = 0.25f;
		// The count is truncated: 2.25 s gives 9 frames and 1.25 s gives 5, and any part under a
		// quarter second is dropped.
		Frames((int)(seconds * 4));
		Time.deltaTime = 1f / 30f;
	}

	public static void Press(KeyCode key)
	{
		Input.held.Add(key);
		Frames(1);
		// The extra frame after release lets key-up readings see the release.
		Input.held.Remove(key);
		Frames(1);
	}

	public static void Hold(KeyCode key, int frames)
	{
		Input.held.Add(key);
		Frames(frames);
		// Unlike Press, no frame runs after the release.
		Input.held.Remove(key);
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

	// Menu, Play, a side, ship and weapon buttons, then Space once the respawn countdown is over.
	public static Player Spawn(string side, params string[] buttons)
	{
		Open(0);
		Click("PlayButton");
		Click(side);
		Frames(1);
		foreach (string button in buttons)
		{
			Click(button);
		}
		// 95 frames at 1/30 s is a little over three seconds, past the countdown that MatchTests
		// waits 90 frames for.
		Frames(95);
		Press(KeyCode.Space);
		return Manager.GetLocalPlayer().player;
	}

	// A computer pilot of that side that is flying.
	public static Player Pilot(Factions faction)
	{
		foreach (GameManager.GamePlayer pilot in Manager.GetGamePlayerList())
		{
			if (pilot.isNPC && pilot.faction == faction && pilot.player != null)
			{
				return pilot.player;
			}
		}
		// Null when no computer pilot of that side is flying at the moment.
		return null;
	}

	public static void Place(Component unit, Vector3 position, float heading)
	{
		unit.transform.position = position;
		unit.transform.eulerAngles = new Vector3(0, heading, 0);
	}

	// Degrees between where a unit heads and a point.
	public static float Angle(Component unit, Vector3 point)
	{
		Vector3 to = (point - unit.transform.position).normalized;
		// The dot product of two unit vectors can drift just past ±1, and Acos would then return
		// NaN.
		return (float)(Math.Acos(Mathf.Clamp(Vector3.Dot(unit.transform.forward, to), -1, 1)) * 180 / Math.PI);
	}

	// Whether a bullet sits at that point, as one does in the frame a gun there fires it.
	public static bool Bullet(Vector3 at)
	{
		return Array.Exists(Host.Objects, go => go.GetComponent<BasicBullet>() != null && Vector3.Distance(go.transform.position, at) < 0.1f);
	}

	public static GameObject[] Blasts(Vector3 near)
	{
		return Array.FindAll(Host.Objects, go => go.GetComponent<ParticleBase>() != null && Vector3.Distance(go.transform.position, near) < 15);
	}

	public static string Name(int id)
	{
		return Manager.GetGamePlayer(id).npcName;
	}

	public static bool Drawn(string text)
	{
		return GUI.drawn.Exists(drawn => drawn.text == text);
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
