/*
 * Shows one achievement frame per kind. For each kind, the saved id (1 before any save) picks the
 * matching entry in the static table; Start builds a frame for each entry found and stacks the
 * frames down the grid. Progress comes from SaveData and is compared with each entry's target to
 * set the frame's clear flag and its get button. When a reward is taken, InsertAchieveFrameList
 * moves that frame to the end and puts the kind's next entry in its old slot. The saved id has to
 * be advanced before that call, or the same entry is built again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveManager : MonoBehaviour
{
	public enum AchieveType
	{
		PlayTime,		// プレイ時間(時間)
		StageClear,		// ステージクリア回数
		CatCapacity,	// ねこの定員
		/// <summary>
		/// Max counts the kinds and is not one itself; the loops stop before it, and the save key
		/// uses each kind's int value.
		/// </summary>
		Max,
	}

	[System.Serializable]
	public class Achieve
	{
		public AchieveType achieveType;
		public int id;						// 種類ごとの番号(1から)
		public int conditionNum;			// 目標
		public BuyDiamondWindow.Category itemCategory;	// 報酬
		public int itemId;
		public int itemNum;

		public Achieve( AchieveType achieveType, int id, int conditionNum, BuyDiamondWindow.Category itemCategory, int itemId, int itemNum )
		{
			this.achieveType = achieveType;
			this.id = id;
			this.conditionNum = conditionNum;
			this.itemCategory = itemCategory;
			this.itemId = itemId;
			this.itemNum = itemNum;
		}
	}

	// 実績一覧
	public static readonly List<Achieve> achieveList = new List<Achieve>
	{
		new Achieve( AchieveType.PlayTime,    1,  1, BuyDiamondWindow.Category.Coin,    0, 100 ),
		new Achieve( AchieveType.PlayTime,    2,  5, BuyDiamondWindow.Category.Diamond, 0, 1 ),
		new Achieve( AchieveType.PlayTime,    3, 30, BuyDiamondWindow.Category.Diamond, 0, 3 ),
		new Achieve( AchieveType.StageClear,  1, 10, BuyDiamondWindow.Category.Hammer,  0, 1 ),
		new Achieve( AchieveType.StageClear,  2, 50, BuyDiamondWindow.Category.Diamond, 0, 2 ),
		new Achieve( AchieveType.CatCapacity, 1, 15, BuyDiamondWindow.Category.Diamond, 0, 1 ),
	};

	/// <summary>
	/// Prefix of the PlayerPrefs key; the kind's int value is appended, so StageClear reads
	/// "AchieveSaveId1".
	/// </summary>
	const string AchieveSaveIdKey = "AchieveSaveId";

	public MessageWindow getItemWindow;		// 報酬ウィンドウ
	public UISprite getItemSprite;			// 報酬ウィンドウの画像
	public AchieveBase framePrefab;
	public Transform frameGrid;
	public float frameSpace = 150.0f;
	public List<AchieveBase> achieveFrameList = new List<AchieveBase>();

	void Start()
	{
		for( int i = 0; i < (int)AchieveType.Max; i++ )
		{
			// If a kind's saved id is past its last entry, GetAchieve returns null and that kind
			// gets no frame.
			Achieve achieve = GetAchieve( (AchieveType)i, GetAchieveSaveId( (AchieveType)i ) );
			if( achieve != null ) achieveFrameList.Add( CreateAchieveFrame( achieve ) );
		}
		SetFramePosition();
	}

	AchieveBase CreateAchieveFrame( Achieve achieve )
	{
		AchieveBase frame = Instantiate( framePrefab );
		frame.gameObject.name = framePrefab.name + achieve.achieveType + achieve.id;
		frame.transform.parent = frameGrid;
		frame.achieveManager = this;
		frame.achieve = achieve;
		// A new frame starts neither taken nor cleared; SetAchieveFrameContents later sets
		// clearFlag from progress.
		frame.getItem = false;
		frame.clearFlag = false;
		frame.clearLabel.gameObject.SetActive( false );
		BuyDiamondWindow.SetSpriteName( frame.itemSprite, achieve.itemCategory, achieve.itemId );
		frame.gameObject.SetActive( true );
		return frame;
	}

	void SetFramePosition()
	{
		for( int i = 0; i < achieveFrameList.Count; i++ )
		{
			// Frames are stacked by list index, so with frameSpace 150 the third frame sits at y =
			// -300.
			achieveFrameList[i].transform.localPosition = new Vector3( 0.0f, -frameSpace * i, 0.0f );
		}
	}

	/// <summary>受け取った枠を最後へ、その種類の次の実績の枠をその場所へ</summary>
	public void InsertAchieveFrameList( AchieveBase frame )
	{
		// IndexOf gives -1 for a frame not in the list, and Mathf.Max below turns that into slot
		// 0.
		int index = achieveFrameList.IndexOf( frame );
		achieveFrameList.Remove( frame );
		Achieve next = GetAchieve( frame.achieve.achieveType, GetAchieveSaveId( frame.achieve.achieveType ) );
		// With the list [A, B, C] and B taken: removing B gives [A, C], the next entry B2 goes in
		// at 1, giving [A, B2, C], and B is appended, giving [A, B2, C, B].
		if( next != null ) achieveFrameList.Insert( Mathf.Max( index, 0 ), CreateAchieveFrame( next ) );
		achieveFrameList.Add( frame );
		SetFramePosition();
	}

	/// <summary>枠の表示を更新</summary>
	public void SetAchieveFrameContents( AchieveBase frame, Achieve achieve )
	{
		int value = GetAchieveValue( achieve.achieveType );
		bool japanese = MainManager.instance.GetLanguageIsJapanese( false );
		// For a PlayTime target of 5, 18000 seconds played gives a value of 5, so the frame counts
		// as cleared.
		frame.clearFlag = achieve.conditionNum <= value;
		frame.itemLabel.text = "x" + achieve.itemNum;
		frame.conditionNumLabel.text = value + "/" + achieve.conditionNum;
		switch( achieve.achieveType )
		{
		case AchieveType.PlayTime:		frame.conditionLabel.text = japanese ? "プレイ時間" : "Play time"; break;
		case AchieveType.StageClear:	frame.conditionLabel.text = japanese ? "ステージクリア" : "Stage clears"; break;
		case AchieveType.CatCapacity:	frame.conditionLabel.text = japanese ? "ねこの定員" : "Cat capacity"; break;
		}
		// The get button shows only while the target is met and the reward is not yet taken; the
		// clear label shows once it is taken.
		frame.getButton.SetActive( frame.clearFlag && !frame.getItem );
		frame.clearLabel.gameObject.SetActive( frame.getItem );
	}

	public static int GetAchieveValue( AchieveType type )
	{
		switch( type )
		{
		// Whole hours, truncated: 7199 seconds counts as 1.
		case AchieveType.PlayTime:		return (int)( SaveData.instance.data.playTime / 3600 );
		case AchieveType.StageClear:	return SaveData.instance.data.stageClearTotal;
		case AchieveType.CatCapacity:	return SaveData.instance.data.catCapacityCurrent;
		}
		return 0;
	}

	public static Achieve GetAchieve( AchieveType type, int id )
	{
		return achieveList.Find( a => a.achieveType == type && a.id == id );
	}

	public static int GetAchieveSaveId( AchieveType type )
	{
		// The default of 1 makes each kind start at its first entry.
		return PlayerPrefs.GetInt( AchieveSaveIdKey + (int)type, 1 );
	}

	/// <summary>次に出す実績の番号を保存</summary>
	public static void SetAchieveSaveId( AchieveType type, int id )
	{
		PlayerPrefs.SetInt( AchieveSaveIdKey + (int)type, id );
		PlayerPrefs.Save();
	}

	/// <summary>受け取れる実績があるか</summary>
	public static bool CheckAchieveClear()
	{
		for( int i = 0; i < (int)AchieveType.Max; i++ )
		{
			Achieve achieve = GetAchieve( (AchieveType)i, GetAchieveSaveId( (AchieveType)i ) );
			// Only each kind's current entry is checked, and the first one that is met returns
			// true.
			if( achieve != null && achieve.conditionNum <= GetAchieveValue( achieve.achieveType ) ) return true;
		}
		return false;
	}
}
