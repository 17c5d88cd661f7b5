/*
 * Spins the object about z at speed degrees per second, but stops while any behaviour is
 * registered in the shared static list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 回り続ける飾り。InvalidObjectList に登録があるあいだは止まる
/// </summary>
public class CircleRotation : MonoBehaviour
{
	public static List<MonoBehaviour> InvalidObjectList = new List<MonoBehaviour>();

	// 1 秒あたりの回転角度
	public float speed = 90f;

	void Update()
	{
		if (InvalidObjectList.Count > 0) return;

		Vector3 angles = transform.localEulerAngles;
		angles.z += speed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
