/*
 * Opens the MessageWindow and waits in Update until it reports opened. Then, once per Open, it
 * sends StartLevelUpAnime to the GameManager object, unless openFinish holds a handler or an event
 * or battle mode is on. InitOpenAnimation drops the wait and the handler and closes the window so
 * it can open again.
 */
using UnityEngine;

/// <summary>
/// リザルト画面。開き終わった時にゲームオーバーの処理（window.openFinish）がなければクリアとして
/// ステージに StartLevelUpAnime を送る（イベント・バトルを除く）
/// </summary>
public class ResultWindow : MonoBehaviour
{
	public MessageWindow window;
	public UISprite resultLogo;
	public UISprite retryLogo;
	public bool rankingSendFlag = true;

	// 開くのを待っている
	bool openWait;

	/// <summary>
	/// リザルト画面を開く
	/// </summary>
	public void Open()
	{
		window.Open();
		openWait = true;
	}

	/// <summary>
	/// コンティニュー後にもう一度開けるよう戻す
	/// </summary>
	public void InitOpenAnimation()
	{
		openWait = false;
		window.openFinish = null;
		window.Close();
	}

	void Update()
	{
		if (!openWait || !window.opened) {
			return;
		}

		openWait = false;
		// イベントとバトルは星と経験値の演出がなく、記録のカウントアップが終わりを呼ぶ
		if (window.openFinish == null && GameManager.instance && !StageData.EndlessEventFlag && !StageModeManager.BattleFlag) {
			GameManager.instance.gameObject.SendMessage("StartLevelUpAnime", SendMessageOptions.DontRequireReceiver);
		}
	}
}
