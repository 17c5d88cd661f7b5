using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The other half of StageData: the column names of a stage row and the shipped stage rows.
/// </summary>
public partial class StageData
{
	/// <summary>
	/// ステージデータの列（line[stage - 1, (int)offset]）
	/// </summary>
	public enum DataOffset
	{
		TouchTotal,		// 手数（0 = 手数制限なし）
		ScoreTotal,		// クリアに必要なスコア（0 = スコア条件なし）
		Star1,			// 星 2 つのスコア
		Star2,			// 星 3 つのスコア
		TimeTotal,		// 制限時間（秒、0 = 時間制限なし）
		ColorTotal,		// 盤面のブロックの色数（3 - 6）
		Num1,			// 色ごとの消去目標（Num1 + i が i 番目の色）
		Num2,
		Num3,
		Num4,
		Num5,
		Num6,
	}

	public static bool EndlessEventFlag
	{
		get { return endlessEventFlag; }
		set { endlessEventFlag = value; }
	}

	public static bool OldMapEventFlag
	{
		get { return oldMapEventFlag; }
		set { oldMapEventFlag = value; }
	}

	static StageData()
	{
		data = new string[] {
			// 手数, スコア, 星2, 星3, 時間, 色数, 色1, 色2, 色3, 色4, 色5, 色6
			"15,    0, 1500, 3000,  0, 4,  8,  8,  0,  0,  0,  0",
			"15, 1000, 2000, 3500,  0, 4,  0,  0,  0,  0,  0,  0",
			"20,    0, 2000, 4000,  0, 4, 10, 10, 10,  0,  0,  0",
			" 0, 1500, 3000, 5000, 60, 4,  0,  0,  0,  0,  0,  0",
			"20, 1500, 3000, 5000,  0, 5,  8,  8,  8,  8,  0,  0",
			"20,    0, 2500, 5000,  0, 5, 15, 15,  0,  0,  0,  0",
			" 0, 2500, 4000, 6000, 60, 5,  0,  0,  0,  0,  0,  0",
			"25,    0, 3000, 6000,  0, 5, 10, 10, 10, 10, 10,  0",
			"25, 3000, 4500, 6500,  0, 5,  0,  0, 12, 12,  0,  0",
			"20,    0, 3000, 6000,  0, 5, 15,  0, 15,  0, 15,  0",
			"25, 3500, 5000, 7000,  0, 5,  0,  0,  0,  0,  0,  0",
			"25,    0, 3500, 6500,  0, 6, 10, 10, 10, 10, 10, 10",
			"30, 4000, 5500, 7500,  0, 6, 12,  0,  0, 12,  0,  0",
			"25,    0, 4000, 7000,  0, 6, 20, 20,  0,  0,  0,  0",
			"30, 4500, 6000, 8000,  0, 6,  0,  0,  0,  0,  0,  0",
			"30,    0, 4500, 7500,  0, 6, 12, 12, 12, 12, 12, 12",
			"30, 5000, 6500, 8500,  0, 6,  0, 15,  0, 15,  0,  0",
			"25,    0, 5000, 8000,  0, 6, 25,  0,  0,  0, 25,  0",
			"30, 5500, 7000, 9000,  0, 6, 10, 10, 10,  0,  0,  0",
			"35,    0, 5500, 9000,  0, 6, 15, 15, 15, 15, 15, 15",
		};

		List<string[]> rows = gamesys.Csv.Parse(string.Join("\n", data));
		line = new string[rows.Count, (int)DataOffset.Num6 + 1];
		for (int y = 0; y < rows.Count; y++) {
			for (int x = 0; x < rows[y].Length; x++) {
				line[y, x] = rows[y][x];
			}
		}
	}
}
