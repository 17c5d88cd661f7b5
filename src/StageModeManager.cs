/*
 * Runs one puzzle stage from the first move to the result screen. Start prepares moves, the time
 * gauge, mission icons, the star gauge, ads, reward cats and the item buttons, and Update then
 * polls every subsystem each frame. Moves and time are spent through RestTouchDecrement and the
 * time gauge, and CheckClear or CheckGameOverCommon then sets the shared resultFlag, which freezes
 * the board and blocks most input. A clear runs the flower, cat and bonus animations as a chain of
 * iTween oncomplete callbacks that ends in OpenClear, while a failure offers a continue before
 * OpenGameOver. Both results finish in ShowAd and AllEnd, and the hammer, rainbow, shuffle and
 * exchange items each switch board highlighting and stopFlag, spending either stock or diamonds.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;
using Cross;
using Cross.Android;
using Cross.Android.Ad;
using Cross.Android.Analytics;

/// <summary>
/// ゲームの流れを管理します。
/// </summary>
public class StageModeManager : GameManager
{
	#region variable
	/// <summary>
	/// 追加タッチ数
	/// </summary>
	public const int RestTouchPlus = 3;

	/// <summary>
	/// ハナの移動時間
	/// </summary>
	const float FlowerMoveTime = 0.75f;

	/// <summary>
	/// ハナのスケール変化時間
	/// </summary>
	const float FlowerScaleTime = 0.35f;

	/// <summary>
	/// ハナのスケール倍率
	/// </summary>
	const float FlowerScale = 2.0f;

	/// <summary>
	/// ハナの表示（空）画像名
	/// </summary>
	const string FlowerBoxNonName = "flower_box_1";

	/// <summary>
	/// ハナの表示（満）画像名
	/// </summary>
	const string FlowerBoxFullName = "flower_box_2";

	/// <summary>
	/// カラーハナの表示（満）画像名
	/// </summary>
	public const string ColorFlowerBoxFullName = "flower_box_3";

	/// <summary>
	/// 規則的ネコ生成数
	/// </summary>
	const int SpecialCreateNum = 2;

	/// <summary>
	/// 残りタッチ数1回あたりの加算ポイント
	/// </summary>
	const int PlusPoint = 3000;

	/// <summary>
	/// 記録更新アニメーション時間
	/// </summary>
	const float RecordTime = 60;

	/// <summary>
	/// NewRecordを表示する際の遅延時間
	/// </summary>
	const float NewRecordDispDelay = 1;

	/// <summary>
	/// 残りTimeラベル表示メッセージ（jp）
	/// </summary>
	const string message1Jp = "もう移動できません！！";

	/// <summary>
	/// 残りTimeラベル表示メッセージ（en）
	/// </summary>
	const string message1En = "Can not be moved!!";

	/// <summary>
	/// ラベル表示メッセージ（jp）
	/// </summary>
	const string message2Jp = "本当に終わりますか？";

	/// <summary>
	/// ラベル表示メッセージ（en）
	/// </summary>
	const string message2En = "Do you really over?";

	/// <summary>
	/// continueラベル表示文字（jp）
	/// </summary>
	const string continueValueJp = " - ￥99";

	/// <summary>
	/// continueラベル表示文字（en）
	/// </summary>
	const string continueValueEn = " - ＄0.99";

	/// <summary>
	/// continueラベル表示文字（en / Time 使用時）
	/// </summary>
	const string continueValueEnTime = "\n＄0.99";

	/// <summary>
	/// Timeゲージを変更するコンティニューの場合の増分
	/// </summary>
	const float RatioFrame = 15;

	/// <summary>
	/// バラけた画像の移動時間
	/// </summary>
	const float ShuffleMoveTime = 0.75f;

	/// <summary>
	/// バラけた画像の正常位置まで戻る時間
	/// </summary>
	const float ShuffleReturnMoveTime = 0.75f;

	/// <summary>
	/// バラけた画像の移動開始遅延時間
	/// </summary>
	const float ShuffleDelayTime = 0.02f;

	/// <summary>
	/// バラけた画像の正常位置まで戻り開始遅延時間
	/// </summary>
	const float ShuffleReturnDelayTime = 0.02f;

	/// <summary>
	/// カウント時間
	/// </summary>
	const int CountTime = 3;

	/// <summary>
	/// Scratch position reused by UpdateMissionLayout for each icon it places.
	/// </summary>
	Vector3 missionIconPosition;
	/// <summary>
	/// Set by SaveStarData on a first clear that is not the last stage, and read by Retry and
	/// StageBack to play the move-to-next-stage map motion. Being static, it keeps its value across
	/// scene loads until one of those readers resets it.
	/// </summary>
	static bool firstClearFlag;

	/// <summary>
	/// トークイベントを管理するスクリプト
	/// </summary>
	public TalkEvent talkEvent;

	/// <summary>
	/// 本日のミッションを管理するウィンドウ
	/// </summary>
	public MissionWindow missionWindow;

	/// <summary>
	/// チュートリアルを管理するスクリプト
	/// </summary>
	public Tutorial tutorial;

	/// <summary>
	/// ネコ情報
	/// </summary>
	public Mst_Cat mst_cat;

	/// <summary>
	/// コンティニュー時のネコ出現用
	/// </summary>
	public Mst_Cat mst_catContinue;

	/// <summary>
	/// 新しいネコの解放を管理するスクリプト
	/// </summary>
	public UnlockManager unlockManager;

	/// <summary>
	/// レベルアップを管理するスクリプト
	/// </summary>
	public LevelUpManager levelUpManager;

	/// <summary>
	/// 経験値ゲージを管理するスクリプト
	/// </summary>
	public LevelMeter levelMeter;
	/// <summary>
	/// Stage number captured in Start. OpenClear may advance WorldManager's stage number to the
	/// next stage, so RetrySameStage and LastStageCheck read this copy instead.
	/// </summary>
	int stageNo;
	/// <summary>
	/// Becomes true once a continue has been used. In event and battle stages PlusScoreAnimation
	/// then goes straight to the result instead of offering another continue.
	/// </summary>
	bool eventContinueFlag;

	/// <summary>
	/// ステージトレジャー（報酬）
	/// </summary>
	public static StageTreasureItem stageTreasureItem;

	/// <summary>
	/// 残タッチ数を表示するラベル
	/// </summary>
	public UILabel restTouchLabel;

	/// <summary>
	/// 制限タッチ数
	/// </summary>
	public int restTouchTotal;

	/// <summary>
	/// 残タッチ数の初期化制御用
	/// </summary>
	public bool restTouchInit;

	/// <summary>
	/// RestTouchPlus用の表示計算用
	/// </summary>
	public int restTouchPlus;

	/// <summary>
	/// 現在の残タッチ数
	/// </summary>
	public int restTouchValue;

	/// <summary>
	/// クリアー時の残タッチ数
	/// </summary>
	public int restTouchClear;

	/// <summary>
	/// Seconds accumulated every frame by UpdateTimer, sent as a whole number in the play log.
	/// </summary>
	float playTime;
	/// <summary>
	/// Stays false until the first move. UpdateTimer does not start the time gauge before then, so
	/// a timed stage does not lose time before the player acts.
	/// </summary>
	bool timeSwapStart;

	/// <summary>
	/// クリア時のスター数合計
	/// </summary>
	int starTotal;

	/// <summary>
	/// プレイ前のスター数合計
	/// </summary>
	int prevStarTotal;

	/// <summary>
	/// One-shot trigger for the flower clear sequence. UpdateClearFlower consumes it to send the
	/// next flower, and FlowerScaleEnd sets it again when that flower has landed.
	/// </summary>
	bool clearFlowerAnimeFlag;
	/// <summary>
	/// Set when the flower sequence starts and never cleared here, so UpdateRestTouch does not
	/// reopen swapping while the flowers are flying.
	/// </summary>
	bool clearFlowerAnimeActive;
	/// <summary>
	/// Flower blocks still waiting to fly into the flower box. Index 0 is always the one being
	/// animated.
	/// </summary>
	List<Block> flowerList = new List<Block>();

	/// <summary>
	/// カラーハナ（表示に使用）
	/// </summary>
	public bool ColorFlower;

	/// <summary>
	/// ハナランの画像切り替え用
	/// </summary>
	[SerializeField]
	private UISprite flowerBox;

	/// <summary>
	/// ハナランの画像切り替え時の演出用
	/// </summary>
	[SerializeField]
	private ParticleSystem flowerBoxParticle;

	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	float flowerTimer = 1;
	/// <summary>
	/// True while the cat clear sequence runs. UpdateClear calls CheckSpecialBlock every frame
	/// until it is cleared, and UpdateRestTouch keeps swapping closed meanwhile.
	/// </summary>
	bool clearAnimeFlag;
	/// <summary>
	/// True from SetCatClearLogo until the logo hold timer runs out. While it is true, UpdateClear
	/// handles the logo instead of the special-block sequence.
	/// </summary>
	bool clearLogoAnimeFlag;
	/// <summary>
	/// Hold time left after the cat clear logo has finished growing. CatClearLogoTweenEnd sets it,
	/// and UpdateClear counts it down.
	/// </summary>
	float clearLogoAnimeTimer;
	/// <summary>
	/// Seconds the clear logo takes to grow. It also sets the logo hold time in
	/// CatClearLogoTweenEnd.
	/// </summary>
	float ClearLogoAnimeTime = 0.8f;
	/// <summary>
	/// Cat eating rounds still allowed in the clear sequence. It also picks the cat's follow-up
	/// motion in SetExplosionAnime: 3 Eat, 2 Stroke, 1 Sleep.
	/// </summary>
	int explosionNum = 3;

	/// <summary>
	/// ゲーム中に表示する、現在使用しているネコ
	/// </summary>
	public GameObject catObject;

	/// <summary>
	/// ネコクリアロゴの表示用
	/// </summary>
	public UISprite catClearLogo;

	/// <summary>
	/// ゲーム中に表示する、現在使用しているネコのアイコンを管理するスクリプト
	/// </summary>
	public CatManager catIcon;

	/// <summary>
	/// クリア後表示する、現在使用しているネコ
	/// </summary>
	public GameObject clearCatObject;

	/// <summary>
	/// クリア後表示する、ネコのアイコンを管理するリスト
	/// </summary>
	public List<CatManager> clearCatIconList = new List<CatManager>();

	/// <summary>
	/// Guards SetClearLogo and SetCatClearLogo so that the clear logo is set up only once per play.
	/// </summary>
	bool clearLogoFlag;
	/// <summary>
	/// True while the cat is heading for the special blocks it was sent to eat. CheckSpecialBlock
	/// waits on CheckCatEatEnd before releasing them.
	/// </summary>
	bool catEat;
	/// <summary>
	/// Blocks the cat has been sent to eat. CheckSpecialBlock releases every non-null entry when
	/// the eat motion ends.
	/// </summary>
	List<Block> targetBlock = new List<Block>();
	/// <summary>
	/// Unexploded special blocks offered by blockManager in the current CheckSpecialBlock round.
	/// Each chosen block is removed so that it is not picked twice.
	/// </summary>
	List<Block> blockList = new List<Block>();

	/// <summary>
	/// ネコ2匹目以降が存在するかどうかの制御フラグ
	/// </summary>
	bool catExist;

	/// <summary>
	/// Number of leftover moves PlusScoreAnimation converts one at a time before converting the
	/// rest in one lump. CatOrNormalAnime sets it to 5, and the cat path leaves it at 0, so all
	/// moves are added at once.
	/// </summary>
	int plusNum;

	/// <summary>
	/// ステージクリア時のポップアップに続く確認用ポップアップ
	/// </summary>
	public MessageWindow lastStageClearWindow;

	/// <summary>
	/// ニューレコードウィンドウを管理するスクリプト
	/// </summary>
	public MessageWindow newRecordWindow;

	/// <summary>
	/// ニューレコード文言表示用
	/// </summary>
	public UISprite newRecordSprite;

	/// <summary>
	/// ニューレコードスコア表示用
	/// </summary>
	public UILabel newRecordLabel;

	/// <summary>
	/// リザルトに表示するスコア
	/// </summary>
	public UILabel recordLabel;

	/// <summary>
	/// リザルトに表示する最高記録
	/// </summary>
	public UILabel bestRecordLabel;

	/// <summary>
	/// Amount dispRecord moves each frame while the result score counts. SetRecordChangeSpeed keeps
	/// it at 1 or more.
	/// </summary>
	float recordChangeSpeed = 1;

	/// <summary>
	/// リザルトスコア表示の増分制御用
	/// </summary>
	float dispRecord;

	/// <summary>
	/// リザルトスコアが表示中かどうかの制御フラグ
	/// </summary>
	bool recordAnimeFlag;

	/// <summary>
	/// リザルトスコアの遅延表示制御用
	/// </summary>
	float newRecordDispTimer;
	/// <summary>
	/// Set by the debug force-clear and force-game-over actions. While it is set, the play log is
	/// not sent.
	/// </summary>
	bool forcing;
	/// <summary>
	/// Goal icons still pending, in display order. CheckClear needs it empty, and UpdateMission
	/// adds and removes entries only when an icon changes visibility.
	/// </summary>
	List<GameObject> missionList = new List<GameObject>();
	/// <summary>
	/// Color goal icons still pending. CheckClear also needs this list empty.
	/// </summary>
	List<GameObject> colorMissionList = new List<GameObject>();

	/// <summary>
	/// イベントスコアを累積するかどうかのフラグ
	/// </summary>
	public static bool AccumulationEventFlag;

	/// <summary>
	/// ウィークリーイベントかどうかのフラグ
	/// </summary>
	public static bool WeeklyEvent;
	/// <summary>
	/// Makes BonusScoreAnimation run only once, even though UpdateRecord calls it every frame until
	/// the bonus tween finishes.
	/// </summary>
	bool bonusScoreAnime;
	/// <summary>
	/// Set by OpenClear when this stage's cat was granted. GetCat then shows the unlock once and
	/// clears it.
	/// </summary>
	bool newCat;
	/// <summary>
	/// Set by CloseLevelUpAnime when the result animations are done. LastStageCheck,
	/// CheckEventNewRecord and both battle win window methods do nothing until it is set.
	/// </summary>
	bool endFlag;

	/// <summary>
	/// 家具ボーナス倍率
	/// </summary>
	public float furnitureBonus;
	/// <summary>
	/// True when an event or battle stage found a furniture bonus. UpdateRecord runs the bonus
	/// animation while it is set, and BonusScoreAnimeFinish clears it so the result can finish.
	/// </summary>
	bool furnitureFlag;

	/// <summary>
	/// TIMEオーバー画像表示用
	/// </summary>
	public UISprite turnEndSprite;

	/// <summary>
	/// TIMEオーバー、ゲームオーバー表示時の背景
	/// </summary>
	public UISprite continueFillter;

	/// <summary>
	/// コンティニュー消費選択肢の背景
	/// </summary>
	public UISprite yesBackground;

	/// <summary>
	/// TIMEオーバー画像制御用
	/// </summary>
	Vector3 turnEndSpriteDefaultScale;
	/// <summary>
	/// Switches ContinueAnimation between its two phases: showing the time-up banner, then opening
	/// the continue window from the banner tween's callback.
	/// </summary>
	bool continueAnimationFlag;

	/// <summary>
	/// ゲームオーバー画像表示用
	/// </summary>
	public UISprite gameOverSprite;
	/// <summary>
	/// Banner scale captured in InitRestTouch. GameOverAnimation starts the banner at twice this
	/// size and bounces it back.
	/// </summary>
	Vector3 gameOverSpriteDefaultScale;
	/// <summary>
	/// Switches GameOverAnimation between showing the banner and opening the game over window.
	/// </summary>
	bool gameOverAnimationFlag;
	/// <summary>
	/// Must be true before GameOverAnimation does anything. OpenGameOver and Stalemate set it.
	/// </summary>
	bool gameOverStartFlag;

	/// <summary>
	/// アプリをおすすめするボタン
	/// </summary>
	public GameObject appButton;

	/// <summary>
	/// ゲームオーバー時に表示するFacebookのボタン
	/// </summary>
	public GameObject facebookButton;
	/// <summary>
	/// Visibility AllEnd gives the app button. OpenGameOverWindow sets it to false.
	/// </summary>
	bool appButtonFlag;
	/// <summary>
	/// When set, AllEnd opens the item-found window and grants a diamond. The rare roll in
	/// OpenGameOverWindow or the debug force game over sets it.
	/// </summary>
	bool gameOverItemGet;
	/// <summary>
	/// Marks a normal-stage game over. Retry then goes back to stage select, and AllEnd keeps the
	/// social panel hidden.
	/// </summary>
	bool gameOver;

	/// <summary>
	/// ミッションを表示している背景
	/// </summary>
	public GameObject colorMission;

	/// <summary>
	/// ミッション表示位置調整用定数
	/// </summary>
	public float layoutWidth;

	/// <summary>
	/// ミッション表示位置調整用定数
	/// </summary>
	public float layoutLeftPos;

	/// <summary>
	/// ミッション表示位置調整用定数
	/// </summary>
	public float layoutTopPosY;

	/// <summary>
	/// ミッション表示位置調整用定数
	/// </summary>
	public float layoutDownPosY;

	/// <summary>
	/// ブロック A のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject clearBlockA;

	/// <summary>
	/// ブロック A の残り数表示用ラベル
	/// </summary>
	public UILabel clearBlockARestLabel;

  	/// <summary>
	/// ブロック B のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject clearBlockB;

	/// <summary>
	/// ブロック B の残り数表示用ラベル
	/// </summary>
	public UILabel clearBlockBRestLabel;

	/// <summary>
	/// ブロック C のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject clearBlockC;

	/// <summary>
	/// ブロック C の残り数表示用ラベル
	/// </summary>
	public UILabel clearBlockCRestLabel;

	/// <summary>
	/// お皿のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject plateIcon;

	/// <summary>
	/// お皿の残り数表示用ラベル
	/// </summary>
	public UILabel plateRestLabel;

	/// <summary>
	/// 敵のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject enemyIcon;

	/// <summary>
	/// 敵の残り数表示用ラベル
	/// </summary>
	public UILabel enemyRestLabel;

	/// <summary>
	/// ハナのミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject flowerIcon;

	/// <summary>
	/// ハナの残り数表示用ラベル
	/// </summary>
	public UILabel flowerRestLabel;
	public UISprite flowerSprite;

	/// <summary>
	/// リボンのミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject ribbonIcon;

	/// <summary>
	/// リボンの残り数表示用ラベル
	/// </summary>
	public UILabel ribbonRestLabel;

	/// <summary>
	/// ループ皿のミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject loopPlateIcon;

	/// <summary>
	/// ループ皿の残り数表示用ラベル
	/// </summary>
	public UILabel loopPlateRestLabel;

	/// <summary>
	/// クローバーのミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject cloverIcon;

	/// <summary>
	/// クローバーの残り数表示用ラベル
	/// </summary>
	public UILabel cloverRestLabel;

	/// <summary>
	/// カラーのミッション表示用ゲームオブジェクト生成用のオリジナル
	/// </summary>
	public GameObject colorIconOriginal;

	/// <summary>
	/// One clone of colorIconOriginal per block sprite name, in the same order as
	/// blockManager.spriteNames.
	/// </summary>
	List<GameObject> colorIcons = new List<GameObject>();
	/// <summary>
	/// Count label inside each color icon, with the same index as colorIcons.
	/// </summary>
	List<UILabel> colorRestLabels = new List<UILabel>();
	/// <summary>
	/// Target count for each color, with the same index as blockManager.spriteNames. Colors at or
	/// beyond blockColorTotal get 0, so their icons never show.
	/// </summary>
	[HideInInspector]
	public List<int> colorRestTotals = new List<int>();

	/// <summary>
	/// 残スコアのミッション表示用ゲームオブジェクト
	/// </summary>
	public GameObject restScoreRoot;

	/// <summary>
	/// 残スコアの残り数表示用ラベル
	/// </summary>
	public UILabel restScoreLabel;

	/// <summary>
	/// クリア時残スコアの最大値表示用ラベル
	/// </summary>
	public UILabel restScoreLabelMax;

	/// <summary>
	/// 残スコア☆1のスコア
	/// </summary>
	public int scoreStar1;

	/// <summary>
	/// 残スコア☆2のスコア
	/// </summary>
	public int scoreStar2;

	/// <summary>
	/// 残スコア☆3のスコア
	/// </summary>
	public int scoreStar3;

	/// <summary>
	/// クリア時に残スコアが0だった場合に表示する真ん中に表示するスコア
	/// </summary>
	public UILabel restScoreLabelBig;

	/// <summary>
	/// 残りタッチ数ボーナス加算時に一瞬出す表示用ラベル
	/// </summary>
	public UILabel plusScoreLabel;

	/// <summary>
	/// Unscaled size of plusScoreLabel. Each bonus step pops the label to twice this size and
	/// bounces it back.
	/// </summary>
	Vector3 defaultScale;

	/// <summary>
	/// 残りタッチ数ボーナス加算時の演出用パーティクル
	/// </summary>
	public ParticleSystem scoreParticle;

	/// <summary>
	/// 家具ボーナス表示用ラベル
	/// </summary>
	public UILabel bonusScoreLabel;
	/// <summary>
	/// Unscaled size of bonusScoreLabel, used the same way by BonusScoreAnimation.
	/// </summary>
	Vector3 bonusDefaultScale;

	/// <summary>
	/// 家具ボーナス加算時の演出用パーティクル
	/// </summary>
	public ParticleSystem bonusScoreParticle;

	/// <summary>
	/// ステージセレクトへ戻るバックボタン
	/// </summary>
	public List<TouchMessage> backButtons;

	/// <summary>
	/// Set by Retry and RetrySameStage so that a second tap does not load a scene twice.
	/// </summary>
	bool retryFlag;

	/// <summary>
	/// ライフ購入ポップアップウィンドウを管理するスクリプト
	/// </summary>
	public BuyDiamondButton lifeBuyButton;

	/// <summary>
	/// ステージ番号表示用ラベル
	/// </summary>
	public UILabel stageNumberText;

	/// <summary>
	/// Continues used in this play. Sent in the clear and game over logs.
	/// </summary>
	int continueCount;

	/// <summary>
	/// コンティニューポップアップウィンドウを管理するスクリプト
	/// </summary>
	public MessageWindow continueWindow;

	/// <summary>
	/// コンティニュー回数表示用
	/// </summary>
	public UISprite restContinueSprite;

	/// <summary>
	/// コンティニュー回数表示用ラベル
	/// </summary>
	public UILabel restContinueLabel;

	/// <summary>
	/// 一回だけ使えるメッセージ制御用ラベル
	/// </summary>
	public UILabel onceLabel;

	/// <summary>
	/// コンティニュー消費選択肢を日本語と英語で切り替える用のラベル
	/// </summary>
	public UILabel continueYesLabel;

	/// <summary>
	/// コンティニュー非消費選択肢を日本語と英語で切り替える用のラベル
	/// </summary>
	public UILabel continueNoLabel;
	/// <summary>
	/// Purchase flow started when the player accepts a continue without owning a ticket. Its
	/// product is switched to the event ticket on event-ticket stages.
	/// </summary>
	public BillingControllerCustom continueTicketBillingControllerCustom;
	/// <summary>
	/// Makes UseLife spend a life only on the first move of the play.
	/// </summary>
	bool useLifeFlag;

	/// <summary>
	/// ライフ回数表示用ラベル
	/// </summary>
	public UILabel restLifeLabel;

	/// <summary>
	/// ハンマー使用前の警告ポップアップウィンドウ
	/// </summary>
	[SerializeField]
	MessageWindow hammerCheckWindow;

	/// <summary>
	/// ハンマー使用フラグ（前の処理が終わったら使用開始するため）
	/// </summary>
	public bool useHammerFlagValue;
	
	/// <summary>
	/// ハンマー使用時の演出（パーティクル）
	/// </summary>
	public ParticleSystem hammerParticle;

	/// <summary>
	/// ハンマーポップアップウィンドウを管理するスクリプト
	/// </summary>
	public BuyDiamondButton hammerIcon;

	/// <summary>
	/// ハンマー表示用
	/// </summary>
	public UILabel restHammerText;

	/// <summary>
	/// ハンマー値段表示用オブジェクト（ポイント所持数が 0 の時表示）
	/// </summary>
	public GameObject price;

	/// <summary>
	/// ハンマー値段値表示用ラベル（ポイント所持数が 0 の時表示）
	/// </summary>
	public UILabel priceLabel;
	
	/// <summary>
	/// ハンマーモード可動時に背景を作るパネル
	/// </summary>
	public UIPanel hammerPanel;
	
	/// <summary>
	/// ハンマーの移動、拡縮用のオブジェクト
	/// </summary>
	public GameObject hammerObject;

	/// <summary>
	/// ハンマー画像
	/// </summary>
	public UISprite hammerSprite;

	/// <summary>
	/// ハンマーモード可動時の背景画像
	/// </summary>
	public UISprite hammerFillter;

	/// <summary>
	/// ハンマーをアクティブにしている時の動き管理用
	/// </summary>
	public BreathMove hammerBreathMove;

	/// <summary>
	/// ハンマーボタンのコライダー管理用
	/// </summary>
	public BoxCollider hammerCollider;

	/// <summary>
	/// Hammer sprite scale at rest, used to shrink it back after the strike.
	/// </summary>
	Vector3 hammerSpriteDefaultScale;
	/// <summary>
	/// Hammer sprite position at rest, used to fly it back after the strike.
	/// </summary>
	Vector3 hammerSpriteDefaultPos;
	/// <summary>
	/// Block chosen by the last hammer tap. It must stay set until HammerAnimeFinishMoveAnime
	/// releases it.
	/// </summary>
	Block touchBlock;

	/// <summary>
	/// True from the hammer tap until the hammer is back in place. Taps, the hammer button and
	/// StopFinishCheckWindow are ignored meanwhile, and TimeGaugeStop reports it.
	/// </summary>
	bool hammerAnimeFlag;

	/// <summary>
	/// スケールアニメ制御用
	/// </summary>
	int scaleNum;

	/// <summary>
	/// スケールアニメ制御用定数
	/// </summary>
	public float HammerAnimeTime = 0.5f;

	/// <summary>
	/// スケールアニメ制御用定数
	/// </summary>
	int ScaleNum = 3;

	/// <summary>
	/// レインボー玉ポップアップウィンドウを管理するスクリプト
	/// </summary>
	public BuyDiamondButton rainbowButton;

	/// <summary>
	/// レインボーモード可動時に動かす画像
	/// </summary>
	public BreathMove rainbowSprite;
	
	/// <summary>
	/// レインボー玉表示用
	/// </summary>
	public UILabel restRainbowText;
	/// <summary>
	/// Backing store for useRainbowFlag.
	/// </summary>
	bool useRainbowFlagValue;

	/// <summary>
	/// 星回数表示用
	/// </summary>
	public StarManager starManager;

	/// <summary>
	/// ダイヤ数表示用（複数バージョン管理用多重リスト）
	/// </summary>
	public List<UILabel> shopDiamondList;

	/// <summary>
	/// ダイヤ取得ウィンドウ
	/// </summary>
	public MessageWindow diamondShopWindow;

	/// <summary>
	/// アイテムゲットウィンドウ
	/// </summary>
	public MessageWindow itemGetWindow;

	/// <summary>
	/// アイテムゲットウィンドウにてアイテムを表示するスプライト
	/// </summary>
	public UISprite getItemSprite;

	/// <summary>
	/// アイテムゲットウィンドウにてアイテムの名前を表示するラベル
	/// </summary>
	public UILabel getItemName;

	/// <summary>
	/// アイテムゲットウィンドウにてアイテムの数を表示するラベル
	/// </summary>
	public UILabel getItemNum;

	/// <summary>
	/// アイテムゲットウィンドウにてアイテムの効果を表示するラベル
	/// </summary>
	public UILabel getPowerLabel;
	/// <summary>
	/// Set by OpenClear when a stage treasure exists. GetTreasure grants it once in AllEnd.
	/// </summary>
	bool getItem;

	/// <summary>
	/// 広告アイコン
	/// </summary>
	public GameObject adIcon;

	/// <summary>
	/// リザルトフッターの広告アイコン（複数バージョン管理用多重リスト）
	/// </summary>
	public List<GameObject> adIconRewardDownList;

	/// <summary>
	/// 広告を再生するステージ番号
	/// </summary>
	int adDispStage;

	/// <summary>
	/// リザルトのインタースティシャル広告管理用スクリプト
	/// </summary>
	[SerializeField]
	AdController adResultInterstitial;

	#region star
	/// <summary>
	/// スターゲージ
	/// </summary>
	public GameObject starGauge;

	/// <summary>
	/// スターゲージをアニメーションで表示するために使用する画像
	/// </summary>
	public UISprite starGaugeSprite;

	/// <summary>
	/// スター1
	/// </summary>
	public GameObject star1;

	/// <summary>
	/// スター2
	/// </summary>
	public GameObject star2;

	/// <summary>
	/// スター3
	/// </summary>
	public GameObject star3;

	/// <summary>
	/// スター1の画像が到着した時の演出
	/// </summary>
	public GameObject starParticle1;

	/// <summary>
	/// スター2の画像が到着した時の演出
	/// </summary>
	public GameObject starParticle2;

	/// <summary>
	/// スター3の画像が到着した時の演出
	/// </summary>
	public GameObject starParticle3;
	/// <summary>
	/// Point on the gauge where star 1 sits, as a fraction of scoreStar3. InitStarGauge sets it.
	/// </summary>
	float star1Ratio;

	/// <summary>
	/// Point on the gauge where star 2 sits, as a fraction of scoreStar3.
	/// </summary>
	float star2Ratio;
	/// <summary>
	/// Star 3 always sits at the full end of the gauge.
	/// </summary>
	float star3Ratio = 1;

	/// <summary>
	/// スターゲージ画像計算用
	/// </summary>
	int prevScore;
	/// <summary>
	/// Gauge fill currently shown. UpdateStarGauge moves it toward the real score ratio.
	/// </summary>
	float dispRatio;

	/// <summary>
	/// スターゲージの表示スピード調整用
	/// </summary>
	float ratioSpeed;
	/// <summary>
	/// Each flag records that its star's arrival effect has already been shown, so SetStarTween
	/// fires it only once.
	/// </summary>
	bool star1Tween;
	bool star2Tween;
	bool star3Tween;
	#endregion
    
	/// <summary>
	/// 特殊猫ポップアップウィンドウを管理するスクリプト
	/// </summary>
	public MessageWindow specialCatWindow;

	/// <summary>
	/// 特別猫のアイコン表示用スクリプト
	/// </summary>
	public CatManager specialCatIcon;

	/// <summary>
	/// 特別猫のアイコンと一緒に表示するテキストデータ
	/// </summary>
	public UILabel specialCatTitle;

	/// <summary>
	/// 特別猫のアイコンと一緒に表示するテキストデータ
	/// </summary>
	public UILabel specialCatDes;
	/// <summary>
	/// A rare stage cat is offered in this play. UseLife shows its window on the first move, and
	/// OpenClear grants mst_cat without checking the cat's conditions.
	/// </summary>
	bool specialCatFlag;
	/// <summary>
	/// A rare cat is held back for the continue offer. Its master data is in mst_catContinue.
	/// </summary>
	bool continueSpecialCatFlag;
	/// <summary>
	/// Makes ContinueAnimation offer the continue rare cat only once.
	/// </summary>
	bool continueSpecialCatWindowFlag;
    
	/// <summary>
	/// デバッグユーザーのみ表示するもの
	/// </summary>
	[SerializeField]
	GameObject debug;

	/// <summary>
	/// シェアボタン
	/// </summary>
	public NormalTweetButton snsButton;

	/// <summary>
	/// ソーシャル表示管理用オブジェクト
	/// </summary>
	public GameObject social;

	#region Shuffle
	/// <summary>
	/// シャッフル可動時の背景
	/// </summary>
	public GameObject shuffleObject;

	/// <summary>
	/// シャッフル使用前の確認ポップアップウィンドウ
	/// </summary>
	[SerializeField]
	MessageWindow shuffleCheckWindow;

	/// <summary>
	/// シャッフルポップアップウィンドウを管理するスクリプト
	/// </summary>
	[SerializeField]
	BuyDiamondButton buyShuffleButton;

	/// <summary>
	///  シャッフル回数表示用
	/// </summary>
	[SerializeField]
	UILabel restShuffleLabel;

	/// <summary>
	/// シャッフル値段値表示用ラベル（ポイント所持数が 0 の時表示）
	/// </summary>
	[SerializeField]
	UILabel shufflePriceLabel;

	/// <summary>
	/// シャッフル値段表示用オブジェクト（ポイント所持数が 0 の時表示）
	/// </summary>
	[SerializeField]
	GameObject shufflePriceObject;
	/// <summary>
	/// True while the shuffle scatter and return tweens run. It blocks the hammer, the exchange
	/// item and StopFinishCheckWindow, and TimeGaugeStop reports it.
	/// </summary>
	bool shuffleAnime;

	/// <summary>
	/// シャッフルボタンのコライダー管理用
	/// </summary>
	[SerializeField]
	BoxCollider shuffleButtonCollider;

	/// <summary>
	/// シャッフル画像
	/// </summary>
	[SerializeField]
	UISprite shuffleSprite;
	/// <summary>
	/// Set once the shuffle has finished, which disables the shuffle button for the rest of the
	/// stage.
	/// </summary>
	bool useShuffle;
	#endregion
    
	#region Footer
	/// <summary>
	/// フッター
	/// </summary>
	public GameObject footerItem;

	/// <summary>
	/// フッター背景
	/// </summary>
	public UISprite footerBackground;

	/// <summary>
	/// フッター内、メニューボタン
	/// </summary>
	public UISprite menuButton;
	#endregion

	#region Exchange
	/// <summary>
	/// 箱入れ交換可動時の背景
	/// </summary>
	public GameObject exchangeObject;

	/// <summary>
	/// 箱入れ交換使用前の確認ポップアップウィンドウ
	/// </summary>
	[SerializeField]
	MessageWindow exchangeCheckWindow;

	/// <summary>
	/// 箱入れ交換ポップアップウィンドウを管理するスクリプト
	/// </summary>
	[SerializeField]
	BuyDiamondButton buyExchangeButton;

	/// <summary>
	/// 箱入れ交換ボタンのコライダー管理用
	/// </summary>
	[SerializeField]
	BoxCollider exchangeButtonCollider;

	/// <summary>
	/// 箱入れ交換画像
	/// </summary>
	[SerializeField]
	UISprite exchangeSprite;

	/// <summary>
	///  箱入れ交換回数表示用
	/// </summary>
	[SerializeField]
	UILabel restExchangeLabel;

	/// <summary>
	/// 箱入れ交換値段値表示用ラベル（ポイント所持数が 0 の時表示）
	/// </summary>
	[SerializeField]
	UILabel exchangePriceLabel;

	/// <summary>
	/// 箱入れ交換値段表示用オブジェクト（ポイント所持数が 0 の時表示）
	/// </summary>
	[SerializeField]
	GameObject exchangePriceObject;
	/// <summary>
	/// Blocks chosen for the exchange, in tap order. SetExchangeTargetSelect replaces it with a new
	/// list each time.
	/// </summary>
	List<Block> exchangeTargetBlock;
	/// <summary>
	/// True only after the exchange check window has finished opening. Taps on the board pick
	/// targets only while it is set.
	/// </summary>
	bool exchangeTargetSelect;
	/// <summary>
	/// Set once an exchange has been done, which disables the exchange button for the rest of the
	/// stage.
	/// </summary>
	bool useExchange;
	#endregion

	/// <summary>
	/// リザルト終了時に表示するボタン
	/// </summary>
	public List<GameObject> resultEndButtonList = new List<GameObject>();

	/// <summary>
	/// クリア時に呼び出すメソッド
	/// </summary>
	public List<CallMethod> clearCallMethodList = new List<CallMethod>();

	#region EventRanking
	/// <summary>
	/// バトルイベントかどうかの判定用
	/// </summary>
	public static bool BattleFlag;

	/// <summary>
	/// イベントランキング用の可動部
	/// </summary>
	[SerializeField]
	GameObject battleObject;

	/// <summary>
	/// Enemyのゲージ用スプライト
	/// </summary>
	[SerializeField]
	UISprite enemyGauge;

	/// <summary>
	/// Playerのゲージ用スプライト
	/// </summary>
	[SerializeField]
	UISprite playerGauge;

	/// <summary>
	/// Enemyのスコア表示用ラベル
	/// </summary>
	[SerializeField]
	UILabel enemyScoreLabel;

	/// <summary>
	///  Playerのスコア表示用ラベル
	/// </summary>
	[SerializeField]
	UILabel playerScoreLabel;

	/// <summary>
	/// Enemyの名前を表示用ラベル
	/// </summary>	
	[SerializeField]
	UILabel enemyNameLabel;

	/// <summary>
	/// Playerの名前を表示用ラベル
	/// </summary>
	[SerializeField]
	UILabel playerNameLabel;

	/// <summary>
	/// Enemyの猫のアイコンのスクリプト
	/// </summary>
	[SerializeField]
	CatManager enemyCatIcon;

	/// <summary>
	/// Playerの猫のアイコンのスクリプト
	/// </summary>
	[SerializeField]
	CatManager playerCatIcon;

	/// <summary>
	/// カウントダウン用
	/// </summary>
	[SerializeField]
	GameObject countObject;

	/// <summary>
	/// カウントダウン用数字表示用ラベル
	/// </summary>
	[SerializeField]
	UILabel countLabel;

	/// <summary>
	/// バトル中に非表示にするオブジェクト
	/// </summary>
	[SerializeField]
	List<GameObject> battleInvisibleList = new List<GameObject>();

	/// <summary>
	/// スコア増減の間隔
	/// </summary>
	float EnemyScoreInterval;

	/// <summary>
	/// 前回の残時間
	/// </summary>
	float prevRestTime;

	/// <summary>
	/// スコア増減用タイマー
	/// </summary>
	float enemyScoreTimer;

	/// <summary>
	/// Enemyの表示用のスコア
	/// </summary>
	int enemyDispScore;

	/// <summary>
	/// カウントダウン用のタイム数
	/// </summary>
	int countTime;

	/// <summary>
	/// EventRankingManagerから取得したEnemyのID
	/// </summary>
	public static int EnemyId;

	/// <summary>
	/// EventRankingManagerから取得したEnemyのスコア
	/// </summary>
	public static int EnemyScore = 10000;

	/// <summary>
	/// EventRankingManagerから取得したEnemyの名前
	/// </summary>
	public static string EnemyName = string.Empty;

	/// <summary>
	/// EventRankingManagerから取得したEnemyの猫のNO
	/// </summary>
	public static int EnemyCatNo = 1;

	/// <summary>
	/// EventRankingManagerから取得したEnemyのベットのNO
	/// </summary>
	public static int EnemyBedNo = 1;

	/// <summary>
	/// 姿勢調整用
	/// </summary>
	int enemyCatScale;

	/// <summary>
	/// ウィンドウを開く判定用フラグ
	/// </summary>
	bool battleWin;

	/// <summary>
	/// 勝利ウィンドウウィンドウを管理するスクリプト
	/// </summary>
	[SerializeField]
	MessageWindow winWindow;

	/// <summary>
	/// 勝利ウィンドウの画像
	/// </summary>
	[SerializeField]
	UISprite winSprite;

	/// <summary>
	/// 勝利ウィンドウのパーティクル
	/// </summary>
	[SerializeField]
	GameObject winParticleObject;

	/// <summary>
	/// 勝利ウィンドウのEnemyの名前を表示
	/// </summary>
	[SerializeField]
	UILabel winEnemyNameLabel;

	/// <summary>
	/// 勝利ウィンドウのPlayerの名前を表示
	/// </summary>
	[SerializeField]
	UILabel winPlayerNameLabel;

	/// <summary>
	/// 勝利ウィンドウのEnemyのアイコンに表示される猫のスクリプト
	/// </summary>
	[SerializeField]
	CatManager winEnemyCatIcon;

	/// <summary>
	/// 勝利ウィンドウのPlayerのアイコンに表示される猫のスクリプト
	/// </summary>
	[SerializeField]
	CatManager winPlayerCatIcon;	

	/// <summary>
	/// Enemy と Player のゲージの比率
	/// </summary>
	float dispRate = 0.5f;

	/// <summary>
	/// 最初に行われるカウントダウン
	/// </summary>
	bool countAnimationFlag = true;

	/// <summary>
	/// 開始時のモーション
	/// </summary>
	CatManager.MotionType startMotion = CatManager.MotionType.None;

	/// <summary>
	/// 開始後のモーション
	/// </summary>
	CatManager.MotionType normalMotion = CatManager.MotionType.NailWall;

	/// <summary>
	/// 勝った時のモーション
	/// </summary>
	CatManager.MotionType winMotion = CatManager.MotionType.Tail;

	/// <summary>
	/// 負けた時のモーション
	/// </summary>
	CatManager.MotionType loseMotion = CatManager.MotionType.Down;

	/// <summary>
	/// 比率の最小値
	/// </summary>
	[SerializeField]
	float RateMin = 0.125f;

	/// <summary>
	/// 比率が 0.7 / 0.3 で勝った側負けた側のモーション変更のきっかけになる値
	/// </summary>
	[SerializeField]
	float RateWin = 0.7f;

	/// <summary>
	/// 比率の増減スピード
	/// </summary>
	[SerializeField]
	float RateSpeed = 2.77777777778f / 1000f;

	/// <summary>
	/// スコアの増減に期間が空く間隔設定
	/// </summary>
	[SerializeField]
	float EnemyScoreTime = 0.7f;

	/// <summary>
	/// スコアの増減に期間に誤差を作る設定
	/// </summary>
	[SerializeField]
	float EnemyScoreTimeErratic = 0.5f;
	#endregion
	#endregion

	#region method
	/// <summary>
	/// Runs before Start. It sends the screen view, prepares sprite translations and switches to
	/// the game BGM.
	/// </summary>
	void Awake()
	{
		InitAnalytics();
		MainManager.instance.AllSpriteTranslationInit();

		#region debug
		// テスト用デバッグ処理
		if (WorldManager.GetStageNumber() <= 0) {
			// With no stage number set, stage 19 is used, so the scene can run when opened
			// directly.
			WorldManager.SetStageNumber(19);
		}
		#endregion

		MainManager.instance.SetBGM(MainManager.BgmType.BgmGame);
	}

	/// <summary>
	/// The order of these calls matters. InitRestTouch reads the score thresholds that
	/// InitStarGauge divides by, and InitMstCat must run before InitSpecialCat, which does nothing
	/// once mst_cat is set.
	/// </summary>
	void Start()
	{
		Init();
		InitRestTouch();

		InitBackButton();
		InitStageNumber();
		InitLife();
		InitResult();
		InitHammer();

		#region 本日のミッション
		// 本日のミッションウィンドウ初期化
		InitMission();
		#endregion

		InitStarGauge();

		InitAd();

		#region 表示するステージ番号を選択
		// 表示するステージ番号を選択
		stageNo = WorldManager.GetStageNumber();

		// stageNo is taken before any result logic can move WorldManager on to the next stage.
		InitMstCat(ref mst_cat, stageNo);
		#endregion

		InitSpecialCat();
		InitEventStage();

		talkEvent.gameObject.SetActive(false);
		missionWindow.Open();

		// チュートリアルを初期化
		tutorial.Init();

		InitDebug();

		if (DiamondShop.AdUserCheck) {
			// Ad-flagged users see a rewarded interstitial as soon as the stage opens.
			MainManager.instance.PlaySpecialAd(AdSetting.RewardInterstitial);
		}

		InitSocial();

		InitShuffle();
		InitExchange();

		InitBattle();

		if (DiamondShop.AdUserCheck) {
			// The purchase setting is assigned after the ad-user setting, so a paying user always
			// gets the purchase interstitial.
			adResultInterstitial.adSetting = AdSetting.RewardInterstitial;
		}

		if (SaveData.instance.data.isPurchase != 0) {
			adResultInterstitial.adSetting = AdSetting.PurchaseResultInterstitical;
		}

		adResultInterstitial.Load();
	}

	/// <summary>
	/// base.Update runs first, then every subsystem is polled. UpdateMission rebuilds the pending
	/// lists that CheckClear needs to be empty.
	/// </summary>
	void Update()
	{
		base.Update();

		UpdateTimer();

		#region 本日のミッション
		// 本日のミッション進捗表示アップデート
		UpdateMission();
		#endregion

		UpdateContinue();
		UpdateLife();
		UpdateHammer();
		UpdateRainbow();

		UpdateDiamond();

		UpdateRestTouch();
		UpdateClear();
		UpdateClearFlower();
		UpdateRecord();

		// スターゲージの更新処理
		UpdateStarGauge();

		UpdateShuffle();

		// 箱入れ交換の更新処理
		UpdateExchange();

		// EventRankingの更新処理
		UpdateBattle();
		UpdateWinWindow();
	}

	/// <summary>
	/// 残タッチ数を管理し表示を切り替える機能
	/// </summary>
	/// <value>The rest touch.</value>
	public int restTouch {
		// The setter writes the value as given but shows 0 on stages with no move limit, where
		// restTouchTotal is 0.
		get
		{
			return restTouchValue;
		}
		set
		{
			restTouchValue = value;
			if (restTouchTotal > 0) {
				restTouchLabel.text = restTouchValue.ToString();
			} else {
				restTouchLabel.text = "0";
			}
		}
	}

	/// <summary>
	/// 残タッチ数の初期化メソッド
	/// </summary>
	void InitRestTouch()
	{
		#region debug
		// テスト用デバッグ処理
		if (WorldManager.GetStageNumber() <= 0) {
			// With no stage number, no move limit is set and the rest of the stage data is not
			// read.
			restTouchTotal = 0;
			restTouch = 0;
			return;
		}
		#endregion

		// Stage data rows are indexed by stage number minus one and hold strings. int.Parse throws
		// if a field is not numeric.
		restTouchTotal = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.TouchTotal));
		restTouch = restTouchTotal;

		// 追加タッチ数がある場合は加算
		if (restTouchTotal > 0 && restTouchPlus > 0) {
			// Bonus moves are only added on stages with a move limit. Example: 20 moves plus 3
			// bonus moves show 23.
			restTouch += restTouchPlus;
		}

		// Marks the move count as loaded.
		restTouchInit = true;

		// スコアに関してのステージデータ呼び出し
		scoreStar1 = 0;
		// scoreStar1 is the score target and comes from ScoreTotal. The two and three star
		// thresholds come from Star1 and Star2, the same offsets OpenClear uses to grade stars.
		scoreStar1 = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.ScoreTotal));
		scoreStar2 = 0;
		scoreStar2 = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star1));
		scoreStar3 = 0;
		scoreStar3 = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star2));

		// タイムゲージに関してのステージデータ呼び出し
		timeGauge.speed = 1;
		timeGauge.maxTime = 0;
		// A TimeTotal of 0 means the stage has no time limit. The gauge is then hidden and the
		// infinite-time label shown instead.
		timeGauge.maxTime = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.TimeTotal));

		timeGauge.Init();
		timeGauge.stageModeManager = this;

		// タイムゲージの表示
		bool hasTimeLimit = timeGauge.maxTime > 0;
		timeGauge.gameObject.SetActive(hasTimeLimit);
		timeInfLabel.gameObject.SetActive(!hasTimeLimit);

		// アニメーション用数値初期化
		defaultScale = plusScoreLabel.transform.localScale;
		bonusDefaultScale = bonusScoreLabel.transform.localScale;
		turnEndSpriteDefaultScale = turnEndSprite.transform.localScale;
		gameOverSpriteDefaultScale = gameOverSprite.transform.localScale;

		turnEndSprite.spriteName = !MainManager.instance.GetLanguageIsJapanese(false) ? "efect_13" : "efect_14";
		gameOverSprite.spriteName = !MainManager.instance.GetLanguageIsJapanese(false) ? "efect_15" : "efect_16";
	}

	/// <summary>
	/// 残タッチ数更新
	/// </summary>
	void UpdateRestTouch()
	{
		// Reopens swapping every frame while moves remain and no clear animation is running. A
		// swapEndFlag set by a move or a clear step holds only while one of these conditions
		// blocks this.
		if (restTouch > 0 && !clearAnimeFlag && !clearFlowerAnimeActive) {
			blockManager.swapEndFlag = false;
		}
	}

	/// <summary>
	/// 残タッチ数減算
	/// </summary>
	void RestTouchDecrement()
	{
		// Moves are only spent at normal time scale. When a move brings the count to exactly 5,
		// blockManager shows its five-moves-left effect; at 0 on a limited stage, swapping is
		// closed.
		if (Time.timeScale > 0.9f) {
			restTouch--;

			if (restTouch == 5) {
				blockManager.SetMoves5Left();
			}

			if (restTouch <= 0 && restTouchTotal > 0) {
				blockManager.swapEndFlag = true;
			}
		}

		// 最初の操作でタイマーを動かし始めるためのフラグ
		timeSwapStart = true;

		// Called on every move, but useLifeFlag makes only the first one spend a life.
		UseLife();
	}

	/// <summary>
	/// 文字列で受け取った数だけ残タッチ数を減算する
	/// </summary>
	void RestTouchDamage(string damage)
	{
		// The amount comes as text and is parsed with int.Parse. The five-moves warning is checked
		// before clamping, so 7 minus 2 triggers it, while 3 minus 5 lands on -2 and is then set
		// to 0.
		restTouch -= int.Parse(damage);

		if (restTouch == 5) {
			blockManager.SetMoves5Left();
		}

		if (restTouch < 0) {
			restTouch = 0;
		}
	}

	/// <summary>
	/// メニューウィンドウを開いてゲームを止める
	/// </summary>
	void OpenMenuWindow()
	{
		// The menu cannot be opened during the clear animation or after a result.
		if (clearAnimeFlag || resultFlag) {
			return;
		}

		menuWindow.Open();
		Stop();
	}

	/// <summary>
	/// タイマー更新処理
	/// </summary>
	void UpdateTimer()
	{
		// Restarts a stopped gauge only on a timed stage, before any result, with the board
		// running and after the first move.
		if (timeGauge.maxTime > 0 && !resultFlag && timeGauge.stop && !blockManager.stopFlag && timeSwapStart) {
			timeGauge.stop = false;
		}

		playTime += Time.deltaTime;

		// When time runs out, CheckClear is tried first, so a stage whose goals are met clears
		// instead of failing. Only when it does not clear is the game over check run.
		if (!resultFlag && timeGauge.maxTime > 0 && timeGauge.restTime <= 0 && !CheckClear())
		{
			CheckGameOverCommon();
		}
	}

	/// <summary>
	/// リザルト初期化詳細
	/// </summary>
	void InitResult()
	{
		// ポップアップウィンドウ初期化
		continueWindow.openFlag = false;
		// Sets the continue window's default text in the player's language.
		continueWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? message1En : message1Jp;

		// クリア時のネコアニメーションの初期化
		if (MainManager.instance.catFlag) {
			// The in-play cat is turned into the caged cat and, with a 50% chance, mirrored to the
			// other side by negating its x position.
			catIcon.ChangeCatCage();

			if (Random.Range(0, 2) == 1) {
				Vector3 catPosition = catIcon.transform.localPosition;
				catPosition.x = -catPosition.x;
				catIcon.transform.localPosition = catPosition;
			}

			catIcon.nonWall = true;
			catIcon.SetDefaultScale();

			// Gives the cat its follow-up motion for the first eat round and speeds up the run and
			// walk motions it uses to reach blocks.
			SetExplosionAnime();
			catIcon.CatMotion[(int)CatManager.MotionType.TouchRun].motionTime = 0.8f;
			catIcon.CatMotion[(int)CatManager.MotionType.TouchWalk].motionTime = 0.8f;

			catObject.SetActive(false);
			clearCatObject.SetActive(false);
		}
	}

	/// <summary>
	/// 残り回数に応じたネコのモーション設定
	/// </summary>
	void SetExplosionAnime()
	{
		// After running or walking to a block, the cat plays Eat, Stroke or Sleep depending on
		// rounds left. Any other value leaves the motions as they were.
		switch (explosionNum)
		{
		case 1:
			catIcon.CatMotion[(int)CatManager.MotionType.TouchRun].nextMotionType = CatManager.MotionType.Sleep;
			catIcon.CatMotion[(int)CatManager.MotionType.TouchWalk].nextMotionType = CatManager.MotionType.Sleep;
			catIcon.CatMotion[(int)CatManager.MotionType.Sleep].motionTime = 0.75f;
			break;
		case 2:
			catIcon.CatMotion[(int)CatManager.MotionType.TouchRun].nextMotionType = CatManager.MotionType.Stroke;
			catIcon.CatMotion[(int)CatManager.MotionType.TouchWalk].nextMotionType = CatManager.MotionType.Stroke;
			catIcon.CatMotion[(int)CatManager.MotionType.Stroke].motionTime = 0.75f;
			break;
		case 3:
			catIcon.CatMotion[(int)CatManager.MotionType.TouchRun].nextMotionType = CatManager.MotionType.Eat;
			catIcon.CatMotion[(int)CatManager.MotionType.TouchWalk].nextMotionType = CatManager.MotionType.Eat;
			catIcon.CatMotion[(int)CatManager.MotionType.Eat].motionTime = 0.75f;
			break;
		}
	}

	/// <summary>
	/// クリアの選別
	/// </summary>
	bool CheckClear()
	{
		// ミッションリスト空、ハナ空、リボン不要、カラーミッション空の場合に処理を行う
		if (missionList.Count == 0 && (((blockManager.flowerNeed > 0 && blockManager.CheckFree(false)) || blockManager.flowerNeed <= 0) && ((blockManager.loopPlateExist && blockManager.CheckFree(false)) || !blockManager.loopPlateExist) && (colorMissionList.Count == 0)))
		{
			// タイム制限とスコアの条件を満たしている場合にクリア
			if (CheckClearTouchAndScore() && !resultWindow.gameObject.activeSelf && !resultFlag)
			{
				// Reached only when every goal list is empty, flowers are either unneeded or the
				// board is idle, and loop plates are either absent or the board is idle.
				// resultFlag and the visible result window keep this from running twice.
				resultWindow.rankingSendFlag = false;
				resultWindow.resultLogo.spriteName = "efect_6";

				blockManager.stopFlag = true;

				timeGauge.stop = true;
                // Moves left at the moment of clearing are kept before the bonus animations spend
                // them. The play log and the rare-cat condition use this value.
                restTouchClear = restTouch;

                // ハナ演出
                if (blockManager.flowerNeed > 0)
				{
					// Stages with flower goals fly the flowers into the box first. FlowerAnimation
					// ends by calling CatOrNormalAnime once the flowers are gone.
					FlowerAnimation();
				}
				else
				{
					CatOrNormalAnime();
				}

				// resultFlag is set after the animations start. This blocks input, pauses the move
				// refill in Continue, and keeps CheckClear from running again.
				resultFlag = true;
				blockManager.ResultAction(resultFlag);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// ネコアニメ
	/// </summary>
	void CatOrNormalAnime()
	{
		// The cat sequence runs only with cats enabled and outside event and battle stages.
		// Otherwise leftover moves are converted to score straight away.
		if (MainManager.instance.catFlag && !StageData.EndlessEventFlag && !BattleFlag) {
			// ネコアニメーションクリア時
			CatAnimation();
		}
		else
		{
			// スコアアニメーションクリア時
			plusNum = 5;
			// Example with 8 moves left: five steps of +3000 each, then one step of +9000 for the
			// remaining 3.
			PlusScoreAnimation();
		}
	}

	/// <summary>
	/// タイム制限があるステージではタイムが尽きた時のみクリアとする条件設定
	/// </summary>
	bool CheckClearTouchAndScore()
	{
		// Both branches give the same rule whatever scoreStar1 is. A timed stage counts as cleared
		// only once its time has run out, and a stage without a time limit always passes.
		if (scoreStar1 > 0)
		{
			if (timeGauge.maxTime > 0) {
				return timeGauge.restTime <= 0;
			}
		}
		else if (timeGauge.maxTime > 0)
		{
			return timeGauge.restTime <= 0;
		}
		return true;
	}

	/// <summary>
	/// ハナ演出
	/// </summary>
	void FlowerAnimation()
	{
		// The one-shot flag makes UpdateClearFlower send the first flower. The active flag keeps
		// swapping closed for the whole sequence.
		clearFlowerAnimeFlag  = true;
		clearFlowerAnimeActive = true;
		blockManager.swapEndFlag = true;

		// The board keeps running so that falling blocks can settle while flowers fly, but
		// swapEndFlag keeps the player from moving.
		blockManager.stopFlag = false;
		flowerBox.spriteName = FlowerBoxNonName;

		// Takes the flower blocks from blockManager. CheckFlowerBlock treats a null or empty list
		// as having nothing to fly.
		flowerList = blockManager.GetFlowerBlock();
	}

	/// <summary>
	/// ハナ演出更新処理
	/// </summary>
	void UpdateClearFlower()
	{
		// Acts only after a clear and only once per trigger. Each flower's landing sets the
		// trigger again, so flowers fly one after another.
		if (!resultFlag || !clearFlowerAnimeFlag)
			return;

		clearFlowerAnimeFlag = false;

		// ハナ演出振り分け
		CheckFlowerBlock();
	}

	/// <summary>
	/// ハナの移動アニメーション
	/// </summary>
	void CheckFlowerBlock()
	{
		// Raises the flower above other sprites and hides its background and particles. It then
		// flies the flower's moveObject by the gap between the box and the block, doubling its
		// size on the way.
		if (flowerList != null && flowerList.Count > 0) {
			flowerList[0].sprite.depth = 30;
			flowerList[0].bonusParticle.gameObject.SetActive(false);
			flowerList[0].background.gameObject.SetActive(false);

			iTween.MoveTo(flowerList[0].moveObject, iTween.Hash("x", flowerBox.gameObject.transform.localPosition.x - flowerList[0].gameObject.transform.localPosition.x, "y", flowerBox.gameObject.transform.localPosition.y - flowerList[0].gameObject.transform.localPosition.y, "islocal", true, "time", FlowerMoveTime, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "FlowerMoveEnd"));
			iTween.ScaleTo(flowerList[0].moveObject, iTween.Hash("scale", flowerList[0].moveObject.transform.localScale * FlowerScale, "islocal", true, "time", FlowerMoveTime, "easetype", iTween.EaseType.easeOutBounce));
			
			// When the flower box is hidden, it is moved 200 units to the left and slid back in
			// over half the flower flight time.
			if (!flowerBox.gameObject.activeSelf) {
				float slideDistance = 200;
				flowerBox.gameObject.transform.localPosition += Vector3.left * slideDistance;
				flowerBox.gameObject.SetActive(true);
				iTween.MoveTo(flowerBox.gameObject, iTween.Hash("x", flowerBox.gameObject.transform.localPosition.x + slideDistance, "islocal", true, "time", FlowerMoveTime * 0.5f, "easetype", iTween.EaseType.easeOutBack));
			}
		}
		else
		{
			// No flowers left, so the clear goes on to the cat or score animation.
			CatOrNormalAnime();
		}
	}

	/// <summary>
	/// ハナの移動アニメーション終了処理
	/// </summary>
	void FlowerMoveEnd()
	{
		// The landed flower shrinks to nothing while spinning once. It is removed from the list
		// now, so the next CheckFlowerBlock takes the following one.
		iTween.ScaleTo(flowerList[0].moveObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", FlowerScaleTime, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "FlowerScaleEnd"));
		iTween.RotateTo(flowerList[0].moveObject, iTween.Hash("z", 360f, "islocal", true, "time", FlowerScaleTime, "easetype", iTween.EaseType.linear));
		flowerList.RemoveAt(0);
	}

	/// <summary>
	/// ハナのフラワーボックスアニメーション処理
	/// </summary>
	void FlowerScaleEnd()
	{
		// Sets the trigger for the next flower, replays the box particles and shows the full box
		// sprite, in its color variant when ColorFlower is set.
		clearFlowerAnimeFlag = true;

		flowerBoxParticle.Stop();
		flowerBoxParticle.Play();
		flowerBox.spriteName = ColorFlower ? ColorFlowerBoxFullName : FlowerBoxFullName;
	}

	/// <summary>
	/// ネコのクリアアニメーション
	/// </summary>
	void CatAnimation()
	{
		// Swapping is closed while the board keeps running. clearAnimeFlag hands control to
		// CheckSpecialBlock once the clear logo is gone.
		blockManager.swapEndFlag = true;
		blockManager.stopFlag = false;
		clearAnimeFlag = true;

		// 1個目のネコ非表示
		catIcon.gameObject.SetActive(false);

		// クリアロゴを表示
		SetCatClearLogo();
	}
    
	/// <summary>
	/// クリアアニメーション更新処理
	/// </summary>
	void UpdateClear()
	{
		// Every clear animation step waits for resultFlag.
		if (!resultFlag) {
			return;
		}

		// The logo phase: the cat object appears only once the board is idle. The hold timer set
		// by CatClearLogoTweenEnd then ends the phase and hides the cage cats.
		if (clearLogoAnimeFlag) {
			// クリアロゴ表示時（クリアロゴはSetCatClearLogo()で表示されます）
			if (catObject.activeSelf) {
				if (clearLogoAnimeTimer > 0) {
					clearLogoAnimeTimer -= Time.deltaTime;

					if (clearLogoAnimeTimer <= 0) {
						clearLogoAnimeFlag = false;
						clearCatObject.SetActive(false);
					}
				}
			} else {
				if (blockManager.CheckFree(true)) {
					catObject.SetActive(true);
				}
			}
		} else if (clearAnimeFlag) {
			// After the logo, the cat eats special blocks until moves or rounds run out.
			CheckSpecialBlock();
		}
	}

	/// <summary>
	/// 残りタッチ数による特殊ブロック演出の処理.
	/// </summary>
	void CheckSpecialBlock()
	{
		// Runs only while moves and eat rounds remain and the board is idle. Each completed round
		// spends one move and one round, so with 6 moves and 3 rounds, 3 moves are left for the
		// score bonus.
		if (restTouch > 0 && explosionNum > 0)
		{
			if (blockManager.CheckFree(true))
			{
				// Takes the special blocks that have not yet exploded.
				blockList = blockManager.GetNotExplosionSpecialBlock();

				// 規則的ネコ生成設定
				if (blockList.Count > 0)
				{
					// ネコが特殊ブロックを食べるアニメーション
					if (!catEat)
					{
						// Picks up to SpecialCreateNum blocks at random without repeats and sends
						// the cat toward each one. catEat stays set until the cat's eat motion
						// ends.
						for (int i = 0; i < SpecialCreateNum; i++)
						{
							if (blockList.Count <= 0)
							{
								break;
							}

							// The random index and RemoveAt keep one block from being chosen twice
							// in a round.
							int randomID = Random.Range(0, blockList.Count);
							Block block = blockList[randomID];
							targetBlock.Add(block);

							Vector3 targetPosition = block.transform.localPosition;
							// Block positions are multiplied by the board's scale so the cat aims
							// in its own space.
							targetPosition.x = targetPosition.x * blockManager.blockScale.transform.localScale.x;
							targetPosition.y = targetPosition.y * blockManager.blockScale.transform.localScale.y;

							catIcon.SetTouchVelocity(targetPosition);
							blockList.RemoveAt(randomID);
							catEat = true;
						}
					}
					// アニメーション終了
					else if (CheckCatEatEnd())
					{
						// Releases every block the cat was sent to. Entries already destroyed are
						// skipped.
						for (int i = 0, length = targetBlock.Count; i < length; i++)
						{
							if (targetBlock[i] == null) {
								continue;
							}

							targetBlock[i].ReleaseTweenStart();
						}

						// A finished round costs one move and one eat round, then sets the cat's
						// next follow-up motion.
						restTouch--;
						explosionNum--;
						SetExplosionAnime();
						catEat = false;
					}

					return;
				}
				else
				{
					// With no special blocks on the board, up to two new ones are created for the
					// next round.
					bool created = false;
					for (int i = 0; i < SpecialCreateNum; i++) {
						if (blockManager.SetSpecialBlock()) {
							created = true;
						}
					}

					// 特殊ブロックを生成できなかった場合はスコア加算へ
					if (!created)
					{
						// If none could be created, the sequence stops and leftover moves go
						// straight into score.
						PlusScoreAnimation();
						clearAnimeFlag = false;
					}
				}
			}
		}

		// 演出終了判定
		else if (blockManager.CheckFree(true))
		{
			// Out of moves or rounds: once the board is idle the score bonus starts and the cat
			// sequence ends.
			PlusScoreAnimation();

			clearAnimeFlag = false;
		}
	}

	/// <summary>
	/// 猫の食べるアニメーションが終わったかの判定
	/// </summary>
	bool CheckCatEatEnd()
	{
		// The cat is done eating once it is in none of the run, walk or eat motions.
		return catIcon.motionType != CatManager.MotionType.TouchRun && catIcon.motionType != CatManager.MotionType.TouchWalk && catIcon.motionType != CatManager.MotionType.Eat;
	}

	/// <summary>
	/// クリアロゴ
	/// </summary>
	void SetClearLogo()
	{
		// Sets up the logo only once.
		if (!clearLogoFlag) {
			clearLogoFlag = true;

			catClearLogo.gameObject.SetActive(true);
			// The logo is first halved and then grown to 2.5 times that, so it ends at 1.25 times
			// its starting size.
			catClearLogo.transform.localScale = catClearLogo.transform.localScale * 0.5f;
			iTween.ScaleTo(catClearLogo.gameObject, iTween.Hash("x", catClearLogo.transform.localScale.x * 2.5f, "y", catClearLogo.transform.localScale.y * 2.5f, "islocal", true, "time", ClearLogoAnimeTime, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "ClearLogoTweenEnd"));
		}
	}

	/// <summary>
	/// クリアのロゴアニメーション終了処理
	/// </summary>
	void ClearLogoTweenEnd()
	{
		catClearLogo.gameObject.SetActive(false);
	}

	/// <summary>
	/// ネコクリアロゴ
	/// </summary>
	void SetCatClearLogo()
	{
		// Shows the cage cats and the clear logo once per play.
		if (!clearLogoFlag) {
			clearLogoFlag = true;
			clearLogoAnimeFlag = true;

			clearCatObject.SetActive(true);
			catClearLogo.gameObject.SetActive(true);

			#region CatSelectManagerのsetCageCatsModeYesで指定している数
			// This count is passed to CageManager.GetCageCatsShuffle.
			int maxCageCats = 0;
            #endregion

			// ケージのネコを取得
			List<Tbl_User_Item> cageCatList = CageManager.GetCageCatsShuffle(maxCageCats);

			// One slot per clear cat icon. Slots without a cat are hidden, and filled slots pop in
			// with a 0.1 second stagger per index while flying out from the centre.
			for (int i = 0, length = clearCatIconList.Count; i < length; i ++)
			{
				if (clearCatIconList[i] == null) {
					continue;
				}

				// 表示するネコがいない枠は非表示
				if (cageCatList == null || cageCatList.Count <= i) {
					// Hidden when no cat list came back or there are fewer cats than slots.
					clearCatIconList[i].gameObject.SetActive(false);
				} else {
					clearCatIconList[i].ChangeCatCage(cageCatList[i]);
					clearCatIconList[i].SetDefaultScale();
					catExist = true;

					// The cat sprite starts at zero scale so the bounce grows it to full size.
					clearCatIconList[i].catSprite.transform.localScale = Vector3.zero;

					// ネコの拡大縮小アニメーション設定
					iTween.ScaleTo(clearCatIconList[i].catSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", 1.0f, "delay", i * 0.1f, "easetype", iTween.EaseType.easeOutBounce));
					iTween.MoveFrom(clearCatIconList[i].gameObject, iTween.Hash("x", 0f, "y", 0f, "islocal", true, "time", 1.0f, "delay", i * 0.1f, "easetype", iTween.EaseType.easeOutBack));
				}
			}
				
			// When any cage cat was shown, the logo waits 0.4 seconds so the cats appear first.
			catClearLogo.transform.localScale = Vector3.zero;

			// クリアロゴの拡大アニメーション設定
			iTween.ScaleTo(catClearLogo.gameObject, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", ClearLogoAnimeTime, "delay", (!catExist) ? 0 : 0.4f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "CatClearLogoTweenEnd"));
		}
	}

	/// <summary>
	/// ネコクリアロゴが動き終わった時に処理
	/// </summary>
	void CatClearLogoTweenEnd()
	{
		// The logo is held for 0.2 seconds (0.8 times 0.25) with no cage cats, or for 0.8 seconds
		// when cats appear. The in-play cat is shown again for the eating rounds.
		clearLogoAnimeTimer = (!catExist) ? ClearLogoAnimeTime * 0.25f : ClearLogoAnimeTime;
		catIcon.gameObject.SetActive(true);
	}

	/// <summary>
	/// スコア加算
	/// </summary>
	void PlusScoreAnimation()
	{
		// 残りタッチ数 1 につき PlusPoint を加算する
		if (restTouch > 0) {
			// Each call converts either one move or all remaining moves, then calls itself from
			// the label's tween callback until no moves are left.
			if (plusNum > 0) {
				plusNum--;
				score.currentValue += PlusPoint;
				restTouch--;
                plusScoreLabel.text = "+" + PlusPoint;
			} else {
				// Converts every remaining move at once. Example: 4 moves add 12000.
				int plusScore = restTouch * PlusPoint;
                score.currentValue += plusScore;
				restTouch = 0;
				plusScoreLabel.text = "+" + plusScore;
			}

			// スコアに関するアニメーション表示処理
			plusScoreLabel.transform.localScale = defaultScale * 2f;
			plusScoreLabel.gameObject.SetActive(true);
			scoreParticle.gameObject.SetActive(true);
			scoreParticle.Play();

			MainManager.instance.PlaySound(MainManager.SoundType.RestTouchBonus);

			// The label bounces back from double size over 0.5 seconds. Its completion calls this
			// method again for the next step.
			iTween.ScaleTo(plusScoreLabel.gameObject, iTween.Hash("x", defaultScale.x, "y", defaultScale.y, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "PlusScoreAnimation"));
		}
		// スコアアニメーション終了
		else {
			// No moves left, so the score effects are hidden and the result is chosen.
			scoreParticle.gameObject.SetActive(false);
			plusScoreLabel.gameObject.SetActive(false);

			// In event and battle stages a clear does not end the play at once. Battle, or a play
			// that has already continued, shows the time-up banner and then OpenClear; an event
			// play that has not continued gets the continue offer.
			if (StageData.EndlessEventFlag || BattleFlag) {
				if (eventContinueFlag || BattleFlag) {
					SetTimeUp("OpenClear");
				} else {
					ContinueAnimation();
				}
			} else {
				OpenClear();
			}
		}
	}

	/// <summary>
	/// リザルト
	/// </summary>
	void OpenClear()
	{
		#region クリア音、BGM変更
		// BGM音量を下げてクリア音を鳴らす
		MainManager.instance.SetHalfVolumeBGM();
		// The BGM is lowered before the clear sound so the sound stands out.
		MainManager.instance.PlaySound(MainManager.SoundType.StageClear);
        #endregion

		// クリアロゴを非表示
		catClearLogo.gameObject.SetActive(false);

		// Hides any time-up banner and filter left from an event or battle ending.
		HideTimeUp();

		// 星の数と経験値取得機能
		int prevClearStageCount = WorldManager.GetStageStarsCount();

		int loopCountNow = WorldManager.GetStageNumber();
		int lastCount = WorldManager.GetStageTotal();
		int worldNumber = WorldManager.GetWorldNumber();

		if (!StageData.NotUpdateFlag)
		{
			// Gives back one life and counts the clear, except in modes that do not update
			// progress.
			SaveData.instance.data.chancePoint++;
			SaveData.instance.data.stageClearTotal++;
		}

		if (StageData.OldMapEventFlag || WorldManager.worldMode == WorldManager.Mode.Difficult) {
			// Old map events and difficult mode add one more life. When progress is also updated,
			// that makes two in total.
			SaveData.instance.data.chancePoint++;
		}

		int resultScore = score.currentValue;

		// Event and battle stages record an event score instead of grading stars.
		if (StageData.EndlessEventFlag || BattleFlag)
		{
			resultScore = SetRecord();
			starManager.gameObject.SetActive(false);
		} else {
			// Stars follow the stage thresholds: at least Star2 gives 3, at least Star1 gives 2,
			// and any clear gives at least 1.
			if (resultScore >= int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star2))) {
				starTotal = 3;
			} else if (resultScore >= int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Star1))) {
				starTotal = 2;
			} else {
				starTotal = 1;
			}

			#region レベルアップ演出
			// Places the level meter on the result screen and prepares it without starting it.
			Vector3 meterPosition = levelMeter.transform.localPosition;
			meterPosition.y = 270;
			levelMeter.transform.localPosition = meterPosition;
			levelMeter.notStart = true;
			levelMeter.Init();
			levelMeter.gameObject.SetActive(true);

			// prevStarTotal defaults to the new total, so the meter adds nothing unless saved
			// progress says otherwise.
			prevStarTotal = starTotal;
			// Stars are saved when this is the first clear (the stage number is beyond the saved
			// count) or when the new grade beats the saved one. Only the progress-updating path
			// levels up.
			if (loopCountNow >= 0) {
				if (!StageData.NotUpdateFlag)
				{
					prevStarTotal = GetPrevStarTotal(loopCountNow, prevClearStageCount);
					// Saved stars are indexed by stage number minus one. Example: stage 12 reads
					// entry 11.
					if (loopCountNow > prevClearStageCount || starTotal > WorldManager.GetStageStars()[loopCountNow - 1])
					{
						SaveStarData(loopCountNow, starTotal);
						RankingManager.SetScoreNewVersion();

						// 星を獲得してたら、レベルアップ処理呼び出し
						levelUpManager.LevelUp();
					}
				} else if (StageData.OldMapEventFlag || WorldManager.worldMode == WorldManager.Mode.Difficult) {
					if (loopCountNow > prevClearStageCount || starTotal > WorldManager.GetStageStars()[loopCountNow - 1])
					{
						SaveStarData(loopCountNow, starTotal);
						RankingManager.SetScoreNewVersion();
					}
				}
			}
            #endregion

			starManager.InitStar(starTotal, prevStarTotal);
		}

		// 色データを作ってプレイ状態をサーバーに送る
		if (!forcing)
		{
			// The play log is a flat list of key and value pairs. Color goal pairs come first when
			// the stage has any.
			List<string> colorDatas = SetColorData();
			colorDatas.Add("device_id");
			colorDatas.Add(Global.deviceId);
			colorDatas.Add("action_category");
			// 4 outside endless events, 10 for an endless event that is not a battle, 11 for a
			// battle that is also an endless event.
			colorDatas.Add(!StageData.EndlessEventFlag ? "4" : !BattleFlag ? "10" : "11");
			colorDatas.Add("action_state01");
			colorDatas.Add(WorldManager.GetStageNumberAsServer().ToString());
			colorDatas.Add("action_state02");
			colorDatas.Add(starTotal.ToString());
			colorDatas.Add("action_state03");
			colorDatas.Add(((int)playTime).ToString());
			colorDatas.Add("user_state01");
			colorDatas.Add(restTouchClear.ToString());
			colorDatas.Add("user_state02");
			colorDatas.Add(restTouchTotal.ToString());
			colorDatas.Add("user_state03");
			colorDatas.Add(resultScore.ToString());
			colorDatas.Add("user_state04");
			colorDatas.Add(continueCount.ToString());
			colorDatas.Add("app_ver");
			colorDatas.Add("3");
			JsonOperation operation = JsonManager.Create("http://app3.api.example:8080/jewels12web/rest/history/insertUserAction2_2", colorDatas.ToArray());
			operation.Start();

			if (StageData.OldMapEventFlag && !WeeklyEvent) {
				EventRankingManager.SaveUserOldEventStarsNum();
			}
		}

		// 条件を満たしていればこのステージのネコを取得する
		if (SaveData.instance.oRMAccessMst != null && SaveData.instance.oRMAccessMst.dbManager != null && mst_cat != null)
		{
			// A cat is only granted in modes that save progress, in old map events or in difficult
			// mode, and only when the player does not own it yet.
			if (!StageData.NotUpdateFlag || StageData.OldMapEventFlag || WorldManager.worldMode == WorldManager.Mode.Difficult)
			{
				// A null result means the player does not own this cat yet.
				Tbl_User_Item itemOne = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, mst_cat.image_id, 0);

				// ユーザー猫がない時
				if (itemOne == null) {
					// Old map events and rare cats grant it without conditions. Otherwise the
					// cat's conditions are checked against the moves left at clear.
					if (StageData.OldMapEventFlag || specialCatFlag || CheckConditionAll(mst_cat, GetComparedList()))
					{
						// 猫がいない時
						SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Cat, mst_cat.id, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
						// 猫取得はここで行います
						SaveData.instance.SendGetCatData(mst_cat.id, 0, 0, ORMAccess.CategoryType.Cat);
						SaveData.instance.LoadUserCat();
						newCat = true;
					}
				}
			}
		}

		// クリアコールメソッド設定
		for (int i = 0, length = clearCallMethodList.Count; i < length; i++)
		{
			// Extra actions set on the component run on every clear.
			clearCallMethodList[i].Send();
		}

		// 次に配置するステージを設定
		if (loopCountNow != lastCount) {
			if (!StageData.NotUpdateFlag || StageData.OldMapEventFlag || WorldManager.worldMode == WorldManager.Mode.Difficult)
			{
				if (MainManager.instance.GetLanguageIsJapanese(true)) {
					resultWindow.retryLogo.spriteName = "logo_20_jp";
				} else {
					resultWindow.retryLogo.spriteName = "logo_20";
				}

				// Moves to the next world after the last stage of a map. Example: with 20 stages
				// per map, clearing stage 40 changes the world and sets stage 41.
				if (loopCountNow % StageMapManager.CurrentStageMap.stageMax == 0) {
					worldNumber++;
					WorldManager.SetWorldNumber(worldNumber);
				}

				// From here on, WorldManager points at the next stage, while stageNo still holds
				// the stage just played.
				loopCountNow++;
				WorldManager.SetStageNumber(loopCountNow);
			}
		}

		// リザルト画面初期化を表示
		if (!resultWindow.gameObject.activeSelf)
		{
			// The window is activated first so that Open works on it.
			resultWindow.gameObject.SetActive(true);
		}
		resultWindow.Open();

		// 宝箱開封処理
		if (stageTreasureItem != null)
		{
			// The treasure is granted later by GetTreasure, after the result animations and ads.
			getItem = true;
		}
		// Normal stages start the score count-up here. SetRecord already did it for events.
		if (!StageData.EndlessEventFlag && !BattleFlag) {
			InitRecord();
		}

		// Facebookにスコアを送信
		FacebookManager.PostScore(SaveData.instance.data.stageStars.Count, null);

		OpenResult();
	}

	/// <summary>
	/// リザルト画面フッター設定
	/// </summary>
	void SetResultEndButton(bool dispFlag)
	{
		if (resultEndButtonList != null)
		{
			for (int i = 0, length = resultEndButtonList.Count; i < length; i++)
			{
				resultEndButtonList[i].SetActive(dispFlag);
			}
		}
	}
	
	/// <summary>
	/// Reads and writes the stored score of whichever ranking matches this play. Weekly is checked
	/// before battle, and the regular event ranking is used otherwise.
	/// </summary>
	int EventCurrentScore {
		get {
			if (WeeklyEvent) {
				return WeeklyEventRankingManager.CurrentScore;
			} else if (BattleFlag) {
				return BattleEventRankingManager.CurrentScore;
			}
			return EventRankingManager.CurrentScore;
		}
		set {
			if (WeeklyEvent) {
				WeeklyEventRankingManager.CurrentScore = value;
			} else if (BattleFlag) {
				BattleEventRankingManager.CurrentScore = value;
			} else {
				EventRankingManager.CurrentScore = value;
			}
		}
	}

	/// <summary>
	/// イベント・バトル用の結果作成
	/// </summary>
	/// <returns>The record.</returns>
	int SetRecord()
	{
		// The event result is the play score plus the furniture bonus computed from it.
		int bonusFurniture = GetFurnitureBonusPoint();
		int score = this.score.currentValue + bonusFurniture;

		// Accumulating events add this play to the saved total and report the total instead,
		// saving at once.
		if (AccumulationEventFlag)
		{
			if (WeeklyEvent) {
				SaveData.instance.data.weeklyEventScore += score;
				score = SaveData.instance.data.weeklyEventScore;
			} else if (BattleFlag) {
				SaveData.instance.data.battleEventScore += score;
				score = SaveData.instance.data.battleEventScore;
			} else {
				SaveData.instance.data.eventScore += score;
				score = SaveData.instance.data.eventScore;
			}
			SaveData.instance.Save();
		}

		if (WeeklyEvent) {
			WeeklyEventRankingManager.SaveUserEventData(score);
			Header.WeeklyEventWindowStartOpen = true;
		} else if (BattleFlag) {
			// A battle counts as won when the score reaches or beats the enemy's, so a tie is a
			// win.
			battleWin = score >= EnemyScore;
			BattleEventRankingManager.SaveUserEventData(score, battleWin);
			Header.BattleEventWindowStartOpen = true;
		} else {
			EventRankingManager.SaveUserEventData(score);
			Header.EventWindowStartOpen = true;
		}

		InitRecord();

		// Moves the result logo up by 60 units and makes it 2.5 times larger for the event layout.
		resultWindow.resultLogo.transform.localPosition += Vector3.up * RecordTime;
		resultWindow.resultLogo.SetDimensions((int)(resultWindow.resultLogo.width * 2.5f), (int)(resultWindow.resultLogo.height * 2.5f));

		// Accumulating events show the running total. Others show the best of the stored score and
		// this one.
		if (AccumulationEventFlag) {
			bestRecordLabel.text = "Total ";
			bestRecordLabel.text += score;
		} else {
			bestRecordLabel.text = "Best ";
			// Example: stored 9000 and this play 7000 show Best 9000; this play 12000 shows Best
			// 12000.
			bestRecordLabel.text += (score <= EventCurrentScore ? EventCurrentScore : score);
		}

		bestRecordLabel.gameObject.SetActive(true);

		if (MainManager.instance.GetLanguageIsJapanese(true)) {
			resultWindow.retryLogo.spriteName = "logo_28_jp";
		} else {
			resultWindow.retryLogo.spriteName = "logo_28";
		}

		resultWindow.resultLogo.spriteName = !MainManager.instance.GetLanguageIsJapanese(false) ? "efect_17" : "efect_18";

		return score;
	}

	/// <summary>
	/// 記録が表示されているかどうかの制御フラグを初期化
	/// </summary>
	void InitRecord()
	{
		// Restarts the score count-up from 0. UpdateRecord runs it every frame while
		// recordAnimeFlag is set.
		recordLabel.text = "0";
		recordLabel.gameObject.SetActive(true);

		SetRecordChangeSpeed();

		newRecordDispTimer = 0;
		recordAnimeFlag = true;
	}

	/// <summary>
	/// Counts up in about 60 frames. Example: a score of 30000 moves 500 per frame; a score of 30
	/// gives 0.5, which is raised to 1 so it takes 30 frames.
	/// </summary>
	public void SetRecordChangeSpeed()
	{
		recordChangeSpeed = score.currentValue / RecordTime;
		if (recordChangeSpeed <= 1) {
			recordChangeSpeed = 1;
		}
	}

	/// <summary>
	/// 記録を更新する処理
	/// </summary>
	void UpdateRecord()
	{
		// Steps the shown score toward the real score from either side without overshooting. Once
		// they match, the furniture bonus plays first and raises the score, so counting starts
		// again.
		if (recordLabel.gameObject.activeSelf && recordAnimeFlag) {
			if (dispRecord < score.currentValue) {
				dispRecord += recordChangeSpeed;
				if (dispRecord > score.currentValue) {
					dispRecord = score.currentValue;
				}
			} else if (dispRecord > score.currentValue) {
				dispRecord -= recordChangeSpeed;
				if (dispRecord < score.currentValue) {
					dispRecord = score.currentValue;
				}
			} else {
				// 点数加算
				if (furnitureFlag) {
					// Called every frame while furnitureFlag is set; bonusScoreAnime lets it run
					// only once.
					BonusScoreAnimation();
				} else if (newRecordDispTimer < NewRecordDispDelay) {
					// After the count settles, waits NewRecordDispDelay seconds before ending the
					// count-up.
					newRecordDispTimer += Time.deltaTime;

					if (newRecordDispTimer >= NewRecordDispDelay) {
						// イベントでは経験値の演出を行わない
						if (StageData.EndlessEventFlag || BattleFlag)
						{
							// Events skip the level meter and go straight to closing, which leads
							// on to the ad and AllEnd.
							CloseLevelUpAnime();
						}

						recordAnimeFlag = false;
					}
				}
			}

			recordLabel.text = ((int)dispRecord).ToString();
		}
	}

	/// <summary>
	/// 家具ボーナスのポイントを計算する処理
	/// </summary>
	int GetFurnitureBonusPoint()
	{
		// Example: score 12345 with a bonus of 0.035 gives 432, truncated to 430. Bonuses under 10
		// are raised to 10, and no bonus gives 0.
		if (furnitureFlag) {
			int bonusPoint = (int)(score.currentValue * furnitureBonus);
			if (bonusPoint < 10) {
				bonusPoint = 10;
			}
			bonusPoint /= 10;
			bonusPoint *= 10;
			return bonusPoint;
		}

		return 0;
	}

	/// <summary>
	/// ボーナス演出
	/// </summary>
	void BonusScoreAnimation()
	{
		// Runs once. Its score increase restarts the UpdateRecord count-up.
		if (bonusScoreAnime)
			return;

		bonusScoreAnime = true;

		int bonusPoint = GetFurnitureBonusPoint();
		// The bonus is computed from the score before it is added.
		score.currentValue += bonusPoint;

		bonusScoreLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Furniture Bonus!\n" : "グッズボーナス！\n+";
		bonusScoreLabel.text += bonusPoint;

		bonusScoreLabel.transform.localScale = bonusDefaultScale * 2f;
		bonusScoreLabel.gameObject.SetActive(true);
		bonusScoreParticle.gameObject.SetActive(true);
		bonusScoreParticle.Play();

		MainManager.instance.PlaySound(MainManager.SoundType.RestTouchBonus);

		iTween.ScaleTo(bonusScoreLabel.gameObject, iTween.Hash("x", bonusDefaultScale.x, "y", bonusDefaultScale.y, "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "BonusScoreAnimeFinish"));
	}

	/// <summary>
	/// ボーナス演出終了のために初期化
	/// </summary>
	void BonusScoreAnimeFinish()
	{
		// Clears furnitureFlag so that UpdateRecord can move on to its closing delay.
		bonusScoreParticle.gameObject.SetActive(false);
		bonusScoreLabel.gameObject.SetActive(false);

		furnitureFlag = false;
	}

	/// <summary>
	/// 経験値ゲージ表示
	/// </summary>
	void StartLevelUpAnime()
	{
		// Chooses where the level meter goes when it finishes: the level-up window after a level
		// up, otherwise closing the result.
		if (levelUpManager.levelUp)
		{
			// レベルアップしたら、レベルアップ演出
			levelMeter.callMethod.target = levelUpManager.gameObject;
			levelMeter.callMethod.methodName = "Open";
		}
		else
		{
			// レベルアップしなかったら、演出終了
			levelMeter.callMethod.target = gameObject;
			levelMeter.callMethod.methodName = "CloseLevelUpAnime";
		}

		// Without a new star there is nothing to animate, so the result closes at once.
		if (starManager.newStarFlag) {
			starManager.StartNewStarTween();
		} else {
			CloseLevelUpAnime();
		}
	}

	/// <summary>
	/// 獲得した星を経験値ゲージに加算
	/// </summary>
	void EndLevelUpAnime()
	{
		// Adds only the stars gained this play. Example: 1 saved and 3 now adds 2.
		levelMeter.AddHaveStar(starTotal - prevStarTotal);
	}

	/// <summary>
	/// リザルト閉じ処理
	/// </summary>
	void CloseLevelUpAnime()
	{
		// Marks the result as finished for the closing checks, finishes the level-up manager and
		// moves on to the ad.
		endFlag = true;
		levelUpManager.Finish();
		ShowAd();
	}

	/// <summary>
	/// 新しく取得したネコを表示する
	/// </summary>
	void GetCat()
	{
		// Shows the unlock once for the cat granted in OpenClear.
		if (newCat)
		{
			newCat = false;
			MainManager.instance.PlaySound(MainManager.SoundType.GetNewCat);
			// 新しい猫ウィンドウ表示
			unlockManager.UnlockCat(mst_cat.id);
		}
	}

	/// <summary>
	/// ステージ報酬のアイテムゲットウィンドウ表示
	/// </summary>
	void GetTreasure()
	{
		// Runs once per clear, and only if OpenClear found a treasure.
		if (!getItem)
			return;

		getItem = false;

		// 宝箱開封
		if (stageTreasureItem != null)
		{
			string getTitle = (!MainManager.instance.GetLanguageIsJapanese(false)) ? "Event reward" : "イベント報酬";
			string getItemGetText = (!MainManager.instance.GetLanguageIsJapanese(false)) ? "Get Item!" : "アイテムゲット！";

			MainManager.instance.PlaySound(MainManager.SoundType.GetDiamond);
			OpenItemGetWindow(string.Empty, getTitle, getItemGetText, stageTreasureItem.itemNum);
			BuyDiamondWindow.SetSpriteName(getItemSprite, stageTreasureItem.category, stageTreasureItem.itemId);
			// The item is granted through BuyDiamondWindow after the window is opened and its
			// sprite set.
			BuyDiamondWindow.GetItem(stageTreasureItem.category, stageTreasureItem.itemId, stageTreasureItem.itemNum, 0, true);
		}
	}

	/// <summary>
	/// 最終ステージをクリアした時の確認
	/// </summary>
	void LastStageCheck()
	{
		// Waits until the result has closed.
		if (!endFlag)
			return;

		// ステージクリア時のポップアップに続く確認用ポップアップ
		if (stageNo == WorldManager.GetStageTotal()) {
			// Shown only in normal and difficult modes when the stage just cleared is the last
			// one.
			if (WorldManager.worldMode == WorldManager.Mode.Normal || WorldManager.worldMode == WorldManager.Mode.Difficult) {
				lastStageClearWindow.text = (!MainManager.instance.GetLanguageIsJapanese(false)) ? "Last stage is cleared!\nPlease wait until \naddition of more stages." : "最終ステージをクリアしました。\nステージ追加のアップデートまで\nもうしばらくお待ちください。";
				lastStageClearWindow.openFlag = true;
			}
		}
	}

	/// <summary>
	/// Record の文言とスクリーンの変更を行う
	/// </summary>
	void CheckEventNewRecord()
	{
		// Waits until the result has closed.
		if (!endFlag)
			return;

		// イベントステージで新記録だった時
		if (StageData.EndlessEventFlag && !AccumulationEventFlag && score.currentValue > EventCurrentScore) {
			// Only non-accumulating endless events, and only when beating the stored score. The
			// new score is stored before the record window opens.
			EventCurrentScore = score.currentValue;

			// Record文言
			newRecordSprite.spriteName = (!MainManager.instance.GetLanguageIsJapanese(false)) ? "new_record_tx" : "new_record_tx_jp";
			// Recordスコア表示
			newRecordLabel.text = score.currentValue + string.Empty;
			// Record処理中スクリーン
			newRecordWindow.openFlag = true;
		}
	}

	/// <summary>
    /// 星の取得に使用するデータを取得
    /// </summary>
    /// <returns>The prev star total.</returns>
    /// <param name="stageNumber">Stage number.</param>
    /// <param name="stageStarsCount">Stage stars count.</param>
	int GetPrevStarTotal(int stageNumber, int stageStarsCount)
	{
		// 0 when the stage has never been cleared. Otherwise the saved stars for that stage.
		// Example: stage 5 with 8 saved entries reads entry 4.
		return (stageNumber > stageStarsCount) ? 0 : WorldManager.GetStageStars()[stageNumber - 1];
	}

    /// <summary>
    /// ステージに関するスター判定
    /// </summary>
    /// <returns>The first clear flag.</returns>
    /// <param name="stageStarsCount">Stage stars count.</param>
	static bool CheckFirstClear(int stageStarsCount)
	{
		// True when the current stage is the next one after all saved entries. Example: 7 entries
		// and stage 8.
		return WorldManager.GetStageNumber() - 1 == stageStarsCount;
	}

    /// <summary>
    /// ネコを内部管理する変数にフェッチしてくる
    /// </summary>
    public static void InitMstCat(ref Mst_Cat mst_cat, int stageNumber)
    {
        // Leaves mst_cat unchanged when cats are off, outside normal mode except old map events,
        // in events and in battles, or when master data is missing.
        if (!MainManager.instance.catFlag)
        {
            return;
        }

        if ((WorldManager.worldMode != WorldManager.Mode.Normal && !StageData.OldMapEventFlag) || StageData.EndlessEventFlag || BattleFlag)
        {
            return;
        }

        if (SaveData.instance.oRMAccessMst != null && SaveData.instance.oRMAccessMst.dbManager != null)
        {
            if (StageData.OldMapEventFlag)
            {
                if (stageTreasureItem != null && stageTreasureItem.category == BuyDiamondWindow.Category.Cat)
                {
                    mst_cat = SaveData.instance.oRMAccessMst.GetMstCat(stageTreasureItem.itemId);
                    // The treasure was a cat, so it becomes this stage's cat and the treasure is
                    // cleared. GetTreasure then does not grant it a second time.
                    stageTreasureItem = null;
                }
            }
            else
            {
                // Normal stages take the cat tied to this stage number.
                mst_cat = SaveData.instance.oRMAccessMst.GetMstCatStageCondition(stageNumber);
            }
        }
    }

    /// <summary>
    /// ネコを3つの条件を持っているかでフェッチしてくるかのチェック
    /// </summary>
    /// <returns><c>true</c>, if condition all was checked, <c>false</c> otherwise.</returns>
    /// <param name="mst_cat">Mst_Cat.</param>
    /// <param name="comparedList">Compared list.</param>
    public static bool CheckConditionAll(Mst_Cat mst_cat, List<int> comparedList)
	{
		// Condition 1 is always checked. Conditions 2 and 3 are checked only when set above -1 and
		// only while the earlier ones pass.
		bool result = CheckCondition(mst_cat.condition_patterns1, mst_cat.condition_patterns1_value, comparedList);
		if (result && mst_cat.condition_patterns2 > -1)
		{
			result = CheckCondition(mst_cat.condition_patterns2, mst_cat.condition_patterns2_value, comparedList);
			if (result && mst_cat.condition_patterns3 > -1)
			{
				result = CheckCondition(mst_cat.condition_patterns3, mst_cat.condition_patterns3_value, comparedList);
			}
		}
		return result;
    }

    /// <summary>
    /// ネコを1つの条件を持っているかでフェッチしてくるかのチェック
    /// </summary>
    /// <returns><c>true</c>, if condition was checked, <c>false</c> otherwise.</returns>
    /// <param name="patterns">Patterns.</param>
    /// <param name="patterns_value">Patterns value.</param>
    /// <param name="comparedList">Compared list.</param>
    public static bool CheckCondition(int patterns, int patterns_value, List<int> comparedList)
	{
		// Pattern 1 always passes. Pattern 2 passes when the needed value is at most the entry at
		// index 1. Any other pattern fails.
		bool result = false;

		switch (patterns) {
		case 1:
			result = true;
			break;
		case 2:
			// Example: needing 3 moves with 5 left at clear passes; with 2 left it fails.
			result = patterns_value <= comparedList [patterns - 1];
			break;
		}

		return result;
	}

	/// <summary>
	/// ネコの条件判定で使われるリザルト情報リスト（インデックス 0 は未使用のため 0 を入れる）
	/// </summary>
	/// <returns>The compared list.</returns>
	List<int> GetComparedList()
	{
		// Built fresh on every call, so no state is shared with callers.
		List<int> list = new List<int>();
		// Index 0 is padding so that pattern 2 maps to index 1: the moves left when the goals were
		// met (the clear animations have spent restTouch by now).
		list.Add(0);
		list.Add(restTouchClear);

		return list;
	}

	/// <summary>
	/// イベントステージの家具ボーナスの初期化
	/// </summary>
	void InitEventStage()
	{
		// Only event and battle stages get a furniture bonus. The best owned item of each of the
		// 15 categories adds its bonus to the total.
		if (StageData.EndlessEventFlag || BattleFlag)
		{
			furnitureBonus = 0;
			CheckFurnitureBonus(ORMAccess.CategoryType.Bed, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Bowl, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Board, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Floor, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Curtain, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Food, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Wall, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Window, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Mat, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Dangle, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Toy, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Ball, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Stand, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Sofa, ref furnitureBonus);
			CheckFurnitureBonus(ORMAccess.CategoryType.Slide, ref furnitureBonus);

			if (furnitureBonus > 0) {
				furnitureFlag = true;
			}
        }
    }

    /// <summary>
    /// 所持している家具からカテゴリごとの最大ボーナスを計算する処理
    /// </summary>
    /// <param name="categoryType">Category type.</param>
    /// <param name="furnitureBonus">Furniture bonus.</param>
    void CheckFurnitureBonus(ORMAccess.CategoryType categoryType, ref float furnitureBonus)
	{
		// Each owned item gets its own bonus, and only the largest one in the category is added to
		// the total.
		List<Tbl_User_Item> itemList = SaveData.instance.oRMAccess.GetDataItemList(categoryType);

		float itemFurnitureBonus = 0;
        float maxFurnitureBonus = 0;

        if (itemList != null)
		{
			// id is changed in place for each item, so it is read again from each item before use.
			int id = 0;
			for (int i = 0, length = itemList.Count; i < length; i++)
			{
				if (itemList[i] != null)
				{
					id = itemList[i].item_id;
					itemFurnitureBonus = 0;

					// イベントショップの家具でなければ ID からボーナスを計算する
					if (!CheckEventShopFurnitureBonus(categoryType, id, ref itemFurnitureBonus)) {
						// Bed, Bowl, Floor, Curtain, Food, Wall and Window lose one ID step.
						// Board, Mat and the six listed categories keep their full ID.
						switch (categoryType) {
						case ORMAccess.CategoryType.Board:
						case ORMAccess.CategoryType.Mat:
							break;
						default:
							if (categoryType != ORMAccess.CategoryType.Dangle &&
                                 categoryType != ORMAccess.CategoryType.Toy &&
                                 categoryType != ORMAccess.CategoryType.Ball &&
                                 categoryType != ORMAccess.CategoryType.Stand &&
                                 categoryType != ORMAccess.CategoryType.Sofa &&
                                 categoryType != ORMAccess.CategoryType.Slide) {

								id--;
							}
							break;
						}

						if (id > 0)
						{
							// Each ID step is worth 0.5%: a Bed with ID 5 gives (5 - 1) × 0.005 =
							// 0.02. Any deduction from the event-shop check is kept.
							itemFurnitureBonus += id * 0.005f;
						}
					}

					// Example: owning ID 3 and ID 6 in Toy keeps 6 × 0.005 = 0.03.
					if (maxFurnitureBonus < itemFurnitureBonus)
					{
						maxFurnitureBonus = itemFurnitureBonus;
					}
				}
			}

			// A category whose items give nothing, or less than nothing, adds nothing.
			if (maxFurnitureBonus > 0)
			{
				furnitureBonus += maxFurnitureBonus;
			}
		}
	}

    /// <summary>
    /// イベントショップの家具のボーナスを計算する処理
    /// </summary>
    /// <returns><c>true</c>, if event shop furniture bonus was checked, <c>false</c> otherwise.</returns>
    /// <param name="categoryType">Category type.</param>
    /// <param name="itemNo">Item no.</param>
    /// <param name="furnitureBonus">Furniture bonus.</param>
    bool CheckEventShopFurnitureBonus(ORMAccess.CategoryType categoryType, int itemNo, ref float furnitureBonus)
    {
		// Event shop items are matched by their addNum against the owned ID.
		List<BuyDiamondButton.ItemType> list = BuyDiamondWindow.GetEventItemList(categoryType);
		BuyDiamondButton.Item item = null;

		if (list != null) {
			for (int i = 0, length = list.Count; i < length; i++) {
				// Skips event items that have no entry in the shared item list.
				if (BuyDiamondButton.itemList != null && BuyDiamondButton.itemList[(int)list[i]] != null)
				{
					item = BuyDiamondButton.itemList[(int)list[i]];
					// An exact match sets the bonus to the item's price divided by 1000 and
					// returns true. Example: price 50 gives 0.05.
					if (item.addNum == itemNo)
					{
						furnitureBonus = item.itemPrice / 1000f;
						return true;
					}
					else if (item.addNum < itemNo)
					{
						// Each non-matching event item with a lower addNum takes 0.005 off. The
						// caller keeps this cut when it adds the ID bonus. Example: ID 10 in Bed
						// with two such items gives 9 × 0.005 − 0.01 = 0.035.
						furnitureBonus -= 0.005f;
					}
				}
			}
		}
        return false;
    }

    /// <summary>
    /// ゲーム中に行う成立条件チェック
    /// </summary>
    void CheckGameOver()
    {
		// Also runs the shared checks below.
		CheckGameOverCommon();
    }

    /// <summary>
    /// ゲーム中で共通の成立条件チェック
    /// </summary>
    void CheckGameOverCommon()
	{
        // Looks for any block that releases on its own. While one exists, the game over is put off
        // until the board settles.
        bool animeExist = false;

        for (int y = 0; y < blockManager.blockTotalY && !animeExist; y++)
        {
            for (int x = 0; x < blockManager.blockTotalX; x++)
            {
                if (blockManager.blockAttributeList[blockManager.blocks[y, x].type].autoRelease)
                {
                    animeExist = true;
                    break;
                }
            }
        }

        // Ends the play once time or moves are spent, unless a result already exists. The board
        // stops, hints refresh and swapping closes.
        if (CheckGameOverTouchAndTime() && !resultWindow.gameObject.activeSelf && !resultFlag && !animeExist)
        {
            blockManager.stopFlag = true;
            blockManager.UpdateHint();
            resultFlag = true;
			blockManager.ResultAction(resultFlag);

			blockManager.swapEndFlag = true;

			timeGauge.stop = true;

            // タイムアップ演出
            if (!blockManager.stalemateFlag)
            {
                // A stalemate is shown with its own animation. Other endings show the time-up
                // banner and the continue offer.
                ContinueAnimation();
            }
        }
    }

    /// <summary>
    /// 成立条件チェック(時間＆タッチ)
    /// </summary>
    /// <returns><c>true</c>, if gave over touch and time was checked, <c>false</c> otherwise.</returns>
    bool CheckGameOverTouchAndTime()
    {
        // Time ran out on a timed stage, or moves ran out on a stage with a move limit.
        if (timeGauge.maxTime > 0 && timeGauge.restTime <= 0)
        {
            return true;
        }
        else
        {
            if (restTouchTotal > 0 && restTouch <= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// コンティニュー確認用ポップアップ
    /// </summary>
    void ContinueAnimation()
    {
        // The first call shows the time-up banner, and the banner's tween completion calls this
        // method again to open the continue window.
        if (!continueAnimationFlag)
        {
            continueAnimationFlag = true;
            SetTimeUp("ContinueAnimation");
        }
        else
        {
            // The second phase hides the banner and fills in the window text before opening it.
            continueAnimationFlag = false;
            turnEndSprite.gameObject.SetActive(false);
            continueWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? message1En : message1Jp;
            continueNoLabel.text = !MainManager.instance.GetLanguageIsJapanese(true) ? "Give up" : "あきらめる";

            // イベントステージの場合
            if (StageData.EndlessEventFlag || BattleFlag) {
                // Event and battle continues show that they can only be used once.
                onceLabel.gameObject.SetActive(true);
                onceLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "It can be used only once!" : "一度だけ使用できます！";
            }

            if (StageData.EventTicketFlag)
            {
                restContinueSprite.spriteName = "continue_event";
            }

            continueWindow.openFlag = true;

            // The rare continue cat is offered only the first time. It replaces the stage cat,
            // marks it as a rare cat so that OpenClear grants it without conditions, and pauses
            // the game behind its window.
            if (!continueSpecialCatWindowFlag && continueSpecialCatFlag && mst_catContinue != null)
            {
                continueSpecialCatWindowFlag = true;
                specialCatFlag = true;
                mst_cat = mst_catContinue;
                specialCatWindow.openFlag = true;
                Stop();
            }
        }
    }

    /// <summary>
    /// タイムオーバーの文字を表示
    /// </summary>
    void SetTimeUp(string methodName)
    {
        // The banner starts at twice its size and bounces back over 1.5 seconds. The named method
        // on this object runs when the tween ends.
        turnEndSprite.transform.localScale = turnEndSpriteDefaultScale * 2;
        turnEndSprite.gameObject.SetActive(true);
        continueFillter.gameObject.SetActive(true);

        // Timed stages use the time-up sprite instead of the move-end sprite chosen in
        // InitRestTouch.
        if (timeGauge.maxTime > 0)
        {
            turnEndSprite.spriteName = "efect_12";
        }

        iTween.ScaleTo(turnEndSprite.gameObject, iTween.Hash("x", turnEndSpriteDefaultScale.x, "y", turnEndSpriteDefaultScale.y, "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", methodName));
    }

    /// <summary>
    /// タイムオーバーの文字を非表示
    /// </summary>
    void HideTimeUp()
    {
        // Removes the banner and its dark filter.
        turnEndSprite.gameObject.SetActive(false);
        continueFillter.gameObject.SetActive(false);
    }

    /// <summary>
    /// ゲームオーバーの文字を表示
    /// </summary>
    void GameOverAnimation()
    {
        // Runs only after OpenGameOver or Stalemate sets gameOverStartFlag. The first call shows
        // the banner, and its tween calls back into the second, which opens the game over window.
        if (!gameOverStartFlag)
        {
            return;
        }

        if (!gameOverAnimationFlag)
        {
            gameOverAnimationFlag = true;
            // The banner starts at twice its size and bounces back over 1.5 seconds. The tween's
            // completion calls this method again for the second phase.
            gameOverSprite.transform.localScale = gameOverSpriteDefaultScale * 2;
            gameOverSprite.gameObject.SetActive(true);
            continueFillter.gameObject.SetActive(true);

            iTween.ScaleTo(gameOverSprite.gameObject, iTween.Hash("x", gameOverSpriteDefaultScale.x, "y", gameOverSpriteDefaultScale.y, "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "GameOverAnimation"));
        }
        else
        {
            gameOverAnimationFlag = false;
            gameOverStartFlag = false;
            gameOverSprite.gameObject.SetActive(false);
            OpenGameOverWindow();
        }
    }

    /// <summary>
    /// ステージ詰み用演出呼び出し
    /// </summary>
    void Stalemate()
    {
        // Arms and starts the game over banner at once.
        gameOverStartFlag = true;
        GameOverAnimation();
    }

    /// <summary>
    /// ゲームオーバーの演出。イベントステージではクリア扱いにする
    /// </summary>
    void OpenGameOver()
    {
        // Event and battle stages end as a clear, so their score is still recorded. Normal stages
        // only arm the game over banner, which is started separately.
        continueWindow.openFlag = false;

        if (StageData.EndlessEventFlag || BattleFlag)
        {
            OpenClear();
        }
        else
        {
            gameOverStartFlag = true;
        }
    }

    /// <summary>
    /// ゲームオーバーをユーザーに通知するウィンドウを開く処理
    /// </summary>
	void OpenGameOverWindow()
	{
		// Confirms the result state and hands it to blockManager.
		resultFlag = true;
		blockManager.ResultAction(resultFlag);

        MainManager.instance.SetHalfVolumeBGM();
        MainManager.instance.PlaySound(MainManager.SoundType.GameOver);

        HideTimeUp();
        appButtonFlag = false;
        appButton.SetActive(false);

        // The Facebook button is hidden when the shop disables it.
        if (!DiamondShop.FacebookFlag && facebookButton != null) {
            facebookButton.SetActive(false);
        }

        resultWindow.rankingSendFlag = false;
        resultWindow.resultLogo.spriteName = "efect_5";

        if (!resultWindow.gameObject.activeSelf)
        {
            resultWindow.gameObject.SetActive(true);
        }

        starManager.InitStar(0, 0);
        resultWindow.Open();

		#region TEST
		// Counts the failure only in modes that save progress, in old map events or in difficult
		// mode.
		if (!StageData.NotUpdateFlag || StageData.OldMapEventFlag || WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			SaveData.instance.data.stageGameOverTotal++;
		}

		if (!forcing)
		{
			List<string> colorDatas = SetColorData();
			colorDatas.Add("device_id");
			colorDatas.Add(Global.deviceId);
			colorDatas.Add("action_category");
			// Game over logs use category 5 with zero stars, and report the moves left now instead
			// of at clear.
			colorDatas.Add("5");
			colorDatas.Add("action_state01");
            colorDatas.Add(WorldManager.GetStageNumberAsServer().ToString());
            colorDatas.Add("action_state02");
            colorDatas.Add("0");
            colorDatas.Add("action_state03");
            colorDatas.Add(((int)playTime).ToString());
			colorDatas.Add("user_state01");
			colorDatas.Add(restTouch.ToString());
			colorDatas.Add("user_state02");
			colorDatas.Add(restTouchTotal.ToString());
			colorDatas.Add("user_state03");
			colorDatas.Add(score.currentValue.ToString());
			colorDatas.Add("user_state04");
			colorDatas.Add(continueCount.ToString());
			colorDatas.Add("app_ver");
			colorDatas.Add("3");
			JsonOperation operation = JsonManager.Create("http://app3.api.example:8080/jewels12web/rest/history/insertUserAction2_2", colorDatas.ToArray());
			operation.Start();
		}
		#endregion

		// タッチ数を使い切った時、1%の確率でアイテムを獲得
		if (restTouch <= 0 && !StageData.NotUpdateFlag && UnityEngine.Random.Range(0, 100) < 1) {

			// When all moves were spent outside non-saving modes, one roll in 100 gives an item in
			// AllEnd.
			gameOverItemGet = true;
		}

		if (!StageData.EndlessEventFlag && !BattleFlag) {

			// Ready画面表示処理
			StageSelectManager.ReadyWindowStartOpen = true;
			// Normal stages reopen the Ready window on return, mark the game over for Retry and
			// the social panel, and count the score up.
			gameOver = true;
			InitRecord();
		}

		OpenResult();

		// The ad waits until the result window has finished opening.
		resultWindow.window.openFinish = () => {
			ShowAd();
		};
	}

	/// <summary>
	/// 本日のミッションの初期化
	/// </summary>
	void InitMission()
	{
		// One icon per block sprite, cloned next to the original with the same position and scale.
		// Positions are set later by UpdateMissionLayout.
		for (int i = 0; i < blockManager.spriteNames.Count; i++) {
			colorIcons.Add(GameObject.Instantiate(colorIconOriginal));
			colorIcons[i].transform.parent = colorIconOriginal.transform.parent;
			colorIcons[i].transform.localPosition = colorIconOriginal.transform.localPosition;
			colorIcons[i].transform.localScale = colorIconOriginal.transform.localScale;
			colorIcons[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = blockManager.spriteNames[i];
			colorRestLabels.Add(colorIcons[i].transform.FindChild("Label").GetComponent<UILabel>());
			if (i < blockManager.blockColorTotal) {
				// Color targets come from consecutive stage data fields starting at Num1. Example:
				// the third color reads Num1 + 2.
				colorRestTotals.Add(int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Num1 + i)));
			} else {
				colorRestTotals.Add(0);
			}
		}
	}

	/// <summary>
	/// 本日のミッションの更新処理
	/// </summary>
	void UpdateMission()
	{
		// Each goal follows the same pattern: its label is refreshed every frame, but the icon and
		// its list entry change only when the goal switches between pending and done, and only
		// then is the row laid out again.
		clearBlockARestLabel.text = "x" + blockManager.clearBlockATotal;

		bool pending = blockManager.clearBlockATotal > 0;

		// Comparing with the icon's active state makes add and remove happen once per change, so
		// the list never holds an icon twice.
		if (clearBlockA.activeSelf != pending) {
			clearBlockA.SetActive(pending);

			if (pending) {
				missionList.Add(clearBlockA);
			} else {
				missionList.Remove(clearBlockA);
			}

			UpdateMissionLayout(missionList);
		}

		clearBlockBRestLabel.text = "x" + blockManager.clearBlockBTotal;
		pending = blockManager.clearBlockBTotal > 0;

		if (clearBlockB.activeSelf != pending) {
			clearBlockB.SetActive(pending);

			if (pending) {
				missionList.Add(clearBlockB);
			} else {
				missionList.Remove(clearBlockB);
			}

			UpdateMissionLayout(missionList);
		}

		clearBlockCRestLabel.text = "x" + blockManager.clearBlockCTotal;
		pending = blockManager.clearBlockCTotal > 0;

		if (clearBlockC.activeSelf != pending) {
			clearBlockC.SetActive(pending);

			if (pending) {
				missionList.Add(clearBlockC);
			} else {
				missionList.Remove(clearBlockC);
			}

			UpdateMissionLayout(missionList);
		}

		plateRestLabel.text = "x" + blockManager.plateTotal;
		pending = blockManager.plateTotal > 0;

		if (plateIcon.activeSelf != pending) {
			plateIcon.SetActive(pending);

			if (pending) {
				missionList.Add(plateIcon);
			} else {
				missionList.Remove(plateIcon);
			}

			UpdateMissionLayout(missionList);
		}

		enemyRestLabel.text = "x" + blockManager.enemyTotal;
		pending = blockManager.enemyTotal > 0;

		if (enemyIcon.activeSelf != pending) {
			enemyIcon.SetActive(pending);

			if (pending) {
				missionList.Add(enemyIcon);
			} else {
				missionList.Remove(enemyIcon);
			}

			UpdateMissionLayout(missionList);
		}

		// Flower and clover goals show current over needed and are pending while current is below
		// need.
		flowerRestLabel.text = blockManager.flowerCurrent + "/" + blockManager.flowerNeed;
		pending = blockManager.flowerCurrent < blockManager.flowerNeed;

		if (flowerIcon.activeSelf != pending) {
			flowerIcon.SetActive(pending);

			if (pending) {
				missionList.Add(flowerIcon);
			} else {
				missionList.Remove(flowerIcon);
			}

			UpdateMissionLayout(missionList);
		}

		ribbonRestLabel.text = "x" + blockManager.ribbonTotal;
		pending = blockManager.ribbonTotal > 0;

		if (ribbonIcon.activeSelf != pending) {
			ribbonIcon.SetActive(pending);

			if (pending) {
				missionList.Add(ribbonIcon);
			} else {
				missionList.Remove(ribbonIcon);
			}

			UpdateMissionLayout(missionList);
		}
        
		loopPlateRestLabel.text = "x" + blockManager.loopPlateTotal;
		pending = blockManager.loopPlateTotal > 0;

		if (loopPlateIcon.activeSelf != pending) {
			loopPlateIcon.SetActive(pending);

			if (pending) {
				missionList.Add(loopPlateIcon);
			} else {
				missionList.Remove(loopPlateIcon);
			}

			UpdateMissionLayout(missionList);
		}

		cloverRestLabel.text = blockManager.cloverCurrent + "/" + blockManager.cloverNeed;
		pending = blockManager.cloverCurrent < blockManager.cloverNeed;

		if (cloverIcon.activeSelf != pending) {
			cloverIcon.SetActive(pending);

			if (pending) {
				missionList.Add(cloverIcon);
			} else {
				missionList.Remove(cloverIcon);
			}

			UpdateMissionLayout(missionList);
		}

		// The color goal row sits lower when there are other goals, and at the top otherwise.
		Vector3 vec = colorMission.transform.localPosition;
		vec.y = (missionList.Count > 0) ? layoutDownPosY : layoutTopPosY;
		colorMission.transform.localPosition = vec;

		int rest;
		for (int i = 0; i < blockManager.spriteNames.Count; i++) {
			// Remaining per color is target minus released. Colors with no target go to 0 or below
			// and stay hidden.
			rest = colorRestTotals[i] - blockManager.colorReleaseCounts[i];
			colorRestLabels[i].text = "x" + rest;
			pending = rest > 0;

			if (colorIcons[i].activeSelf != pending) {
				colorIcons[i].SetActive(pending);

				if (pending) {
					colorMissionList.Add(colorIcons[i]);
				} else {
					colorMissionList.Remove(colorIcons[i]);
				}

				UpdateMissionLayout(colorMissionList);
			}
		}

		// A score target is pending while the score is below scoreStar1, and its root is kept in
		// missionList so CheckClear waits for it. The loop makes sure it is added only once.
		bool scoreTargetMet = false;
		if (scoreStar1 > 0) {
			restScoreLabel.text = score.currentValue + "/" + scoreStar1;
			pending = score.currentValue < scoreStar1;
			scoreTargetMet = !pending;

			bool missionListInFlag = false;

			for (int i = 0, length = missionList.Count; i < length; i++) {
				if (missionList[i] == restScoreRoot) {
					missionListInFlag = true;
					break;
				}
			}
				
			// The score root is added to or removed from missionList without changing its
			// visibility or calling the layout.
			if (pending && !missionListInFlag) {
				missionList.Add(restScoreRoot);
			} else if (!pending) {
				if (missionListInFlag) {
					missionList.Remove(restScoreRoot);
				}
			}
		} else {
			scoreTargetMet = true;
		}

		// Once the target is met, or there is none, the small labels are replaced by the big score
		// label.
		if (scoreTargetMet) {
			restScoreLabel.gameObject.SetActive(false);
			restScoreLabelMax.gameObject.SetActive(false);
			restScoreLabelBig.text = score.currentValue.ToString();
			restScoreLabelBig.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// ミッション表示レイアウト更新
	/// </summary>
	void UpdateMissionLayout(List<GameObject> list)
	{
		// Lays icons out left to right in list order. The score root is not moved but keeps its
		// index, so the icon after it sits one slot further along.
		for (int i = 0; i < list.Count; i++) {
			if (list[i] == restScoreRoot) {
				continue;
			}

			missionIconPosition = list[i].transform.localPosition;
			// Example: left edge -200 and width 80 put the third icon (index 2) at x = -40.
			missionIconPosition.x = layoutLeftPos + layoutWidth * i;
			list[i].transform.localPosition = missionIconPosition;
		}
	}

	public static void SaveStarData(int stageNumber, int starTotal)
	{
		// Cleared first so that a stage that was already cleared never leaves it set from an
		// earlier clear.
		firstClearFlag = false;
		int storedStarCount = WorldManager.GetStageStarsCount();
		List<int> previousStarsforList = WorldManager.GetStageStars();
		// The stage is a first clear when its index equals the number of stored star entries.
		// firstClearFlag stays false on the last stage: with 100 stages, clearing stage 99 (storedStarCount
		// 98) sets it, clearing stage 100 does not.
		if (CheckFirstClear(storedStarCount)) {
			if (storedStarCount + 1 < WorldManager.GetStageTotal()) {
				firstClearFlag = true;
			}

			// 通常モードのみ、特定ステージの初クリア時に CPA を通知する
			if (WorldManager.worldMode == WorldManager.Mode.Normal) {
				bool cpaFlag = false;
				int cpaNum = 1;
				// In normal mode, first clears of stages 5, 7, 10, 20 and 35 send CPA events 1 to
				// 5.
				int[,] cpaData = new int[5,2] {{5, 1}, {7, 2}, {10, 3}, {20, 4}, {35, 5}};
				for (int i = 0, length = cpaData.GetLength(0); i < length; i++) {
					if (cpaData[i, 0] == storedStarCount + 1) {
						cpaFlag = true;
						cpaNum = cpaData[i, 1];
						break;
					}
				}

				if (cpaFlag) {
					eeafSetting.CPA(cpaNum, string.Empty);
				}
			}
		}

		int index = 0;
		List<int> list = new List<int>();
		// Rebuilds the star list. Indices below the stored count keep their old value, index
		// stageNumber-1 takes starTotal, and the loop stops once index reaches the end of what has
		// been built. Stored [3,2,1] with stageNumber 4 and starTotal 2 gives [3,2,1,2]. Stored
		// [3,2,1] with stageNumber 2 and starTotal 3 gives [3,3,1].
		while (true) {
			if (index == stageNumber - 1) {
				list.Add(starTotal);
			} else if (index < storedStarCount) {
				list.Add(previousStarsforList[index]);
			}

			if (index >= list.Count) {
				break;
			}

			index++;
		}
		
		WorldManager.SaveStarData(list, stageNumber, starTotal);
	}

	/// <summary>
	/// アナリティクスビュータグ送信
	/// </summary>
	void InitAnalytics()
	{
		// Screen names separate endless events, battles and regular stages.
		if (StageData.EndlessEventFlag) {
			AnalyticsManager.SendScreenView("EventStage");
		} else if (BattleFlag) {
			AnalyticsManager.SendScreenView("BattleStage");
		} else {
			AnalyticsManager.SendScreenView(WorldManager.GetStageName());
		}
	}

	/// <summary>
	/// 各バックボタンの遷移先の設定
	/// </summary>
	void InitBackButton()
	{
		#region debug
		// テスト用デバッグ処理
		if (WorldManager.GetStageNumber() == -1) {
			// A stage number of -1 is replaced with 1.
			WorldManager.SetStageNumber(1);
		}
		#endregion

		// Every back button leads to stage select.
		for (int i = 0; i < backButtons.Count; i++) {
			backButtons[i].nextSceneName = "StageSelect000";
		}
	}
	#endregion

	#region リザルトボタンメソッド

	/// <summary>
	/// ステージに戻る
	/// </summary>
	void Retry()
	{
		// One scene load per result.
		if (retryFlag) {
			return;
		}

		// Events, battles, old map events and game overs all go back to stage select.
		if (StageData.EndlessEventFlag || BattleFlag || StageData.OldMapEventFlag || gameOver) 
		{
			retryFlag = true;

			// In old map events, a first clear plays the map motion; otherwise the Ready window
			// opens on return.
			if (StageData.OldMapEventFlag) {
				if (firstClearFlag) {
					firstClearFlag = false;
					StageMapManager.SetNextStageMotion();
				} else {
					// Ready画面表示処理
					StageSelectManager.ReadyWindowStartOpen = true;
				}
			}
			
			AnalyticsManager.SendEvent("Stage", "Click", "Stage_StageSelect");
			SceneManager2.instance.Load("StageSelect000");
		}
		else
		{
			// After a normal clear: a first clear plays the map motion, and a repeat clear reopens
			// the Ready window.
			retryFlag = true;

            #region 次ステージ演出の変更
            // 初クリア時は次ステージへ移動する演出
            if (firstClearFlag)
            {
                firstClearFlag = false;

                // マップの現在地をセット
                StageMapManager.SetNextStageMotion();

                AnalyticsManager.SendEvent("Stage", "Click", "Stage_StageSelect");
                SceneManager2.instance.Load("StageSelect000");
            }
            else
            {
                AnalyticsManager.SendEvent("Stage", "Click", "Stage_StageSelect");
                // Ready画面表示処理
                StageSelectManager.ReadyWindowStartOpen = true;
                SceneManager2.instance.Load("StageSelect000");
            }
            #endregion
        }
	}

	/// <summary>
	/// 同ステージを再プレイ
	/// </summary>
	void RetrySameStage()
	{
		// One scene load per result.
		if (retryFlag) {
			return;
		}

		// Replaying needs a life. Without one, the life purchase window opens instead.
		if (SaveData.instance.data.chancePoint > 0) {
			retryFlag = true;
			AnalyticsManager.SendEvent("Stage", "Click", "Stage_Stage");
			// Restores the stage just played, since OpenClear may have moved WorldManager to the
			// next stage.
			WorldManager.SetStageNumber(stageNo);
			SceneManager2.instance.Load("Stage");

#region ライフ連動ステージ選択処理
			StageMapManager.autoNextStageOpen = false;

			// 同ステージ再プレイのため
			firstClearFlag = false;
#endregion
		} else {
			// ライフ購入ウィンドウを表示する
			lifeBuyButton.OpenBuyWindow();
		}
	}

	/// <summary>
	/// リザルト表示中でなければゲームの停止を解除する
	/// </summary>
	void StopFinishWindowClose()
	{
		// Resumes only if no result is showing.
		if (!resultFlag) {
			StopFinish();
		}
	}

    /// <summary>
    /// StageSelectシーンへ戻るメソッド
    /// </summary>
    void StageBack()
    {
        // A first clear plays the move-to-next-stage map motion, and the Ready window stays
        // closed.
        if (firstClearFlag)
        {
            firstClearFlag = false;

            // マップの現在地をセット
            StageMapManager.SetNextStageMotion();
        }

        #region Ready画面関連
        // Ready画面を表示しない
        StageSelectManager.ReadyWindowStartOpen = false;
        #endregion

        SceneManager2.instance.Load("StageSelect000");
    }
    #endregion

    #region stage number
    /// <summary>
    /// ステージ番号表示の初期化
    /// </summary>
    void InitStageNumber()
    {
        // Shows the stage number WorldManager has at startup.
        stageNumberText.text = WorldManager.GetStageNumber().ToString();
    }
    #endregion

    #region continue
    /// <summary>
    /// コンティニュー画面の更新処理
    /// </summary>
    void UpdateContinue()
    {
		// Event-ticket stages spend event continue tickets; other stages spend regular continue
		// points.
		int continuePoint = 0;

		if (StageData.EventTicketFlag)
		{
			continuePoint = SaveData.instance.data.eventContinueTicket;
		}
		else
		{
			continuePoint = SaveData.instance.data.continuePoint;
		}

        // The ticket count label is refreshed every frame.
        restContinueLabel.text = "x" + continuePoint;

        // The yes label offers 15 seconds on timed stages and 5 moves otherwise, the same amounts
        // Continue gives.
        if (continueWindow.openFlag)
        {
            if (timeGauge.maxTime > 0)
            {
                if (MainManager.instance.GetLanguageIsJapanese(true)) {
                    continueYesLabel.text = "あと15秒追加";
                } else {
                    continueYesLabel.text = "+15 seconds is possible";
                }
            }
            else
            {
                if (MainManager.instance.GetLanguageIsJapanese(true)) {
                    continueYesLabel.text = "あと5ターン追加";
                } else {
                    continueYesLabel.text = "+5 turn is possible";
                }
            }

            // With a ticket the button is orange. Without one it turns green and the price is
            // added, on a new line for the timed English text.
            if (continuePoint > 0) {
                yesBackground.color = new Color(1f, 0.5f, 0);
            } else {
                yesBackground.color = Color.green;

                if (MainManager.instance.GetLanguageIsJapanese(true)) {
                    continueYesLabel.text += continueValueJp;
                } else if (timeGauge.maxTime > 0) {
                    continueYesLabel.text += continueValueEnTime;
                } else {
                    continueYesLabel.text += continueValueEn;
                }
            }
        }
    }

	/// <summary>
	/// コンティニューチケット購入成功時の処理
	/// </summary>
	void BuySccessContinueTicket()
	{
		// Adds one continue point and saves at once.
		SaveData.instance.data.continuePoint ++;
		SaveData.instance.Save();
	}

    /// <summary>
    /// コンティニュー画面でYesを押した時の処理
    /// </summary>
    void Continue()
    {
 		// Valid only while a result is up.
 		if (!resultFlag) {
			return;
		}

		// Picks the same ticket source as UpdateContinue.
		int continuePoint = 0;

		if (StageData.EventTicketFlag)
		{
			continuePoint = SaveData.instance.data.eventContinueTicket;
		}
		else
		{
			continuePoint = SaveData.instance.data.continuePoint;
		}

		// チケットを持っているか
        if (continuePoint > 0)
        {
            // Spends one ticket, removes the banner, resets the result window and lets the board
            // and swapping run again.
            HideTimeUp();

			if (StageData.EventTicketFlag)
			{
				SaveData.instance.data.eventContinueTicket --;
			}
			else
			{
				SaveData.instance.data.continuePoint--;
			}

			// Lets the result window play its opening animation again on the next result.
			resultWindow.InitOpenAnimation();
			blockManager.stopFlag = false;

			resultFlag = false;
			blockManager.ResultAction(resultFlag);

			blockManager.swapEndFlag = false;

            continueCount++;
            continueWindow.openFlag = false;
			eventContinueFlag = true;

            if (timeGauge.maxTime > 0)
            {
				// Adds 15 seconds, the same amount as the yes label.
				timeGauge.AddTime(RatioFrame, true);
            }

            if (restTouchTotal > 0)
            {
                // Moves are set to 5, not added to what is left, so a continue always gives
                // exactly 5.
                restTouch = 5;
            }

			// コンティニューチケット使用ログをサーバーに送る
			int ticketNum = (!StageData.EventTicketFlag) ? SaveData.instance.data.continuePoint : SaveData.instance.data.eventContinueTicket;
			int ticketId = (!StageData.EventTicketFlag) ? (int)BuyDiamondWindow.Category.ContinueTicket : (int)BuyDiamondWindow.Category.EventContinueTicket;

			// coin_usage marks the play as 2 with a continue rare cat, 1 with a stage rare cat,
			// and 0 otherwise.
			int specialCatNum = 0;
			if (continueSpecialCatFlag) {
				specialCatNum = 2;
			} else if (specialCatFlag) {
				specialCatNum = 1;
			}

			// Sends the ticket use to the history service without waiting for an answer.
			JsonOperation operation = JsonManager.Create("http://app3.api.example:8080/jewels12web/rest/history/insertUserItems", new string[] {	"device_id", Global.deviceId, 
				                                                                                              	"item_category", ticketId.ToString(), 
				                                                                                              	"item_id", "1",
																												"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
																												"coin_usage", specialCatNum.ToString(),
				                                                                                              	"coin_before", 0.ToString(), "coin_after", 0.ToString(),
				                                                                                              	"user_state01", restTouch.ToString(),
				                                                                                              	"user_state02", (ticketNum + 1).ToString(), "user_state03", ticketNum.ToString(),
				                                                                                              	"app_ver", "3" });
			operation.Start();
        }
        else
        {
			// 購入処理
			if (StageData.EventTicketFlag)
			{
				// Without a ticket, the purchase flow starts. Event-ticket stages buy the event
				// ticket product.
				continueTicketBillingControllerCustom.BillingProductId = BillingProductId.eventcontinueticket;
			}
            continueTicketBillingControllerCustom.OnClickExecuteOnCode();
        }
    }
    #endregion

    #region Life
    /// <summary>
    /// ライフ回数管理の初期化
    /// </summary>
    void InitLife()
    {
    }

    /// <summary>
    /// ライフ回数管理の更新処理
    /// </summary>
    void UpdateLife()
    {
        // Life count label refreshed every frame.
        restLifeLabel.text = "x" + SaveData.instance.data.chancePoint;
    }

    /// <summary>
    /// ライフ回数を使用する処理
    /// </summary>
    void UseLife()
    {
        // Spends one life on the first move only. Difficult mode with the free-difficult flag
        // spends none.
        if (!useLifeFlag)
        {
			if (WorldManager.worldMode == WorldManager.Mode.Difficult && DiamondShop.DifficultStageFree) {

			} else {
            	SaveData.instance.data.chancePoint--;
			}

            useLifeFlag = true;

            // 特別猫ウィンドウ呼び出し
            if (specialCatFlag)
            {
                // A rare stage cat is announced on the first move, and the game pauses behind its
                // window.
                specialCatWindow.openFlag = true;
                Stop();
            }
        }
    }

    /// <summary>
    /// ライフを購入した時にライフの数を増やす処理
    /// </summary>
    void BuySuccessLifePoint()
    {
        // A bought life pack adds 5 and saves at once.
        SaveData.instance.data.chancePoint += 5;
        SaveData.instance.Save();
    }
    #endregion

    #region hammer
	/// <summary>
	/// ハンマーモードの切り替え、対象ブロックの強調表示の設定
	/// </summary>
	bool useHammerFlag {
		// Returns the stored value; the setter also drives board highlights and the check window.
		get {
			return useHammerFlagValue;
		}
		// Turning the hammer on during a result, or changing it during a shuffle animation, is
		// ignored.
		set {
			// リザルト中（有効化時）かシャッフル演出中ならば弾く
			if ((resultFlag && value != false) || shuffleAnime) {
				return;
			}

			// On: stops the board and lights every block that can match with the slow explosion
			// particle. The check window opens with it.
			if (value && !hammerAnimeFlag) {
                blockManager.stopFlag = true;
                
                for (int y = 0; y < blockManager.blockTotalY; y++) {
                    for (int x = 0; x < blockManager.blockTotalX; x++) {
                        if (blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag && !blockManager.blocks[y, x].sameCheckFlagStop) {
                            blockManager.blocks[y, x].bonusParticle.GetComponent<Renderer>().material = blockManager.slowBlockExplosionMaterial;
                            blockManager.blocks[y, x].bonusParticle.Play();
                        }
                    }
                }

				useHammerFlagValue = value;
				hammerCheckWindow.openFlag = value;
			} else {
                // Off, or on while a hammer strike is still animating: starts the board and stops
                // those particles, and the check window follows the given value.
                blockManager.stopFlag = false;
                
                for (int y = 0; y < blockManager.blockTotalY; y++) {
                    for (int x = 0; x < blockManager.blockTotalX; x++) {
                        if (blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag && !blockManager.blocks[y, x].sameCheckFlagStop) {
                            blockManager.blocks[y, x].bonusParticle.Stop();
                        }
                    }
                }

				useHammerFlagValue = value;
				hammerCheckWindow.openFlag = value;
			}
		}
	}

    /// <summary>
    /// ハンマー管理機能の初期化、拡大縮小を制御する数字を初期化
    /// </summary>
    void InitHammer()
	{
		// Starts with hammer mode off and records the sprite's resting scale and position for the
		// strike animation.
		useHammerFlag = false;
		hammerSpriteDefaultScale = hammerSprite.transform.localScale;
		hammerSpriteDefaultPos = hammerSprite.transform.localPosition;
		hammerCheckWindow.text = BuyDiamondButton.GetDescriptionText(hammerIcon.itemType);
	}

    /// <summary>
    /// ハンマーボタンが押された時の処理
    /// </summary>
    void OnClickHammerButton()
	{
		// Ignored during a strike or after a result.
		if (hammerAnimeFlag || resultFlag) {
			return;
		}

		// The mode toggles if a hammer is owned or affordable. Nothing is spent until a block is
		// hit.
		if (SaveData.instance.data.hammerPoint > 0 || SaveData.instance.data.diamondPoint >= BuyDiamondButton.GetPrice(hammerIcon.itemType)) {
			// ハンマーを持っているならばハンマーモード発動（※アイテム使用数を減らす処理はブロックを使用したときのみ）
			useHammerFlag = !useHammerFlag;
		} else {
			if (!resultFlag) {
				diamondShopWindow.openFlag = true;
				Stop();
			}
		}
	}

    /// <summary>
    /// ハンマー管理機能の更新処理
    /// </summary>
    void UpdateHammer()
	{
		// With no hammers, the diamond price is shown instead of the count.
		if (SaveData.instance != null && SaveData.instance.data.hammerPoint <= 0) {
			restHammerText.gameObject.SetActive(false);
			priceLabel.text = "x" + BuyDiamondButton.GetPriceButton(hammerIcon.itemType);
			price.SetActive(true);
		} else {
			restHammerText.gameObject.SetActive(true);
			restHammerText.text = "x" + SaveData.instance.data.hammerPoint;
			price.SetActive(false);
		}
			
		// Only one strike at a time. The tap is read on mouse release.
		if (useHammerFlag && !hammerAnimeFlag)
        {
			if (Input.GetMouseButtonUp(0))
			{
	            // Picks the block whose screen position is closest to the tap.
	            touchBlock = null;
	            Vector3 pos = Input.mousePosition;
	            float minDistance = 1000000f;
	            for (int x = 0; x < blockManager.blockTotalX; x++)
	            {
	                for (int y = 0; y < blockManager.blockTotalY; y++)
	                {
	                    float tempDistance = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y, x].transform.position), pos);
	                    if(tempDistance  < minDistance)
	                    {
	                        minDistance = tempDistance;
	                        touchBlock = blockManager.blocks[y, x];
	                    }
	                }
	            }

	            // Taps more than 50 pixels from every block are ignored and the mode stays on.
	            if(minDistance > 50)
	            {
	                return;
	            }

				// Blocks already releasing, not releasable, or locked cannot be hit, and the mode
				// stays on.
				if (touchBlock.releaseFlag || !blockManager.blockAttributeList[touchBlock.type].releasePossible || touchBlock.releasePossibleStop) {
					return;
				}

				hammerBreathMove.enabled = false;
				hammerAnimeFlag = true;
				hammerCollider.enabled = false;
				hammerCheckWindow.openFlag = false;
				// The strike starts: the hammer stops breathing, its button and check window are
				// disabled, and it grows three times before hitting.
				scaleNum = ScaleNum;

				SetHammerMoveAnime(touchBlock.transform.position);
			}
			else if (resultFlag) {
				useHammerFlag = false;
			}
		}

		// The dark filter covers any item mode or item window, and the menu button is dimmed to
		// half alpha.
		hammerFillter.gameObject.SetActive(useHammerFlag || shuffleCheckWindow.GetWindowActiveInHierarchy() || exchangeCheckWindow.GetWindowActiveInHierarchy() || shuffleAnime);
		menuButton.alpha = !hammerFillter.gameObject.activeSelf ? 1.0f : 0.5f;
	}

    /// <summary>
    /// ハンマー演出関連。ハンマーのアニメーション詳細処理
    /// </summary>
    void SetHammerMoveAnime(Vector3 pos)
	{
		// Flies the hammer to the chosen block in world space, then starts the growth steps.
		iTween.MoveTo(hammerSprite.gameObject,iTween.Hash("x",pos.x,"y",pos.y,"time",HammerAnimeTime,"easetype",iTween.EaseType.easeInOutQuad,"oncompletetarget",gameObject,"oncomplete","SetHammerBigAnime"));
	}

    /// <summary>
    /// ハンマー演出関連。ハンマーのアニメーション詳細処理
    /// </summary>
    void SetHammerBigAnime()
	{
		// Each step doubles the current scale in 0.2 seconds, so three steps reach 8 times the
		// rest size before it shrinks.
		if (scaleNum > 0) {
			scaleNum --;
			iTween.ScaleTo(hammerSprite.gameObject,iTween.Hash("x",hammerSprite.transform.localScale.x * 2f,"y",hammerSprite.transform.localScale.y * 2f,"islocal",true,"time",0.2f,"easetype",iTween.EaseType.easeOutBack,"oncompletetarget",gameObject,"oncomplete","SetHammerBigAnime"));
		} else {
			SetHammerSmallAnime(); 
		}
	}

    /// <summary>
    /// ハンマー演出関連。ハンマーのアニメーション詳細処理
    /// </summary>
    void SetHammerSmallAnime()
	{
		// Shrinks back to the rest scale, then hits the block.
		iTween.ScaleTo(hammerSprite.gameObject,iTween.Hash("x",hammerSpriteDefaultScale.x,"y",hammerSpriteDefaultScale.y,"islocal",true,"time",HammerAnimeTime,"easetype",iTween.EaseType.easeInBack,"oncompletetarget",gameObject,"oncomplete","HammerAnimeFinishMoveAnime"));
	}

    /// <summary>
    /// ハンマー演出が終わったらブロックを消してハンマーを元の位置に戻す処理
    /// </summary>
    void HammerAnimeFinishMoveAnime()
	{
		// Plays the hit effect at the block, marks it as the last caught and swapped block, and
		// starts its release.
		hammerParticle.transform.position = touchBlock.transform.position;
		hammerParticle.Play();

		blockManager.catchBlockPrev = touchBlock;
        blockManager.swapBlockPrev = touchBlock;
        touchBlock.ReleaseTweenStart ();
		SaveData.instance.data.itemUseTotal ++;

		// Owned hammers are spent first. Otherwise the diamond price is deducted and the purchase
		// flow is notified.
		if (SaveData.instance.data.hammerPoint > 0) {
			SaveData.instance.data.hammerPoint--;
			SaveData.instance.Save();
		} else {
			SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPrice(hammerIcon.itemType);
			SaveData.instance.data.hammerPoint --;
			hammerIcon.BuySccessItem();
		}

		// Clears the mode, which also restarts the board and stops the highlights.
		useHammerFlag = false;

		MainManager.instance.PlaySound(MainManager.SoundType.UseHammer);

		// ハンマーの使用ログを送信する
		JsonOperation operation = JsonManager.Create("http://app3.api.example:8080/jewels12web/rest/history/insertUserItems", new string[] {	"device_id", Global.deviceId, 
			                                                                                              	"item_category", ((int)BuyDiamondWindow.Category.Hammer).ToString(), 
			                                                                                              	"item_id", ((int)BuyDiamondWindow.ItemId.Use).ToString(), 
			                                                                                              	"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
				                                                                                            "coin_usage", 0.ToString(),
		  		                                                                                            "coin_before", 0.ToString(), "coin_after", 0.ToString(),
				                                                                                            "user_state01", restTouch.ToString(),
				                                                                                            "user_state02", (SaveData.instance.data.hammerPoint + 1).ToString(), "user_state03", SaveData.instance.data.hammerPoint.ToString(),
		                                                                                              "app_ver", "3" });
		// Logs the use with the hammer count before (plus one) and after.
		operation.Start();

		// Flies the hammer home. HammerAnimeFinish then allows the next strike.
		iTween.MoveTo(hammerSprite.gameObject, iTween.Hash("x", hammerSpriteDefaultPos.x, "y", hammerSpriteDefaultPos.y, "islocal", true, "time", HammerAnimeTime, "easetype", iTween.EaseType.easeInOutQuad, "oncompletetarget", gameObject, "oncomplete", "HammerAnimeFinish"));
	}

    /// <summary>
    /// ハンマー使用のアニメーションが再生され終わったら行われるメソッド
    /// </summary>
    void HammerAnimeFinish()
	{
		// Allows the next strike and re-enables the hammer button.
		hammerAnimeFlag = false;
		hammerCollider.enabled = true;
	}

    /// <summary>
    /// ダイヤでハンマーを買った時に呼び出すメソッド
    /// </summary>
    void BuySuccessHammer()
	{
		// A hammer pack adds 3 and saves at once.
		SaveData.instance.data.hammerPoint += 3;
		SaveData.instance.Save();
	}
    #endregion

    #region rainbow
	/// <summary>
	/// レインボーモードの切り替え、対象ブロックの強調表示の設定
	/// </summary>
	bool useRainbowFlag {
		get {
			return useRainbowFlagValue;
		}
		set {
			// On: stops the board, lights matchable blocks in their own color and sets the rainbow
			// sprite's rotation radius to 20. Off: restores the board, stops those particles and
			// sets the radius to 0.1.
			useRainbowFlagValue = value;
			if (value) {
				rainbowSprite.rotMoveRadius.z = 20;
				blockManager.stopFlag = true;

				for (int y = 0; y < blockManager.blockTotalY; y++) {
					for (int x = 0; x < blockManager.blockTotalX; x++) {
						if (blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag && !blockManager.blocks[y, x].sameCheckFlagStop) {
							blockManager.blocks[y, x].bonusParticle.GetComponent<Renderer>().material = blockManager.particleMaterials[blockManager.blocks[y, x].blockColor];
							blockManager.blocks[y, x].bonusParticle.Play();
						}
					}
				}
			} else {
				rainbowSprite.rotMoveRadius.z = 0.1f;
				blockManager.stopFlag = false;

				for (int y = 0; y < blockManager.blockTotalY; y++) {
					for (int x = 0; x < blockManager.blockTotalX; x++) {
						if (blockManager.blockAttributeList[blockManager.blocks[y, x].type].sameCheckFlag && !blockManager.blocks[y, x].sameCheckFlagStop) {
							blockManager.blocks[y, x].bonusParticle.Stop();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// レインボーボタンが押された時の処理
	/// </summary>
	void OnClickRainbowButton()
	{
		// Toggles the mode when a rainbow is owned. Otherwise the purchase window opens.
		if (SaveData.instance.data.rainbowPoint > 0) {
			useRainbowFlag = !useRainbowFlag;
		} else {
			rainbowButton.OpenBuyWindow();
		}
	}

	/// <summary>
	 /// レインボー管理機能の更新処理
	 /// </summary>
	void UpdateRainbow()
	{
		// Count label refreshed every frame.
		restRainbowText.text = "x" + SaveData.instance.data.rainbowPoint;

		// Only checks that the tap is near some block. The target itself is not the tapped block.
		if (useRainbowFlag && Input.GetMouseButtonUp(0)) {

			Vector3 pos = Input.mousePosition;
			float minDistance = 1000000f;
			for (int x = 0; x < blockManager.blockTotalX; x++)
			{
				for (int y = 0; y < blockManager.blockTotalY; y++)
				{
					float tempDistance = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y, x].transform.position), pos);
					if(tempDistance  < minDistance)
					{
						minDistance = tempDistance;
					}
				}
			}
			
			// Taps more than 50 pixels from every block do nothing.
			if(minDistance > 50)
			{
				return;
			}
			
			// Tries up to 100 random cells looking for a block of type 0. On the last try, any
			// cell is taken.
			for (int i = 0; i < 100; i++) {
				int xx = UnityEngine.Random.Range(0, blockManager.blockTotalX);
				int yy = UnityEngine.Random.Range(0, blockManager.blockTotalY);


				if (blockManager.blocks[yy, xx].type == 0 || i == 99) {

					// If the chosen block cannot be released, the method returns with the mode
					// still on and nothing spent.
					if (blockManager.blocks[yy, xx].releaseFlag || !blockManager.blockAttributeList[blockManager.blocks[yy, xx].type].releasePossible || blockManager.blocks[yy, xx].releasePossibleStop) {
						return;
					}

					blockManager.blocks[yy, xx].TypeChangeTweenStart (BlockManager.RainbowType);
					hammerParticle.transform.position = blockManager.blocks [yy, xx].transform.position;
					hammerParticle.Play ();
					break;
				}
			}

			// One rainbow is spent and the mode turns off, restarting the board.
			SaveData.instance.data.rainbowPoint--;
			useRainbowFlag = false;

			JsonOperation operation = JsonManager.Create("http://app3.api.example:8080/jewels12web/rest/history/insertUserItems", new string[] {	"device_id", Global.deviceId, 
				                                                                                              	"item_category", ((int)BuyDiamondWindow.Category.Rainbow).ToString(), 
				                                                                                              	"item_id", ((int)BuyDiamondWindow.ItemId.Use).ToString(), 
				                                                                                              	"coin_type", WorldManager.GetStageNumberAsServer().ToString(),
																  	"coin_usage", 0.ToString(),
				                                                                                              	"coin_before", 0.ToString(), "coin_after", 0.ToString(),
				                                                                                              	"user_state01", restTouch.ToString(),
				                                                                                              	"user_state02", (SaveData.instance.data.rainbowPoint + 1).ToString(), "user_state03", SaveData.instance.data.rainbowPoint.ToString(),
				                                                                                              	"app_ver", "3" });
			// Logs the use with counts before (plus one) and after.
			operation.Start();
		}
	}
    #endregion

    #region diamond shop
    /// <summary>
    /// ショップウィンドウを開く処理
    /// </summary>
    void OpenDiamondShopWindow()
    {
        // Opens the diamond shop without stopping the game.
        diamondShopWindow.openFlag = true;
    }

    /// <summary>
    /// ダイヤ所持表示を更新する処理
    /// </summary>
    void UpdateDiamond()
    {
        // Every diamond label is refreshed every frame.
        for (int i = 0, length = shopDiamondList.Count; i < length; i++)
        {
            shopDiamondList[i].text = SaveData.instance.data.diamondPoint.ToString();
        }
    }
    #endregion

    #region get item
	/// <summary>
	/// アイテムゲットウィンドウの各種レイアウト設定
	/// </summary>
	public void OpenItemGetWindow(string getItemSpriteName, string getItemItemName, string getPowerText, int getNum)
	{
		// Fills and opens the item window. The count is shown as "x" plus the number.
		getItemSprite.spriteName = getItemSpriteName;
		getItemName.text = getItemItemName;
		getPowerLabel.text = getPowerText;
		getItemNum.text = "x" + getNum;
        itemGetWindow.Open();
    }

	/// <summary>
	/// アイテム発見ウィンドウを表示してダイヤを獲得する
	/// </summary>
	public void CheckItemGet()
	{
		// The item-found window from a game over always grants one diamond.
		string getTitle = string.Empty;
		string getItemGetText = string.Empty;

		if (MainManager.instance.GetLanguageIsJapanese(true)) {
			getTitle = "アイテム発見";
			getItemGetText = "[2255FF]ネコ缶";
		} else {
			getTitle = "Items found";
			getItemGetText = "[2255FF]Cat food";
		}

		MainManager.instance.PlaySound(MainManager.SoundType.GetDiamond);
		// The window uses the "diamond" sprite, then GetDiamond grants and logs it.
		OpenItemGetWindow("diamond", getTitle, getItemGetText, 1);
		GetDiamond();
	}

	/// <summary>
	/// アイテム取得処理
	/// </summary>
	void GetDiamond()
	{
		// Adds and saves one diamond, then logs counts before and after.
		SaveData.instance.data.diamondPoint++;
		SaveData.instance.Save();

		BuyDiamondWindow.SendUserItemsData ((int)BuyDiamondWindow.Category.Diamond, (int)BuyDiamondWindow.ItemId.Get, WorldManager.GetStageNumberAsServer(), 1, SaveData.instance.data.diamondPoint - 1, SaveData.instance.data.diamondPoint, 0, 0, 0);
	}
    #endregion

    #region 広告
	/// <summary>
	/// 広告の初期化処理
	/// </summary>
	void InitAd()
	{
		// Ads start once saved stars reach the threshold minus one. Example: a threshold of 10
		// starts after 9 cleared stages.
		adDispStage = DiamondShop.AdDispStage;

		if (SaveData.instance.data.stageStars.Count >= adDispStage - 1) {
			adIcon.SetActive(true);

			// Ad users and other users get their own chance and icon count for the result footer.
			if (DiamondShop.AdUserCheck) {
				SetResultFooterIconAd(adIconRewardDownList, DiamondShop.ResultFooterAdPercentage, DiamondShop.ResultFooterAdNum);
			} else {
				SetResultFooterIconAd(adIconRewardDownList, DiamondShop.ResultFooterNormalPercentage, DiamondShop.ResultFooterNormalNum);
			}
		}
	}

	/// <summary>
	/// 広告関係表示処理
	/// </summary>
	void SetResultFooterIconAd(List<GameObject> list, int percentage, int dispNum)
	{
		// A single roll decides for all icons. Example: a percentage of 30 shows them three times
		// in ten.
		if (UnityEngine.Random.Range(0, 100) < percentage) {
			for (int i = 0, length = list.Count; i < length; i++)
			{
				if (list[i] == null) {
					continue;
				}

				// dispNum 個までを表示する
				if (i < dispNum) {
					list[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Hides the result end buttons until AllEnd shows them.
	/// </summary>
	void OpenResult()
	{
		SetResultEndButton(false);
	}

	/// <summary>
	/// 広告の表示処理
	/// </summary>
	void ShowAd()
	{
		// 広告を表示するステージに達している場合
		if (SaveData.instance.data.stageStars.Count >= adDispStage - 1) {
			// Uses the same threshold as InitAd. The ad calls AllEnd when it closes; without an
			// ad, AllEnd runs at once.
			Debug.Log("ShowAd");
			adResultInterstitial.Show(AllEnd);
		} else {
			// 広告を表示しない場合
			AllEnd(false);
		}
	}

	/// <summary>
	/// リザルトでアイテムや結果を含めすべてが表示処理が終わった最終状態
	/// </summary>
	void AllEnd(bool dummy)
	{
		// Runs the result steps in order: new cat, treasure, last stage notice, then the battle
		// window or event record, then the buttons.
		Debug.Log("AllEnd");

		GetCat();
		GetTreasure();
		LastStageCheck();

		// Battles show the win window; other plays check for a new event record.
		if (BattleFlag) {
			CheckWinWindow();
		} else {
			CheckEventNewRecord();
		}
		
		SetResultEndButton(true);

		// Grants the game over item chosen by the roll in OpenGameOverWindow.
		if (gameOverItemGet) {
			CheckItemGet();
		}

		#region common
		MainManager.instance.OpenInformationDialog(2);

		appButton.SetActive(appButtonFlag);
		// Social sharing appears only after a clear in normal or difficult mode.
		social.SetActive(!gameOver && (WorldManager.worldMode == WorldManager.Mode.Normal || WorldManager.worldMode == WorldManager.Mode.Difficult));

		if (adResultInterstitial != null) {
			adResultInterstitial.Close();
		}
		#endregion
	}
    #endregion

	#region ゲージ表示
	/// <summary>
	/// スターゲージの初期化処理
	/// </summary>
	void InitStarGauge() {
		// Needs every gauge part assigned. Events and battles hide the gauge.
		if (starGauge == null || starGaugeSprite == null || star1 == null || star2 == null || star3 == null) {
			return;
		}

		if (StageData.EndlessEventFlag || BattleFlag) {
			starGauge.SetActive(false);
			return;
		} else {
			starGauge.SetActive(true);
		}

		starGaugeSprite.fillAmount = 0f;

		#region スター1の位置を設定する処理
		// Stars sit on a half ellipse whose x radius is star1's placed x and whose y radius is
		// star2's placed y. Ratio 0 is at +x, 0.5 at the top, and 1 at -x.
		float moveRadius = star1.transform.localPosition.x;
		float moveRadius2 = star2.transform.localPosition.y;

		// Example: scoreStar1 of 5000 with scoreStar3 of 20000 gives 0.25, a quarter of the way
		// around.
		float firstRatio = scoreStar1 / (float)scoreStar3;
		star1Ratio = firstRatio;
		Vector3 vec = star1.transform.localPosition;
		vec.x = Mathf.Cos(firstRatio * Mathf.PI) * moveRadius;
		vec.y = Mathf.Sin(firstRatio * Mathf.PI) * moveRadius2;
		star1.transform.localPosition = vec;
		#endregion

		#region スター2の位置を設定する処理
		float secondRatio = scoreStar2 / (float)scoreStar3;
		star2Ratio = secondRatio;
		vec = star2.transform.localPosition;
		vec.x = Mathf.Cos(secondRatio * Mathf.PI) * moveRadius;
		vec.y = Mathf.Sin(secondRatio * Mathf.PI) * moveRadius2;
		star2.transform.localPosition = vec;
		#endregion

		#region スター3の位置を設定する処理
		// Star 3 sits at ratio 1, the far end of the ellipse.
		vec = star3.transform.localPosition;
		vec.x = Mathf.Cos(star3Ratio * Mathf.PI) * moveRadius;
		vec.y = Mathf.Sin(star3Ratio * Mathf.PI) * moveRadius2;
		star3.transform.localPosition = vec;
		#endregion
	}

	/// <summary>
	/// ゲームで獲得したスコアに合わせてスターゲージを更新する処理
	/// </summary>
	void UpdateStarGauge() {
		// Needs the gauge, all stars and all star effects assigned.
		if (starGauge == null || starGaugeSprite == null || star1 == null || star2 == null || star3 == null || starParticle1 == null || starParticle2 == null || starParticle3 == null) {
			return;
		}

		// 表示する率の計算
		float ratio = (float)score.currentValue / (float)scoreStar3;

		#region prevScore と dispRatio
		// The fill is kept between 0 and 1, so scores past three stars show a full gauge.
		if (ratio > 1) {
			ratio = 1;
		} else if (ratio < 0) {
			ratio = 0;
		}

		if (prevScore != score.currentValue) {
			
			// Each score change sets a speed that closes the gap in 15 frames. Example: from 0.2
			// to 0.5 moves 0.02 per frame.
			ratioSpeed = (ratio - dispRatio) / RatioFrame;

			prevScore = score.currentValue;
		}
		#endregion

		#region ゲージアニメーション
		if (dispRatio != ratio) {
			dispRatio += ratioSpeed;
			// The fill stops at the target on the way up. On a drop it snaps to the target on the
			// next frame.
			if (dispRatio >= ratio) {
				dispRatio = ratio;
			}
			#region スター到着演出
			SetStarTween(starParticle1, dispRatio, star1Ratio, ref star1Tween);
			SetStarTween(starParticle2, dispRatio, star2Ratio, ref star2Tween);
			SetStarTween(starParticle3, dispRatio, star3Ratio, ref star3Tween);
			#endregion

			starGaugeSprite.fillAmount = dispRatio;
		}
		#endregion
	}

	/// <summary>
	/// ゲージがスターに到着した時の演出処理
	/// </summary>
	void SetStarTween(GameObject target, float dispRatio, float ratioStar, ref bool starReached) {
		// The effect appears when the fill first reaches the star's ratio, and the ref flag keeps
		// it from firing again.
		if (target == null) {
			return;
		}

		if (dispRatio < ratioStar || starReached) {
			return;
		}

		target.SetActive(true);
		starReached = true;
	}
	#endregion

	#region special cat
	/// <summary>
	/// ステージに合わせて特殊ネコを出現させる設定
	/// </summary>
	void InitSpecialCat()
	{
		// Rare cats are skipped when cats are off, in other modes except old map events, in events
		// and battles, without master data, or when a stage cat is already set.
		if (!MainManager.instance.catFlag) {
			return;
		}

		if ((WorldManager.worldMode != WorldManager.Mode.Normal && !StageData.OldMapEventFlag) || StageData.EndlessEventFlag || BattleFlag) {
			return;
		}

		if (SaveData.instance.oRMAccessMst == null || SaveData.instance.oRMAccessMst.dbManager == null) {
			return;
		}

		// ステージのネコが既に決まっている場合は何もしない
		if (mst_cat != null) {
			return;
		}

		// The local continueSpecialCatFlag shadows the field of the same name; the field is
		// written through this. below.
		Tbl_User_Item userItemInfo = null;
		bool specialCatExist = false;
		int specialCatNo = -1;
		bool continueSpecialCatFlag = false;
		int specialCatIndex = 0;
		List<int> indexList = new List<int>();
		List<SpecialCat> specialCatDataList = new List<SpecialCat>();

		// Candidates come from two condition groups: stage rare cats and continue rare cats.
		List<Mst_Cat> stageCatList = SaveData.instance.oRMAccessMst.GetMstCatStageConditionAll(-4);
		List<Mst_Cat> continueCatList = SaveData.instance.oRMAccessMst.GetMstCatStageConditionAll(-5);

		#region 特殊ネコのデータ作成
		for (int i = 0, length = stageCatList.Count; i < length; i++) {
			if (stageCatList[i] == null) {
				continue;
			}
			// SpecialCat stores condition 1 as the minimum stage number and its value as the
			// chance in percent.
			specialCatDataList.Add(new SpecialCat(stageCatList[i].id, false, stageCatList[i].condition_patterns1, stageCatList[i].condition_patterns1_value));
		}

		for (int i = 0, length = continueCatList.Count; i < length; i++) {
			if (continueCatList[i] == null) {
				continue;
			}
			specialCatDataList.Add(new SpecialCat(continueCatList[i].id, true, continueCatList[i].condition_patterns1, continueCatList[i].condition_patterns1_value));
		}
		#endregion

		// Candidates are visited once each in random order.
		for (int i = 0, length = specialCatDataList.Count; i < length; i++) {
			indexList.Add(i);
		}

		for (int i = 0, length = indexList.Count; i < length; i++) {
			specialCatIndex = indexList[UnityEngine.Random.Range(0, indexList.Count)];
			indexList.Remove(specialCatIndex);
			userItemInfo = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, specialCatDataList[specialCatIndex].catNo, 0);

			if (userItemInfo == null) {
				int rnd = UnityEngine.Random.Range(0, 100);
				// The first unowned candidate decides: if the stage is too early or the roll
				// misses, no rare cat is offered and later candidates are not tried. Example: a
				// chance of 20 passes on rolls 0 to 19.
				if (stageNo < specialCatDataList[specialCatIndex].stageNo || rnd >= specialCatDataList[specialCatIndex].percentage) {
					return;
				}

				specialCatExist = true;
				specialCatNo = specialCatDataList[specialCatIndex].catNo;
				continueSpecialCatFlag = specialCatDataList[specialCatIndex].continueCatFlag;
				break;
			}
		}

		// Cat numbers outside 1 to 39 are not used.
		if (!specialCatExist || specialCatNo <= 0 || specialCatNo > 39) {
			return;
		}

		specialCatIcon.ChangeAtlas(specialCatNo, 0);

		// A continue cat waits in mst_catContinue for the continue offer. A stage cat becomes
		// mst_cat at once.
		if (continueSpecialCatFlag) {
			this.continueSpecialCatFlag = true;
			mst_catContinue = SaveData.instance.oRMAccessMst.GetMstCat(specialCatNo);
		} else {
			specialCatFlag = true;
			mst_cat = SaveData.instance.oRMAccessMst.GetMstCat(specialCatNo);
		}

		specialCatTitle.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Rare cat found" : "レアにゃんこ発見";
		specialCatDes.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "[000000]Only now, get [FF0000]rare cats [000000]by [FF0000]clearing stages!" : "[000000]今回に限り、[FF0000]ステージクリア[000000]で\n[FF0000]レアにゃんこ[000000]ゲット！";
	}
	#endregion

	#region debug
	/// <summary>
	/// デバッグ表示の設定
	/// </summary>
	void InitDebug()
	{
        // Debug controls are shown only to debug users.
        debug.SetActive(WorldManager.DebugUser);
	}

	/// <summary>
	/// ClearForcing（ゲームクリアを即時実行する設定）
	/// </summary>
	void ClearForcing()
	{
		// Lets the normal checks finish the stage.
		forcing = true;
		// Emptying the mission lists, dropping the score target (UpdateMission would put it back)
		// and leaving 1 second lets the normal checks finish the stage.
		// forcing keeps the result out of the play log.
		timeGauge.restTime = 1f;
		scoreStar1 = 0;
		missionList.Clear();
		colorMissionList.Clear();

		debug.SetActive(false);
	}

	/// <summary>
	/// GameOverForcing（ゲームオーバーを即時実行する設定）
	/// </summary>
	void GameOverForcing()
	{
		// Forces the game over banner at once, without sending the play log.
		forcing = true;
		Stalemate();

		debug.SetActive(false);

		// A forced game over always grants the item in AllEnd when progress is saved.
		if (!StageData.NotUpdateFlag) {
			gameOverItemGet = true;
		}
	}

    /// <summary>
    /// ゲーム終了時にサーバーに送るカラーミッションの情報を整理する処理
    /// </summary>
    /// <returns>The color data.</returns>
	List<string> SetColorData()
	{
		// Each color adds two key and value pairs: its target and its released count. The list is
		// returned only when some color has a target.
		List<string> list = new List<string>();
		bool hasColorTarget = false;

		int colorReleaseCount = 0;

		for (int i = 0, length = blockManager.spriteNames.Count; i < length; i++)
		{
			if (colorRestTotals[i] > 0)
			{
				hasColorTarget = true;
			}
			colorReleaseCount = blockManager.colorReleaseCounts[i];
			// Keys count up in pairs. Example: color 0 uses state01 and state02, and color 3 uses
			// state07 and state08.
			list.Add("state" + ((i * 2) + 1).ToString("00"));
			list.Add(colorRestTotals[i].ToString());
			list.Add("state" + ((i * 2) + 2).ToString("00"));
			list.Add(colorReleaseCount.ToString());
		}

		// Stages with no color targets send no color pairs.
		if (hasColorTarget)
		{
			return list;
		}
		else
		{
			return new List<string>();
		}
	}
	#endregion

	#region social
	/// <summary>
	/// シェアボタンの初期化
	/// </summary>
	void InitSocial()
	{
		// Hidden until AllEnd decides whether to show it.
		social.SetActive(false);

		// Picks which share service to use, then shows the button only outside events, old map
		// events and battles when sharing is on.
		DiamondShop.ResultSocialLineFlagRandomShuffle();
		snsButton.gameObject.SetActive(DiamondShop.ResultSocialFlag && !StageData.EndlessEventFlag && !StageData.OldMapEventFlag && !BattleFlag);

		// The share text names the stage, with a difficult-mode prefix, and adds both store links
		// from DiamondShop.
		snsButton.text = !MainManager.instance.GetLanguageIsJapanese(false) ? (WorldManager.worldMode == WorldManager.Mode.Difficult ? "Difficult " : string.Empty) + "Stage " + WorldManager.GetStageNumber() + " I was clear.\nLet's play together.\n\nAndroid\n" + DiamondShop.ResultSocialURL + "\n\niOS\n" + DiamondShop.ResultSocialURLiOS + "\n\n#catlife_game" : (WorldManager.worldMode == WorldManager.Mode.Difficult ? "裏" : string.Empty) + "ステージ" + WorldManager.GetStageNumber() + "をクリアしたよ！！\n\nいっしょにあそぼう！！\n\nAndroid\n" + DiamondShop.ResultSocialURL + "\n\niOS\n" + DiamondShop.ResultSocialURLiOS + "\n\n#catlife_game";

		for (int i = 0, length = snsButton.socialIconList.Count; i < length; i++) {
			if (snsButton.socialIconList[i] == null) {
				continue;
			}

			if (DiamondShop.ResultSocialLineFlag) {
				snsButton.socialIconList[i].spriteName = "LINE_icon02";
			} else {
				snsButton.socialIconList[i].spriteName = "twitter_logo";
			}
		}
	}

	/// <summary>
	/// ウィンドウを閉じた時に行う条件付き停止終了処理
	/// </summary>
	void StopFinishCheckWindow()
	{
		// Resumes only when no result, hammer strike or shuffle is in progress.
		if (!resultFlag && !hammerAnimeFlag && !shuffleAnime) {
			StopFinish();
		}
	}
	#endregion

	#region Shuffle
	/// <summary>
	/// シャッフル管理機能の初期化
	/// </summary>
	void InitShuffle()
	{
		// The check window text is the shuffle item's description.
		shuffleCheckWindow.text = BuyDiamondButton.GetDescriptionText(buyShuffleButton.itemType);
	}

    /// <summary>
    /// シャッフル管理機能の更新
    /// </summary>
    void UpdateShuffle()
	{
		// After one shuffle the button is disabled and half transparent. Otherwise it shows the
		// count, or the price when none is owned.
		if (useShuffle) {
			shuffleButtonCollider.enabled = false;
			shufflePriceLabel.text = string.Empty;
			shufflePriceObject.SetActive(false);
			shuffleSprite.alpha = 0.5f;
			restShuffleLabel.text = string.Empty;
		} else if (SaveData.instance != null && SaveData.instance.data.shuffleNum <= 0) {
			restShuffleLabel.gameObject.SetActive(false);
			shufflePriceLabel.text = "x" + BuyDiamondButton.GetPriceButton(buyShuffleButton.itemType);
			shufflePriceObject.SetActive(true);
		} else {
			restShuffleLabel.gameObject.SetActive(true);
			restShuffleLabel.text = "x" + SaveData.instance.data.shuffleNum;
			shufflePriceObject.SetActive(false);
		}
	}

	/// <summary>
	/// シャッフルボタンが押された時の処理
	/// </summary>
	void OnClickShuffleButton()
	{
		// Ignored during a result, hammer mode or a running shuffle.
		if (resultFlag) {
			return;
		}

		if (useHammerFlag) {
			return;
		}

		if (shuffleAnime) {
			return;
		}

		// Asks for confirmation if a shuffle is owned or affordable and stops the board. Otherwise
		// it opens the shop.
		if (SaveData.instance.data.shuffleNum > 0 || SaveData.instance.data.diamondPoint >= BuyDiamondButton.GetPrice(buyShuffleButton.itemType)) {

			shuffleCheckWindow.openFlag = true;
			blockManager.stopFlag = true;
		} else {
			if (!resultFlag) {
				diamondShopWindow.openFlag = true;
				Stop();
			}
		}
	}

	/// <summary>
	/// シャッフルの確認でYesを選択した時の処理（回数またはダイヤを消費してシャッフル開始）
	/// </summary>
	void CheckYesShuffle()
	{
		// Ignored while a shuffle animation runs.
		if (shuffleAnime) {
			return;
		}

		SaveData.instance.data.itemUseTotal ++;

		// Owned shuffles are spent first. Otherwise the diamond price is deducted and the purchase
		// flow is notified.
		if (SaveData.instance.data.shuffleNum > 0) {
			SaveData.instance.data.shuffleNum--;
			SaveData.instance.Save();
		} else {
			SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPrice(buyShuffleButton.itemType);
			SaveData.instance.data.shuffleNum--;
			buyShuffleButton.BuySccessItem();
		}

		shuffleCheckWindow.openFlag = false;

		ShuffleAnimeStart();
	}

	/// <summary>
	/// シャッフルアニメーション詳細処理
	/// </summary>
	void ShuffleAnimeStart()
	{
		// Marks the shuffle as running, which stops the time gauge through TimeGaugeStop and
		// blocks the other items.
		shuffleAnime = true;
		List<Block> list = blockManager.GetColorBlock();

		// カラーブロックを分散させる前にヒントを初期化しておく
		blockManager.InitHint();

		// With no color blocks, the shuffle finishes at once.
		if (list == null || list.Count <= 0) {
			ShuffleAnimeReturnMoveEnd();
		}
		
		// Each color block is lifted above the board and pulled by the negative of its own
		// position, drawing every sprite to the board's origin. Starts are staggered by 0.02
		// seconds each.
		for (int i = 0, length = list.Count; i < length; i ++) {
			if (list[i] == null) {
				continue;
			}

			list[i].sprite.depth = 20;
			list[i].hideSprite.depth = 20;
			// 最後のブロックの移動が終わったら次の演出に進む
			if (i == length - 1) {
				// The last block's tween leads to the rebuild. Example: with 60 blocks it starts
				// at 1.18 seconds and ends at 1.93 seconds.
				iTween.MoveTo(list[i].moveObject, iTween.Hash("x", -list[i].transform.localPosition.x, "y", -list[i].transform.localPosition.y, "islocal", true, "time", ShuffleMoveTime, "delay", i * ShuffleDelayTime, "easetype", iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject, "oncomplete", "ShuffleAnimeMoveEnd"));
			} else {
				iTween.MoveTo(list[i].moveObject, iTween.Hash("x", -list[i].transform.localPosition.x, "y", -list[i].transform.localPosition.y, "islocal", true, "time", ShuffleMoveTime, "delay", i * ShuffleDelayTime, "easetype", iTween.EaseType.easeInOutBack));
			}
		}
	}

	/// <summary>
	/// シャッフル演出アニメーション終了メソッド
	/// </summary>
	void ShuffleAnimeMoveEnd()
	{
		// Rebuilds the board while the sprites are gathered, then sends them back to their blocks.
		blockManager.CreateBlocks();
		
		List<Block> list = blockManager.GetColorBlock();
		int count = 0;
		
		// Blocks return in reverse order. Index 0 goes last and carries the completion callback.
		for (int i = list.Count - 1; i >= 0; i --, count ++) {
			if (list[i] == null) {
				continue;
			}

			// シャッフルでバラしたブロックを元の位置に戻す演出もここで行う
			if (i == 0) {
				iTween.MoveTo(list[i].moveObject, iTween.Hash("x", 0f, "y", 0f, "islocal", true, "time", ShuffleReturnMoveTime, "delay", count * ShuffleReturnDelayTime, "easetype", iTween.EaseType.easeInOutBack, "oncompletetarget", gameObject, "oncomplete", "ShuffleAnimeReturnMoveEnd"));
			} else {
				iTween.MoveTo(list[i].moveObject, iTween.Hash("x", 0f, "y", 0f, "islocal", true, "time", ShuffleReturnMoveTime, "delay", count * ShuffleReturnDelayTime, "easetype", iTween.EaseType.easeInOutBack));
			}
		}
	}
	
	/// <summary>
	/// シャッフルアニメーションの戻り処理
	/// </summary>
	void ShuffleAnimeReturnMoveEnd()
	{
		// Puts each color block's sprites back at the base block's depth.
		List<Block> list = blockManager.GetColorBlock();

		for (int i = 0, length = list.Count; i < length; i ++) {
			if (list[i] == null) {
				continue;
			}
			
			list[i].sprite.depth = blockManager.blockBase.sprite.depth;
			list[i].hideSprite.depth = blockManager.blockBase.hideSprite.depth;
		}

		// Resumes play, ends the animation and marks the shuffle as used, which disables its
		// button.
		StopFinish();
		shuffleAnime = false;
		useShuffle = true;
	}
	#endregion

	#region exchange
	/// <summary>
	/// 箱入れ交換管理機能の初期化
	/// </summary>
	void InitExchange()
	{
		// Taps choose targets only after the check window has finished opening.
		exchangeCheckWindow.text = BuyDiamondButton.GetDescriptionText(buyExchangeButton.itemType);
		exchangeCheckWindow.openFinish = ExchangeTargetSelectStart;
	}

	/// <summary>
	/// 箱入れ交換管理機能の更新
	/// </summary>
	void UpdateExchange()
	{
		// 箱入れ交換の表示
		if (useExchange) {
			// After one exchange the button is disabled and half transparent. Otherwise it shows
			// the count, or the price when none is owned.
			exchangeButtonCollider.enabled = false;
			exchangePriceLabel.text = string.Empty;
			exchangePriceObject.SetActive(false);
			exchangeSprite.alpha = 0.5f;
			restExchangeLabel.text = string.Empty;
		} else if (SaveData.instance != null && SaveData.instance.data.exchangeNum <= 0) {
			restExchangeLabel.gameObject.SetActive(false);
			exchangePriceLabel.text = "x" + BuyDiamondButton.GetPriceButton(buyExchangeButton.itemType);
			exchangePriceObject.SetActive(true);
		} else {
			restExchangeLabel.gameObject.SetActive(true);
			restExchangeLabel.text = "x" + SaveData.instance.data.exchangeNum;
			exchangePriceObject.SetActive(false);
		}

		// ブロック変更
		if (exchangeTargetSelect && exchangeTargetBlock != null && exchangeTargetBlock.Count < 2) {
			// Picks the block nearest the tap, within 50 pixels, from blocks that can be
			// exchanged.
			if (Input.GetMouseButtonUp(0)) {
				Vector3 pos = Input.mousePosition;
				float minDistance = 1000000f;
				Block target = null;
				float tempDistance;
		
				for (int x = 0; x < blockManager.blockTotalX; x++)
				{
					for (int y = 0; y < blockManager.blockTotalY; y++)
					{
						tempDistance = Vector2.Distance(blockManager.eyeCamera.WorldToScreenPoint(blockManager.blocks[y, x].transform.position), pos);
						if(tempDistance  < minDistance)
						{
							minDistance = tempDistance;
							target = blockManager.blocks[y, x];
						}
					}
				}
				
				if(minDistance > 50)
				{
					return;
				}

				if (CheckNotExchangeTargetBlock(target)) {
					return;
				}

				// 既に選ばれているかで処理が変わる
				if (exchangeTargetBlock.Count == 1 && exchangeTargetBlock[0] == target) {
					// Tapping the one block already chosen deselects it and scales it back down.
					exchangeTargetBlock.RemoveAt(0);
					iTween.ScaleTo(target.moveObject, iTween.Hash("scale", blockManager.blockBase.moveObject.transform.localScale, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", target.gameObject, "oncomplete", "ExchangeScaleEnd"));
				} else {
					// Otherwise the block is added and enlarged 1.4 times. Each enlargement calls
					// ExchangeStart, which acts once two are chosen.
					exchangeTargetBlock.Add(target);
					iTween.ScaleTo(target.moveObject, iTween.Hash("scale", blockManager.blockBase.moveObject.transform.localScale * 1.4f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "ExchangeStart"));
					target.sprite.depth = 20;
					target.hideSprite.depth = 21;
				}
			} else if (resultFlag) {
				// A result arriving during selection cancels the exchange.
				ExchangeCancel();
			}
		}
	}

	/// <summary>
	/// 2つのブロックが選ばれたら交換を実行する機能
	/// </summary>
	void ExchangeStart()
	{
		// Runs from every enlargement, but swaps only once two blocks are chosen.
		if (exchangeTargetBlock.Count >= 2) {
			Debug.Log("交換発動");
			// Swaps the blocks in the board data first, records them as the last swap pair, then
			// animates both and scales them back.
			blockManager.BlockSwap(exchangeTargetBlock[0], exchangeTargetBlock[1]);
			blockManager.swapBlockPrev = exchangeTargetBlock[0];
			blockManager.catchBlockPrev = exchangeTargetBlock[1];
			exchangeTargetBlock[0].SwapStart(exchangeTargetBlock[1], true, iTween.EaseType.linear, false, false, Vector3.zero);
			exchangeTargetBlock[1].SwapStart(exchangeTargetBlock[0], true, iTween.EaseType.linear, false, false, Vector3.zero);
			SetTargetBlockScaleDefault(exchangeTargetBlock[0]);
			SetTargetBlockScaleDefault(exchangeTargetBlock[1]);
			SaveData.instance.data.itemUseTotal ++;

			// Owned exchanges are spent first. Otherwise the diamond price is deducted and the
			// purchase flow is notified.
			if (SaveData.instance.data.exchangeNum > 0) {
				SaveData.instance.data.exchangeNum--;
				SaveData.instance.Save();
			} else {
				SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPrice(buyExchangeButton.itemType);
				SaveData.instance.data.exchangeNum--;
				buyExchangeButton.BuySccessItem();
			}

			exchangeCheckWindow.openFlag = false;
			SetExchangeTargetSelect(false);

			useExchange = true;
		}
	}

	/// <summary>
	/// ブロックのスケールを元に戻す
	/// </summary>
	void SetTargetBlockScaleDefault(Block block)
	{
		// Null blocks are skipped.
		if (block == null) {
			return;
		}

		iTween.ScaleTo(block.moveObject, iTween.Hash("scale", blockManager.blockBase.moveObject.transform.localScale, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
	}

	/// <summary>
	/// 箱入れ交換のボタンが押された時の処理
	/// </summary>
	void OnClickExchangeButton()
	{
		// Ignored during a result, hammer mode or a shuffle.
		if (resultFlag) {
			return;
		}
		
		if (useHammerFlag) {
			return;
		}

		if (shuffleAnime) {
			return;
		}

		// Tapping again while selecting cancels, unless two blocks are already chosen and the swap
		// is under way.
		if (exchangeCheckWindow.GetWindowActiveInHierarchy()) {
			if (exchangeTargetBlock.Count >= 2) {
				return;
			}
			ExchangeCancel();
		} else {

			// Starts selection if an exchange is owned or affordable. Otherwise it opens the shop.
			if (SaveData.instance.data.exchangeNum > 0 || SaveData.instance.data.diamondPoint >= BuyDiamondButton.GetPrice(buyExchangeButton.itemType)) {

				exchangeCheckWindow.openFlag = true;
				blockManager.stopFlag = true;
				SetExchangeTargetSelect(true);
			} else {
				if (!resultFlag) {
					diamondShopWindow.openFlag = true;
					Stop();
				}
			}
		}
	}

	/// <summary>
	/// 箱入れ交換キャンセル
	/// </summary>
	void ExchangeCancel()
	{
		// Scales back every chosen block, closes the window and ends selection.
		for (int i = 0, length = exchangeTargetBlock.Count; i < length; i ++) {
			if (exchangeTargetBlock[i] == null) {
				continue;
			}
			SetTargetBlockScaleDefault(exchangeTargetBlock[i]);
		}

		exchangeCheckWindow.openFlag = false;
		SetExchangeTargetSelect(false);
	}

	/// <summary>
	/// 箱入れ交換の対象にできないブロックかチェック
	/// </summary>
	bool CheckNotExchangeTargetBlock(Block block)
	{
		// A null block is never a target.
		if (block == null) {
			return true;
		}

		// Only the three listed type values can be exchanged, and only when swappable, releasable,
		// not locked and not already releasing.
		bool exchangeableType = block.type == 0 || block.type == 45 || block.type == 46;

		return block.releaseFlag || !exchangeableType || !blockManager.blockAttributeList[block.type].swapPossible || !block.swapPossibleCustom || !blockManager.blockAttributeList[block.type].releasePossible || block.releasePossibleStop;
	}

	/// <summary>
	/// 箱入れ交換の対象ブロックの強調表示を切り替える機能
	/// </summary>
	void SetExchangeTargetSelect(bool selecting)
	{
		// Always starts a new, empty target list.
		exchangeTargetBlock = new List<Block>();

		// Ending selection clears the flag at once. Starting it leaves the flag to the window's
		// open callback.
		if (!selecting) {
			exchangeTargetSelect = selecting;
		}

		for (int y = 0; y < blockManager.blockTotalY; y ++) {
			for (int x = 0; x < blockManager.blockTotalX; x ++) {
				if (!CheckNotExchangeTargetBlock(blockManager.blocks[y, x])) {
					if (selecting) {
                        blockManager.blocks[y, x].bonusParticle.GetComponent<Renderer>().material = blockManager.slowBlockExplosionMaterial;
						blockManager.blocks[y, x].bonusParticle.Play();
					} else {
						blockManager.blocks[y, x].bonusParticle.Stop();
					}
				}
			}
		}
	}

	/// <summary>
	/// 箱入れ交換のブロック選択を開始する処理
	/// </summary>
	void ExchangeTargetSelectStart()
	{
		// Called when the check window finishes opening.
		exchangeTargetSelect = true;
	}
	#endregion

	#region EventRanking
	/// <summary>
	/// EventRankingの初期化処理
	/// </summary>
	void InitBattle()
	{
		// The battle display appears only in battles with a time limit.
		if (battleObject != null && timeGauge != null) {
			// バトルイベントかつタイム制限がある場合のみ表示する
			battleObject.SetActive(BattleFlag && timeGauge.maxTime > 0);

			if (BattleFlag) { 
				// Starts the enemy clock from full time.
				prevRestTime = timeGauge.maxTime;

				CalcEnemyScoreTime();
				
				if (enemyCatIcon != null) {
					SetEnemyCat(enemyCatIcon);
				}

				if (playerCatIcon != null) {
					playerCatIcon.ChangeCatCage();
					playerCatIcon.SetDefaultScale();
					playerCatIcon.ChangeMotion(startMotion);
					playerCatIcon.SetDirection(-1);
				}

				if (enemyScoreLabel != null) {
					enemyScoreLabel.gameObject.SetActive(false);
				}

				if (playerScoreLabel != null) {
					playerScoreLabel.gameObject.SetActive(false);
				}

				if (enemyNameLabel != null) {
					enemyNameLabel.text = EnemyName;
				}

				if (playerNameLabel != null) {
					playerNameLabel.text = SaveData.instance.data.userName;
				}

				// Holds the play with resultFlag and closed swapping until the countdown ends.
				if (countLabel != null && countAnimationFlag) {
					countTime = CountTime;
					countLabel.text = countTime.ToString();

					resultFlag = true;
					blockManager.swapEndFlag = true;

					// カウントダウンアニメーション開始
					CountDownAnimation();
				}
			}
		}
	}

	/// <summary>
	/// EventRankingから取得した猫情報を Enemy に反映
	/// </summary>
	void SetEnemyCat(CatManager enemyCat)
	{
		// Cat numbers outside 1 to 39 fall back to cat 1.
		if (EnemyCatNo > 0 && EnemyCatNo <= 39) {
			enemyCat.catNo = EnemyCatNo;
		} else {
			enemyCat.catNo = 1;
		}

		enemyCat.identityNo = -1;
		enemyCat.ChangeInfo(-1, -1);

		// A scale given in percent, from 1 up, overrides the cat's scale. Example: 120 gives 1.2.
		if (enemyCatScale > 0) {
			enemyCat.scale = enemyCatScale / 100f;
		}

		enemyCat.SetDefaultScale();
		enemyCat.ChangeMotion(startMotion);
		enemyCat.SetDirection(1);

		enemyCat.ChangeAtlas(enemyCat.catNo, enemyCat.identityNo);
	}

	/// <summary>
	/// EventRankingスコア増減間隔を設定
	/// </summary>
	void CalcEnemyScoreTime()
	{
		// The interval is spread evenly from EnemyScoreTime minus EnemyScoreTimeErratic to plus
		// it. With the defaults that is 0.2 to 1.2 seconds.
		EnemyScoreInterval = EnemyScoreTime + Random.value * EnemyScoreTimeErratic * 2 - EnemyScoreTimeErratic;
	}

	/// <summary>
	/// EventRankingカウントダウンアニメーション動作
	/// </summary>
	void CountDownAnimation()
	{
		// Each number drops in from 100 units above while the label grows from zero.
		countLabel.transform.localScale = Vector3.zero;

		iTween.MoveFrom(countObject, iTween.Hash("y", 100f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "oncomplete", "CountDownAnimationEnd"));
		iTween.ScaleTo(countLabel.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// EventRankingカウントダウンアニメーション動作終了
	/// </summary>
	void CountDownAnimationEnd()
	{
		// The label shows 3, 2, 1 and 0, one per animation. After 0 the countdown ends.
		countTime --;
		countLabel.text = countTime.ToString();

		if (countTime >= 0) {
			CountDownAnimation();
		} else {
			countObject.SetActive(false);
			// Hides the countdown and runs RestTouchDecrement, which starts the timer, uses the
			// life and, at normal time scale, spends one move, before play is released.
			RestTouchDecrement();

			resultFlag = false;
			blockManager.swapEndFlag = false;
		}
	}

	/// <summary>
	/// EventRankingの更新処理
	/// </summary>
	void UpdateBattle()
	{
		// Needs a battle with a time limit and every display part assigned.
		if (!BattleFlag || timeGauge == null || timeGauge.maxTime <= 0 || enemyGauge == null || playerGauge == null || enemyScoreLabel == null || playerScoreLabel == null || enemyCatIcon == null || playerCatIcon == null) {
			return;
		}

		// The enemy clock follows time used on the gauge, so it stops when the gauge does.
		enemyScoreTimer += prevRestTime - timeGauge.restTime;
		prevRestTime = timeGauge.restTime;

		if (enemyScoreTimer >= EnemyScoreInterval) {
			enemyScoreTimer -= EnemyScoreInterval;
			// Each interval adds EnemyScore divided by maxTime times EnemyScoreTime. Example:
			// 10000 over 60 seconds with 0.7 adds 116.
			enemyDispScore += (int)(EnemyScore / timeGauge.maxTime * EnemyScoreTime);
			CalcEnemyScoreTime();
		}

		// The enemy score is capped at its final value and jumps to it when time runs out.
		if (timeGauge.restTime <= 0 || enemyDispScore > EnemyScore) {
			enemyDispScore = EnemyScore;
		}

		// The player's share of both scores, or 0.5 when both are 0.
		float rate = 0f;
		if (score.currentValue == 0 && enemyDispScore == 0) {
			rate = 0.5f;
		} else {
			rate = score.currentValue / (float)(enemyDispScore + score.currentValue);
		}

		// The share is clamped between 0.125 and 0.875 so that neither gauge empties.
		if (rate <= RateMin) {
			rate = RateMin;
		} else if (rate >= 1 - RateMin) {
			rate = 1 - RateMin;
		}

		// The shown share moves at RateSpeed per frame. With the default speed, crossing the full
		// range from 0.125 to 0.875 takes about 270 frames.
		if (dispRate > rate) {
			dispRate -= RateSpeed;
			if (dispRate < rate) {
				dispRate = rate;
			}
		} else if (dispRate < rate) {
			dispRate += RateSpeed;
			if (dispRate > rate) {
				dispRate = rate;
			}
		}

		// Both gauges add up to one.
		enemyGauge.fillAmount = 1 - dispRate;
		playerGauge.fillAmount = dispRate;

		enemyScoreLabel.text = enemyDispScore.ToString();
		playerScoreLabel.text = score.currentValue.ToString();

		// With the timer running, a share of 0.7 or more makes the player's cat win and 0.3 or
		// less the enemy's. With the timer stopped, both return to the start motion.
		if (!timeGauge.stop) {
			if (dispRate >= RateWin) {
				enemyCatIcon.ChangeMotion(loseMotion);
				playerCatIcon.ChangeMotion(winMotion);
			} else if (dispRate <= 1 - RateWin) {
				enemyCatIcon.ChangeMotion(winMotion);
				playerCatIcon.ChangeMotion(loseMotion);
			} else {
				enemyCatIcon.ChangeMotion(normalMotion);
				playerCatIcon.ChangeMotion(normalMotion);
			}
		} else {
			enemyCatIcon.ChangeMotion(startMotion);
			playerCatIcon.ChangeMotion(startMotion);
		}

		enemyCatIcon.SetDirection(1);
		playerCatIcon.SetDirection(-1);

		// Objects in the hide list are hidden every frame during a battle.
		for (int i = 0, length = battleInvisibleList.Count; i < length; i ++) {
			if (battleInvisibleList[i] == null) {
				continue;
			}

			battleInvisibleList[i].SetActive(false);
		}
	}

	/// <summary>
	/// EventRankingの勝利ウィンドウを表示
	/// </summary>
	void CheckWinWindow()
	{
		// Only after the result closes, and only in battles with every window part assigned.
		if (!endFlag || !BattleFlag) {
			return;
		}

		if (winWindow == null || winSprite == null || winParticleObject == null || winEnemyNameLabel == null || winPlayerNameLabel == null || winEnemyCatIcon == null || winPlayerCatIcon == null) {
			return;
		}

		winEnemyNameLabel.text = EnemyName;
		winPlayerNameLabel.text = SaveData.instance.data.userName;

		SetEnemyCat(winEnemyCatIcon);

		// The player's cat in the window uses the same number as the in-play icon.
		winPlayerCatIcon.catNo = playerCatIcon.catNo;
		winPlayerCatIcon.ChangeAtlas(winPlayerCatIcon.catNo, 0);

		// battleWin comes from SetRecord, where a tie counts as a win.
		if (battleWin) {
			winSprite.spriteName = "efect_4";
		} else {
			winSprite.spriteName = !MainManager.instance.GetLanguageIsJapanese(false) ? "efect_15" : "efect_16";
		}

		winParticleObject.SetActive(battleWin);
		winWindow.openFlag = true;
	}

	/// <summary>
	/// EventRankingの勝利ウィンドウを更新表示
	/// </summary>
	void UpdateWinWindow()
	{
		// Keeps the win window's cats in their win and lose poses every frame.
		if (!endFlag || !BattleFlag) {
			return;
		}

		if (winEnemyCatIcon == null || winPlayerCatIcon == null) {
			return;
		}

		if (battleWin) {
			winEnemyCatIcon.ChangeMotion(loseMotion);
			winPlayerCatIcon.ChangeMotion(winMotion);
		} else {
			winEnemyCatIcon.ChangeMotion(winMotion);
			winPlayerCatIcon.ChangeMotion(loseMotion);
		}

		winEnemyCatIcon.SetDirection(1);
		winPlayerCatIcon.SetDirection(-1);
	}
	#endregion

	#region hide of debug.
	/// <summary>
	/// ハンマー演出中かシャッフル演出中ならタイムゲージを止めるために true を返す
	/// </summary>
	public bool TimeGaugeStop()
	{
		// True during a hammer strike or a shuffle animation.
		return hammerAnimeFlag || shuffleAnime;
	}
	#endregion

	/// <summary>
	/// Reward attached to a stage. OpenClear grants it through GetTreasure, and on old map events a
	/// cat reward becomes the stage cat.
	/// </summary>
	[System.Serializable]
	public class StageTreasureItem
	{
		public BuyDiamondWindow.Category category;
		public int itemId;
		public int itemNum;

		public StageTreasureItem(BuyDiamondWindow.Category category, int itemId, int itemNum)
		{
			this.category = category;
			this.itemId = itemId;
			this.itemNum = itemNum;
		}
	}

	/// <summary>
	/// Rare cat candidate built by InitSpecialCat.
	/// </summary>
	public class SpecialCat
	{
		public int catNo;
		public bool continueCatFlag;
		/// <summary>
		/// stageNo is the minimum stage for the cat to appear, and percentage is its chance out of
		/// 100.
		/// </summary>
		public int stageNo;
		public int percentage;

		public SpecialCat(int catNo, bool continueCatFlag, int stageNo, int percentage)
		{
			this.catNo = catNo;
			this.continueCatFlag = continueCatFlag;
			this.stageNo = stageNo;
			this.percentage = percentage;
		}
	}
}
