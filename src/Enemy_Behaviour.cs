/*
 * Walking enemies loop through their destinations at Speed units per second. Alert switches an
 * enemy to chasing the object named Player every frame, and Hit marks it dead and reports it once
 * to Game_Controller. Either flag stops patrolling, and no code in this class clears them.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Behaviour : EnemyCommonBehaviour {

	public enum Enemy_StartState {Idle, Walk2D};
	public GameObject Enemy_E;
	public Enemy_StartState StartState;
	public GameObject[] Enemy_Destinations;
	public bool First_Enemy;
	public string Enemy_Attack;
	public float Speed = 2;
	bool Dead, Chasing;
	int Dest;

	void Start () {
		string[] attacks = {"Punch", "BatAttack", "PistolFire", "RifleFire"};
		// Maps by enum order: Unarmed to Punch, Knife_Or_Rod to BatAttack, Pistol to PistolFire,
		// Rifle to RifleFire.
		Enemy_Attack = attacks [(int)EnemyType];
	}

	void Update () {
		if (Dead || Chasing || StartState != Enemy_StartState.Walk2D || Enemy_Destinations == null || Enemy_Destinations.Length == 0)
			return;
		// Dest wraps around, so with two points it goes 0, 1, 0.
		if (Move_To (Enemy_Destinations [Dest].transform.position))
			Dest = (Dest + 1) % Enemy_Destinations.Length;
	}

	// One step toward target at Speed; true once there.
	bool Move_To (Vector3 target) {
		Vector3 d = target - transform.position;
		float step = Speed * Time.deltaTime;
		// Snaps to the target when it is within one step, to avoid overshooting; Speed 2 at a 0.02
		// s frame gives a step of 0.04.
		if (d.magnitude <= step) {
			transform.position = target;
			return true;
		}
		transform.position = transform.position + d.normalized * step;
		return false;
	}

	public void Alert () {
		// This guard keeps repeated alerts from starting a second chase.
		if (!Dead && !Chasing)
			StartCoroutine (Alert_Me ());
	}

	public IEnumerator Alert_Me () {
		Chasing = true;
		GameObject player = GameObject.Find ("Player");
		while (!Dead && player != null) {
			Move_To (player.transform.position);
			yield return null;
		}
	}

	public void Hit () {
		// Repeated hits report to the controller only once.
		if (Dead)
			return;
		Dead = true;
		Game_Controller.Instance.Enemy_Count (gameObject);
	}
}
