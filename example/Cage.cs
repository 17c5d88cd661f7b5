// The host's cage ("Cage") and the achievement list of "StageSelect000" (the scenes' authored objects, which the
// fragment does not hold): the cage's buy window, the cat icons' template and the coupling button, the dress-up
// window with its category tabs and item template, the dress-up gacha window with its capsule, and the achievement
// frames' labels and buttons.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The cage's objects.</summary>
	static void BuildCageParts()
	{
		// One buy window serves all three of the cage's pay buttons (cat, dress capacity and
		// gacha). It is built first because PayButton stores it in each button.
		BuyDiamondWindow shop = BuildBuyWindow();

		// Root is created inactive so every field below is wired before Activate at the end shows
		// it and Awake runs. Activate's Fill then sets only fields still unset, so this wiring is
		// kept.
		GameObject root = New("CageManager", null, false);
		CageManager cage = root.AddComponent<CageManager>();
		// Make builds the window under root and fills it. It then moves the text label into the
		// shown part and closes that part, so the description starts hidden.
		cage.descriptionWindow = (MessageWindow)Make(typeof(MessageWindow), "DescriptionWindow", root, 0);
		// The buttons sit under the window's shown part, so they appear only while the description
		// is open.
		Transform buttons = (cage.descriptionButtons = New("DescriptionButtons", cage.descriptionWindow.window.transform)).transform;
		cage.catSelectWindow.catBuyButton = Label(New("CatBuyButton", buttons), "Buy").AddComponent<Cross.Android.BillingControllerCustom>();
		cage.catSelectWindow.diamondButton = PayButton("CatDiamondButton", buttons, shop, BuyDiamondButton.ItemType.Cat22, "Buy with cat food");
		cage.catSelectWindow.valueLabel = New("valueLabel", buttons).AddComponent<UILabel>();
		StageButton("DescriptionCloseButton", "Close", cage.descriptionWindow.window.transform, (cage.descriptionWindow.gameObject, "Close"));
		cage.achieveNewSprite = Label(New("AchieveNew", root.transform), "NEW achievement");
		// There are three finger sprites, so dressFingerList indexes 0 to 2.
		for (int i = 0; i < 3; i++) cage.dressFingerList.Add(Sprite("DressFinger" + i, root.transform, "finger").gameObject);
		cage.catIconPrefab = CatIconTemplate(root.transform);
		StageButton("CouplingModeButton", "Coupling", root.transform, (root, "ChangeCouplingMode"));
		// This must come after the cat icon template and buttons exist. Fields left null here are
		// filled generically by Activate.
		Activate(root);

		GameObject dress = New("DressUpWindow", null, false);
		DressUpWindow dressWindow = dress.AddComponent<DressUpWindow>();
		dressWindow.cageManager = cage;
		// The preview hamster is shown at once, while the item template's hamster below stays
		// inactive.
		dressWindow.hamsterAnimation = Hamster("Preview", dress.transform, true);
		dressWindow.dressCapacityPlusButton = PayButton("DressCapacityButton", dress.transform, shop, BuyDiamondButton.ItemType.DressCapacity, "+1 slot");
		// Labels are added in enum order, so index i of categoryNewList belongs to
		// (DressUp.Type)i.
		for (int i = 0; i < (int)DressUp.Type.Max; i++) dressWindow.categoryNewList.Add(Label(New("New" + (DressUp.Type)i, dress.transform), "NEW " + (DressUp.Type)i));
		for (int i = 0; i < (int)DressUp.Type.Max; i++)
			StageButton("DressTab" + (DressUp.Type)i, ((DressUp.Type)i).ToString(), dress.transform, (dress, "ChangeCategory")).GetComponent<TouchMessage>().sendObjects[0].stringParam = ((DressUp.Type)i).ToString();
		GameObject template = New("DressUpItem", dress.transform, false);
		DressUpItem item = dressWindow.itemPrefab = template.AddComponent<DressUpItem>();
		item.hamsterAnimation = Hamster("Hamster", template.transform, false);
		item.itemSprite = Sprite("itemSprite", template.transform, "dress_item");
		item.checkSprite = Sprite("checkSprite", template.transform, "check");
		item.checkSprite.gameObject.SetActive(false);
		item.newSprite = Label(New("newSprite", template.transform), "NEW");
		// The send targets the template itself, so a copy made from it targets that copy, because
		// Unity remaps references inside a cloned hierarchy.
		template.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = template, methodName = "Click" });
		// Activate runs the template's Awake; it is then hidden again so only its copies show.
		Activate(template);
		template.SetActive(false);
		Activate(dress);

		GameObject gachaObject = New("Gacha", null, false);
		GachaTest gacha = gachaObject.AddComponent<GachaTest>();
		MessageWindow message = (MessageWindow)Make(typeof(MessageWindow), "GachaWindow", gachaObject, 0);
		Transform w = message.window.transform;
		// Set writes private fields by reflection. A misspelt name makes GetField return null, and
		// SetValue then throws.
		Set(gacha, "messageWindow", message);
		Set(gacha, "dressUpLabel", New("dressUpLabel", w).AddComponent<UILabel>());
		gacha.priceLabelDress = New("priceLabelDress", w).AddComponent<UILabel>();
		gacha.payItemSpriteDress = Sprite("payItemSpriteDress", w, "");
		gacha.gachaFree = Sprite("gachaFree", w, "gacha_free");
		gacha.ticketDressSprite = Sprite("ticketDressSprite", w, "dress_ticket");
		gacha.ticketDressNumLabel = New("ticketDressNumLabel", gacha.ticketDressSprite.transform).AddComponent<UILabel>();
		// Three ball sprites are created with no sprite name.
		for (int i = 0; i < 3; i++) gacha.ballSpriteList.Add(Sprite("Ball" + i, w, ""));
		gacha.dressUpButton = PayButton("DressUpGachaButton", w, shop, BuyDiamondButton.ItemType.DressUpGacha, "Draw");
		// After a successful purchase, TouchStart is called on the gacha object with the given
		// string argument.
		gacha.dressUpButton.buySccessMethodList.Add(new CallMethod(gachaObject, "TouchStart", "2"));
		StageButton("CloseGachaButton", "Close", w, (message.gameObject, "Close"));
		// the capsule animation and the prize it shows; a tap on it skips
		GameObject capsule = New("Capsule", gachaObject.transform);
		Set(gacha, "gachaAnimator", capsule.AddComponent<Animator>());
		capsule.AddComponent<UISprite>().spriteName = "capsule";
		gacha.ballSprite = Sprite("ballSprite", capsule.transform, "");
		Set(gacha, "gachaItemSprite", Sprite("gachaItemSprite", capsule.transform, ""));
		Set(gacha, "gachaItemNum", New("gachaItemNum", capsule.transform).AddComponent<UILabel>());
		Set(gacha, "dressUpItem", New("dressUpItem", capsule.transform));
		gacha.newSprite = Label(New("newSprite", capsule.transform), "NEW");
		capsule.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = gachaObject, methodName = "TouchSkipObject" });
		gacha.hamsterAnimation = Hamster("GachaHamster", gachaObject.transform, false);
		// CageManager is also a shared type that Fill would look up, but here it is set directly
		// to this cage.
		Set(gacha, "cageManager", cage);
		// Activate happens only after the capsule and every private field are set, so GachaTest's
		// Awake sees them.
		Activate(gachaObject);
		// The opening button is a separate root object, active from creation, that sends to the
		// gacha object.
		StageButton("GachaButton", "Dress-up gacha", null, (gachaObject, "OpenCollectionRouletteWindow"));
	}

	/// <summary>Fills the achievement frames' template and the reward window (after the AchieveManager is built).</summary>
	static void WireAchieves(AchieveManager manager)
	{
		// This is called after Activate, so Fill has already created the frame's labels, sprite
		// and button read here.
		AchieveBase frame = manager.framePrefab;
		frame.clearLabel.text = "達成";
		frame.frameSprite.spriteName = "achieve_frame";
		// Putting the label under the get button makes it show and hide with that button.
		frame.getButtonLabel.transform.parent = frame.getButton.transform;
		frame.getButtonLabel.text = "受け取る";
		// The item sprite moves into the reward window's shown part, so it appears only while that
		// window is open.
		manager.getItemSprite.transform.parent = manager.getItemWindow.window.transform;
		manager.getItemWindow.text = "GET!";
		StageButton("GetItemOkButton", "OK", manager.getItemWindow.window.transform, (manager.getItemWindow.gameObject, "Close"));
	}

	/// <summary>The cat icons' template (hidden): CageManager makes an icon per cat from it.</summary>
	static CatIcon CatIconTemplate(Transform parent)
	{
		GameObject go = New("CatIcon", parent, false);
		CatIcon icon = go.AddComponent<CatIcon>();
		// The CatManager and its sprite sit on a child named "Cat", separate from the icon's own
		// sprites.
		icon.catManager = New("Cat", go.transform).AddComponent<CatManager>();
		icon.catManager.catSprite = Sprite("catSprite", icon.catManager.transform, "");
		icon.iconSprite = Sprite("iconSprite", go.transform, "");
		icon.lockSprite = Sprite("lockSprite", go.transform, "lock");
		icon.heartSprite = Sprite("heartSprite", go.transform, "heart");
		// The send targets the icon itself, so each copy of the icon receives its own SelectCat.
		go.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = go, methodName = "SelectCat" });
		Activate(go);
		// The template stays hidden after its Awake; only copies are shown.
		go.SetActive(false);
		return icon;
	}

	/// <summary>A hamster preview: its body and a dress sprite per slot (DressUp.Type order).</summary>
	static HamsterAnimation Hamster(string name, Transform parent, bool active)
	{
		// Activate is never called here, so Fill does not run, and only the listed fields are set.
		GameObject go = New(name, parent, false);
		HamsterAnimation hamster = go.AddComponent<HamsterAnimation>();
		Sprite("Body", go.transform, "hamster");
		// dressSpriteList is built in DressUp.Type order, so index i holds the slot for
		// (DressUp.Type)i; the body sprite is not stored.
		for (int i = 0; i < (int)DressUp.Type.Max; i++) hamster.dressSpriteList.Add(Sprite("Dress" + (DressUp.Type)i, go.transform, ""));
		// With active false, Awake is deferred until something shows the hamster.
		go.SetActive(active);
		return hamster;
	}

	static BuyDiamondButton PayButton(string name, Transform parent, BuyDiamondWindow window, BuyDiamondButton.ItemType type, string caption)
	{
		GameObject go = New(name, parent, false);
		// The caption label shares the object with the button.
		go.AddComponent<UILabel>().text = caption;
		BuyDiamondButton button = go.AddComponent<BuyDiamondButton>();
		button.buyDiamondWindow = window;
		button.itemType = type;
		Activate(go);
		return button;
	}

	static UISprite Sprite(string name, Transform parent, string spriteName)
	{
		UISprite sprite = New(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		// MainManager.instance is dereferenced without a check, so the Start scene's Main must
		// already exist.
		sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
		return sprite;
	}
}
