/*
 * Serializable pair of a position and a single rotation value.
 */
using UnityEngine;
using System;

namespace Offworld
{
	[Serializable]
	public class Coordinate
	{
		public Vector3 position;
		public float rotation;
	}
}
