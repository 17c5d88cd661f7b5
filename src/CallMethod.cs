/*
 * Stores a target object, a method name and an optional string so the call can be sent later
 * through SendMessage.
 */
using UnityEngine;
using System;

/// <summary>
/// あとで名前で呼び出すメソッド（target に methodName を SendMessage する）
/// </summary>
[Serializable]
public class CallMethod
{
	public GameObject target;
	public string methodName;
	public string param;

	public CallMethod()
	{
	}

	public CallMethod(GameObject target, string methodName, string param)
	{
		this.target = target;
		this.methodName = methodName;
		this.param = param;
	}

	public void Send()
	{
		if (target == null) return;

		// An empty param sends null; a target with no receiver is ignored.
		target.SendMessage(methodName, string.IsNullOrEmpty(param) ? null : param, SendMessageOptions.DontRequireReceiver);
	}
}
