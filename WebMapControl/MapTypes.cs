// Web 地図の代替 (stand-in for the web map): WebMapControl の補助型
using System;

namespace WebMapControl
{
    /// <summary>
    /// 地図の定数
    /// </summary>
    public static class MapConst
    {
        /// <summary>ズームの初期値 (Web メルカトルのズームレベル)</summary>
        public const string DEFAULT_ZOOM = "15";
    }

    /// <summary>
    /// 地図の読み込み状態
    /// </summary>
    public enum MapState
    {
        /// <summary>未読み込み</summary>
        Uninit,
        /// <summary>読み込み済み</summary>
        Loaded,
        /// <summary>読み込み失敗</summary>
        LoadFailed,
    }

    /// <summary>
    /// マーカーの種類
    /// </summary>
    public enum MarkerType
    {
        /// <summary>チャプター ("C{index}")</summary>
        Chapter,
        /// <summary>イベント ("E{index}")</summary>
        Event,
    }

    /// <summary>
    /// マーカークリックのイベント引数
    /// </summary>
    public class MapEventArgs : EventArgs
    {
        /// <summary>マーカーの種類</summary>
        public MarkerType Marker { get; private set; }

        /// <summary>記録 (トリップ) のインデックス</summary>
        public int TripIndex { get; private set; }

        /// <summary>チャプターのインデックス (イベントマーカーでは -1)</summary>
        public int ChapterIndex { get; private set; }

        /// <summary>イベントのインデックス (チャプターマーカーでは -1)</summary>
        public int EventIndex { get; private set; }

        public MapEventArgs(MarkerType marker, int tripIndex, int chapterIndex, int eventIndex)
        {
            Marker = marker;
            TripIndex = tripIndex;
            ChapterIndex = chapterIndex;
            EventIndex = eventIndex;
        }
    }
}
