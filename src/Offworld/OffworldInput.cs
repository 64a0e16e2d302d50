using UnityEngine;
using System.Collections.Generic;

namespace Offworld
{
	/// <summary>
	/// Static input bindings by input name. LoadInput or SetDefault must run before any other
	/// member except the name and key lists, since both maps start null and every lookup would
	/// throw a NullReferenceException.
	/// </summary>
	public static class OffworldInput {

		/// <summary>
		/// Seconds allowed between two key-downs for DoubleTab to count them as one double tap.
		/// </summary>
		const float doubleTabTime = 0.25f;

		//Input map for keyboard
		static Dictionary<string, KeyCode> keyboardInputData;

		//Input map for joystick 
		static Dictionary<string, JoystickInputData> joystickInputData;		

		//Name of the allowed inputs
		static string[] inputNames = new string[] {
			"Axis X",
			"Axis Y",
			"Fire",
			"Tilt Left",
			"Tilt Right",
			"Accelerate",
			"Deaccelerate",
			"Switch Weapon Left",
			"Switch Weapon Right"
		};
		
		//Keys that can be bound to an input
		static KeyCode[] availableKeys = new KeyCode[] {
			KeyCode.A,
			KeyCode.B,
			KeyCode.C,
			KeyCode.D,
			KeyCode.E,
			KeyCode.F,
			KeyCode.G,
			KeyCode.H,
			KeyCode.I,
			KeyCode.J,
			KeyCode.K,
			KeyCode.L,
			KeyCode.M,
			KeyCode.N,
			KeyCode.O,
			KeyCode.P,
			KeyCode.Q,
			KeyCode.R,
			KeyCode.S,
			KeyCode.T,
			KeyCode.U,
			KeyCode.V,
			KeyCode.W,
			KeyCode.X,
			KeyCode.Y,
			KeyCode.Z,
			
			KeyCode.Alpha0,
			KeyCode.Alpha1,
			KeyCode.Alpha2,
			KeyCode.Alpha3,
			KeyCode.Alpha4,
			KeyCode.Alpha5,
			KeyCode.Alpha6,
			KeyCode.Alpha7,
			KeyCode.Alpha8,
			KeyCode.Alpha9,
			
			KeyCode.Keypad0,
			KeyCode.Keypad1,
			KeyCode.Keypad2,
			KeyCode.Keypad3,
			KeyCode.Keypad4,
			KeyCode.Keypad5,
			KeyCode.Keypad6,
			KeyCode.Keypad7,
			KeyCode.Keypad8,
			KeyCode.Keypad9,
			
			KeyCode.LeftApple,
			KeyCode.LeftControl,
			KeyCode.LeftAlt,
			KeyCode.LeftCommand,
			KeyCode.LeftShift,
			
			KeyCode.LeftBracket,
			KeyCode.LeftParen,
			KeyCode.RightApple,
			KeyCode.RightControl,
			KeyCode.RightAlt,
			KeyCode.RightCommand,
			KeyCode.RightShift,
			KeyCode.RightBracket,
			KeyCode.RightParen,
			
			KeyCode.Space,
			KeyCode.UpArrow,
			KeyCode.DownArrow,
			KeyCode.LeftArrow,
			KeyCode.RightArrow,
			KeyCode.Mouse0,
			KeyCode.Mouse1,
			KeyCode.Mouse2,
			KeyCode.Mouse3,
			KeyCode.Mouse4,
			KeyCode.Mouse5,
			KeyCode.Mouse6,
		};
	
		
		/// <summary>
		/// Returns a copy of the names of the allowed inputs.
		/// </summary>
		/// <returns></returns>
		public static string[] GetInputNames() 
		{
			// A copy, so callers cannot rename or reorder the inputs that the saved keys depend
			// on.
			string[] names = new string[inputNames.Length];
			for (int i = 0; i < inputNames.Length; i++)
				names[i] = inputNames[i];
			return names;
		}

		public static KeyCode[] GetAvailableKeys() 
		{
			KeyCode[] keycodes = new KeyCode[availableKeys.Length];
			for (int i = 0; i < availableKeys.Length; i++)
				keycodes[i] = availableKeys[i];
			return keycodes;
		}

		/// <summary>
		/// Load input settings (from Unity3D PlayerPrefs)
		/// </summary>
		public static void LoadInput()
		{
			// Only SaveInput writes this flag. Saved entries are looked up by the input's index in
			// inputNames, so reordering or inserting names moves stored bindings to other inputs.
			if (PlayerPrefs.GetInt("OFFWORLD_INPUT_SAVED", 0) == 1) 
			{
				joystickInputData = new Dictionary<string, JoystickInputData>();
				keyboardInputData = new Dictionary<string, KeyCode>();
				for (int i = 0; i < inputNames.Length; i++) 
				{
					// A missing entry reads as 0: joystick axis 0 of type Axis, and keyboard
					// KeyCode.None.
					joystickInputData.Add(inputNames[i], new JoystickInputData(PlayerPrefs.GetInt("OFFWORLD_INPUT_JOYSTICK_NUMBER_" + i, 0), (JoystickInputType) PlayerPrefs.GetInt("OFFWORLD_INPUT_JOYSTICK_TYPE_" + i, 0)));
					keyboardInputData.Add(inputNames[i], (KeyCode) PlayerPrefs.GetInt("OFFWORLD_INPUT_KEYBOARD_NUMBER_" + i, 0));
				}
			} 
			else 
			{
				// SetDefault also saves, so the next load takes the branch above.
				SetDefault();
			}
		}

		/// <summary>
		/// Save input informations (UnityEngine.PlayerPrefs) 
		/// </summary>
		public static void SaveInput() 
		{
			PlayerPrefs.SetInt("OFFWORLD_INPUT_SAVED", 1);
			for (int i = 0; i < inputNames.Length; i++) 
			{
				PlayerPrefs.SetInt("OFFWORLD_INPUT_JOYSTICK_NUMBER_" + i, GetJoystickInputData(inputNames[i]).buttonNumber);
				PlayerPrefs.SetInt("OFFWORLD_INPUT_JOYSTICK_TYPE_" + i, (int) GetJoystickInputData(inputNames[i]).inputType);
				PlayerPrefs.SetInt("OFFWORLD_INPUT_KEYBOARD_NUMBER_" + i, (int) GetKeyboardInputData(inputNames[i]));
			}
		}

		/// <summary>
		/// Set input buttons and axis to the default values and save them
		/// </summary>
		public static void SetDefault() 
		{
			joystickInputData = new Dictionary<string, JoystickInputData>();

			// The defaults put two inputs on one axis with opposite signs: Tilt Left and Right on
			// axis 0, Accelerate and Deaccelerate on axis 1. Axis X and Y get no key.
			joystickInputData.Add(inputNames[0], new JoystickInputData(3, JoystickInputType.Axis));
			joystickInputData.Add(inputNames[1], new JoystickInputData(4, JoystickInputType.Axis));
			joystickInputData.Add(inputNames[2], new JoystickInputData(9, JoystickInputType.AxisButton));
			joystickInputData.Add(inputNames[3], new JoystickInputData(0, JoystickInputType.InvertedAxisButton));
			joystickInputData.Add(inputNames[4], new JoystickInputData(0, JoystickInputType.AxisButton));
			joystickInputData.Add(inputNames[5], new JoystickInputData(1, JoystickInputType.InvertedAxisButton));
			joystickInputData.Add(inputNames[6], new JoystickInputData(1, JoystickInputType.AxisButton));
			joystickInputData.Add(inputNames[7], new JoystickInputData(4, JoystickInputType.Button));
			joystickInputData.Add(inputNames[8], new JoystickInputData(5, JoystickInputType.Button));

			keyboardInputData = new Dictionary<string, KeyCode>();
			keyboardInputData.Add(inputNames[0], KeyCode.None);
			keyboardInputData.Add(inputNames[1], KeyCode.None);
			keyboardInputData.Add(inputNames[2], KeyCode.Mouse0);
			keyboardInputData.Add(inputNames[3], KeyCode.A);
			keyboardInputData.Add(inputNames[4], KeyCode.D);
			keyboardInputData.Add(inputNames[5], KeyCode.W);
			keyboardInputData.Add(inputNames[6], KeyCode.S);
			keyboardInputData.Add(inputNames[7], KeyCode.Q);
			keyboardInputData.Add(inputNames[8], KeyCode.E);

			SaveInput();
		}

		/// <summary>
		/// Set input name (from inputNames) number
		/// </summary>
		/// <param name="name">Name of the input</param>
		/// <param name="number">Axis or Button number (if inputType is Axis, number is the Axis number)</param>
		/// <param name="type">If input is an Axis or a Button (or a Virtual Button)</param>
		public static void SetJoystickInputData(string name, int number, JoystickInputType type) 
		{
			// Names not already present are ignored, so this never adds an input.
			if (!joystickInputData.ContainsKey(name))
				return;
			
			joystickInputData[name] = new JoystickInputData(number, type);
		}

		/// <summary>
		/// Get joystick input data JoysitckInputData struct from name 
		/// </summary>
		/// <param name="name">Input name</param>
		/// <returns>Return JoystickInputData struct</returns>
		public static JoystickInputData GetJoystickInputData(string name) 
		{
			// An unknown name gives the same value as an unsaved entry, axis 0 of type Axis.
			if (!joystickInputData.ContainsKey(name))
				return new JoystickInputData(0, JoystickInputType.Axis);
			return new JoystickInputData(joystickInputData[name].buttonNumber, joystickInputData[name].inputType);
		}

		/// <summary>
		/// Get input info for a joystick button and virtual button 
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static bool GetJoystickButton(string name) 
		{

			//If no input info can be found return false
			if (!joystickInputData.ContainsKey(name))
				return false;
			
			//If the input is an axis return false
			if (joystickInputData[name].inputType == JoystickInputType.Axis)
				return false;

			//If the input is a button
			if (joystickInputData[name].inputType == JoystickInputType.Button) {
				if (Input.GetButton("joystick button " + joystickInputData[name].buttonNumber))
					return true;
			}
			
			//If the input is an "Axis Button"
			else if (joystickInputData[name].inputType == JoystickInputType.AxisButton) {
				// AxisButton counts as held above 0.3 and InvertedAxisButton below -0.3, so one
				// axis can serve two inputs. A reading of 0.2 or -0.2 holds neither.
				if (Input.GetAxis("joystick axis " + joystickInputData[name].buttonNumber) > 0.3f)
					return true;
			}

			//If the input is an "Inverted Axis Button"
			else if (joystickInputData[name].inputType == JoystickInputType.InvertedAxisButton) {
				if (Input.GetAxis("joystick axis " + joystickInputData[name].buttonNumber) < -0.3f)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Get axis input 
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static float GetJoystickAxis(string name) 
		{
			if (!joystickInputData.ContainsKey(name))
				return 0;
			// Only Axis inputs report a value; button-type inputs read 0.
			if (joystickInputData[name].inputType != JoystickInputType.Axis)
				return 0;
			
			return Input.GetAxis("joystick axis " + joystickInputData[name].buttonNumber);
		}		

		/// <summary>
		/// Set keyboard input 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="code"></param>
		public static void SetKeyboardInputData(string name, KeyCode code) 
		{
			if (!keyboardInputData.ContainsKey(name))
				return;
			
			keyboardInputData[name] = code;	
		}
		
		/// <summary>
		/// Get keycode from name 
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static KeyCode GetKeyboardInputData(string name) 
		{
			if (!keyboardInputData.ContainsKey(name))
				return KeyCode.None;
			return keyboardInputData[name];
		}

		/// <summary>
		/// Check if keyboard button is pressed
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static bool GetKeyboardButton(string name) 
		{
			if (!keyboardInputData.ContainsKey(name))
				return false;
			
			return Input.GetKey(keyboardInputData[name]);
		}

		/// <summary>
		/// Check if keyboard button is released
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static bool GetKeyboardButtonUp(string name) 
		{
			if (!keyboardInputData.ContainsKey(name))
				return false;
			
			return Input.GetKeyUp(keyboardInputData[name]);	
		}

		/// <summary>
		/// Check if joystick button is released
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static bool GetJoystickButtonUp(string name) 
		{
			if (!joystickInputData.ContainsKey(name))
				return false;

			// Axis-driven buttons have no release event, so only Button inputs can report one.
			if (joystickInputData[name].inputType != JoystickInputType.Button)
				return false;

			return Input.GetButtonUp("joystick button " + joystickInputData[name].buttonNumber);
		}

		#region DOUBLE TAB
		/// <summary>
		/// Time of the last unpaired key-down per input name.
		/// </summary>
		static Dictionary<string, float> doubleTab = new Dictionary<string, float>();
		/// <summary>
		/// Keyboard only. Returns true on a key-down that comes within doubleTabTime of the
		/// previous one. The pair is then cleared, so a third quick press starts a new pair.
		/// Presses at 1.00 and 1.20 give true. Presses at 1.00 and 1.30 give false, and 1.30
		/// becomes the new first press.
		/// </summary>
		public static bool DoubleTab(string name)
		{
			if (!keyboardInputData.ContainsKey(name))
				return false;

			if (!Input.GetKeyDown(keyboardInputData[name]))
				return false;
			
			if (doubleTab.ContainsKey(name) && Mathf.Abs(Time.time - doubleTab[name]) <= doubleTabTime) 
			{
				doubleTab.Remove(name);
				return true;
			}
			
			doubleTab[name] = Time.time;
			return false;
		}
		#endregion

	}
}
