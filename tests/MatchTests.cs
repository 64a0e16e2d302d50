/*
 * Plays whole matches through the Game helpers. It covers choosing a faction and loadout, the
 * spawn countdown and its respawn cost, the kill feed and kill counting, the HUD keys and the
 * pause panel. It also covers how a match ends once a capital ship and then every flying pilot of
 * that side is lost. State is read through GameManager, and most tests start from Game.Spawn,
 * which ends with the local ship flying.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Offworld;
using Xunit;

public class MatchTests
{
	[Fact]
	public void FactionChoiceFillsTenPilotsASideAndCapitalsHaveCannons()
	{
		Game.Open(0);
		Game.Click("PlayButton");
		Game.Click("NinjaSelectButton");
		// Picking the Ninja side hides the side buttons and shows the ship buttons.
		Assert.Null(GameObject.Find("RoyalSelectButton"));
		Assert.NotNull(GameObject.Find("DestroyerButton"));
		Game.Click("SniperButton");
		Game.Click("TriCannonButton");
		// The countdown runs out without Space being pressed, so the local Blue pilot has a seat
		// but no ship.
		Game.Frames(95);
		Assert.Equal(Factions.Blue, Game.Manager.GetLocalPlayer().faction);
		int[] seats = new int[2];
		int[] flying = new int[2];
		foreach (GameManager.GamePlayer pilot in Game.Manager.GetGamePlayerList())
		{
			// Casting the faction to int indexes the two counters. Blue's counter is the one short
			// by the unspawned local pilot.
			seats[(int)pilot.faction]++;
		}
		foreach (GameObject ship in GameObject.FindGameObjectsWithTag("Player"))
		{
			flying[(int)ship.GetComponent<Player>().GetFaction()]++;
			// Every flying ship, computer pilots included, is expected to carry LongGun in socket
			// 0.
			Assert.Equal(AircraftWeapons.LongGun, ship.GetComponent<Player>().aircraft.sockets[0].aircraftWeapon);
		}
		Assert.Equal(new int[] { 10, 10 }, seats);
		Assert.Equal(new int[] { 10, 9 }, flying);

		GameObject[] capitals = GameObject.FindGameObjectsWithTag("CapitalShip");
		Assert.Equal(2, capitals.Length);
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Cannon").Length);
		foreach (GameObject capital in capitals)
		{
			// Red's capital is at z -700 and Blue's at +700.
			Assert.Equal(capital.GetComponent<CapitalShip>().faction == Factions.Red ? -700 : 700, capital.transform.position.z);
			// Three of the six cannons lie within 60 units of each capital.
			Assert.Equal(3, Array.FindAll(GameObject.FindGameObjectsWithTag("Cannon"), cannon => Vector3.Distance(cannon.transform.position, capital.transform.position) < 60).Length);
		}
	}

	[Fact]
	public void SpawnWaitsForTheCountdownIsFreeAtFirstThenCostsARespawn()
	{
		Game.Open(0);
		Game.Click("PlayButton");
		Game.Click("RoyalSelectButton");
		Game.Click("DestroyerButton");
		// Space before the countdown ends spawns nothing.
		Game.Press(KeyCode.Space);
		GameManager manager = Game.Manager;
		Assert.Null(manager.GetLocalPlayer().player);

		Game.Frames(90);
		Game.Press(KeyCode.Space);
		Player ship = manager.GetLocalPlayer().player;
		Assert.IsType<HeavyAircraft>(ship.aircraft);
		// The ship appears 20 units off the centre line on x, between z -626 and -620, on Red's
		// half near its capital.
		Assert.Equal(20, Mathf.Abs(ship.transform.position.x));
		Assert.InRange(ship.transform.position.z, -626, -620);
		// The first spawn is free, so Red still has 100 respawns. The respawn below costs one,
		// leaving 99.
		Assert.Equal(100, manager.GetTeamResources(Factions.Red));
		Assert.NotNull(GameObject.Find("PauseButton"));

		// Placing the ship at z 1201 must destroy it within one frame.
		ship.transform.position = new Vector3(0, 0, 1201);
		Game.Frames(1);
		Assert.True(ship == null);
		// Wait(3) is twelve quarter-second frames, enough for the respawn countdown.
		Game.Wait(3);
		Game.Press(KeyCode.Space);
		Assert.True(manager.GetLocalPlayer().player != null);
		Assert.Equal(99, manager.GetTeamResources(Factions.Red));
	}

	[Fact]
	public void FeedReportsEveryDeathAndKillsCountOnlyAcrossSides()
	{
		Game.Spawn("RoyalSelectButton");
		GameManager manager = Game.Manager;
		int me = manager.GetLocalPlayer().ID;
		int friend = Game.Pilot(Factions.Red).GetID();
		int enemy = Game.Pilot(Factions.Blue).GetID();
		string[] reasons = { "flew into a rock", "flew into a capital ship", "flew into another ship", "got killed by a turret" };
		for (int i = 0; i < reasons.Length; i++)
		{
			// Killer ids -1 to -4 match the reasons in order: -1 rock, -2 capital ship, -3 another
			// ship, -4 turret.
			manager.LocalAddPlayerDeath(me, -1 - i);
			Game.Frames(1);
			Assert.True(Game.Drawn("Player " + reasons[i]));
		}
		// Only the first two calls change counts. The enemy and the friend each gain a death, and
		// only the enemy kill is credited. Neither the self-kill nor the kill by -1 adds a kill or
		// a death.
		manager.LocalAddPlayerKill(me, enemy);
		manager.LocalAddPlayerKill(me, friend);
		manager.LocalAddPlayerKill(me, me);
		manager.LocalAddPlayerKill(-1, enemy);
		Game.Frames(1);
		Assert.True(Game.Drawn("Player killed " + Game.Name(enemy)));
		Assert.True(Game.Drawn("Player betrayed " + Game.Name(friend)));
		Assert.Equal(1, manager.GetGamePlayer(me).kills);
		Assert.Equal(4, manager.GetGamePlayer(me).deaths);
		Assert.Equal(1, manager.GetGamePlayer(enemy).deaths);
		Assert.Equal(1, manager.GetGamePlayer(friend).deaths);
	}

	[Fact]
	public void KeysShowScoresTargetAnEnemyGoFullScreenAndLeave()
	{
		Game.Spawn("RoyalSelectButton");
		Input.held.Add(KeyCode.Tab);
		Game.Frames(1);
		Assert.NotNull(GameObject.Find("StatPanel"));
		List<Drawn> names = GUI.drawn.FindAll(drawn => drawn.kind == "label" && drawn.x == 100);
		// The 20 name labels at x 100 are ten seats a side, with the local seat shown as Player.
		Assert.Equal(20, names.Count);
		Assert.Contains(names, drawn => drawn.text == "Player");
		Input.held.Clear();
		Game.Frames(1);
		Assert.Null(GameObject.Find("StatPanel"));
		Assert.False(Game.Drawn("Player"));

		Game.Press(KeyCode.T);
		List<GameManager.GamePlayer> enemies = Game.Manager.GetGamePlayerList().FindAll(pilot => pilot.faction == Factions.Blue);
		Assert.Contains(GUI.drawn, drawn => drawn.kind == "label" && enemies.Exists(pilot => Game.Name(pilot.ID) == drawn.text));

		// Return alone stays windowed. With LeftControl held it switches to full screen at width
		// 1920.
		Game.Press(KeyCode.Return);
		Assert.False(Screen.fullScreen);
		Input.held.Add(KeyCode.LeftControl);
		Game.Press(KeyCode.Return);
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);

		// Backspace leaves the match for the menu, level 0.
		Game.Press(KeyCode.Backspace);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("PlayButton"));
	}

	[Fact]
	public void PausePanelMutesInvertsYContinuesAndLeaves()
	{
		Game.Spawn("RoyalSelectButton");
		Game.Click("PauseButton");
		Assert.Null(GameObject.Find("PauseButton"));
		Game.Click("MuteButton");
		// In the match the music plays from Camera, not from CameraMain as on the menu.
		Assert.False(GameObject.Find("Camera").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Unmute Sound", Game.Label("MuteButton/Label"));
		Game.Click("YInvertButton");
		Assert.True(OffworldData.yInvert);
		// Each label names the state the next click switches to.
		Assert.Equal("Normal Y", Game.Label("YInvertButton/Label"));
		Game.Click("YInvertButton");
		Assert.False(OffworldData.yInvert);
		Assert.Equal("Inverted Y", Game.Label("YInvertButton/Label"));

		Game.Click("ContinueButton");
		Assert.Null(GameObject.Find("ContinueButton"));
		Assert.NotNull(GameObject.Find("PauseButton"));
		Game.Click("PauseButton");
		Game.Click("MenuButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LosingTheCapitalRespawnsAndPilotsEndsTheMatch()
	{
		Game.Spawn("RoyalSelectButton");
		GameManager manager = Game.Manager;
		manager.LocalCapitalShipDamage((int)Factions.Blue, 5000);
		// 5000 damage leaves 15000, so Blue's capital starts at 20000.
		Assert.Equal(15000, manager.GetCapitalHealth(Factions.Blue));
		Game.Wait(7);

		Player pilot = Game.Pilot(Factions.Blue);
		int id = pilot.GetID();
		int respawns = manager.GetTeamResources(Factions.Blue);
		pilot.aircraft.AlterHealth(1000);
		Game.Frames(2);
		// While Blue's capital stands, a downed pilot is back in its seat within two frames, at
		// the cost of at least one respawn.
		Assert.True(pilot == null);
		Assert.True(manager.GetGamePlayer(id).player != null);
		Assert.True(manager.GetTeamResources(Factions.Blue) < respawns);

		manager.LocalCapitalShipDamage((int)Factions.Blue, 5000);
		Game.Frames(1);
		Assert.Equal(10000, manager.GetCapitalHealth(Factions.Blue));
		// At 10000 of 20000 health, the bar is 140 wide.
		Assert.Equal(140, GameObject.Find("EnemyCapital/CapitalHealthBar").transform.localScale.x, 3);
		Assert.Equal(manager.GetTeamResources(Factions.Blue).ToString(), Game.Label("EnemyCapital/EnemyRespawnLabel"));
		Assert.Equal(manager.GetTeamResources(Factions.Red).ToString(), Game.Label("PlayerCapital/PlayerRespawnLabel"));

		manager.GetGamePlayer(id).player.aircraft.AlterHealth(1000);
		Game.Frames(1);
		manager.LocalCapitalShipDamage((int)Factions.Blue, 20000);
		Game.Frames(1);
		// 20000 more damage brings the capital to 0, not below. Blue then shows 0 respawns, and
		// the pilot killed just before is not back.
		Assert.Equal(0, manager.GetCapitalHealth(Factions.Blue));
		Assert.Equal("0", Game.Label("EnemyCapital/EnemyRespawnLabel"));
		Assert.True(manager.GetGamePlayer(id).player == null);
		// Losing the capital does not end the match by itself. The window opens once every Blue
		// pilot still flying is killed too.
		Assert.False(manager.showVictoryWindow);

		foreach (GameManager.GamePlayer blue in manager.GetGamePlayerList().FindAll(seat => seat.faction == Factions.Blue && seat.player != null))
		{
			blue.player.aircraft.AlterHealth(1000);
		}
		Game.Frames(3);
		Assert.True(manager.showVictoryWindow);
		Assert.Equal(Factions.Red, manager.winningFaction);
		// Red won, and the local player is Red, so the header reads as a win with the Royal text
		// and background.
		Assert.Equal("You have won the battle!", Game.Label("GameOverHeader"));
		Assert.Equal("The Royal families are victorious!", Game.Label("GameOverDesc"));
		Assert.NotNull(GameObject.Find("RoyalBackground"));
		Assert.Null(GameObject.Find("NinjaBackground"));

		Game.Click("RestartButton");
		// Restart opens the game level, 1, at the side choice.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("RoyalSelectButton"));
	}
}
