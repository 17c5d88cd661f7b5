// Stand-in for the Twitter and LINE sharing plugins (Cross.Android.Utility): a plain stand-in, not the real thing.
// Whether each app is "installed" is a setting (default false). A share by an installed app is printed
// and reports success back by sending `method` to the GameObject.
using UnityEngine;

namespace Cross.Android.Utility
{
	public static class TwitterManager
	{
		public static bool IsExistApplication = false;

		public static void Tweet(string text, GameObject target, string method)
		{
			Share.Send("Twitter", IsExistApplication, text, target, method);
		}
	}

	public static class LineManager
	{
		public static bool IsExistApplication = false;

		public static void SendMessage(string text, GameObject target, string method)
		{
			Share.Send("LINE", IsExistApplication, text, target, method);
		}
	}

	static class Share
	{
		public static void Send(string app, bool installed, string text, GameObject target, string method)
		{
			if (!installed) {
				Debug.Log("[" + app + "] not installed: nothing shared");
				return;
			}
			Debug.Log("[" + app + "] shared: " + text);
			if (target) target.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
