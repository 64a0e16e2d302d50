// Stand-in for NGUI 2's widgets (NGUI can't be had here; drawing is the renderer's): labels, sprites,
// an input that sends OnSubmit to its receiver, and buttons whose UIButtonMessage sends a function to
// a target when clicked. UICamera hands the host's clicks and typing to them within the next frame, as
// NGUI's UICamera dispatches them.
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
	public static void Click(string name)
	{
		Host.events.Enqueue(() =>
		{
			GameObject button = GameObject.Find(name);
			if (button != null && button.GetComponent<UIButton>().isEnabled)
			{
				button.SendMessage("OnClick", null);
			}
		});
	}

	public static void Submit(string name, string text)
	{
		Host.events.Enqueue(() =>
		{
			UIInput input = GameObject.Find(name).GetComponent<UIInput>();
			input.text = text;
			input.eventReceiver.SendMessage(input.functionName, text);
		});
	}
}
