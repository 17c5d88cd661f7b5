/// <summary>
/// ショップ・広告・シェアの設定
/// </summary>
public class DiamondShop
{
	// 広告グループのユーザー
	public static bool AdUserCheck = false;
	// 裏ステージはライフを使わない
	public static bool DifficultStageFree = false;
	// Facebook でシェアする
	public static bool FacebookFlag = false;
	// リザルトにシェアボタンを出す
	public static bool ResultSocialFlag = true;
	// Twitter でなく LINE でシェアする
	public static bool ResultSocialLineFlag = false;
	// クリア数がこの値 - 1 以上で広告を出す
	public static int AdDispStage = 10;
	// リザルトのフッター広告（広告グループ／その他）の数と出る確率（%）
	public static int ResultFooterAdNum = 1;
	public static int ResultFooterAdPercentage = 50;
	public static int ResultFooterNormalNum = 1;
	public static int ResultFooterNormalPercentage = 0;
	public static string ResultSocialURL = "http://app.example/android";
	public static string ResultSocialURLiOS = "http://app.example/ios";

	/// <summary>
	/// シェア先（LINE / Twitter）を選び直す
	/// </summary>
	public static void ResultSocialLineFlagRandomShuffle()
	{
		ResultSocialLineFlag = UnityEngine.Random.Range(0, 2) == 0;
	}
}
