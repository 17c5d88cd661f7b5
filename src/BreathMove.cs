/*
 * Sways the local rotation around its starting angles on a sine wave.
 */
using UnityEngine;

/// <summary>
/// 息をするようにゆっくり揺れる（rotMoveRadius の角度の幅で回る）
/// </summary>
public class BreathMove : MonoBehaviour
{
	public Vector3 rotMoveRadius = new Vector3(0, 0, 0.1f);
	// 1 秒に揺れる回数
	public float speed = 1f;

	Vector3 defaultRotation;
	float timer;

	void Start()
	{
		defaultRotation = transform.localEulerAngles;
	}

	void Update()
	{
		timer += Time.deltaTime;
		// One full sine period every 1/speed seconds; the offset peaks at plus or minus
		// rotMoveRadius.
		transform.localEulerAngles = defaultRotation + rotMoveRadius * Mathf.Sin(timer * speed * Mathf.PI * 2f);
	}
}
