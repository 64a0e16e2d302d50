/*
 * Names four ways of reading a joystick input, two reading axes as buttons.
 */
namespace Offworld
{
	public enum JoystickInputType
	{
		Axis,
		Button,
		AxisButton,
		InvertedAxisButton
	}
}
