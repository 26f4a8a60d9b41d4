/*
 * Builds picker item lists of years or months, where each item pairs a label such as "2024年" with
 * its number. A list can start with a placeholder item whose value is null. Year lists make the
 * placeholder optional, with custom text, while month lists always include it.
 */
using Suica.ViewModel.Utility;

using System.Collections.Generic;
using System;
using System.Linq;

namespace Suica.ViewModel.Extensions;

/// <summary>
/// pickerのデータソース生成用メソッドの集合を使うクラス
/// </summary>
internal class DateExtension
{
    /// <summary>
    /// 指定した開始年から終了年までのコレクションを返すメソッド
    /// </summary>
    /// <param name="startYear">生成する年の開始</param>
    /// <param name="endYear">生成する年の終了</param>
    /// <param name="needFirstPlaceHolder">最初にダミープレースホルダーを追加するか</param>
    /// <param name="placeHolderText">デフォルトのテキスト</param>
    /// <returns>開始年から終了年までのコレクション</returns>
    public static IList<IntValueArrayData> GetYearArray(
        int startYear, int endYear, bool needFirstPlaceHolder = true, string placeHolderText = "年"
    )
    {
        // Count is endYear - startYear + 1, so 2020 to 2022 yields three items. If endYear equals
        // startYear - 1, the list is empty, and any lower endYear makes Enumerable.Range throw.
        var yearArray = Enumerable.Range(startYear, endYear - startYear + 1)
            .Select(y => new IntValueArrayData($"{y}年", y));
        if (!needFirstPlaceHolder)
        {
            // The query is lazy, so items are built only here or in the Concat below.
            return yearArray.ToArray();
        }

        // The placeholder's null value sets it apart from every real year, and it always sits at
        // index 0.
        return new IntValueArrayData[] { new IntValueArrayData(placeHolderText, null) }
        .Concat(yearArray)
        .ToArray();
    }

    /// <summary>
    /// 指定した開始月から終了月までのコレクションを返すメソッド
    /// </summary>
    /// <returns>先頭にプレースホルダーを持つ開始月から終了月までのコレクション</returns>
    public static IList<IntValueArrayData> GetMonthArray(int startMonth, int endMonth)
        => new IntValueArrayData[] { new IntValueArrayData("月", null) }
        .Concat(Enumerable.Range(startMonth, endMonth - startMonth + 1)
            .Select(m => new IntValueArrayData($"{m}月", m)))
        .ToList()
        ;
}
