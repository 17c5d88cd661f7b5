/*
 * Shows one dress-up slot and lets the player wear or take off that item. Each frame Update reads
 * the saved value for category and itemNo, where a negative value marks the item as worn and its
 * magnitude is the count. Click writes the new state back to SaveData, then has the window rebuild
 * its list, redress its hamster and refresh its status.
 */
using UnityEngine;

public class DressUpItem : MonoBehaviour
{
	public CageManager cageManager;
	public DressUpWindow dressUpWindow;
	public HamsterAnimation hamsterAnimation;

	public DressUp.Type category;
	public int itemNo;
	public UISprite itemSprite;
	public UILabel itemNumLabel;
	public UISprite checkSprite;
	public bool useFlag;				// true: 使用, false: 非使用
	public bool haveFlag;				// true: 持ち物, false: 持ち物でない
	public int unlockLevel;
	public GameObject newSprite;

	void Update()
	{
		if( SaveData.instance == null ) return;

		int dressNum = SaveData.instance.GetDress( category, itemNo );
		// Example: -2 means worn with label x2, 3 means owned but not worn, 0 means not owned and
		// the label is empty.
		useFlag = ( dressNum <= - 1 );
		haveFlag = ( 1 <= dressNum || useFlag );

		itemSprite.gameObject.SetActive( !haveFlag );
		hamsterAnimation.gameObject.SetActive( haveFlag );
		checkSprite.gameObject.SetActive( useFlag );

		// ハムスターに服を着せる
		for( int i = 0; i < (int)DressUp.Type.Max; i++ )
		{
			DressUp.Type type = (DressUp.Type)i;
			// Only the window's base category gets this item number and every other type gets 0,
			// so the preview shows this item alone.
			hamsterAnimation.ChangeDressItemNo( type, ( type == dressUpWindow.baseCategory ? itemNo : 0 ) );
		}

		if( itemNumLabel != null )
		{
			if( dressNum == 0 ) itemNumLabel.text = string.Empty;
			else           itemNumLabel.text = "x" + ( dressNum >= 0 ? dressNum : -dressNum );
		}
	}

	bool NotRemoveItem()
	{
		return false;
	}

	void Click()
	{
		// 持ち物でない
		if( !haveFlag ) return;
		if( NotRemoveItem() && useFlag ) return;
		
		if( useFlag )
		{
			SaveData.instance.SetDress( category, itemNo, SaveData.UseFlag.Have );
		}
		else
		{
			// When the worn count has reached dressCapacity and CheckDressUse is false for this
			// category, the buy window opens instead of wearing the item.
			if( ( SaveData.instance.data.dressCapacity <= SaveData.instance.GetDressUseNum() )
				&& !( SaveData.instance.CheckDressUse( category ) ) )
			{
				dressUpWindow.dressCapacityPlusButton.OpenBuyWindow();
				return;
			}
			
			SaveData.instance.SetDress( category, itemNo, SaveData.UseFlag.Use );
			
			if( ( newSprite != null ) && newSprite.activeInHierarchy )
			{
				newSprite.SetActive( false );
				dressUpWindow.SetOldDressUpString( category );
			}
		}
		
		dressUpWindow.CreateShopitemList();
		dressUpWindow.hamsterAnimation.SetDress();
		dressUpWindow.UpdateStatus();
		
		cageManager.EndDressTutorial( itemNo );
	}
}
