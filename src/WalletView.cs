/*
 * Rewrites one label every frame with the diamond, coin and event coin counts from save data.
 */
using UnityEngine;

/// <summary>
/// ヘッダーの所持数：ネコ缶（ダイヤ）、コイン、小判
/// </summary>
public class WalletView : MonoBehaviour
{
	public UILabel label;

	void Update()
	{
		SaveData.UserData data = SaveData.instance.data;
		label.text = "Cat food " + data.diamondPoint + " / Coin " + data.coinNum + " / Koban " + data.eventCoinNum;
	}
}
