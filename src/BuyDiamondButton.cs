/*
 * Defines the shop catalogue and a button component that opens a purchase window for one catalogue
 * entry and grants that entry once the purchase succeeds. Each ItemType value is an index into the
 * static itemList, whose entries hold display texts, sprite and atlas names, currency, price,
 * grant amount and a BuyDiamondWindow category. On click, OpenBuyWindow copies the chosen entry
 * and this button's callback lists into its BuyDiamondWindow, putting BuySccessItem at the front
 * of the success list, and then either opens the window or starts buying at once. BuySccessItem
 * grants the item through AddItem, which updates SaveData counters or inserts a database item
 * according to the category, sends a purchase log, and then saves. The static helpers read prices,
 * currency names, descriptions and owned counts from the same list and from SaveData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダイアモンド購入ボタンコンポーネント.
/// </summary>
public class BuyDiamondButton : MonoBehaviour {
	/// <summary>
	/// アイテムの種類
	/// </summary>
	public enum ItemType{
		/// <summary>
		/// Every value is used directly as an index into itemList, so the enum and the list must
		/// stay in the same order: ContinueTicket is entry 0, LifeUp entry 1, and so on down to
		/// Max, which selects the final dummy entry. Inserting a value here without inserting a
		/// list entry at the same position shifts every later item onto the wrong price, text and
		/// category.
		/// </summary>
		ContinueTicket,		// コンティニューチケット
		LifeUp,				// ライフポイントUP
		/// <summary>
		/// Hammer, Rainbow, Slow, Bomb and Cross select the three-pack entries, with addNum 3 and
		/// prices 9, 9, 6, 6 and 6. The matching values ending in One further down select single
		/// entries of the same categories, priced 3, 3, 2, 2 and 2.
		/// </summary>
		Hammer,				// ハンマー
		Rainbow,			// レインボー
		/// <summary>
		/// LifeLimitPlus raises the stored life limit by its addNum of 3 and refills the same
		/// number of lives; AddItem returns the new limit rather than the life count.
		/// </summary>
		LifeLimitPlus,		// ライフ上限Up＋３
		Slow,				// スロー
		Bomb,				// ボム
		Cross,				// 十字ブロック
		/// <summary>
		/// StagePlayUnlock uses the StageUnlock category; its grant goes through AddPlayLockStage
		/// rather than a counter, and its purchase log is sent from AddItem instead of from
		/// BuySccessItem.
		/// </summary>
		StagePlayUnlock,
		EventContinueTicket,	// イベント用コンティニューチケット
		/// <summary>
		/// The single versions share sprites and categories with the three-pack items above but
		/// have addNum 1, so buying one adds a single use to the same SaveData counter.
		/// </summary>
		HammerOne,			// ねこじゃらし
		RainbowOne,			// レインボー
		SlowOne,
		BombOne,
		CrossOne,
		/// <summary>
		/// MovePlus, Shuffle and Exchange each add 1 to their own SaveData counter. Skill has an
		/// entry and a price, but AddItem has no case for its category, so its grant changes no
		/// value in this component and returns -1.
		/// </summary>
		MovePlus,			// 残り回数プラス
		Shuffle,			// シャッフル
		Skill,				// スキル再使用
		Exchange,			// ブロック交換
		/// <summary>
		/// The DressUpGacha entry leaves addNum at 0 and names the atlas "Item", which SetAtlas
		/// does not match, so its sprite is looked up in the normal atlas. When
		/// GachaTest.TicketUseDress is set at grant time, its purchase is logged with payment type
		/// 1.
		/// </summary>
		DressUpGacha,		// きせかえ
		DressCapacity,		// きせかえ装備数＋１
		/// <summary>
		/// CatCapacity2 to CatCapacity12 are eleven tiers of the same +1 cat capacity grant, priced
		/// 5, 10, 15, 20, 25, 30, 35, 50, 65, 90 and 130 in order; the tier a button sells is
		/// chosen only by setting its itemType.
		/// </summary>
		CatCapacity2,		// ネコちゃんの数＋１
		CatCapacity3,
		CatCapacity4,
		CatCapacity5,
		CatCapacity6,
		CatCapacity7,
		CatCapacity8,
		CatCapacity9,
		CatCapacity10,
		CatCapacity11,
		CatCapacity12,
		/// <summary>
		/// BabyCapacity adds its addNum of 5 to babyCatCapacityCurrent and makes no CPA call.
		/// </summary>
		BabyCapacity,		// 子猫ちゃんの数＋５
		/// <summary>
		/// The CouplingShortening entry leaves addNum at 0. Its grant runs BuySuccessCoupling,
		/// which sends the log itself and then calls InitCouplingCat, so BuySccessItem skips its
		/// own log for this type.
		/// </summary>
		CouplingShortening,	// 短縮
		/// <summary>
		/// Cat22 is the only entry in the Cat category. Its addNum of 22 is both the number passed
		/// to GetAtlas in SetAtlas and the item number stored by InsertDataItem.
		/// </summary>
		Cat22,
		/// <summary>
		/// From Bed1 to Slide5 each entry is a furniture item in the Shop atlas whose addNum is its
		/// number within its category, for example Bed7 has addNum 7; AddItem stores it in the item
		/// database under the matching ORM category instead of raising a counter.
		/// </summary>
		Bed1,				// ベッド１
		Bed2,
		Bed3,
		Bed4,
		Bed5,
		Bed6,
		Bed7,
		Bed8,
		Bed9,
		Bed10,
		Bed11,
		Bowl1,				// エサ入れ１
		Bowl2,
		Bowl3,
		Bowl4,
		Bowl5,
		Bowl6,
		Bowl7,
		Bowl8,
		Bowl9,
		Board1,				// 爪とぎ１
		Board2,
		Board3,
		Board4,
		Board5,
		Board6,
		Board7,
		Board8,
		Board9,
		Board10,
		Board11,
		Board12,
		Floor1,				// 床１
		Floor2,
		Floor3,
		Floor4,
		Curtain1,			// カーテン１
		Curtain2,
		Curtain3,
		Curtain4,
		Curtain5,
		Food1,				// 餌１
		Food2,
		Food3,
		Food4,
		Food5,
		Food6,
		Food7,
		Wall1,				// 壁紙１
		Wall2,
		Wall3,
		Wall4,
		Window1,			// 窓１
		Window2,
		Window3,
		Window4,
		Window5,
		Mat1,				// マット１
		Mat2,
		Mat3,
		Mat4,
		Mat5,
		Mat6,
		Mat7,
		Mat8,
		Mat9,
		/// <summary>
		/// The Dangle entries are titled as stands in the list and use the Dangle category, which
		/// is separate from the Stand values further down that use the Stand category.
		/// </summary>
		Dangle1,			// スタンド１
		Dangle2,
		Dangle3,
		Dangle4,
		Dangle5,
		Dangle6,
		Dangle7,
		Dangle8,
		Dangle9,
		Toy1,				// オモチャ
		Toy2,
		Toy3,
		Toy4,
		Toy5,
		Toy6,
		Toy7,
		Toy8,
		Toy9,
		/// <summary>
		/// EventShop1 to EventShop10 are priced in EventCoin and reuse the Board, Bowl, Dangle,
		/// Food, Mat and Toy categories, with addNum continuing each category's numbering: the
		/// first is board 13, the next two are bowls 10 and 11, and the last three are toys 10 to
		/// 12.
		/// </summary>
		EventShop1,
		EventShop2,
		EventShop3,
		EventShop4,
		EventShop5,
		EventShop6,
		EventShop7,
		EventShop8,
		EventShop9,
		EventShop10,
		Ball1,
		Ball2,
		Ball3,
		Ball4,
		Ball5,
		Stand1,
		Stand2,
		Stand3,
		Stand4,
		Stand5,
		Sofa1,
		Sofa2,
		Sofa3,
		Sofa4,
		Sofa5,
		Slide1,
		Slide2,
		Slide3,
		Slide4,
		Slide5,

		/// <summary>
		/// Max indexes the last list entry, a dummy with category None and price 100; AddItem has
		/// no case for None, so granting it changes nothing and returns -1.
		/// </summary>
		Max,
	}

	/// <summary>
	/// 通貨の種類
	/// </summary>
	public enum CurrencyType
	{
		/// <summary>
		/// Diamond is the default value of Item.currency, so every entry that does not set currency
		/// is priced in Diamond.
		/// </summary>
		Diamond,
		Coin,
		/// <summary>
		/// EventCoin prices the ten EventShop entries; its balance is read from eventCoinNum.
		/// </summary>
		EventCoin,
		/// <summary>
		/// Hamster shares Diamond's value, so every switch over CurrencyType treats it exactly as
		/// Diamond, and it cannot get a case of its own next to Diamond without a duplicate case
		/// label compile error.
		/// </summary>
		Hamster = Diamond,
	}

	/// <summary>
	/// Serializable lets Unity show and store Item values in the inspector, but the catalogue
	/// itself is the static itemList, which Unity does not serialize, so changes to prices or texts
	/// have to be made in code.
	/// </summary>
	[System.Serializable]
	public class Item
	{
		/// <summary>
		/// Both language versions of the title and text are copied to the window; the static
		/// description helpers pick one by the current language. Texts may contain \n line breaks,
		/// which GetDescriptionTextNonNewLine removes.
		/// </summary>
		public string	titleJP;			// JPタイトル
		public string 	titleEN;			// ENタイトル
		public string	textJP;				// JPテキスト
		public string 	textEN;				// ENテキスト
		/// <summary>
		/// The sprite name is assigned to the window's sprite only after SetAtlas has chosen the
		/// atlas from itemAtlasName and category.
		/// </summary>
		public string	itemSpriteName;		// アイテム画像スプライト名
		/// <summary>
		/// SetAtlas recognises only "Shop" and "Animetion"; any other value, including an empty
		/// string, falls through to the Cat category check and then to the normal atlas.
		/// </summary>
		public string	itemAtlasName;		// アイテム画像アトラス名
		/// <summary>
		/// Left unset this is Diamond; the purchase log reads the balance and currency id of this
		/// currency.
		/// </summary>
		public CurrencyType currency;		// 通貨
		/// <summary>
		/// Price in units of the entry's currency; it is shown on buttons and added back to the
		/// current balance to log the balance before the purchase.
		/// </summary>
		public int		itemPrice;			// 価値
		/// <summary>
		/// For counter items this is the amount granted per purchase; for the Cat and furniture
		/// entries it is the item number within its category, and for the Cat entry also the atlas
		/// number. Entries that do not set it have 0.
		/// </summary>
		public int		addNum;				// 増加量
		/// <summary>
		/// Selects the AddItem branch that grants the item and, for Cat and furniture, the ORM
		/// category it is stored under by a fixed offset.
		/// </summary>
		public BuyDiamondWindow.Category category;	// カテゴリ
	}

	/// <summary>
	/// 日本語の価格表示の末尾
	/// </summary>
	private const string PriceJP2 = "個と交換";
	// アイテムタイプ
	public ItemType itemType;
	
	/// <summary>
	/// アイテムリスト
	/// </summary>
	public static readonly List<Item> itemList = new List<Item>()
	{
		new Item(){titleJP = "コンティニューチケット", titleEN = "ContinueTicket",		textJP = "+5回動かせる\nチケットです", 				textEN = "It is the ticket to move five more times",
				itemSpriteName = "continue",		itemAtlasName = string.Empty,			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.ContinueTicket},
		new Item(){titleJP = "ライフポイントx5", 	titleEN = "LifePoint x5",			textJP = "ステージに挑戦するためのポイントです",  	textEN = "It is a point of order to challenge the stage",
				itemSpriteName = "life",			itemAtlasName = string.Empty,			itemPrice = 5, addNum = 5, category = BuyDiamondWindow.Category.LifeUp},
		new Item(){titleJP = "ねこじゃらし x3", 	titleEN = "Setaria x3",				textJP = "好きな場所のブロックを\n一つ破壊できます",  	textEN = "You can destroy one block",
				itemSpriteName = "sword",			itemAtlasName = string.Empty,			itemPrice = 9, addNum = 3, category = BuyDiamondWindow.Category.Hammer},
		new Item(){titleJP = "レインボーブロック x3", titleEN = "RainbowBlock x3",		textJP = "一種類のブロックを\n全て消します", 			textEN = "I turn off all the blocks of one type",
				itemSpriteName = "block_19_1",		itemAtlasName = string.Empty,			itemPrice = 9, addNum = 3, category = BuyDiamondWindow.Category.Rainbow},
		new Item(){titleJP = "ライフ上限+3", 		titleEN = "LifeLimit+3",			textJP = "ライフ上限が増えます", 	textEN = "Life limit increases.",
				itemSpriteName = "add_life",		itemAtlasName = string.Empty,			itemPrice = 75, addNum = 3, category = BuyDiamondWindow.Category.LifeLimitPlus},
		new Item(){titleJP = "スローブロック x3", 	titleEN = "SlowBlock x3",			textJP = "スローになりMovesが\n減らなくなります", 		textEN = "Moves will not reduce it becomes slow",
				itemSpriteName = "block_21_1",		itemAtlasName = string.Empty,			itemPrice = 6, addNum = 3, category = BuyDiamondWindow.Category.Slow},
		new Item(){titleJP = "爆弾ブロック x3", 	titleEN = "BombBlock x3",			textJP = "消えると周りの\nブロックを巻き込みます", 		textEN = "The inclusion of the block around it disappears",
				itemSpriteName = "block_16_1",		itemAtlasName = string.Empty,			itemPrice = 6, addNum = 3, category = BuyDiamondWindow.Category.Bomb},
		new Item(){titleJP = "クロスブロック x3",	titleEN = "CrossBlock x3",			textJP = "十字にブロックを\n破壊します", 			textEN = "I will destroy the block to cross",
				itemSpriteName = "block_14_1",		itemAtlasName = string.Empty,			itemPrice = 6, addNum = 3, category = BuyDiamondWindow.Category.Cross},
		new Item(){titleJP = "ステージロック解除", 	titleEN = "StageUnlock",		textJP = "ステージのロックを解除します", 	textEN = "I will unlock the stage",
				itemSpriteName = "frame_6_lock",	itemAtlasName = string.Empty,			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.StageUnlock},
		new Item(){titleJP = "イベント用コンティニューチケット", titleEN = "EventContinueTicket",		textJP = "+5回動かせる\nイベント用チケットです", 		textEN = "It is the event ticket to move five more times",
				itemSpriteName = "continue_event",	itemAtlasName = string.Empty,			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.EventContinueTicket},
		new Item(){titleJP = "ねこじゃらし", titleEN = "Setaria",				textJP = "好きな場所のブロックを\n一つ破壊できます",  	textEN = "You can destroy one block",
				itemSpriteName = "sword",			itemAtlasName = string.Empty,			itemPrice = 3, addNum = 1, category = BuyDiamondWindow.Category.Hammer},
		new Item(){titleJP = "レインボーブロック", titleEN = "RainbowBlock",		textJP = "一種類のブロックを\n全て消します", 			textEN = "I turn off all the blocks of one type",
				itemSpriteName = "block_19_1",		itemAtlasName = string.Empty,			itemPrice = 3, addNum = 1, category = BuyDiamondWindow.Category.Rainbow},
		new Item(){titleJP = "スローブロック", 		titleEN = "SlowBlock",			textJP = "スローになりMovesが\n減らなくなります", 		textEN = "Moves will not reduce it becomes slow",
				itemSpriteName = "block_21_1",		itemAtlasName = string.Empty,			itemPrice = 2, addNum = 1, category = BuyDiamondWindow.Category.Slow},
		new Item(){titleJP = "爆弾ブロック", 		titleEN = "BombBlock",			textJP = "消えると周りの\nブロックを巻き込みます", 		textEN = "The inclusion of the block around it disappears",
				itemSpriteName = "block_16_1",		itemAtlasName = string.Empty,			itemPrice = 2, addNum = 1, category = BuyDiamondWindow.Category.Bomb},
		new Item(){titleJP = "クロスブロック",		titleEN = "CrossBlock",			textJP = "十字にブロックを\n破壊します", 			textEN = "I will destroy the block to cross",
				itemSpriteName = "block_14_1",		itemAtlasName = string.Empty,			itemPrice = 2, addNum = 1, category = BuyDiamondWindow.Category.Cross},
		new Item(){titleJP = "移動回数 +3",		titleEN = "Moves +3",			textJP = "+3回動かせるようになります", 			textEN = "It is the item to move three more times",
				itemSpriteName = string.Empty,		itemAtlasName = string.Empty,			itemPrice = 3, addNum = 1, category = BuyDiamondWindow.Category.MovePlus},
		new Item(){titleJP = "シャッフル",			titleEN = "Shuffle",			textJP = "ブロックの配置を\nシャッフル出来ます", 			textEN = "Shuffle the placement of the block",
				itemSpriteName = "shuffle",			itemAtlasName = string.Empty,			itemPrice = 2, addNum = 1, category = BuyDiamondWindow.Category.Shuffle},
		new Item(){titleJP = "スキル",				titleEN = "Skill",				textJP = "スキルが再使用可能になります。", 				textEN = "",
				itemSpriteName = "cat_face",		itemAtlasName = string.Empty,			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.Skill},
		new Item(){titleJP = "交換",				titleEN = "Exchange",			textJP = "2つの通常ブロックを\n交換出来ます。", 	textEN = "You can exchange the two general blocks.",
				itemSpriteName = "shuffle",			itemAtlasName = string.Empty,			itemPrice = 3, addNum = 1, category = BuyDiamondWindow.Category.Exchange},
		new Item(){titleJP = "", titleEN = "",		textJP = "きせかえ", 				textEN = "Dress up",
				itemSpriteName = "c_roulette_icon",	itemAtlasName = "Item",					itemPrice = 8, category = BuyDiamondWindow.Category.DressUpGacha},
		new Item(){titleJP = "きせかえ +1", 		titleEN = "Change +1", 			textJP = "きせかえをつけれる数が増えます", 		textEN = "Change possible num +1",
				itemSpriteName = "ribbon",			itemAtlasName = "Animetion",			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.DressCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 5, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 10, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 15, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 20, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 25, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 30, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 35, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 50, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 65, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 90, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "ネコちゃん +1",titleEN = "Cat Plus +1",		textJP = "ネコちゃんの出せる数が増えます。", 		textEN = "Cat will increase.",
				itemSpriteName = "block_8_1",		itemAtlasName = string.Empty,			itemPrice = 130, addNum = 1, category = BuyDiamondWindow.Category.CatCapacity},
		new Item(){titleJP = "子猫ちゃん +5",titleEN = "Kitten Plus +5",	textJP = "子猫ちゃんの上限数が増えます。", 		textEN = "Kitten will increase 5.",
				itemSpriteName = "block_8_1",	itemAtlasName = string.Empty,itemPrice = 5, addNum = 5, category = BuyDiamondWindow.Category.BabyCatCapacity},
		new Item(){titleJP = "時間短縮",titleEN = "Time crunch",			textJP = "子猫ちゃんがすぐ生まれます。", 			textEN = "Kitten is born immediately.",
				itemSpriteName = "block_8_1",	itemAtlasName = string.Empty,itemPrice = 5, category = BuyDiamondWindow.Category.CouplingShortening},
		new Item(){titleJP = "Cat22",				titleEN = "",		textJP = string.Empty, 				textEN = "",
				itemSpriteName = string.Empty,	itemAtlasName = string.Empty,itemPrice = 8, addNum = 22, category = BuyDiamondWindow.Category.Cat},
		new Item(){titleJP = "ベッド1",					titleEN = "Bed1",			textJP = "一般的な使いやすいベッド。\n寝心地はまぁそれなり。\n", 
			textEN = "一般的な使いやすいベッド。\n寝心地はまぁそれなり。\n",itemSpriteName = "shop_icon_bed_1",	itemAtlasName = "Shop",itemPrice = 5, addNum=1, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド2",					titleEN = "Bed2",			textJP = "初心者にもオススメ！\n周りがもふもふ素材で\nねこちゃんも大喜び！", 
			textEN = "初心者にもオススメ！\n周りがもふもふ素材で\nねこちゃんも大喜び！", itemSpriteName = "shop_icon_bed_2",	itemAtlasName = "Shop",  itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド3",					titleEN = "Bed3",			textJP = "猫耳を付けたシックなベッド。\nあっという間にセレブ気分。\n", 
			textEN = "猫耳を付けたシックなベッド。\nあっという間にセレブ気分。\n",itemSpriteName = "shop_icon_bed_3",	itemAtlasName = "Shop",  itemPrice = 10, addNum=3, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド4",					titleEN = "Bed4",			textJP = "猫鍋好き必見！\n手軽に猫鍋が出来ちゃう\n特別なベッド。むしろ鍋。", 
			textEN = "猫鍋好き必見！\n手軽に猫鍋が出来ちゃう\n特別なベッド。むしろ鍋。",itemSpriteName = "shop_icon_bed_4",	itemAtlasName = "Shop",  itemPrice = 12, addNum=4, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド5",					titleEN = "Bed5",			textJP = "かわいいクッション付き\nベッド。\n寝心地バツグン！", 
			textEN = "かわいいクッション付き\nベッド。\n寝心地バツグン！",itemSpriteName = "shop_icon_bed_5",	itemAtlasName = "Shop",  itemPrice = 15, addNum=5, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド6",					titleEN = "Bed6",			textJP = "背もたれ付きベッド。\nカバーが付いていて\nお手入れ簡単♪", 
			textEN = "背もたれ付きベッド。\nカバーが付いていて\nお手入れ簡単♪",itemSpriteName = "shop_icon_bed_6",	itemAtlasName = "Shop",  itemPrice = 18, addNum=6, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド7",					titleEN = "Bed7",			textJP = "下に絨毯が付いてより\n豪華になったベッド。\nバスゲット型。", 
			textEN = "下に絨毯が付いてより\n豪華になったベッド。\nバスゲット型。",itemSpriteName = "shop_icon_bed_7",	itemAtlasName = "Shop",  itemPrice = 20, addNum=7, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド8",					titleEN = "Bed8",			textJP = "通気性の良いスノコタイプ\nのベッド。\nぬいぐるみで夏を演出♪", 
			textEN = "通気性の良いスノコタイプ\nのベッド。\nぬいぐるみで夏を演出♪",itemSpriteName = "shop_icon_bed_8",	itemAtlasName = "Shop",  itemPrice = 20, addNum=8, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド9",					titleEN = "Bed9",			textJP = "お菓子型のふかふかベッド。\nねこちゃん達大興奮！\n中から良い香りが……？", 
			textEN = "お菓子型のふかふかベッド。\nねこちゃん達大興奮！\n中から良い香りが……？",itemSpriteName = "shop_icon_bed_9",	itemAtlasName = "Shop",  itemPrice = 20, addNum=9, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド10",					titleEN = "Bed10",			textJP = "大きなふんわりベッド。\n夏は布団の上で、冬は中に\n入ればぬくぬくです♪", 
			textEN = "大きなふんわりベッド。\n夏は布団の上で、冬は中に\n入ればぬくぬくです♪",itemSpriteName = "shop_icon_bed_10",itemAtlasName = "Shop",  itemPrice = 20, addNum=10, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "ベッド11",				titleEN = "Bed11",			textJP = "ハロウィン仕様のベッド。\nカボチャのぬいぐるみは\n頭にも被れちゃう♪", 
			textEN = "ハロウィン仕様のベッド。\nカボチャのぬいぐるみは\n頭にも被れちゃう♪",itemSpriteName = "shop_icon_bed_11",itemAtlasName = "Shop",  itemPrice = 25, addNum=11, category = BuyDiamondWindow.Category.Bed},
		new Item(){titleJP = "エサ入れ1", titleEN = "Bowl1",				textJP = "一般的な\n使いやすいエサ入れ。\n", 
			textEN = "一般的な\n使いやすいエサ入れ。\n",itemSpriteName = "shop_icon_bowl_1", itemAtlasName = "Shop", itemPrice = 5,addNum=1,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ2", titleEN = "Bowl2",				textJP = "ガラスの器になり、\nおしゃれ感UP！\n", 
			textEN = "ガラスの器になり、\nおしゃれ感UP！\n",itemSpriteName = "shop_icon_bowl_2", itemAtlasName = "Shop", 			  itemPrice = 5,addNum=2,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ3", titleEN = "Bowl3",				textJP = "猫耳の付いたエサ入れ。\nお顔もついてとてもキュート！\n", 
			textEN = "猫耳の付いたエサ入れ。\nお顔もついてとてもキュート！\n", itemSpriteName = "shop_icon_bowl_3", itemAtlasName = "Shop", 		itemPrice = 10,addNum=3,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ4", titleEN = "Bowl4",				textJP = "陶器でできたエサ入れ。\n和の雰囲気を感じる一品。\n", 
			textEN = "陶器でできたエサ入れ。\n和の雰囲気を感じる一品。\n",itemSpriteName = "shop_icon_bowl_4", itemAtlasName = "Shop", 			itemPrice = 12,addNum=4,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ5", titleEN = "Bowl5",				textJP = "アクセサリー付きの\nエサ入れ。おしゃれな\nねこちゃんにぴったり！", 
			textEN = "アクセサリー付きの\nエサ入れ。おしゃれな\nねこちゃんにぴったり！",itemSpriteName = "shop_icon_bowl_5", itemAtlasName = "Shop", 			itemPrice = 15,addNum=5,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ6", titleEN = "Bowl6",				textJP = "フリル付きのエサ入れ。\n食事中もねこちゃんたちの\n上品さを失いません。", 
			textEN = "フリル付きのエサ入れ。\n食事中もねこちゃんたちの\n上品さを失いません。",itemSpriteName = "shop_icon_bowl_6", itemAtlasName = "Shop", 			itemPrice = 18,addNum=6,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ7", titleEN = "Bowl7",				textJP = "編み込み型のエサ入れ。\n中は銀のボウルが入って\nいるので、ミルクもOK！", 
			textEN = "編み込み型のエサ入れ。\n中は銀のボウルが入って\nいるので、ミルクもOK！",itemSpriteName = "shop_icon_bowl_7", itemAtlasName = "Shop", 			itemPrice = 20,addNum=7,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ8", titleEN = "Bowl8",				textJP = "ツギハギ模様のエサ入れ。\nコウモリの装飾で\nハロウィンを演出！", 
			textEN = "ツギハギ模様のエサ入れ。\nコウモリの装飾で\nハロウィンを演出！", itemSpriteName = "shop_icon_bowl_8", itemAtlasName = "Shop", 		itemPrice = 25,addNum=8,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "エサ入れ9", titleEN = "Bowl9",				textJP = "透明感のあるガラス製の\nエサ入れ。\n高級感のある一品です。", 
			textEN = "透明感のあるガラス製の\nエサ入れ。\n高級感のある一品です。", itemSpriteName = "shop_icon_bowl_9", itemAtlasName = "Shop", 		itemPrice = 30,addNum=9,category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "爪とぎ1", titleEN = "Trimmer1",				textJP = "一般的な爪とぎ。\n使い心地はそこそこ。\n", 
			textEN = "一般的な爪とぎ。\n使い心地はそこそこ。\n",itemSpriteName = "shop_icon_board_1", itemAtlasName = "Shop",  itemPrice = 5,addNum=1,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ2", titleEN = "Trimmer2",				textJP = "まるくなって、\n可愛くなった爪とぎ。\nインテリアとしても。", 
			textEN = "まるくなって、\n可愛くなった爪とぎ。\nインテリアとしても。",itemSpriteName = "shop_icon_board_2", itemAtlasName = "Shop",  itemPrice = 10,addNum=2,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ3", titleEN = "Trimmer3",				textJP = "猫耳がついた爪とぎ。\n耳までしっかり爪がとげます！\n", 
			textEN = "猫耳がついた爪とぎ。\n耳までしっかり爪がとげます！\n",itemSpriteName = "shop_icon_board_3", itemAtlasName = "Shop",  itemPrice = 12,addNum=3,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ4", titleEN = "Trimmer4",				textJP = "フレームが木になって\n高級感漂う爪とぎ。\n頑丈な作りになっている。", 
			textEN = "フレームが木になって\n高級感漂う爪とぎ。\n頑丈な作りになっている。",itemSpriteName = "shop_icon_board_4", itemAtlasName = "Shop",  itemPrice = 15,addNum=4,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ5", titleEN = "Trimmer5",				textJP = "淵が金になった爪とぎ。\n鉄なので頑丈。\n豪華に見える。", 
			textEN = "淵が金になった爪とぎ。\n鉄なので頑丈。\n豪華に見える。",itemSpriteName = "shop_icon_board_5", itemAtlasName = "Shop",  itemPrice = 18,addNum=5,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ6", titleEN = "Trimmer6",				textJP = "リボン型爪とぎ。\n可愛いピンクで、\n女性に人気がある。", 
			textEN = "リボン型爪とぎ。\n可愛いピンクで、\n女性に人気がある。",itemSpriteName = "shop_icon_board_6", itemAtlasName = "Shop",  itemPrice = 20,addNum=6,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ7", titleEN = "Trimmer7",				textJP = "足のついた爪とぎ。\nネコちゃんが下からも\n爪とぎ出来ちゃう。", 
			textEN = "足のついた爪とぎ。\nネコちゃんが下からも\n爪とぎ出来ちゃう。",itemSpriteName = "shop_icon_board_7", itemAtlasName = "Shop",  itemPrice = 20,addNum=7,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ8", titleEN = "Trimmer8",				textJP = "星と虹のポップな爪とぎ。\n滑らないように\n下に滑り止めがついている。", 
			textEN = "星と虹のポップな爪とぎ。\n滑らないように\n下に滑り止めがついている。",itemSpriteName = "shop_icon_board_8", itemAtlasName = "Shop",  itemPrice = 20,addNum=8,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ9", titleEN = "Trimmer9",				textJP = "フリルマットが付いた\n爪とぎ。\n可愛らしさを演出できます。", 
			textEN = "フリルマットが付いた\n爪とぎ。\n可愛らしさを演出できます。",itemSpriteName = "shop_icon_board_9", itemAtlasName = "Shop",  itemPrice = 20,addNum=9,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ10", titleEN = "Trimmer10",				textJP = "がっちりした頑丈な作りの\n爪とぎ。側面部分でも\n研ぎ放題！", 
			textEN = "がっちりした頑丈な作りの\n爪とぎ。側面部分でも\n研ぎ放題！",itemSpriteName = "shop_icon_board_10",itemAtlasName = "Shop",  itemPrice = 20,addNum=10,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ11", titleEN = "Trimmer11",				textJP = "ビスケット模様の爪とぎ。\n爪をとぐより側面をかじり\nに来てしまいそう。", 
			textEN = "ビスケット模様の爪とぎ。\n爪をとぐより側面をかじり\nに来てしまいそう。",itemSpriteName = "shop_icon_board_11",itemAtlasName = "Shop",  itemPrice = 20,addNum=11,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "爪とぎ12", titleEN = "Trimmer12",				textJP = "四隅にロウソク型の明りが\n付いた爪とぎ。\n暗闇でも見つけられます。", 
			textEN = "四隅にロウソク型の明りが\n付いた爪とぎ。\n暗闇でも見つけられます。",itemSpriteName = "shop_icon_board_12",itemAtlasName = "Shop",  itemPrice = 25,addNum=12,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "床1", titleEN = "Floor1",						textJP = "一般的なフローリング\n多少キズが目立つ\n", 
			textEN = "一般的なフローリング\n多少キズが目立つ\n",itemSpriteName = "shop_icon_floor_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Floor},
		new Item(){titleJP = "床2", titleEN = "Floor2",						textJP = "ダークブラウンの床。\n落ち着いた大人の\n雰囲気を演出してくれる。", 
			textEN = "ダークブラウンの床。\n落ち着いた大人の\n雰囲気を演出してくれる。",itemSpriteName = "shop_icon_floor_2",	itemAtlasName = "Shop", itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Floor},
		new Item(){titleJP = "床3", titleEN = "Floor3",						textJP = "ふわふわのカーペット。\nふわふわなのでねこちゃんも\n思わず床で寝ちゃうかも！？", 
			textEN = "ふわふわのカーペット。\nふわふわなのでねこちゃんも\n思わず床で寝ちゃうかも！？",itemSpriteName = "shop_icon_floor_3",itemAtlasName = "Shop", itemPrice = 10, addNum=3,category = BuyDiamondWindow.Category.Floor},
		new Item(){titleJP = "床4", titleEN = "Floor4",						textJP = "和の心、畳。\n落ち着きのある一時を。\n鍋や陶器との相性が最高。", 
			textEN = "和の心、畳。\n落ち着きのある一時を。\n鍋や陶器との相性が最高。",itemSpriteName = "shop_icon_floor_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Floor},
		new Item(){titleJP = "カーテン1", titleEN = "Curtain1",						textJP = "標準的なカーテン。\nシンプルなデザイン。\n", 
			textEN = "標準的なカーテン。\nシンプルなデザイン。\n",itemSpriteName = "shop_icon_curtain_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Curtain},
		new Item(){titleJP = "カーテン2", titleEN = "Curtain2",						textJP = "少し大人っぽく涼しげな\n雰囲気になります。\n", 
			textEN = "少し大人っぽく涼しげな\n雰囲気になります。\n",itemSpriteName = "shop_icon_curtain_2",	itemAtlasName = "Shop", itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Curtain},
		new Item(){titleJP = "カーテン3", titleEN = "Curtain3",						textJP = "どんなお部屋にもぴったりな\n爽やかグリーン。\n高級感漂うデザインも。", 
			textEN = "どんなお部屋にもぴったりな\n爽やかグリーン。\n高級感漂うデザインも。",itemSpriteName = "shop_icon_curtain_3",itemAtlasName = "Shop", itemPrice = 10, addNum=3,category = BuyDiamondWindow.Category.Curtain},
		new Item(){titleJP = "カーテン4", titleEN = "Curtain4",						textJP = "カーテンではないけれど\n一気に和の雰囲気に！\n和室にかぎらず洋室にも♪", 
			textEN = "カーテンではないけれど\n一気に和の雰囲気に！\n和室にかぎらず洋室にも♪",itemSpriteName = "shop_icon_curtain_4",itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Curtain},
		new Item(){titleJP = "カーテン5", titleEN = "Curtain5",						textJP = "フリルがついてかわいさUP！\n爽やかなオレンジカラーは\nお部屋を明るくするでしょう。", 
			textEN = "フリルがついてかわいさUP！\n爽やかなオレンジカラーは\nお部屋を明るくするでしょう。",itemSpriteName = "shop_icon_curtain_5",itemAtlasName = "Shop", itemPrice = 20, addNum=5,category = BuyDiamondWindow.Category.Curtain},
		new Item(){titleJP = "餌1", titleEN = "Food1",						textJP = "ごく普通のカリカリ。\n味ももちろん普通？\n", 
			textEN = "ごく普通のカリカリ。\n味ももちろん普通？\n",itemSpriteName = "shop_icon_food_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌2", titleEN = "Food2",						textJP = "ヘルシーなササミの缶詰。\nねこちゃん達にとっては\nちょっとしたごちそう♪", 
			textEN = "ヘルシーなササミの缶詰。\nねこちゃん達にとっては\nちょっとしたごちそう♪",itemSpriteName = "shop_icon_food_2",	itemAtlasName = "Shop", itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌3", titleEN = "Food3",						textJP = "一流ブリーダー愛用の\n高級キャットフード。\n味も栄養も一級品！", 
			textEN = "一流ブリーダー愛用の\n高級キャットフード。\n味も栄養も一級品！",itemSpriteName = "shop_icon_food_3",	itemAtlasName = "Shop", itemPrice = 10, addNum=3,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌4", titleEN = "Food4",						textJP = "新鮮お魚まるまる一匹！\nこれ以上ない鮮度！\n", 
			textEN = "新鮮お魚まるまる一匹！\nこれ以上ない鮮度！\n",itemSpriteName = "shop_icon_food_4",	itemAtlasName = "Shop", itemPrice = 12, addNum=4,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌5", titleEN = "Food5",						textJP = "ジューシーなお肉。\n食べやすい大きさにカット\nされているので食べやすい。", 
			textEN = "ジューシーなお肉。\n食べやすい大きさにカット\nされているので食べやすい。",itemSpriteName = "shop_icon_food_5",	itemAtlasName = "Shop", itemPrice = 15, addNum=5,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌6", titleEN = "Food6",						textJP = "欲張りなねこちゃんへ\n小魚付きキャットフード。\nかわいい旗付き！", 
			textEN = "欲張りなねこちゃんへ\n小魚付きキャットフード。\nかわいい旗付き！",itemSpriteName = "shop_icon_food_6",	itemAtlasName = "Shop", itemPrice = 18, addNum=6,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "餌7", titleEN = "Food7",						textJP = "おいしいお菓子のクッキー。\n良く見るとねこちゃんの\n形のクッキーが！", 
			textEN = "おいしいお菓子のクッキー。\n良く見るとねこちゃんの\n形のクッキーが！",itemSpriteName = "shop_icon_food_7",	itemAtlasName = "Shop", itemPrice = 20, addNum=7,category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "壁紙1", titleEN = "Wall1",						textJP = "標準の壁。\n特徴らしい特徴はない。\n", 
			textEN = "標準の壁。\n特徴らしい特徴はない。\n",itemSpriteName = "shop_icon_wall_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Wall},
		new Item(){titleJP = "壁紙2", titleEN = "Wall2",						textJP = "ほんのりと黄色っぽい壁。\n明るい気分になれそう。\n", 
			textEN = "ほんのりと黄色っぽい壁。\n明るい気分になれそう。\n",itemSpriteName = "shop_icon_wall_2",	itemAtlasName = "Shop", itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Wall},
		new Item(){titleJP = "壁紙3", titleEN = "Wall3",						textJP = "壁一面に水玉を。\n意外とどんな家具にもマッチ！\nかわいさ重視！", 
			textEN = "壁一面に水玉を。\n意外とどんな家具にもマッチ！\nかわいさ重視！",itemSpriteName = "shop_icon_wall_3",	itemAtlasName = "Shop", itemPrice = 10, addNum=3,category = BuyDiamondWindow.Category.Wall},
		new Item(){titleJP = "壁紙4", titleEN = "Wall4",						textJP = "やっぱり自然が一番！\n木のぬくもりが伝わってくる\n高級木目の壁。", 
			textEN = "やっぱり自然が一番！\n木のぬくもりが伝わってくる\n高級木目の壁。",itemSpriteName = "shop_icon_wall_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Wall},
		new Item(){titleJP = "窓1", titleEN = "Window1",						textJP = "ちょうど良い大きさの窓。\n窓があるだけで部屋が明るい。\n", 
			textEN = "ちょうど良い大きさの窓。\n窓があるだけで部屋が明るい。\n",itemSpriteName = "shop_icon_window_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Window},
		new Item(){titleJP = "窓2", titleEN = "Window2",						textJP = "夜空に星。お部屋にねこちゃん。\nムーディーな雰囲気になるかも\n", 
			textEN = "夜空に星。お部屋にねこちゃん。\nムーディーな雰囲気になるかも\n",itemSpriteName = "shop_icon_window_2",	itemAtlasName = "Shop", itemPrice = 5, addNum=2,category = BuyDiamondWindow.Category.Window},
		new Item(){titleJP = "窓3", titleEN = "Window3",						textJP = "ながめが良くなる大きな窓。\n解放感バッチリ！\n", 
			textEN = "ながめが良くなる大きな窓。\n解放感バッチリ！\n",itemSpriteName = "shop_icon_window_3",	itemAtlasName = "Shop", itemPrice = 10, addNum=3,category = BuyDiamondWindow.Category.Window},
		new Item(){titleJP = "窓4", titleEN = "Window4",						textJP = "和室といえば障子。\n飾りのついた障子。\n破られないよう細心の注意を。", 
			textEN = "和室といえば障子。\n飾りのついた障子。\n破られないよう細心の注意を。",itemSpriteName = "shop_icon_window_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Window},
		new Item(){titleJP = "窓5", titleEN = "Window5",						textJP = "流行りのおしゃれな出窓。\nいろんなアレンジが楽しめる。\nけど、たぶんねこの寝床。", 
			textEN = "流行りのおしゃれな出窓。\nいろんなアレンジが楽しめる。\nけど、たぶんねこの寝床。",itemSpriteName = "shop_icon_window_5",	itemAtlasName = "Shop", itemPrice = 20, addNum=5,category = BuyDiamondWindow.Category.Window},
		new Item(){titleJP = "マット1", titleEN = "Mat1",						textJP = "ストライプがおしゃれな\nグリーンのマット。\nボウルの下に引きましょう。", 
			textEN = "ストライプがおしゃれな\nグリーンのマット。\nボウルの下に引きましょう。",itemSpriteName = "shop_icon_mat_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット2", titleEN = "Mat2",						textJP = "足もとふかふかマット。\nご飯を食べながら寝ちゃうかも\n", 
			textEN = "足もとふかふかマット。\nご飯を食べながら寝ちゃうかも\n",itemSpriteName = "shop_icon_mat_2",	itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット3", titleEN = "Mat3",						textJP = "ハートのデザインがかわいい♪\n愛らしいお部屋になります。\n", 
			textEN = "ハートのデザインがかわいい♪\n愛らしいお部屋になります。\n",itemSpriteName = "shop_icon_mat_3",	itemAtlasName = "Shop", itemPrice = 12, addNum=3,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット4", titleEN = "Mat4",						textJP = "桜をあしらった高級マット。\n床に引くにはもったいない!?\n", 
			textEN = "桜をあしらった高級マット。\n床に引くにはもったいない!?\n",itemSpriteName = "shop_icon_mat_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット5", titleEN = "Mat5",						textJP = "これでもかというくらい肉球を\nふんだんに使いました。\nねこらしさではダントツ。", 
			textEN = "これでもかというくらい肉球を\nふんだんに使いました。\nねこらしさではダントツ。",itemSpriteName = "shop_icon_mat_5",	itemAtlasName = "Shop", itemPrice = 18, addNum=5,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット6", titleEN = "Mat6",						textJP = "大きなリボンの形のマット。\n滑り止めもついて安全性抜群！\n", 
			textEN = "大きなリボンの形のマット。\n滑り止めもついて安全性抜群！\n",itemSpriteName = "shop_icon_mat_6",	itemAtlasName = "Shop", itemPrice = 20, addNum=6,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット7", titleEN = "Mat7",						textJP = "高級感のある編み込みマット。\n通気性も良いので、\n夏のベッドにもなります♪", 
			textEN = "高級感のある編み込みマット。\n通気性も良いので、\n夏のベッドにもなります♪",itemSpriteName = "shop_icon_mat_7",	itemAtlasName = "Shop", itemPrice = 20, addNum=7,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット8", titleEN = "Mat8",						textJP = "肌触りの良いピンクのマット。\nフリルで可愛らしさを演出♪\n", 
			textEN = "肌触りの良いピンクのマット。\nフリルで可愛らしさを演出♪\n",itemSpriteName = "shop_icon_mat_8",	itemAtlasName = "Shop", itemPrice = 20, addNum=8,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "マット9", titleEN = "Mat9",						textJP = "ゴシック仕様のマット。\nフリル部分はネコちゃんも\n引っ掻きたくなります♪", 
			textEN = "ゴシック仕様のマット。\nフリル部分はネコちゃんも\n引っ掻きたくなります♪",itemSpriteName = "shop_icon_mat_9",	itemAtlasName = "Shop", itemPrice = 25, addNum=9,category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "スタンド1", titleEN = "Stand1",						textJP = "一般的なおもちゃの\nスタンド。オモチャと\nセットで使用できる。", 
			textEN = "一般的なおもちゃの\nスタンド。オモチャと\nセットで使用できる。",itemSpriteName = "shop_icon_dangle_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド2", titleEN = "Stand2",						textJP = "青色になったスタンド。\nプラスチック製で、\n他の家具にも合わせやすい！", 
			textEN = "青色になったスタンド。\nプラスチック製で、\n他の家具にも合わせやすい！",itemSpriteName = "shop_icon_dangle_2",	itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド3", titleEN = "Stand3",						textJP = "爪とぎ機能がつき、\n機能性にも特化した\nスタンド。", 
			textEN = "爪とぎ機能がつき、\n機能性にも特化した\nスタンド。",itemSpriteName = "shop_icon_dangle_3",	itemAtlasName = "Shop", itemPrice = 12, addNum=3,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド4", titleEN = "Stand4",						textJP = "竹製のスタンド。\n中に重りが入っており、\n倒れにくい。", 
			textEN = "竹製のスタンド。\n中に重りが入っており、\n倒れにくい。",itemSpriteName = "shop_icon_dangle_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド5", titleEN = "Stand5",						textJP = "星がついたスタンド。\nジャンプすれば星にも\n届くかも…", 
			textEN = "星がついたスタンド。\nジャンプすれば星にも\n届くかも…",itemSpriteName = "shop_icon_dangle_5",	itemAtlasName = "Shop", itemPrice = 18, addNum=5,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド6", titleEN = "Stand6",						textJP = "フリルがついたピンクの\n可愛らしいスタンド。\n布部分は肌触り抜群！", 
			textEN = "フリルがついたピンクの\n可愛らしいスタンド。\n布部分は肌触り抜群！",itemSpriteName = "shop_icon_dangle_6",	itemAtlasName = "Shop", itemPrice = 20, addNum=6,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド7", titleEN = "Stand7",						textJP = "通気性の良い\n編み込みスタンド。\n爪とぎも出来ちゃう！", 
			textEN = "通気性の良い\n編み込みスタンド。\n爪とぎも出来ちゃう！",itemSpriteName = "shop_icon_dangle_7",	itemAtlasName = "Shop", itemPrice = 20, addNum=7,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド8", titleEN = "Stand8",						textJP = "お墓モチーフのハロウィン\nスタンド。\n夜には火の玉が…？", 
			textEN = "お墓モチーフのハロウィン\nスタンド。\n夜には火の玉が…？",itemSpriteName = "shop_icon_dangle_8",	itemAtlasName = "Shop", itemPrice = 25, addNum=8,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "スタンド9", titleEN = "Stand9",						textJP = "木で出来た和風スタンド。\n咲きかけの花から良い\n香りがします♪", 
			textEN = "木で出来た和風スタンド。\n咲きかけの花から良い\n香りがします♪",itemSpriteName = "shop_icon_dangle_9",	itemAtlasName = "Shop", itemPrice = 30, addNum=9,category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "オモチャ1", titleEN = "Toy1",						textJP = "一般的なオモチャ。\nスタンドとセットで\n使用できる。", 
			textEN = "一般的なオモチャ。\nスタンドとセットで\n使用できる。",itemSpriteName = "shop_icon_toy_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ2", titleEN = "Toy2",						textJP = "やわらかい布で出来た\nオモチャ。\nつかみやすい。", 
			textEN = "やわらかい布で出来た\nオモチャ。\nつかみやすい。",itemSpriteName = "shop_icon_toy_2",	itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ3", titleEN = "Toy3",						textJP = "あの憎きネズミ型の\nオモチャ。\nネコちゃんも夢中！", 
			textEN = "あの憎きネズミ型の\nオモチャ。\nネコちゃんも夢中！",itemSpriteName = "shop_icon_toy_3",	itemAtlasName = "Shop", itemPrice = 12, addNum=3,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ4", titleEN = "Toy4",						textJP = "鮮やかな毬のオモチャ。\n思わずけりけり\nしたくなる逸品！", 
			textEN = "鮮やかな毬のオモチャ。\n思わずけりけり\nしたくなる逸品！",itemSpriteName = "shop_icon_toy_4",	itemAtlasName = "Shop", itemPrice = 15, addNum=4,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ5", titleEN = "Toy5",						textJP = "星のクッション型\nオモチャ。角につかまって\nぶら下がれる。", 
			textEN = "星のクッション型\nオモチャ。角につかまって\nぶら下がれる。",itemSpriteName = "shop_icon_toy_5",	itemAtlasName = "Shop", itemPrice = 18, addNum=5,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ6", titleEN = "Toy6",						textJP = "フリルのついたオモチャ。\n中にボールが入っていて\n機能も充実♪", 
			textEN = "フリルのついたオモチャ。\n中にボールが入っていて\n機能も充実♪",itemSpriteName = "shop_icon_toy_6",	itemAtlasName = "Shop", itemPrice = 20, addNum=6,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ7", titleEN = "Toy7",						textJP = "電動型のオモチャ。\nしっぽの部分を引っ張ると\nブルブル震えます！", 
			textEN = "電動型のオモチャ。\nしっぽの部分を引っ張ると\nブルブル震えます！",itemSpriteName = "shop_icon_toy_7",	itemAtlasName = "Shop", itemPrice = 20, addNum=7,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ8", titleEN = "Toy8",						textJP = "黒いクモ型のオモチャ。\nゴム製なので足の部分も\n丈夫に出来てます♪", 
			textEN = "黒いクモ型のオモチャ。\nゴム製なので足の部分も\n丈夫に出来てます♪",itemSpriteName = "shop_icon_toy_8",	itemAtlasName = "Shop", itemPrice = 25, addNum=8,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "オモチャ9", titleEN = "Toy9",						textJP = "和風の鈴付きオモチャ。\n触る度に鈴が鳴るので\nネコちゃんも大興奮！", 
			textEN = "和風の鈴付きオモチャ。\n触る度に鈴が鳴るので\nネコちゃんも大興奮！",itemSpriteName = "shop_icon_toy_9",	itemAtlasName = "Shop", itemPrice = 30, addNum=9,category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "切り株ボード", titleEN = "切り株ボード",			textJP = "切り株風爪とぎ。\nナチュラル家具として。\n", 
			textEN = "切り株風爪とぎ。\nナチュラル家具として。\n",itemSpriteName = "shop_icon_board_13",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 25, addNum=13,category = BuyDiamondWindow.Category.Board},
		new Item(){titleJP = "ヤシの実ボール", titleEN = "ヤシの実ボール",		textJP = "ヒトデがひっついたヤシの実。\n南国の雰囲気を味わえる。\n", 
			textEN = "ヒトデがひっついたヤシの実。\n南国の雰囲気を味わえる。\n",itemSpriteName = "shop_icon_bowl_10",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 20, addNum=10, category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "台付きボール", titleEN = "台付きボール",			textJP = "ちょっとレトロなエサ入れ。\n固定されているので\n動きにくくて食べやすい。", 
			textEN = "ちょっとレトロなエサ入れ。\n固定されているので\n動きにくくて食べやすい。",itemSpriteName = "shop_icon_bowl_11",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 20, addNum=11, category = BuyDiamondWindow.Category.Bowl},
		new Item(){titleJP = "ライトスタンド", titleEN = "ライトスタンド",		textJP = "オレンジ色のライト。\nお部屋の明かりに。\n", 
			textEN = "オレンジ色のライト。\nお部屋の明かりに。\n",itemSpriteName = "shop_icon_dangle_10",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 15, addNum=10, category = BuyDiamondWindow.Category.Dangle},
		new Item(){titleJP = "ハートのおやつ", titleEN = "ハートのおやつ",			textJP = "赤くてかわいいおやつ。\n詰め合わせにネコちゃん\n大興奮！", 
			textEN = "赤くてかわいいおやつ。\n詰め合わせにネコちゃん\n大興奮！",itemSpriteName = "shop_icon_food_8",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 20, addNum=8, category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "チーズのおやつ", titleEN = "チーズのおやつ",			textJP = "チーズおやつ。\n一度食べ始めると\n止められない。", 
			textEN = "チーズおやつ。\n一度食べ始めると\n止められない。",itemSpriteName = "shop_icon_food_9",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 20, addNum=9, category = BuyDiamondWindow.Category.Food},
		new Item(){titleJP = "パンダのマット", titleEN = "パンダのマット",			textJP = "動物園で圧倒的人気の\nパンダのマット。\n", 
			textEN = "動物園で圧倒的人気の\nパンダのマット。\n",itemSpriteName = "shop_icon_mat_10",	itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 20, addNum=10, category = BuyDiamondWindow.Category.Mat},
		new Item(){titleJP = "ネズミ入り靴下のおもちゃ", titleEN = "ネズミ入り靴下のおもちゃ",		textJP = "靴下に入ったネズミの\nオモチャ。ネズミがこんな\n姿になっちゃいました！", 
			textEN = "靴下に入ったネズミの\nオモチャ。ネズミがこんな\n姿になっちゃいました！",itemSpriteName = "shop_icon_toy_10",			itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 10, addNum=10, category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "殻付きひよこのおもちゃ", titleEN = "殻付きひよこのおもちゃ",		textJP = "ひよこのオモチャ。\n丸くてかわいいひよこを\n眺めるもよし！", 
			textEN = "ひよこのオモチャ。\n丸くてかわいいひよこを\n眺めるもよし！",itemSpriteName = "shop_icon_toy_11",			itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 10, addNum=11, category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "ショートケーキのおもちゃ", titleEN = "ショートケーキのおもちゃ",	textJP = "とってもおいしそうな\nケーキのオモチャ。\n思わず食べちゃいそう。", 
			textEN = "とってもおいしそうな\nケーキのオモチャ。\n思わず食べちゃいそう。",itemSpriteName = "shop_icon_toy_12",			itemAtlasName = "Shop", currency = CurrencyType.EventCoin, itemPrice = 10, addNum=12, category = BuyDiamondWindow.Category.Toy},
		new Item(){titleJP = "Ball1", titleEN = string.Empty,						textJP = "カラフルなかわいいボール。\nそこそこ跳ねる。\n", 
			textEN = "カラフルなかわいいボール。\nそこそこ跳ねる。\n",itemSpriteName = "shop_icon_ball_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Ball},
		new Item(){titleJP = "Ball2", titleEN = string.Empty,						textJP = "ネコのマークがワンポイント。\n元気よく遊べそう！\n", 
			textEN = "ネコのマークがワンポイント。\n元気よく遊べそう！\n",itemSpriteName = "shop_icon_ball_2",	itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Ball},
		new Item(){titleJP = "Ball3", titleEN = string.Empty,						textJP = "定番のネズミのおもちゃ。\n食いつきよさそう！\n", 
			textEN = "定番のネズミのおもちゃ。\n食いつきよさそう！\n",itemSpriteName = "shop_icon_ball_3",	itemAtlasName = "Shop", itemPrice = 15, addNum=3,category = BuyDiamondWindow.Category.Ball},
		new Item(){titleJP = "Ball4", titleEN = string.Empty,						textJP = "もこもこの毛糸のボール。\nじゃれるのに丁度よさそう。\n", 
			textEN = "もこもこの毛糸のボール。\nじゃれるのに丁度よさそう。\n",itemSpriteName = "shop_icon_ball_4",	itemAtlasName = "Shop", itemPrice = 20, addNum=4,category = BuyDiamondWindow.Category.Ball},
		new Item(){titleJP = "Ball5", titleEN = string.Empty,						textJP = "和柄のおもちゃ。\n部屋のインテリアにもどうぞ。\n", 
			textEN = "和柄のおもちゃ。\n部屋のインテリアにもどうぞ。\n",itemSpriteName = "shop_icon_ball_5",	itemAtlasName = "Shop", itemPrice = 25, addNum=5,category = BuyDiamondWindow.Category.Ball},
		new Item(){titleJP = "Stand1", titleEN = string.Empty,					textJP = "星型のカラフルなおもちゃ。\nお部屋も可愛くなりそう。\n", 
			textEN = "星型のカラフルなおもちゃ。\nお部屋も可愛くなりそう。\n",itemSpriteName = "shop_icon_toy_s_1",itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Stand},
		new Item(){titleJP = "Stand2", titleEN = string.Empty,					textJP = "ネコの手のおもちゃ。\nぷにぷに肉球がイイ感じ。\n", 
			textEN = "ネコの手のおもちゃ。\nぷにぷに肉球がイイ感じ。\n",itemSpriteName = "shop_icon_toy_s_2",itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Stand},
		new Item(){titleJP = "Stand3", titleEN = string.Empty,						textJP = "もこもこ綿毛のおもちゃ。\nふわふわしていて、\n触り心地良い。", 
			textEN = "もこもこ綿毛のおもちゃ。\nふわふわしていて、\n触り心地良い。",itemSpriteName = "shop_icon_toy_s_3",itemAtlasName = "Shop", itemPrice = 15, addNum=3,category = BuyDiamondWindow.Category.Stand},
		new Item(){titleJP = "Stand4", titleEN = string.Empty,						textJP = "毛糸のねずみのおもちゃ。\n元気よくネコパンチできそう！\n", 
			textEN = "毛糸のねずみのおもちゃ。\n元気よくネコパンチできそう！\n",itemSpriteName = "shop_icon_toy_s_4",itemAtlasName = "Shop", itemPrice = 20, addNum=4,category = BuyDiamondWindow.Category.Stand},
		new Item(){titleJP = "Stand5", titleEN = string.Empty,						textJP = "きれいな和柄のリボン。\n部屋の雰囲気が変わる！\n", 
			textEN = "きれいな和柄のリボン。\n部屋の雰囲気が変わる！\n",itemSpriteName = "shop_icon_toy_s_5",itemAtlasName = "Shop", itemPrice = 25, addNum=5,category = BuyDiamondWindow.Category.Stand},
		new Item(){titleJP = "Sofa1", titleEN = string.Empty,						textJP = "普通のソファ。\nそこそこの座り心地。\n", 
			textEN = "普通のソファ。\nそこそこの座り心地。\n",itemSpriteName = "shop_icon_sofa_1",	itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Sofa},
		new Item(){titleJP = "Sofa2", titleEN = string.Empty,						textJP = "四角の水玉のソファ。\nちょっと広めに座れそう。\n", 
			textEN = "四角の水玉のソファ。\nちょっと広めに座れそう。\n",itemSpriteName = "shop_icon_sofa_2",	itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Sofa},
		new Item(){titleJP = "Sofa3", titleEN = string.Empty,						textJP = "ネコ型のソファ。\n囲いがあって寝るのにも\n丁度いい感じ。", 
			textEN = "ネコ型のソファ。\n囲いがあって寝るのにも\n丁度いい感じ。",itemSpriteName = "shop_icon_sofa_3",	itemAtlasName = "Shop", itemPrice = 15, addNum=3,category = BuyDiamondWindow.Category.Sofa},
		new Item(){titleJP = "Sofa4", titleEN = string.Empty,						textJP = "もこもこ羊のソファ。\nふかふかで寝心地は最高。\n", 
			textEN = "もこもこ羊のソファ。\nふかふかで寝心地は最高。\n",itemSpriteName = "shop_icon_sofa_4",	itemAtlasName = "Shop", itemPrice = 20, addNum=4,category = BuyDiamondWindow.Category.Sofa},
		new Item(){titleJP = "Sofa5", titleEN = string.Empty,						textJP = "花型のソファ。\nインテリアに\n丁度良さそうな形！", 
			textEN = "花型のソファ。\nインテリアに\n丁度良さそうな形！",itemSpriteName = "shop_icon_sofa_5",	itemAtlasName = "Shop", itemPrice = 25, addNum=5,category = BuyDiamondWindow.Category.Sofa},
		new Item(){titleJP = "Slide1", titleEN = string.Empty,						textJP = "普通の滑り台。\nネコの手マークがイイ感じ。\n", 
			textEN = "普通の滑り台。\nネコの手マークがイイ感じ。\n",itemSpriteName = "shop_icon_slide_1",itemAtlasName = "Shop", itemPrice = 5, addNum=1,category = BuyDiamondWindow.Category.Slide},
		new Item(){titleJP = "Slide2", titleEN = string.Empty,						textJP = "角がある滑り台。\nちょっと早く滑れそう。\n", 
			textEN = "角がある滑り台。\nちょっと早く滑れそう。\n",itemSpriteName = "shop_icon_slide_2",itemAtlasName = "Shop", itemPrice = 10, addNum=2,category = BuyDiamondWindow.Category.Slide},
		new Item(){titleJP = "Slide3", titleEN = string.Empty,						textJP = "ネコ型滑り台。\n舌をぺろっと出ていて\n可愛らしい。", 
			textEN = "ネコ型滑り台。\n舌をぺろっと出ていて\n可愛らしい。",itemSpriteName = "shop_icon_slide_3",itemAtlasName = "Shop", itemPrice = 15, addNum=3,category = BuyDiamondWindow.Category.Slide},
		new Item(){titleJP = "Slide4", titleEN = string.Empty,						textJP = "ナチュラルな滑り台。\n自然あふれる感じ。\nリラックスできそう。", 
			textEN = "ナチュラルな滑り台。\n自然あふれる感じ。\nリラックスできそう。",itemSpriteName = "shop_icon_slide_4",itemAtlasName = "Shop", itemPrice = 20, addNum=4,category = BuyDiamondWindow.Category.Slide},
		new Item(){titleJP = "Slide5", titleEN = string.Empty,						textJP = "高級感あふれる漆の滑り台。\n部屋の雰囲気が\nガラっと変わる。", 
			textEN = "高級感あふれる漆の滑り台。\n部屋の雰囲気が\nガラっと変わる。",itemSpriteName = "shop_icon_slide_5",itemAtlasName = "Shop", itemPrice = 25, addNum=5,category = BuyDiamondWindow.Category.Slide},
		new Item(){titleJP = "MAX", titleEN = "MAX",				textJP = "ダミー", 			textEN = "ダミー",	itemSpriteName = "diamond", itemAtlasName = string.Empty, itemPrice = 100, addNum= 1, category = BuyDiamondWindow.Category.None},
	};
	
	/// <summary>
	/// ダイアモンドを購入するためのウインドウスクリプトです。
	/// </summary>
	/// <value>ウインドウスクリプト.</value>
	public BuyDiamondWindow buyDiamondWindow;
	
	/// <summary>
	/// 直接購入フラグ
	/// </summary>
	/// <value><c>true</c> if direct flag; otherwise, <c>false</c>.</value>
	public bool directFlag;
	
	/// <summary>
	/// 即購入フラグ.
	/// </summary>
	/// <value><c>true</c> if immediate flag; otherwise, <c>false</c>.</value>
	public bool immediateFlag;
	
	/// <summary>
	/// フェイスブックフラグ
	/// </summary>
	/// <value><c>true</c> if face book flag; otherwise, <c>false</c>.</value>
	public bool faceBookFlag;	
	
	/// <summary>
	/// タッチ、もしくはクリックフラグ
	/// </summary>
	/// <value><c>true</c> if on click flag; otherwise, <c>false</c>.</value>
	public bool onClickFlag = true;
	
	/// <summary>
	/// 成功時イベントのコールバック
	/// </summary>
	/// <value>The buy sccess method list.</value>
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();
	
	/// <summary>
	/// 失敗時イベント（コインが足りない）のコールバック
	/// </summary>
	/// <value>The buy failure event coin method list.</value>
	public List<CallMethod> buyFailureEventCoinMethodList = new List<CallMethod>();
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// メニュー画面のクリック処理です。
	/// </summary>
	void OnClick()
	{
		// onClickFlag starts true; clearing it makes clicks do nothing while OpenBuyWindow can
		// still be called directly from other code.
		if(onClickFlag)
		{
			OpenBuyWindow();
		}
	}
	/// <summary>
	/// バイウィンドウを開く＆購入を開始する
	/// </summary>
	public void OpenBuyWindow()
	{
		// リストで指定したアイテム番号を現在の項目と連動して書き換える
		int itemNo = (int)itemType;
		// Each window field this purchase needs is rewritten below, so whatever a previously
		// opened button left in the window is replaced before the window is used.
		buyDiamondWindow.itemNo = itemNo;
		
        // Clearing first keeps callbacks from an earlier open from running for this purchase. This
        // component's own BuySccessItem is added before the extra callbacks, so it sits at the
        // front of the success list.
        buyDiamondWindow.buySccessMethodList.Clear();
		// The grant method is given by name as a string, so this text has to stay equal to the
		// name of BuySccessItem; the compiler does not check it.
		buyDiamondWindow.buySccessMethodList.Add(new CallMethod(gameObject, "BuySccessItem", string.Empty));
		for (int i = 0, max = buySccessMethodList.Count; i < max; i++)
		{
			// Null slots, such as entries left empty in the inspector, are skipped so they never
			// reach the window's list.
			if (buySccessMethodList[i] == null)
				continue;
			
			buyDiamondWindow.buySccessMethodList.Add(buySccessMethodList[i]);
		}
        // Failure callbacks are replaced the same way, but no default handler is added, so with an
        // empty buyFailureEventCoinMethodList the window's failure list ends up empty.
        buyDiamondWindow.buyFailureEventCoinMethodList.Clear();
		for (int i = 0, max = buyFailureEventCoinMethodList.Count; i < max; i++)
		{
			if (buyFailureEventCoinMethodList[i] == null)
				continue;
			
			buyDiamondWindow.buyFailureEventCoinMethodList.Add(buyFailureEventCoinMethodList[i]);
		}

		// The atlas is set before spriteName below, so the name is resolved in the atlas chosen
		// for this entry rather than in the one the sprite held for an earlier item.
		SetAtlas (itemList[itemNo], buyDiamondWindow.itemSprite);

		buyDiamondWindow.titleJp 			= itemList[itemNo].titleJP;
		buyDiamondWindow.titleEn 			= itemList[itemNo].titleEN;
		buyDiamondWindow.itemSprite.spriteName 	= itemList[itemNo].itemSpriteName;
		buyDiamondWindow.textJp 			= itemList[itemNo].textJP;
		buyDiamondWindow.textEn 			= itemList[itemNo].textEN;
		buyDiamondWindow.itemPrise 			= itemList[itemNo].itemPrice;
		// directFlag and faceBookFlag are passed through unchanged; this component does nothing
		// else with them.
		buyDiamondWindow.directFlag 		= directFlag;
		buyDiamondWindow.faceBookFlag 		= faceBookFlag;
		// currency is set together with price, so the window has both before either BuyStart or
		// Open runs.
		buyDiamondWindow.currency			= itemList[itemNo].currency;

		// immediateFlag picks BuyStart instead of Open; both calls come after every field above
		// has been set.
		if(immediateFlag)
		{
			buyDiamondWindow.BuyStart();
		}
		else
		{
			buyDiamondWindow.Open();
		}
	}
	/// <summary>
	/// きせかえなどAtlasを個別に指定しないといけない場合に使用する。
	/// </summary>
	/// <param name="item">購入アイテム.</param>
	/// <param name="sprite">アイテムスプライト.</param>
	public static void SetAtlas(Item item, UISprite sprite)
	{
		// Checks run in order: atlas name first, then the Cat category, then the default. Cat22
		// has an empty atlas name and the Cat category, so it takes the GetAtlas(22) branch;
		// DressUpGacha names "Item", which matches neither string, and ends in the normal atlas.
		if(item.itemAtlasName == "Shop")
			sprite.atlas = MainManager.instance.catAtlasList.shopAtlas;
		else if(item.itemAtlasName == "Animetion")
			sprite.atlas = MainManager.instance.catAtlasList.animetionAtlas;
		else if (item.category == BuyDiamondWindow.Category.Cat)
		{
			// The cat atlas is looked up by the entry's addNum, which for the Cat entry is its cat
			// number.
			UIAtlas atlas = MainManager.instance.catAtlasList.GetAtlas(item.addNum);
			// When GetAtlas returns null the sprite's current atlas is left as it is.
			if (atlas != null) {
				sprite.atlas = atlas;
			}
		}
		else
			sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
	}

	/// <summary>
	/// アイテム成功イベント
	/// </summary>
	public void BuySccessItem()
	{
		// The overload grants and logs; saving happens only here after it returns, so code calling
		// the overload directly has to save on its own.
		BuySccessItem(itemType);
		SaveData.instance.Save();
	}
	
	/// <summary>
	/// アイテム成功イベント
	/// </summary>
	/// <param name="itemType">アイテムの種類.</param>
	public void BuySccessItem(ItemType itemType)
	{
		// The entry is selected by the parameter, while the StageUnlock and CouplingShortening
		// branches inside AddItem select their entry by this component's itemType field.
		int itemNo = (int)itemType;

		// AddItem returns the new total for counter items, the inserted database item number for
		// Cat and furniture entries, and -1 for StageUnlock, CouplingShortening and categories
		// without a case. Example: hammerPoint 4 and a Hammer purchase with addNum 3 give 7,
		// logged below as 4 before and 7 after.
		int addItem = AddItem(itemList[itemNo].category, itemList[itemNo].addNum);

		// The balance is read after the grant and logged as the after-purchase value, with balance
		// plus itemPrice as the before value; for example 40 Diamond left after a price 9 item
		// logs 49 then 40.
		int balance = GetCurrencyNum(itemList[itemNo].currency);
   		// Maps the entry's currency to the number sent as the currency id in the log.
   		int currencyId = GetCurrencyItemId(itemList[itemNo].currency);
		
		// Only the logged item id goes through GetItemType: a ContinueTicket bought while an event
		// flag is set is logged with EventContinueTicket's category, while AddItem above still
		// added it to continuePoint.
		int addItemId = (int)itemList[(int)GetItemType(itemType)].category;
		//購入ボタンに割り振られたアイテムで購入
        int paymentType = 0;
        // paymentType stays 0 for every item except DressUpGacha while GachaTest.TicketUseDress is
        // set.
        if (itemType == ItemType.DressUpGacha)
        {
            // The flag is read when the grant runs, not when the window was opened.
            if (GachaTest.TicketUseDress)
            {
                paymentType = 1;
            }
        }

		// アイテム購入アカウントログを送信
		switch (itemType)
		{
			// ステージロック解除と子猫短縮時間はログ送信しない
		case ItemType.StagePlayUnlock:
		// Both of these types are logged inside AddItem, by BuySuccessCoupling and by the
		// StageUnlock branch, so logging here as well would send a second entry for the same
		// purchase.
		case ItemType.CouplingShortening:
			break;
		default:
			// The count pair sent is addItem minus addNum and addItem, and the balance pair is
			// balance plus itemPrice and balance. For LifeLimitPlus with addChance going from 0 to
			// 3, the count pair is 0 and 3.
			BuyDiamondWindow.SendUserItemsData(addItemId,currencyId,paymentType,itemList[itemNo].addNum,
			                                   addItem-itemList[itemNo].addNum,
			                                   addItem,itemList[itemNo].itemPrice,
			                                   balance+itemList[itemNo].itemPrice,balance);
			break;
		}
	}
    
	/// <summary>
	/// Returns the balance of the given currency from SaveData; Hamster needs no case because it
	/// equals Diamond, and any value outside the three gives 0.
	/// </summary>
	private int GetCurrencyNum(CurrencyType currencyType)
	{
		switch(currencyType)
		{
		case CurrencyType.Diamond:
			return SaveData.instance.data.diamondPoint;
		case CurrencyType.Coin:
			return SaveData.instance.data.coinNum;
		case CurrencyType.EventCoin:
			return SaveData.instance.data.eventCoinNum;
		}
		
		return 0;
	}

	/// <summary>
	/// Converts a currency to the number sent as the currency id in purchase logs: Diamond gives 0,
	/// Coin 4 and EventCoin 5, with 0 for anything else.
	/// </summary>
	private int GetCurrencyItemId(CurrencyType currencyType)
	{
		switch(currencyType)
		{
		case CurrencyType.Diamond:
			return 0;
		case CurrencyType.Coin:
			return 4;
		case CurrencyType.EventCoin:
			return 5;
		}
		
		return 0;
	}

    
	/// <summary>
	/// Returns the type whose category is logged. Only ContinueTicket can change: it becomes
	/// EventContinueTicket when StageData.EndlessEventFlag, StageData.EventTicketFlag or the Event1
	/// world mode is active, any one being enough; every other type, and ContinueTicket outside
	/// those states, is returned unchanged.
	/// </summary>
	private ItemType GetItemType(ItemType itemType)
	{
		switch(itemType)
		{
		case ItemType.ContinueTicket:
			if (StageData.EndlessEventFlag
			    || StageData.EventTicketFlag
			    || WorldManager.worldMode == WorldManager.Mode.Event1) {
				return ItemType.EventContinueTicket;
			}
			break;
		}
		
		return itemType;
	}

	/// <summary>
	/// Logs a CouplingShortening purchase together with the first two entries of couplingCatList
	/// and then calls InitCouplingCat.
	/// </summary>
	private void BuySuccessCoupling(int itemNo)
	{
    	// Both cat numbers are -1 when the list is null or holds fewer than two entries; the null
    	// check comes first so Count is never read on a null list.
    	int couplingCatNo1 = -1;
		int couplingCatNo2 = -1;
		if (SaveData.instance.couplingCatList != null && SaveData.instance.couplingCatList.Count >= 2)
		{
			couplingCatNo1 = SaveData.instance.couplingCatList[0].catNo;
			couplingCatNo2 = SaveData.instance.couplingCatList[1].catNo;
		}

		// The balances are read from diamondPoint, with diamondPoint plus itemPrice as the before
		// value; the amount is the entry's addNum, which the CouplingShortening entry leaves at 0.
		BuyDiamondWindow.SendUserItemsData((int)itemList[itemNo].category,0 ,0,itemList[itemNo].addNum,couplingCatNo1,couplingCatNo2,
		                                   itemList[itemNo].itemPrice,SaveData.instance.data.diamondPoint+itemList[itemNo].itemPrice,SaveData.instance.data.diamondPoint);

        // Called after the log, so the log reads couplingCatList as it was before InitCouplingCat
        // runs.
        SaveData.instance.InitCouplingCat(43200f, true);
	}

	/// <summary>
	/// アイテム情報を更新する
	/// </summary>
	/// <returns>アイテム数</returns>
	/// <param name="category"></param>
	/// <param name="addNum"></param>
	private int AddItem(BuyDiamondWindow.Category category, int addNum)
	{
		// Each counter branch returns the value of its compound assignment, so the caller gets the
		// total after the grant.
		switch(category)
		{
		case BuyDiamondWindow.Category.ContinueTicket:
                // CPA is called with 7 for these consumables, 6 for Shuffle, Exchange and
                // CatCapacity, and 8 for Cat and furniture items; DressCapacity, BabyCatCapacity,
                // CouplingShortening and StageUnlock make no CPA call.
                eeafSetting.CPA(7, string.Empty);
                // Example: continuePoint 2 and addNum 1 store and return 3.
                return SaveData.instance.data.continuePoint += addNum;

		case BuyDiamondWindow.Category.LifeUp:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.chancePoint += addNum;

		case BuyDiamondWindow.Category.Hammer:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.hammerPoint += addNum;

		case BuyDiamondWindow.Category.Rainbow:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.rainbowPoint += addNum;

		// Both the limit and the current lives grow by addNum, but the return is the limit:
		// addChance 3 becomes 6 and 6 is returned whatever chancePoint becomes.
		case BuyDiamondWindow.Category.LifeLimitPlus:
			// リミット数を増やす
			SaveData.instance.data.addChance += addNum;
			// ついでに残りの回数を回復させてあげる
			SaveData.instance.data.chancePoint += addNum;
                eeafSetting.CPA(7, string.Empty);
			return SaveData.instance.data.addChance;
			
		case BuyDiamondWindow.Category.Slow:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.slowPoint += addNum;

		case BuyDiamondWindow.Category.Bomb:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.bombPoint += addNum;

		case BuyDiamondWindow.Category.Cross:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.crossPoint += addNum;
                
		case BuyDiamondWindow.Category.EventContinueTicket:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.eventContinueTicket += addNum;

		case BuyDiamondWindow.Category.MovePlus:
                eeafSetting.CPA(7, string.Empty);
                return SaveData.instance.data.movePlus += addNum;

		case BuyDiamondWindow.Category.Shuffle:
                eeafSetting.CPA(6, string.Empty);
                return SaveData.instance.data.shuffleNum += addNum;
            case BuyDiamondWindow.Category.Exchange:
                eeafSetting.CPA(6, string.Empty);
                return SaveData.instance.data.exchangeNum += addNum;

		case BuyDiamondWindow.Category.DressCapacity:
			return SaveData.instance.data.dressCapacity += addNum;

		case BuyDiamondWindow.Category.CatCapacity:
                eeafSetting.CPA(6, string.Empty);
                // The scene name is compared as a string, so the CageManager flag is set only when
                // the loaded level is named exactly "Cage".
                if (Application.loadedLevelName == "Cage")
				{
					CageManager.CheckAchieveCatCapacityFlag = true;
				}
			// Every cat capacity tier adds its addNum of 1 here; the tiers differ only in price.
			return SaveData.instance.data.catCapacityCurrent += addNum;
			
		case BuyDiamondWindow.Category.BabyCatCapacity:
			// BabyCapacity's addNum of 5 is added and the new total returned.
			return SaveData.instance.data.babyCatCapacityCurrent += addNum;

		case BuyDiamondWindow.Category.CouplingShortening:
			// Passes this component's itemType field, not the type given to
			// BuySccessItem(ItemType); -1 tells the caller there is no count, and BuySccessItem
			// skips its log for this type.
			BuySuccessCoupling((int)itemType);
			return -1;

		case BuyDiamondWindow.Category.Cat:
		// The Cat and all furniture categories share one branch; they differ only in the ORM
		// category computed below.
		case BuyDiamondWindow.Category.Bed:
		case BuyDiamondWindow.Category.Bowl:
		case BuyDiamondWindow.Category.Board:
		case BuyDiamondWindow.Category.Floor:
		case BuyDiamondWindow.Category.Curtain:
		case BuyDiamondWindow.Category.Food:
		case BuyDiamondWindow.Category.Wall:
		case BuyDiamondWindow.Category.Window:
		case BuyDiamondWindow.Category.Mat:
		case BuyDiamondWindow.Category.Dangle:
		case BuyDiamondWindow.Category.Toy:
		case BuyDiamondWindow.Category.Ball:
		case BuyDiamondWindow.Category.Stand:
		case BuyDiamondWindow.Category.Sofa:
		case BuyDiamondWindow.Category.Slide:
		{
			// The ORM category is a fixed offset from BuyDiamondWindow.Category: Cat becomes 1 and
			// each following category one more, so both enums have to list these categories in the
			// same order. The comparison with ORMAccess.CategoryType.Cat below also relies on Cat
			// landing on that value.
			ORMAccess.CategoryType categoryType = (ORMAccess.CategoryType)((int)category - (int)BuyDiamondWindow.Category.Cat + 1);
			
			// addNum is passed as the item number within the category, for example 7 for Bed7 or
			// 22 for Cat22.
			SaveData.instance.SendGetCatData(addNum, 0, 0, categoryType);
            eeafSetting.CPA(8, string.Empty);
            // The new item is stored with UseFlagType.Waiting, and its returned number becomes
            // addItem in BuySccessItem's log.
            int itemNum = SaveData.instance.oRMAccess.InsertDataItem(categoryType, addNum, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
            // 買ったねこは所持ねこに読み直す
            if (categoryType == ORMAccess.CategoryType.Cat) SaveData.instance.LoadUserCat();
            return itemNum;
		}
		case BuyDiamondWindow.Category.StageUnlock:
			// ステージ解放数を変える
			int itemNo = (int)itemType;
			// dataNum, the logged amount, is chosen from the stage count before AddPlayLockStage
			// runs: 25 when playLockStage is 35, otherwise 15.
			int dataNum = 15;
			if (SaveData.instance.data.playLockStage == 35)
			{
				dataNum = 25;
			}
			SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Diamond);
			// The log is built after AddPlayLockStage, so the two stage values sent are the
			// updated playLockStage and that value plus dataNum; the balances are read from
			// diamondPoint.
			BuyDiamondWindow.SendUserItemsData((int)itemList[itemNo].category, 0, 0, dataNum, 
				SaveData.instance.data.playLockStage, SaveData.instance.data.playLockStage + dataNum,
				itemList[itemNo].itemPrice, SaveData.instance.data.diamondPoint + itemList[itemNo].itemPrice, SaveData.instance.data.diamondPoint);
			// -1 because this grant is not a count; BuySccessItem does not log this type, so the
			// value is not sent anywhere.
			return -1;
		}
		// Categories with no case, such as Skill, DressUpGacha and None, change nothing and return
		// -1.
		return -1;
	}

	/// <summary>
	/// アイテムの所持数を返す
	/// </summary>
	/// <returns>所持数</returns>
	/// <param name="itemType"></param>
	public static int GetItemPossession(ItemType itemType)
	{
		// Nine types have a count here; every other type returns -1, including the single versions
		// that share the Hammer, Rainbow, Slow, Bomb and Cross counters.
		switch(itemType)
		{
		// 消費アイテム
		case ItemType.Bomb:					return SaveData.instance.data.bombPoint;
		case ItemType.ContinueTicket:		return SaveData.instance.data.continuePoint;
		case ItemType.EventContinueTicket:	return SaveData.instance.data.eventContinueTicket;
		case ItemType.Cross:				return SaveData.instance.data.crossPoint;
		case ItemType.Hammer:				return SaveData.instance.data.hammerPoint;
		// ライフ上限の場合は基本値と現在の追加数を合わせたものを返す
		case ItemType.LifeLimitPlus:
			// With addChance 3 this returns 8.
			return (SaveData.instance.data.addChance + 5);
		case ItemType.LifeUp:				return SaveData.instance.data.chancePoint;
		case ItemType.Rainbow:				return SaveData.instance.data.rainbowPoint;
		case ItemType.Slow:					return SaveData.instance.data.slowPoint;
		}
		
		return -1;
	}

	/// <summary>
	/// Formats the price of itemType in the given currency; the currency comes from the argument,
	/// not from the entry. In Japanese it is name, price, then PriceJP2, so Diamond and Hammer give
	/// "ネコ缶9個と交換"; in English it is price, a space and the name, "9 Cat food".
	/// </summary>
	public static string GetPriceButtonText(ItemType itemType, CurrencyType currency)
	{
        string nameJapanese = GetCurrencyName(currency, true);
        string nameEnglish = GetCurrencyName(currency, false);
		if (MainManager.instance.GetLanguageIsJapanese(true))
        {
            return nameJapanese + GetPrice(itemType) + PriceJP2;
        }
		// English puts the number first, so EventCoin and a price of 5 give "5 Koban".
		return GetPrice(itemType) + " " + nameEnglish;
	}

    /// <summary>
    /// Hamster falls under the Diamond case since the two share a value; an unknown currency gives
    /// an empty string, which leaves only the price and the suffix in the button text.
    /// </summary>
    public static string GetCurrencyName(CurrencyType currency, bool japanese)
    {
        switch (currency)
        {
            case CurrencyType.Diamond:
                return japanese ? "ネコ缶" : "Cat food";
            case CurrencyType.Coin:
                return japanese ? "コイン" : "Coin";
            case CurrencyType.EventCoin:
                return japanese ? "小判" : "Koban";
        }
        return string.Empty;
    }

	/// <summary>
	/// Indexes itemList directly, so a value past Max throws ArgumentOutOfRangeException, and Max
	/// itself returns the dummy price 100. GetPriceButton below returns the same value.
	/// </summary>
	public static int GetPrice(ItemType itemType)
 	{
		return itemList[(int)itemType].itemPrice;	
	}

	/// <summary>
	/// 遷移先の画面の説明文を読み込む
	/// </summary>
	/// <returns>説明文</returns>
	/// <param name="itemType"></param>
	public static string GetDescriptionText(ItemType itemType)
	{
		// Japanese text keeps its \n breaks; the Skill entry's English text is empty, so this
		// returns an empty string for Skill outside Japanese.
		if (MainManager.instance.GetLanguageIsJapanese(false)) {
			return itemList[(int)itemType].textJP;
		}
		
		return itemList[(int)itemType].textEN;
	}
	/// <summary>
	/// 遷移先の画面の説明文を読み込む「改行なし」
	/// </summary>
	/// <returns>説明文</returns>
	/// <param name="itemType"></param>
	public static string GetDescriptionTextNonNewLine(ItemType itemType)
	{
		if (MainManager.instance.GetLanguageIsJapanese(false)) {
			// Line breaks are removed with nothing put in their place, which joins Japanese lines
			// directly; English text containing \n would have the words on either side run
			// together.
			return itemList[(int)itemType].textJP.Replace("\n", string.Empty);
		}
		
		return itemList[(int)itemType].textEN.Replace("\n", string.Empty);
	}
	/// <summary>
	/// ダイアの量を取得する
	/// </summary>
	/// <param name="itemType"></param>
	/// <returns></returns>
	public static int GetPriceButton(ItemType itemType)
	{
		// Same lookup as GetPrice; the value is in whatever currency the entry uses, which for the
		// EventShop entries is EventCoin rather than Diamond.
		return itemList[(int)itemType].itemPrice;
	}
}
