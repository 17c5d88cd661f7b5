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
			int index = couplingCatList.IndexOf( null );
			if( index >= 0 ) couplingCatList[index] = icon;
		}

		public void RemoveCouplingCatArray( CatIcon icon ){
			int index = couplingCatList.IndexOf( icon );
			if( index >= 0 ) couplingCatList[index] = null;
		}

		// ハートの鼓動
		public void UpdateHeartScale(){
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

	const string DressTutorialKey = "DressTutorialStep";
	const string CatOpenURL = "http://api.example:8080/jewels12web/rest/cat/openCat";

	public CatSelectWindow catSelectWindow = new CatSelectWindow();
	public CatStatusWindowHolder catStatusWindow = new CatStatusWindowHolder();
	public CatManager homeCat;					// ケージに表示中のねこ
	public MessageWindow descriptionWindow;		// ねこの説明
	public GameObject descriptionButtons;		// 説明ウィンドウの購入ボタン
	public GameObject achieveNewSprite;			// 受け取れる実績があるときのマーク
	public List<GameObject> dressFingerList = new List<GameObject>();	// 着せ替えチュートリアルの指(段階順)

	void Start(){
		// 着せ替えガチャのルーレットをサーバーから読み込む(失敗したら組み込みのまま)
		GachaTest.LoadCollectionRoulette();
		if( homeCat != null ) homeCat.ChangeCatCage();
		ShowDressFinger( PlayerPrefs.GetInt( DressTutorialKey, 0 ) );
		CheckAchieve();
	}

	void Update(){
		catSelectWindow.UpdateHeartScale();

		if( CheckAchieveCatCapacityFlag ){
			CheckAchieveCatCapacityFlag = false;
			CheckAchieve();
		}
	}

	void CheckAchieve(){
		if( achieveNewSprite != null ){
			achieveNewSprite.SetActive( AchieveManager.CheckAchieveClear() );
		}
	}

	/// <summary>ケージのねこをシャッフルして返す(num > 0 ならその数まで)</summary>
	public static List<Tbl_User_Item> GetCageCatsShuffle( int num ){
		List<Tbl_User_Item> list = new List<Tbl_User_Item>( SaveData.instance.tbl_user_catList );
		for( int i = list.Count - 1; i > 0; i-- ){
			int j = Random.Range( 0, i + 1 );
			Tbl_User_Item tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
		if( 0 < num && num < list.Count ){
			list.RemoveRange( num, list.Count - num );
		}
		return list;
	}

	/// <summary>表示するねこを変える。変わったらtrue</summary>
	public bool ChangeCatAtlas( int catNo, int identityNo, float scale ){
		if( SaveData.instance.data.homeCatNo == catNo && SaveData.instance.data.homeCatIdentityNo == identityNo ){
			return false;
		}
		SaveData.instance.data.homeCatNo = catNo;
		SaveData.instance.data.homeCatIdentityNo = identityNo;
		SaveData.instance.Save();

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
		if( PlayerPrefs.GetInt( DressTutorialKey, 0 ) < 0 ) return;
		PlayerPrefs.SetInt( DressTutorialKey, step );
		PlayerPrefs.Save();
		ShowDressFinger( step );
	}

	/// <summary>着せ替えたら着せ替えチュートリアル終了</summary>
	public void EndDressTutorial( int itemNo ){
		if( PlayerPrefs.GetInt( DressTutorialKey, 0 ) < 0 ) return;
		Debug.Log( "EndDressTutorial itemNo:" + itemNo );
		PlayerPrefs.SetInt( DressTutorialKey, -1 );
		PlayerPrefs.Save();
		ShowDressFinger( -1 );
	}

	void ShowDressFinger( int step ){
		for( int i = 0; i < dressFingerList.Count; i++ ){
			dressFingerList[i].SetActive( i == step );
		}
	}
}
