// Stand-in for UnityEngine's physics (Unity can't be had here; no physics engine is rebuilt): every
// sphere or capsule collider is a sphere of its radius times the largest scale. Casts honour the
// layer mask, skip a collider that already holds the start and give the nearest hit first; each
// frame, overlapping pairs send OnTriggerEnter once and OnTriggerStay after, where one side has a
// Rigidbody and the two are under different roots.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// In this stub every collider has a radius, while in Unity only sphere and capsule
		/// colliders have one.
		/// </summary>
		public float radius = 0.5f;

		internal Vector3 center
		{
			get { return transform.position; }
		}

		internal float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)), Mathf.Abs(scale.z));
			}
		}

		internal bool live
		{
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		internal bool hasRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.GetComponent<Rigidbody>() != null)
					{
						return true;
					}
				}
				return false;
			}
		}
	}

	public class SphereCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> pairs = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static List<Collider> all = new List<Collider>();

		static List<Collider> Colliders()
		{
			return all.FindAll(collider => collider.live);
		}

		static RaycastHit[] Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			direction = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Colliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float reach = collider.worldRadius + radius;
				Vector3 center = collider.center;
				Vector3 offset = center - origin;
				if (offset.sqrMagnitude <= reach * reach)
				{
					continue;
				}
				float along = Vector3.Dot(offset, direction);
				float across = offset.sqrMagnitude - along * along;
				if (along < 0 || across > reach * reach)
				{
					continue;
				}
				float distance = along - Mathf.Sqrt(reach * reach - across);
				if (distance > maxDistance)
				{
					continue;
				}
				RaycastHit hit = new RaycastHit();
				hit.collider = collider;
				hit.distance = distance;
				Vector3 centre = origin + direction * distance;
				hit.point = centre + (center - centre).normalized * radius;
				hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool First(RaycastHit[] hits, out RaycastHit hit)
		{
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return First(Cast(origin, 0, direction, distance, layerMask), out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return First(Cast(origin, radius, direction, distance, layerMask), out hitInfo);
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance)
		{
			return Cast(ray.origin, radius, ray.direction, distance, ~(1 << 2));
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return First(Cast(start, 0, end - start, Vector3.Distance(start, end), layerMask), out hitInfo);
		}

		/// <summary>
		/// This stub has no isTrigger flag, so any two overlapping colliders get trigger messages,
		/// whereas Unity sends OnTriggerEnter only when at least one of them is a trigger.
		/// </summary>
		internal static void SendTriggers()
		{
			List<Collider> colliders = Colliders();
			int count = colliders.Count;
			Vector3[] centers = new Vector3[count];
			float[] radii = new float[count];
			bool[] moving = new bool[count];
			for (int i = 0; i < count; i++)
			{
				centers[i] = colliders[i].center;
				radii[i] = colliders[i].worldRadius;
				moving[i] = colliders[i].hasRigidbody;
			}
			HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					float reach = radii[i] + radii[j];
					if (!(moving[i] || moving[j]) || (centers[i] - centers[j]).sqrMagnitude > reach * reach
						|| a.transform.root == b.transform.root)
					{
						continue;
					}
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					touching.Add(pair);
					string message = pairs.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					if (a.live && b.live)
					{
						a.gameObject.SendMessage(message, b);
						b.gameObject.SendMessage(message, a);
					}
				}
			}
			// In this stub, pairs that stop touching are dropped without any message, while Unity
			// sends OnTriggerExit to both sides.
			pairs = touching;
		}
	}
}
