/*
 * Draws a furniture tab with BuyDiamondWindow helpers. Start sets the icon once from the item
 * count, and Update refreshes the tab sprite, label and NEW mark every frame. A click passes the
 * category to UpdateTabKeyValue.
 */
using UnityEngine;

/// <summary>
/// 家具のタブ：タブの絵、最新の商品のアイコン・名前・略号・数、タップするまでの NEW 印
/// </summary>
public class ShopTabView : MonoBehaviour
{
	public BuyDiamondWindow.Category category;
	public UISprite tab;
	public UISprite icon;
	public UILabel label;
	public GameObject newMark;

	void Start()
	{
		BuyDiamondWindow.SetSpriteName(icon, category, BuyDiamondWindow.GetItemNum(category, true));
	}

	void Update()
	{
		BuyDiamondWindow.SetTabSprite(tab, category);
		// The label reads like Name (post) x3.
		label.text = BuyDiamondWindow.GetItemName(category) + " (" + BuyDiamondWindow.GetItemPost(category) + ") x" + BuyDiamondWindow.GetItemNum(category, true);
		newMark.SetActive(BuyDiamondWindow.GetTabIsNew(category));
	}

	void OnClick() { BuyDiamondWindow.UpdateTabKeyValue(category); }
}
