/*
 * Checks that the game reads Resources/Level.txt into objects tagged Environment under
 * EnvironmentParent. It also checks that the level editor, level 2, lists the types, randomizes,
 * saves and loads. Both run under a culture whose decimal separator is a comma. The editor test
 * rewrites Level.txt and writes the original text back in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static string path = Path.Combine(Application.dataPath, "Resources", "Level.txt");

	[Fact]
	public void GamePlacesLevelTxtUnderEnvironmentParent()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so this checks the loader reads the file's numbers
		// whatever the culture. The culture is restored once Play has loaded the level.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Game.Open(0);
		Game.Click("PlayButton");
		CultureInfo.CurrentCulture = culture;
		string[] lines = Array.FindAll(File.ReadAllLines(path), line => line.Length > 0);
		Transform parent = GameObject.Find("EnvironmentParent").transform;
		GameObject[] placed = GameObject.FindGameObjectsWithTag("Environment");
		Assert.Equal(lines.Length, placed.Length);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] field = lines[i].Split(',');
			Vector3 position = new Vector3(float.Parse(field[1]), float.Parse(field[2]), float.Parse(field[3]));
			Assert.Contains(placed, go => go.name == field[0] && go.transform.parent == parent && go.transform.position == position && go.transform.localScale.x == float.Parse(field[8]));
		}
	}

	[Fact]
	public void EditorListsTypesRandomizesSavesAndLoads()
	{
		string original = File.ReadAllText(path);
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// A designer whose numbers use a decimal comma saves and loads the same file.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Game.Open(2);
			// The type list is the boxes drawn at x 0 below the top edge, in this order.
			Assert.Equal(new List<string> { "Rock1", "Rock2", "Wheat" }, GUI.drawn.FindAll(drawn => drawn.kind == "box" && drawn.x == 0 && drawn.y > 0).ConvertAll(drawn => drawn.text));
			// Typing 3 into the field at (75,25) makes Randomize place three objects, all Rock1.
			GUI.typed["75,25"] = "3";
			Game.Frames(1);
			GUI.click = "Randomize";
			Game.Frames(1);
			List<GameObject> rocks = new List<GameObject>(GameObject.FindGameObjectsWithTag("Environment"));
			Assert.Equal(3, rocks.Count);
			Assert.All(rocks, rock => Assert.Equal("Rock1", rock.name));

			GUI.click = "Save";
			Game.Frames(1);
			string[] saved = File.ReadAllLines(path);
			// A header line is followed by three placement lines. Each has exactly nine
			// comma-separated fields, so no decimal comma split a number.
			Assert.Equal("3,0,0,0,1,1,0,0,0,0,1,1,0,0,0,0,1,1,", saved[0]);
			Assert.Equal(4, saved.Length);
			Assert.All(saved[1..], line => Assert.Equal(9, line.Split(',').Length));

			Game.Reopen(2);
			// Reopen leaves the editor empty until Load reads the file back.
			Assert.Empty(GameObject.FindGameObjectsWithTag("Environment"));
			GUI.click = "Load";
			Game.Frames(1);
			// Load puts 3 back in the count field and restores the three rocks at their saved
			// positions.
			Assert.Contains(GUI.drawn, drawn => drawn.kind == "field" && drawn.x == 75 && drawn.y == 25 && drawn.text == "3");
			GameObject[] loaded = GameObject.FindGameObjectsWithTag("Environment");
			Assert.Equal(3, loaded.Length);
			Assert.All(loaded, rock => Assert.Contains(rocks, old => old.name == rock.name && old.transform.position == rock.transform.position));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
			File.WriteAllText(path, original);
		}
	}
}
