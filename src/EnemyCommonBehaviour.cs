/*
 * A base component giving each enemy a weapon state; Enemy_Behaviour maps the state's order to
 * attack names.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommonBehaviour : MonoBehaviour {

	public enum State {Unarmed, Knife_Or_Rod, Pistol, Rifle};
	public State EnemyType;
}
