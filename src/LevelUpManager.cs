using UnityEngine;

/// <summary>
/// レベルアップ。星からレベルを決め直し、上がっていればウィンドウを出す。閉じるとステージに CloseLevelUpAnime を送る
/// </summary>
public class LevelUpManager : MonoBehaviour
{
	public GameObject window;
	public UILabel levelLabel;
	public bool levelUp;

	/// <summary>
	/// 保存した星からレベルを決め直す
	/// </summary>
	public void LevelUp()
	{
		int prevLevel = SaveData.instance.data.level;
		SaveData.instance.SetLevelFromStar(true);
		levelUp = SaveData.instance.data.level > prevLevel;
	}

	/// <summary>
	/// レベルアップウィンドウを開く（LevelMeter の callMethod から）
	/// </summary>
	public void Open()
	{
		if (levelLabel != null) {
			levelLabel.text = "Lv." + SaveData.instance.data.level;
		}
		window.SetActive(true);
	}

	/// <summary>
	/// ウィンドウを閉じる（閉じるボタン）
	/// </summary>
	public void Close()
	{
		window.SetActive(false);
		if (GameManager.instance) {
			GameManager.instance.gameObject.SendMessage("CloseLevelUpAnime", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// レベルアップの流れを終える
	/// </summary>
	public void Finish()
	{
		window.SetActive(false);
		levelUp = false;
	}
}
