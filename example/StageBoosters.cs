// The host's booster, rare-cat, event and battle parts of the "Stage" scene (the authored scene is not in the
// fragment): the footer's item buttons sending to the stage, each item's buy button on the stage's buy window,
// the confirmation windows with their buttons, the rare cat window, the record window and the battle panel.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cross.Android.Utility;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the stage's item, rare-cat, event and battle parts (after BuildStageParts, before the stage is shown).</summary>
	static void BuildBoosterParts(GameObject root, StageModeManager stage)
	{
		Transform r = root.transform;
		GameObject footer = stage.footerItem = New("Footer", r);

		// hammer: the button toggles the mode; the sprite flies to the hit block
		GameObject hammer = StageButton("HammerButton", "Hammer", footer.transform, (root, "OnClickHammerButton"));
		stage.hammerCollider = hammer.AddComponent<BoxCollider>();
		stage.hammerIcon = ItemButton("HammerItem", hammer.transform, BuyDiamondButton.ItemType.HammerOne);
		stage.hammerSprite = Sprite(New("HammerSprite", hammer.transform), "sword").GetComponent<UISprite>();
		stage.hammerBreathMove = stage.hammerSprite.gameObject.AddComponent<BreathMove>();
		stage.restHammerText = New("RestHammer", hammer.transform).AddComponent<UILabel>();
		stage.price = New("HammerPrice", hammer.transform);
		stage.priceLabel = New("Label", stage.price.transform).AddComponent<UILabel>();
		stage.hammerFillter = New("HammerFillter", r, false).AddComponent<UISprite>();
		Set(stage, "hammerCheckWindow", StageWindow("HammerCheckWindow", r));

		// rainbow: with none in stock the button opens the buy window
		GameObject rainbow = StageButton("RainbowButton", "Rainbow", footer.transform, (root, "OnClickRainbowButton"));
		stage.rainbowButton = ItemButton("RainbowItem", rainbow.transform, BuyDiamondButton.ItemType.RainbowOne);
		stage.rainbowSprite = Sprite(New("RainbowSprite", rainbow.transform), "block_19_1").AddComponent<BreathMove>();
		stage.restRainbowText = New("RestRainbow", rainbow.transform).AddComponent<UILabel>();

		// shuffle: the confirmation's Yes charges and deals again, No closes and lets the board go
		GameObject shuffle = stage.shuffleObject = StageButton("ShuffleButton", "Shuffle", footer.transform, (root, "OnClickShuffleButton"));
		Set(stage, "shuffleButtonCollider", shuffle.AddComponent<BoxCollider>());
		Set(stage, "shuffleSprite", shuffle.AddComponent<UISprite>());
		Set(stage, "buyShuffleButton", ItemButton("ShuffleItem", shuffle.transform, BuyDiamondButton.ItemType.Shuffle));
		Set(stage, "restShuffleLabel", New("RestShuffle", shuffle.transform).AddComponent<UILabel>());
		GameObject shufflePrice = New("ShufflePrice", shuffle.transform);
		Set(stage, "shufflePriceObject", shufflePrice);
		Set(stage, "shufflePriceLabel", New("Label", shufflePrice.transform).AddComponent<UILabel>());
		MessageWindow shuffleCheck = StageWindow("ShuffleCheckWindow", r);
		StageButton("ShuffleYesButton", "Yes", shuffleCheck.window.transform, (root, "CheckYesShuffle"));
		StageButton("ShuffleNoButton", "No", shuffleCheck.window.transform, (shuffleCheck.gameObject, "Close"), (root, "StopFinishCheckWindow"));
		Set(stage, "shuffleCheckWindow", shuffleCheck);

		// exchange: the selection opens with the window (its blocks are picked by taps); the button again cancels, and
		// like the check windows' buttons it first lets the board go (opening stops it again)
		GameObject exchange = stage.exchangeObject = StageButton("ExchangeButton", "Exchange", footer.transform, (root, "StopFinishCheckWindow"), (root, "OnClickExchangeButton"));
		Set(stage, "exchangeButtonCollider", exchange.AddComponent<BoxCollider>());
		Set(stage, "exchangeSprite", exchange.AddComponent<UISprite>());
		Set(stage, "buyExchangeButton", ItemButton("ExchangeItem", exchange.transform, BuyDiamondButton.ItemType.Exchange));
		Set(stage, "restExchangeLabel", New("RestExchange", exchange.transform).AddComponent<UILabel>());
		GameObject exchangePrice = New("ExchangePrice", exchange.transform);
		Set(stage, "exchangePriceObject", exchangePrice);
		Set(stage, "exchangePriceLabel", New("Label", exchangePrice.transform).AddComponent<UILabel>());
		Set(stage, "exchangeCheckWindow", StageWindow("ExchangeCheckWindow", r));

		// the diamond shop the boosters open when neither stock nor diamonds suffice
		MessageWindow shop = stage.diamondShopWindow = StageWindow("DiamondShopWindow", r);
		StageButton("DiamondShopCloseButton", "Close", shop.window.transform, (shop.gameObject, "Close"), (root, "StopFinishWindowClose"));

		// the rare cat's window: its OK lets the stage go on
		MessageWindow rare = stage.specialCatWindow = StageWindow("SpecialCatWindow", r);
		stage.specialCatTitle = New("Title", rare.window.transform).AddComponent<UILabel>();
		stage.specialCatDes = New("Description", rare.window.transform).AddComponent<UILabel>();
		stage.specialCatIcon = Activate(New("RareCat", rare.window.transform, false), typeof(CatManager)).GetComponent<CatManager>();
		StageButton("SpecialCatCloseButton", "OK", rare.window.transform, (rare.gameObject, "Close"), (root, "StopFinish"));

		// an endless event's new record and furniture bonus
		MessageWindow record = stage.newRecordWindow = StageWindow("NewRecordWindow", r);
		stage.newRecordSprite = New("NewRecord", record.window.transform).AddComponent<UISprite>();
		stage.newRecordLabel = New("NewRecordScore", record.window.transform).AddComponent<UILabel>();
		StageButton("NewRecordCloseButton", "OK", record.window.transform, (record.gameObject, "Close"));
		stage.bonusScoreLabel = New("BonusScore", r, false).AddComponent<UILabel>();

		// the battle panel (shown in a timed battle) and its win or lose window
		GameObject battle = New("Battle", r, false);
		Set(stage, "battleObject", battle);
		Set(stage, "enemyGauge", Sprite(New("EnemyGauge", battle.transform), "gauge_enemy").GetComponent<UISprite>());
		Set(stage, "playerGauge", Sprite(New("PlayerGauge", battle.transform), "gauge_player").GetComponent<UISprite>());
		Set(stage, "enemyNameLabel", New("EnemyName", battle.transform).AddComponent<UILabel>());
		Set(stage, "playerNameLabel", New("PlayerName", battle.transform).AddComponent<UILabel>());
		Set(stage, "enemyScoreLabel", New("EnemyScore", battle.transform).AddComponent<UILabel>());
		Set(stage, "playerScoreLabel", New("PlayerScore", battle.transform).AddComponent<UILabel>());
		Set(stage, "enemyCatIcon", Activate(New("EnemyCat", battle.transform, false), typeof(CatManager)).GetComponent<CatManager>());
		Set(stage, "playerCatIcon", Activate(New("PlayerCat", battle.transform, false), typeof(CatManager)).GetComponent<CatManager>());
		GameObject count = New("Count", battle.transform);
		Set(stage, "countObject", count);
		Set(stage, "countLabel", New("CountLabel", count.transform).AddComponent<UILabel>());
		MessageWindow win = StageWindow("WinWindow", r);
		Set(stage, "winWindow", win);
		Set(stage, "winSprite", New("WinLogo", win.window.transform).AddComponent<UISprite>());
		Set(stage, "winParticleObject", Label(New("WinParticle", win.window.transform, false), "*"));
		Set(stage, "winEnemyNameLabel", New("EnemyName", win.window.transform).AddComponent<UILabel>());
		Set(stage, "winPlayerNameLabel", New("PlayerName", win.window.transform).AddComponent<UILabel>());
		Set(stage, "winEnemyCatIcon", Activate(New("EnemyCat", win.window.transform, false), typeof(CatManager)).GetComponent<CatManager>());
		Set(stage, "winPlayerCatIcon", Activate(New("PlayerCat", win.window.transform, false), typeof(CatManager)).GetComponent<CatManager>());
		StageButton("WinCloseButton", "OK", win.window.transform, (win.gameObject, "Close"));
	}

	/// <summary>
	/// Sets what a menu, the server or the device would have set: a static member of a game or stand-in class, such as
	/// StageModeManager.BattleFlag or TwitterManager.IsExistApplication (the app is installed), or a member of the object
	/// a static holds, such as MainManager.instance.japanese (the options menu's language). The player's stock and purse
	/// (SaveData) are not settable: they come from play and the shop.
	/// </summary>
	public static void Set(string path, string value)
	{
		const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		string[] names = path.Split('.');
		Type type = typeof(SaveData).Assembly.GetType(names[0]) ?? typeof(TwitterManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]);
		if (type == null || type == typeof(SaveData)) throw new ArgumentException("no settable class " + names[0]);
		object target = null;
		FieldInfo f = null;
		PropertyInfo p = null;
		for (int i = 1; i < names.Length; i++)
		{
			if (i > 1) type = (target = f != null ? f.GetValue(target) : p.GetValue(target))?.GetType() ?? throw new ArgumentException(names[i - 1] + " is not set");
			f = type.GetField(names[i], any);
			p = f == null ? type.GetProperty(names[i], any) : null;
			if (f == null && p == null) throw new ArgumentException("no member " + names[i] + " in " + type.Name);
		}
		Type memberType = f != null ? f.FieldType : p?.PropertyType;
		if (memberType == null || !(memberType == typeof(bool) || memberType == typeof(int) || memberType.IsEnum))
			throw new ArgumentException("not a setting: " + path);
		object v = memberType.IsEnum ? Enum.Parse(memberType, value) : Convert.ChangeType(value, memberType, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
	}

	/// <summary>An item's buy button (on the stage's one buy window), selling the given item.</summary>
	static BuyDiamondButton ItemButton(string name, Transform parent, BuyDiamondButton.ItemType itemType)
	{
		BuyDiamondButton button = Activate(New(name, parent, false), typeof(BuyDiamondButton)).GetComponent<BuyDiamondButton>();
		button.itemType = itemType;
		return button;
	}
}
