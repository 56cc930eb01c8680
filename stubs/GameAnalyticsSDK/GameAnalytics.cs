// Stands in for the GameAnalytics SDK: design events are only logged.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("GameAnalytics: " + eventName);
		}
	}
}
