// Stand-in for NGUI 2's widgets (NGUI can't be had here; drawing is the renderer's): labels, sprites,
// an input that sends OnSubmit to its receiver, and buttons whose UIButtonMessage sends a function to
// a target when clicked. UICamera takes the host's clicks and typing, as NGUI's UICamera dispatches them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UISlicedSprite : UISprite
{
}

public class UIInput : MonoBehaviour
{
	public string text = "";
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName, gameObject);
	}
}

public static class UICamera
{
	public static bool Click(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || !button.GetComponent<UIButton>().isEnabled)
		{
			return false;
		}
		button.SendMessage("OnClick", null);
		return true;
	}

	public static bool Submit(string name, string text)
	{
		GameObject input = GameObject.Find(name);
		if (input == null)
		{
			return false;
		}
		UIInput field = input.GetComponent<UIInput>();
		field.text = text;
		field.eventReceiver.SendMessage(field.functionName, text);
		return true;
	}
}
