// Stand-in for UnityEngine's immediate-mode GUI (Unity can't be had here; nothing is rendered): each
// OnGUI pass records what it draws for the host to print. A button returns true in the pass in which
// the host clicks the button with that text; a text field returns what the host typed into it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		KeyDown,
		Repaint
	}

	public enum ScaleMode
	{
		ScaleToFit
	}

	public class Event
	{
		/// <summary>
		/// This stub uses one Event whose type stays Repaint unless code sets it, whereas Unity's
		/// Event.current reports each layout, repaint and input event in turn.
		/// </summary>
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
	}

	public class Drawn
	{
		public string kind;
		public float x;
		public float y;
		public string text;

		public override string ToString()
		{
			return kind + " " + x + "," + y + " " + text;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static List<Drawn> drawn = new List<Drawn>();
		public static string click;
		public static Dictionary<string, string> typed = new Dictionary<string, string>();
		static List<Drawn> pass = new List<Drawn>();
		static Stack<Vector2> groups = new Stack<Vector2>();
		internal static Drawn row;

		internal static void BeginPass()
		{
			pass = new List<Drawn>();
			groups.Clear();
			groups.Push(Vector2.zero);
		}

		internal static void EndPass()
		{
			drawn = pass;
			click = null;
		}

		internal static Drawn Record(string kind, Rect position, string text)
		{
			Drawn entry = new Drawn();
			entry.kind = kind;
			entry.x = groups.Peek().x + position.x;
			entry.y = groups.Peek().y + position.y;
			entry.text = text;
			pass.Add(entry);
			return entry;
		}

		public static void Label(Rect position, string text)
		{
			Record("label", position, text);
		}

		public static void Box(Rect position, string text)
		{
			Record("box", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Record("button", position, text);
			return click == text;
		}

		public static string TextField(Rect position, string text)
		{
			Drawn entry = Record("field", position, text);
			string key = entry.x + "," + entry.y;
			if (typed.ContainsKey(key))
			{
				entry.text = typed[key];
				typed.Remove(key);
			}
			return entry.text;
		}

		/// <summary>
		/// This stub ignores maxLength, while Unity cuts typed text to that many characters.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			return TextField(position, text);
		}

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend)
		{
			Record("texture", position, image.name);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(groups.Peek() + new Vector2(position.x, position.y));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}

		/// <summary>
		/// In this stub, naming does nothing and FocusControl moves no focus, unlike Unity, where
		/// the name lets FocusControl give that control keyboard focus.
		/// </summary>
		public static void SetNextControlName(string name)
		{
		}

		public static void FocusControl(string name)
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginHorizontal()
		{
			GUI.row = GUI.Record("row", new Rect(0, 0, 0, 0), "");
		}

		public static void Label(string text)
		{
			GUI.row.text = (GUI.row.text + " " + text).Trim();
		}

		public static void EndHorizontal()
		{
			GUI.row = null;
		}
	}
}
