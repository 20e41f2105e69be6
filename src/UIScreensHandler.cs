/*
 * Shows one menu screen at a time by index and hides all the others. It also logs cash-panel and
 * disabled-level requests, and hides the banner when PlayerPrefs remove_ads is "1".
 */
using UnityEngine;
using System.Collections;

public class UIScreensHandler : MonoBehaviour {

	public GameObject[] Screens;

	public void setScreen (int n) {
		for (int i = 0; i < Screens.Length; i++)
			Screens [i].SetActive (i == n);
	}

	public void OpenCashPanel (string from) {
		print ("OpenCashPanel from " + from);
	}

	public void LevelDisabled () {
		print ("LevelDisabled");
	}

	public void Check_Status () {
		if (PlayerPrefs.GetString ("remove_ads") == "1")
			IntegrationManager.Instance.HideBanner ();
	}
}
