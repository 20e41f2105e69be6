/*
 * Shows the rate popup until the player has rated. Rating opens an external URL, sets Rated = 1 in
 * PlayerPrefs and hides the popup, after which CheckRateUS shows nothing.
 */
using UnityEngine;
using System.Collections;

public class RateUS_Popup : MonoBehaviour {

	public static RateUS_Popup instance;
	public GameObject Popup;

	void Awake () {
		instance = this;
	}

	public void CheckRateUS () {
		if (PlayerPrefs.GetInt ("Rated") != 1)
			Popup.SetActive (true);
	}

	public void btnRateClick () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=0000000000000000000");
		PlayerPrefs.SetInt ("Rated", 1);
		Popup.SetActive (false);
	}
}
