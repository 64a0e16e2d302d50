// Stand-in for UnityEngine's components and assets (Unity can't be had here: nothing is rendered or
// heard): ParticleSystem, which plays for its duration, and the state-only Renderer, Material,
// AudioSource, AudioClip, Camera, Rigidbody, Texture2D, TextAsset, RenderSettings, Gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared;

		/// <summary>
		/// This stub makes one material on first use and returns the same array on every call,
		/// whereas Unity's materials returns a copy of the array holding per-renderer instances.
		/// </summary>
		public Material[] materials
		{
			get { return shared ?? (shared = new Material[] { new Material() }); }
		}

		public Material material
		{
			get { return materials[0]; }
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}
	}

	// Plays from its creation; a non-looping system stops by itself duration seconds after its last Play.
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		bool playing = true;
		float played = Time.time;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time < played + duration); }
		}

		public void Play()
		{
			playing = true;
			played = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public float pitch = 1;

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// This stub fixes the field of view at 60 degrees with no way to change it, unlike Unity,
		/// where fieldOfView is public.
		/// </summary>
		float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height / 2 / Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
			return new Vector3(Screen.width / 2 + local.x / local.z * focal, Screen.height / 2 + local.y / local.z * focal, local.z);
		}
	}

	public class Rigidbody : Component
	{
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
