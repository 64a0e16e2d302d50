// Stand-in for UnityEngine's engine services (Unity can't be had here): Time, Input, Screen,
// PlayerPrefs (kept in a file in the user's config folder), Resources, Application and Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		/// <summary>
		/// deltaTime is fixed at a thirtieth of a second here, and Time.time grows by it each host
		/// frame, while Unity measures the real frame time.
		/// </summary>
		public static float deltaTime = 1f / 30f;
	}

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();

		internal static void BeginFrame()
		{
			pressed = new HashSet<KeyCode>(held);
			pressed.ExceptWith(before);
			released = new HashSet<KeyCode>(before);
			released.ExceptWith(held);
			before = new HashSet<KeyCode>(held);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static bool GetButton(string buttonName)
		{
			return GetKey(Button(buttonName));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return GetKeyUp(Button(buttonName));
		}

		static KeyCode Button(string buttonName)
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), buttonName.Replace(" ", ""), true);
		}

		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws ArgumentException for an
		/// axis not defined in the Input Manager.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
		public static bool lockCursor;

		public static Resolution currentResolution
		{
			// Fixed at 1920x1080 here, unlike Unity, which reports the display's current mode.
			get
			{
				Resolution resolution = new Resolution();
				resolution.width = 1920;
				resolution.height = 1080;
				return resolution;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Offworld", "prefs"); }
		}

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int split = line.IndexOf('=');
						values[line.Substring(0, split)] = line.Substring(split + 1);
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Every set rewrites the prefs file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void Set(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(path, lines);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string file = Path.Combine(Application.dataPath, "Resources", path);
				if (Host.prefabs.ContainsKey(path))
				{
					asset = Host.LoadAsset(path);
				}
				else if (File.Exists(file + ".txt"))
				{
					// read afresh each time: the level editor rewrites Level.txt
					TextAsset text = new TextAsset();
					text.name = Path.GetFileName(path);
					text.text = File.ReadAllText(file + ".txt");
					return text;
				}
				else if (File.Exists(file + ".png"))
				{
					byte[] png = File.ReadAllBytes(file + ".png");
					Texture2D texture = new Texture2D();
					texture.width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
					texture.height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
					asset = texture;
				}
				else
				{
					return null;
				}
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return asset;
		}

		public static Object[] LoadAll(string path)
		{
			List<Object> found = new List<Object>();
			foreach (string key in Host.prefabs.Keys)
			{
				if (key.StartsWith(path + "/"))
				{
					found.Add(Load(key));
				}
			}
			return found.ToArray();
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string dataPath = FindDataPath();

		static string FindDataPath()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string assets = Path.Combine(dir.FullName, "src", "Assets");
				if (Directory.Exists(assets))
				{
					return assets;
				}
			}
			return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
		}

		public static void LoadLevel(int index)
		{
			Host.pendingLevel = index;
		}
	}

	public static class Debug
	{
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message)
		{
			output(message.ToString());
		}

		/// <summary>
		/// LogError writes to the same output as Log here, with no error marking as in Unity.
		/// </summary>
		public static void LogError(object message)
		{
			output(message.ToString());
		}
	}
}
