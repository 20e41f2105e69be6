// Stand-in for the Chartboost SDK: the rewarded-video event, raised only by a test's call.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void CompleteRewardedVideo (CBLocation location, int reward)
		{
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo (location, reward);
		}
	}
}
