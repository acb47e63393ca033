/*
 * Shared play position over a list of chapters laid end to end, in milliseconds. Movie mode spans
 * every chapter given; event mode takes the chapters around an event, and its start and end
 * positions, from CardData.GetEventChapter. Chapter index and in-chapter position for any value
 * come from PictureDataUtil.GetPictureIndex, so the index properties follow CurrentValue, the only
 * settable value.
 */
using System.Collections.Generic;
using System.Linq;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// 再生位置の情報 (再生パネル, プレーヤー, プレイバーで共有)
    /// 位置はチャプター一覧の時間軸 [ms]
    /// </summary>
    public class PlayMovieValueInfo
    {
        /// <summary>空 (動画モード)</summary>
        public PlayMovieValueInfo() : this(new List<ChapterData>()) { }

        /// <summary>動画モード: 一覧の全体</summary>
        public PlayMovieValueInfo(List<ChapterData> list)
        {
            PlayType = CommonConst.PlayType.Movie;
            ChapterDataList = list;
            // For example, chapters of 60000 and 45000 ms give MaxValue and EndValue 105000, with
            // StartValue left at 0; an empty list gives 0.
            MaxValue = EndValue = list.Sum(c => c.FrameTimeSpan);
        }

        /// <summary>イベントモード: イベントの範囲</summary>
        public PlayMovieValueInfo(CardData cardData, MoveProtectInfo info)
        {
            PlayType = CommonConst.PlayType.Event;
            ProtectInfo = info;
            List<ChapterData> list;
            int eventValue, startValue, endValue;
            cardData.GetEventChapter(info, out list, out eventValue, out startValue, out endValue);
            // GetEventChapter returns a null list for a null event or one with no chapter; an
            // empty list keeps ChapterDataList non-null and MaxValue at 0.
            ChapterDataList = list ?? new List<ChapterData>();
            StartValue = startValue;
            EndValue = endValue;
            // MaxValue covers every listed chapter, so it can be larger than EndValue.
            MaxValue = ChapterDataList.Sum(c => c.FrameTimeSpan);
        }

        public CommonConst.PlayType PlayType { get; private set; }
        public List<ChapterData> ChapterDataList { get; private set; }
        public MoveProtectInfo ProtectInfo { get; private set; }

        /// <summary>現在位置</summary>
        public int CurrentValue { get; set; }
        /// <summary>再生開始位置, 映像終了位置, プレイバーの最大値</summary>
        public int StartValue { get; private set; }
        public int EndValue { get; private set; }
        public int MaxValue { get; private set; }

        /// <summary>現在位置のチャプター番号とチャプター内の位置</summary>
        public int CurrentIndex { get { return IndexOf(CurrentValue); } }
        public int CurrentFrame
        {
            get
            {
                int index, frame;
                PictureDataUtil.GetPictureIndex(ChapterDataList, CurrentValue, out index, out frame);
                return frame;
            }
        }

        /// <summary>
        /// -1 for an empty list.
        /// </summary>
        public int MaxIndex { get { return ChapterDataList.Count - 1; } }
        /// <summary>開始位置, 終了位置のチャプター番号</summary>
        public int StartFrameIndex { get { return IndexOf(StartValue); } }
        public int EndFrameIndex { get { return IndexOf(EndValue); } }

        /// <summary>
        /// Null when GetPictureIndex gives a negative index.
        /// </summary>
        public ChapterData CurrentChapterData { get { return CurrentIndex < 0 ? null : ChapterDataList[CurrentIndex]; } }
        /// <summary>
        /// Loads the chapter's picture data on demand, which can block.
        /// </summary>
        public PictureData CurrentPictureData { get { return CurrentChapterData == null ? null : CurrentChapterData.GetPictureData(true); } }

        private int IndexOf(int value)
        {
            int index, frame;
            PictureDataUtil.GetPictureIndex(ChapterDataList, value, out index, out frame);
            return index;
        }
    }
}
