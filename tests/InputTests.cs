/*
 * Exercises OffworldInput. It checks that bindings are written to PlayerPrefs on a first start and
 * read back after a Reopen. It also checks the key, joystick-button and joystick-axis queries, and
 * how button numbers are clamped.
 */
using UnityEngine;
using Offworld;
using Xunit;

public class InputTests
{
	[Fact]
	public void BindingsAreSavedOnFirstStartAndLoadedLater()
	{
		Game.Open(0);
		// Open deletes every PlayerPref first, so these keys were written just by loading the
		// menu.
		Assert.Equal(1, PlayerPrefs.GetInt("OFFWORLD_INPUT_SAVED", 0));
		Assert.Equal((int)KeyCode.Q, PlayerPrefs.GetInt("OFFWORLD_INPUT_KEYBOARD_NUMBER_7", 0));
		Assert.Equal(KeyCode.E, OffworldInput.GetKeyboardInputData("Switch Weapon Right"));

		OffworldInput.SetKeyboardInputData("Fire", KeyCode.F);
		OffworldInput.SetJoystickInputData("Fire", 2, JoystickInputType.Button);
		OffworldInput.SaveInput();
		// G is set after SaveInput and never saved, and Reopen keeps PlayerPrefs, so the loaded
		// binding must be F.
		OffworldInput.SetKeyboardInputData("Fire", KeyCode.G);
		Game.Reopen(0);
		Assert.Equal(KeyCode.F, OffworldInput.GetKeyboardInputData("Fire"));
		Assert.Equal(2, OffworldInput.GetJoystickInputData("Fire").buttonNumber);
		Assert.Equal(JoystickInputType.Button, OffworldInput.GetJoystickInputData("Fire").inputType);
		Assert.Equal(KeyCode.E, OffworldInput.GetKeyboardInputData("Switch Weapon Right"));
	}

	[Fact]
	public void QueriesReadKeysJoystickButtonsAndAxesAndClampNumbers()
	{
		Game.Open(0);
		// W is held one frame and released in the next, so GetKeyboardButtonUp for Accelerate is
		// true in that second frame.
		Game.Hold(KeyCode.W, 1);
		Game.Frames(1);
		Assert.True(OffworldInput.GetKeyboardButtonUp("Accelerate"));
		Assert.False(OffworldInput.GetKeyboardButtonUp("Deaccelerate"));
		Input.held.Add(KeyCode.W);
		Assert.True(OffworldInput.GetKeyboardButton("Accelerate"));
		Assert.False(OffworldInput.GetKeyboardButton("Deaccelerate"));

		Input.held.Add(KeyCode.JoystickButton5);
		Assert.True(OffworldInput.GetJoystickButton("Switch Weapon Right"));
		Assert.False(OffworldInput.GetJoystickButton("Switch Weapon Left"));
		// The checks expect Fire to read axis 9 as a button and Tilt Left to read a negative axis
		// 0. A value of 0.5 counts as pressed and 0.2 does not.
		Input.axes["joystick axis 9"] = 0.5f;
		Input.axes["joystick axis 0"] = -0.5f;
		Input.axes["joystick axis 3"] = 0.7f;
		Assert.True(OffworldInput.GetJoystickButton("Fire"));
		Assert.True(OffworldInput.GetJoystickButton("Tilt Left"));
		Assert.False(OffworldInput.GetJoystickButton("Tilt Right"));
		Assert.False(OffworldInput.GetJoystickButton("Axis X"));
		// GetJoystickAxis gives the raw value for the axis binding Axis X and 0 for the
		// button-like Fire.
		Assert.Equal(0.7f, OffworldInput.GetJoystickAxis("Axis X"));
		Assert.Equal(0, OffworldInput.GetJoystickAxis("Fire"));
		Input.axes["joystick axis 9"] = 0.2f;
		Assert.False(OffworldInput.GetJoystickButton("Fire"));

		OffworldInput.SetJoystickInputData("Fire", 25, JoystickInputType.Button);
		// Button numbers are clamped: 25 becomes 19 and -3 becomes 0, while an axis binding of 12
		// is held to 9.
		Assert.Equal(19, OffworldInput.GetJoystickInputData("Fire").buttonNumber);
		OffworldInput.SetJoystickInputData("Fire", -3, JoystickInputType.Button);
		Assert.Equal(0, OffworldInput.GetJoystickInputData("Fire").buttonNumber);
		OffworldInput.SetJoystickInputData("Axis X", 12, JoystickInputType.Axis);
		Assert.Equal(9, OffworldInput.GetJoystickInputData("Axis X").buttonNumber);
	}
}
