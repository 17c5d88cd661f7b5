/*
 * Keeps the battle event's personal best in PlayerPrefs and posts each battle's score and outcome,
 * with win sent as "1" or "0", to the event server through a JsonOperation.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// バトルイベントのランキング
/// </summary>
public class BattleEventRankingManager
{
	const string CurrentScoreKey = "BattleEventCurrentScore";

	// 自己ベスト
	public static int CurrentScore
	{
		// Returns 0 when nothing has been saved.
		get { return PlayerPrefs.GetInt(CurrentScoreKey); }
		set { PlayerPrefs.SetInt(CurrentScoreKey, value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// バトルの結果をサーバーに送る（win = 相手のスコア以上）
	/// </summary>
	public static void SaveUserEventData(int score, bool win)
	{
		JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/event/updateUserBattleEventScore",
			"device_id", Global.deviceId,
			"score", score.ToString(),
			"win", win ? "1" : "0",
			"app_ver", "3");
		json.Start();
	}
}
