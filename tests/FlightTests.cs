/*
 * Drives a spawned ship by setting mouse and joystick axes and holding keys. It then checks
 * heading, roll, the speed limits, propeller spin, camera follow, weapon-stand stepping, and death
 * by rock with the respawn panel. Each test starts from Game.Spawn, which reopens level 0 with
 * cleared PlayerPrefs and input.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class FlightTests
{
	[Fact]
	public void ShipSteersRollsAndThrottlesAndTheCameraFollows()
	{
		Player ship = Game.Spawn("RoyalSelectButton");
		Aircraft aircraft = ship.aircraft;
		// Three frames of Mouse X at 40, then one at -40, must still leave the nose turned right,
		// so one opposite frame does not undo the turn.
		Input.axes["Mouse X"] = 40;
		Game.Frames(3);
		Input.axes["Mouse X"] = -40;
		Game.Frames(1);
		Assert.True(ship.transform.forward.x > 0.1f);
		Input.axes["Mouse X"] = 0;
		// With the mouse at rest, three frames of joystick axis 3 at -1 bring forward.x back to
		// zero within three decimals.
		Input.axes["joystick axis 3"] = -1;
		Game.Frames(3);
		Input.axes.Clear();
		Assert.Equal(0, ship.transform.forward.x, 3);

		// Five frames of A give a 15-degree roll. Ten frames of D then swing 30 degrees the other
		// way, to 345, which is -15 wrapped into 0 to 360. A rate of 3 degrees a frame fits both
		// checks.
		Game.Hold(KeyCode.A, 5);
		Assert.Equal(15, ship.transform.eulerAngles.z, 0);
		Game.Hold(KeyCode.D, 10);
		Assert.Equal(345, ship.transform.eulerAngles.z, 0);

		Input.held.Add(KeyCode.W);
		// Wait(1.25f) runs five quarter-second frames, and the speed must then sit exactly at
		// maximumSpeed.
		Game.Wait(1.25f);
		Assert.Equal(aircraft.maximumSpeed, aircraft.speed);
		Input.held.Clear();
		Input.held.Add(KeyCode.S);
		// Wait(2.25f) is nine quarter-second frames of S, after which the speed equals
		// minimumSpeed exactly.
		Game.Wait(2.25f);
		Assert.Equal(aircraft.minimumSpeed, aircraft.speed);
		Input.held.Clear();

		Transform propeller = ship.transform.FindChild("Propeller");
		// The angle is read before the wait, so the later check shows the propeller turned during
		// it.
		float spin = propeller.localEulerAngles.z;
		Game.Place(ship, new Vector3(300, 100, 0), 90);
		// Eight quarter-second frames at the new spot, heading 90, must bring the camera within 40
		// units.
		Game.Wait(2);
		Assert.True(Vector3.Distance(Camera.main.transform.position, ship.transform.position) < 40);
		Assert.NotEqual(spin, propeller.localEulerAngles.z);
	}

	[Fact]
	public void QAndEMoveTheWeaponStandWithinItsEnds()
	{
		Player ship = Game.Spawn("RoyalSelectButton", "DestroyerButton");
		Assert.Equal(WeaponStand.Middle, ship.aircraft.WeaponStand);
		Game.Press(KeyCode.E);
		Assert.Equal(WeaponStand.Right, ship.aircraft.WeaponStand);
		// A second E at the Right end leaves it at Right, so the stand does not wrap round.
		Game.Press(KeyCode.E);
		Assert.Equal(WeaponStand.Right, ship.aircraft.WeaponStand);
		Game.Press(KeyCode.Q);
		Assert.Equal(WeaponStand.Middle, ship.aircraft.WeaponStand);
		// From Middle, the first Q reaches Left and the second is held there.
		Game.Press(KeyCode.Q);
		Game.Press(KeyCode.Q);
		Assert.Equal(WeaponStand.Left, ship.aircraft.WeaponStand);
		// JoystickButton5 and JoystickButton4 step right and left, as E and Q do.
		Game.Press(KeyCode.JoystickButton5);
		Assert.Equal(WeaponStand.Middle, ship.aircraft.WeaponStand);
		Game.Press(KeyCode.JoystickButton4);
		Assert.Equal(WeaponStand.Left, ship.aircraft.WeaponStand);
	}

	[Fact]
	public void RockKillsTheShipShowsTheDeathPanelAndSpaceRespawns()
	{
		Player ship = Game.Spawn("RoyalSelectButton");
		GameObject rock = GameObject.Find("EnvironmentParent/Rock1");
		Object.Instantiate(Resources.Load("Environment/Rock2"), rock.transform.position, Quaternion.identity);
		Game.Place(ship, rock.transform.position, 0);
		Game.Frames(3);
		// Unity's overloaded == reports a destroyed object as null, so this checks the ship was
		// destroyed within three frames.
		Assert.True(ship == null);
		Assert.NotEmpty(Game.Blasts(rock.transform.position));
		Assert.True(Game.Drawn("Player flew into a rock"));
		Assert.Equal(1, Game.Manager.GetLocalPlayer().deaths);
		// The death panel shows FighterButton and hides PauseButton. Space swaps them back once a
		// ship is flying again.
		Assert.NotNull(GameObject.Find("FighterButton"));
		Assert.Null(GameObject.Find("PauseButton"));

		Game.Press(KeyCode.Space);
		Assert.True(Game.Manager.GetLocalPlayer().player != null);
		Assert.NotNull(GameObject.Find("PauseButton"));
		Assert.Null(GameObject.Find("FighterButton"));
	}
}
