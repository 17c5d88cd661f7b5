/*
 * Runs a purchase dialog that spends diamonds, coins or event coins, and holds static lookup
 * tables for the shop's item categories. Inspector-set labels, buttons and callback lists drive
 * the dialog: Open fills the localized text and lays out the share and yes buttons. A click goes
 * through BuyStart or BuyStartDirectDiamond. These check the saved balance, deduct the price and
 * fire the success and close callbacks, or on a shortage hand off to another purchase path. The
 * static part maps a Category to tab sprites, item counts, "new" badge state, sprite names and
 * display names. GetItem credits a won or bought item to the save data and persists it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ObveZa.MonoBehaviour.WWW.Json;

public class BuyDiamondWindow : MonoBehaviour 
{
    /// <summary>
    /// Values are explicit and have gaps. The furniture members Cat (41) through Slide (56) must
    /// stay contiguous because GetItem converts them to another enum by subtracting Cat. None (-1)
    /// lies outside every switch below.
    /// </summary>
    public enum Category
    {
        None = -1,
        AdFree = 0,
        Coin = 1,
        Cash = 2,
        ContinueTicket = 3,
        GachaTicket = 4,
        LifeUp = 5,
        Hammer = 11,
        Rainbow = 12,
        LifeLimitPlus = 13,
        Slow = 14,
        Bomb = 15,
        Cross = 16,
        StagePlayUnlock = 17,
        CatCapacity = 18,
        BabyCatCapacity = 19,
        ItemPack = 20,
        Diamond = 21,
        Diamond_2 = 22,
        Diamond_3 = 23,
        Diamond_4 = 24,
        Diamond_5 = 25,
        Diamond_6 = 26,
        StageUnlock = 31,
        DifficultStageUnlock = 32,
        EventContinueTicket = 33,
        Badge = 34,
        MovePlus = 35,
        Shuffle = 36,
        Skill = 37,
        Exchange = 38,
        EventCoin = 39,

        /// <summary>
        /// Furniture categories. Each method below switches over this same block, so a new
        /// furniture kind has to be added to every one of those switches.
        /// </summary>
        Cat = 41,
        Bed = 42,
        Bowl = 43,
        Board = 44,
        Floor = 45,
        Curtain = 46,
        Food = 47,
        Wall = 48,
        Window = 49,
        Mat = 50,
        Dangle = 51,
        Toy = 52,
        Ball = 53,
        Stand = 54,
        Sofa = 55,
        Slide = 56,

        EventShop = 68,
        FurnitureMax = 69,

        CouplingShortening = 71,
        DressUpGacha = 75,

        DressCapacity = 81,

        DressGachaTicket = 84,

        /// <summary>
        /// These are aliases that share a value with an earlier member: HamsterGacha is 21 like
        /// Diamond, CoinGacha is 1 like Coin, and Permission is 41 like Cat. Any switch case for
        /// Diamond, Coin or Cat therefore also handles them.
        /// </summary>
        HamsterGacha = Diamond,
        CoinGacha = Coin,
        Permission = Cat,
    }

    /// <summary>
    /// Event-only shop items per furniture kind, returned by GetEventItemList. Each list's length
    /// matches the matching Event*Max constant (for example, three toys and EventToyMax = 3).
    /// GetItemNum reads the constants rather than the lists, so changing one means changing the
    /// other.
    /// </summary>
    public static readonly List<BuyDiamondButton.ItemType> EventBedList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventBowlList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop2,
        BuyDiamondButton.ItemType.EventShop3,
    };
    public static readonly List<BuyDiamondButton.ItemType> EventBoardList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop1,
    };
    public static readonly List<BuyDiamondButton.ItemType> EventFloorList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventCurtainList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventFoodList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop5,
        BuyDiamondButton.ItemType.EventShop6,
    };
    public static readonly List<BuyDiamondButton.ItemType> EventWallList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventWindowList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventMatList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop7,
    };
    public static readonly List<BuyDiamondButton.ItemType> EventDangleList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop4,
    };
    public static readonly List<BuyDiamondButton.ItemType> EventBallList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventStandList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventSofaList = new List<BuyDiamondButton.ItemType>()
    {
    };
    public static readonly List<BuyDiamondButton.ItemType> EventSlideList = new List<BuyDiamondButton.ItemType>()
    { 
    };
    public static readonly List<BuyDiamondButton.ItemType> EventToyList = new List<BuyDiamondButton.ItemType>()
    {
        BuyDiamondButton.ItemType.EventShop8,
        BuyDiamondButton.ItemType.EventShop9,
        BuyDiamondButton.ItemType.EventShop10,
    };

    /// <summary>
    /// Display names for the currencies and the hammer item, one Japanese and one English constant
    /// each.
    /// </summary>
    public const string cashNameJp = "ネコ缶";
    public const string cashNameEn = "Cat food";
    public const string CoinNameJp = "コイン";
    public const string CoinNameEn = "Coin";
    public const string EventCoinNameJp = "小判";
    public const string EventCoinNameEn = "Koban";
    public const string hammerNameJp = "ねこじゃらし";
    public const string hammerNameEn = "Setaria";

    [HideInInspector] private const string text2Jp = "ネコ缶と交換しますか？";
    [HideInInspector] private const string text2En = "Do you want to use this?";

    /// <summary>
    /// Count of regular shop items per category. GetItemNum returns these, and sprite lookup uses
    /// them as the upper bound of a valid 1-based item id.
    /// </summary>
    public const int BuyCatMax = 4;
    public const int BedMax = 11;
    public const int BowlMax = 9;
    public const int BoardMax = 12;
    public const int FloorMax = 4;
    public const int CurtainMax = 5;
    public const int FoodMax = 7;
    public const int WallMax = 4;
    public const int WindowMax = 5;
    public const int MatMax = 9;
    public const int DangleMax = 9;
    public const int ToyMax = 9;
    public const int BallMax = 5;
    public const int StandMax = 5;
    public const int SofaMax = 5;
    public const int SlideMax = 5;
    public const int EventShopMax = 10;

    /// <summary>
    /// Extra event items per category, added on top of the regular counts when GetItemNum is asked
    /// to include events.
    /// </summary>
    public const int EventBuyCatMax = 0;
    public const int EventBedMax = 0;
    public const int EventBowlMax = 2;
    public const int EventBoardMax = 1;
    public const int EventFloorMax = 0;
    public const int EventCurtainMax = 0;
    public const int EventFoodMax = 2;
    public const int EventWallMax = 0;
    public const int EventWindowMax = 0;
    public const int EventMatMax = 1;
    public const int EventDangleMax = 1;
    public const int EventToyMax = 3;
    public const int EventBallMax = 0;
    public const int EventStandMax = 0;
    public const int EventSofaMax = 0;
    public const int EventSlideMax = 0;

    /// <summary>
    /// Prefix for the PlayerPrefs keys that record which "new" level each tab has already shown.
    /// </summary>
    private const string FurnitureShopTabKey = "FurnitureShopTabKey";
    /// <summary>
    /// Target "new" values per tab. A tab counts as new while its stored PlayerPrefs value is below
    /// this number, so raising a constant re-marks that tab as new. A value of 0 never shows as
    /// new.
    /// </summary>
    public const int NewBed = 2;
    public const int NewBowl = 1;
    public const int NewBoard = 2;
    public const int NewFloor = 0;
    public const int NewCurtain = 0;
    public const int NewFood = 1;
    public const int NewWall = 0;
    public const int NewWindow = 0;
    public const int NewMat = 1;
    public const int NewDangle = 1;
    public const int NewToy = 1;
    public const int NewBall = 0;
    public const int NewStand = 0;
    public const int NewSofa = 0;
    public const int NewSlide = 0;
    public const int NewEventShop = 1;

	public UILabel title;
    [HideInInspector]
    public string titleJp;
    [HideInInspector]
    public string titleEn;
    public UISprite itemSprite;
	public UILabel text;
    [HideInInspector]
    public string textJp;
    [HideInInspector]
    public string textEn;
    public UILabel text2;

    public UILabel diamondText;
    /// <summary>
    /// Price of the item. It is shown as "x" plus the number and is deducted from the balance
    /// chosen by currency.
    /// </summary>
    [HideInInspector]
    public int itemPrise;
    public int itemNo = -1;
    [HideInInspector]
    public BuyDiamondButton.CurrencyType currency;
    /// <summary>
    /// On a shortage, the TouchMessage targets of plusButton (for diamonds) or coinButton (for
    /// other currencies) are replayed so the player is sent to a way to get more.
    /// </summary>
    public GameObject plusButton;
    public GameObject coinButton;

    /// <summary>
    /// Invoked in list order after a successful deduction, before the close callbacks.
    /// </summary>
    public List<CallMethod> buySccessMethodList;
    /// <summary>
    /// Invoked after every success callback has run. Close() does not run these.
    /// </summary>
    public List<CallMethod> buyCloseMethodList;
    /// <summary>
    /// Invoked instead of the plus or coin buttons when an EventCoin purchase fails for lack of
    /// balance.
    /// </summary>
    public List<CallMethod> buyFailureEventCoinMethodList;

	/// <summary>
	/// Its openFlag shows or hides the dialog, and a successful purchase clears it.
	/// </summary>
	public MessageWindow window;
    /// <summary>
    /// When set, both OnClick and BuyStart route to BuyStartDirectDiamond. That path plays no
    /// purchase sound and can start a billing component when the player is short of currency.
    /// </summary>
    [HideInInspector]
    public bool directFlag = false;

    /// <summary>
    /// Requests the share-button layout in Open. Open clears this flag for non-Japanese players
    /// when DiamondShop.FacebookFlag is off.
    /// </summary>
    [HideInInspector]
    public bool faceBookFlag = false;
    public GameObject faceBookButton;
    public GameObject lineButton;
    public GameObject yesButton;
    /// <summary>
    /// Vector3.zero marks the position as not yet captured. If the yes button really sits at the
    /// origin, the position is simply re-read each time.
    /// </summary>
    private Vector3 yesButtonPosDefault = Vector3.zero;
    /// <summary>
    /// Scratch vector used to build the centered yes-button position.
    /// </summary>
    private Vector3 pos;
    public UILabel facebookButtonLabel;
    
    // Use this for initialization
    void Start () 
    {
        // Localizes the labels once at startup, before any Open call.
        InitBuy();
    }

    // Update is called once per frame
    void Update () 
    {
        // Refreshes the share label every frame, so text changes from MainManager appear without
        // reopening the dialog.
        UpdateFacebookButtonLabel();
    }

    /// <summary>
    /// The GameObject itself can act as the buy button, and the flag decides which purchase routine
    /// runs.
    /// </summary>
    void OnClick()
    {
        if (directFlag == true)
        {
            BuyStartDirectDiamond();
        }
        else
        {
            BuyStart();
        }
    }

    /// <summary>
    /// Fills title, body and confirmation text for the current language and shows the price.
    /// </summary>
    private void InitBuy()
    {
        if (MainManager.instance.GetLanguageIsJapanese() == true)
        {
            title.text = titleJp;
            text.text = textJp;
            text2.text = text2Jp;
        }
        else
        {
            title.text = titleEn;
            text.text = textEn;
            text2.text = text2En;
        }
        diamondText.text = "x" + itemPrise.ToString();
        // Strips line breaks so the body fits on one line. Open leaves them in because it
        // reassigns the text without this step.
        text.text = text.text.Replace("\n", string.Empty);
        SetyesButtonPosDefault();
    }

    /// <summary>
    /// Captures the yes button's starting position once, so that centering it later can be undone.
    /// </summary>
    private void SetyesButtonPosDefault()
    {
        // The button is re-read only while no nonzero position has been stored, so later moves in
        // Open do not overwrite the saved default.
        if (yesButton != null && yesButtonPosDefault == Vector3.zero)
        {
            yesButtonPosDefault = yesButton.transform.localPosition;
        }
    }

	// Public so it can be used as a button
	public void Open() 
    {
		// Opening reapplies the localized text each time, so a language change between openings
		// shows up.
		window.openFlag = true;

        if (MainManager.instance.GetLanguageIsJapanese() == true)
        {
            title.text = titleJp;
            text.text = textJp;
            text2.text = text2Jp;
        }
        else
        {
            title.text = titleEn;
            text.text = textEn;
            text2.text = text2En;
        }
        diamondText.text = "x" + itemPrise.ToString();

        // For non-Japanese players with sharing globally off, the share layout is forced off even
        // if the caller requested it.
        if (MainManager.instance.GetLanguageIsJapanese() == false && DiamondShop.FacebookFlag == false)
        {
            faceBookFlag = false;
        }

        // Layout changes only when both buttons exist, and lineButton is optional throughout.
        if (faceBookButton != null && yesButton != null)
        {
            if (faceBookFlag == true)
            {
                // For Japanese players with a line button, Random.Range(0, 2) returns 0 or 1,
                // giving an even chance of showing it instead of the Facebook button.
                bool isLine = MainManager.instance.GetLanguageIsJapanese() == true && Random.Range(0, 2) == 0 && lineButton != null;
                // Reached here with FacebookFlag off only for Japanese players, because the
                // earlier check cleared faceBookFlag otherwise. The line button is then forced,
                // and if it is missing the Facebook button is hidden and no share button shows.
                if (DiamondShop.FacebookFlag == false)
                {
                    isLine = true;
                }
                faceBookButton.SetActive(!isLine);
                if (lineButton != null)
                {
                    lineButton.SetActive(isLine);
                }
                SetyesButtonPosDefault();
                // In the share layout the yes button returns to its default spot beside the share
                // button.
                yesButton.transform.localPosition = yesButtonPosDefault;
            }
            else
            {
                faceBookButton.SetActive(false);
                if (lineButton != null)
                {
                    lineButton.SetActive(false);
                }
                SetyesButtonPosDefault();
                // With no share button, the yes button is centered horizontally by zeroing x while
                // keeping its default y and z.
                pos = yesButtonPosDefault;
                pos.x = 0f;
                yesButton.transform.localPosition = pos;
            }
        }
    }

    private void UpdateFacebookButtonLabel()
    {
        if (facebookButtonLabel != null)
        {
            facebookButtonLabel.text = MainManager.instance.GetFacebookButtonLabel();
        }
    }

	/// <summary>
	/// Only hides the dialog. No close callbacks run and no currency changes.
	/// </summary>
	public void Close() 
    {
		window.openFlag = false;
	}
	
	/// <summary>
	/// Normal purchase path. The order is: check balance, deduct, run success callbacks, run close
	/// callbacks, hide the window, play the purchase sound.
	/// </summary>
	public void BuyStart()
	{
        // Direct mode is delegated, so callers that always use BuyStart still respect directFlag.
        if (directFlag == true)
        {
            BuyStartDirectDiamond();
            return;
        }

        Debug.Log("OnClickBuy");

        // Deduction happens only after this check, so a balance cannot drop below zero through
        // this method unless the price is negative.
        if (CheckCurrencyNum(currency, itemPrise) == true)
        {
            // The balance is reduced before the callbacks run, so callbacks see the updated
            // amount.
            SubtractionCurrencyNum(currency, itemPrise);

            // Success callbacks must finish before the close callbacks, which may tear down the UI
            // they use.
            for (int i = 0; i < buySccessMethodList.Count; i++)
            {
                buySccessMethodList[i].Send();
            }
            for (int i = 0; i < buyCloseMethodList.Count; i++)
            {
                buyCloseMethodList[i].Send();
            }
            // Closed after all callbacks. If a callback reopens the dialog, this line still hides
            // it.
            window.openFlag = false;
            MainManager.instance.PlaySound(MainManager.SoundType.BuyItem);
        }
        else
        {
            // Event coins are refilled through their own callbacks instead of the shop buttons.
            if (currency == BuyDiamondButton.CurrencyType.EventCoin)
            {
                for (int i = 0; i < buyFailureEventCoinMethodList.Count; i++)
                {
                    buyFailureEventCoinMethodList[i].Send();
                }
            }
            else
            {
                // Diamonds lead to plusButton and every other currency leads to coinButton. The
                // chosen button's TouchMessage entries are replayed as if it had been tapped.
                GameObject buySceneButton = (currency == BuyDiamondButton.CurrencyType.Diamond) ? plusButton : coinButton;
                if (buySceneButton != null)
                {
                    TouchMessage touchMessage = buySceneButton.GetComponent<TouchMessage>();
                    // Each entry is sent with SendMessage and DontRequireReceiver, so a target
                    // without that method is skipped silently. Entries whose sendObject is null
                    // are also skipped.
                    for (int i = 0; i < touchMessage.sendObjects.Count; i++)
                    {
                        if (touchMessage.sendObjects[i].sendObject != null)
                        {
                            touchMessage.sendObjects[i].sendObject.SendMessage(touchMessage.sendObjects[i].methodName,
                                touchMessage.sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same success path as BuyStart but without the sound. On a shortage the handling splits by
    /// currency: event coins run their callbacks, coins replay coinButton, and any other currency
    /// starts the billing component on this GameObject.
    /// </summary>
    public void BuyStartDirectDiamond()
    {
        Debug.Log("OnClickBuy");

        if (CheckCurrencyNum(currency, itemPrise) == true)
        {
            SubtractionCurrencyNum(currency, itemPrise);

            for (int i = 0; i < buySccessMethodList.Count; i++)
            {
                buySccessMethodList[i].Send();
            }
            for (int i = 0; i < buyCloseMethodList.Count; i++)
            {
                buyCloseMethodList[i].Send();
            }
            // No purchase sound here, unlike BuyStart.
            window.openFlag = false;
        }
        else
        {
            if (currency == BuyDiamondButton.CurrencyType.EventCoin)
            {
                for (int i = 0; i < buyFailureEventCoinMethodList.Count; i++)
                {
                    buyFailureEventCoinMethodList[i].Send();
                }
            }
            else if (currency == BuyDiamondButton.CurrencyType.Coin)
            {
                // Inside this branch currency is Coin, so coinButton is the one chosen.
                GameObject buySceneButton = (currency == BuyDiamondButton.CurrencyType.Diamond) ? plusButton : coinButton;
                if (buySceneButton != null)
                {
                    TouchMessage touchMessage = buySceneButton.GetComponent<TouchMessage>();
                    for (int i = 0; i < touchMessage.sendObjects.Count; i++)
                    {
                        if (touchMessage.sendObjects[i].sendObject != null)
                        {
                            touchMessage.sendObjects[i].sendObject.SendMessage(touchMessage.sendObjects[i].methodName,
                                touchMessage.sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
            else
            {
                // Diamonds and any unlisted currency end here. If no billing component is
                // attached, nothing happens.
                Cross.Android.BillingControllerCustom crossDiamondControler = gameObject.GetComponent<Cross.Android.BillingControllerCustom>();
                if (crossDiamondControler != null)
                {
                    crossDiamondControler.OnClickExecuteOnCode();
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when currency is Diamond, Coin or EventCoin and that saved balance is at
    /// least the price. For example, with 50 diamonds a price of 30 passes and a price of 60 fails.
    /// A price of 0 passes for those three.
    /// </summary>
    private bool CheckCurrencyNum(BuyDiamondButton.CurrencyType currency, int itemPrise)
    {
        bool flag;
        if (currency == BuyDiamondButton.CurrencyType.Diamond
            && SaveData.instance.data.diamondPoint >= itemPrise)
        {
            flag = true;
        }
        else if (currency == BuyDiamondButton.CurrencyType.Coin
            && SaveData.instance.data.coinNum >= itemPrise)
        {
            flag = true;
        }
        else if (currency == BuyDiamondButton.CurrencyType.EventCoin
            && SaveData.instance.data.eventCoinNum >= itemPrise)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Reduces the balance matching currency. Any other currency type changes nothing, matching
    /// CheckCurrencyNum, which never passes for those types.
    /// </summary>
    private void SubtractionCurrencyNum(BuyDiamondButton.CurrencyType currency, int itemPrise)
    {
        switch (currency)
        {
            case BuyDiamondButton.CurrencyType.Diamond:
                SaveData.instance.data.diamondPoint -= itemPrise;
                break;
            case BuyDiamondButton.CurrencyType.Coin:
                SaveData.instance.data.coinNum -= itemPrise;
                break;
            case BuyDiamondButton.CurrencyType.EventCoin:
                SaveData.instance.data.eventCoinNum -= itemPrise;
                break;
        }
    }

    /// <summary>商品購入データ送信</summary>
    public static void SendUserItemsData(
        int itemCategory,
        int itemId,
        int stageNumber,
        int itemNum,
        int itemBefore,
        int itemAfter,
        int diamondValue,
        int diamondBefore,
        int diamondAfter)
    {
        // Builds a request from name/value pairs. stageNumber is sent under "coin_type", the
        // diamond amounts under the "coin_*" keys, and the item counts under "user_state01" to
        // "user_state03". All values are sent as decimal strings, and "app_ver" is fixed at "3".
        JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/history/insertUserItems",
            "device_id", Global.deviceId,
            "item_category", itemCategory.ToString(),
            "item_id", itemId.ToString(),
            "coin_type", stageNumber.ToString(),
            "coin_usage", diamondValue.ToString(),
            "coin_before", diamondBefore.ToString(),
            "coin_after", diamondAfter.ToString(),
            "user_state01", itemNum.ToString(),
            "user_state02", itemBefore.ToString(),
            "user_state03", itemAfter.ToString(),
            "app_ver", "3");
        // The request is not sent until Start is called.
        json.Start();
    }

    #region tab

    /// <summary>
    /// Sets the tab image for a furniture or event-shop category. For example, Board becomes
    /// "tab_nail_trimmers", or "tab_nail_trimmers_jp" in Japanese. A category outside the switch
    /// yields an empty name, or "_jp" alone in Japanese.
    /// </summary>
    public static void SetTabSprite(UISprite sprite, Category category)
    {
        string spriteName = string.Empty;
        switch (category)
        {
            case Category.Cat:
                spriteName = "tab_cat";
                break;
            case Category.Bed:
                spriteName = "tab_bed";
                break;
            case Category.Bowl:
                spriteName = "tab_bowl";
                break;
            case Category.Board:
                spriteName = "tab_nail_trimmers";
                break;
            case Category.Floor:
                spriteName = "tab_floor";
                break;
            case Category.Curtain:
                spriteName = "tab_curtain";
                break;
            case Category.Food:
                spriteName = "tab_food";
                break;
            case Category.Wall:
                spriteName = "tab_wall";
                break;
            case Category.Window:
                spriteName = "tab_window";
                break;
            case Category.Mat:
                spriteName = "tab_mat";
                break;
            case Category.Dangle:
                spriteName = "tab_dangle";
                break;
            case Category.Toy:
                spriteName = "tab_toy";
                break;
            case Category.Ball:
                spriteName = "tab_ball";
                break;
            case Category.Stand:
                spriteName = "tab_toy_s";
                break;
            case Category.Sofa:
                spriteName = "tab_sofa";
                break;
            case Category.Slide:
                spriteName = "tab_slide";
                break;
            case Category.EventShop:
                spriteName = "tab_exchange";
                break;
        }

        // The Japanese suffix is appended after the switch, so every mapped name needs a matching
        // "_jp" sprite in the atlas.
        if (MainManager.instance.GetLanguageIsJapanese(true) == true)
        {
            spriteName += "_jp";
        }
        sprite.spriteName = spriteName;
    }

    /// <summary>
    /// Returns the first item type of the category's range. Any category not listed returns
    /// ItemType.Max.
    /// </summary>
    public static BuyDiamondButton.ItemType GetItemType(Category category)
    {
        switch (category)
        {
            case Category.Cat:
                return BuyDiamondButton.ItemType.Bed1;
            case Category.Bed:
                return BuyDiamondButton.ItemType.Bed1;
            case Category.Bowl:
                return BuyDiamondButton.ItemType.Bowl1;
            case Category.Board:
                return BuyDiamondButton.ItemType.Board1;
            case Category.Floor:
                return BuyDiamondButton.ItemType.Floor1;
            case Category.Curtain:
                return BuyDiamondButton.ItemType.Curtain1;
            case Category.Food:
                return BuyDiamondButton.ItemType.Food1;
            case Category.Wall:
                return BuyDiamondButton.ItemType.Wall1;
            case Category.Window:
                return BuyDiamondButton.ItemType.Window1;
            case Category.Mat:
                return BuyDiamondButton.ItemType.Mat1;
            case Category.Dangle:
                return BuyDiamondButton.ItemType.Dangle1;
            case Category.Toy:
                return BuyDiamondButton.ItemType.Toy1;
            case Category.Ball:
                return BuyDiamondButton.ItemType.Ball1;
            case Category.Stand:
                return BuyDiamondButton.ItemType.Stand1;
            case Category.Sofa:
                return BuyDiamondButton.ItemType.Sofa1;
            case Category.Slide:
                return BuyDiamondButton.ItemType.Slide1;
            case Category.EventShop:
                return BuyDiamondButton.ItemType.EventShop1;
        }

        // Fallback for non-shop categories such as currencies and tickets.
        return BuyDiamondButton.ItemType.Max;
    }

    /// <summary>
    /// Returns the regular item count for a category, plus the event count when eventInclude is
    /// true. For example, Toy gives 9, or 9 + 3 = 12 with events. EventShop gives 10 either way,
    /// and non-shop categories give 0.
    /// </summary>
    public static int GetItemNum(Category category, bool eventInclude)
    {
        int itemNum = 0;
        switch (category)
        {
            case Category.Cat:
                itemNum = BuyCatMax;
                break;
            case Category.Bed:
                itemNum = BedMax;
                break;
            case Category.Bowl:
                itemNum = BowlMax;
                break;
            case Category.Board:
                itemNum = BoardMax;
                break;
            case Category.Floor:
                itemNum = FloorMax;
                break;
            case Category.Curtain:
                itemNum = CurtainMax;
                break;
            case Category.Food:
                itemNum = FoodMax;
                break;
            case Category.Wall:
                itemNum = WallMax;
                break;
            case Category.Window:
                itemNum = WindowMax;
                break;
            case Category.Mat:
                itemNum = MatMax;
                break;
            case Category.Dangle:
                itemNum = DangleMax;
                break;
            case Category.Toy:
                itemNum = ToyMax;
                break;
            case Category.Ball:
                itemNum = BallMax;
                break;
            case Category.Stand:
                itemNum = StandMax;
                break;
            case Category.Sofa:
                itemNum = SofaMax;
                break;
            case Category.Slide:
                itemNum = SlideMax;
                break;
            case Category.EventShop:
                itemNum = EventShopMax;
                break;
        }
        
        // Event items are numbered after the regular ones, which is why the two counts are added
        // together.
        if (eventInclude == true)
        {
            itemNum += GetEventItemNum(category);
        }
        return itemNum;
    }

    /// <summary>
    /// Per-category event item counts. EventShop and every non-furniture category return 0.
    /// </summary>
    private static int GetEventItemNum(BuyDiamondWindow.Category category)
    {
        switch (category)
        {
            case Category.Cat:
                return EventBuyCatMax;
            case Category.Bed:
                return EventBedMax;
            case Category.Bowl:
                return EventBowlMax;
            case Category.Board:
                return EventBoardMax;
            case Category.Floor:
                return EventFloorMax;
            case Category.Curtain:
                return EventCurtainMax;
            case Category.Food:
                return EventFoodMax;
            case Category.Wall:
                return EventWallMax;
            case Category.Window:
                return EventWindowMax;
            case Category.Mat:
                return EventMatMax;
            case Category.Dangle:
                return EventDangleMax;
            case Category.Toy:
                return EventToyMax;
            case Category.Ball:
                return EventBallMax;
            case Category.Stand:
                return EventStandMax;
            case Category.Sofa:
                return EventSofaMax;
            case Category.Slide:
                return EventSlideMax;
        }
        return 0;
    }

    /// <summary>
    /// タブの新着値を公開する
    /// </summary>
    /// <param name="category">カテゴリー</param>
    public static void UpdateTabKeyValue(Category category)
    {
        // Stores the tab's current target value under the prefix plus the numeric category, for
        // example "FurnitureShopTabKey42" for Bed. This clears the badge until the matching New*
        // constant is raised.
        int categoryNum = (int)category;
        PlayerPrefs.SetInt(FurnitureShopTabKey + categoryNum, GetTabNewValue(category));
    }

    /// <summary>
    /// タブの現在値を取得する
    /// </summary>
    /// <param name="category">カテゴリー</param>
    public static int GetTabKeyValue(Category category)
    {
        int categoryNum = (int)category;
        return PlayerPrefs.GetInt(FurnitureShopTabKey + categoryNum, 0);
    }

    /// <summary>
    /// タブに新着があるか
    /// </summary>
    /// <param name="category">カテゴリー</param>
    public static bool GetTabIsNew(Category category)
    {
        // Unset keys read as 0. Bed (NewBed = 2) is therefore new until UpdateTabKeyValue stores
        // 2. Floor (0) is never new because 0 < 0 is false.
        return GetTabKeyValue(category) < GetTabNewValue(category);
    }

    /// <summary>
    /// Returns the New* constant for the category. Cat is fixed at 0, so it never shows as new.
    /// </summary>
    public static int GetTabNewValue(Category category)
    {
        switch (category)
        {
            case Category.Cat:
                return 0;
            case Category.Bed:
                return NewBed;
            case Category.Bowl:
                return NewBowl;
            case Category.Board:
                return NewBoard;
            case Category.Floor:
                return NewFloor;
            case Category.Curtain:
                return NewCurtain;
            case Category.Food:
                return NewFood;
            case Category.Wall:
                return NewWall;
            case Category.Window:
                return NewWindow;
            case Category.Mat:
                return NewMat;
            case Category.Dangle:
                return NewDangle;
            case Category.Toy:
                return NewToy;
            case Category.Ball:
                return NewBall;
            case Category.Stand:
                return NewStand;
            case Category.Sofa:
                return NewSofa;
            case Category.Slide:
                return NewSlide;
            case Category.EventShop:
                return NewEventShop;
        }
        // Categories outside the tab set return -1. The stored value defaults to 0 and can only be
        // set to this same -1, so they are never reported as new.
        return -1;
    }

    #endregion

    /// <summary>
    /// Short per-category code for furniture. EventShop and non-furniture categories return an
    /// empty string.
    /// </summary>
    public static string GetItemPost(Category category)
    {
        switch (category)
        {
            case Category.Cat:
                return "c";
            case Category.Bed:
                return "h";
            case Category.Bowl:
                return "b";
            case Category.Board:
                return "t";
            case Category.Floor:
                return "f";
            case Category.Curtain:
                return "ct";
            case Category.Food:
                return "fd";
            case Category.Wall:
                return "w";
            case Category.Window:
                return "wd";
            case Category.Mat:
                return "m";
            case Category.Dangle:
                return "d";
            case Category.Toy:
                return "to";
            case Category.Ball:
                return "ba";
            case Category.Stand:
                return "st";
            case Category.Sofa:
                return "so";
            case Category.Slide:
                return "sl";
        }
        return string.Empty;
    }

    /// <summary>
    /// Localized display name for a furniture category, with an empty string for any other
    /// category.
    /// </summary>
    public static string GetItemName(Category category)
    {
        bool isJp = MainManager.instance.GetLanguageIsJapanese(true);
        switch (category)
        {
            case Category.Cat:
                return (isJp == false) ? "Cat" : "ネコ";
            case Category.Bed:
                return (isJp == false) ? "Bed" : "ベッド";
            case Category.Bowl:
                return (isJp == false) ? "Bowl" : "ボウル";
            case Category.Board:
                return (isJp == false) ? "Nail" : "爪とぎ";
            case Category.Floor:
                return (isJp == false) ? "Floor" : "床";
            case Category.Curtain:
                return (isJp == false) ? "Curtain" : "カーテン";
            case Category.Food:
                return (isJp == false) ? "Food" : "ごはん";
            case Category.Wall:
                return (isJp == false) ? "Wall" : "壁紙";
            case Category.Window:
                return (isJp == false) ? "Window" : "窓";
            case Category.Mat:
                return (isJp == false) ? "Mat" : "マット";
            case Category.Dangle:
                return (isJp == false) ? "Stand" : "スタンド";
            case Category.Toy:
                return (isJp == false) ? "Dangle" : "オモチャ";
            case Category.Ball:
                return (isJp == false) ? "Ball" : "ボール";
            case Category.Stand:
                return (isJp == false) ? "Toy" : "オモチャ";
            case Category.Sofa:
                return (isJp == false) ? "Sofa" : "ソファ";
            case Category.Slide:
                return (isJp == false) ? "Slide" : "滑り台";
        }
        return string.Empty;
    }

    /// <summary>
    /// Prefixes the shop-icon marker, so Bed with id 3 becomes "shop_icon_bed_3". Cat and unmapped
    /// categories yield "shop_icon_" alone.
    /// </summary>
    public static string GetShopItemSpriteName(Category category, int itemId)
    {
        string spriteName = "shop_icon_";
        spriteName += GetItemSpriteName(category, itemId);

        return spriteName;
    }

    /// <summary>
    /// Joins the category's sprite stem with the id without range checking. Stand uses the "toy_s_"
    /// stem, matching its "tab_toy_s" tab sprite.
    /// </summary>
    public static string GetItemSpriteName(Category category, int itemId)
    {
        string spriteName = string.Empty;
        switch (category)
        {
            case Category.Cat:
                spriteName = string.Empty;
                break;
            case Category.Bed:
                spriteName = "bed_" + itemId;
                break;
            case Category.Bowl:
                spriteName = "bowl_" + itemId;
                break;
            case Category.Board:
                spriteName = "board_" + itemId;
                break;
            case Category.Floor:
                spriteName = "floor_" + itemId;
                break;
            case Category.Curtain:
                spriteName = "curtain_" + itemId;
                break;
            case Category.Food:
                spriteName = "food_" + itemId;
                break;
            case Category.Wall:
                spriteName = "wall_" + itemId;
                break;
            case Category.Window:
                spriteName = "window_" + itemId;
                break;
            case Category.Mat:
                spriteName = "mat_" + itemId;
                break;
            case Category.Dangle:
                spriteName = "dangle_" + itemId;
                break;
            case Category.Toy:
                spriteName = "toy_" + itemId;
                break;
            case Category.Ball:
                spriteName = "ball_" + itemId;
                break;
            case Category.Stand:
                spriteName = "toy_s_" + itemId;
                break;
            case Category.Sofa:
                spriteName = "sofa_" + itemId;
                break;
            case Category.Slide:
                spriteName = "slide_" + itemId;
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Keyed by ORMAccess.CategoryType rather than Category. Cat and unmatched values return null,
    /// and the other furniture kinds return their list, which may be empty. Callers have to handle
    /// null separately from empty.
    /// </summary>
    public static List<BuyDiamondButton.ItemType> GetEventItemList(ORMAccess.CategoryType category)
    {
        switch (category)
        {
            case ORMAccess.CategoryType.Cat:
                return null;
            case ORMAccess.CategoryType.Bed:
                return EventBedList;
            case ORMAccess.CategoryType.Bowl:
                return EventBowlList;
            case ORMAccess.CategoryType.Board:
                return EventBoardList;
            case ORMAccess.CategoryType.Floor:
                return EventFloorList;
            case ORMAccess.CategoryType.Curtain:
                return EventCurtainList;
            case ORMAccess.CategoryType.Food:
                return EventFoodList;
            case ORMAccess.CategoryType.Wall:
                return EventWallList;
            case ORMAccess.CategoryType.Window:
                return EventWindowList;
            case ORMAccess.CategoryType.Mat:
                return EventMatList;
            case ORMAccess.CategoryType.Dangle:
                return EventDangleList;
            case ORMAccess.CategoryType.Toy:
                return EventToyList;
            case ORMAccess.CategoryType.Ball:
                return EventBallList;
            case ORMAccess.CategoryType.Stand:
                return EventStandList;
            case ORMAccess.CategoryType.Sofa:
                return EventSofaList;
            case ORMAccess.CategoryType.Slide:
                return EventSlideList;
        }
        return null;
    }

    /// <summary>
    /// Assigns an icon to sprite and returns the name it set. Consumable and currency categories
    /// take a fixed name on the normal atlas. Cat and furniture take a per-item sprite on their own
    /// atlas. An unmapped category, or an out-of-range id, sets an empty sprite name.
    /// </summary>
    public static string SetSpriteName(UISprite sprite, Category category, int itemId = 0)
    {
        string spriteName = string.Empty;
        bool isEnd = false;

        switch (category)
        {
            case Category.ContinueTicket:
                spriteName = "continue";
                break;
            case Category.LifeUp:
                spriteName = "life";
                break;
            case Category.Hammer:
                spriteName = "sword";
                break;
            case Category.Rainbow:
                spriteName = "block_19_1";
                break;
            case Category.LifeLimitPlus:
                spriteName = "add_life";
                break;
            case Category.Bomb:
                spriteName = "block_16_1";
                break;
            case Category.Cross:
                spriteName = "block_14_1";
                break;
            case Category.Diamond:
                spriteName = "diamond";
                break;
            case Category.Coin:
                spriteName = "coin";
                break;
            case Category.EventCoin:
                spriteName = "event_coin";
                break;
            case Category.StageUnlock:
                spriteName = "frame_6_1";
                break;
            case Category.DifficultStageUnlock:
                spriteName = "frame_6_6";
                break;
            case Category.EventContinueTicket:
                spriteName = "continue_event";
                break;
            case Category.Badge:
                spriteName = "event_badge";
                break;
            case Category.MovePlus:
                spriteName = "move_plus";
                break;
            case Category.Shuffle:
                spriteName = "itemboard_bt_1";
                break;
            case Category.Exchange:
                spriteName = "itemboard_bt_3";
                break;
            case Category.DressGachaTicket:
                spriteName = "ticket_dress";
                break;
            case Category.Cat:
                // Cat ids are 1-based and bounded by the master cat list. For an id outside that
                // range the atlas and position are left untouched and the name stays empty.
                if (itemId <= SaveData.instance.mst_catList.Count && itemId > 0)
                {
                    sprite.atlas = MainManager.instance.catAtlasList.GetAtlas(itemId);
                    // Vector3.back is (0, 0, -1), so each call moves the sprite 10 units further
                    // along -z. Repeated calls on the same sprite keep moving it.
                    sprite.transform.localPosition += Vector3.back * 10f;
                    spriteName = CatManager.GetImageName(itemId, 1);
                }

                isEnd = true;
                break;
            case Category.Bed:
            case Category.Bowl:
            case Category.Board:
            case Category.Floor:
            case Category.Curtain:
            case Category.Food:
            case Category.Wall:
            case Category.Window:
            case Category.Mat:
            case Category.Dangle:
            case Category.Toy:
            case Category.Ball:
            case Category.Stand:
            case Category.Sofa:
            case Category.Slide:
                // Calls the private overload that takes the sprite. It switches atlas, moves the
                // sprite and rescales it.
                spriteName = BuyDiamondWindow.GetItemSpriteName(sprite, itemId, category);
                isEnd = true;
                break;
        }

        // Only the fixed-name categories reach this. Their sprites have to be on the normal atlas,
        // so a sprite reused after showing a cat or furniture icon is switched back. Nothing
        // changes when the atlas names already match.
        if (isEnd == false && MainManager.instance.catAtlasList != null && 
            MainManager.instance.catAtlasList.normalSprite != null &&
            sprite.atlas.name != MainManager.instance.catAtlasList.normalSprite.atlas.name)
        {
            sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
        }
       

        sprite.spriteName = spriteName;
        return spriteName;
    }

    /// <summary>
    /// アイテムNoからスプライトのパスを取得する
    /// </summary>
    private static string GetItemSpriteName(UISprite sprite, int itemId, Category category)
    {
        // Valid ids run from 1 to the regular plus event count. For Toy, ids 1 to 12 get a sprite
        // and 13 returns an empty name without touching the sprite.
        string spriteName = string.Empty;
        if (itemId <= BuyDiamondWindow.GetItemNum(category, true) && itemId > 0)
        {
            sprite.atlas = MainManager.instance.catAtlasList.shopAtlas;
            sprite.transform.localPosition += Vector3.back * 10f;
            spriteName = BuyDiamondWindow.GetShopItemSpriteName(category, itemId);

            Vector3 scale = sprite.transform.localScale;
            // Squashes the height to 0.761 of the width. For example, an x scale of 100 gives a y
            // scale of 76.1. The old y is discarded, so repeated calls give the same result.
            scale.y = scale.x * 0.761f;
            sprite.transform.localScale = scale;
        }
        return spriteName;
    }

    /// <summary>
    /// Fallback display for an item this build cannot show: a localized "not supported" label and a
    /// fixed placeholder icon.
    /// </summary>
    public static void NotSupport(UISprite iconSprite, UILabel itemNameLabel)
    {
        itemNameLabel.text = (MainManager.instance.GetLanguageIsJapanese() == false)
            ? "Version not supported" : "バージョン未対応";
        iconSprite.spriteName = "block_24_1";
    }

    /// <summary>
    /// ガチャなどで商品が当たった時の処理
    /// </summary>
    public static int GetItem(Category category, int itemId, int itemNum, int scale = 0, bool reloadScene = true)
    {
        // Credits itemNum of the item and returns the new total for counter categories. The return
        // is 0 for stage unlocks and furniture, and an unmatched category adds nothing. The save
        // data is written in every case.
        int value = 0;
        switch (category)
        {
            case Category.ContinueTicket:
                SaveData.instance.data.continuePoint += itemNum;
                value = SaveData.instance.data.continuePoint;
                break;
            case Category.LifeUp:
                SaveData.instance.data.chancePoint += itemNum;
                value = SaveData.instance.data.chancePoint;
                break;
            case Category.EventContinueTicket:
                SaveData.instance.data.eventContinueTicket += itemNum;
                value = SaveData.instance.data.eventContinueTicket;
                break;
            case Category.Hammer:
                SaveData.instance.data.hammerPoint += itemNum;
                value = SaveData.instance.data.hammerPoint;
                break;
            case Category.Rainbow:
                SaveData.instance.data.rainbowPoint += itemNum;
                value = SaveData.instance.data.rainbowPoint;
                break;
            // Raises both the extra-life limit and the current life count. For example, addChance
            // 2 and chancePoint 5 with itemNum 1 become 3 and 6, and 3 is returned.
            case Category.LifeLimitPlus:
                SaveData.instance.data.addChance += itemNum;
                SaveData.instance.data.chancePoint += itemNum;
                value = SaveData.instance.data.addChance;
                break;
            case Category.Bomb:
                SaveData.instance.data.bombPoint += itemNum;
                value = SaveData.instance.data.bombPoint;
                break;
            case Category.Cross:
                SaveData.instance.data.crossPoint += itemNum;
                value = SaveData.instance.data.crossPoint;
                break;
            case Category.MovePlus:
                SaveData.instance.data.movePlus += itemNum;
                value = SaveData.instance.data.movePlus;
                break;
            case Category.Shuffle:
                SaveData.instance.data.shuffleNum += itemNum;
                value = SaveData.instance.data.shuffleNum;
                break;
            case Category.Exchange:
                SaveData.instance.data.exchangeNum += itemNum;
                value = SaveData.instance.data.exchangeNum;
                break;
            case Category.Diamond:
                SaveData.instance.data.diamondPoint += itemNum;
                value = SaveData.instance.data.diamondPoint;
                break;
            case Category.Coin:
                SaveData.instance.data.coinNum += itemNum;
                value = SaveData.instance.data.coinNum;
                break;
            case Category.EventCoin:
                SaveData.instance.data.eventCoinNum += itemNum;
                value = SaveData.instance.data.eventCoinNum;
                break;
            // Here itemNum is the number of stages to unlock from the first, and itemId is the
            // star value each one is raised to at least.
            case Category.StageUnlock:
                WorldManager.worldMode = WorldManager.Mode.Normal;
                for (int i = 0; i < itemNum; i++)
                {
                    // A stage past the end of the list is appended with itemId, and an existing
                    // one is only raised, never lowered. For example, [3, 1] with itemNum 3 and
                    // itemId 2 becomes [3, 2, 2].
                    if (SaveData.instance.data.stageStars.Count < i + 1)
                    {
                        SaveData.instance.data.stageStars.Add(itemId);
                    }
                    else
                    {
                        if (SaveData.instance.data.stageStars[i] < itemId)
                        {
                            SaveData.instance.data.stageStars[i] = itemId;
                        }
                    }
                    // Stage numbers are 1-based, hence i + 1. The first argument selects mode 0
                    // here and mode 1 in the difficult branch.
                    SaveData.instance.StageSave(0, i + 1, SaveData.instance.data.stageStars[i]);
                }
                // Recomputes the level from the updated stars. The difficult branch does not make
                // this call.
                SaveData.instance.SetLevelFromStar(true);
                // The reload shows the newly unlocked stages. Passing false lets a caller award
                // several items before reloading.
                if (reloadScene == true)
                {
                    SceneManager2.instance.Load(Application.loadedLevelName);
                }
                break;
            // Same unlock rule as the normal stages, applied to the difficult star list and saved
            // under mode 1.
            case Category.DifficultStageUnlock:
                WorldManager.worldMode = WorldManager.Mode.Difficult;
                for (int i = 0; i < itemNum; i++)
                {
                    if (SaveData.instance.stageStarsData.difficult.Count < i + 1)
                    {
                        SaveData.instance.stageStarsData.difficult.Add(itemId);
                    }
                    else
                    {
                        if (SaveData.instance.stageStarsData.difficult[i] < itemId)
                        {
                            SaveData.instance.stageStarsData.difficult[i] = itemId;
                        }
                    }
                    SaveData.instance.StageSave(1, i + 1, SaveData.instance.stageStarsData.difficult[i]);
                }
                if (reloadScene == true)
                {
                    SceneManager2.instance.Load(Application.loadedLevelName);
                }
                break;
            case Category.Cat:
            case Category.Bed:
            case Category.Bowl:
            case Category.Board:
            case Category.Floor:
            case Category.Curtain:
            case Category.Food:
            case Category.Wall:
            case Category.Window:
            case Category.Mat:
            case Category.Dangle:
            case Category.Toy:
            case Category.Ball:
            case Category.Stand:
            case Category.Sofa:
            case Category.Slide:
                // The offset turns Cat (41) into 1, Bed into 2, and so on up to Slide into 16,
                // then casts that number to ORMAccess.CategoryType. It depends on the furniture
                // members staying contiguous.
                ORMAccess.CategoryType categoryType = (ORMAccess.CategoryType)((int)category - (int)Category.Cat + 1);
                MainManager.instance.GetCatGift(categoryType, itemId, scale);
                // After receiving a cat, the cat list is reloaded so the new cat is part of the
                // saved state before any scene reload.
                if (categoryType == ORMAccess.CategoryType.Cat)
                {
                    SaveData.instance.LoadUserCat();
                }

                if (reloadScene == true)
                {
                    SceneManager2.instance.Load(Application.loadedLevelName);
                }
                break;
            // Here itemId is cast to a DressUp.Type and the credited total for it is returned.
            case Category.DressUpGacha:
                SaveData.instance.GetDressItem((DressUp.Type)itemId, itemNum);
                value = SaveData.instance.GetDress((DressUp.Type)itemId, itemNum);
                // Marks the dress gacha flag as 1 whenever a dress item is awarded.
                SaveData.instance.data.gachaFree = 1;
                break;
            case Category.DressCapacity:
                SaveData.instance.data.dressCapacity += itemNum;
                value = SaveData.instance.data.dressCapacity;
                break;
            case Category.DressGachaTicket:
                SaveData.instance.data.dressGachaTicket += itemNum;
                value = SaveData.instance.data.dressGachaTicket;
                break;
        }
        // Saved even when the category matched no case, so every call writes the save data once.
        SaveData.instance.Save();
        return value;
    }

    /// <summary>
    /// Plain numbered identifiers from 0 to 6 used alongside the purchase categories.
    /// </summary>
    public enum ItemId
    {
        Buy = 0,
        Use = 1,
        Get = 2,
        Roulette = 3,

        BuyCoin = 4,
        BuyEventCoin=5,
        DressUpGacha = 6,//ドレスアップガチャ
    }
}
