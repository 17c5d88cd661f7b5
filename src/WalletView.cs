using UnityEngine;

/// <summary>
/// ヘッダーの所持数：ネコ缶（ダイヤ）、コイン、小判
/// </summary>
public class WalletView : MonoBehaviour
{
	public UILabel label;

	void Update()
	{
		SaveData.UserData d = SaveData.instance.data;
		label.text = "Cat food " + d.diamondPoint + " / Coin " + d.coinNum + " / Koban " + d.eventCoinNum;
	}
}
