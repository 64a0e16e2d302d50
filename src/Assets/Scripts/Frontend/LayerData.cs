using UnityEngine;

namespace Offworld
{
	public static class LayerMasks
	{
		public static LayerMask collisionAlert = 1 << 9; // Collision
		public static LayerMask terrainAlert = 1 << 10; // Terrain
		/// <summary>
		/// Clears only bits 9 and 10, leaving every other layer set.
		/// </summary>
		public static LayerMask noAlerts = (~(1 << 9)) & (~(1 << 10)); // Everything minus Collision and Terrain
	}



}
