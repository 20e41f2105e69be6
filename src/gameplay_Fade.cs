using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts faded out; Hide disables the object after 2.5 s, long enough for the fade to finish.
/// </summary>
public class gameplay_Fade : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator> ().SetTrigger ("FadeOut");
	}

	// Update is called once per frame
	void Update () {

	}
	public void FadeIn()
	{
		gameObject.GetComponent<Animator> ().SetTrigger ("FadeIn");
	}
	public IEnumerator Hide()
	{
		yield return new WaitForSeconds (2.5f);
		gameObject.SetActive (false);
	}
}
