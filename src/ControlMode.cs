// The control modes that Vcontroller takes from GameManager.ControlleMode.
public enum ControlMode
{
	Wheel,
	Touch,
	Gyro,
	joystick
}
