// The host's shop in "StageSelect000" (the scene's authored shop, which the fragment does not hold): the buy window with
// its labels and Yes/No under its window object, the header's plus buttons (their TouchMessage opens the diamond or
// coin shop), a button per item row and the furniture tabs. The views below fill the labels as the shop list would,
// through the game's own BuyDiamondButton/BuyDiamondWindow helpers.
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
		("EventShopButton", BuyDiamondButton.ItemType.EventShop1, false, false),
		("TicketButton", BuyDiamondButton.ItemType.EventContinueTicket, true, false),
	};

	static readonly BuyDiamondWindow.Category[] shopTabs = {
		BuyDiamondWindow.Category.Cat, BuyDiamondWindow.Category.Bed, BuyDiamondWindow.Category.Toy, BuyDiamondWindow.Category.EventShop };

	static void BuildShop()
	{
		BuyDiamondWindow window = BuildBuyWindow();
		window.plusButton.AddComponent<WalletView>();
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
			go.AddComponent<ShopRowView>();
			Activate(go);
		}
		foreach (BuyDiamondWindow.Category category in shopTabs)
		{
			GameObject go = New("Tab" + (category == BuyDiamondWindow.Category.Cat ? "Cat" : category.ToString()), null, false);
			go.AddComponent<ShopTabView>().category = category;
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

/// <summary>The header's purse: cat food (diamonds), coins and event coins.</summary>
public class WalletView : MonoBehaviour
{
	UILabel label;

	void Start() { label = new GameObject("Wallet") { transform = { parent = transform } }.AddComponent<UILabel>(); }

	void Update()
	{
		SaveData.UserData d = SaveData.instance.data;
		label.text = "Cat food " + d.diamondPoint + " / Coin " + d.coinNum + " / Koban " + d.eventCoinNum;
	}
}

/// <summary>A shop row: icon, price, stock and description of its BuyDiamondButton's item.</summary>
public class ShopRowView : MonoBehaviour
{
	UILabel price, stock, description;

	void Start()
	{
		BuyDiamondButton.Item row = BuyDiamondButton.itemList[(int)GetComponent<BuyDiamondButton>().itemType];
		gameObject.AddComponent<UILabel>().text = MainManager.instance.GetLanguageIsJapanese() ? row.titleJP : row.titleEN;
		UISprite icon = Child("Icon").AddComponent<UISprite>();
		BuyDiamondButton.SetAtlas(row, icon);
		icon.spriteName = row.itemSpriteName;
		price = Child("Price").AddComponent<UILabel>();
		stock = Child("Stock").AddComponent<UILabel>();
		description = Child("Text").AddComponent<UILabel>();
	}

	void Update()
	{
		BuyDiamondButton.ItemType type = GetComponent<BuyDiamondButton>().itemType;
		price.text = BuyDiamondButton.GetPriceButtonText(type, BuyDiamondButton.itemList[(int)type].currency);
		int have = BuyDiamondButton.GetItemPossession(type);
		stock.text = have >= 0 ? "have " + have : "";
		description.text = BuyDiamondButton.GetDescriptionTextNonNewLine(type);
	}

	GameObject Child(string name) { GameObject go = new GameObject(name); go.transform.parent = transform; return go; }
}

/// <summary>A furniture tab: tab sprite, the newest item's icon, name, short code and count, and the "new" mark until tapped.</summary>
public class ShopTabView : MonoBehaviour
{
	public BuyDiamondWindow.Category category;
	UISprite tab;
	UILabel label;
	GameObject newMark;

	void Start()
	{
		tab = gameObject.AddComponent<UISprite>();
		tab.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
		UISprite icon = new GameObject("Icon") { transform = { parent = transform } }.AddComponent<UISprite>();
		icon.atlas = tab.atlas;
		BuyDiamondWindow.SetSpriteName(icon, category, BuyDiamondWindow.GetItemNum(category, true));
		label = new GameObject("Name") { transform = { parent = transform } }.AddComponent<UILabel>();
		newMark = new GameObject("New") { transform = { parent = transform } };
		newMark.AddComponent<UILabel>().text = "NEW";
	}

	void Update()
	{
		BuyDiamondWindow.SetTabSprite(tab, category);
		label.text = BuyDiamondWindow.GetItemName(category) + " (" + BuyDiamondWindow.GetItemPost(category) + ") x" + BuyDiamondWindow.GetItemNum(category, true);
		newMark.SetActive(BuyDiamondWindow.GetTabIsNew(category));
	}

	void OnClick() { BuyDiamondWindow.UpdateTabKeyValue(category); }
}

/// <summary>A button that sends its message to the object it sits in (an achievement frame's get button: each copy to its own frame).</summary>
public class ParentMessage : MonoBehaviour
{
	public string methodName;

	void OnClick() { transform.parent.gameObject.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver); }
}
