/*
 * Checks the capital ship cannons. They hit an enemy ship in range but not their own side, catch
 * fire when a bullet lands, die at 20 damage and come back after about forty seconds.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class TurretTests
{
	[Fact]
	public void CannonShootsAnEnemyInRangeButNotItsOwnSide()
	{
		Player ship = Game.Spawn("RoyalSelectButton");
		Game.Wait(5);
		float health = ship.aircraft.health;
		// At z -555, on Red's side, nothing hits the Royal ship in 15 frames. At z +555, facing
		// Red, it takes exactly one 10-point hit.
		Game.Place(ship, new Vector3(0, 25, -555), 0);
		Game.Frames(15);
		Assert.Equal(health, ship.aircraft.health);
		Game.Place(ship, new Vector3(0, 25, 555), 180);
		Game.Frames(15);
		Assert.Equal(health - 10, ship.aircraft.health);
	}

	[Fact]
	public void CannonBurnsWhenShotDiesAndComesBackAfterFortySeconds()
	{
		Game.Open(0);
		Game.Click("PlayButton");
		Game.Frames(2);
		Cannon cannon = GameObject.FindGameObjectWithTag("Cannon").GetComponent<Cannon>();
		ParticleSystem fire = cannon.GetComponentsInChildren<ParticleSystem>()[0];
		Assert.False(fire.isPlaying);
		// The bullet starts 10 units above the cannon, rotated to point straight down onto it.
		GameObject bullet = (GameObject)Object.Instantiate(Resources.Load("Projectiles/Bullet"), cannon.transform.position + Vector3.up * 10, Quaternion.Euler(90, 0, 0));
		// Owner id -4 is the turret cause in the kill feed.
		bullet.GetComponent<BasicBullet>().SetOwner(Game.Manager.gameObject, -4, 500, 10, 300);
		Game.Frames(1);
		Assert.True(fire.isPlaying);
		Assert.False(cannon.IsDead());
		// 19 damage leaves the cannon alive and one more kills it, so it holds 20 health.
		cannon.InflictDamage(19);
		Assert.False(cannon.IsDead());
		cannon.InflictDamage(1);
		Assert.True(cannon.IsDead());

		// With deltaTime 1, each frame is a second: still dead after 38, back after 41.
		Time.deltaTime = 1;
		Game.Frames(38);
		Assert.True(cannon.IsDead());
		Game.Frames(3);
		Time.deltaTime = 1f / 30f;
		Assert.False(cannon.IsDead());
	}
}
