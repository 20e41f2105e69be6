/*
 * Plays a one-time fade sequence on its Animator: in at start, out after two seconds, in again
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fadeControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator> ().SetTrigger ("FadeIn");
		StartCoroutine (Fade_Out());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Chaining Fade_In here puts the final fade-in nine seconds after Start.
	/// </summary>
	IEnumerator Fade_Out()
	{
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<Animator> ().SetTrigger ("FadeOut");
		StartCoroutine (Fade_In ());
	}
	IEnumerator Fade_In()
	{
		yield return new WaitForSeconds (7f);
		gameObject.GetComponent<Animator> ().SetTrigger ("FadeIn");
	}
}
