/*
 * Checks each weapon through a spawned Royal ship. It covers the default gun killing a Blue pilot
 * and its blasts expiring, mines dropped behind, the fighter gun and boost, the destroyer's two
 * arrow carts, and the flamethrower on a pilot and on wheat. Units are placed at fixed points with
 * Game.Place, so hits are measured from known positions.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class WeaponTests
{
	[Fact]
	public void BulletsKillAnEnemyForAKillAndTheirBlastsExpire()
	{
		Player ship = Game.Spawn("RoyalSelectButton");
		Game.Wait(5);
		Player enemy = Game.Pilot(Factions.Blue);
		Aircraft target = enemy.aircraft;
		int id = enemy.GetID();
		Game.Place(ship, new Vector3(0, 300, 0), 0);
		Game.Place(enemy, new Vector3(0, 300, 30), 0);
		// AlterHealth takes the amount off, so the enemy is left at 15. The killing shot brings it
		// to -5, a 20-point hit.
		target.AlterHealth(target.health - 15);
		// One held frame of Mouse0 fires. Three more frames let the bullet cross the 30 units to
		// the enemy.
		Game.Hold(KeyCode.Mouse0, 1);
		Game.Frames(3);
		Assert.Equal(-5, target.health);
		Assert.True(enemy == null);
		Assert.True(Game.Drawn("Player killed " + Game.Name(id)));
		Assert.Equal(1, Game.Manager.GetLocalPlayer().kills);
		Assert.Equal(1, Game.Manager.GetGamePlayer(id).deaths);

		GameObject[] blasts = Game.Blasts(new Vector3(0, 300, 35));
		Assert.NotEmpty(blasts);
		// Wait(2.25f) is nine quarter-second frames, after which every blast is destroyed.
		Game.Wait(2.25f);
		Assert.All(blasts, blast => Assert.True(blast == null));
	}

	[Fact]
	public void MinesDropBehindAndHurtAnEnemyThatTouchesOne()
	{
		Player ship = Game.Spawn("RoyalSelectButton");
		Game.Wait(5);
		// Over 1000 from the centre, where pilots hunt no one, so no stray shot takes a mine.
		Game.Place(ship, new Vector3(0, 0, -1100), 0);
		// After a one-frame Mouse1 press and 60 more frames, five mines lie dropped and the owner
		// is unhurt.
		Game.Press(KeyCode.Mouse1);
		Game.Frames(60);
		GameObject[] mines = GameObject.FindGameObjectsWithTag("Mine");
		Assert.Equal(5, mines.Length);
		Assert.Equal(ship.aircraft.maxHealth, ship.aircraft.health);

		Player enemy = Game.Pilot(Factions.Blue);
		float health = enemy.aircraft.health;
		Game.Place(enemy, mines[0].transform.position, 0);
		Game.Frames(1);
		// Touching a mine takes at least 40 health and destroys the mine.
		Assert.True(enemy.aircraft.health <= health - 40);
		Assert.True(mines[0] == null);

		// A unit that lingers near a mine sets it off, and the nearer one takes more.
		Assert.True(Lingering(ship, Game.Pilot(Factions.Red), 4.5f) > Lingering(ship, Game.Pilot(Factions.Blue), 5.5f));
	}

	/// <summary>
	/// Spawns a mine at (300,0,-1100) owned by the ship's id. It pins the unit above it for twelve
	/// frames, checks the mine went off, and returns the health lost.
	/// </summary>
	static float Lingering(Player owner, Player unit, float distance)
	{
		GameObject mine = (GameObject)Object.Instantiate(Resources.Load("Projectiles/Mine"), new Vector3(300, 0, -1100), Quaternion.identity);
		mine.GetComponent<BulletMine>().Init(owner.GetID(), 40, Vector3.zero, 0, 1);
		float health = unit.aircraft.health;
		for (int i = 0; i < 12; i++)
		{
			Game.Place(unit, mine.transform.position + Vector3.up * distance, 0);
			Game.Frames(1);
		}
		Assert.True(mine == null);
		return health - unit.aircraft.health;
	}

	[Fact]
	public void FighterGunFiresFromTheNoseAndBoostOutrunsMaximumSpeed()
	{
		Player ship = Game.Spawn("RoyalSelectButton", "DestroyerButton", "FighterButton", "SmokeButton");
		Aircraft aircraft = ship.aircraft;
		Assert.Equal(AircraftWeapons.TriCannon, aircraft.sockets[0].aircraftWeapon);
		Assert.IsType<WeaponBoost>(aircraft.sockets[1].weapon);
		// Both positions are read before the frame, so the bullet check and the distance moved use
		// the frame's start.
		Vector3 gun = aircraft.sockets[0].go.transform.position;
		Vector3 from = ship.transform.position;
		Game.Hold(KeyCode.Mouse0, 1);
		Assert.True(Game.Bullet(gun));
		// One frame at 1/30 s moves speed/30 units. A boosted frame must cover more than
		// maximumSpeed/30.
		Assert.Equal(aircraft.speed / 30, Vector3.Distance(from, ship.transform.position), 3);

		from = ship.transform.position;
		Game.Hold(KeyCode.Mouse1, 1);
		Assert.True(Vector3.Distance(from, ship.transform.position) > aircraft.maximumSpeed / 30);
	}

	[Fact]
	public void DestroyerWithArrowsShootsFromBothSideCartsIntoAUnit()
	{
		// Even with Sniper and TriCannon picked earlier, the ship ends with LongGun in socket 0
		// and arrow carts in sockets 1 and 2.
		Player ship = Game.Spawn("RoyalSelectButton", "SniperButton", "TriCannonButton", "DestroyerButton", "ArrowButton");
		Aircraft aircraft = ship.aircraft;
		Assert.IsType<HeavyAircraft>(aircraft);
		Assert.Equal(AircraftWeapons.LongGun, aircraft.sockets[0].aircraftWeapon);
		Assert.IsType<WeaponArrowCart>(aircraft.sockets[1].weapon);
		Assert.IsType<WeaponArrowCart>(aircraft.sockets[2].weapon);
		ParticleSystem[] arrows = ship.GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(2, arrows.Length);

		Player enemy = Game.Pilot(Factions.Blue);
		Game.Place(ship, new Vector3(0, 300, 0), 0);
		// (-11,300,17) is about 20 units ahead and to the left, where the checks expect the side
		// weapons to reach.
		Game.Place(enemy, new Vector3(-11, 300, 17), 0);
		float health = enemy.aircraft.health;
		Vector3 gun = aircraft.sockets[0].go.transform.position;
		Assert.DoesNotContain(arrows, arrow => arrow.isPlaying);
		Game.Hold(KeyCode.Mouse1, 1);
		Assert.All(arrows, arrow => Assert.True(arrow.isPlaying));
		// Firing with Mouse1 sends no bullet from the main gun.
		Assert.False(Game.Bullet(gun));
		Assert.True(enemy.aircraft.health < health);
		Game.Frames(45);
		// After 45 frames the arrows no longer hurt the enemy placed in front by Burn.
		Assert.Equal(0, Burn(ship, enemy));
	}

	[Fact]
	public void FlamethrowerBurnsAUnitAndSetsWheatOnFire()
	{
		Player ship = Game.Spawn("RoyalSelectButton", "DestroyerButton");
		Assert.IsType<WeaponFlameThrower>(ship.aircraft.sockets[1].weapon);
		Player enemy = Game.Pilot(Factions.Blue);
		Game.Place(ship, new Vector3(0, 300, 0), 0);
		Game.Place(enemy, new Vector3(-11, 300, 17), 0);
		float health = enemy.aircraft.health;
		Game.Hold(KeyCode.Mouse1, 1);
		Assert.True(enemy.aircraft.health < health);
		Game.Frames(30);
		Assert.Equal(0, Burn(ship, enemy));

		GameObject wheat = GameObject.Find("EnvironmentParent/Wheat");
		ParticleSystem fire = wheat.GetComponentsInChildren<ParticleSystem>()[0];
		Assert.False(fire.isPlaying);
		// 40 units short of the wheat, heading at it. Two frames of flame set it burning and leave
		// the ship intact.
		Game.Place(ship, wheat.transform.position - new Vector3(0, 0, 40), 0);
		Game.Hold(KeyCode.Mouse1, 2);
		Assert.True(fire.isPlaying);
		Assert.True(ship != null);
	}

	// Health an enemy right in front of the ship loses in a frame.
	static float Burn(Player ship, Player enemy)
	{
		Game.Place(ship, new Vector3(0, 300, 0), 0);
		Game.Place(enemy, new Vector3(-11, 300, 17), 0);
		float health = enemy.aircraft.health;
		Game.Frames(1);
		return health - enemy.aircraft.health;
	}
}
