// Stand-in for the CPA (install/purchase conversion) tracking plugin: a plain stand-in, not the real thing.
// Nothing is sent: each event is logged.
using UnityEngine;

public static class eeafSetting
{
	public static void CPA(int id, string name)
	{
		Debug.Log("[CPA] " + id + " " + name);
	}
}
