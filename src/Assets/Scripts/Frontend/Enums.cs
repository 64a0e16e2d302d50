/*
 * Shared enums. The AircraftWeapons names form weapon prefab paths, and the order of WeaponStand
 * sets the clamp range in SetWeaponStand.
 */
namespace Offworld
{
	public enum Factions
	{
		Red,
		Blue,
		Neutral
	}

	public enum Ship
	{
		Light,
		Heavy
	}

	public enum AircraftWeapons
	{
		LongGun,
		TriCannon,
		FloatingMines,
		Boost,
		FlameThrower,
		ArrowCart
	}

	public enum WeaponStandV2
	{
		primary,
		secondary
	}

	public enum WeaponStand
	{
		Left,
		Middle,
		Right
	}
}
