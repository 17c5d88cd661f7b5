/*
 * A Unity component for one achievement entry. Each frame it has the manager refresh its labels
 * and, for play-time achievements, shows elapsed hours against the goal. GetItem grants the reward
 * once, shows the reward sprite, hides the button, saves the next achievement id for this type and
 * opens the manager's reward window.
 */
using UnityEngine;

public class AchieveBase : MonoBehaviour
{
	// データ読み込み用
	public AchieveManager.Achieve achieve;

	public AchieveManager achieveManager;
	// 枠
	public UISprite frameSprite;

	// アイテム画像
	public UISprite itemSprite;

	// アイテム名
	public UILabel itemLabel;

	// 達成ラベル
	public UILabel clearLabel;

	// 条件ラベル
	public UILabel conditionLabel;

	// 条件内容
	public UILabel conditionNumLabel;

	// 受け取るボタンのラベル
	public UILabel getButtonLabel;

	// 受け取るボタンオブジェクト
	public GameObject getButton;

	// 条件が解放されているか
	public bool lockFlag;

	// 達成したか
	public bool clearFlag;
	
	// 受け取ったフラグ
	public bool getFlag;
	
	// 報酬を受け取ったか
	public bool getItem;

	private void GetItem()
	{					// ボタンが押された
		// The flag keeps repeated presses from granting the reward twice.
		if (getItem) return;					// アイテムを受け取ったか
		getItem = true;
					// 報酬を設定
		BuyDiamondWindow.GetItem(achieve.itemCategory, achieve.itemId, achieve.itemNum, 0, true);
					// アイテムの画像名取得
		BuyDiamondWindow.SetSpriteName(achieveManager.getItemSprite, achieve.itemCategory, achieve.itemId);
					// 達成済みに
		clearLabel.gameObject.SetActive(true);
					// ボタンをOFF
		getButton.SetActive(false);
					// 次の実績に
		AchieveManager.SetAchieveSaveId(achieve.achieveType, achieve.id + 1);

		achieveManager.InsertAchieveFrameList(this);

		achieveManager.getItemWindow.openFlag = true;
	}

	private void Update()
	{
		if (achieve == null) return;					// データが無い
					// 実績内容更新
		achieveManager.SetAchieveFrameContents (this, achieve);
					// プレイ時間
		if (achieve.achieveType == AchieveManager.AchieveType.PlayTime)
		{
			if (clearFlag)
			{
				conditionNumLabel.text = achieve.conditionNum + "時間";
			}
			else
			{
				System.TimeSpan ts = System.TimeSpan.FromSeconds ((int)SaveData.instance.data.playTime);
				float hour = ts.Hours;

				// TimeSpan.Hours only runs 0 to 23, so whole days are added back; 90000 seconds is
				// 1 day 1 hour, shown as 25.
				if (ts.Days > 0) 
				{
					hour += ts.Days * 24;
				}

				conditionNumLabel.text = hour + "/" + achieve.conditionNum + "時間";
			}
		}
	}
}
