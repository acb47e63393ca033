using System;

namespace DataLibrary.Const
{
    /// <summary>
    /// 記録データの定数
    /// </summary>
    public static class DataConst
    {
        /// <summary>日時フィールドの基準日時 (DataUtility.toDateTime)</summary>
        public static readonly DateTime DATETIME_BASE = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
    }
}
