/*
 * In-memory item store with two modes. The user constructor wraps the item list that SaveData
 * saves, and the master constructor parses the cat master CSV into Mst_Cat rows. Lookups return
 * the first match or null, or all matches. InsertDataItem appends a row with a fresh id and saves
 * through SaveData.instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// アイテム DB のアクセス。ユーザー行（所持アイテム、セーブデータに保存）とマスタ行（同梱のネコマスタ）
/// </summary>
public class ORMAccess
{
	public enum CategoryType
	{
		None,
		Cat,
		Bed,
		Bowl,
		Board,
		Floor,
		Curtain,
		Food,
		Wall,
		Window,
		Mat,
		Dangle,
		Toy,
		Ball,
		Stand,
		Sofa,
		Slide,
	}

	public enum UseFlagType
	{
		Waiting,
	}

	public const string MstCatFile = "Data/mst_cat.csv";

	// DB が開いていれば null 以外（読み込んだ行のリスト）
	public object dbManager;
	public List<Tbl_User_Item> userItemList = new List<Tbl_User_Item>();
	public List<Mst_Cat> mstCatList = new List<Mst_Cat>();

	/// <summary>
	/// ユーザー行の DB（行はセーブデータが持つ）
	/// </summary>
	public ORMAccess(List<Tbl_User_Item> userItems)
	{
		// The list is kept by reference, so rows added here are the ones SaveData.Save writes.
		userItemList = userItems;
		dbManager = userItemList;
	}

	/// <summary>
	/// マスタの DB（同梱のネコマスタを読み込む）
	/// </summary>
	public ORMAccess(string mstCatPath)
	{
		// Each row needs at least 11 columns. int.Parse throws on a non-number, so the file can
		// hold no header line.
		foreach (string[] c in gamesys.Csv.Parse(File.ReadAllText(mstCatPath))) {
			Mst_Cat cat = new Mst_Cat();
			cat.id = int.Parse(c[0]);
			cat.image_id = int.Parse(c[1]);
			cat.stage_no = int.Parse(c[2]);
			cat.condition_patterns1 = int.Parse(c[3]);
			cat.condition_patterns1_value = int.Parse(c[4]);
			cat.condition_patterns2 = int.Parse(c[5]);
			cat.condition_patterns2_value = int.Parse(c[6]);
			cat.condition_patterns3 = int.Parse(c[7]);
			cat.condition_patterns3_value = int.Parse(c[8]);
			cat.description = c[9];
			cat.description_en = c[10];
			mstCatList.Add(cat);
		}
		dbManager = mstCatList;
	}

	public Mst_Cat GetMstCat(int id)
	{
		return mstCatList.Find(c => c.id == id);
	}

	/// <summary>
	/// そのステージに配置されたネコ（なければ null）
	/// </summary>
	public Mst_Cat GetMstCatStageCondition(int stageNo)
	{
		// When several rows share a stage, Find returns the first one in file order.
		return mstCatList.Find(c => c.stage_no == stageNo);
	}

	/// <summary>
	/// 配置コードが一致するネコすべて（-4 レアネコ, -5 コンティニューネコ）
	/// </summary>
	public List<Mst_Cat> GetMstCatStageConditionAll(int stageNo)
	{
		return mstCatList.FindAll(c => c.stage_no == stageNo);
	}

	public List<Tbl_User_Item> GetDataItemList(CategoryType category)
	{
		return userItemList.FindAll(r => r.category == category);
	}

	/// <summary>
	/// 所持アイテム 1 行（identityNo 0 = どの個体でも）、なければ null
	/// </summary>
	public Tbl_User_Item GetDataItemOne(CategoryType category, int itemId, int identityNo)
	{
		// Example: identityNo 0 matches any row with that category and item, while 3 matches only
		// the row whose id is 3.
		return userItemList.Find(r => r.category == category && r.item_id == itemId && (identityNo == 0 || r.id == identityNo));
	}

	/// <summary>
	/// 所持アイテムを追加して保存する。戻り値は追加後のそのアイテムの所持数
	/// </summary>
	public int InsertDataItem(CategoryType category, int itemId, int scale, int param1, int param2, int param3, int param4, UseFlagType useFlag)
	{
		Tbl_User_Item row = new Tbl_User_Item();
		// The new id is one past the largest: ids 1 and 4 give 5, and an empty list gives 1. Gaps
		// are not reused.
		row.id = 1;
		foreach (Tbl_User_Item r in userItemList) {
			row.id = Mathf.Max(row.id, r.id + 1);
		}
		row.category = category;
		row.item_id = itemId;
		row.scale = scale;
		row.param1 = param1;
		row.param2 = param2;
		row.param3 = param3;
		row.param4 = param4;
		row.use_flag = useFlag;
		userItemList.Add(row);

		if (SaveData.instance != null) {
			SaveData.instance.Save();
		}
		// Counts rows with the same category and item, the new one included: two already held plus
		// this one gives 3.
		return userItemList.FindAll(r => r.category == category && r.item_id == itemId).Count;
	}
}
