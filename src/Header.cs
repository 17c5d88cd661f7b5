/// <summary>
/// 画面上部のヘッダー
/// </summary>
public class Header
{
	// ヘッダーの開始時に各イベントウィンドウを開く
	public static bool EventWindowStartOpen;
	/// <summary>
	/// Static, so the value outlives any one Header object and any scene load.
	/// </summary>
	public static bool WeeklyEventWindowStartOpen;
	public static bool BattleEventWindowStartOpen;
}
