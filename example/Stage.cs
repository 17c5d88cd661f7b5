// The host's parts of the "Stage" scene (the authored scene is not in the fragment): the stage's windows with their
// labels and buttons inside the shown part (each button's TouchMessage sends to the stage as the scene's buttons do),
// the banners and effects hidden until the play shows them, the star marks on the gauge and the debug buttons.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds what the stage's code looks up, before the stage object is shown (the rest is filled generically).</summary>
	static void BuildStageParts(GameObject root, StageModeManager stage, BlockManager blocks)
	{
		Transform r = root.transform;
		blocks.moves5LeftObject = Label(New("Moves5Left", r, false), "5 moves left!");

		stage.score.label = New("Score", r).AddComponent<UILabel>();
		stage.timeInfLabel = Label(New("TimeInfinite", r), "∞").GetComponent<UILabel>();

		// the gauge's marks: star1's x and star2's y are the radii of the arc InitStarGauge places them on
		stage.starGauge = New("StarGauge", r);
		stage.starGaugeSprite = New("Gauge", stage.starGauge.transform).AddComponent<UISprite>();
		stage.star1 = Sprite(New("Star1", stage.starGauge.transform), "star_mark");
		stage.star1.transform.localPosition = new Vector3(-100, 0, 0);
		stage.star2 = Sprite(New("Star2", stage.starGauge.transform), "star_mark");
		stage.star2.transform.localPosition = new Vector3(0, 100, 0);
		stage.star3 = Sprite(New("Star3", stage.starGauge.transform), "star_mark");
		stage.starParticle1 = Label(New("Star1Reached", stage.starGauge.transform, false), "*");
		stage.starParticle2 = Label(New("Star2Reached", stage.starGauge.transform, false), "**");
		stage.starParticle3 = Label(New("Star3Reached", stage.starGauge.transform, false), "***");

		// the other goals' icons, each with its count (UpdateMission shows those the stage has)
		foreach (string icon in new[] { "clearBlockA", "clearBlockB", "clearBlockC", "plateIcon", "enemyIcon", "flowerIcon", "ribbonIcon", "loopPlateIcon", "cloverIcon" })
		{
			GameObject go = New(icon, r);
			Set(stage, icon, go);
			Set(stage, icon.Replace("Icon", "") + "RestLabel", New("Count", go.transform).AddComponent<UILabel>());
		}

		// banners and effects, hidden until the play shows them
		stage.turnEndSprite = New("TurnEnd", r, false).AddComponent<UISprite>();
		stage.gameOverSprite = New("GameOver", r, false).AddComponent<UISprite>();
		stage.continueFillter = New("Fillter", r, false).AddComponent<UISprite>();
		stage.catClearLogo = New("ClearLogo", r, false).AddComponent<UISprite>();
		stage.plusScoreLabel = New("PlusScore", r, false).AddComponent<UILabel>();

		stage.menuButton = StageButton("MenuButton", "Menu", r, (root, "OpenMenuWindow")).AddComponent<UISprite>();
		MessageWindow menu = stage.menuWindow = StageWindow("MenuWindow", r);
		StageButton("MenuCloseButton", "Close", menu.window.transform, (menu.gameObject, "Close"), (root, "StopFinishWindowClose"));
		// its scene (stage select) is set by InitBackButton
		stage.backButtons = new List<TouchMessage> { StageButton("MenuBackButton", "Stage select", menu.window.transform, (root, "StopFinish")).GetComponent<TouchMessage>() };

		MessageWindow cont = stage.continueWindow = StageWindow("ContinueWindow", r);
		GameObject yes = StageButton("ContinueButton", null, cont.window.transform, (root, "Continue"));
		stage.continueYesLabel = yes.GetComponent<UILabel>();
		stage.yesBackground = yes.AddComponent<UISprite>();
		// giving up: OpenGameOver marks the game over, GameOverAnimation then shows its banner and window
		stage.continueNoLabel = StageButton("GiveUpButton", null, cont.window.transform, (root, "OpenGameOver"), (root, "GameOverAnimation")).GetComponent<UILabel>();
		stage.restContinueSprite = Sprite(New("RestContinue", cont.window.transform), "continue").GetComponent<UISprite>();
		stage.restContinueLabel = New("RestContinueLabel", stage.restContinueSprite.transform).AddComponent<UILabel>();
		stage.onceLabel = New("Once", cont.window.transform, false).AddComponent<UILabel>();
		// without a ticket Continue buys one: the normal ticket (an event stage asks for the event one)
		stage.continueTicketBillingControllerCustom = yes.AddComponent<Cross.Android.BillingControllerCustom>();
		stage.continueTicketBillingControllerCustom.BillingProductId = Cross.Android.BillingProductId.continueticket;

		// the result: closed and hidden until a clear or a game over opens it
		GameObject resultObject = New("ResultWindow", r, false);
		ResultWindow result = stage.resultWindow = resultObject.AddComponent<ResultWindow>();
		result.window = resultObject.AddComponent<MessageWindow>();
		Transform w = (result.window.window = New("Window", resultObject.transform, false)).transform;
		result.window.textLabel = New("Text", w).AddComponent<UILabel>();
		result.resultLogo = New("ResultLogo", w).AddComponent<UISprite>();
		GameObject next = StageButton("RetryButton", "Map", w, (root, "Retry"));
		result.retryLogo = next.AddComponent<UISprite>();
		stage.resultEndButtonList = new List<GameObject> { next, StageButton("RetrySameStageButton", "Retry", w, (root, "RetrySameStage")),
			StageButton("StageBackButton", "Stage select", w, (root, "StageBack")) };
		stage.starManager = New("ResultStars", w).AddComponent<StarManager>();
		for (int i = 0; i < 3; i++) stage.starManager.stars.Add(New("ResultStar" + (i + 1), stage.starManager.transform).AddComponent<UISprite>());
		stage.recordLabel = New("Record", w, false).AddComponent<UILabel>();
		stage.bestRecordLabel = New("BestRecord", w, false).AddComponent<UILabel>();
		stage.levelMeter = Activate(New("LevelMeter", w, false), typeof(LevelMeter)).GetComponent<LevelMeter>();
		stage.levelMeter.gameObject.SetActive(false);

		GameObject levelUp = New("LevelUp", r, false);
		stage.levelUpManager = levelUp.AddComponent<LevelUpManager>();
		stage.levelUpManager.window = New("Window", levelUp.transform, false);
		stage.levelUpManager.levelLabel = New("Level", stage.levelUpManager.window.transform).AddComponent<UILabel>();
		StageButton("LevelUpCloseButton", "OK", stage.levelUpManager.window.transform, (levelUp, "Close"));
		levelUp.SetActive(true);

		GameObject unlock = New("Unlock", r, false);
		stage.unlockManager = unlock.AddComponent<UnlockManager>();
		stage.unlockManager.window = New("Window", unlock.transform, false);
		stage.unlockManager.catManager = Activate(New("NewCat", stage.unlockManager.window.transform, false), typeof(CatManager)).GetComponent<CatManager>();
		StageButton("UnlockCloseButton", "OK", stage.unlockManager.window.transform, (unlock, "Close"));
		Activate(unlock);

		GameObject mission = New("MissionWindow", r, false);
		stage.missionWindow = mission.AddComponent<MissionWindow>();
		stage.missionWindow.window = New("Window", mission.transform, false);
		StageButton("MissionCloseButton", "OK", stage.missionWindow.window.transform, (mission, "Close"));
		mission.SetActive(true);

		// the share panel, shown with the result buttons after a clear; "not installed" shows in its error window
		stage.social = New("Social", r);
		GameObject share = New("ShareButton", stage.social.transform, false);
		stage.snsButton = share.AddComponent<NormalTweetButton>();
		stage.snsButton.errorWindow = StageWindow("ErrorWindow", share.transform);
		stage.snsButton.errorLabel = stage.snsButton.errorWindow.textLabel;
		StageButton("ErrorCloseButton", "OK", stage.snsButton.errorWindow.window.transform, (stage.snsButton.errorWindow.gameObject, "Close"));
		Activate(share);

		GameObject debug = New("Debug", r);
		StageButton("ClearForcingButton", "Clear", debug.transform, (root, "ClearForcing"));
		StageButton("GameOverForcingButton", "Game over", debug.transform, (root, "GameOverForcing"));
		Set(stage, "debug", debug);

		// the stage's buy window (every BuyDiamondButton of the scene opens it); the life button sells lives
		BuildBuyWindow();
		stage.lifeBuyButton = Activate(New("LifeBuyButton", r, false), typeof(BuyDiamondButton)).GetComponent<BuyDiamondButton>();
		stage.lifeBuyButton.itemType = BuyDiamondButton.ItemType.LifeUp;
	}

	/// <summary>The blocks' prefab (hidden): the moving part with the colour and mark sprites, the background and the particle.</summary>
	static Block BlockBase(Transform parent)
	{
		Block block = New("BlockBase", parent, false).AddComponent<Block>();
		block.moveObject = New("Move", block.transform);
		block.background = New("Background", block.transform).AddComponent<UISprite>();
		block.background.depth = 1;
		block.sprite = New("Sprite", block.moveObject.transform).AddComponent<UISprite>();
		block.sprite.depth = 2;
		block.hideSprite = New("Hide", block.moveObject.transform).AddComponent<UISprite>();
		block.hideSprite.depth = 3;
		block.bonusParticle = New("Particle", block.transform).AddComponent<ParticleSystem>();
		block.bonusParticle.gameObject.AddComponent<Renderer>();
		return block;
	}

	/// <summary>A window: its shown part ("Window", closed) holds its text.</summary>
	static MessageWindow StageWindow(string name, Transform parent)
	{
		MessageWindow window = New(name, parent).AddComponent<MessageWindow>();
		window.window = New("Window", window.transform, false);
		window.textLabel = New("Text", window.window.transform).AddComponent<UILabel>();
		return window;
	}

	/// <summary>A button showing its caption, whose TouchMessage sends each method to its target in turn.</summary>
	static GameObject StageButton(string name, string caption, Transform parent, params (GameObject target, string method)[] sends)
	{
		GameObject go = Label(New(name, parent), caption);
		TouchMessage touch = go.AddComponent<TouchMessage>();
		foreach (var send in sends) touch.sendObjects.Add(new TouchMessage.SendObject { sendObject = send.target, methodName = send.method });
		return go;
	}

	static GameObject Sprite(GameObject go, string spriteName)
	{
		go.AddComponent<UISprite>().spriteName = spriteName;
		return go;
	}
}
