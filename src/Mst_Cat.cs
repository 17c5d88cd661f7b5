/// <summary>
/// ネコマスタの 1 行（Data/mst_cat.csv）
/// </summary>
public class Mst_Cat
{
	public int id;
	public int image_id;
	// 出現ステージ。負の値は交換（StageManager.CatPlacement）とレア（-4 ステージ, -5 コンティニュー）
	public int stage_no;
	// 取得条件（1 = 無条件, 2 = 残り手数が値以上, -1 = なし）。レアネコでは 1 が最低ステージ、値が出現率（%）
	public int condition_patterns1;
	public int condition_patterns1_value;
	public int condition_patterns2;
	public int condition_patterns2_value;
	public int condition_patterns3;
	public int condition_patterns3_value;
	public string description;
	public string description_en;
}
