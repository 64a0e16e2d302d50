/*
 * Static table of the weapons each ship type may carry. Init adds one entry for Light and one for
 * Heavy. Each gets LongGun and TriCannon as primaries plus two secondaries of its own.
 */
using UnityEngine;
using System.Collections.Generic;



namespace Offworld
{
	public class AircraftWeapon
	{
		public Ship ship;
		public List<AircraftWeapons> primaryWeapons = new List<AircraftWeapons>();
		public List<AircraftWeapons> secondaryWeapons = new List<AircraftWeapons>();

        public AircraftWeapons activePrimary;
		public AircraftWeapons activeSecondary;
	} 

	public static class Weapons
	{
		public static List<AircraftWeapon> weapons = new List<AircraftWeapon>();

		/// <summary>
		/// Appends without clearing the list, so each extra call adds another pair of entries.
		/// activePrimary and activeSecondary stay unset.
		/// </summary>
		public static void Init()
		{
			AircraftWeapon weapon1 = new AircraftWeapon();
			weapon1.ship = Ship.Light;
			weapon1.primaryWeapons.Add(AircraftWeapons.LongGun);
			weapon1.primaryWeapons.Add(AircraftWeapons.TriCannon);
			weapon1.secondaryWeapons.Add(AircraftWeapons.FloatingMines);
			weapon1.secondaryWeapons.Add(AircraftWeapons.Boost);
			weapons.Add (weapon1);

			AircraftWeapon weapon2 = new AircraftWeapon();
			weapon2.ship = Ship.Heavy;
			weapon2.primaryWeapons.Add(AircraftWeapons.LongGun);
			weapon2.primaryWeapons.Add(AircraftWeapons.TriCannon);
			weapon2.secondaryWeapons.Add(AircraftWeapons.FlameThrower);
			weapon2.secondaryWeapons.Add(AircraftWeapons.ArrowCart);
			weapons.Add (weapon2);
		}
	}
}
