/*
 * Counts restTime down by deltaTime times speed each frame while stop is false and the optional
 * StageModeManager does not report TimeGaugeStop. restTime never goes below zero, and the gauge
 * redraws every frame. Init refills to maxTime and stops; AddTime may go past maxTime only with
 * overMax.
 */
using UnityEngine;

/// <summary>
/// 制限時間のゲージ。止まっていない間、残り時間が減っていく
/// </summary>
public class TimeGauge : MonoBehaviour
{
	public StageModeManager stageModeManager;
	public bool stop = true;
	public float maxTime;
	public float restTime;
	public float speed = 1f;
	// 表示（任意）
	public UISprite gaugeSprite;
	public UILabel timeLabel;

	/// <summary>
	/// maxTime まで満たして止める
	/// </summary>
	public void Init()
	{
		restTime = maxTime;
		stop = true;
		UpdateView();
	}

	/// <summary>
	/// 秒数を足す（overMax が false なら maxTime まで）
	/// </summary>
	public void AddTime(float time, bool overMax)
	{
		restTime += time;
		if (!overMax && restTime > maxTime) {
			restTime = maxTime;
		}
		UpdateView();
	}

	void Update()
	{
		if (!stop && (stageModeManager == null || !stageModeManager.TimeGaugeStop())) {
			restTime -= Time.deltaTime * speed;
			if (restTime < 0) {
				restTime = 0;
			}
		}
		UpdateView();
	}

	void UpdateView()
	{
		if (gaugeSprite != null) {
			// A maxTime of 0 shows an empty gauge instead of dividing by zero, and clamping hides
			// any time above maxTime.
			gaugeSprite.fillAmount = maxTime > 0 ? Mathf.Clamp01(restTime / maxTime) : 0;
		}
		if (timeLabel != null) {
			// Rounds up, so 0.2 seconds left still reads 1.
			timeLabel.text = Mathf.CeilToInt(restTime).ToString();
		}
	}
}
