/*
 * Drives one tutorial panel: Next swaps it for the next panel, and reaching Panel6 hands off to
 * Tutorial's delayed game start. A shown tutorial skips straight to the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_Controller : MonoBehaviour {

	public GameObject ThisCam;
	public GameObject NextCam;
	public GameObject Fader;
	public GameObject Tip;
	public GameObject Message;
	public GameObject Canvas;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Tutorial_Shown") == 1) {
			Canvas.GetComponent<Tutorial> ().Start_TheGame ();
		}
	}

	// Update is called once per frame
	void Update () {

	}
	public void FadeOut()
	{
		Fader.GetComponent<Animator> ().SetTrigger ("FadeOut");
	}
	public void FadeIn()
	{
		Fader.GetComponent<Animator> ().SetTrigger ("FadeIn");
	}
	public void ShowTip()
	{
		Tip.SetActive (true);
		// The message appears one second after the tip.
		StartCoroutine (ShowMessage());
	}
	public IEnumerator ShowMessage()
	{
		yield return new WaitForSeconds (1f);
		Message.SetActive (true);
	}
	public void Next()
	{
		if (Tip != null) {
			Tip.SetActive (false);
			if (NextCam.name == "Panel6") {
				// Started by name so the coroutine runs on the Canvas's Tutorial, not here.
				Canvas.GetComponent<Tutorial> ().StartCoroutine ("Call_Game_Starter");
			}
		}
		NextCam.SetActive (true);
		ThisCam.SetActive (false);
	}
}
