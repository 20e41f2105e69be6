using UnityEngine;

public class Ad_Canvas : MonoBehaviour {
	private int num;
	public GameObject Ui;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		Ui.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Close()
	{
		Ui.SetActive (true);

		// The first two closes show an AdMob interstitial; every later close shows a rewarded
		// Unity video, since num stops counting at 2.
		if (num == 0 || num == 1) {
			IntegrationManager.Instance.ShowAdmobInterstetials ();
			num++;
		} else {
			IntegrationManager.Instance.ShowUnityAds_RewardedVideo ();
		}
		gameObject.SetActive(false);
	}
}
