/*
 * Animates a level gauge from a saved star total toward a target that AddHaveStar raises, at speed
 * stars per second, and calls callMethod once the display catches up. Init must run first to set
 * both values. A count of zero or less calls callMethod at once, without animating.
 */
using UnityEngine;

/// <summary>
/// 経験値（星の合計）のメーター。AddHaveStar で増やした分を伸ばし、伸び終わったら callMethod を呼ぶ
/// </summary>
public class LevelMeter : MonoBehaviour
{
	public CallMethod callMethod = new CallMethod();
	// true の間はメーターを伸ばさない
	public bool notStart;
	public UISprite gaugeSprite;
	public UILabel levelLabel;
	// 1 秒に伸ばす星の数
	public float speed = 2f;

	float dispStar;
	int targetStar;

	/// <summary>
	/// 保存されている星の合計を表示する
	/// </summary>
	public void Init()
	{
		targetStar = 0;
		foreach (int star in SaveData.instance.data.stageStars) {
			targetStar += star;
		}
		foreach (int star in SaveData.instance.stageStarsData.difficult) {
			targetStar += star;
		}
		dispStar = targetStar;
		UpdateView();
	}

	/// <summary>
	/// 新しく取った星を足して伸ばし始める
	/// </summary>
	public void AddHaveStar(int num)
	{
		if (num <= 0) {
			callMethod.Send();
			return;
		}

		targetStar += num;
		notStart = false;
	}

	void Update()
	{
		if (notStart || dispStar >= targetStar) {
			return;
		}

		dispStar += Time.deltaTime * speed;
		// Example with StarsPerLevel 5: a dispStar of 7.5 shows Lv.2 and a half-full gauge.
		// Clamping here makes the callback fire once, because the next Update stops at the check
		// above.
		if (dispStar >= targetStar) {
			dispStar = targetStar;
			UpdateView();
			callMethod.Send();
			return;
		}
		UpdateView();
	}

	void UpdateView()
	{
		int per = SaveData.StarsPerLevel;
		if (levelLabel != null) {
			levelLabel.text = "Lv." + (1 + (int)dispStar / per);
		}
		if (gaugeSprite != null) {
			gaugeSprite.fillAmount = (dispStar % per) / per;
		}
	}
}
