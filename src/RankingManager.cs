/*
 * Marks the ranking score for resending by storing 1 under ScoreNewVersionKey and flushing
 * PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// ランキング
/// </summary>
public class RankingManager
{
	public const string ScoreNewVersionKey = "RankingScoreNewVersion";

	/// <summary>
	/// 星が増えたのでランキングのスコアを送り直す印をつける
	/// </summary>
	public static void SetScoreNewVersion()
	{
		PlayerPrefs.SetInt(ScoreNewVersionKey, 1);
		PlayerPrefs.Save();
	}
}
