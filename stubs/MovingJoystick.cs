// Stand-in for the Easy Touch joystick asset's event data.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickValue;

	// Counter-clockwise from up: up 0, right -90, left 90.
	public float Axis2Angle (bool inDegree)
	{
		float a = Mathf.Atan2 (-joystickValue.x, joystickValue.y);
		return inDegree ? a * Mathf.Rad2Deg : a;
	}
}
