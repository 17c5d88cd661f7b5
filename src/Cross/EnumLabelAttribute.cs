/*
 * An attribute on enum fields that carries a display label set once in the constructor.
 */
using System;

namespace Cross
{
	/// <summary>
	/// 列挙子の表示ラベル（Ext.ToLabel で取得）
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumLabelAttribute : Attribute
	{
		public string Label { get; private set; }

		public EnumLabelAttribute(string label)
		{
			Label = label;
		}
	}
}
