/*
 * Runs the cage screen. On Start it starts the roulette load, builds an icon for each owned cat
 * plus locked icons for unowned first-stage and exchange cats, shows the home cat, restores the
 * dress tutorial finger and refreshes the achievement mark. Each frame it pulses the heart offset
 * that coupling icons read, and it rechecks achievements when the static flag is raised from
 * outside. The nested select window holds the coupling slots and writes them to SaveData on every
 * add or remove call. The home-cat choice, the tutorial step and the exchange notice persist
 * through SaveData, PlayerPrefs and a JSON request.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class CageManager : MonoBehaviour {

	/// <summary>ねこ選択ウィンドウ</summary>
	[System.Serializable]
	public class CatSelectWindow {
		public Cross.Android.BillingControllerCustom catBuyButton;	// 交換ねこの課金ボタン
		public BuyDiamondButton diamondButton;						// 交換ねこのダイヤボタン
		public UILabel valueLabel;									// 価格
		public bool couplingFlag;									// 離乳食(配合)選択中
		public List<CatIcon> couplingCatList = new List<CatIcon>{ null, null };	// 配合するねこ(二匹まで、null = 空き)
		public Vector3 heartScale;									// 表示中の全ハートに足すScale
		const float HeartPulseSize = 0.1f;
		const float HeartPulseSpeed = 4.0f;

		public void AddCouplingCatArray( CatIcon icon ){
			// IndexOf(null) picks the first empty slot; when every slot is taken the icon is
			// dropped, but the save still runs.
			int index = couplingCatList.IndexOf( null );
			if( index >= 0 ) couplingCatList[index] = icon;
			SaveCouplingCat();
		}

		public void RemoveCouplingCatArray( CatIcon icon ){
			// Only the first matching slot is cleared; an icon that isn't listed changes nothing,
			// yet the save still runs.
			int index = couplingCatList.IndexOf( icon );
			if( index >= 0 ) couplingCatList[index] = null;
			SaveCouplingCat();
		}

		// 選んだねこはSaveDataの配合するねこ(時間短縮の購入ログに載る)
		void SaveCouplingCat(){
			// Null slots are dropped, so SaveData gets only the chosen cats, in slot order.
			SaveData.instance.couplingCatList = couplingCatList.FindAll( icon => icon != null ).ConvertAll( icon => new SaveData.CouplingCat{ catNo = icon.catManager.catNo } );
			SaveData.instance.Save();
		}

		// ハートの鼓動
		public void UpdateHeartScale(){
			// The offset swings between -0.1 and +0.1, about 0.64 times a second (4 rad/s ÷ 2π).
			float s = Mathf.Sin( Time.time * HeartPulseSpeed ) * HeartPulseSize;
			heartScale = new Vector3( s, s, 0.0f );
		}
	}

	[System.Serializable]
	public class CatStatusWindowHolder {
		public MessageWindow catStatusWindow;		// 開いている間はアイコンのタップ・ドラッグ不可
	}

	// ケージでねこの定員を買ったら実績を確認し直す
	public static bool CheckAchieveCatCapacityFlag = false;

	/// <summary>
	/// Stored step: 0 and up indexes dressFingerList, and -1 marks the tutorial finished.
	/// </summary>
	const string DressTutorialKey = "DressTutorialStep";
	const string CatOpenURL = "http://api.example:8080/jewels12web/rest/cat/openCat";

	public CatSelectWindow catSelectWindow = new CatSelectWindow();
	public CatStatusWindowHolder catStatusWindow = new CatStatusWindowHolder();
	public CatManager homeCat;					// ケージに表示中のねこ
	public CatIcon catIconPrefab;				// ねこアイコンの元(非表示、同じ親に並べる)
	public MessageWindow descriptionWindow;		// ねこの説明
	public GameObject descriptionButtons;		// 説明ウィンドウの購入ボタン
	public GameObject achieveNewSprite;			// 受け取れる実績があるときのマーク
	public List<GameObject> dressFingerList = new List<GameObject>();	// 着せ替えチュートリアルの指(段階順)

	void Start(){
		// 着せ替えガチャのルーレットをサーバーから読み込む(失敗したら組み込みのまま)
		GachaTest.LoadCollectionRoulette();
		CreateCatIconList();
		if( homeCat != null ) homeCat.ChangeCatCage();
		ShowDressFinger( PlayerPrefs.GetInt( DressTutorialKey, 0 ) );
		CheckAchieve();
	}

	void Update(){
		catSelectWindow.UpdateHeartScale();

		if( CheckAchieveCatCapacityFlag ){
			// Cleared before the check, so one raise gives one recheck on the next frame.
			CheckAchieveCatCapacityFlag = false;
			CheckAchieve();
		}
	}

	/// <summary>離乳食(配合)モードボタン: 入る・出る。出たら選んだねこを外してハートを消す</summary>
	public void ChangeCouplingMode(){
		// Entering only flips the flag; leaving empties every chosen slot and hides its heart.
		catSelectWindow.couplingFlag = !catSelectWindow.couplingFlag;
		if( catSelectWindow.couplingFlag ) return;
		// FindAll returns a new list, so RemoveCouplingCatArray can null slots during this loop.
		foreach( CatIcon icon in catSelectWindow.couplingCatList.FindAll( c => c != null ) ){
			catSelectWindow.RemoveCouplingCatArray( icon );
			icon.heartSprite.gameObject.SetActive( false );
		}
	}

	/// <summary>持っているねこ、まだいない最初のステージのねこ(1～4)と交換ねこのアイコンを作る</summary>
	void CreateCatIconList(){
		List<Tbl_User_Item> owned = SaveData.instance.tbl_user_catList;
		foreach( Tbl_User_Item item in owned ){
			// scaleは%で、0は未設定(1倍)
			CreateCatIcon( "CatIcon" + item.item_id + "_" + item.id, item.item_id, item.id, item.scale > 0 ? item.scale / 100.0f : 1.0f, (int)item.use_flag, false );
		}
		foreach( Mst_Cat cat in SaveData.instance.mst_catList ){
			// Cats 1–4 and exchange-placement cats get a locked icon only when no owned item has
			// their id; owning cat 3 suppresses locked icon 3.
			if( ( cat.id <= 4 || cat.stage_no == (int)StageManager.CatPlacement.SelectExchange ) && !owned.Exists( item => item.item_id == cat.id ) ){
				CreateCatIcon( "CatIcon" + cat.id, cat.id, 0, 1.0f, 0, true );
			}
		}
	}

	void CreateCatIcon( string name, int catNo, int identityNo, float scale, int useFlag, bool locked ){
		CatIcon icon = Instantiate( catIconPrefab );
		icon.gameObject.name = name;
		icon.cageManager = this;
		icon.catManager.catNo = catNo;
		icon.catManager.identityNo = identityNo;
		icon.catManager.scale = scale;
		// Written to both the icon and its cat manager so the two agree.
		icon.catManager.useFlag = icon.useFlag = useFlag;
		// Icon art is kind 1; cat 7 gives "cat007_1".
		icon.iconSprite.spriteName = CatManager.GetImageName( catNo, 1 );
		icon.lockSprite.gameObject.SetActive( locked );
		icon.heartSprite.gameObject.SetActive( false );
		icon.gameObject.SetActive( true );
	}

	void CheckAchieve(){
		if( achieveNewSprite != null ){
			achieveNewSprite.SetActive( AchieveManager.CheckAchieveClear() );
		}
	}

	/// <summary>ケージのねこをシャッフルして返す(num > 0 ならその数まで)</summary>
	public static List<Tbl_User_Item> GetCageCatsShuffle( int num ){
		// The list is copied so the shuffle doesn't reorder SaveData's list.
		List<Tbl_User_Item> list = new List<Tbl_User_Item>( SaveData.instance.tbl_user_catList );
		for( int i = list.Count - 1; i > 0; i-- ){
			// The int Random.Range excludes its max, so j runs over 0..i inclusive, as
			// Fisher–Yates needs.
			int j = Random.Range( 0, i + 1 );
			Tbl_User_Item tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
		// A num of 0 or below, or one not smaller than the count, returns the whole list; 5 cats
		// with num 2 keeps the first two.
		if( 0 < num && num < list.Count ){
			list.RemoveRange( num, list.Count - num );
		}
		return list;
	}

	/// <summary>表示するねこを変える。変わったらtrue</summary>
	public bool ChangeCatAtlas( int catNo, int identityNo, float scale ){
		// The same number and identity means there is nothing to save or redraw.
		if( SaveData.instance.data.homeCatNo == catNo && SaveData.instance.data.homeCatIdentityNo == identityNo ){
			return false;
		}
		SaveData.instance.data.homeCatNo = catNo;
		SaveData.instance.data.homeCatIdentityNo = identityNo;
		SaveData.instance.Save();

		// The choice is saved even when no home cat is shown.
		if( homeCat != null ){
			homeCat.ChangeAtlas( catNo, identityNo );
			homeCat.scale = scale;
			homeCat.SetDefaultScale();
		}
		return true;
	}

	/// <summary>交換中のねこをサーバーに送る</summary>
	public void CatOpenCommunication( int catNo, int identityNo, int scale ){
		JsonOperation json = JsonManager.Create( CatOpenURL,
			"device_id", Global.deviceId,
			"cat_no", catNo.ToString(),
			"identity_no", identityNo.ToString(),
			"scale", scale.ToString() );
		// Started without waiting; no response is read here.
		json.Start();
	}

	/// <summary>説明文を表示(buttonFlag: 購入ボタンを出す)</summary>
	public void DispCatOpenDescription( string text, bool buttonFlag ){
		descriptionWindow.text = text;
		if( descriptionButtons != null ){
			descriptionButtons.SetActive( buttonFlag );
		}
		descriptionWindow.Open();
	}

	/// <summary>着せ替えチュートリアルの指を段階stepへ(終了後は出さない)</summary>
	public void SetDressFinger( int step ){
		// Once finished (-1), later steps can't reopen the tutorial.
		if( PlayerPrefs.GetInt( DressTutorialKey, 0 ) < 0 ) return;
		PlayerPrefs.SetInt( DressTutorialKey, step );
		PlayerPrefs.Save();
		ShowDressFinger( step );
	}

	/// <summary>着せ替えたら着せ替えチュートリアル終了</summary>
	public void EndDressTutorial( int itemNo ){
		if( PlayerPrefs.GetInt( DressTutorialKey, 0 ) < 0 ) return;
		// itemNo is only logged.
		Debug.Log( "EndDressTutorial itemNo:" + itemNo );
		PlayerPrefs.SetInt( DressTutorialKey, -1 );
		PlayerPrefs.Save();
		ShowDressFinger( -1 );
	}

	void ShowDressFinger( int step ){
		for( int i = 0; i < dressFingerList.Count; i++ ){
			// At most one finger matches step; -1 or an out-of-range step hides them all.
			dressFingerList[i].SetActive( i == step );
		}
	}
}
