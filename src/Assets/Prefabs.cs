/*
 * Builds, in code, the objects the game loads by resource path. The static constructor fills list
 * with one factory per path, and each call to a factory builds a new GameObject through Make and
 * Model, adds colliders, network views and game components, and sets their tuning values. Ship,
 * preview and capital entries are made once for each suffix in OffworldData.teamSuffix, so their
 * number follows that list. Weapon keys are the AircraftWeapons names, the same strings
 * Aircraft.SetWeapon appends to "Weapons/" when it loads a weapon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Offworld
{
	// The prefabs under Resources, built with the game's own classes as the editor would hold them
	public static class Prefabs
	{
		/// <summary>
		/// Keyed by resource path. Assigning to a key again replaces the earlier factory, so two
		/// equal team suffixes would leave one set of ship entries.
		/// </summary>
		public static Dictionary<string, Func<GameObject>> list = new Dictionary<string, Func<GameObject>>();

		static Prefabs()
		{
			foreach (string team in OffworldData.teamSuffix)
			{
				// Only the suffix Royal gets +1 and every other suffix gets -1, which mirrors that
				// team's capital ship along z (see Capital).
				float side = team == "Royal" ? 1 : -1;
				// Light ship: speed 40 within 20 to 60, turn 70, health 100, collider radius 2.
				// Socket 0 sits on the nose and is the one Aircraft.Fire fires alone for primary;
				// socket 1 sits below the tail.
				list["Ships/" + team + "_LightAircraft"] = () => Aircraft<LightAircraft>(Ship.Light, 40, 20, 60, 70, 100, 2, Vector3.zero,
					Socket(new Vector3(0, 0, 2), Vector3.zero), Socket(new Vector3(0, -0.5f, -2), Vector3.zero));
				// Heavy ship: speed 30 within 15 to 45, turn 45, health 200, radius 3 and a camera
				// offset. Its side sockets at x -2 and 2 are yawed -30 and 30 degrees, so they
				// splay outward.
				list["Ships/" + team + "_HeavyAircraft"] = () => Aircraft<HeavyAircraft>(Ship.Heavy, 30, 15, 45, 45, 200, 3, new Vector3(0, -1, 5),
					Socket(new Vector3(0, 0, 3), Vector3.zero), Socket(new Vector3(-2, 0, 1), new Vector3(0, -30, 0)), Socket(new Vector3(2, 0, 1), new Vector3(0, 30, 0)));
				// Previews are bare renderable objects named Preview with no game components.
				list["ShipPreviews/" + team + "_LightPreview"] = () => Model("Preview", null);
				list["ShipPreviews/" + team + "_HeavyPreview"] = () => Model("Preview", null);
				list["CapitalShips/" + team + "_CapitalShip"] = () => Capital(side);
			}
			list["Cannon"] = Cannon;
			list["Bullet"] = Bullet;
			// Bullet can be loaded under two paths, and both build the same object.
			list["Projectiles/Bullet"] = Bullet;
			list["Projectiles/Mine"] = Mine;
			list["Projectiles/Flamethrower"] = () => Burst("Flamethrower", 1);
			list["Projectiles/Arrows"] = () => Burst("Arrows", 1.5f);
			list["PFX/Fire"] = () => Particles("Fire");
			list["PFX/Large area fire"] = () => Particles("Large area fire");
			list["ExplosionV1"] = Explosion;
			// Arguments are projectile, damage, speed, distance and cooldown: LongGun does 20
			// damage with cooldown 0.5, while TriCannon does 8 with cooldown 0.15.
			list["Weapons/" + AircraftWeapons.LongGun] = () => Weapon<WeaponBase>("Bullet", 20, 600, 800, 0.5f);
			list["Weapons/" + AircraftWeapons.TriCannon] = () => Weapon<WeaponBase>("Bullet", 8, 400, 400, 0.15f);
			list["Weapons/" + AircraftWeapons.FloatingMines] = () => Weapon<WeaponMine>("Mine", 40, 0, 0, 4);
			list["Weapons/" + AircraftWeapons.Boost] = () => Weapon<WeaponBoost>(null, 0, 0, 0, 5);
			list["Weapons/" + AircraftWeapons.FlameThrower] = () => Weapon<WeaponFlameThrower>(null, 30, 0, 0, 0.5f);
			list["Weapons/" + AircraftWeapons.ArrowCart] = () => Weapon<WeaponArrowCart>(null, 20, 0, 0, 1);
			// The two rocks differ only in radius, and each gets an alert sphere twice as wide (20
			// and 36).
			list["Environment/Rock1"] = () => Rock(10);
			list["Environment/Rock2"] = () => Rock(18);
			list["Environment/Wheat"] = Wheat;
		}

		/// <summary>
		/// With a null parent the object stays at the scene root. Otherwise it is parented before
		/// it is returned, so callers set its local position afterwards, as Cannon does.
		/// </summary>
		public static GameObject Make(string name, GameObject parent)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			return go;
		}

		/// <summary>
		/// Make plus a Renderer, used for every visible part built here.
		/// </summary>
		public static GameObject Model(string name, GameObject parent)
		{
			GameObject go = Make(name, parent);
			go.AddComponent<Renderer>();
			return go;
		}

		/// <summary>
		/// Adds a collider of type T to go and sets its radius. Sphere and capsule colliders both
		/// take only a radius here.
		/// </summary>
		static void Collider<T>(GameObject go, float radius) where T : Collider
		{
			go.AddComponent<T>().radius = radius;
		}

		/// <summary>
		/// Scale 1 keeps the mounted weapon at its own size, because SetWeapon multiplies
		/// Vector3.one by this value.
		/// </summary>
		static WeaponSocket Socket(Vector3 location, Vector3 rotation)
		{
			WeaponSocket socket = new WeaponSocket();
			socket.location = location;
			socket.rotation = rotation;
			socket.scale = 1;
			return socket;
		}

		/// <summary>
		/// The Player component is added next to the aircraft script, and Aircraft.Die relies on
		/// finding it with GetComponent.
		/// </summary>
		static GameObject Aircraft<T>(Ship type, float speed, float minimumSpeed, float maximumSpeed, float turnSpeed, float health, float radius, Vector3 cameraDistance, params WeaponSocket[] sockets) where T : Aircraft
		{
			GameObject go = Model("Aircraft", null);
			go.tag = "Player";
			go.AddComponent<PhotonView>();
			Collider<CapsuleCollider>(go, radius);
			go.AddComponent<Rigidbody>();
			go.AddComponent<AudioSource>();
			T aircraft = go.AddComponent<T>();
			aircraft.shipType = type;
			aircraft.speed = speed;
			aircraft.minimumSpeed = minimumSpeed;
			aircraft.maximumSpeed = maximumSpeed;
			aircraft.turnSpeed = turnSpeed;
			aircraft.maxHealth = health;
			aircraft.cameraDistance = cameraDistance;
			aircraft.sockets = sockets;
			go.AddComponent<Player>();
			// A child Propeller model, spun by rotationScript at speed 20000.
			Model("Propeller", go).AddComponent<rotationScript>().speed = 20000;
			return go;
		}

		static Coordinate Point(float x, float y, float z, float rotation)
		{
			Coordinate point = new Coordinate();
			point.position = new Vector3(x, y, z);
			point.rotation = rotation;
			return point;
		}

		/// <summary>
		/// Example: side -1 puts both spawn points at z -75 facing 180 and the third turret at z
		/// -45, while side 1 gives z 75 and 45 facing 0. The turrets at x -40 and 40 face 90 and
		/// -90 on either side.
		/// </summary>
		static GameObject Capital(float side)
		{
			GameObject go = Model("CapitalShip", null);
			go.tag = "CapitalShip";
			go.AddComponent<PhotonView>();
			Collider<SphereCollider>(go, 60);
			CapitalShip ship = go.AddComponent<CapitalShip>();
			float facing = side > 0 ? 0 : 180;
			ship.spawnPoints = new Coordinate[] { Point(-20, 0, 75 * side, facing), Point(20, 0, 75 * side, facing) };
			ship.turretPoints = new Coordinate[] { Point(-40, 25, 0, 90), Point(40, 25, 0, -90), Point(0, 25, 45 * side, facing) };
			return go;
		}

		static GameObject Cannon()
		{
			GameObject go = Model("Cannon", null);
			go.tag = "Cannon";
			go.AddComponent<PhotonView>();
			Collider<SphereCollider>(go, 4);
			Cannon cannon = go.AddComponent<Cannon>();
			// The turret is two nested children: RotateY sits 2 above the base and RotateX sits 1
			// above that, so turning RotateY carries RotateX with it.
			GameObject rotateY = Model("RotateY", go);
			rotateY.transform.localPosition = new Vector3(0, 2, 0);
			cannon.rotateY = rotateY.transform;
			cannon.rotateX = Model("RotateX", rotateY).transform;
			cannon.rotateX.localPosition = new Vector3(0, 1, 0);
			return go;
		}

		static GameObject Bullet()
		{
			GameObject go = Model("Bullet", null);
			go.AddComponent<PhotonView>();
			go.AddComponent<BasicBullet>();
			return go;
		}

		static GameObject Mine()
		{
			GameObject go = Model("Mine", null);
			go.tag = "Mine";
			go.AddComponent<PhotonView>();
			Collider<SphereCollider>(go, 1);
			go.AddComponent<BulletMine>();
			// The mine has two spheres: its body of radius 1, and this child of radius 6, tagged
			// MineCol, with its own MineRangeCollision.
			GameObject range = Make("MineRange", go);
			range.tag = "MineCol";
			Collider<SphereCollider>(range, 6);
			range.AddComponent<MineRangeCollision>();
			return go;
		}

		static GameObject Particles(string name)
		{
			GameObject go = Make(name, null);
			go.AddComponent<ParticleSystem>();
			return go;
		}

		// A weapon's emission: it ends by itself once firing stops.
		static GameObject Burst(string name, float duration)
		{
			GameObject go = Particles(name);
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			particles.loop = false;
			particles.duration = duration;
			return go;
		}

		/// <summary>
		/// Aircraft.Die instantiates this through the ExplosionV1 path and calls SetTime on its
		/// ParticleBase.
		/// </summary>
		static GameObject Explosion()
		{
			GameObject go = Particles("ExplosionV1");
			go.AddComponent<PhotonView>();
			go.AddComponent<ParticleBase>();
			return go;
		}

		static GameObject Weapon<T>(string projectile, float damage, float speed, float distance, float shootCooldown) where T : WeaponBase
		{
			GameObject go = Model("Weapon", null);
			T weapon = go.AddComponent<T>();
			weapon.projectile = projectile;
			weapon.damage = damage;
			weapon.speed = speed;
			weapon.distance = distance;
			weapon.shootCooldown = shootCooldown;
			return go;
		}

		static GameObject Rock(float radius)
		{
			GameObject go = Model("Rock", null);
			go.tag = "Environment";
			Collider<SphereCollider>(go, radius);
			// The alert sphere is a child on layer 10 with twice the rock's radius, so
			// layer-masked casts can tell it apart from the rock body on the default layer.
			GameObject alert = Make("TerrainAlert", go);
			alert.tag = "TerrainAlert";
			alert.layer = 10;
			Collider<SphereCollider>(alert, radius * 2);
			return go;
		}

		static GameObject Wheat()
		{
			GameObject go = Model("Wheat", null);
			go.tag = "Environment";
			Collider<SphereCollider>(go, 25);
			go.AddComponent<Wheat>();
			return go;
		}
	}
}
