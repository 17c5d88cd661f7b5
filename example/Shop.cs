// The host's shop in "StageSelect000" (the scene's authored shop, which the fragment does not hold): the buy window with
// its labels and Yes/No under its window object, the header's plus buttons (their TouchMessage opens the diamond or
// coin shop), a button per item row and the furniture tabs, with the labels and sprites their views (WalletView,
// ShopRowView, ShopTabView) fill.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Rows on sale: button name, item row, direct purchase (billing when short of diamonds), immediate (no window).</summary>
	static readonly (string name, BuyDiamondButton.ItemType type, bool direct, bool immediate)[] shopRows = {
		("ShopButton", BuyDiamondButton.ItemType.Hammer, false, false),
		("HammerNowButton", BuyDiamondButton.ItemType.HammerOne, false, true),
		("LifeLimitButton", BuyDiamondButton.ItemType.LifeLimitPlus, false, false),
		("UnlockButton", BuyDiamondButton.ItemType.StagePlayUnlock, false, false),
		("CapacityButton", BuyDiamondButton.ItemType.CatCapacity2, false, false),
		("CouplingButton", BuyDiamondButton.ItemType.CouplingShortening, false, false),
		("CatButton", BuyDiamondButton.ItemType.Cat22, false, false),
		("BedButton", BuyDiamondButton.ItemType.Bed3, false, false),
		("BowlButton", BuyDiamondButton.ItemType.Bowl1, false, false),
		("EventShopButton", BuyDiamondButton.ItemType.EventShop1, false, false),
		("TicketButton", BuyDiamondButton.ItemType.EventContinueTicket, true, false),
	};

	static readonly BuyDiamondWindow.Category[] shopTabs = {
		BuyDiamondWindow.Category.Cat, BuyDiamondWindow.Category.Bed, BuyDiamondWindow.Category.Toy, BuyDiamondWindow.Category.EventShop };

	static void BuildShop()
	{
		BuyDiamondWindow window = BuildBuyWindow();
		window.plusButton.AddComponent<WalletView>().label = New("Wallet", window.plusButton.transform).AddComponent<UILabel>();
		window.gameObject.AddComponent<Cross.Android.BillingControllerCustom>();
		GameObject kobanShort = ShopPanel("KobanShort", "Not enough Koban");

		foreach (var row in shopRows)
		{
			GameObject go = New(row.name, null, false);
			BuyDiamondButton button = go.AddComponent<BuyDiamondButton>();
			button.buyDiamondWindow = window;
			button.itemType = row.type;
			button.directFlag = row.direct;
			button.immediateFlag = row.immediate;
			if (BuyDiamondButton.itemList[(int)row.type].currency == BuyDiamondButton.CurrencyType.EventCoin)
				button.buyFailureEventCoinMethodList.Add(new CallMethod(kobanShort, "Open", string.Empty));
			ShopRowView view = go.AddComponent<ShopRowView>();
			view.title = go.AddComponent<UILabel>();
			view.icon = Sprite("Icon", go.transform, "");
			view.price = New("Price", go.transform).AddComponent<UILabel>();
			view.stock = New("Stock", go.transform).AddComponent<UILabel>();
			view.description = New("Text", go.transform).AddComponent<UILabel>();
			Activate(go);
		}
		foreach (BuyDiamondWindow.Category category in shopTabs)
		{
			GameObject go = New("Tab" + (category == BuyDiamondWindow.Category.Cat ? "Cat" : category.ToString()), null, false);
			ShopTabView tab = go.AddComponent<ShopTabView>();
			tab.category = category;
			tab.tab = go.AddComponent<UISprite>();
			tab.tab.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
			tab.icon = Sprite("Icon", go.transform, "");
			tab.label = New("Name", go.transform).AddComponent<UILabel>();
			tab.newMark = Label(New("New", go.transform), "NEW");
			Activate(go);
		}
	}

	/// <summary>The buy window the scene's pay buttons open: labels, Yes/No, and the header's plus buttons.</summary>
	static BuyDiamondWindow BuildBuyWindow()
	{
		GameObject shop = New("ShopWindow", null, false);
		MessageWindow frame = shop.AddComponent<MessageWindow>();
		frame.window = New("Window", shop.transform, false);
		Transform w = frame.window.transform;
		BuyDiamondWindow window = shop.AddComponent<BuyDiamondWindow>();
		window.window = frame;
		window.title = New("title", w).AddComponent<UILabel>();
		window.itemSprite = New("itemSprite", w).AddComponent<UISprite>();
		window.text = frame.textLabel = New("text", w).AddComponent<UILabel>();
		window.text2 = New("text2", w).AddComponent<UILabel>();
		window.diamondText = New("diamondText", w).AddComponent<UILabel>();
		window.yesButton = StageButton("YesButton", "Yes", w, (shop, "BuyStart"));
		window.faceBookButton = New("faceBookButton", w);
		window.facebookButtonLabel = New("facebookButtonLabel", window.faceBookButton.transform).AddComponent<UILabel>();
		window.lineButton = New("lineButton", w);
		StageButton("NoButton", "No", w, (shop, "Close"));
		window.plusButton = StageButton("PlusButton", "+", null, (ShopPanel("DiamondShop", "Cat food shop"), "Open"));
		window.coinButton = StageButton("CoinButton", "+", null, (ShopPanel("CoinShop", "Coin shop"), "Open"));
		Activate(shop);
		return window;
	}

	/// <summary>A closed panel (a window whose shown part holds a title).</summary>
	static GameObject ShopPanel(string name, string title)
	{
		MessageWindow panel = StageWindow(name, null);
		panel.textLabel.text = title;
		return panel.gameObject;
	}
}
