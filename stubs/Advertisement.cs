// Stand-in for Unity Ads: no ad is ready unless a test sets Ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool Ready;

		public static bool IsReady (string zoneId)
		{
			return Ready;
		}
	}
}
