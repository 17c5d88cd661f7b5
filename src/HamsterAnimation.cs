/*
 * Shows the hamster preview: one sprite per dress category, hidden for item 0, and an animator
 * state named after the motion.
 */
using UnityEngine;
using System.Collections.Generic;

public class HamsterAnimation : MonoBehaviour
{
	public Animator animator;
	public List<UISprite> dressSpriteList = new List<UISprite>();	// 着せ替えの画像(DressUp.Type順)
	public CatManager.MotionType motionType;

	/// <summary>カテゴリに着せるアイテム(0 = なし)</summary>
	public void ChangeDressItemNo( DressUp.Type type, int itemNo )
	{
		UISprite sprite = dressSpriteList[(int)type];
		sprite.gameObject.SetActive( itemNo != 0 );
		// Body item 3 gives "dress_1_3".
		if( itemNo != 0 ) sprite.spriteName = "dress_" + (int)type + "_" + itemNo;
	}

	public void ChangeMotion( CatManager.MotionType type )
	{
		motionType = type;
		if( animator != null ) animator.Play( type.ToString(), 0, 0.0f );
	}

	/// <summary>着せ替え中のアイテムを着せる</summary>
	public void SetDress()
	{
		for( int i = 0; i < (int)DressUp.Type.Max; i++ )
		{
			DressUp.Type type = (DressUp.Type)i;
			int useNo = 0;
			for( int no = 1; no <= DressUpWindow.ItemMax; no++ )
			{
				// A negative value marks the worn item; if several are negative the highest number
				// wins, and none leaves 0 (bare).
				if( SaveData.instance.GetDress( type, no ) < 0 ) useNo = no;
			}
			ChangeDressItemNo( type, useNo );
		}
	}
}
