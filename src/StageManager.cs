/// <summary>
/// ステージ関連の定義
/// </summary>
public class StageManager
{
	/// <summary>
	/// ネコマスタの stage_no のうちステージ番号でない値
	/// </summary>
	public enum CatPlacement
	{
		SelectExchange = -2,	// 交換で手に入るネコ
	}
}
