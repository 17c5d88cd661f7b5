/// <summary>
/// ユーザーの所持アイテム（ネコ・家具）の 1 行。セーブデータと一緒に保存される
/// </summary>
public class Tbl_User_Item
{
	// 行ごとの通し番号（ネコの個体番号）
	public int id;
	public ORMAccess.CategoryType category;
	public int item_id;
	/// <summary>
	/// Written from the scale argument of InsertDataItem and logged as user_state01.
	/// </summary>
	public int scale;
	public int param1;
	public int param2;
	public int param3;
	public int param4;
	public ORMAccess.UseFlagType use_flag;
}
