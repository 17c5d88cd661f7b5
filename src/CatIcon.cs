/*
 * Drives one cat icon in a cat selection list. Each frame it disables drag-scrolling while the cat
 * status window is open, sizes the heart from a recorded base scale, and greys unlocked cats below
 * scale 1 in coupling mode. SelectCat routes a tap by state: locked cats show a description or
 * purchase prompt, exchanging cats start communication, coupling mode toggles the cat in a
 * two-slot list, and other cats change the displayed cat.
 */
using UnityEngine;

public class CatIcon : MonoBehaviour {
	public CageManager cageManager;
	public CatManager catManager;
	public UIDragScrollView dragContents;
	public UISprite iconSprite;
	public UISprite checkSprite;
	public UISprite heartSprite;
	public UISprite lockSprite;
	public UISprite babySprite;
	public UISprite loveSprite;
	public UILabel nameLabel;
	public int useFlag;
	/// <summary>
	/// Recorded in Start, which Unity runs before the first Update; Update adds the select window's
	/// heartScale to it each frame, so the offset never accumulates.
	/// </summary>
	public Vector3 defaultHeartScale;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		// ハートのデフォルトScaleを記録
		defaultHeartScale = heartSprite.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if( cageManager ){
			dragContents.enabled = !cageManager.catStatusWindow.catStatusWindow.openFlag;
		}else{
			dragContents.enabled = false;
		}		
		
		if( heartSprite.gameObject.activeSelf ){
			heartSprite.transform.localScale = defaultHeartScale + cageManager.catSelectWindow.heartScale;
		}
		
		// Locked icons keep their current color; only unlocked icons are recolored.
		if( !lockSprite.gameObject.activeSelf ){
			// 離乳食選択中の場合はスケール1以下のねこは色を変える
			if( cageManager.catSelectWindow.couplingFlag && catManager.scale < 1.0f ){
				iconSprite.color = Color.grey;
			}else{
				iconSprite.color = Color.white;
			}
		}
	}
	
	public void SelectCat(){
		// Taps are ignored while the status window is open, matching the drag disable in Update.
		if( cageManager && cageManager.catStatusWindow.catStatusWindow.openFlag ) return;
	
		if( lockSprite.gameObject.activeSelf ){
			string desc = string.Empty;
			
			// ロックされていたら説明文を取得
			Mst_Cat catData = SaveData.instance.SearchCat( catManager.catNo );
			if( catData == null ){
				return;
			}
			
			if( MainManager.instance.GetLanguageIsJapanese(false) ){
				desc = catData.description;
			}else{
				desc = catData.description_en;
			}
			
			if( catData.stage_no == (int)StageManager.CatPlacement.SelectExchange ){
				if( cageManager.catSelectWindow.catBuyButton!=null ){
					// Enum names are built from the cat number, e.g. catNo 5 parses "cat5";
					// Enum.Parse throws if no such member exists.
					cageManager.catSelectWindow.catBuyButton.BillingProductId = (Cross.Android.BillingProductId)System.Enum.Parse(typeof(Cross.Android.BillingProductId),"cat"+catManager.catNo);	// CatBuyButtonに該当ねこの情報を設定
					cageManager.catSelectWindow.diamondButton.itemType = (BuyDiamondButton.ItemType)System.Enum.Parse(typeof(BuyDiamondButton.ItemType),"Cat"+catManager.catNo);	// DiamondButtonに該当ねこの情報を設定
				}
				cageManager.catSelectWindow.valueLabel.text = MainManager.instance.GetLanguageIsJapanese(true)? "￥99" : "＄0.99";
				cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(true)? "にゃんこと交換しますか？" : "Buy new cat?", true);
			}else{
				cageManager.DispCatOpenDescription( desc, false );
			}
			
		}else if( useFlag == (int)CatManager.UseFlag.Exchanging ){
			// 交換中
			cageManager.CatOpenCommunication( catManager.catNo, catManager.identityNo, (int)(catManager.scale*100.0f) );
		}else{
			if( cageManager.catSelectWindow.couplingFlag ){
				// 離乳食モード中
				// スケール1以下のねこが子供以上との配合を阻止
				if( catManager.scale < 1.0f ) return;
			
				// ハートを表示する場合は配列にAdd
				if( heartSprite.gameObject.activeSelf ){
					// 既に表示してたら消す&配列から削除
					cageManager.catSelectWindow.RemoveCouplingCatArray( this );
					heartSprite.gameObject.SetActive( false );
				}else{
					// Either empty slot allows adding; with both filled, the two-cat limit message
					// is shown instead.
					if( cageManager.catSelectWindow.couplingCatList[0]==null || cageManager.catSelectWindow.couplingCatList[1]==null ){
						// 配列に空きがあったら表示&配列へ
						heartSprite.gameObject.SetActive( true );
						cageManager.catSelectWindow.AddCouplingCatArray( this );
					}else{
						// 空きがなかったら選択不可の説明文を表示する
						cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(false)? "二匹までだよ！" : "Up to two cats!", false);
					}
				}
			}else if( useFlag == (int)CatManager.UseFlag.Mixed || useFlag == (int)CatManager.UseFlag.Mixing ){
				// ミックス中みたいな説明を出す
				cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(false)? "ミックス中だよ！" : "Coupling!", false);
			}else{
				// A true result flags the user's home info for update.
				if( cageManager.ChangeCatAtlas( catManager.catNo, catManager.identityNo, catManager.scale ) ){
					MainManager.instance.updateUserOuchiInfo = true;					
				}
			}
		}
	}
}
