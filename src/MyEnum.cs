// The control modes that Vcontroller takes from GameManager.ControlleMode.
public enum MyEnum
{
	Wheel,
	Touch,
	Gyro,
	joystick
}
