/*
 * Fills one shop row from the BuyDiamondButton on the same object, using its itemType as an index
 * into itemList. Start sets the title and icon once in the current language. Update rewrites the
 * price, held count and description every frame.
 */
using UnityEngine;

/// <summary>
/// ショップの 1 行：BuyDiamondButton の商品の名前、アイコン、値段、所持数、説明
/// </summary>
public class ShopRowView : MonoBehaviour
{
	public UILabel title, price, stock, description;
	public UISprite icon;

	void Start()
	{
		BuyDiamondButton.Item row = BuyDiamondButton.itemList[(int)GetComponent<BuyDiamondButton>().itemType];
		title.text = MainManager.instance.GetLanguageIsJapanese() ? row.titleJP : row.titleEN;
		BuyDiamondButton.SetAtlas(row, icon);
		icon.spriteName = row.itemSpriteName;
	}

	void Update()
	{
		BuyDiamondButton.ItemType type = GetComponent<BuyDiamondButton>().itemType;
		price.text = BuyDiamondButton.GetPriceButtonText(type, BuyDiamondButton.itemList[(int)type].currency);
		int have = BuyDiamondButton.GetItemPossession(type);
		// A negative count leaves the stock label empty.
		stock.text = have >= 0 ? "have " + have : "";
		description.text = BuyDiamondButton.GetDescriptionTextNonNewLine(type);
	}
}
