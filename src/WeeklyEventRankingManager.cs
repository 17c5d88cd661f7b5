/*
 * Keeps the weekly event best score in PlayerPrefs, reading 0 when it is absent and flushing on
 * each set. Scores are sent to the server with the device id through a JSON request.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// ウィークリーイベントのランキング
/// </summary>
public class WeeklyEventRankingManager
{
	const string CurrentScoreKey = "WeeklyEventCurrentScore";

	// 自己ベスト
	public static int CurrentScore
	{
		get { return PlayerPrefs.GetInt(CurrentScoreKey); }
		set { PlayerPrefs.SetInt(CurrentScoreKey, value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// イベントのスコアをサーバーに送る
	/// </summary>
	public static void SaveUserEventData(int score)
	{
		JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/event/updateUserWeeklyEventScore",
			"device_id", Global.deviceId,
			"score", score.ToString(),
			"app_ver", "3");
		json.Start();
	}
}
