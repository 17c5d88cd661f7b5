using UnityEngine;

/// <summary>
/// ゲーム画面の基本管理（盤面・スコア・タイムゲージ・リザルト）。StageModeManager の基底クラス
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// スコア
	/// </summary>
	[System.Serializable]
	public class Score
	{
		public int currentValue;
		// 表示するラベル（任意）
		public UILabel label;
	}

	// 盤面からのメッセージ（RestTouchDecrement など）の送り先。Init で設定
	public static GameManager instance;

	public BlockManager blockManager;
	public Score score = new Score();
	public TimeGauge timeGauge;
	public UILabel timeInfLabel;
	public ResultWindow resultWindow;
	public MessageWindow menuWindow;
	public bool resultFlag;

	/// <summary>
	/// 盤面を作りスコアを 0 にする
	/// </summary>
	public void Init()
	{
		instance = this;
		score.currentValue = 0;
		blockManager.CreateBlocks();
	}

	/// <summary>
	/// ゲームを止める（ポップアップ表示中）
	/// </summary>
	public void Stop()
	{
		Time.timeScale = 0f;
		blockManager.stopFlag = true;
	}

	/// <summary>
	/// Stop の解除
	/// </summary>
	public void StopFinish()
	{
		Time.timeScale = 1f;
		blockManager.stopFlag = false;
	}

	protected virtual void Update()
	{
		// スコア表示
		if (score.label != null) {
			score.label.text = score.currentValue.ToString();
		}
	}
}
