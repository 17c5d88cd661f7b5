/*
 * Drives the "Stage" scene through the host's setup, click, tap and frame helpers, and checks the
 * four items, rare cat offers, endless-event scoring and battles. Each check looks at the board,
 * the save data, the windows that open and the requests recorded under each path. Each test passes
 * Open a stage number and a setup action, then steps frames, either a fixed count or Until a
 * condition holds. Private fields of the stage manager are read by name through reflection. The
 * static event and battle flags that some tests set are cleared again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>The stage's items (hammer, rainbow, shuffle, exchange), rare cats, endless events and battles, played in the "Stage" scene.</summary>
public class BoosterTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and disposes it afterwards, so these static flags
	/// set by setup actions and Battle are cleared before the next test.
	/// </summary>
	public void Dispose()
	{
		StageModeManager.BattleFlag = false;
		StageModeManager.AccumulationEventFlag = false;
		StageData.EndlessEventFlag = false;
	}

	/// <summary>
	/// Finds an instance field of any visibility by name. A misspelt name makes GetField return
	/// null and the call throw NullReferenceException, and a wrong T throws InvalidCastException.
	/// </summary>
	static T Get<T>(StageModeManager stage, string field)
	{
		return (T)typeof(StageModeManager).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(stage);
	}

	/// <summary>
	/// Enumerating the two-dimensional blocks array gives the cells in row-major order, so two
	/// calls give equal strings only when every cell holds the same colour.
	/// </summary>
	static string Colors(BlockManager b) { return string.Join(",", b.blocks.Cast<Block>().Select(x => x.blockColor)); }

	static SaveData.UserData Data { get { return SaveData.instance.data; } }

	// ---- hammer ----

	[Fact]
	public void TheHammerReleasesTheTappedBlockUsesOneAndLogsIt()
	{
		// Two hammers are stocked in setup, so the button uses stock rather than diamonds and the
		// log below reads 2 then 1.
		StageModeManager stage = Open(1, () => Data.hammerPoint = 2);
		BlockManager b = stage.blockManager;
		// Entering hammer mode stops the board and plays the bonus particle on block [3, 3].
		Scenes.Click("HammerButton");
		Assert.True(stage.useHammerFlagValue);
		Assert.True(b.stopFlag);
		Assert.True(b.blocks[3, 3].bonusParticle.isPlaying);

		// blocks is indexed [row, column] while At takes column then row, so At(4, 2) is the
		// screen point of blocks[2, 4]; the 30-pixel offset checks that a tap off the block's
		// centre still hits it.
		Block target = b.blocks[2, 4];
		Scenes.Tap(At(4, 2) + new Vector3(30, 0, 0));
		// A destroyed block compares false, so this waits until the block is gone, the hammer
		// collider is back on and the board has settled.
		Until(() => !target && stage.hammerCollider.enabled && b.CheckFree(false));
		Assert.Equal(1, Data.hammerPoint);
		Assert.Equal(1, Data.itemUseTotal);
		Assert.False(stage.useHammerFlagValue);
		Assert.False(b.stopFlag);
		Assert.False(b.blocks[3, 3].bonusParticle.isPlaying);
		// Category "11" is the hammer, as in the paid-item theory below; user_state02 and
		// user_state03 hold the stock before and after the use.
		var log = Posted("history/insertUserItems").Single(r => r["item_category"] == "11");
		Assert.Equal(new[] { "2", "1" }, new[] { log["user_state02"], log["user_state03"] });
	}

	/// <summary>
	/// The rows give each item's price: shuffle 2, exchange 3, hammer 3. With exactly the price the
	/// item's confirmation window opens, and one diamond short opens the shop; only the shop sets
	/// timeScale to 0. No diamonds are taken at this point.
	/// </summary>
	[Theory]
	[InlineData("ShuffleButton", 2, "shuffleCheckWindow")]
	[InlineData("ShuffleButton", 1, "diamondShopWindow")]
	[InlineData("ExchangeButton", 3, "exchangeCheckWindow")]
	[InlineData("ExchangeButton", 2, "diamondShopWindow")]
	[InlineData("HammerButton", 3, "hammerCheckWindow")]
	[InlineData("HammerButton", 2, "diamondShopWindow")]
	public void WithoutStockAnItemButtonNeedsItsPriceInDiamondsElseTheShopOpens(string button, int diamonds, string opened)
	{
		StageModeManager stage = Open(1, () => Data.diamondPoint = diamonds);
		Scenes.Click(button);
		Assert.True(Get<MessageWindow>(stage, opened).openFlag);
		Assert.True(stage.blockManager.stopFlag);
		Assert.Equal(opened == "diamondShopWindow" ? 0 : 1, Time.timeScale);
		Assert.Equal(diamonds, Data.diamondPoint);
	}

	/// <summary>
	/// With 5 diamonds and no stock, paying leaves 5 - price, e.g. 2 for the hammer; category is
	/// the code the purchase is logged under.
	/// </summary>
	[Theory]
	[InlineData("hammer", 3, "11")]
	[InlineData("shuffle", 2, "36")]
	[InlineData("exchange", 3, "38")]
	public void PaidInDiamondsAnItemTakesItsPriceKeepsTheStockAndLogsThePurchase(string item, int price, string category)
	{
		StageModeManager stage = Open(1, () => Data.diamondPoint = 5);
		BlockManager b = stage.blockManager;
		Scenes.Click(char.ToUpper(item[0]) + item.Substring(1) + "Button");
		// Shuffle is confirmed with its Yes button, while the hammer and exchange go straight to a
		// tap on a block; the exchange needs a second block.
		if (item == "shuffle") Scenes.Click("ShuffleYesButton");
		else Scenes.Tap(At(3, 3));
		if (item == "exchange") Scenes.Tap(At(5, 5));
		// The first wait ends when the diamonds are charged; the second ends once the board is
		// free and the shuffle animation flag has cleared.
		Until(() => Data.diamondPoint == 5 - price);
		Until(() => b.CheckFree(false) && !Get<bool>(stage, "shuffleAnime"));
		// Buying with diamonds adds nothing to any item's stock.
		Assert.Equal(0, Data.hammerPoint + Data.shuffleNum + Data.exchangeNum);
		Assert.Equal(1, Data.itemUseTotal);
		Assert.Contains(Posted("history/insertUserItems"), r => r["item_category"] == category && r["coin_before"] == "5" && r["coin_after"] == (5 - price).ToString());
	}

	[Theory]
	[InlineData("far")]
	[InlineData("held")]
	public void AHammerTapFarFromTheBlocksOrOnABlockThatCannotBeReleasedDoesNothing(string tap)
	{
		// "far" taps a point away from the blocks; "held" marks the block so it cannot be
		// released. Either way, after 90 frames the block, the mode and the stock are unchanged
		// and no use is counted.
		StageModeManager stage = Open(1, () => Data.hammerPoint = 1);
		Scenes.Click("HammerButton");
		Block block = stage.blockManager.blocks[3, 3];
		block.releasePossibleStop = tap == "held";
		Scenes.Tap(tap == "far" ? new Vector3(10, 10, 0) : At(3, 3));
		Engine.Frames(90);
		Assert.True(block);
		Assert.True(stage.useHammerFlagValue);
		Assert.Equal(1, Data.hammerPoint);
		Assert.Equal(0, Data.itemUseTotal);
	}

	// ---- rainbow ----

	[Fact]
	public void TheRainbowTurnsARandomNormalBlockIntoTheRainbowTypeAndLogsIt()
	{
		StageModeManager stage = Open(1, () => Data.rainbowPoint = 1);
		BlockManager b = stage.blockManager;
		// The first tap lands away from the blocks and converts nothing; the second, 40 pixels
		// left of the block in column 0, row 6, is taken and turns exactly one block into the
		// rainbow type.
		Scenes.Click("RainbowButton");
		Assert.True(b.stopFlag);
		Scenes.Tap(new Vector3(10, 10, 0));
		Assert.Empty(b.GetNotExplosionSpecialBlock());
		Scenes.Tap(At(0, 6) + new Vector3(-40, 0, 0));
		Assert.Single(b.GetNotExplosionSpecialBlock(), x => x.type == BlockManager.RainbowType);
		Assert.Equal(0, Data.rainbowPoint);
		Assert.False(b.stopFlag);
		// Category "12" is the rainbow, logged with the stock going from 1 to 0.
		Assert.Contains(Posted("history/insertUserItems"), r => r["item_category"] == "12" && r["user_state02"] == "1" && r["user_state03"] == "0");
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TheRainbowButtonTogglesTheModeWithStockElseOpensItsBuyWindow(int rainbows)
	{
		// With no rainbows the button opens the buy window preset to one rainbow and leaves the
		// board running; with stock, a second click turns the mode off again.
		StageModeManager stage = Open(1, () => Data.rainbowPoint = rainbows);
		Scenes.Click("RainbowButton");
		Assert.Equal(rainbows > 0, stage.blockManager.stopFlag);
		BuyDiamondWindow buy = Host.Find<BuyDiamondWindow>();
		Assert.Equal(rainbows == 0, buy.window.openFlag);
		if (rainbows == 0) Assert.Equal((int)BuyDiamondButton.ItemType.RainbowOne, buy.itemNo);
		else
		{
			Scenes.Click("RainbowButton");
			Assert.False(stage.blockManager.stopFlag);
		}
	}

	// ---- shuffle ----

	[Fact]
	public void AShuffleDealsTheBoardAgainAndItsButtonStaysOff()
	{
		StageModeManager stage = Open(1, () => Data.shuffleNum = 2);
		BlockManager b = stage.blockManager;
		// The dealt colours are kept so the board after the shuffle can be compared with them.
		string dealt = Colors(b);
		Scenes.Click("ShuffleButton");
		Assert.True(b.stopFlag);
		Scenes.Click("ShuffleYesButton");
		// The stock drops as soon as Yes is pressed, before the animation.
		Assert.Equal(1, Data.shuffleNum);
		Engine.Frames(20);
		// While the shuffle runs, the blocks are moved off their cells and the time gauge is
		// stopped.
		Assert.Contains(b.GetColorBlock(), x => x.moveObject.transform.localPosition != Vector3.zero);
		Assert.True(stage.TimeGaugeStop());
		// Once the shuffle flag is set, every block is back on its cell, the colours differ from
		// the deal, and the board and gauge run again.
		Until(() => Get<bool>(stage, "useShuffle"));
		Assert.NotEqual(dealt, Colors(b));
		Assert.All(b.GetColorBlock(), x => Assert.Equal(Vector3.zero, x.moveObject.transform.localPosition));
		Assert.False(b.stopFlag);
		Assert.False(stage.TimeGaugeStop());
		// One more frame is needed before the shuffle button's collider is seen off, which keeps a
		// second shuffle from being started on this stage.
		Engine.Frame();
		Assert.False(Get<BoxCollider>(stage, "shuffleButtonCollider").enabled);
		Assert.Equal(1, Data.itemUseTotal);
	}

	[Fact]
	public void AShuffleLeavesASpecialBlockAsItIsAndMakesNoLineWithIt()
	{
		// A rainbow stocked in setup is used first to put a special block on the board.
		StageModeManager stage = Open(1, () => { Data.shuffleNum = 1; Data.rainbowPoint = 1; });
		BlockManager b = stage.blockManager;
		Scenes.Click("RainbowButton");
		Scenes.Tap(At(3, 3));
		Block rainbow = Assert.Single(b.GetNotExplosionSpecialBlock());
		(int x, int y, int color) = (rainbow.x, rainbow.y, rainbow.blockColor);
		Scenes.Click("ShuffleButton");
		Scenes.Click("ShuffleYesButton");
		Until(() => Get<bool>(stage, "useShuffle"));
		Engine.Frames(30);
		Assert.Same(rainbow, b.blocks[y, x]);
		// releaseFlag false shows the rainbow was not released in a line with the reshuffled
		// blocks.
		Assert.Equal((BlockManager.RainbowType, color, false), (rainbow.type, rainbow.blockColor, rainbow.releaseFlag));
	}

	[Fact]
	public void NoOnTheShuffleConfirmationLetsTheBoardGoWithoutCharging()
	{
		// Pressing No closes the window and lets the board run, with the one shuffle still in
		// stock.
		StageModeManager stage = Open(1, () => Data.shuffleNum = 1);
		Scenes.Click("ShuffleButton");
		Scenes.Click("ShuffleNoButton");
		Assert.False(Get<MessageWindow>(stage, "shuffleCheckWindow").openFlag);
		Assert.False(stage.blockManager.stopFlag);
		Assert.Equal(1, Data.shuffleNum);
	}

	// ---- exchange ----

	[Fact]
	public void AnExchangeSwapsTwoPickedBlocksOncePerStage()
	{
		// Two exchanges are stocked, so the stock goes from 2 to 1 and the button collider going
		// off shows the once-per-stage rule.
		StageModeManager stage = Open(1, () => Data.exchangeNum = 2);
		BlockManager b = stage.blockManager;
		Scenes.Click("ExchangeButton");
		Assert.True(b.stopFlag);
		Block first = b.blocks[0, 0], second = b.blocks[6, 6];
		Scenes.Tap(At(0, 0));
		// Tapping the picked block a second time deselects it, which leaves the target list empty.
		Scenes.Tap(At(0, 0));
		Assert.Empty(Get<List<Block>>(stage, "exchangeTargetBlock"));
		Scenes.Tap(At(0, 0));
		Scenes.Tap(At(6, 6));
		// When the exchange flag is set, the two picked blocks have swapped cells in the array and
		// no confirmation window remains open.
		Until(() => Get<bool>(stage, "useExchange"));
		Assert.Same(second, b.blocks[0, 0]);
		Assert.Same(first, b.blocks[6, 6]);
		Assert.Equal(1, Data.exchangeNum);
		Assert.False(Get<MessageWindow>(stage, "exchangeCheckWindow").openFlag);
		Until(() => b.CheckFree(false));
		Assert.False(b.stopFlag);
		Assert.False(Get<BoxCollider>(stage, "exchangeButtonCollider").enabled);
	}

	[Theory]
	[InlineData("rainbow")]
	[InlineData("fixed")]
	public void AnExchangeDoesNotPickABlockOtherThanANormalSwappableOne(string kind)
	{
		StageModeManager stage = Open(1, () => Data.exchangeNum = 1);
		Block block = stage.blockManager.blocks[3, 3];
		// A rainbow-type block and a block that cannot be swapped are both refused as exchange
		// targets.
		if (kind == "rainbow") block.type = BlockManager.RainbowType; else block.swapPossibleCustom = false;
		Scenes.Click("ExchangeButton");
		Scenes.Tap(At(3, 3));
		Assert.Empty(Get<List<Block>>(stage, "exchangeTargetBlock"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheExchangeButtonAgainOrAResultCancelsTheSelection(bool result)
	{
		StageModeManager stage = Open(1, () => Data.exchangeNum = 1);
		Scenes.Click("ExchangeButton");
		Scenes.Tap(At(3, 3));
		// Setting resultFlag and running one frame cancels the selection just as a second click on
		// the button does. stopFlag is checked only on the button path, and the stock is never
		// charged.
		if (result) { stage.resultFlag = true; Engine.Frame(); }
		else Scenes.Click("ExchangeButton");
		Assert.False(Get<MessageWindow>(stage, "exchangeCheckWindow").openFlag);
		Assert.False(Get<bool>(stage, "exchangeTargetSelect"));
		if (!result) Assert.False(stage.blockManager.stopFlag);
		Assert.Equal(1, Data.exchangeNum);
	}

	// ---- rare cats (stage 7 has no cat of its own) ----

	/// <summary>The other rare cat is owned and this one always shows up.</summary>
	static void Rare(int cat, int lowestStage = 3, int chance = 100)
	{
		// The other rare cat (23 and 24 pair up) is saved as owned, so only the tested cat can be
		// offered. Its condition_patterns1 is set to the lowest stage and
		// condition_patterns1_value to the chance, as the parameter names give them.
		SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Cat, cat == 23 ? 24 : 23, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
		Mst_Cat rare = SaveData.instance.oRMAccessMst.GetMstCat(cat);
		rare.condition_patterns1 = lowestStage;
		rare.condition_patterns1_value = chance;
	}

	static void ClearWithOneMore(StageModeManager stage)
	{
		// Setting the score to the one-star threshold and then playing a single move makes that
		// move clear the stage; the wait and 5 frames let the result window finish opening.
		stage.score.currentValue = stage.scoreStar1;
		Move(stage.blockManager);
		Until(() => stage.resultWindow.window.opened);
		Engine.Frames(5);
	}

	[Fact]
	public void ARareStageCatIsOfferedAtTheFirstMoveAndGivenByTheClear()
	{
		// Stage 7 has no cat of its own, so the rare stage cat 23 is free to be offered.
		StageModeManager stage = Open(7, () => Rare(23));
		Assert.False(stage.specialCatWindow.openFlag);
		// The offer appears at the first move, not on opening, and pauses time until it is closed.
		Move(stage.blockManager);
		Assert.True(stage.specialCatWindow.openFlag);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(23, stage.mst_cat.id);
		Scenes.Click("SpecialCatCloseButton");
		Assert.Equal(1, Time.timeScale);
		ClearWithOneMore(stage);
		// After the clear, cat 23 is saved as owned and its gain is logged.
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 23, 0));
		Assert.Contains(Posted("history/insertUserGetItems"), r => r["item_id"] == "23");
	}

	[Fact]
	public void ARareContinueCatIsOfferedWithTheFirstContinueWindowAndGivenByTheClear()
	{
		// One continue is stocked so that the continue window appears; the continue cat 24 is
		// offered with it and not at the first move.
		StageModeManager stage = Open(7, () => { Rare(24); Data.continuePoint = 1; });
		Move(stage.blockManager);
		Assert.False(stage.specialCatWindow.openFlag);
		Until(() => stage.continueWindow.openFlag);
		Assert.True(stage.specialCatWindow.openFlag);
		Assert.Equal(24, stage.mst_cat.id);
		Scenes.Click("SpecialCatCloseButton");
		Scenes.Click("ContinueButton");
		ClearWithOneMore(stage);
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 24, 0));
	}

	[Theory]
	[InlineData(5, WorldManager.Mode.Normal, false, 3, 100)]
	[InlineData(7, WorldManager.Mode.Normal, false, 8, 100)]
	[InlineData(7, WorldManager.Mode.Normal, false, 3, 0)]
	[InlineData(7, WorldManager.Mode.Difficult, false, 3, 100)]
	[InlineData(7, WorldManager.Mode.Normal, true, 3, 100)]
	public void NoRareCatOnAStageWithItsOwnCatBelowItsStageOnAMissedChanceOrOffNormalStages(int n, WorldManager.Mode mode, bool endless, int lowestStage, int chance)
	{
		StageModeManager stage = Open(n, () => { Rare(23, lowestStage, chance); WorldManager.worldMode = mode; StageData.EndlessEventFlag = endless; });
		Move(stage.blockManager);
		Assert.False(stage.specialCatWindow.openFlag);
		// A null mst_cat counts as id 0, so the check also passes when no cat was chosen.
		Assert.NotEqual(23, stage.mst_cat == null ? 0 : stage.mst_cat.id);
	}

	// ---- endless events ----

	static void Own(ORMAccess.CategoryType category, params int[] ids)
	{
		// Saves each id as an owned item of the category.
		foreach (int id in ids) SaveData.instance.oRMAccess.InsertDataItem(category, id, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
	}

	/// <summary>Plays a move on the timed stage 4, then time runs out with the given score; the player gives up the continue.</summary>
	static string EndEvent(StageModeManager stage, int score)
	{
		// Debug output is sent to a StringWriter, so the caller can search the game's log lines.
		var log = new System.IO.StringWriter();
		UnityEngine.Debug.output = log;
		Move(stage.blockManager);
		stage.score.currentValue = score;
		// A rest time of 0 runs the timer out. The player gives up at the continue window, and 200
		// more frames let the result finish counting.
		stage.timeGauge.restTime = 0;
		Until(() => stage.continueWindow.openFlag);
		Scenes.Click("GiveUpButton");
		Until(() => stage.bestRecordLabel.gameObject.activeSelf);
		Engine.Frames(200);
		return log.ToString();
	}

	[Fact]
	public void AnEndlessEventAddsTheFurnitureBonusSavesTheScoreAndOpensTheNewRecord()
	{
		// Beds 3 and 5 and board 2 give a bonus of 0.03.
		StageModeManager stage = Open(4, () => { StageData.EndlessEventFlag = true; Own(ORMAccess.CategoryType.Bed, 3, 5); Own(ORMAccess.CategoryType.Board, 2); });
		Assert.Equal(0.03f, stage.furnitureBonus, 4);
		string log = EndEvent(stage, 10000);
		// the result ends once, after the bonus was counted up
		Assert.Single(log.Split('\n'), l => l.Trim() == "[log] AllEnd");
		// With that bonus, 10000 points become 10000 * 1.03 = 10300; this figure is shown, posted,
		// saved and reported as a new record.
		Assert.Equal("Best 10300", stage.bestRecordLabel.text);
		Assert.Equal("10300", stage.recordLabel.text);
		Assert.Equal(new[] { "10300" }, Posted("event/updateUserEventScore").Select(r => r["score"]));
		Assert.True(stage.newRecordWindow.openFlag);
		Assert.Equal("10300", stage.newRecordLabel.text);
		Assert.Equal(10300, EventRankingManager.CurrentScore);
	}

	[Theory]
	[InlineData(false, 20000, "Best 20000", 20000)]
	[InlineData(true, 5000, "Total 15000", 15000)]
	public void AnEventResultShowsTheBestOrTheAccumulatedTotalWithoutANewRecord(bool accumulate, int stored, string shown, int saved)
	{
		StageModeManager stage = Open(4, () => {
			StageData.EndlessEventFlag = true;
			StageModeManager.AccumulationEventFlag = accumulate;
			if (accumulate) Data.eventScore = stored; else EventRankingManager.CurrentScore = stored;
		});
		EndEvent(stage, 10000);
		Assert.Equal(shown, stage.bestRecordLabel.text);
		Assert.False(stage.newRecordWindow.openFlag);
		Assert.Equal(saved, accumulate ? Data.eventScore : EventRankingManager.CurrentScore);
		Assert.Equal(accumulate ? "15000" : "10000", Posted("event/updateUserEventScore").Single()["score"]);
	}

	[Theory]
	[InlineData(true, new[] { 1 }, new int[0], 0f)]
	[InlineData(true, new int[0], new[] { 1 }, 0.005f)]
	[InlineData(true, new int[0], new[] { 13 }, 0.025f)]
	[InlineData(true, new int[0], new[] { 2, 14 }, 0.065f)]
	[InlineData(false, new[] { 5 }, new[] { 2 }, 0f)]
	public void TheFurnitureBonusSumsEachCategorysBestItemOnEventStagesOnly(bool endless, int[] beds, int[] boards, float bonus)
	{
		StageModeManager stage = Open(4, () => { StageData.EndlessEventFlag = endless; Own(ORMAccess.CategoryType.Bed, beds); Own(ORMAccess.CategoryType.Board, boards); });
		Assert.Equal(bonus, stage.furnitureBonus, 4);
	}

	// ---- battles ----

	static void Battle(int enemyScore, int enemyCat = 5)
	{
		// Battles run on the endless stage; all five statics are set before the stage opens, and
		// Dispose clears the two flags.
		StageData.EndlessEventFlag = true;
		StageModeManager.BattleFlag = true;
		StageModeManager.EnemyName = "Tama";
		StageModeManager.EnemyScore = enemyScore;
		StageModeManager.EnemyCatNo = enemyCat;
	}

	[Fact]
	public void ABattleCountsDownPlaysAgainstTheEnemysScoreAndEndsWithTheWinWindow()
	{
		StageModeManager stage = Open(4, () => Battle(20000));
		// While the countdown shows "3", resultFlag stays true; after 45 frames it reads "2".
		Assert.True(Get<GameObject>(stage, "battleObject").activeSelf);
		Assert.Equal("3", Get<UILabel>(stage, "countLabel").text);
		Assert.Equal("Tama", Get<UILabel>(stage, "enemyNameLabel").text);
		Assert.True(stage.resultFlag);
		Engine.Frames(45);
		Assert.Equal("2", Get<UILabel>(stage, "countLabel").text);
		// When resultFlag clears, the countdown is hidden and the enemy score starts at 0, then
		// rises as the timer runs.
		Until(() => !stage.resultFlag);
		Assert.False(Get<GameObject>(stage, "countObject").activeSelf);
		Assert.Equal("0", Get<UILabel>(stage, "enemyScoreLabel").text);
		Engine.Frames(60);
		Assert.True(stage.timeGauge.restTime < 59);
		Assert.True(int.Parse(Get<UILabel>(stage, "enemyScoreLabel").text) > 0);

		// 60000 against 20000 gives the player 60000 / 80000 = 0.75 of the gauge, at least the 0.7
		// checked. The two gauges always sum to 1, and the leader's cat shows Tail while the
		// other's shows Down.
		stage.score.currentValue = 60000;
		Engine.Frames(150);
		Assert.True(Get<UISprite>(stage, "playerGauge").fillAmount >= 0.7f);
		Assert.Equal(1 - Get<UISprite>(stage, "playerGauge").fillAmount, Get<UISprite>(stage, "enemyGauge").fillAmount, 4);
		Assert.Equal(CatManager.MotionType.Tail, Get<CatManager>(stage, "playerCatIcon").motionType);
		Assert.Equal(CatManager.MotionType.Down, Get<CatManager>(stage, "enemyCatIcon").motionType);

		// Running the timer out opens the win window with the win sprite and particles, and posts
		// the score with win "1".
		stage.timeGauge.restTime = 0;
		Until(() => Get<MessageWindow>(stage, "winWindow").openFlag);
		Assert.Equal("efect_4", Get<UISprite>(stage, "winSprite").spriteName);
		Assert.True(Get<GameObject>(stage, "winParticleObject").activeSelf);
		Assert.Equal(new[] { "60000:1" }, Posted("event/updateUserBattleEventScore").Select(r => r["score"] + ":" + r["win"]));
	}

	[Theory]
	[InlineData(20000, 20000, 5, true)]
	[InlineData(19990, 20000, 40, false)]
	public void ABattleIsWonWithAtLeastTheEnemysScoreElseLost(int score, int enemyScore, int enemyCat, bool win)
	{
		StageModeManager stage = Open(4, () => Battle(enemyScore, enemyCat));
		Until(() => !stage.resultFlag);
		stage.score.currentValue = score;
		// Two frames pass between setting the score and ending the time.
		Engine.Frames(2);
		stage.timeGauge.restTime = 0;
		Until(() => Get<MessageWindow>(stage, "winWindow").openFlag);
		Engine.Frame();
		Assert.Equal(win ? "efect_4" : "efect_16", Get<UISprite>(stage, "winSprite").spriteName);
		Assert.Equal(win, Get<GameObject>(stage, "winParticleObject").activeSelf);
		CatManager enemy = Get<CatManager>(stage, "winEnemyCatIcon"), player = Get<CatManager>(stage, "winPlayerCatIcon");
		Assert.Equal(enemyCat <= 39 ? enemyCat : 1, enemy.catNo);
		Assert.Equal(win ? CatManager.MotionType.Down : CatManager.MotionType.Tail, enemy.motionType);
		Assert.Equal(win ? CatManager.MotionType.Tail : CatManager.MotionType.Down, player.motionType);
		Assert.Equal(win ? "1" : "0", Posted("event/updateUserBattleEventScore").Single()["win"]);
	}
}
