/*
 * Moves and turns the player from EasyJoystick events and mirrors stick strength in a stealth bar.
 * Move start cancels any drain, each move frame turns the player and picks walk, run or crawl, and
 * release idles the player and drains the bar in a self-restarting coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Player_Controller : MonoBehaviour {
	public static Player_Controller Instance;
	Player_BehaviourController PBC;
	public GameObject Cam;
	public float val;
	float angle;
	bool Rotation_Chk;
	[HideInInspector]
	public bool Move_Check;
	public Image StealthBar;
	[HideInInspector]
	public MovingJoystick M_V;
	// Use this for initialization
	void Start () {
		if(Instance == null)
		{
			Instance = this;
		}
		PBC = gameObject.GetComponent<Player_BehaviourController> ();
		// Detached so parent transforms no longer move or rotate the player.
		gameObject.transform.parent = null;
	}
	void OnEnable()
	{
		EasyJoystick.On_JoystickMoveStart += On_JoystickMoveStart;
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	void OnDisable()
	{
		EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	void OnDestroy()
	{
		// Repeats the OnDisable removals; removing an unsubscribed handler does nothing.
		EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	public void On_JoystickMoveEnd (MovingJoystick move)
	{
		if(move.joystickName == "Joy_Controller")
		{
			PBC.Player_Idle ();
		}
		// Reset for any joystick, since crawling sets speed to the stick strength.
		PBC.Player_Anim.speed = 1;
		float angle = move.Axis2Angle (true);
		// Each release starts a drain chain; the next push ends it.
		StartCoroutine (Stop_StealthBar ());
	}
	IEnumerator Stop_StealthBar()
	{
		yield return new WaitForSeconds (0.025f);
		// Both drop 0.1 every 0.025 s, so a full bar empties in about ten steps (0.25 s); Image
		// clamps fillAmount at 0, which ends the chain.
		PBC.Move_val -= 0.1f;
		StealthBar.fillAmount -= 0.1f;
		if (StealthBar.fillAmount != 0) {
			StartCoroutine (Stop_StealthBar ());
		}else{
			StopCoroutine (Stop_StealthBar ());
		}
	}
	void On_JoystickMoveStart (MovingJoystick move)
	{
		// Gets the movement direction of the joystick, in degrees
		float angle = move.Axis2Angle(true);
		Move_Check = true;
		// Cancels any running stealth-bar drain.
		StopAllCoroutines ();
	}

	void On_JoystickMove(MovingJoystick move)
	{
		bool Crwl_Chk;
		// This gets called every frame that the joystick is being moved.
		if (Move_Check) {
			angle = move.Axis2Angle (true);
			Vector3 Cam_Angles = Cam.transform.eulerAngles;

			// Stick angle made camera-relative, then turned at most 15 degrees per call: yaw 0
			// toward 90 gives 15.
			angle = Cam_Angles.y - angle;
			Vector3 Player_Angles = transform.localEulerAngles;

			angle = Mathf.MoveTowardsAngle (Player_Angles.y, angle, 15);
			transform.rotation = Quaternion.Euler (new Vector3 (0, angle, 0));
			val = move.joystickValue.magnitude;
			PBC.Move_val = val;
			StealthBar.fillAmount = val;
			if (!PBC.Btn_PressedChk) {
				PBC.Weapon_Disactive ();
				if (move.joystickName == "Joy_Controller") {
					// From 0.1 to 0.5 walks or crawls at 2.5 × val units/s; 0.5 and above runs or
					// crawls at 3.75 × val, so 0.8 gives 3; at 0.1 or less nothing moves.
					if (val > 0.1f && val < 0.5f) {
						Crwl_Chk = PBC.Crawl_Check;
						if (Crwl_Chk == false) {
							PBC.Player_Walk ();
						} else if (Crwl_Chk == true) {
							PBC.Player_Crawl ();
							PBC.Player_Anim.speed = val;
						}
						transform.Translate (Vector3.forward * val * 2.5f * Time.deltaTime);
					} else if (val >= 0.5f) {
						Crwl_Chk = PBC.Crawl_Check;
						if (Crwl_Chk == false) {
							PBC.Player_Run ();
						} else if (Crwl_Chk == true) {
							PBC.Player_Crawl ();
							PBC.Player_Anim.speed = val;
						}
						transform.Translate (Vector3.forward * val * 3.75f * Time.deltaTime);
					}
				}
			}
			M_V = move;
		} else {
			if (move.joystickName == "Joy_Controller") {
				PBC.Player_Idle ();
			}
			PBC.Player_Anim.speed = 1;
		}
	}
}
