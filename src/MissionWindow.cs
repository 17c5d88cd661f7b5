using UnityEngine;

/// <summary>
/// ステージ開始時に出す本日のミッションのウィンドウ
/// </summary>
public class MissionWindow : MonoBehaviour
{
	public GameObject window;

	public void Open()
	{
		window.SetActive(true);
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void Close()
	{
		window.SetActive(false);
	}
}
