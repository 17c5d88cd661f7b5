/*
 * Keeps the best event score in PlayerPrefs, and posts event scores and the summed stars of
 * past-event stages to the server with the device id.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// エンドレスイベントのランキング
/// </summary>
public class EventRankingManager
{
	const string CurrentScoreKey = "EventCurrentScore";

	// 自己ベスト
	public static int CurrentScore
	{
		// Gives 0 before any score is stored.
		get { return PlayerPrefs.GetInt(CurrentScoreKey); }
		set { PlayerPrefs.SetInt(CurrentScoreKey, value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// イベントのスコアをサーバーに送る
	/// </summary>
	public static void SaveUserEventData(int score)
	{
		JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/event/updateUserEventScore",
			"device_id", Global.deviceId,
			"score", score.ToString(),
			"app_ver", "3");
		// Started without waiting; no response is read here.
		json.Start();
	}

	/// <summary>
	/// 過去マップイベントの星の数をサーバーに送る
	/// </summary>
	public static void SaveUserOldEventStarsNum()
	{
		int stars = 0;
		// Every stage's stars are added into one total.
		foreach (int s in WorldManager.GetStageStars()) stars += s;
		JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/event/updateUserOldEventStars",
			"device_id", Global.deviceId,
			"stars", stars.ToString(),
			"app_ver", "3");
		json.Start();
	}
}
