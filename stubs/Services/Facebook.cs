// Stand-in for the Facebook SDK (FB) and the game's Facebook wrapper (FacebookManager): a plain stand-in, not the real thing.
// There is no Facebook here: nobody is signed in unless the host sets FB.UserId, and no score is posted.
using System;
using UnityEngine;

public static class FB
{
	/// <summary>The signed-in Facebook user id; empty until signed in (the host/tests may set it).</summary>
	public static string UserId = string.Empty;
}

public static class FacebookManager
{
	/// <summary>Posting a score needs Facebook: it is only logged, and the callback gets no answer (null).</summary>
	public static void PostScore(int score, Action<object> callback)
	{
		Debug.Log("[Facebook] PostScore " + score + " (no Facebook: not posted)");
		if (callback != null) callback(null);
	}
}
