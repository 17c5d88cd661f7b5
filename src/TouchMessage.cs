/*
 * On click, sends each listed method to its object in list order. Null objects are skipped, and
 * stringParam is passed, or null when it is empty. Afterwards nextSceneName is loaded through
 * SceneManager2 when it is set. Missing receivers are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ボタンをタップしたとき登録先にメッセージを送り、指定があればシーンを移る
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[Serializable]
	public class SendObject
	{
		public GameObject sendObject;
		public string methodName;
		public string stringParam;
	}

	public List<SendObject> sendObjects = new List<SendObject>();
	public string nextSceneName;

	void OnClick()
	{
		for (int i = 0; i < sendObjects.Count; i++) {
			if (sendObjects[i].sendObject == null) continue;

			sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, string.IsNullOrEmpty(sendObjects[i].stringParam) ? null : sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
		}

		if (!string.IsNullOrEmpty(nextSceneName)) {
			SceneManager2.instance.Load(nextSceneName);
		}
	}
}
