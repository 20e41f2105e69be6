// Stand-in for the Easy Touch joystick asset: the host presses it with Touch and lets go with Release.
using System;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public static event Action<MovingJoystick> On_JoystickMoveStart, On_JoystickMove, On_JoystickMoveEnd;
	public string joystickName = "Joy_Controller";
	bool held;
	Vector2 value;

	public void Touch (Vector2 v)
	{
		value = v;
		if (!held) {
			held = true;
			Raise (On_JoystickMoveStart);
		}
	}

	public void Release ()
	{
		if (!held)
			return;
		held = false;
		Raise (On_JoystickMoveEnd);
	}

	void Update ()
	{
		if (held)
			Raise (On_JoystickMove);
	}

	void Raise (Action<MovingJoystick> e)
	{
		if (e != null)
			e (new MovingJoystick { joystickName = joystickName, joystickValue = value });
	}
}
