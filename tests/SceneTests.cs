/*
 * Checks scene prototypes and effects. A drone patrols, attacks a player inside radar range and
 * retreats once the player leaves. A BasicEnemy turns to the nearest player, then to the next when
 * that one dies. It also checks the menu capital's turning, the skydome camera copying the main
 * camera, and burning wheat.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class SceneTests
{
	[Fact]
	public void DronePatrolsAttacksAPlayerInRadarRangeAndRetreats()
	{
		Game.Open(0);
		Game.Click("PlayButton");
		EnemyBase drone = GameObject.Find("EnemyDrone").GetComponent<EnemyBase>();
		Vector3 start = drone.transform.position;
		Game.Frames(95);
		Assert.DoesNotContain(Game.log, line => line.Contains("BasicEnemy"));
		Assert.Equal(EnemyBase.BehaviourStates.Patrol, drone.behaviour);
		// While patrolling, the drone moves more than 50 units in 95 frames.
		Assert.True(Vector3.Distance(start, drone.transform.position) > 50);

		Player pilot = Game.Pilot(Factions.Red);
		// 60 units ahead on z is inside radar range. At (0,500,0) the pilot is outside it, so the
		// drone retreats and drops its target.
		Game.Place(pilot, drone.transform.position + new Vector3(0, 0, 60), 0);
		Game.Frames(1);
		Assert.Equal(EnemyBase.BehaviourStates.Attack, drone.behaviour);
		Assert.Same(pilot.gameObject, drone.target);
		pilot.transform.position = new Vector3(0, 500, 0);
		Game.Frames(1);
		Assert.Equal(EnemyBase.BehaviourStates.Retreat, drone.behaviour);
		Assert.Null(drone.target);

		// The other prototype chases the nearest player, and the next one as soon as that one dies.
		Transform hunter = GameObject.Find("BasicEnemy").transform;
		hunter.position = new Vector3(0, 0, -1100);
		Player near = Game.Pilot(Factions.Red);
		Player far = Game.Pilot(Factions.Blue);
		// For 80 frames both pilots are pinned relative to the hunter each frame, Red 30 to the
		// side and Blue 60 behind. Only distance sets them apart.
		for (int i = 0; i < 80; i++)
		{
			Game.Place(near, hunter.position + new Vector3(-30, 0, 0), 0);
			Game.Place(far, hunter.position + new Vector3(0, 0, -60), 0);
			Game.Frames(1);
		}
		Assert.True(Game.Angle(hunter, near.transform.position) < 10);
		near.aircraft.AlterHealth(1000);
		Game.Frames(2);
		Assert.True(near == null);
		Assert.True(Game.Angle(hunter, far.transform.position) < 10);
	}

	[Fact]
	public void MenuCapitalTurnsSkydomeFollowsTheCameraAndWheatBurns()
	{
		Game.Open(0);
		Transform capital = GameObject.Find("CapitalShip").transform;
		float turn = capital.eulerAngles.y;
		Game.Frames(10);
		// Ten frames at the default 1/30 s turn the menu capital one degree.
		Assert.Equal(turn + 1, capital.eulerAngles.y, 3);

		Game.Click("PlayButton");
		Game.Frames(1);
		Transform camera = Camera.main.transform;
		GameObject skydome = GameObject.Find("Skydome");
		Transform sky = skydome.transform.FindChild("SkydomeCamera");
		Assert.True(skydome.GetComponent<Renderer>().enabled);
		Assert.True(sky.GetComponent<Camera>().enabled);
		Quaternion look = camera.rotation;
		Wheat wheat = GameObject.Find("EnvironmentParent/Wheat").GetComponent<Wheat>();
		wheat.SetOnFire();
		Game.Frames(30);
		Assert.True(camera.rotation != look);
		// The skydome camera copies the main camera's rotation exactly.
		Assert.True(sky.rotation == camera.rotation);
		// After 30 frames at 1/30 s, one second, the wheat material's _Blend is 0.1.
		Assert.Equal(0.1f, wheat.renderer.material.floats["_Blend"], 3);
		Assert.True(wheat.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
	}
}
