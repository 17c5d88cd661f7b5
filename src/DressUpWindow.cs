/*
 * Runs the dress-up list. On Start and on a tab change it rebuilds ten rows for the current
 * category, reapplies worn items to the preview and refreshes the capacity label and the category
 * New marks. An item is new when SaveData holds a nonzero value for it but its number is missing
 * from the category's seen string in PlayerPrefs. SetOldDressUpString rebuilds that string from
 * what is owned.
 */
using UnityEngine;
using System.Collections.Generic;

public class DressUpWindow : MonoBehaviour
{
	public const int ItemMax = 10;						// 1カテゴリのアイテム数
	/// <summary>
	/// The key is suffixed with the enum number; Face uses "OldDressUp2".
	/// </summary>
	const string OldDressUpKey = "OldDressUp";			// 見たことのあるアイテム(カテゴリごと ",1,3,")

	public CageManager cageManager;
	public BuyDiamondButton dressCapacityPlusButton;	// 着せ替え枠+1
	public DressUp.Type baseCategory;					// 表示中のカテゴリ
	public HamsterAnimation hamsterAnimation;			// プレビュー
	public DressUpItem itemPrefab;
	public Transform itemGrid;
	public float itemSpace = 120.0f;
	public UILabel capacityLabel;						// 着せ替え中の数/枠
	public List<GameObject> categoryNewList = new List<GameObject>();	// カテゴリ(DressUp.Type順)のNewマーク

	List<DressUpItem> itemList = new List<DressUpItem>();

	void Start()
	{
		CreateShopitemList();
		hamsterAnimation.SetDress();
		UpdateStatus();
	}

	/// <summary>表示中カテゴリのアイテム一覧を作り直す</summary>
	public void CreateShopitemList()
	{
		// Old rows are destroyed first so repeated rebuilds don't pile up.
		for( int i = 0; i < itemList.Count; i++ )
		{
			Destroy( itemList[i].gameObject );
		}
		itemList.Clear();

		for( int no = 1; no <= ItemMax; no++ )
		{
			DressUpItem item = Instantiate( itemPrefab );
			item.gameObject.name = itemPrefab.name + no;
			item.transform.parent = itemGrid;
			// Rows stack downward: with spacing 120, item 3 sits at y = -240.
			item.transform.localPosition = new Vector3( 0.0f, -itemSpace * ( no - 1 ), 0.0f );
			item.cageManager = cageManager;
			item.dressUpWindow = this;
			item.category = baseCategory;
			item.itemNo = no;
			if( item.newSprite != null ) item.newSprite.SetActive( IsNewItem( baseCategory, no ) );
			item.gameObject.SetActive( true );
			itemList.Add( item );
		}
	}

	/// <summary>カテゴリのタブ(category: DressUp.Typeの名前か番号): 一覧・プレビュー・状態を作り直す</summary>
	public void ChangeCategory( string category )
	{
		// Enum.Parse takes a name or a number string; an unknown name throws.
		baseCategory = (DressUp.Type)System.Enum.Parse( typeof( DressUp.Type ), category );
		CreateShopitemList();
		hamsterAnimation.SetDress();
		UpdateStatus();
	}

	/// <summary>カテゴリの持ち物を見たことにする</summary>
	public void SetOldDressUpString( DressUp.Type category )
	{
		// Commas on both sides let the ",no," lookup match whole numbers, so 1 isn't found inside
		// ",10,".
		string str = ",";
		for( int no = 1; no <= ItemMax; no++ )
		{
			if( SaveData.instance.GetDress( category, no ) != 0 ) str += no + ",";
		}
		PlayerPrefs.SetString( OldDressUpKey + (int)category, str );
		PlayerPrefs.Save();
	}

	bool IsNewItem( DressUp.Type category, int no )
	{
		return SaveData.instance.GetDress( category, no ) != 0
			&& !PlayerPrefs.GetString( OldDressUpKey + (int)category, "," ).Contains( "," + no + "," );
	}

	/// <summary>着せ替え枠とカテゴリのNewマークを更新</summary>
	public void UpdateStatus()
	{
		capacityLabel.text = SaveData.instance.GetDressUseNum() + "/" + SaveData.instance.data.dressCapacity;

		for( int i = 0; i < categoryNewList.Count; i++ )
		{
			bool isNew = false;
			for( int no = 1; no <= ItemMax; no++ )
			{
				// The categoryNewList index is read as a DressUp.Type value.
				isNew |= IsNewItem( (DressUp.Type)i, no );
			}
			categoryNewList[i].SetActive( isNew );
		}
	}
}
