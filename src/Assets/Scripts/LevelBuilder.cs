/*
 * Level editor with an IMGUI panel. Start makes one settings row per prefab under
 * Resources/Environment, and the GUI edits each row. Randomize scatters instances from those rows.
 * Save writes the rows and every Environment-tagged object to Assets/Resources/Level.txt, and
 * LoadLocal reads that file back. The static Load rebuilds only the object lines, from the Level
 * resource. Rows are matched to the file by list position, so the prefab set and its order must be
 * the same at save and load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class LevelBuilder : MonoBehaviour
{
	/// <summary>
	/// Settings for one prefab: rotation holds the upper limit of random rotation per axis in
	/// degrees, and scale holds the minimum (x) and maximum (y) uniform scale.
	/// </summary>
	private class Rock
	{
		public string name;
		public int amount;
		public Vector3 rotation;
		public Vector2 scale = new Vector2(1, 1);
	}

	private List<Rock> rocks = new List<Rock>();
	private List<GameObject> spawnedRocks = new List<GameObject>();

	/// <summary>
	/// Size of the spawn box centred on the origin: x and z span -1000 to 1000, and y spans -75 to
	/// 75.
	/// </summary>
	private Vector3 range = new Vector3(2000, 150, 2000);

	void Start()
	{
		Object[] obj = Resources.LoadAll("Environment");

		for (int i = 0; i < obj.Length; i++)
		{
			Rock rock = new Rock();
			rock.name = obj[i].name;
			rock.amount = 0;
			rocks.Add(rock);
		}
	}

	void Randomize() 
	{
		// Earlier instances are destroyed first, so each press replaces the scatter instead of
		// adding to it.
		for (int i = 0; i < spawnedRocks.Count; i++)
		{
			Destroy(spawnedRocks [i]);
		}

		spawnedRocks.Clear();

		for (int i = 0; i < rocks.Count; i++)
		{
			for(int j = 0; j < rocks[i].amount; j++)
			{
				Vector3 position = new Vector3(Random.Range(-range.x / 2, range.x / 2), Random.Range(-range.y / 2, range.y / 2), Random.Range(-range.z / 2, range.z / 2));
				Vector3 rotation = new Vector3(Random.Range(0, rocks[i].rotation.x), Random.Range(0, rocks[i].rotation.y), Random.Range(0, rocks[i].rotation.z));
				float scale = Random.Range(rocks[i].scale.x, rocks[i].scale.y);

				GameObject go;

				// When connected, PhotonNetwork.Instantiate in group 0 is used so the rocks appear
				// for other clients; otherwise a plain local Instantiate is used.
				if (PhotonNetwork.connected)
				{
					go = PhotonNetwork.Instantiate("Environment/" + rocks[i].name, position, Quaternion.Euler(rotation), 0);
				}
				else
				{
					go = (GameObject)Instantiate(Resources.Load("Environment/" + rocks[i].name), position, Quaternion.Euler(rotation));
				}

				go.transform.localScale = new Vector3(scale, scale, scale);
				// Resets the name Unity gives a clone, because Save writes the name and the
				// loaders use it as the prefab path.
				go.name = rocks[i].name;

				spawnedRocks.Add(go);
			}
		}
	}

	void Save()
	{
		StreamWriter writer = new StreamWriter(Application.dataPath + "/Resources/Level.txt");
		string text = string.Empty;

		for (int i = 0; i < rocks.Count; i++)
		{
			text += string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},", rocks[i].amount, rocks[i].rotation.x, rocks[i].rotation.y, rocks[i].rotation.z, rocks[i].scale.x, rocks[i].scale.y);
		}

		writer.WriteLine (text);
		
		
		
		

		// Every tagged object is saved, wherever it came from, as name, position, rotation
		// quaternion x, y, z, w and one uniform scale taken from localScale.x.
		GameObject[] objects = GameObject.FindGameObjectsWithTag ("Environment");
		for (int i = 0; i < objects.Length; i++)
		{
			string line = objects[i].name + ",";
			Transform transform = objects[i].GetComponent<Transform>();
			line += string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},", transform.position.x, transform.position.y, transform.position.z);
			line += string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},", transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
			line += transform.localScale.x.ToString(CultureInfo.InvariantCulture);

			writer.WriteLine(line);
		}

		writer.Close ();
	}

	void LoadLocal()
	{
		// delete all of the old environment objects
		for (int i = 0; i < spawnedRocks.Count; i++)
		{
			Destroy (spawnedRocks [i]);
		}

		using StreamReader reader = new StreamReader(Application.dataPath + "/Resources/Level.txt");

		int rockResourceCounter = 0;
		// The trailing comma leaves an empty last field, which the Length - 1 bound skips; for
		// example, two rows give 13 fields and the loop runs for i = 0 and i = 6. More entries
		// than rocks.Count would index past the list.
		string[] rockSettingsArray = reader.ReadLine().Split(',');
		for (int i = 0; i < rockSettingsArray.Length - 1; i += 6)
		{
			rocks[rockResourceCounter].amount = int.Parse(rockSettingsArray[i]);
			rocks[rockResourceCounter].rotation = new Vector3(float.Parse(rockSettingsArray[i + 1], CultureInfo.InvariantCulture), float.Parse(rockSettingsArray[i + 2], CultureInfo.InvariantCulture), float.Parse(rockSettingsArray[i + 3], CultureInfo.InvariantCulture));
			rocks[rockResourceCounter].scale = new Vector2(float.Parse(rockSettingsArray[i + 4], CultureInfo.InvariantCulture), float.Parse(rockSettingsArray[i + 5], CultureInfo.InvariantCulture));

			rockResourceCounter++;
		}

		

		// Load the level objects
		while (!reader.EndOfStream)
		{
			// Each object line has 9 fields; the quaternion is built directly from its four stored
			// components, not from Euler angles.
			string line = reader.ReadLine();
			string[] array = line.Split(',');

			string name = array[0];
			Vector3 position = new Vector3(float.Parse(array[1], CultureInfo.InvariantCulture), float.Parse(array[2], CultureInfo.InvariantCulture), float.Parse(array[3], CultureInfo.InvariantCulture));
			Quaternion rotation = new Quaternion(float.Parse(array[4], CultureInfo.InvariantCulture), float.Parse(array[5], CultureInfo.InvariantCulture), float.Parse(array[6], CultureInfo.InvariantCulture), float.Parse(array[7], CultureInfo.InvariantCulture));
			float scale = float.Parse(array[8], CultureInfo.InvariantCulture);

			GameObject go = (GameObject)Instantiate(Resources.Load("Environment/" + name), position, rotation);
			go.transform.localScale = new Vector3(scale, scale, scale);
			go.name = name;
			spawnedRocks.Add(go);
			
		}
		reader.Close();
	}
	
	/// <summary>
	/// Reads Level as a TextAsset, so the file must sit in a Resources folder. Every object is
	/// placed under a new GameObject tagged Environment.
	/// </summary>
	public static void Load()
	{
		TextAsset textAsset = (TextAsset)Resources.Load ("Level");
	
		string[] lines = textAsset.text.Split ('\n');
		
		
		
		GameObject parent = new GameObject();
		parent.transform.name = "EnvironmentParent";
		parent.transform.tag = "Environment";
	
		bool isFirst = false;
		foreach(string l in lines)
		{
			// Blank lines, including the empty piece after the final newline, are skipped before
			// the header check, so they never count as the first line.
			if(l.Length == 0)
				continue;
			
			// Skip the first line because it holds the rock settings, which are not needed here
			if(isFirst == false)
			{
				isFirst = true;
				continue;
			}
			
			string[] array = l.Split(',');
			
			string name = array[0];
			Vector3 position = new Vector3(float.Parse(array[1], CultureInfo.InvariantCulture), float.Parse(array[2], CultureInfo.InvariantCulture), float.Parse(array[3], CultureInfo.InvariantCulture));
			Quaternion rotation = new Quaternion(float.Parse(array[4], CultureInfo.InvariantCulture), float.Parse(array[5], CultureInfo.InvariantCulture), float.Parse(array[6], CultureInfo.InvariantCulture), float.Parse(array[7], CultureInfo.InvariantCulture));
			float scale = float.Parse(array[8], CultureInfo.InvariantCulture);

			GameObject go = (GameObject)Instantiate(Resources.Load("Environment/" + name), position, rotation);
			go.transform.localScale = new Vector3(scale, scale, scale);
			go.name = name;
			go.transform.parent = parent.transform;
			
		}
	}

	/// <summary>
	/// Rebuilt on each GUI call: row i sits at y = 25 + 25i, so row 2 is at 75, under a header of
	/// seven 75-pixel columns.
	/// </summary>
	void OnGUI()
	{
		if(GUI.Button(new Rect(Screen.width - 150, 0, 150, 50), "Randomize"))
		{
			Randomize();
		}

		if(GUI.Button(new Rect(Screen.width / 2 - 150, Screen.height - 50, 150, 50), "Save"))
		{
			Save();
		}

		if(GUI.Button(new Rect(Screen.width / 2, Screen.height - 50, 150, 50), "Load"))
		{
			LoadLocal();
		}

		GUI.Box(new Rect(0, 0, 75, 25), "Type");
		GUI.Box(new Rect(75, 0, 75, 25), "Amount");
		GUI.Box(new Rect(150, 0, 75, 25), "Rotation X");
		GUI.Box(new Rect(225, 0, 75, 25), "Rotation Y");
		GUI.Box(new Rect(300, 0, 75, 25), "Rotation Z");
		GUI.Box(new Rect(375, 0, 75, 25), "Min scale");
		GUI.Box(new Rect(450, 0, 75, 25), "Max scale");

		for (int i = 0; i < rocks.Count; i++)
		{
			GUI.Box(new Rect(0, 25 + 25 * i, 75, 25), rocks[i].name);

			try
			{
				// Parsed on every call with the current culture. A value that fails to parse, such
				// as an empty field during editing, throws, and the rest of that row is skipped
				// for that call while the earlier values stay set.
				rocks[i].amount = int.Parse(GUI.TextField(new Rect(75, 25 + 25 * i, 75, 25), rocks[i].amount.ToString()));
				rocks[i].rotation.x = float.Parse(GUI.TextField(new Rect(150, 25 + 25 * i, 75, 25), rocks[i].rotation.x.ToString()));
				rocks[i].rotation.y = float.Parse(GUI.TextField(new Rect(225, 25 + 25 * i, 75, 25), rocks[i].rotation.y.ToString()));
				rocks[i].rotation.z = float.Parse(GUI.TextField(new Rect(300, 25 + 25 * i, 75, 25), rocks[i].rotation.z.ToString()));
				rocks[i].scale.x = float.Parse(GUI.TextField(new Rect(375, 25 + 25 * i, 75, 25), rocks[i].scale.x.ToString()));
				rocks[i].scale.y = float.Parse(GUI.TextField(new Rect(450, 25 + 25 * i, 75, 25), rocks[i].scale.y.ToString()));
			}
			catch(System.Exception e)
			{
				Debug.Log("Warning:3 " + e.ToString());
			}
		}
	}
}
