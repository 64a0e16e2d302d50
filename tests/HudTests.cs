/*
 * Checks that the HUD health bar scales with the ship's health, and that a hit flash appears on
 * damage and is gone twelve frames later.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class HudTests
{
	[Fact]
	public void HealthBarFollowsHealthAndFlashesOnAHit()
	{
		Player ship = Game.Spawn("RoyalSelectButton", "DestroyerButton");
		Transform bar = GameObject.Find("HealthMeter").transform;
		Assert.Equal(98, bar.localScale.x);
		Assert.Null(GameObject.Find("hitFlash"));
		ship.aircraft.AlterHealth(50);
		Assert.True(ship.aircraft.hit);
		Game.Frames(1);
		// AlterHealth(50) takes 200 down to 150, so the 98-wide bar becomes 98 * 150 / 200 = 73.5.
		Assert.Equal(98 * 150 / 200f, bar.localScale.x, 3);
		Assert.NotNull(GameObject.Find("hitFlash"));
		Game.Frames(12);
		Assert.False(ship.aircraft.hit);
		Assert.Null(GameObject.Find("hitFlash"));
	}
}
