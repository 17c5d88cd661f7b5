// Stand-in for the ad plugin (Cross.Android.Ad) and the analytics plugin (Cross.Android.Analytics):
// a plain stand-in, not the real thing. No ad is shown and nothing is sent: calls are only logged.
using System;
using UnityEngine;

namespace Cross.Android.Ad
{
	public enum AdSetting
	{
		RewardInterstitial,
		PurchaseResultInterstitical,
	}

	public class AdController : MonoBehaviour
	{
		public AdSetting adSetting;

		public void Load()
		{
			Debug.Log("[Ad] Load " + adSetting);
		}

		/// <summary>No ad is shown: the callback runs at once with false (not shown).</summary>
		public void Show(Action<bool> callback)
		{
			Debug.Log("[Ad] Show " + adSetting + ": no ad");
			if (callback != null) callback(false);
		}

		public void Close()
		{
			Debug.Log("[Ad] Close " + adSetting);
		}
	}
}

namespace Cross.Android.Analytics
{
	public static class AnalyticsManager
	{
		public static void SendEvent(string category, string action, string label)
		{
			Debug.Log("[Analytics] event " + category + " / " + action + " / " + label);
		}

		public static void SendScreenView(string screen)
		{
			Debug.Log("[Analytics] screen " + screen);
		}
	}
}
