// The shop and rewards: BuyDiamondButton rows bought through BuyDiamondWindow in the "StageSelect000" scene,
// BuyDiamondWindow.GetItem rewards, and the shop's display helpers. Logs are checked as the server stand-in got them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Category = BuyDiamondWindow.Category;
using CurrencyType = BuyDiamondButton.CurrencyType;
using ItemType = BuyDiamondButton.ItemType;

/// <summary>
/// Every test here except GetItemNumAddsEventItems begins with Host.NewGame, directly or through
/// Shop, and then works on SaveData.instance, the loaded scene and the requests the server
/// receives.
/// </summary>
public class ShopTests
{
	/// <summary>A callback target counting the calls it gets.</summary>
	public class Probe : MonoBehaviour
	{
		/// <summary>
		/// Incremented by Hit; tests read it to count how many times a CallMethod list fired.
		/// </summary>
		public int calls;
		/// <summary>
		/// Has no caller in this file; it is reached only through the method name "Hit" that On
		/// registers, so renaming it leaves calls at zero.
		/// </summary>
		void Hit() { calls++; }

		/// <summary>
		/// Creates a fresh GameObject carrying a Probe, appends to the given list a CallMethod
		/// aimed at that object's Hit with an empty argument, and returns the probe so the test can
		/// read calls afterwards.
		/// </summary>
		public static Probe On(List<CallMethod> list)
		{
			Probe probe = new GameObject("Probe").AddComponent<Probe>();
			list.Add(new CallMethod(probe.gameObject, "Hit", string.Empty));
			return probe;
		}
	}

	/// <summary>
	/// Reads SaveData.instance on every access, so after Host.NewGame it refers to the current save
	/// rather than one captured earlier.
	/// </summary>
	static SaveData.UserData Data => SaveData.instance.data;
	/// <summary>
	/// Looked up through Host.Find each time; a reference held across a scene reload is the
	/// destroyed window, which the stage-unlock test checks with !shop.
	/// </summary>
	static BuyDiamondWindow Window => Host.Find<BuyDiamondWindow>();
	/// <summary>
	/// The saved text under SaveKey; tests match substrings such as "\"hammerPoint\":3", and delete
	/// the key first when the save itself is under test.
	/// </summary>
	static string Saved => PlayerPrefs.GetString(SaveData.SaveKey);

	/// <summary>A new player in the stage select's shop with this many diamonds; the log goes to the returned writer.</summary>
	static StringWriter Shop(int diamonds, bool japanese = true)
	{
		// Order matters: the language is set before the scene loads, diamondPoint only after it,
		// and the writer attached last, so nothing printed while loading StageSelect000 lands in
		// the returned log.
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		Host.Load("StageSelect000");
		Data.diamondPoint = diamonds;
		var log = new StringWriter();
		Debug.output = log;
		return log;
	}

	/// <summary>
	/// Taps a shop row, then confirms with YesButton in the window it opens.
	/// </summary>
	static void Buy(string button)
	{
		Scenes.Click(button);
		Scenes.Click("YesButton");
	}

	/// <summary>
	/// Whether the MessageWindow on the named scene object is open; used for DiamondShop and
	/// CoinShop.
	/// </summary>
	static bool Shown(string panel) => Scenes.Find(panel).GetComponent<MessageWindow>().openFlag;

	static List<GameServer.Request> Posted(string path)
	{
		// Flushes first so that queued requests reach Host.Server before they are filtered.
		Host.Flush();
		// Matching "/history/" plus the name with EndsWith keeps "insertUserItems" from also
		// matching "insertUserGetItems".
		return Host.Server.Requests.Where(r => r.path.EndsWith("/history/" + path)).ToList();
	}

	/// <summary>Checks "name=value ..." pairs, plus the device id and app version every log carries.</summary>
	static void AssertFields(GameServer.Request request, string fields)
	{
		Assert.Equal(Global.deviceId, request["device_id"]);
		Assert.Equal("3", request["app_ver"]);
		// Values are compared as strings after splitting on single spaces and then on '=', so a
		// value holding either character would be misread.
		foreach (string[] pair in fields.Split(' ').Select(p => p.Split('=')))
			Assert.True(pair[1] == request[pair[0]], pair[0] + ": expected " + pair[1] + ", got " + request[pair[0]]);
	}

	// Buying with enough currency

	[Theory]
	[InlineData(true, "ねこじゃらし x3", "好きな場所のブロックを\n一つ破壊できます", "ネコ缶と交換しますか？")]
	[InlineData(false, "Setaria x3", "You can destroy one block", "Do you want to use this?")]
	public void TapOpensTheWindowAndYesBuysTheHammers(bool japanese, string title, string text, string text2)
	{
		// 20 diamonds against the row's price of 9 (the "x9" label), so the purchase goes through
		// and leaves 20 - 9 = 11.
		StringWriter log = Shop(20, japanese);
		// Registered before the tap, the probe on buyCloseMethodList must fire exactly once when
		// YesButton completes the purchase.
		Probe closed = Probe.On(Window.buyCloseMethodList);
		Scenes.Click("ShopButton");
		Assert.True(Window.window.openFlag);
		Assert.Equal(new[] { title, text, text2, "x9" }, new[] { Window.title.text, Window.text.text, Window.text2.text, Window.diamondText.text });
		Assert.Equal("sword", Window.itemSprite.spriteName);

		Scenes.Click("YesButton");
		Assert.Equal((3, 11), (Data.hammerPoint, Data.diamondPoint));
		Assert.Contains("\"hammerPoint\":3", Saved);
		Assert.Contains("PlaySound BuyItem", log.ToString());
		Assert.Equal(1, closed.calls);
		Assert.False(Window.window.openFlag);
		// Read as amount, before and after: coin_usage=9 with coin_before=20 and coin_after=11 for
		// diamonds, and user_state01=3 added to user_state02=0 giving user_state03=3 hammers.
		AssertFields(Posted("insertUserItems").Single(),
			"item_category=11 item_id=0 coin_type=0 coin_usage=9 coin_before=20 coin_after=11 user_state01=3 user_state02=0 user_state03=3");
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void ImmediateButtonBuysWithoutTheWindow()
	{
		// 3 diamonds buy one hammer at 3 straight from the tap, leaving 0, and the window stays
		// closed.
		Shop(3);
		Scenes.Click("HammerNowButton");
		Assert.False(Window.window.openFlag);
		Assert.Equal((1, 0), (Data.hammerPoint, Data.diamondPoint));
	}

	// Falling short

	[Theory]
	[InlineData("ShopButton", CurrencyType.Diamond, "DiamondShop")]
	[InlineData("ShopButton", CurrencyType.Coin, "CoinShop")]
	[InlineData("EventShopButton", CurrencyType.EventCoin, null)]
	public void ShortPurchaseOpensTheShopOfItsCurrencyOrRunsTheFailureCallbacks(string button, CurrencyType currency, string shop)
	{
		// Shop sets only diamonds, so coins and event coins are set here too; with 8 of every
		// currency each row here is short.
		Shop(8);
		Data.coinNum = Data.eventCoinNum = 8;
		// Registered on the tapped row itself, not on the window; only the event-coin case expects
		// it to fire.
		Probe failure = Probe.On(Scenes.Find(button).GetComponent<BuyDiamondButton>().buyFailureEventCoinMethodList);
		Scenes.Click(button);
		// Switching the open window's currency after the tap lets one row test each currency's
		// shortfall.
		Window.currency = currency;
		Scenes.Click("YesButton");

		// Diamond opens DiamondShop, Coin opens CoinShop, and EventCoin opens neither and runs the
		// failure callbacks once instead.
		Assert.Equal(shop == "DiamondShop", Shown("DiamondShop"));
		Assert.Equal(shop == "CoinShop", Shown("CoinShop"));
		Assert.Equal(shop == null ? 1 : 0, failure.calls);
		// Nothing is spent, granted, stored in userItemList or posted.
		Assert.Equal((8, 8, 8, 0), (Data.diamondPoint, Data.coinNum, Data.eventCoinNum, Data.hammerPoint));
		Assert.Empty(SaveData.instance.oRMAccess.userItemList);
		Assert.Empty(Posted("insertUserItems"));
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(5, true)]
	public void DirectPurchaseAsksBillingWhenShortOfDiamonds(int diamonds, bool granted)
	{
		// TicketButton costs 5 here: with 5 diamonds it buys one event continue ticket and leaves
		// 0; with 2 it logs a billing request and changes nothing.
		StringWriter log = Shop(diamonds);
		Buy("TicketButton");
		Assert.Equal(granted ? 1 : 0, Data.eventContinueTicket);
		Assert.Equal(granted ? 0 : diamonds, Data.diamondPoint);
		Assert.Equal(!granted, log.ToString().Contains("[Billing] purchase of eventcontinueticket"));
		Assert.DoesNotContain("PlaySound BuyItem", log.ToString());
		// Only the granted purchase posts a log.
		Assert.Equal(granted ? 1 : 0, Posted("insertUserItems").Count);
	}

	// Rows with their own rules

	[Theory]
	[InlineData("BedButton", ORMAccess.CategoryType.Bed, 3, 42, 10)]
	[InlineData("CatButton", ORMAccess.CategoryType.Cat, 22, 41, 8)]
	[InlineData("BowlButton", ORMAccess.CategoryType.Bowl, 1, 43, 5)]
	public void RoomItemsAndTheExchangeCatGoIntoTheOwnedItems(string button, ORMAccess.CategoryType category, int id, int shopCategory, int price)
	{
		// 10 diamonds cover every row's price, from 5 to 10.
		Shop(10);
		Buy(button);
		Assert.Equal(10 - price, Data.diamondPoint);
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(category, id, 0));
		Assert.Contains("\"item_id\":" + id, Saved);
		// The insertUserGetItems log carries the ORMAccess category as its number, while
		// insertUserItems uses the shop categories 41 to 43.
		AssertFields(Posted("insertUserGetItems").Single(), "item_category=" + (int)category + " item_id=" + id + " user_state01=0 user_state02=0");
		// addNum is the item's number here: the log shows it as the amount, and the count owned (1) as the stock after
		AssertFields(Posted("insertUserItems").Single(), "item_category=" + shopCategory + " user_state01=" + id + " user_state02=" + (1 - id) + " user_state03=1");
	}

	[Theory]
	[InlineData(15, 15)]
	[InlineData(35, 25)]
	public void StagePlayUnlockRaisesThePlayableStagesAndLogsTheRange(int before, int added)
	{
		Shop(5);
		// The amount added depends on the starting value: 15 from 15, 25 from 35.
		Data.playLockStage = before;
		Buy("UnlockButton");
		Assert.Equal(before + added, Data.playLockStage);
		// user_state02 is the new limit and user_state03 adds the amount once more: from 35, +25
		// gives 60 and 85.
		AssertFields(Posted("insertUserItems").Single(), "item_category=31 item_id=0 coin_type=0 coin_usage=5 coin_before=5 coin_after=0 user_state01=" + added
			+ " user_state02=" + (before + added) + " user_state03=" + (before + 2 * added));
	}

	[Fact]
	public void CouplingShorteningLogsTheCoupledPairAndFinishesTheCoupling()
	{
		Shop(5);
		// Two coupled cats, numbers 3 and 7 in that order.
		SaveData.instance.couplingCatList.Add(new SaveData.CouplingCat { catNo = 3 });
		SaveData.instance.couplingCatList.Add(new SaveData.CouplingCat { catNo = 7 });
		Buy("CouplingButton");
		Assert.Empty(SaveData.instance.couplingCatList);
		Assert.Equal(43200f, Data.couplingTime);
		// The pair's numbers go to user_state02 and user_state03 in the order they were added, and
		// buying also empties the list and sets couplingTime to 43200.
		AssertFields(Posted("insertUserItems").Single(), "item_category=71 item_id=0 coin_type=0 coin_usage=5 coin_before=5 coin_after=0 user_state02=3 user_state03=7");
	}

	[Theory]
	[InlineData("StageSelect000", false)]
	[InlineData("Cage", true)]
	public void CatCapacityFlagsTheCageAchievementOnlyInTheCage(string scene, bool flagged)
	{
		Host.NewGame();
		Host.Load(scene);
		// The flag is held on CageManager itself, so it is cleared here to see only what this
		// purchase sets.
		CageManager.CheckAchieveCatCapacityFlag = false;
		// A bare button outside any window; BuySccessItem is called directly, with no payment, so
		// only the grant and its log are tested.
		BuyDiamondButton button = new GameObject("Buy").AddComponent<BuyDiamondButton>();
		button.itemType = ItemType.CatCapacity2;
		button.BuySccessItem();
		// Capacity goes from 10 to 11, logged as 1 added, 10 before and 11 after.
		Assert.Equal(11, Data.catCapacityCurrent);
		Assert.Equal(flagged, CageManager.CheckAchieveCatCapacityFlag);
		AssertFields(Posted("insertUserItems").Single(), "item_category=18 user_state01=1 user_state02=10 user_state03=11");
	}

	[Fact]
	public void LifeLimitPlusRaisesTheLimitAndTheLives()
	{
		Shop(75);
		Buy("LifeLimitButton");
		// addChance goes from 0 to 3 and the lives reach 8.
		Assert.Equal((3, 8), (Data.addChance, Data.chancePoint));
		AssertFields(Posted("insertUserItems").Single(), "item_category=13 user_state01=3 user_state02=0 user_state03=3");
	}

	// Rewards (BuyDiamondWindow.GetItem)

	[Theory]
	[InlineData(Category.ContinueTicket, "continuePoint")]
	[InlineData(Category.LifeUp, "chancePoint")]
	[InlineData(Category.EventContinueTicket, "eventContinueTicket")]
	[InlineData(Category.Hammer, "hammerPoint")]
	[InlineData(Category.Rainbow, "rainbowPoint")]
	[InlineData(Category.LifeLimitPlus, "addChance")]
	[InlineData(Category.Bomb, "bombPoint")]
	[InlineData(Category.Cross, "crossPoint")]
	[InlineData(Category.MovePlus, "movePlus")]
	[InlineData(Category.Shuffle, "shuffleNum")]
	[InlineData(Category.Exchange, "exchangeNum")]
	[InlineData(Category.Diamond, "diamondPoint")]
	[InlineData(Category.Coin, "coinNum")]
	[InlineData(Category.EventCoin, "eventCoinNum")]
	[InlineData(Category.DressCapacity, "dressCapacity")]
	[InlineData(Category.DressGachaTicket, "dressGachaTicket")]
	public void RewardAddsToItsStockReturnsTheCountAndSaves(Category category, string field)
	{
		Host.NewGame();
		// The name must match a public field of SaveData.UserData exactly; GetField returns null
		// otherwise and SetValue then throws.
		FieldInfo stock = typeof(SaveData.UserData).GetField(field);
		stock.SetValue(Data, 2);
		// Deleting the save key first means a matching value in Saved can only come from GetItem
		// saving.
		PlayerPrefs.DeleteKey(SaveData.SaveKey);
		// Stock 2 plus the amount 3 gives 5, which GetItem returns as the new count.
		Assert.Equal(5, BuyDiamondWindow.GetItem(category, 0, 3));
		Assert.Equal(5, (int)stock.GetValue(Data));
		Assert.Contains("\"" + field + "\":5", Saved);
	}

	[Fact]
	public void RewardOfNoStockReturnsZeroAndStillSaves()
	{
		Host.NewGame();
		PlayerPrefs.DeleteKey(SaveData.SaveKey);
		// Skill has no stock field, so GetItem returns 0, yet the save key is written again.
		Assert.Equal(0, BuyDiamondWindow.GetItem(Category.Skill, 0, 3));
		Assert.True(PlayerPrefs.HasKey(SaveData.SaveKey));
	}

	[Theory]
	[InlineData(Category.StageUnlock, true)]
	[InlineData(Category.StageUnlock, false)]
	[InlineData(Category.DifficultStageUnlock, true)]
	public void StageUnlockRaisesTheStarsOfStagesOneToNAndReloadsTheScene(Category category, bool reload)
	{
		Host.NewGame();
		Host.Load("StageSelect000");
		bool difficult = category == Category.DifficultStageUnlock;
		// DifficultStageUnlock works on the difficult stars list, the normal unlock on stageStars.
		List<int> stars = difficult ? SaveData.instance.stageStarsData.difficult : Data.stageStars;
		stars.AddRange(new[] { 3, 1 });
		// Taken before GetItem so the reload case shows: after a reload the held window is
		// destroyed and !shop is true.
		BuyDiamondWindow shop = Window;
		BuyDiamondWindow.GetItem(category, 2, 3, 0, reload);
		// With N = 2, stage 1 keeps its 3, stage 2 rises from 1 to 2, and a third entry of 2 is
		// appended.
		Assert.Equal(new[] { 3, 2, 2 }, stars);
		Assert.Contains("[3,2,2]", Saved);
		Assert.Equal(difficult ? WorldManager.Mode.Difficult : WorldManager.Mode.Normal, WorldManager.worldMode);
		// The level lands on 1 for the difficult unlock and 2 for the normal one, and either way
		// StageSelect000 is the loaded scene.
		Assert.Equal(difficult ? 1 : 2, Data.level);
		Assert.Equal(reload, !shop);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(Category.Cat, ORMAccess.CategoryType.Cat, 22)]
	[InlineData(Category.Sofa, ORMAccess.CategoryType.Sofa, 4)]
	public void CatAndRoomRewardsAreGiftedIntoTheOwnedItems(Category category, ORMAccess.CategoryType type, int id)
	{
		Host.NewGame();
		// The fourth argument, 2, becomes the owned item's scale and the log's user_state01.
		BuyDiamondWindow.GetItem(category, id, 1, 2, false);
		Assert.Equal(2, SaveData.instance.oRMAccess.GetDataItemOne(type, id, 0).scale);
		// Only a cat also adds a row to tbl_user_catList.
		Assert.Equal(category == Category.Cat ? 1 : 0, SaveData.instance.tbl_user_catList.Count);
		AssertFields(Posted("insertUserGetItems").Single(), "item_category=" + (int)type + " item_id=" + id + " user_state01=2");
	}

	[Fact]
	public void DressUpRewardGoesIntoTheWardrobeAndSetsGachaFree()
	{
		Host.NewGame();
		// For DressUpGacha the id is the dress type as an int and the third argument the dress
		// number; it returns 1, stores dress 4 of Head and sets gachaFree to 1.
		Assert.Equal(1, BuyDiamondWindow.GetItem(Category.DressUpGacha, (int)DressUp.Type.Head, 4));
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.Head, 4));
		Assert.Equal(1, Data.gachaFree);
	}

	// Showing the shop

	[Theory]
	[InlineData(true, CurrencyType.Coin, "コイン5個と交換")]
	[InlineData(false, CurrencyType.Coin, "5 Coin")]
	[InlineData(true, CurrencyType.EventCoin, "小判5個と交換")]
	[InlineData(false, CurrencyType.Diamond, "5 Cat food")]
	public void PriceLabelNamesTheCurrencyInTheLanguage(bool japanese, CurrencyType currency, string label)
	{
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		// The 5 is ContinueTicket's price; only the currency word and the phrasing change.
		Assert.Equal(label, BuyDiamondButton.GetPriceButtonText(ItemType.ContinueTicket, currency));
	}

	[Fact]
	public void StockCountsTheConsumablesAndTheLifeLimit()
	{
		Host.NewGame();
		Data.hammerPoint = 4;
		Data.addChance = 6;
		Assert.Equal(4, BuyDiamondButton.GetItemPossession(ItemType.Hammer));
		// The life limit reports addChance plus 5, so 6 gives 11; consumables report their field
		// as is and Bed1 reports -1.
		Assert.Equal(11, BuyDiamondButton.GetItemPossession(ItemType.LifeLimitPlus));
		Assert.Equal(-1, BuyDiamondButton.GetItemPossession(ItemType.Bed1));
	}

	[Theory]
	[InlineData(true, "一種類のブロックを\n全て消します", "一種類のブロックを全て消します")]
	[InlineData(false, "I turn off all the blocks of one type", "I turn off all the blocks of one type")]
	public void DescriptionKeepsOrDropsItsLineBreaks(bool japanese, string text, string oneLine)
	{
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		// Only the Japanese text has a line break, which the NonNewLine variant drops.
		Assert.Equal(text, BuyDiamondButton.GetDescriptionText(ItemType.Rainbow));
		Assert.Equal(oneLine, BuyDiamondButton.GetDescriptionTextNonNewLine(ItemType.Rainbow));
	}

	[Theory]
	[InlineData(true, "tab_bed_jp")]
	[InlineData(false, "tab_bed")]
	public void TabSpriteHasAJapaneseVariant(bool japanese, string sprite)
	{
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		UISprite tab = new GameObject("Tab").AddComponent<UISprite>();
		// Japanese adds "_jp" to the tab's sprite name.
		BuyDiamondWindow.SetTabSprite(tab, Category.Bed);
		Assert.Equal(sprite, tab.spriteName);
	}

	[Fact]
	public void TabIsNewUntilSeen()
	{
		Host.NewGame();
		Assert.True(BuyDiamondWindow.GetTabIsNew(Category.Bed));
		// Marking the tab seen stores NewBed under "FurnitureShopTabKey42", 42 being the category
		// Bed rows log in insertUserItems.
		BuyDiamondWindow.UpdateTabKeyValue(Category.Bed);
		Assert.False(BuyDiamondWindow.GetTabIsNew(Category.Bed));
		Assert.Equal(BuyDiamondWindow.NewBed, PlayerPrefs.GetInt("FurnitureShopTabKey42"));
		// Floor and Hammer are not new even on a fresh game.
		Assert.False(BuyDiamondWindow.GetTabIsNew(Category.Floor));
		Assert.False(BuyDiamondWindow.GetTabIsNew(Category.Hammer));
	}

	[Theory]
	[InlineData(Category.Stand, false, "Toy", "st", "toy_s_2")]
	[InlineData(Category.Cat, true, "ネコ", "c", "")]
	[InlineData(Category.EventShop, false, "", "", "")]
	public void ItemNamesShortCodesAndSpriteNames(Category category, bool japanese, string name, string code, string sprite)
	{
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		// Stand reads as "Toy", "st" and icon "toy_s_2" for index 2; Cat has no icon suffix, and
		// EventShop has none of the three.
		Assert.Equal(name, BuyDiamondWindow.GetItemName(category));
		Assert.Equal(code, BuyDiamondWindow.GetItemPost(category));
		// "shop_icon_" is prefixed even when the suffix is empty.
		Assert.Equal("shop_icon_" + sprite, BuyDiamondWindow.GetShopItemSpriteName(category, 2));
	}

	[Theory]
	[InlineData(Category.Toy, false, 9)]
	[InlineData(Category.Toy, true, 12)]
	[InlineData(Category.EventShop, true, 10)]
	[InlineData(Category.Hammer, true, 0)]
	public void GetItemNumAddsEventItems(Category category, bool eventInclude, int count)
	{
		// Called with no NewGame: Toy counts 9 items, 12 with event items; EventShop 10; Hammer 0.
		Assert.Equal(count, BuyDiamondWindow.GetItemNum(category, eventInclude));
	}

	[Fact]
	public void SetSpriteNameSwitchesAtlasAndScaleForFurnitureAndCatsAndBackForTheRest()
	{
		Host.NewGame();
		CatAtlasList atlases = MainManager.instance.catAtlasList;
		UISprite icon = new GameObject("Icon").AddComponent<UISprite>();
		icon.atlas = atlases.normalSprite.atlas;
		// A starting scale of 100 makes any rescale visible.
		icon.transform.localScale = new Vector3(100f, 100f, 1f);

		// Bed 12 has no icon: the name is empty and the atlas untouched.
		Assert.Equal("", BuyDiamondWindow.SetSpriteName(icon, Category.Bed, 12));
		Assert.Same(atlases.normalSprite.atlas, icon.atlas);
		// Bed 3 switches to the shop atlas and sets the y scale to 76.1.
		Assert.Equal("shop_icon_bed_3", BuyDiamondWindow.SetSpriteName(icon, Category.Bed, 3));
		Assert.Same(atlases.shopAtlas, icon.atlas);
		Assert.Equal(76.1f, icon.transform.localScale.y, 3);
		// Cat 22 uses catAtlasList[2] and the name "cat022_1".
		Assert.Equal("cat022_1", BuyDiamondWindow.SetSpriteName(icon, Category.Cat, 22));
		Assert.Same(atlases.catAtlasList[2], icon.atlas);
		// A plain item returns to the normal atlas and also sets the sprite name itself.
		Assert.Equal("sword", BuyDiamondWindow.SetSpriteName(icon, Category.Hammer));
		Assert.Same(atlases.normalSprite.atlas, icon.atlas);
		Assert.Equal("sword", icon.spriteName);
	}

	[Theory]
	[InlineData(true, "バージョン未対応")]
	[InlineData(false, "Version not supported")]
	public void NotSupportShowsThePlaceholder(bool japanese, string text)
	{
		Host.NewGame();
		MainManager.instance.japanese = japanese;
		UISprite icon = new GameObject("Icon").AddComponent<UISprite>();
		UILabel name = new GameObject("Name").AddComponent<UILabel>();
		// Fills the name label with the language's "version not supported" text and the icon with
		// "block_24_1".
		BuyDiamondWindow.NotSupport(icon, name);
		Assert.Equal((text, "block_24_1"), (name.text, icon.spriteName));
	}
}
