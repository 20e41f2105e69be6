/*
 * Reopens the tutorial on its third panel and records Tutorial_Shown = 1 in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class MainTutorial : MonoBehaviour {

	public GameObject Tutorial_Panel;
	public GameObject Panel3;

	public void Active_Panel3 () {
		Tutorial_Panel.SetActive (true);
		Panel3.SetActive (true);
		PlayerPrefs.SetInt ("Tutorial_Shown", 1);
	}
}
