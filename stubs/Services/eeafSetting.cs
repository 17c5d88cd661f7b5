// Stand-in for the CPA (install/purchase conversion) tracking plugin: a plain stand-in, not the real thing.
// Nothing is sent: each event is logged and kept (the last ones) in a list the host/tests can read.
using System.Collections.Generic;
using UnityEngine;

public static class eeafSetting
{
	/// <summary>The last CPA events, oldest first, as "id:name".</summary>
	public static readonly List<string> events = new List<string>();

	public static void CPA(int id, string name)
	{
		Debug.Log("[CPA] " + id + " " + name);
		lock (events) {
			events.Add(id + ":" + name);
			if (events.Count > 100) events.RemoveAt(0);
		}
	}
}
