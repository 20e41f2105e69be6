// Stand-in for the ads, analytics and purchase integration: logs each call; no ad, reward or payment happens.
using UnityEngine;

public class IntegrationManager
{
	public static IntegrationManager Instance = new IntegrationManager ();
	public string UnityAds_zoneID = "rewardedVideo";
	public bool RewardedVideoReady;

	void Log (string name, params object[] args)
	{
		Debug.Log ("IntegrationManager." + name + "(" + string.Join (", ", args) + ")");
	}

	public void ShowAdmobInterstetials () { Log ("ShowAdmobInterstetials"); }
	public void ShowUnityAds_RewardedVideo () { Log ("ShowUnityAds_RewardedVideo"); }
	public void ShowUnityAds_RewardedVideo (string type, int amount) { Log ("ShowUnityAds_RewardedVideo", type, amount); }
	public void ShowHeyzApp_RewardsVideo (string type, int amount) { Log ("ShowHeyzApp_RewardsVideo", type, amount); }
	public void UpdateAnalytics (string ev) { Log ("UpdateAnalytics", ev); }
	public void UpdateAnalytics (string category, string action, string label, int value) { Log ("UpdateAnalytics", category, action, label, value); }
	public void GameCompletePanel () { Log ("GameCompletePanel"); }
	public void GamePausePanel () { Log ("GamePausePanel"); }
	public void ReplayButton () { Log ("ReplayButton"); }
	public void HomeButton () { Log ("HomeButton"); }
	public void HideBanner () { Log ("HideBanner"); }
	public void EveryLoadingScreen () { Log ("EveryLoadingScreen"); }
	public void ExitGamePanel () { Log ("ExitGamePanel"); }

	public bool hasUnityAds_RewardedVideo ()
	{
		Log ("hasUnityAds_RewardedVideo");
		return RewardedVideoReady;
	}

	public void Purchase_NonConsumable (string id)
	{
		Log ("Purchase_NonConsumable", id);
		Debug.Log ("Purchase of " + id + " not paid; nothing changes.");
	}
}
