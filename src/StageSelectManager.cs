/// <summary>
/// ステージ選択
/// </summary>
public class StageSelectManager
{
	// ステージ選択の開始時に Ready ウィンドウを開く
	public static bool ReadyWindowStartOpen;
}
