/*
 * Static access to the selected mode, world and stage numbers kept in StageData, to the stage
 * table, and to the star list of the current mode. Only Difficult uses the difficult list; Normal
 * and Event1 both use data.stageStars.
 */
using System.Collections.Generic;

/// <summary>
/// 選択中のモード・ワールド・ステージとステージデータの参照
/// </summary>
public class WorldManager
{
	public enum Mode
	{
		Normal,
		Difficult,
		Event1,
	}

	public static Mode worldMode = Mode.Normal;
	public static bool DebugUser = false;

	public static int GetStageNumber()
	{
		return StageData.stageNumber;
	}

	public static void SetStageNumber(int stageNumber)
	{
		StageData.stageNumber = stageNumber;
	}

	public static int GetWorldNumber()
	{
		return StageData.worldNumber;
	}

	public static void SetWorldNumber(int worldNumber)
	{
		StageData.worldNumber = worldNumber;
	}

	/// <summary>
	/// ステージデータの 1 項目（row は 0 から）
	/// </summary>
	public static string GetStageData(int row, StageData.DataOffset offset)
	{
		// row is the stage number minus one; a row out of range throws.
		return StageData.line[row, (int)offset];
	}

	public static int GetStageTotal()
	{
		return StageData.line.GetLength(0);
	}

	/// <summary>
	/// 現在のモードの星リスト（通常 = data.stageStars, 裏 = stageStarsData.difficult）
	/// </summary>
	public static List<int> GetStageStars()
	{
		if (worldMode == Mode.Difficult) {
			return SaveData.instance.stageStarsData.difficult;
		}
		return SaveData.instance.data.stageStars;
	}

	/// <summary>
	/// 星の保存数 = クリア済みステージ数
	/// </summary>
	public static int GetStageStarsCount()
	{
		return GetStageStars().Count;
	}

	/// <summary>
	/// 作り直した星リストを現在のモードに入れて保存
	/// </summary>
	public static void SaveStarData(List<int> list, int stageNumber, int starTotal)
	{
		// The given list replaces the mode's list first. StageSave then applies its rules to that
		// list and saves when it accepts the stage.
		if (worldMode == Mode.Difficult) {
			SaveData.instance.stageStarsData.difficult = list;
		} else {
			SaveData.instance.data.stageStars = list;
		}
		SaveData.instance.StageSave(worldMode == Mode.Difficult ? 1 : 0, stageNumber, starTotal);
	}

	/// <summary>
	/// サーバーのログに送るステージ番号（通常 1-, 裏 1001-, イベント 2001-）
	/// </summary>
	public static int GetStageNumberAsServer()
	{
		// Example: Difficult (1) stage 7 gives 1007, and Event1 (2) stage 3 gives 2003.
		return (int)worldMode * 1000 + GetStageNumber();
	}

	/// <summary>
	/// アナリティクスの画面名
	/// </summary>
	public static string GetStageName()
	{
		// Example: Normal stage 5 gives Stage5, and Difficult stage 5 gives DifficultStage5.
		return (worldMode == Mode.Normal ? string.Empty : worldMode.ToString()) + "Stage" + GetStageNumber();
	}
}
