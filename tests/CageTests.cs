// The cage ("Cage"): cat icons with CageManager, cat atlases, dress-up items with DressUpWindow, the dress-up gacha
// (GachaTest), and the achievement list of "StageSelect000" (AchieveBase with AchieveManager).
using System;
using System.Collections.Generic;
using System.Linq;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;
using Row = GachaTest.RouletteList;
using Category = BuyDiamondWindow.Category;

/// <summary>
/// Drives the cage, dress-up, gacha and achievement screens through scene loads and simulated
/// clicks, then checks the objects on screen, the save data and the requests the server received.
/// Every test starts from Host.NewGame, directly or through InCage or Gacha, so nothing carries
/// over from one test to the next. Helpers prepare the save, load a scene and advance frames, so
/// tap handlers and Update loops have run before anything is asserted. Server requests are
/// inspected only after Host.Flush, which waits for pending JSON calls and lets their replies be
/// processed.
/// </summary>
public class CageTests
{
	/// <summary>
	/// A property rather than a cached field, so each access goes through SaveData.instance as it
	/// stands at that moment.
	/// </summary>
	static SaveData.UserData Data => SaveData.instance.data;
	/// <summary>
	/// Searches live objects on every call, so it finds the CageManager of whichever scene is
	/// loaded now, and gives null when none is.
	/// </summary>
	static CageManager Cage => Host.Find<CageManager>();
	static GameObject Get(string name) => Scenes.Find(name);
	/// <summary>
	/// True only for an object with exactly this name that is active in the hierarchy, so a
	/// disabled object, or one under a disabled parent, counts as not shown.
	/// </summary>
	static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

	/// <summary>A new player owning these cats (catNo, scale %, use flag: CatManager.UseFlag), in the cage.</summary>
	static void InCage(params (int no, int scale, CatManager.UseFlag flag)[] cats)
	{
		Host.NewGame();
		// These gacha statics are forced off before the cage loads, so every test starts from the
		// same gacha state.
		GachaTest.GachaWindowOpenFlag = false;
		GachaTest.TicketUseDress = false;
		foreach (var c in cats)
			SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Cat, c.no, c.scale, 0, 0, 0, 0, (ORMAccess.UseFlagType)(int)c.flag);
		// The inserted rows reach the in-memory cat list only after this reload, so it must come
		// before the Cage scene loads.
		SaveData.instance.LoadUserCat();
		Host.Load("Cage");
		// Lets the requests the scene sends on start finish, and their replies be handled, before
		// the test taps anything.
		Host.Flush();
	}

	static void Tap(string name)
	{
		Scenes.Click(name);
		// One frame runs after each click, so effects applied on the next Update are visible to
		// the following assertion.
		Engine.Frame();
	}

	/// <summary>
	/// Null while the description window is closed, which lets a test assert that a tap opened no
	/// description at all.
	/// </summary>
	static string Description => Cage.descriptionWindow.openFlag ? Cage.descriptionWindow.textLabel.text : null;

	// ---- cat icons ----

	[Fact]
	public void CageIconsDescribeLockedCatsOfferTheExchangeCatAndChangeTheShownCat()
	{
		InCage((1, 100, CatManager.UseFlag.Waiting));
		// A cat the player doesn't own has an icon named without a suffix; an owned cat's icon is
		// named CatIconN_M, where M is its identity number.
		Tap("CatIcon2");
		Assert.Equal("ステージ2をクリアするとなかまになるよ！", Description);
		Assert.False(Cage.descriptionButtons.activeSelf);

		// Cat 22 is the exchangeable cat: its description shows Yes/No buttons, and the select
		// window is wired to the cat22 billing product and the Cat22 diamond item.
		Tap("CatIcon22");
		Assert.Equal("にゃんこと交換しますか？", Description);
		Assert.True(Cage.descriptionButtons.activeSelf);
		Assert.Equal(Cross.Android.BillingProductId.cat22, Cage.catSelectWindow.catBuyButton.BillingProductId);
		Assert.Equal(BuyDiamondButton.ItemType.Cat22, Cage.catSelectWindow.diamondButton.itemType);
		Assert.Equal("￥99", Cage.catSelectWindow.valueLabel.text);

		// The first tap on an owned cat makes it the home cat, both in the save and on the shown
		// cat.
		Tap("CatIcon1_1");
		Assert.Equal(1, Data.homeCatIdentityNo);
		Assert.Equal(1, Cage.homeCat.identityNo);
		// A second tap on the current home cat posts updateUserStatus with icon_id 1; once the
		// reply is in, updateUserOuchiInfo must be false.
		Tap("CatIcon1_1");
		Host.Flush();
		// Single fails if the status update was posted zero times or more than once.
		var home = Host.Server.Requests.Single(r => r.path.EndsWith("/user/updateUserStatus"));
		Assert.Equal(("1", "Player", "1", "0"), (home["icon_id"], home["user_name"], home["user_state05"], home["user_state10"]));
		Assert.False(MainManager.instance.updateUserOuchiInfo);
	}

	[Fact]
	public void TheExchangeCatBoughtInTheShopShowsUnlockedInTheCage()
	{
		// The cat is bought from StageSelect000, and the Cage is loaded afterwards so it builds
		// its icons from the updated save.
		Host.NewGame();
		Host.Load("StageSelect000");
		Data.diamondPoint = 8;
		Click("CatButton");
		Click("YesButton");
		Host.Load("Cage");
		// After the purchase, the owned-style CatIcon22_1 is shown and the locked CatIcon22 is
		// not.
		Assert.True(Shown("CatIcon22_1"));
		Assert.False(Shown("CatIcon22"));
	}

	[Fact]
	public void LockedCatsAreDescribedInEnglish()
	{
		InCage();
		// The language is switched after the cage has loaded, and the next tap already gives
		// English text and a dollar price, so the flag is read when the description opens.
		MainManager.instance.japanese = false;
		Tap("CatIcon2");
		Assert.Equal("Clear stage 2 to meet this cat!", Description);
		Tap("CatIcon22");
		Assert.Equal("Buy new cat?", Description);
		Assert.Equal("＄0.99", Cage.catSelectWindow.valueLabel.text);
	}

	[Fact]
	public void AnExchangingCatStartsItsExchangeAndAMixingCatSaysCoupling()
	{
		// Cats are inserted in this order and get identity numbers 1 and 2, hence the icon names
		// CatIcon3_1 and CatIcon4_2.
		InCage((3, 80, CatManager.UseFlag.Exchanging), (4, 100, CatManager.UseFlag.Mixing));
		// Tapping an Exchanging cat posts /cat/openCat with its number, identity number and scale
		// (80) instead of making it the home cat.
		Tap("CatIcon3_1");
		Host.Flush();
		var open = Host.Server.Requests.Single(r => r.path.EndsWith("/cat/openCat"));
		Assert.Equal(("3", "1", "80"), (open["cat_no"], open["identity_no"], open["scale"]));

		// A Mixing cat only shows a description; homeCatIdentityNo stays 0.
		Tap("CatIcon4_2");
		Assert.Equal("ミックス中だよ！", Description);
		Assert.Equal(0, Data.homeCatIdentityNo);
	}

	[Fact]
	public void CouplingModePicksUpToTwoGrownCatsIntoTheSaveAndLeavingDropsThem()
	{
		// Cat 5 is at scale 50; the other three are at 100.
		InCage((1, 100, CatManager.UseFlag.Waiting), (2, 100, CatManager.UseFlag.Waiting), (3, 100, CatManager.UseFlag.Waiting), (5, 50, CatManager.UseFlag.Waiting));
		CageManager.CatSelectWindow window = Cage.catSelectWindow;
		Tap("CouplingModeButton");
		Assert.True(window.couplingFlag);
		CatIcon a = Get("CatIcon1_1").GetComponent<CatIcon>(), b = Get("CatIcon2_2").GetComponent<CatIcon>(), c = Get("CatIcon3_3").GetComponent<CatIcon>();

		// A cat at scale 50 can't be picked: no heart appears and its icon turns grey, while
		// full-scale cats stay white.
		Tap("CatIcon5_4");
		Assert.False(Get("CatIcon5_4").GetComponent<CatIcon>().heartSprite.gameObject.activeSelf);
		Assert.Equal(Color.grey, Get("CatIcon5_4").GetComponent<CatIcon>().iconSprite.color);
		Assert.Equal(Color.white, a.iconSprite.color);

		// Picks fill couplingCatList in tap order, and both hearts show at the same scale, which
		// is not 1.
		Tap("CatIcon1_1");
		Tap("CatIcon2_2");
		Assert.Equal(new[] { a, b }, window.couplingCatList);
		Assert.True(a.heartSprite.gameObject.activeSelf && b.heartSprite.gameObject.activeSelf);
		Assert.Equal(a.heartSprite.transform.localScale.x, b.heartSprite.transform.localScale.x);
		Assert.NotEqual(1f, a.heartSprite.transform.localScale.x);

		// A third pick while two are held is refused with a description, and no heart appears.
		Tap("CatIcon3_3");
		Assert.Equal("二匹までだよ！", Description);
		Assert.False(c.heartSprite.gameObject.activeSelf);

		// Tapping a picked cat again drops it, and its freed first slot is reused by the next
		// pick. So cat 3 lands first, and the list reads c, b rather than b, c.
		Tap("CatIcon1_1");
		Assert.False(a.heartSprite.gameObject.activeSelf);
		Tap("CatIcon3_3");
		Assert.Equal(new[] { c, b }, window.couplingCatList);
		// The picks are mirrored into SaveData.couplingCatList by cat number, and coupling taps
		// never change the home cat.
		Assert.Equal(new[] { 3, 2 }, SaveData.instance.couplingCatList.Select(cat => cat.catNo));
		Assert.Equal(0, Data.homeCatIdentityNo);

		// Leaving coupling mode sets both slots to null, hides every heart and empties the saved
		// list.
		Tap("CouplingModeButton");
		Assert.False(window.couplingFlag);
		Assert.Equal(new CatIcon[] { null, null }, window.couplingCatList);
		Assert.False(b.heartSprite.gameObject.activeSelf || c.heartSprite.gameObject.activeSelf);
		Assert.Empty(SaveData.instance.couplingCatList);
	}

	[Fact]
	public void ThePairPickedInTheCageIsLoggedByTheTimeShorteningAndCleared()
	{
		InCage((1, 100, CatManager.UseFlag.Waiting), (2, 100, CatManager.UseFlag.Waiting));
		Tap("CouplingModeButton");
		Tap("CatIcon2_2");
		Tap("CatIcon1_1");
		// The pair picked in the cage (2, then 1) survives the scene change through
		// SaveData.couplingCatList.
		Host.Load("StageSelect000");
		Data.diamondPoint = 5;
		// Confirming the shortening logs an insertUserItems request with category 71 and the two
		// picked cats in pick order, 2 then 1. After that the saved pair is empty.
		Click("CouplingButton");
		Click("YesButton");
		Host.Flush();
		var log = Host.Server.Requests.Single(r => r.path.EndsWith("/insertUserItems"));
		Assert.Equal(("71", "2", "1"), (log["item_category"], log["user_state02"], log["user_state03"]));
		Assert.Empty(SaveData.instance.couplingCatList);
	}

	[Fact]
	public void TheOpenStatusWindowStopsTapsAndDragging()
	{
		InCage();
		CatIcon icon = Get("CatIcon2").GetComponent<CatIcon>();
		// Setting openFlag directly puts the status window into its open state without opening it
		// through the UI.
		Cage.catStatusWindow.catStatusWindow.openFlag = true;
		Tap("CatIcon2");
		// While it is open, a tap on a locked cat opens no description, and the icon's drag
		// component is disabled.
		Assert.Null(Description);
		Assert.False(icon.dragContents.enabled);

		Cage.catStatusWindow.catStatusWindow.openFlag = false;
		// A single frame after the window closes, dragging is enabled again.
		Engine.Frame();
		Assert.True(icon.dragContents.enabled);
	}

	// ---- cat atlases ----

	[Theory]
	[InlineData(9, 1)]
	[InlineData(25, 0)]
	public void CatAtlasHoldsEightCatsASheetFallingBackToTheFirst(int catNo, int sheet)
	{
		Host.NewGame();
		CatAtlasList atlases = MainManager.instance.catAtlasList;
		// Eight cats share a sheet, so cat 9 gives sheet 1. Cat 25 would need sheet 3, and the
		// test expects it to fall back to sheet 0.
		Assert.Same(atlases.catAtlasList[sheet], atlases.GetAtlas(catNo));
	}

	[Fact]
	public void CatAtlasWithNoSheetsGivesNone()
	{
		// A freshly added CatAtlasList holds no sheets, so the lookup yields null instead of a
		// fallback.
		Assert.Null(new GameObject("Atlases").AddComponent<CatAtlasList>().GetAtlas(1));
	}

	// ---- dress-up items ----

	static DressUpItem Item(int no) => Get("DressUpItem" + no).GetComponent<DressUpItem>();

	/// <summary>
	/// Same as Tap; used by the dress-up, gacha and achievement tests and by the shop purchase test
	/// above.
	/// </summary>
	static void Click(string name)
	{
		Scenes.Click(name);
		Engine.Frame();
	}

	[Fact]
	public void DressUpItemsShowWhatIsOwnedAndATapWearsOrTakesOff()
	{
		Host.NewGame();
		// Getting head item 1 twice makes a count of 2, which the item shows as x2.
		SaveData.instance.GetDressItem(DressUp.Type.Head, 1);
		SaveData.instance.GetDressItem(DressUp.Type.Head, 1);
		Host.Load("Cage");
		DressUpWindow window = Host.Find<DressUpWindow>();
		DressUpItem owned = Item(1), none = Item(2);
		// An owned item shows its preview animation wearing the matching dress sprite instead of
		// the plain item sprite; an unowned item shows only the item sprite and an empty count.
		Assert.Equal((false, true, false, "x2"), (owned.itemSprite.gameObject.activeSelf, owned.hamsterAnimation.gameObject.activeSelf, owned.checkSprite.gameObject.activeSelf, owned.itemNumLabel.text));
		Assert.Equal(new[] { "dress_0_1" }, owned.hamsterAnimation.dressSpriteList.Where(s => s.gameObject.activeSelf).Select(s => s.spriteName));
		Assert.Equal((true, false, ""), (none.itemSprite.gameObject.activeSelf, none.hamsterAnimation.gameObject.activeSelf, none.itemNumLabel.text));
		Assert.True(owned.newSprite.activeSelf && window.categoryNewList[0].activeSelf);

		// Wearing the item stores its count negated, so 2 becomes -2. It also clears the new
		// markers, fills the single slot (1/1) and sets DressTutorialStep to -1.
		Click("DressUpItem1");
		Assert.Equal(-2, SaveData.instance.GetDress(DressUp.Type.Head, 1));
		Assert.True(Item(1).checkSprite.gameObject.activeSelf);
		Assert.False(Item(1).newSprite.activeSelf || window.categoryNewList[0].activeSelf);
		Assert.Equal("1/1", window.capacityLabel.text);
		Assert.True(window.hamsterAnimation.dressSpriteList[0].gameObject.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("DressTutorialStep"));

		// A second tap takes the item off: the count turns positive again and the capacity reads
		// 0/1.
		Click("DressUpItem1");
		Assert.Equal(2, SaveData.instance.GetDress(DressUp.Type.Head, 1));
		Assert.Equal("0/1", window.capacityLabel.text);
		Assert.False(window.hamsterAnimation.dressSpriteList[0].gameObject.activeSelf);
	}

	[Fact]
	public void WithEverySlotFullOnlyTheWornCategoryChangesElseTheSlotShopOpens()
	{
		Host.NewGame();
		// A new player has one slot; it is filled here by head 1, worn through SetDress before the
		// cage loads.
		foreach (var (type, no) in new[] { (DressUp.Type.Head, 1), (DressUp.Type.Head, 2), (DressUp.Type.Body, 1) }) SaveData.instance.GetDressItem(type, no);
		SaveData.instance.SetDress(DressUp.Type.Head, 1, SaveData.UseFlag.Use);
		Host.Load("Cage");
		// Picking another head item swaps within the worn category: head 1 goes back to 1, and
		// head 2 becomes -1 (worn, count 1).
		Click("DressUpItem2");
		Assert.Equal((1, -1), (SaveData.instance.GetDress(DressUp.Type.Head, 1), SaveData.instance.GetDress(DressUp.Type.Head, 2)));

		DressUpWindow window = Host.Find<DressUpWindow>();
		Click("DressTabBody");
		Assert.Equal(DressUp.Type.Body, Item(1).category);
		// Nothing is worn in the body category and no slot is free, so body 1 stays unworn at 1
		// and the shop opens on the DressCapacity item.
		Click("DressUpItem1");
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.Body, 1));
		BuyDiamondWindow shop = Host.Find<BuyDiamondWindow>();
		Assert.True(shop.window.openFlag);
		Assert.Equal((int)BuyDiamondButton.ItemType.DressCapacity, shop.itemNo);
	}

	// ---- the dress-up gacha ----

	static Row Prize(int piece, int weight, Category category, int id, int num, int rare, int pieceWeight = 1) =>
		new Row { id = piece + 1, gacca_id = 2, piece_id = piece, piece_weight = pieceWeight, weight = weight, e_cat = (int)category, e_id = id, e_vol = num, rare = rare };

	/// <summary>A new player in the cage with this roulette list (after the server's list has come).</summary>
	static GachaTest Gacha(params Row[] rows)
	{
		InCage();
		// Set after the cage has loaded and flushed, as if the server's list had already arrived.
		// Each Prize row has gacca_id 2 and id piece + 1.
		GachaTest.roulette_list = rows.ToList();
		return Host.Find<GachaTest>();
	}

	static MessageWindow GachaWindow => Get("GachaWindow").GetComponent<MessageWindow>();

	static void Draw()
	{
		// Opens the gacha window, chooses the dress-up draw and confirms; each click runs one
		// frame.
		Click("GachaButton");
		Click("DressUpGachaButton");
		Click("YesButton");
	}

	[Fact]
	public void ADressDrawGrantsItShowsItsBallAndReopensTheWindow()
	{
		GachaTest gacha = Gacha(Prize(1, 10, Category.DressUpGacha, 2, 3, 2));
		Click("GachaButton");
		Assert.True(GachaWindow.openFlag);
		// On the first draw the free marker shows, the price label is hidden and the pay sprite is
		// diamond.
		Assert.Equal((true, false, "diamond"), (gacha.gachaFree.gameObject.activeSelf, gacha.priceLabelDress.gameObject.activeSelf, gacha.payItemSpriteDress.spriteName));

		Click("DressUpGachaButton");
		Click("YesButton");
		// With e_id 2 and e_vol 3, the draw grants face item 3 once, and dress sprite slot 2 shows
		// dress_2_3.
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.Face, 3));
		Assert.True(gacha.newSprite.activeSelf && Shown("Capsule"));
		Assert.Equal("gacha_4_3", gacha.ballSprite.spriteName);
		Assert.Equal("dress_2_3", gacha.hamsterAnimation.dressSpriteList[2].spriteName);
		Host.Flush();
		Assert.Contains(Host.Server.Requests, r => r.path.EndsWith("/insertUserItems") && (r["item_category"], r["item_id"], r["coin_type"], r["user_state01"]) == ("75", "6", "2", "3"));

		// After 30 frames the capsule is gone and the window is open again, now showing a price
		// instead of the free marker, along with the DressFinger2 guide.
		Engine.Frames(30);
		Assert.False(Shown("Capsule"));
		Assert.True(GachaWindow.openFlag);
		Assert.Equal((false, true, "x15"), (gacha.gachaFree.gameObject.activeSelf, gacha.priceLabelDress.gameObject.activeSelf, gacha.priceLabelDress.text));
		Assert.True(Shown("DressFinger2"));
	}

	[Fact]
	public void ACatPrizeReloadsTheCageWhenTheCapsuleEndsAndTheWindowReopens()
	{
		GachaTest gacha = Gacha(Prize(1, 10, Category.Cat, 21, 1, 4));
		Draw();
		// A cat prize is added to the cat list at once, while the capsule is still showing.
		Assert.Contains(SaveData.instance.tbl_user_catList, c => c.item_id == 21);
		Assert.True((bool)gacha && Shown("Capsule"));

		// After 32 frames the GachaTest object tests false, so it has been destroyed, and the
		// reloaded cage shows the won cat as CatIcon21_1.
		Engine.Frames(32);
		Assert.False(gacha);
		Assert.True(Shown("CatIcon21_1"));
		Assert.True(GachaWindow.openFlag);
	}

	[Fact]
	public void AnOfferedTicketPaysForTheDraw()
	{
		GachaTest gacha = Gacha(Prize(1, 10, Category.DressUpGacha, 0, 1, 1));
		Data.gachaFree = 1;
		Data.dressGachaTicket = 2;
		Click("GachaButton");
		// With gachaFree at 1 and tickets held, the ticket sprite replaces both the pay sprite and
		// the price.
		Assert.Equal((true, false, false), (gacha.ticketDressSprite.gameObject.activeSelf, gacha.payItemSpriteDress.gameObject.activeSelf, gacha.priceLabelDress.gameObject.activeSelf));
		Click("DressUpGachaButton");
		Click("YesButton");
		// One of the two tickets is spent, and e_id 0 with e_vol 1 grants head item 1.
		Assert.Equal(1, Data.dressGachaTicket);
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.Head, 1));
	}

	[Fact]
	public void DrawsFollowTheWeightsAndSkipNeedsTheCapsulePastItsMiddle()
	{
		// Piece 1 has weight 0 and never comes up. Within piece 2, the row with piece_weight 0
		// never comes up either, so all five draws grant body item 2 and it ends at count 5.
		Gacha(Prize(1, 0, Category.DressUpGacha, 0, 1, 1), Prize(2, 10, Category.DressUpGacha, 1, 0, 2, 0), Prize(2, 10, Category.DressUpGacha, 1, 2, 2, 5));
		Data.diamondPoint = 100;
		for (int i = 0; i < 5; i++)
		{
			Draw();
			// A click right after the draw doesn't skip the capsule; 15 frames later, halfway
			// through its 30, a click does.
			Click("Capsule");
			Assert.True(Shown("Capsule"));
			Engine.Frames(15);
			Click("Capsule");
			Assert.False(Shown("Capsule"));
		}
		Assert.Equal((0, 0, 5), (SaveData.instance.GetDress(DressUp.Type.Head, 1), SaveData.instance.GetDress(DressUp.Type.Body, 0), SaveData.instance.GetDress(DressUp.Type.Body, 2)));
	}

	[Fact]
	public void TheRouletteListComesFromTheServerOrStaysBuiltIn()
	{
		GachaTest gacha = Gacha(Prize(1, 10, Category.DressUpGacha, 0, 1, 1));
		List<Row> builtIn = GachaTest.roulette_list;
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		// Loopback port 1 makes the load fail, and the list already in place stays the very same
		// object. The URL is restored in finally so later tests still reach the server.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");
		try { GachaTest.LoadCollectionRoulette(); Host.Flush(); }
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", url); }
		Assert.Same(builtIn, GachaTest.roulette_list);

		// With the server reachable, the list is replaced by the server's rows. Their piece-0 row
		// of weight 10 becomes the x10 price.
		GachaTest.LoadCollectionRoulette();
		Host.Flush();
		Assert.Contains(GachaTest.roulette_list, r => r.piece_id == 0 && r.weight == 10);
		Click("GachaButton");
		Assert.Equal("x10", gacha.priceLabelDress.text);
	}

	[Fact]
	public void ACoinPriceRowMakesTheDrawCostCoins()
	{
		// The piece-0 row sets the price: weight 20 shows as x20, and the CoinGacha category
		// charges coins, so paying 20 of 25 leaves 5.
		GachaTest gacha = Gacha(Prize(0, 20, Category.CoinGacha, 0, 0, 0), Prize(1, 10, Category.DressUpGacha, 0, 1, 1));
		Data.gachaFree = 1;
		Data.coinNum = 25;
		Click("GachaButton");
		Assert.Equal(("x20", "coin"), (gacha.priceLabelDress.text, gacha.payItemSpriteDress.spriteName));
		Click("DressUpGachaButton");
		Click("YesButton");
		Assert.Equal(5, Data.coinNum);
		Assert.Equal(1, SaveData.instance.GetDress(DressUp.Type.Head, 1));
	}

	// ---- achievements ----

	static List<AchieveBase> Frames => Host.Find<AchieveManager>().achieveFrameList;

	[Fact]
	public void ClaimingAnAchievementGrantsItOnceAndMovesOnToTheNext()
	{
		Host.NewGame();
		Host.Load("StageSelect000");
		Assert.Equal(new[] { "プレイ時間", "ステージクリア", "ねこの定員" }, Frames.Select(f => f.conditionLabel.text));
		Assert.False(Shown("getButton"));
		// 3600 seconds of play meets the first play-time goal; the claim button appears after one
		// frame.
		Data.playTime = 3600;
		Engine.Frame();

		AchieveBase frame = Frames[0];
		// Claiming gives 100 coins, opens the item window with the coin sprite, marks the frame
		// cleared and stores save id 2 for play time. The claimed frame then sits last, and the
		// first frame's achievement has id 2.
		Click("getButton");
		AchieveManager manager = Host.Find<AchieveManager>();
		Assert.Equal(100, Data.coinNum);
		Assert.True(manager.getItemWindow.openFlag);
		Assert.Equal("coin", manager.getItemSprite.spriteName);
		Assert.True(frame.clearLabel.gameObject.activeSelf && !frame.getButton.activeSelf);
		Assert.Equal(2, AchieveManager.GetAchieveSaveId(AchieveManager.AchieveType.PlayTime));
		Assert.Equal((2, frame), (Frames[0].achieve.id, Frames.Last()));

		// Sending GetItem again to the claimed frame grants nothing.
		frame.gameObject.SendMessage("GetItem");
		Assert.Equal(100, Data.coinNum);
	}

	[Theory]
	[InlineData(5399, "1/30時間")]
	[InlineData(90000, "25/30時間")]
	[InlineData(108000, "30時間")]
	public void PlayTimeShowsWholeHoursWithDaysUntilClearedThenTheGoal(double seconds, string shown)
	{
		Host.NewGame();
		// With save id 3 the play-time goal is 30 hours.
		AchieveManager.SetAchieveSaveId(AchieveManager.AchieveType.PlayTime, 3);
		Host.Load("StageSelect000");
		Data.playTime = seconds;
		Engine.Frame();
		// Seconds are shown as whole hours below the goal: 5399 s is 1.4997 h and shows 1, and
		// 90000 s shows 25. At 108000 s, exactly 30 h, only the goal text remains.
		Assert.Equal(shown, Frames[0].conditionNumLabel.text);
	}
}
