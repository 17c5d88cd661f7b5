/*
 * Runs a weighted two-stage prize draw from a static roulette table, plays the result animation,
 * grants the prize and reopens the roulette window. TouchStart calls CreateTarget, which groups
 * the rows for one gacca_id into categoryList. TouchStart then picks a category by its percentage
 * and a piece inside it by p_weight, sets up the ball, item and hamster previews, and calls
 * GetItem to grant and report the prize. Update polls the animator and calls FinishGachaAnimation,
 * which either reloads the scene or reopens the window directly. The static GachaWindowOpenFlag
 * carries the reopen request across that scene reload, and prizeNo and pieceListNo hold the
 * current pick for every later step.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using ObveZa.MonoBehaviour.WWW.Json;
 
public class GachaTest : MonoBehaviour {
	
	[SerializeField] Animator	gachaAnimator;
	[SerializeField] UISprite gachaItemSprite;
	[SerializeField] UILabel gachaItemNum;
	[SerializeField] GameObject dressUpItem;
    [SerializeField]
    MessageWindow messageWindow;
	[SerializeField] UILabel dressUpLabel;

    #region JSON用
    /// <summary>
    /// One row of the roulette table. piece_id 0 marks a price row that UpdateGachaPrice reads, a
    /// positive piece_id groups rows into one category, and a negative piece_id makes a category of
    /// its own. For price rows, weight holds the price, and for the other rows it holds the
    /// category weight.
    /// </summary>
    [Serializable]
    public class RouletteList
    {
        public int id;
        public int gacca_id;
        public int piece_id = 0;
        public int piece_weight = 0;
        public string name;
        public int weight;
        public int e_cat;
        public int e_id;
        public int e_vol;
        public int rare;
    }
    /// <summary>
    /// Response shape for the roulette list request, deserialized in LoadCollectionRouletteSuccess.
    /// </summary>
    [Serializable]
    public class LoadRouletteList
    {
        public List<RouletteList> gacca_list = new List<RouletteList>();
    }
    #endregion

    /// <summary>
    /// One drawable category built by CreateTarget. p_weight, category, itemId, itemNum and rare
    /// are parallel lists, and one index (pieceListNo) selects one piece across all of them. id,
    /// r_id, p_id and percentage come from the first row seen for the group, and p_id is always
    /// stored positive.
    /// </summary>
    [Serializable]
	public class Category {
		public int id = 1;
		public int r_id = 1;
		public int p_id = -1;
		public List<int> p_weight = new List<int>();
        public List<BuyDiamondWindow.Category> category = new List<BuyDiamondWindow.Category>();
        public List<int> itemId = new List<int>();
		public List<int> itemNum = new List<int>();
		public float percentage = 0.0f;
		public List<int> rare = new List<int>();
	}
	
	/// <summary>
	/// Rebuilt by CreateTarget on every draw, sorted by ascending p_id; prizeNo indexes it.
	/// </summary>
	public List<Category> categoryList = new List<Category>();

	[SerializeField]
	public GameObject newSprite;
	
	public float	randomPercentage = 0.0f;
	/// <summary>
	/// Index of the drawn category in categoryList, read later by Update, GetItem and
	/// FinishGachaAnimation.
	/// </summary>
	public int		prizeNo = 0;
	/// <summary>
	/// Index of the drawn piece within the parallel lists of categoryList[prizeNo].
	/// </summary>
	public int		pieceListNo = 0;

    /// <summary>
    /// Normalized animation time after which TouchSkipObject may end the animation early.
    /// </summary>
    private const float GachaNextTime = 0.55f;

    private const float GachaItemTime = 0.3f;

    private const string BallSpriteName = "gacha_4";

    public UILabel priceLabelDress;

    public BuyDiamondButton dressUpButton;

    /// <summary>
    /// Survives a scene reload: FinishGachaAnimation sets it before reloading, and the next
    /// instance's Start moves it into gachaWindowOpenFlag.
    /// </summary>
    public static bool GachaWindowOpenFlag = false;

    /// <summary>
    /// Per-instance copy that Update checks so the window opens once after the reload.
    /// </summary>
    private bool gachaWindowOpenFlag = false;
	
	/// <summary>
	/// Highest rarity handled; the rarity presence list in TouchStart has ballSpriteNum+1 entries,
	/// one per rarity 1 to 4.
	/// </summary>
	private const int ballSpriteNum = 3;
    public UILabel coinNum;
    public HamsterAnimation hamsterAnimation;
    public int gachaId;
    public UISprite ballSprite;
    /// <summary>
    /// Decorative balls; TouchStart gives each one a rarity that the current draw can actually
    /// produce.
    /// </summary>
    public List<UISprite> ballSpriteList = new List<UISprite>();
    /// <summary>
    /// Built-in table used until LoadCollectionRouletteSuccess replaces it with a non-empty server
    /// list. It contains no piece_id 0 rows, so UpdateGachaPrice finds no price here, and each row
    /// has its own piece_id, so each row becomes a one-piece category.
    /// </summary>
    public static List<RouletteList> roulette_list = new List<RouletteList>()
    {
        new RouletteList { id = 2, gacca_id = 2, weight = 10, piece_id = 1, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 1, rare = 3 },
        new RouletteList { id = 3, gacca_id = 2, weight = 10, piece_id = 2, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 2, rare = 3 },
        new RouletteList { id = 4, gacca_id = 2, weight = 10, piece_id = 3, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 3, rare = 3 },
        new RouletteList { id = 5, gacca_id = 2, weight = 10, piece_id = 4, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 4, rare = 3 },
        new RouletteList { id = 6, gacca_id = 2, weight = 10, piece_id = 5, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 5, rare = 3 },
        new RouletteList { id = 7, gacca_id = 2, weight = 10, piece_id = 6, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 6, rare = 3 },
        new RouletteList { id = 8, gacca_id = 2, weight = 10, piece_id = 7, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 7, rare = 3 },
        new RouletteList { id = 9, gacca_id = 2, weight = 10, piece_id = 8, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 8, rare = 3 },
        new RouletteList { id = 10, gacca_id = 2, weight = 10, piece_id = 9, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 9, rare = 3 },
        new RouletteList { id = 11, gacca_id = 2, weight = 10, piece_id = 10, piece_weight = -1, name = "頭", e_cat = 75, e_vol = 10, rare = 3 },
        new RouletteList { id = 12, gacca_id = 2, weight = 10, piece_id = 11, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 1, rare = 4 },
        new RouletteList { id = 13, gacca_id = 2, weight = 10, piece_id = 12, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 2, rare = 4 },
        new RouletteList { id = 14, gacca_id = 2, weight = 10, piece_id = 13, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 3, rare = 4 },
        new RouletteList { id = 15, gacca_id = 2, weight = 10, piece_id = 14, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 4, rare = 4 },
        new RouletteList { id = 16, gacca_id = 2, weight = 10, piece_id = 15, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 5, rare = 4 },
        new RouletteList { id = 17, gacca_id = 2, weight = 10, piece_id = 16, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 6, rare = 4 },
        new RouletteList { id = 18, gacca_id = 2, weight = 10, piece_id = 17, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 7, rare = 4 },
        new RouletteList { id = 19, gacca_id = 2, weight = 10, piece_id = 18, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 8, rare = 4 },
        new RouletteList { id = 20, gacca_id = 2, weight = 10, piece_id = 19, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 9, rare = 4 },
        new RouletteList { id = 21, gacca_id = 2, weight = 10, piece_id = 20, piece_weight = -1, name = "服", e_cat = 75, e_id = 1, e_vol = 10, rare = 4 },
        new RouletteList { id = 22, gacca_id = 2, weight = 10, piece_id = 21, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 1, rare = 2 },
        new RouletteList { id = 23, gacca_id = 2, weight = 10, piece_id = 22, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 2, rare = 2 },
        new RouletteList { id = 24, gacca_id = 2, weight = 10, piece_id = 23, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 3, rare = 2 },
        new RouletteList { id = 25, gacca_id = 2, weight = 10, piece_id = 24, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 4, rare = 2 },
        new RouletteList { id = 26, gacca_id = 2, weight = 10, piece_id = 25, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 5, rare = 2 },
        new RouletteList { id = 27, gacca_id = 2, weight = 10, piece_id = 26, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 6, rare = 2 },
        new RouletteList { id = 28, gacca_id = 2, weight = 10, piece_id = 27, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 7, rare = 2 },
        new RouletteList { id = 29, gacca_id = 2, weight = 10, piece_id = 28, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 8, rare = 2 },
        new RouletteList { id = 30, gacca_id = 2, weight = 10, piece_id = 29, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 9, rare = 2 },
        new RouletteList { id = 31, gacca_id = 2, weight = 10, piece_id = 30, piece_weight = -1, name = "顔", e_cat = 75, e_id = 2, e_vol = 10, rare = 2 },
        new RouletteList { id = 32, gacca_id = 2, weight = 10, piece_id = 31, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 1, rare = 1 },
        new RouletteList { id = 33, gacca_id = 2, weight = 10, piece_id = 32, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 2, rare = 1 },
        new RouletteList { id = 34, gacca_id = 2, weight = 10, piece_id = 33, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 3, rare = 1 },
        new RouletteList { id = 35, gacca_id = 2, weight = 10, piece_id = 34, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 4, rare = 1 },
        new RouletteList { id = 36, gacca_id = 2, weight = 10, piece_id = 35, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 5, rare = 1 },
        new RouletteList { id = 37, gacca_id = 2, weight = 10, piece_id = 36, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 6, rare = 1 },
        new RouletteList { id = 38, gacca_id = 2, weight = 10, piece_id = 37, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 7, rare = 1 },
        new RouletteList { id = 39, gacca_id = 2, weight = 10, piece_id = 38, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 8, rare = 1 },
        new RouletteList { id = 40, gacca_id = 2, weight = 10, piece_id = 40, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 9, rare = 1 },
        new RouletteList { id = 41, gacca_id = 2, weight = 10, piece_id = 41, piece_weight = -1, name = "尻尾", e_cat = 75, e_id = 3, e_vol = 10, rare = 1 },
    };
    /// <summary>
    /// Orders categories by p_id using subtraction, which stays in range for the small ids used
    /// here.
    /// </summary>
    private static Comparison<Category> compareByPieceId;

    /// <summary>
    /// The animator is hidden until a draw starts. The static flag is copied and cleared so that
    /// only the instance created right after the reload acts on it.
    /// </summary>
    private void Start()
    {
        gachaAnimator.gameObject.SetActive(false);
        gachaWindowOpenFlag = GachaWindowOpenFlag;
        GachaWindowOpenFlag = false;
    }

    /// <summary>
    /// Stored in PlayerPrefs so the last price read from the table persists, and falls back to 15
    /// when no price has been stored.
    /// </summary>
    public static int DressRoulettePrice
    {
        get { return PlayerPrefs.GetInt(DressRoulettePriceKey, DefaultDressRoulettePrice); }
        set { PlayerPrefs.SetInt(DressRoulettePriceKey, value); }
    }

    /// <summary>
    /// Stored inverted: 0 (and a missing key) means true, which means paying in the Hamster
    /// currency, and 1 means paying in coins.
    /// </summary>
    public static bool DressPayItem
    {
        get { return PlayerPrefs.GetInt(DressPayItemKey, 0) == 0; }
        set { PlayerPrefs.SetInt(DressPayItemKey, value ? 0 : 1); }
    }

    public const int DefaultDressRoulettePrice = 15;
    public const string DressRoulettePriceKey = "DressRoulettePrice";
    public const string DressPayItemKey = "DressPayItemKey";

    public UISprite payItemSpriteDress;
    public UISprite gachaFree;
    public UISprite ticketDressSprite;
    public UILabel ticketDressNumLabel;
    /// <summary>
    /// Set when the window opens with a ticket available; GetItem consumes one ticket and clears it
    /// on the next draw.
    /// </summary>
    public static bool TicketUseDress = false;

	/// <summary>
	/// Polled every frame: coin and ticket labels, animation end, hamster preview and the deferred
	/// window opening. Indexing categoryList[prizeNo] assumes a draw or CreateTarget has filled the
	/// list.
	/// </summary>
	void Update () {
		
				if (coinNum != null)
                {
                    coinNum.text = SaveData.instance.data.coinNum.ToString();
                }

                // Reaching normalized time 1 means the animation has played once;
                // FinishGachaAnimation hides the animator, so this fires only once per draw.
                if (gachaAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    FinishGachaAnimation();
                }

		if(hamsterAnimation != null && hamsterAnimation.gameObject.activeInHierarchy)
		{
			// Dresses only the slot whose DressUp.Type equals the drawn itemId, with the drawn
			// itemNum, and clears every other slot to 0. For example, itemId 2 and itemNum 5 give
			// slot 2 item 5.
			for(int i = 0;i < (int)DressUp.Type.Max;i++)
			{
				DressUp.Type type = (DressUp.Type)i;
				hamsterAnimation.ChangeDressItemNo(type,(int)type==categoryList[prizeNo].itemId[pieceListNo] ? categoryList[prizeNo].itemNum[pieceListNo] : 0);
			}
		}

        // Cleared inside OpenCollectionRouletteWindow, so the window opens on one frame only.
        if (gachaWindowOpenFlag)
        {
            OpenCollectionRouletteWindow();
        }

        if (ticketDressNumLabel != null)
        {
            ticketDressNumLabel.text = SaveData.instance.data.dressGachaTicket.ToString();
        }
	}

	/// <summary>
	/// Starts a draw for the gacha number given as text; int.Parse throws on text that is not a
	/// number.
	/// </summary>
	void TouchStart(string gachaNo)
	{
		
		CreateTarget(int.Parse(gachaNo));

            // Category weights are truncated to int before summing, so fractional percentages are
            // dropped.
            int categoryPercentageSum = 0;
            for (int i = 0, ii = categoryList.Count; i < ii; ++i)
            {
                if (categoryList[i] == null) continue;
                categoryPercentageSum += (int)categoryList[i].percentage;
            }

            // Sequential weighted pick: each category wins if its weight exceeds a fresh roll in
            // [0, remaining sum), and otherwise its weight is removed from the sum. With weights
            // 10, 10 and 10, the first wins with 10/30, then the second with 10/20 of the rest, so
            // each wins with 1/3. If none wins, prizeNo stays 0.
            prizeNo = 0;
            for (int i = 0, ii = categoryList.Count; i < ii; ++i)
            {
                if (categoryList[i] == null) continue;
                if (categoryList[i].percentage > UnityEngine.Random.Range(0, categoryPercentageSum))
                {
                    prizeNo = i;
                    break;
                }
                categoryPercentageSum -= (int)categoryList[i].percentage;
            }

            
            int weightSum = 0;
            // An empty categoryList ends the draw here, before any preview, grant or animation.
            if (categoryList == null || categoryList.Count <= prizeNo)
            {
                return;
            }
            for (int i = 0, ii = categoryList[prizeNo].p_weight.Count; i < ii; ++i)
            {
                weightSum += categoryList[prizeNo].p_weight[i];
            }

            // Same sequential pick over the piece weights. A category with a single piece always
            // yields pieceListNo 0, because either the first test succeeds or the loop ends with
            // the default.
            pieceListNo = 0;
            for (int i = 0, ii = categoryList[prizeNo].p_weight.Count; i < ii; ++i)
            {
                if (categoryList[prizeNo].p_weight[i] > UnityEngine.Random.Range(0,weightSum))
                {
                    pieceListNo = i;
                    break;
                }
                weightSum -= categoryList[prizeNo].p_weight[i];
            }

        // Checked before GetItem grants the item, so the marker shows when the dress count was
        // zero before this draw.
        if (SaveData.instance != null && SaveData.instance.data != null && newSprite != null)
        {
            if (categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha)
            {
                int dressNum = SaveData.instance.GetDress((DressUp.Type)categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo]);

                newSprite.SetActive((Math.Abs(dressNum) <= 0));
            }
            else
            {
                newSprite.SetActive(false);
            }
        }
		
		// Marks which rarities 1 to 4 occur among this gacha's categories; rarity r sets entry
		// r-1, and values outside 1 to 4 are ignored.
		List<bool> isBallNoEnough = new List<bool>();
		for(int i = 0;i < ballSpriteNum+1;i++)
		{
			isBallNoEnough.Add(false);
		}
		
		for(int i = 0,ii = categoryList.Count;i < ii;++i)
		{
			if(categoryList[i] == null) continue;
			if(gachaId != categoryList[i].r_id) continue;
			
			for(int j = 0,jj = categoryList[i].rare.Count;j < jj;++j)
			{	
				if(0 < categoryList[i].rare[j] && categoryList[i].rare[j] <= isBallNoEnough.Count)
				{
					isBallNoEnough[categoryList[i].rare[j]-1] = true;
				}
			}
			
		}
		
		// Collects the rarities that occur, for example [1, 3] when only rarities 1 and 3 are
		// present.
		List<int> emptyBall = new List<int>();
		
		for(int i =0,ii = isBallNoEnough.Count;i < ii;++i)
		{
			if(isBallNoEnough[i])
			{
				emptyBall.Add(i+1);
			}
		}
		
		// A ball keeps its own rarity when that rarity occurs and otherwise gets a random one that
		// occurs. Balls past the fourth always get a random one, so every ball shows a rarity this
		// draw can produce.
		for(int i = 0,ii = ballSpriteList.Count;i < ii;++i)
		{
			if(ballSpriteList[i] == null) continue;
			
			if(isBallNoEnough.Count > i)
			{
				if(isBallNoEnough[i]) ballSpriteList[i].spriteName = SetBallSprite(i+1);
				else ballSpriteList[i].spriteName = SetBallSprite(emptyBall[UnityEngine.Random.Range(0,emptyBall.Count)]);
			}
			else
			{
				ballSpriteList[i].spriteName = SetBallSprite(emptyBall[UnityEngine.Random.Range(0,emptyBall.Count)]);
			}
		}
		
		
		// Grants and reports the prize before the animation starts, so the result is recorded even
		// if the animation is skipped or never finishes.
		GetItem();

        if (gachaItemSprite != null)
        {
            gachaItemSprite.alpha = 0f;
        }

        // For a dress prize, the hamster is moved under dressUpItem and reset to unit scale and
        // zero position, so that Update's preview shows the drawn dress.
        if (categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha)
        {
            hamsterAnimation.transform.parent = dressUpItem.transform;
            hamsterAnimation.transform.localScale = Vector3.one;
            hamsterAnimation.transform.localPosition = Vector3.zero;
            dressUpItem.SetActive(true);
            hamsterAnimation.gameObject.SetActive(true);
            hamsterAnimation.ChangeMotion(CatManager.MotionType.None);
        }
        else
        {
            dressUpItem.SetActive(false);
        }

        if (ballSprite != null)
        {
            ballSprite.spriteName = SetBallSprite(categoryList[prizeNo].rare[pieceListNo]); 
        }

        // The count label is shown only for non-dress prizes with a positive amount, as in "x3".
        if (gachaItemNum)
        {
            gachaItemNum.text = "x" + categoryList[prizeNo].itemNum[pieceListNo];
            gachaItemNum.gameObject.SetActive(categoryList[prizeNo].itemNum[pieceListNo] > 0 && 
                !(categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha));
        }

        if (gachaAnimator)
        {
            gachaAnimator.gameObject.SetActive(true);
            // Replays the current state from normalized time 0, so a second draw restarts the
            // animation instead of continuing it.
            var animState = gachaAnimator.GetCurrentAnimatorStateInfo (0);
            gachaAnimator.Play (animState.fullPathHash, 0, 0);
        }
	}
	
	/// <summary>
	/// Maps rarity 1 to the base ball sprite, rarity 2 to the _3 suffix, rarity 3 to _2 and rarity
	/// 4 to _1; any other value falls back to the base sprite.
	/// </summary>
	private string SetBallSprite(int rare)
	{
     switch(rare)
     {
         case 1: return BallSpriteName;
         case 2: return BallSpriteName+"_3";
         case 3: return BallSpriteName+"_2";
         case 4: return BallSpriteName+"_1";
     }
     return BallSpriteName;
	}

    #region ルーレットリスト読み込み

    /// <summary>
    /// Requests the roulette list for this device; the result lands in
    /// LoadCollectionRouletteSuccess or LoadCollectionRouletteFailure.
    /// </summary>
    public static void LoadCollectionRoulette()
    {
        string[] postData = { "device_id", Global.deviceId };

        JsonOperation openJo = JsonManager.Create(
            "http://api.example:8080/gameweb/rest/user/loadGaccaList",
            LoadCollectionRouletteSuccess, LoadCollectionRouletteFailure, null, postData);
        openJo.Start();
    }

    /// <summary>
    /// A missing body or missing list is handled as a failure, which leaves roulette_list
    /// unchanged.
    /// </summary>
    private static void LoadCollectionRouletteSuccess(JsonOperation jo)
    {
        LoadRouletteList rouletteInfo = jo.GetJson<LoadRouletteList>();

        if (rouletteInfo == null || rouletteInfo.gacca_list == null)
        {
            LoadCollectionRouletteFailure(jo);
            return;
        }

        // Only a non-empty list replaces the table, so an empty response keeps the built-in or
        // previously loaded rows.
        if (rouletteInfo != null && rouletteInfo.gacca_list.Count > 0)
        {
            if (roulette_list != null || roulette_list.Count > 0)
            {
                roulette_list.Clear();
            }
            roulette_list = rouletteInfo.gacca_list;
        }
    }

    /// <summary>
    /// Does nothing, so after a failed load later draws use whichever table is already in
    /// roulette_list.
    /// </summary>
    private static void LoadCollectionRouletteFailure(JsonOperation jo)
    {
    }

    #endregion

    /// <summary>
    /// Sets up the dress gacha price, currency and icons, then opens the message window. Both flags
    /// are cleared first so that Update does not reopen the window on the next frame.
    /// </summary>
    private void OpenCollectionRouletteWindow()
    {
        GachaWindowOpenFlag = false;
        gachaWindowOpenFlag = false;
        UpdateGachaPrice();

        int dressUpIndex = (int)BuyDiamondButton.ItemType.DressUpGacha;

        if (BuyDiamondButton.itemList[dressUpIndex] != null && payItemSpriteDress != null)
        {
            // A free draw is offered when gachaFree is 0. A ticket is used only when no free draw
            // is available, so free and ticket are never both true.
            bool free = SaveData.instance.data.gachaFree == 0;
            bool ticket = !free && (SaveData.instance.data.dressGachaTicket > 0);
            TicketUseDress = ticket;
            // A free or ticket draw costs 0, and otherwise the stored price applies; in every case
            // the currency follows DressPayItem.
            if (free || ticket)
            {
                BuyDiamondButton.itemList[dressUpIndex].itemPrice = 0;
                BuyDiamondButton.itemList[dressUpIndex].currency = DressPayItem ? BuyDiamondButton.CurrencyType.Hamster : BuyDiamondButton.CurrencyType.Coin;
            }
            else
            {
                BuyDiamondButton.itemList[dressUpIndex].itemPrice = DressRoulettePrice;
                BuyDiamondButton.itemList[dressUpIndex].currency = DressPayItem ? BuyDiamondButton.CurrencyType.Hamster : BuyDiamondButton.CurrencyType.Coin;
            }

            // The free icon is shown for a free draw, the price label only for a paid draw, and
            // the ticket icon only for a ticket draw; the currency icon is hidden whenever a
            // ticket is used.
            if (gachaFree != null)
            {
                gachaFree.gameObject.SetActive(free && !ticket);
            }

            if (priceLabelDress != null)
            {
                priceLabelDress.gameObject.SetActive(!free && !ticket);
            }

            if (payItemSpriteDress != null)
            {
                payItemSpriteDress.gameObject.SetActive(!ticket);
            }

            if (ticketDressSprite != null)
            {
                ticketDressSprite.gameObject.SetActive(free ? false : ticket);
            }

            payItemSpriteDress.spriteName = BuyDiamondWindow.SetSpriteName(payItemSpriteDress, DressPayItem ? BuyDiamondWindow.Category.HamsterGacha : BuyDiamondWindow.Category.CoinGacha);

            if (dressUpLabel != null)
            {
                dressUpLabel.text = BuyDiamondButton.GetDescriptionText(BuyDiamondButton.ItemType.DressUpGacha);
            }
        }

        messageWindow.Open();
    }

    /// <summary>
    /// Reads the dress gacha price from rows with piece_id 0 and gacca_id 2. When several rows
    /// match, the last one wins; when none match, the stored PlayerPrefs values stay, which is 15
    /// by default.
    /// </summary>
    private void UpdateGachaPrice()
    {
        for (int i = 0, ii = roulette_list.Count; i < ii; ++i)
        {
            if (roulette_list[i] == null) continue;
            // Such a row holds the price in weight, and its e_cat says whether payment is in the
            // Hamster currency (HamsterGacha) or in coins.
            if (roulette_list[i].piece_id == 0 && roulette_list[i].gacca_id == 2)
            {
                DressRoulettePrice = roulette_list[i].weight;
                DressPayItem = roulette_list[i].e_cat == (int)BuyDiamondWindow.Category.HamsterGacha;
            }
        }

        if (priceLabelDress)
        {
            priceLabelDress.text = "x" + DressRoulettePrice.ToString();
        }
    }

	
	/// <summary>
	/// Grants the drawn piece, then, for gacha 2, reports it together with its per-mille draw
	/// chance and consumes a pending ticket.
	/// </summary>
	void GetItem()
	{
		int itemUnique = BuyDiamondWindow.GetItem(categoryList[prizeNo].category[pieceListNo],
		                                    categoryList[prizeNo].itemId[pieceListNo],
		                                    categoryList[prizeNo].itemNum[pieceListNo], 0, false);
		
		// Uses the same int truncation of category weights as the draw, so the logged chance
		// matches the actual odds.
		float categorySum = 0;
		for(int i = 0,ii = categoryList.Count;i < ii;++i)
		{
			categorySum += (int)categoryList[i].percentage;
		}
		
		float weightSum = 0;
		for(int i = 0,ii = categoryList[prizeNo].p_weight.Count;i < ii;++i)
		{
		weightSum += categoryList[prizeNo].p_weight[i];
		}
		// Chance in per mille: category share times piece share times 1000. With 40 categories of
		// weight 10, 10/400*1000 gives 25. Pieces weighted 30 and 70 in such a category give 17.5
		// for the second, which is logged as 17. A non-positive weight sum, such as the -1 of the
		// built-in rows, uses the category share only.
		float logPercent = 0;
        if (weightSum <= 0)
        {
            logPercent = categoryList[prizeNo].percentage / (categorySum) * 1000; 
        }
        else
        {
            logPercent = categoryList[prizeNo].percentage / (categorySum) * (categoryList[prizeNo].p_weight[pieceListNo] / weightSum) * 1000;
        }
		
        // Reports with currency Hamster or Coin from the item list, the row id plus pieceListNo,
        // the truncated chance and the current price, which is 0 for free and ticket draws.
        if (gachaId == 2)
        {
            int index = (int)BuyDiamondButton.ItemType.DressUpGacha;
            BuyDiamondWindow.SendUserItemsData((int)categoryList[prizeNo].category[pieceListNo], (int)BuyDiamondWindow.ItemId.DressUpGacha, categoryList[prizeNo].itemId[pieceListNo],
                                               categoryList[prizeNo].itemNum[pieceListNo], itemUnique, BuyDiamondButton.itemList[index].currency != BuyDiamondButton.CurrencyType.Coin
                                               ? (int)BuyDiamondWindow.Category.HamsterGacha : (int)BuyDiamondWindow.Category.CoinGacha,
                                               categoryList[prizeNo].id + pieceListNo, (int)logPercent,BuyDiamondButton.itemList[index].itemPrice);

            // Consumes the ticket reserved by OpenCollectionRouletteWindow and saves at once, so
            // the count persists.
            if (TicketUseDress)
            {
                TicketUseDress = false;
                SaveData.instance.data.dressGachaTicket--;
                SaveData.instance.Save();
            }
        }
		
	}
	
	/// <summary>
	/// Rebuilds categoryList from roulette_list for one gacca_id and records that id in gachaId.
	/// When roulette_list is empty, the previous categoryList is kept and only sorted again.
	/// </summary>
	public void CreateTarget(int rouletteNum)
	{
		gachaId = rouletteNum;
		
		if(roulette_list != null && roulette_list.Count > 0)
		{
            categoryList.Clear();
			for(int i = 0,ii = roulette_list.Count;i < ii;++i)
            {
                if (roulette_list[i] == null) continue;

				if(rouletteNum != roulette_list[i].gacca_id)
                    continue;

				// Price rows (piece_id 0) are never drawable; negative piece_ids are handled in
				// the second pass below.
				if (roulette_list[i].piece_id == 0)
					continue;

				if (roulette_list[i].piece_id < 0)
					continue;
			
				// Permission prizes are left out when the user already has a cat whose item_id
				// equals the row's e_id.
				if(roulette_list[i].e_cat == (int)BuyDiamondWindow.Category.Permission)
				{
					bool haveCat  = false;
					for(int j = 0,jj = SaveData.instance.tbl_user_catList.Count;j < jj;++j)
					{
						if(SaveData.instance.tbl_user_catList[j] == null) continue;
						if(SaveData.instance.tbl_user_catList[j].item_id == roulette_list[i].e_id)
						{
							haveCat = true;
							break;
						}
					}
					
					if(haveCat)	continue;
				}

                Category category = new Category();

                // Rows that share a positive piece_id merge into one category. The first row
                // creates it, and later rows only append their piece data and do not change id or
                // percentage.
                int existsIndex = -1;
                for (int j = 0, cNum = categoryList.Count; j < cNum; ++j)
				{
                    if (categoryList[j] == null) continue;
                    if (roulette_list[i].piece_id == categoryList[j].p_id)
					{
				        existsIndex = j;
				        break;
					}
				}
				
				if (existsIndex == -1)
				{
                    category.id = roulette_list[i].id;
                    category.r_id = roulette_list[i].gacca_id;
                    category.p_id = roulette_list[i].piece_id;
                    category.p_weight.Add(roulette_list[i].piece_weight);
                    category.category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                    category.itemId.Add(roulette_list[i].e_id);
                    category.itemNum.Add(roulette_list[i].e_vol);
                    category.percentage = roulette_list[i].weight;
                    category.rare.Add(roulette_list[i].rare);
                    categoryList.Add(category);
				}
				else
				{
                    // Appends to every parallel list at once, so that all of them keep the same
                    // length.
                    categoryList[existsIndex].p_weight.Add(roulette_list[i].piece_weight);
                    categoryList[existsIndex].category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                    categoryList[existsIndex].itemId.Add(roulette_list[i].e_id);
                    categoryList[existsIndex].itemNum.Add(roulette_list[i].e_vol);
                    categoryList[existsIndex].rare.Add(roulette_list[i].rare);
				}
			}
		}

			// A negative piece_id row becomes a standalone category with p_id equal to its
			// absolute value. It is skipped if that p_id already exists, for example piece_id -3
			// when group 3 exists, and only the first of several equal negative rows is used.
			for(int i = 0,ii = roulette_list.Count;i < ii;++i)
			{
                if (roulette_list[i] == null) continue;
                if (rouletteNum != roulette_list[i].gacca_id) continue;
                if (roulette_list[i].piece_id < 0)
				{
					bool alreadyListed  = false;
                    for (int j = 0, cNum = categoryList.Count; j < cNum; ++j)
					{
                        if (categoryList[j] == null) continue;
                        if (-categoryList[j].p_id == roulette_list[i].piece_id)
						{
							alreadyListed = true;
							break;
						}
					}
					if(!alreadyListed)
					{
                        Category category = new Category();
                        category.id = roulette_list[i].id;
                        category.r_id = roulette_list[i].gacca_id;
                        category.p_id = roulette_list[i].piece_id * -1;
                        category.p_weight.Add(roulette_list[i].piece_weight);
                        category.category.Add((BuyDiamondWindow.Category)roulette_list[i].e_cat);
                        category.itemId.Add(roulette_list[i].e_id);
                        category.itemNum.Add(roulette_list[i].e_vol);
                        category.percentage = roulette_list[i].weight;
                        category.rare.Add(roulette_list[i].rare);
                        categoryList.Add(category);
					}
				}
			}

            // Sorting by p_id fixes the order of the categories, which the draw walks in sequence
            // and prizeNo indexes.
            compareByPieceId = (cat1, cat2) => cat1.p_id - cat2.p_id;
            categoryList.Sort(compareByPieceId);
	}
		
	
	/// <summary>
	/// Lets a tap end the animation early, but only after 55% of it has played and only when a draw
	/// exists.
	/// </summary>
	void TouchSkipObject()
	{
        if (categoryList == null || categoryList.Count <= prizeNo)
        {
            return;
        }
		if (gachaAnimator != null && gachaAnimator.gameObject.activeSelf)
        {
            if (gachaAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= GachaNextTime)
            {
                FinishGachaAnimation();
            }   
        }
	}

    /// <summary>
    /// Ends a draw once, guarded by the animator still being active, because both Update and
    /// TouchSkipObject can call it.
    /// </summary>
    private void FinishGachaAnimation()
    {
        if (gachaAnimator != null && gachaAnimator.gameObject.activeSelf)
        {
            gachaAnimator.gameObject.SetActive(false);
            // Category values 31 to 69 inclusive count as dress prizes and need a scene reload;
            // all other prizes reopen the window in place.
            var dressFlag = (int)categoryList[prizeNo].category[pieceListNo] >= 31 &&
                (int)categoryList[prizeNo].category[pieceListNo] <= 69;
            if (dressFlag)
            {
                // The static flag is set next to the reload call, so that the instance created by
                // the reload opens the window from its Start and Update.
                SceneManager2.instance.Load(Application.loadedLevelName);
                GachaWindowOpenFlag = true;
            }
            else
            {
                OpenCollectionRouletteWindow();
            }
            if (gachaItemSprite != null)
            {
                gachaItemSprite.alpha = 0;
            }
            // For gacha 2, after the result, cageManager.SetDressFinger is called with 2.
            if(gachaId == 2)
            {
                cageManager.SetDressFinger(2);
            }
        }
    }

    [SerializeField]
    private CageManager cageManager;

    /// <summary>
    /// Loads the scene named Cage.
    /// </summary>
    private void TouchCage()
    {
        SceneManager2.instance.Load("Cage");
    }
	
}
