/*
 * Drives a security camera that sweeps back and forth, blinks its map marker between two sprites
 * and loops its sound while enabled. StopMovement halts all of this, spawns one alerted
 * Knife_Or_Rod guard at S_Point and plays the alert sound once. StartMovement restarts the sweep
 * and blink. Sound plays only when Constants.isSoundOn is true.
 */
using UnityEngine;
using System.Collections;

public class CCTV_CAM : MonoBehaviour {

	bool 				RL;
	public	GameObject	Guard;
	public	GameObject	S_Point;
	private int			N;
	public Sprite[]			C_Icon;
	public AudioClip	Cam_AlertSound;
	AudioSource				AS;


	// Use this for initialization
	void Start () {
		RL =	true;
	}

	void OnEnable()
	{
		StartCoroutine (Rotate_CAM());
		StartCoroutine (RedBlue_Icon ());
		N = 0;
		AS = gameObject.GetComponent<AudioSource>();
		if (Constants.isSoundOn()==true) {
			AS.loop = true;
			AS.Play ();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each run takes one step, waits 0.01 s and starts a fresh copy of itself, so it loops until
	/// StopAllCoroutines. RL flips when the quaternion y component passes the limits for the
	/// object's name: -0.6 to 0.6 for Mover and 0.2 to 0.8 for Move. Any other name never rotates.
	/// </summary>
	IEnumerator Rotate_CAM()
	{
		if (gameObject.name == "Mover")
		{
			if (gameObject.transform.localRotation.y > -0.6f && RL)
			{
				gameObject.transform.Rotate(Vector3.down * Time.deltaTime * 5.0f, 1);
			}
			else if (RL)
			{
				RL = false;
			}

			if (gameObject.transform.localRotation.y < 0.6f && !RL)
			{
				gameObject.transform.Rotate(Vector3.down * Time.deltaTime * -5.0f, 1);
			}
			else if (!RL)
			{
				RL = true;
			}	
		}
		else if (gameObject.name == "Move")
		{
			if (gameObject.transform.localRotation.y > 0.2f && RL)
			{
				gameObject.transform.Rotate(Vector3.down * Time.deltaTime * 5.0f, 1);
			}
			else if (RL)
			{
				RL = false;
			}
			
			if (gameObject.transform.localRotation.y < 0.8f && !RL)
			{
				gameObject.transform.Rotate(Vector3.down * Time.deltaTime * -5.0f, 1);
			}
			else if (!RL)
			{
				RL = true;
			}
		}
		yield return new WaitForSeconds (0.01f);
		StartCoroutine (Rotate_CAM ());
	}

	public void StopMovement()
	{
		// This also stops RedBlue_Icon, so the marker keeps whichever sprite was last set.
		StopAllCoroutines ();
		StartCoroutine (Generate_Enemy ());
		if (Constants.isSoundOn()==true) {
			AS.Stop ();
			AS.PlayOneShot (Cam_AlertSound);
		}
	}

	public void StartMovement()
	{
		StartCoroutine (Rotate_CAM());
		StartCoroutine (RedBlue_Icon ());
		if (Constants.isSoundOn()==true) {
			AS.Play ();
		}
	}

	IEnumerator Generate_Enemy()
	{
		GameObject Guard1 = Instantiate (Guard, S_Point.transform.position, Quaternion.identity) as GameObject;
		Guard1.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
		// Alert_Me is started by name on the guard's Enemy_Behaviour, so the coroutine runs on
		// that component.
		Guard1.GetComponent<Enemy_Behaviour>().StartCoroutine("Alert_Me");
		Guard1.name = "PatrolOfficer";
		N++;
		yield return new WaitForSeconds(2f);
	}

	IEnumerator RedBlue_Icon()
	{
		gameObject.GetComponent<MapMarker> ().markerSprite = C_Icon [0];
		yield return new WaitForSeconds (0.25f);
		gameObject.GetComponent<MapMarker> ().markerSprite = C_Icon [1];
		yield return new WaitForSeconds (0.25f);
		StartCoroutine (RedBlue_Icon ());
	}
}
