/*
 * Provides extension helpers: ThrowIf passes its receiver through unchanged unless the predicate
 * holds, and ToLabel chains it to turn a missing EnumLabelAttribute into an ArgumentException,
 * otherwise returning the attribute's Label.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Cross {
    /// <summary>
    /// 拡張メソッドクラス
    /// </summary>
    public static class Ext {
        #region ThrowIfメソッド
        /// <summary>
        /// 引数の値を元に例外をスローする拡張メソッド。
        /// </summary>
        public static T ThrowIf<T>(this T value, Func<T, bool> predicate, Exception exception) {
            // 引数チェック
            if (predicate(value)) {
                // The caller builds the exception up front, so it exists even when nothing is
                // thrown.
                throw exception;
            }
            return value;
        }
        #endregion

        /// <summary>
        /// EnumLabelAttributeで定義しているラベルを取得するメソッド
        /// </summary>
        /// <param name="value">列挙子</param>
        /// <returns>列挙子に対応する文字列</returns>
        public static string ToLabel(this Enum value) {
            // Reflection finds the enum field named by the value's text, and only its first
            // EnumLabelAttribute is read.
            return value
                .GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(EnumLabelAttribute), false)
                .Cast<EnumLabelAttribute>()
                .FirstOrDefault()
                .ThrowIf(a => a == null, new ArgumentException("属性が設定されていません。"))
                .Label;
        }
    }
}
