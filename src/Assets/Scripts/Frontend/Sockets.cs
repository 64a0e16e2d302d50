/*
 * Serializable weapon mount with scale, location, rotation, and object and weapon references.
 */
using UnityEngine;
using System;

namespace Offworld
{
	[Serializable]
	public class WeaponSocket
	{
		public float scale;
		public Vector3 location;
		public Vector3 rotation;
		public GameObject go;
		public WeaponBase weapon;
		public AircraftWeapons aircraftWeapon;
	}

}
