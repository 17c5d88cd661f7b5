/// <summary>
/// ステージマップ
/// </summary>
public class StageMapManager
{
	public class StageMap
	{
		// マップ 1 枚のステージ数
		public int stageMax = 20;
	}

	/// <summary>
	/// Shared static map with 20 stages per map unless code replaces it.
	/// </summary>
	public static StageMap CurrentStageMap = new StageMap();
	// マップが次のステージを自動で開く
	public static bool autoNextStageOpen = true;
	// 次にマップを開いたとき次のステージへ移動する演出をする
	public static bool nextStageMotion;

	/// <summary>
	/// Only sets the flag; nothing here clears it.
	/// </summary>
	public static void SetNextStageMotion()
	{
		nextStageMotion = true;
	}
}
