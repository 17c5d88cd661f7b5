using System;
using System.Collections.Generic;

namespace gamesys
{
	/// <summary>
	/// 同梱データ（ステージ表・ネコマスタ）の CSV 読み込み
	/// </summary>
	public static class Csv
	{
		/// <summary>
		/// Splits CSV text into rows of cells. Blank lines and lines starting with '#' are skipped;
		/// cells hold no commas or quotes.
		/// </summary>
		public static List<string[]> Parse(string text)
		{
			List<string[]> rows = new List<string[]>();
			foreach (string raw in text.Split('\n'))
			{
				string row = raw.Trim();
				if (row.Length == 0 || row[0] == '#') continue;
				string[] cells = row.Split(',');
				for (int i = 0; i < cells.Length; i++) cells[i] = cells[i].Trim();
				rows.Add(cells);
			}
			return rows;
		}
	}
}
