/*
 * Drives the player Animator through named triggers and tracks button and crawl flags. Releasing a
 * button clears the pressed flag and returns to Idle; Return_Back_toLife first re-enables the
 * Player_Controller on the same object.
 */
using UnityEngine;
using System.Collections;

public class Player_BehaviourController : MonoBehaviour {

	public Animator Player_Anim;
	public float Move_val;
	public bool Btn_PressedChk;
	public bool Crawl_Check;
	public GameObject Weapon;

	public void Player_Idle () { Player_Anim.SetTrigger ("Idle"); }
	public void Player_Walk () { Player_Anim.SetTrigger ("Walk"); }
	public void Player_Run () { Player_Anim.SetTrigger ("Run"); }
	public void Player_Crawl () { Player_Anim.SetTrigger ("Crawl"); }

	public void Weapon_Disactive () {
		Weapon.SetActive (false);
	}

	public void PlayerBehaviour_OnBtnReleased () {
		Btn_PressedChk = false;
		Player_Idle ();
	}

	public void Return_Back_toLife () {
		GetComponent<Player_Controller> ().enabled = true;
		PlayerBehaviour_OnBtnReleased ();
	}
}
