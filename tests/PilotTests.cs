/*
 * Checks computer pilots. One turns toward an enemy placed 25 degrees off its nose and fires once
 * that enemy is kept dead ahead. Another steers away from a rock in its path.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class PilotTests
{
	[Fact]
	public void PilotTurnsToAnEnemyAndShootsOnceAligned()
	{
		Game.Spawn("RoyalSelectButton");
		Game.Wait(3);
		Player hunter = Game.Pilot(Factions.Red);
		Player prey = Game.Pilot(Factions.Blue);
		Game.Place(hunter, new Vector3(0, 300, 0), 0);
		// The prey is 80 units out at 25 degrees. After 20 frames the hunter must face it within
		// 10 degrees.
		Game.Place(prey, new Vector3(0, 300, 0) + Quaternion.Euler(0, 25, 0) * Vector3.forward * 80, 0);
		Game.Frames(20);
		Assert.True(Game.Angle(hunter, prey.transform.position) < 10);

		bool fired = false;
		for (int i = 0; i < 20 && !fired; i++)
		{
			// Each frame the prey is put 60 units straight ahead. The gun position read before the
			// frame is where a fresh bullet appears.
			Game.Place(prey, hunter.transform.position + hunter.transform.forward * 60, hunter.transform.eulerAngles.y);
			Vector3 gun = hunter.aircraft.sockets[0].go.transform.position;
			Game.Frames(1);
			fired = Game.Bullet(gun);
		}
		Assert.True(fired);
	}

	[Fact]
	public void PilotSteersAwayFromARockOnItsWay()
	{
		Game.Spawn("RoyalSelectButton");
		Game.Wait(3);
		Player pilot = Game.Pilot(Factions.Red);
		Vector3 rock = new Vector3(0, 300, 50);
		Object.Instantiate(Resources.Load("Environment/Rock1"), rock, Quaternion.identity);
		Game.Place(pilot, new Vector3(0, 300, 0), 0);
		// The Blue pilot is put beyond the rock on the same line, at z 150.
		Game.Place(Game.Pilot(Factions.Blue), new Vector3(0, 300, 150), 0);
		Game.Frames(10);
		Assert.True(Game.Angle(pilot, rock) > 40);
		Assert.True(pilot != null);
	}
}
