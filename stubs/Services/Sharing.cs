// Stand-in for the Twitter and LINE sharing plugins (Cross.Android.Utility): a plain stand-in, not the real thing.
// Whether each app is "installed" is a setting (default false). A share by an installed app is recorded
// and printed, and reports success back by sending `method` to the GameObject.
using UnityEngine;

namespace Cross.Android.Utility
{
	public static class TwitterManager
	{
		public static bool IsExistApplication = false;
		/// <summary>The last text shared (null if none).</summary>
		public static string lastText;

		public static void Tweet(string text, GameObject target, string method)
		{
			lastText = Share.Send("Twitter", IsExistApplication, text, target, method) ? text : lastText;
		}
	}

	public static class LineManager
	{
		public static bool IsExistApplication = false;
		/// <summary>The last text shared (null if none).</summary>
		public static string lastText;

		public static void SendMessage(string text, GameObject target, string method)
		{
			lastText = Share.Send("LINE", IsExistApplication, text, target, method) ? text : lastText;
		}
	}

	static class Share
	{
		public static bool Send(string app, bool installed, string text, GameObject target, string method)
		{
			if (!installed) {
				Debug.Log("[" + app + "] not installed: nothing shared");
				return false;
			}
			Debug.Log("[" + app + "] shared: " + text);
			if (target) target.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
			return true;
		}
	}
}
