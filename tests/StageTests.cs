/*
 * Plays stages end to end through Host's static helpers (Open, Move, Until and Posted, reachable
 * bare through using static Host), checking the stage's labels, gauges, menu, continue and result
 * windows, the save data they change and the play logs posted to the server. PlayToClear and
 * OutOfMoves give the two common endings: up to 40 moves until resultFlag and then a wait for the
 * result window, or stage 3 cut to one move so that a single move leads to the continue window.
 * Tests that need save data, flags or language in place pass them as the action Open takes. The
 * treasure item set on StageModeManager is reset in a finally block. A few tests call
 * StageModeManager's static helpers directly after Host.NewGame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Host;

public class StageTests
{
	static void PlayToClear(StageModeManager stage, params int[] prefer)
	{
		// The 40-move bound ends the loop on a stage that never clears; prefer is handed straight
		// to Move.
		for (int i = 0; i < 40 && !stage.resultFlag; i++) Move(stage.blockManager, prefer);
		// Waits until the result window reports opened, not only until resultFlag is set.
		Until(() => stage.resultWindow.window.opened);
	}

	/// <summary>Out of moves on stage 3: the time-up banner, then the continue window.</summary>
	static StageModeManager OutOfMoves(Action before = null)
	{
		StageModeManager stage = Open(3, before);
		// With one move left, the move below leaves 0 and the stage ends with the time-up banner.
		stage.restTouch = 1;
		Move(stage.blockManager, 3);
		Assert.True(stage.turnEndSprite.gameObject.activeSelf);
		Until(() => stage.continueWindow.openFlag);
		Engine.Frame();
		return stage;
	}

	/// <summary>The colour targets' icons InitMission cloned, in colour order.</summary>
	static List<GameObject> ColorIcons(StageModeManager stage)
	{
		// The template colorIconOriginal also matches the name prefix, so it is left out.
		return Engine.Objects.Where(o => o.name.StartsWith("ColorIcon") && o != stage.colorIconOriginal).ToList();
	}

	/// <summary>
	/// True when any object of that name is active through its parents, not only by its own flag.
	/// </summary>
	static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy); }

	[Theory]
	[InlineData(1, false)]
	[InlineData(4, true)]
	public void AStageStartsFromItsRowOfTheStageData(int n, bool timed)
	{
		StageModeManager stage = Open(n);
		// Rows of StageData.line are zero-based, hence n - 1, and each cell is parsed as an int.
		Func<StageData.DataOffset, int> row = o => int.Parse(StageData.line[n - 1, (int)o]);

		Assert.Equal(row(StageData.DataOffset.TouchTotal).ToString(), stage.restTouchLabel.text);
		Assert.Equal(n.ToString(), stage.stageNumberText.text);
		// Note the mapping: scoreStar1 comes from ScoreTotal, scoreStar2 from Star1 and scoreStar3
		// from Star2.
		Assert.Equal(new[] { row(StageData.DataOffset.ScoreTotal), row(StageData.DataOffset.Star1), row(StageData.DataOffset.Star2) }, new[] { stage.scoreStar1, stage.scoreStar2, stage.scoreStar3 });
		Assert.Equal((float)row(StageData.DataOffset.TimeTotal), stage.timeGauge.maxTime);
		// Stage 4 is timed and shows the gauge; stage 1 shows the infinite-time label instead.
		Assert.Equal(timed, stage.timeGauge.gameObject.activeSelf);
		Assert.Equal(!timed, stage.timeInfLabel.gameObject.activeSelf);
		// one colour icon per block sprite; those with a target show it
		List<GameObject> icons = ColorIcons(stage);
		Assert.Equal(stage.blockManager.spriteNames.Count, icons.Count);
		for (int i = 0; i < icons.Count; i++)
		{
			// Only the first ColorTotal icons have targets, read from Num1 onward; the rest count
			// as 0 and stay hidden.
			int target = i < row(StageData.DataOffset.ColorTotal) ? row(StageData.DataOffset.Num1 + i) : 0;
			Assert.Equal(target > 0, icons[i].activeSelf);
			if (target > 0) Assert.Equal("x" + target, icons[i].transform.Find("Label").GetComponent<UILabel>().text);
		}
		// the marks sit on the gauge's arc at their share of the three-star score
		float ratio = stage.scoreStar2 / (float)stage.scoreStar3;
		Assert.Equal(Mathf.Cos(ratio * Mathf.PI) * -100, stage.star2.transform.localPosition.x, 3);
		Assert.Equal(Mathf.Sin(ratio * Mathf.PI) * 100, stage.star2.transform.localPosition.y, 3);
		Assert.Equal(100, stage.star3.transform.localPosition.x, 3);
		Assert.True(stage.missionWindow.window.activeSelf);
		Assert.Equal(n, stage.mst_cat.stage_no);
		// The forcing buttons stay hidden for players who are not debug users.
		Assert.False(Shown("ClearForcingButton"));
	}

	[Fact]
	public void AMoveReleasesItsLineAndCostsAMoveTheFirstAlsoALife()
	{
		StageModeManager stage = Open(1);
		Move(stage.blockManager, 0);
		Engine.Frames(20);

		List<int> released = stage.blockManager.colorReleaseCounts;
		// Stage 1 starts with 15 moves, so one move shows 14.
		Assert.Equal("14", stage.restTouchLabel.text);
		// The first move takes one life; the second move below leaves the count unchanged.
		Assert.Equal(4, SaveData.instance.data.chancePoint);
		// Score is the number of released blocks times releaseScore, e.g. 12 blocks at a
		// releaseScore of 100 give 1200.
		Assert.Equal(released.Sum() * stage.blockManager.releaseScore, stage.score.currentValue);
		Assert.Equal(stage.score.currentValue.ToString(), stage.score.label.text);
		UILabel colour0 = ColorIcons(stage)[0].transform.Find("Label").GetComponent<UILabel>();
		// Colour 0's target on stage 1 is 8, and the label shows what is still needed.
		Assert.Equal("x" + (8 - released[0]), colour0.text);
		// The star gauge fills as score over scoreStar3, capped at 1.
		Assert.Equal(Mathf.Min(1, stage.score.currentValue / (float)stage.scoreStar3), stage.starGaugeSprite.fillAmount, 3);

		Move(stage.blockManager);
		Assert.Equal("13", stage.restTouchLabel.text);
		Assert.Equal(4, SaveData.instance.data.chancePoint);
	}

	[Fact]
	public void FiveMovesLeftShowsTheEffectAndNoneLeftStopsSwapping()
	{
		StageModeManager stage = Open(3);
		// Six moves left, so one move leaves five and shows the five-moves effect.
		stage.restTouch = 6;
		Move(stage.blockManager, 3);
		Assert.Equal(5, stage.restTouch);
		Assert.True(stage.blockManager.moves5LeftObject.activeSelf);

		// At zero moves swapping ends, and Swap refuses any further swap by returning false.
		stage.restTouch = 1;
		Move(stage.blockManager, 3);
		Assert.True(stage.blockManager.swapEndFlag);
		Assert.False(stage.blockManager.Swap(0, 0, 1, 0));
	}

	[Fact]
	public void ATimedStagesGaugeRunsFromTheFirstMoveAndPausesWithTheMenu()
	{
		StageModeManager stage = Open(4);
		Engine.Frames(30);
		// Before the first move the 60-second gauge does not run.
		Assert.Equal(60f, stage.timeGauge.restTime);

		Move(stage.blockManager);
		float left = stage.timeGauge.restTime;
		Assert.True(left < 60f);
		Scenes.Click("MenuButton");
		Assert.True(stage.menuWindow.openFlag);
		// Read after the menu opens, so 60 frames with the menu open must leave it unchanged, and
		// swaps are refused meanwhile.
		left = stage.timeGauge.restTime;
		Engine.Frames(60);
		Assert.Equal(left, stage.timeGauge.restTime);
		Assert.False(stage.blockManager.Swap(0, 0, 1, 0));

		Scenes.Click("MenuCloseButton");
		Engine.Frames(30);
		// Closing the menu restores Time.timeScale to 1, and the next 30 frames take more than 0.9
		// s off.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(stage.timeGauge.restTime < left - 0.9f);
	}

	[Fact]
	public void AClearOpensTheResultSavesTheStarsLevelsUpAndPostsThePlayLog()
	{
		// a map of two stages: clearing its last one moves on to the next world
		StageModeManager stage = Open(2, () => { SaveData.instance.data.stageStars.Add(3); StageMapManager.CurrentStageMap.stageMax = 2; });
		PlayToClear(stage);
		int score = stage.score.currentValue;
		// Stars from the final score: at least scoreStar3 gives 3, at least scoreStar2 gives 2,
		// otherwise 1.
		int stars = score >= stage.scoreStar3 ? 3 : score >= stage.scoreStar2 ? 2 : 1;

		Assert.Equal("efect_6", stage.resultWindow.resultLogo.spriteName);
		Assert.Equal(0, stage.restTouch);
		// Stage 1 keeps its 3 stars and stage 2's stars are appended.
		Assert.Equal(new[] { 3, stars }, SaveData.instance.data.stageStars);
		// The life the first move took is given back on a clear, back to 5.
		Assert.Equal(5, SaveData.instance.data.chancePoint);
		Assert.Equal(1, SaveData.instance.data.stageClearTotal);
		// Stage 3 of world 1 comes next, and the level rises to 2.
		Assert.Equal(new[] { 3, 1 }, new[] { WorldManager.GetStageNumber(), WorldManager.GetWorldNumber() });
		Assert.Equal(2, SaveData.instance.data.level);
		// Clearing stage 2 also gives its stage cat, id 2.
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 2, 0));

		// new stars, the level meter, then the level-up window; its close ends the result
		Until(() => stage.levelUpManager.window.activeSelf);
		Assert.Equal(stars, stage.starManager.stars.Count(s => s.spriteName == "star_on"));
		// Retry stays hidden while the level-up window is up.
		Assert.False(Shown("RetryButton"));
		Scenes.Click("LevelUpCloseButton");
		Assert.True(Shown("RetryButton") && Shown("RetrySameStageButton") && Shown("StageBackButton"));
		Assert.True(stage.unlockManager.window.activeSelf);
		// The record label counts up to the final score.
		Until(() => stage.recordLabel.text == score.ToString());

		GameServerStandIn.GameServer.Request log = Assert.Single(Posted("history/insertUserAction2_2"));
		// action_category 4 marks a clear; action_state01 is the stage number, action_state02 the
		// stars, user_state03 the score and user_state01 the moves left at the clear.
		Assert.Equal(new[] { "4", "2", stars.ToString(), score.ToString(), stage.restTouchClear.ToString() },
			new[] { log["action_category"], log["action_state01"], log["action_state02"], log["user_state03"], log["user_state01"] });
	}

	[Fact]
	public void WithoutTheCatTheRemainingMovesPayFiveOneByOneThenTheRestAtOnce()
	{
		// With catFlag false the remaining moves turn into score.
		StageModeManager stage = Open(2, () => MainManager.instance.catFlag = false);
		var shown = new List<string>();
		for (int i = 0; i < 40 && !stage.resultFlag; i++) Move(stage.blockManager);
		for (int i = 0; i < 600 && !stage.resultWindow.window.opened; i++)
		{
			// Records a label text only when it differs from the last one recorded, so five
			// "+3000" in a row appear once.
			if (stage.plusScoreLabel.gameObject.activeSelf && (shown.Count == 0 || shown[shown.Count - 1] != stage.plusScoreLabel.text)) shown.Add(stage.plusScoreLabel.text);
			Engine.Frame();
		}

		int moves = stage.restTouchClear;
		Assert.True(moves > 5);
		// Five moves pay 3000 one at a time, then the rest at once: with 8 moves left the labels
		// are "+3000" and "+9000".
		Assert.Equal(new[] { "+3000", "+" + (moves - 5) * 3000 }, shown);
		// Here each released block counts 100 and each remaining move 3000.
		Assert.Equal(stage.blockManager.colorReleaseCounts.Sum() * 100 + moves * 3000, stage.score.currentValue);
	}

	[Fact]
	public void OutOfMovesATicketContinuesWithFiveMovesAndIsLogged()
	{
		StageModeManager stage = OutOfMoves(() => SaveData.instance.data.continuePoint = 1);
		// Holding a ticket, the button offers the five extra moves with no price.
		Assert.Equal("あと5ターン追加", stage.continueYesLabel.text);

		Scenes.Click("ContinueButton");
		// The ticket is spent for 5 moves and play goes on.
		Assert.Equal(0, SaveData.instance.data.continuePoint);
		Assert.Equal(5, stage.restTouch);
		Assert.False(stage.continueWindow.openFlag);
		Move(stage.blockManager, 3);
		Assert.Equal(4, stage.restTouch);

		GameServerStandIn.GameServer.Request log = Assert.Single(Posted("history/insertUserItems"));
		// Logged as item category 3, with 1 ticket before and 0 after.
		Assert.Equal(new[] { "3", "1", "0" }, new[] { log["item_category"], log["user_state02"], log["user_state03"] });
	}

	[Fact]
	public void ATimedStageRunsOutIntoTheContinueWhichAddsFifteenSeconds()
	{
		StageModeManager stage = Open(4, () => SaveData.instance.data.continuePoint = 1);
		Move(stage.blockManager);
		// 2500 frames allow the full 60 seconds to run out.
		Until(() => stage.continueWindow.openFlag, 2500);
		Assert.Equal("efect_12", stage.turnEndSprite.spriteName);

		Scenes.Click("ContinueButton");
		Engine.Frames(30);
		// Continue adds 15 seconds; 30 frames later between 13.5 and 14.5 remain.
		Assert.InRange(stage.timeGauge.restTime, 13.5f, 14.5f);
		Assert.False(stage.resultFlag);
	}

	[Fact]
	public void ATimedStageWithItsGoalsMetClearsOnlyWhenTheTimeRunsOut()
	{
		StageModeManager stage = Open(4);
		Move(stage.blockManager);
		stage.score.currentValue = stage.scoreStar1;
		Engine.Frames(60);
		// On a timed stage met goals do not end it early; only the gauge running out brings the
		// clear logo "efect_6".
		Assert.False(stage.resultFlag);

		Until(() => stage.resultWindow.window.opened, 2500);
		Assert.Equal("efect_6", stage.resultWindow.resultLogo.spriteName);
	}

	[Theory]
	[InlineData(3, 1, true, "あと5ターン追加")]
	[InlineData(3, 0, true, "あと5ターン追加 - ￥99")]
	[InlineData(3, 0, false, "+5 turn is possible - ＄0.99")]
	[InlineData(4, 1, false, "+15 seconds is possible")]
	[InlineData(4, 0, false, "+15 seconds is possible\n＄0.99")]
	public void TheContinueWindowNamesWhatContinueGivesAndItsPrice(int n, int tickets, bool japanese, string label)
	{
		// The label depends on three things: move stages (3) offer 5 turns and timed ones (4) 15
		// seconds; with a ticket no price shows; without one the price follows, after " - " for
		// turns and on a new line for seconds, in yen or dollars by language.
		StageModeManager stage = Open(n, () => { SaveData.instance.data.continuePoint = tickets; MainManager.instance.japanese = japanese; });
		// Opening through the flag and letting one frame pass refreshes the label.
		stage.continueWindow.openFlag = true;
		Engine.Frame();
		Assert.Equal(label, stage.continueYesLabel.text);
	}

	[Fact]
	public void WithoutATicketContinueAsksTheStoreAndGivingUpEndsTheStage()
	{
		var log = new StringWriter();
		// The log is attached inside Open's action, so it also catches the billing request made
		// later.
		StageModeManager stage = OutOfMoves(() => UnityEngine.Debug.output = log);
		Scenes.Click("ContinueButton");
		Engine.Frames(5);
		// With no ticket Continue asks the store, and the window stays open with 0 moves.
		Assert.Contains("[Billing] purchase of continueticket ", log.ToString());
		Assert.True(stage.continueWindow.openFlag);
		Assert.Equal(0, stage.restTouch);

		Scenes.Click("GiveUpButton");
		// Giving up shows the game-over sprite and ends with the "efect_5" logo.
		Assert.True(stage.gameOverSprite.gameObject.activeSelf);
		Until(() => Shown("RetryButton"));
		Assert.Equal("efect_5", stage.resultWindow.resultLogo.spriteName);
		// One game over is counted, the map will open its ready window, and the play log has
		// action_category 5.
		Assert.Equal(1, SaveData.instance.data.stageGameOverTotal);
		Assert.True(StageSelectManager.ReadyWindowStartOpen);
		Assert.Equal("5", Assert.Single(Posted("history/insertUserAction2_2"))["action_category"]);
	}

	[Fact]
	public void AfterAResultTheMapMovesOnlyOnceTheInformationDialogIsClosed()
	{
		StageModeManager stage = OutOfMoves();
		Scenes.Click("GiveUpButton");
		Until(() => Shown("InformationOkButton"));
		Host.Load("StageSelect000");
		// The map camera's transform, which drags move through TouchMove.
		Transform view = Host.Find<TouchMove>().camera.transform;
		// A drag of -100, -100 while the information dialog is open leaves the camera at zero.
		Scenes.Drag(new Vector3(320, 480), new Vector3(220, 380));
		Assert.Equal(Vector3.zero, view.localPosition);
		Scenes.Click("InformationOkButton");
		Scenes.Drag(new Vector3(320, 480), new Vector3(220, 380));
		// Once the dialog is closed the same drag moves the camera by +100, +100, opposite to the
		// finger.
		Assert.Equal(new Vector3(100, 100, 0), view.localPosition);
	}

	[Fact]
	public void AClearGrantsTheTreasureTheMapSetInTheItemWindow()
	{
		// The treasure is held on StageModeManager itself, so finally resets it for the tests that
		// follow.
		StageModeManager.stageTreasureItem = new StageModeManager.StageTreasureItem(BuyDiamondWindow.Category.Hammer, 0, 2);
		try
		{
			StageModeManager stage = Open(2);
			PlayToClear(stage);
			Until(() => stage.itemGetWindow.opened);
			// Two hammers, shown as "x2" with the hammer's "sword" sprite, and added to the stock.
			Assert.Equal(("x2", "sword"), (stage.getItemNum.text, stage.getItemSprite.spriteName));
			Assert.Equal(2, SaveData.instance.data.hammerPoint);
		}
		finally { StageModeManager.stageTreasureItem = null; }
	}

	[Theory]
	[InlineData("RetryButton", "StageSelect000", true)]
	[InlineData("RetrySameStageButton", "Stage", true)]
	[InlineData("StageBackButton", "StageSelect000", false)]
	public void TheResultButtonsLeaveTheStage(string button, string scene, bool ready)
	{
		StageModeManager stage = OutOfMoves();
		Scenes.Click("GiveUpButton");
		Until(() => Shown(button));
		// RetryButton and StageBackButton go to the map and RetrySameStageButton reloads the
		// stage; only StageBackButton leaves the ready window closed.
		Scenes.Click(button);
		Engine.Frames(2);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(ready, StageSelectManager.ReadyWindowStartOpen);
		// After a game over stage 3 stays current and the map does not move on.
		Assert.Equal(3, WorldManager.GetStageNumber());
		Assert.False(StageMapManager.nextStageMotion);
	}

	[Theory]
	[InlineData(2, new[] { 1 }, true, new[] { 1, 3 })]
	[InlineData(2, new[] { 3, 3 }, false, new[] { 3, 3 })]
	public void OnlyAFirstClearMovesTheMapOnAndOnlyBetterStarsAreSaved(int n, int[] stored, bool first, int[] saved)
	{
		// In the first row stage 1 holds 1 star and stage 2 is new, so the clear appends 3; in the
		// second stage 2 already holds 3 and the list stays as it was.
		StageModeManager stage = Open(n, () => SaveData.instance.data.stageStars.AddRange(stored));
		PlayToClear(stage);
		Assert.Equal(saved, SaveData.instance.data.stageStars);
		Until(() => Shown("RetryButton"));
		Scenes.Click("RetryButton");
		Engine.Frames(2);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		// Only a first clear plays the map's move to the next stage; a repeat opens the ready
		// window instead.
		Assert.Equal(first, StageMapManager.nextStageMotion);
		Assert.Equal(!first, StageSelectManager.ReadyWindowStartOpen);
	}

	[Fact]
	public void RetrySameStageWithoutALifeOpensTheLifeShop()
	{
		StageModeManager stage = OutOfMoves();
		Scenes.Click("GiveUpButton");
		Until(() => Shown("RetrySameStageButton"));
		// Lives are taken away only after the result is up.
		SaveData.instance.data.chancePoint = 0;
		Scenes.Click("RetrySameStageButton");
		// The stage object still exists: the retry stays in the stage and opens the shop on the
		// LifeUp row.
		Assert.True(stage);
		BuyDiamondWindow shop = Host.Find<BuyDiamondWindow>();
		Assert.True(shop.window.openFlag);
		Assert.Equal((int)BuyDiamondButton.ItemType.LifeUp, shop.itemNo);
	}

	[Theory]
	[InlineData("BuySuccessLifePoint", "chancePoint", 10)]
	[InlineData("BuySuccessHammer", "hammerPoint", 3)]
	[InlineData("BuySccessContinueTicket", "continuePoint", 1)]
	public void PurchasesMadeInTheStageAreSaved(string paid, string field, int expected)
	{
		StageModeManager stage = Open(1);
		// SendMessage finds the receiver by its method name string, so each row's name must match
		// exactly.
		stage.gameObject.SendMessage(paid);
		// Reloading from the save shows each purchase was written out, not only held in memory: 10
		// lives, 3 hammers, 1 continue ticket.
		SaveData.instance.Load();
		Assert.Equal(expected, typeof(SaveData.UserData).GetField(field).GetValue(SaveData.instance.data));
	}

	[Theory]
	[InlineData("ClearForcingButton", "efect_6", 1)]
	[InlineData("ClearForcingButton", "efect_6", 2)]	// a score target
	[InlineData("ClearForcingButton", "efect_6", 4)]	// a score target against the time
	[InlineData("GameOverForcingButton", "efect_5", 1)]
	public void DebugUsersCanEndTheStageUnlogged(string button, string logo, int n)
	{
		// DebugUser is set in Open's action so that the forcing buttons are shown.
		StageModeManager stage = Open(n, () => WorldManager.DebugUser = true);
		Scenes.Click(button);
		Assert.False(Shown(button));
		// Where the click alone sets no resultFlag, one move preferring colours 2 and 3 leads to
		// the result.
		if (!stage.resultFlag) Move(stage.blockManager, 2, 3);
		Until(() => stage.resultWindow.window.opened);
		Assert.Equal(logo, stage.resultWindow.resultLogo.spriteName);
		// No play log is posted for a forced ending.
		Assert.Empty(Posted("history/insertUserAction2_2"));
	}

	[Fact]
	public void TheStageCatNeedingMovesLeftComesWithThemAtTheGoal()
	{
		StageModeManager stage = Open(3);
		// Moves prefer colours 0, 1 and 2; stage 3's cat asks for moves left at the goal.
		PlayToClear(stage, 0, 1, 2);
		// At least 3 moves were left at the clear, all then spent, and cat 3 was given.
		Assert.True(stage.restTouchClear >= 3);
		Assert.Equal(0, stage.restTouch);
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 3, 0));
	}

	[Theory]
	[InlineData(1, 0, -1, 0, -1, 0, 0, true)]
	[InlineData(1, 0, 2, 3, -1, 0, 3, true)]
	[InlineData(1, 0, 2, 3, -1, 0, 2, false)]
	[InlineData(3, 0, 1, 0, -1, 0, 9, false)]
	[InlineData(1, 0, 1, 0, 2, 4, 3, false)]
	public void TheStageCatsConditionsAreChained(int p1, int v1, int p2, int v2, int p3, int v3, int movesLeft, bool passes)
	{
		var cat = new Mst_Cat { condition_patterns1 = p1, condition_patterns1_value = v1, condition_patterns2 = p2, condition_patterns2_value = v2, condition_patterns3 = p3, condition_patterns3_value = v3 };
		// The list's second entry is the moves left. Traced from the rows: condition 1 alone
		// passes at 0 moves; adding condition 2 with value 3 passes at 3 and fails at 2; condition
		// 3 first fails even at 9; a third condition 2 with value 4 fails at 3, so every condition
		// in the chain must hold.
		Assert.Equal(passes, StageModeManager.CheckConditionAll(cat, new List<int> { 0, movesLeft }));
	}

	[Theory]
	[InlineData(true, WorldManager.Mode.Normal, 5)]
	[InlineData(false, WorldManager.Mode.Normal, 0)]
	[InlineData(true, WorldManager.Mode.Difficult, 0)]
	public void TheStageCatIsChosenOnlyOnNormalStagesWithCats(bool cats, WorldManager.Mode mode, int id)
	{
		Host.NewGame();
		MainManager.instance.catFlag = cats;
		WorldManager.worldMode = mode;
		Mst_Cat cat = null;
		// With cats on and Normal mode stage 5 gets cat id 5; otherwise cat stays null.
		StageModeManager.InitMstCat(ref cat, 5);
		Assert.Equal(id, cat == null ? 0 : cat.id);
	}

	[Theory]
	[InlineData(new[] { 3, 2, 1 }, 4, 2, new[] { 3, 2, 1, 2 }, null)]
	[InlineData(new[] { 3, 2, 1 }, 2, 3, new[] { 3, 3, 1 }, null)]
	[InlineData(new[] { 3, 3, 3, 3 }, 5, 1, new[] { 3, 3, 3, 3, 1 }, "1")]
	public void SaveStarDataRebuildsTheListAndReportsCpaOnItsStages(int[] stored, int stage, int stars, int[] saved, string cpa)
	{
		Host.NewGame();
		SaveData.instance.data.stageStars = stored.ToList();
		WorldManager.SetStageNumber(stage);
		var log = new StringWriter();
		UnityEngine.Debug.output = log;
		// Appends for a new stage and raises an existing one: stage 4 with 2 appends to [3,2,1],
		// stage 2 with 3 raises its 2 to 3.
		StageModeManager.SaveStarData(stage, stars);
		// Loading back shows the list was saved, not only changed in memory.
		SaveData.instance.Load();
		Assert.Equal(saved, SaveData.instance.data.stageStars);
		// Only trimmed log lines containing "[CPA]" are compared; stage 5 after four 3-star stages
		// logs "[log] [CPA] 1", the other rows none.
		Assert.Equal(cpa == null ? new string[0] : new[] { "[log] [CPA] " + cpa }, log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Contains("[CPA]")));
	}
}
