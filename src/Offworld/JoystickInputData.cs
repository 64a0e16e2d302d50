/*
 * Holds one joystick binding, a number plus its input type, clamping the number when built to 0–19
 * for buttons or 0–9 for every other type.
 */
using UnityEngine;

namespace Offworld
{
	public struct JoystickInputData {
		public int buttonNumber;
		public JoystickInputType inputType;
		
		public JoystickInputData(int number, JoystickInputType type) {
			if (number < 0)
				number = 0;
			
			// Negative numbers become 0 without a log; only too-high numbers log an error, so axis
			// 12 is stored as 9.
			if (type == JoystickInputType.Button) {
				if (number > 19) {
					number = 19;
					Debug.LogError("Joystick Buttons numbers range from 0 to 19");
				}
			} else {
				if (number > 9) {
					number = 9;
					Debug.LogError("Joystick Axis numbers range from 0 to 9");
				}
			}
			
			this.buttonNumber = number;
			this.inputType = type;
		} 
	}
}
