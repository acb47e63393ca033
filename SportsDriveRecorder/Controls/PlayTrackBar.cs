using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 再生位置のプレイバー。値はチャプター一覧の時間軸 [ms]、切り取り範囲・イベント・ラップの目印を描きます
    /// </summary>
    public class PlayTrackBar : ImageTrackBar
    {
        /// <summary>目印の画像</summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class MarkerImages
        {
            /// <summary>切り取り開始</summary>
            public Image CutStart { get; set; }
            /// <summary>スイッチのイベント</summary>
            public Image ExtSW { get; set; }
            /// <summary>Gのイベント</summary>
            public Image GSensor { get; set; }
            /// <summary>ラップ 1..9</summary>
            public Image[] Lap { get; set; }
            public Image LapStart { get; set; }
            public Image LapStop { get; set; }
        }

        private PlayMovieValueInfo valueInfo = new PlayMovieValueInfo();
        private int currentIndex = -1;
        private bool isSetting;
        private bool selectFrame;
        private int selectStart;
        private Image slideSelectImage;
        private readonly List<KeyValuePair<int, Image>> eventMarks = new List<KeyValuePair<int, Image>>();
        private readonly List<KeyValuePair<int, Image>> lapMarks = new List<KeyValuePair<int, Image>>();

        /// <summary>現在位置のチャプターが変わった</summary>
        public event EventHandler PictureDataIndexChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MarkerImages Marker { get; } = new MarkerImages();

        /// <summary>切り取り範囲の溝</summary>
        [DefaultValue(null)]
        public Image SlideSelectImage { get { return slideSelectImage; } set { slideSelectImage = value; Invalidate(); } }

        /// <summary>切り取り範囲の選択中? (オンにした時の位置から現在位置まで)</summary>
        [DefaultValue(false)]
        public bool SelectFrame
        {
            get { return selectFrame; }
            set { selectFrame = value; selectStart = (int)Value; Invalidate(); }
        }

        [Browsable(false)]
        public int SelectStartSumFrameTS { get { return Math.Min(selectStart, (int)Value); } }

        [Browsable(false)]
        public int SelectEndSumFrameTS { get { return Math.Max(selectStart, (int)Value); } }

        /// <summary>再生位置の情報を設定します (範囲, 値; イベントは発生しません)</summary>
        public void SetContents(PlayMovieValueInfo info)
        {
            valueInfo = info ?? new PlayMovieValueInfo();
            isSetting = true;
            MaxValue = valueInfo.MaxValue;
            Value = valueInfo.CurrentValue;
            isSetting = false;
            valueInfo.CurrentValue = (int)Value;
            currentIndex = valueInfo.CurrentIndex;

            // 一覧のチャプターで起きたイベント
            eventMarks.Clear();
            List<ChapterData> list = valueInfo.ChapterDataList;
            if (list.Count > 0)
            {
                CardData card = list[0].Parent.Parent;
                foreach (MoveProtectInfo p in card.MoveProtectList)
                {
                    if (p.Detect == MoveProtectInfo.DetectStatus.NON || !list.Contains(p.EventChapter)) { continue; }
                    Image img = p.Detect == MoveProtectInfo.DetectStatus.G ? Marker.GSensor : Marker.ExtSW;
                    eventMarks.Add(new KeyValuePair<int, Image>(card.GetEventFrame(p, list[0]), img));
                }
            }
            Invalidate();
        }

        /// <summary>チャプターの位置に移動します</summary>
        public void SetTrackBarValue(int chapterIndex, int offset)
        {
            Value = PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, chapterIndex, offset);
        }

        /// <summary>ストップウォッチの目印 (Ready: 無し, Start: 開始とラップ, Stop: さらに終了)</summary>
        public void SetStopWatchData(StopWatchStatus status, int startSumFrameTS, List<int> lapSumFrameTSList, int stopSumFrameTS, int lastLapSumFrameTS)
        {
            lapMarks.Clear();
            if (status != StopWatchStatus.Ready)
            {
                lapMarks.Add(new KeyValuePair<int, Image>(startSumFrameTS, Marker.LapStart));
                for (int i = 0; lapSumFrameTSList != null && Marker.Lap != null && i < lapSumFrameTSList.Count && i < Marker.Lap.Length; i++)
                {
                    lapMarks.Add(new KeyValuePair<int, Image>(lapSumFrameTSList[i], Marker.Lap[i]));
                }
                if (status == StopWatchStatus.Stop) { lapMarks.Add(new KeyValuePair<int, Image>(stopSumFrameTS, Marker.LapStop)); }
            }
            Invalidate();
        }

        /// <summary>共有の現在位置を合わせ、チャプターが変われば PictureDataIndexChanged</summary>
        protected override void OnValueChanged(EventArgs e)
        {
            if (isSetting) { return; }
            valueInfo.CurrentValue = (int)Value;
            int index = valueInfo.CurrentIndex;
            if (index != currentIndex)
            {
                currentIndex = index;
                PictureDataIndexChanged?.Invoke(this, EventArgs.Empty);
            }
            base.OnValueChanged(e);
        }

        private void DrawMark(Graphics g, int sumFrameTS, Image img)
        {
            if (img != null) { g.DrawImage(img, ValueToX(sumFrameTS) - img.Width / 2, Height - img.Height, img.Width, img.Height); }
        }

        protected override void PaintOverSlide(Graphics g)
        {
            if (selectFrame)
            {
                DrawSlide(g, slideSelectImage, ValueToX(SelectStartSumFrameTS), ValueToX(SelectEndSumFrameTS));
                DrawMark(g, selectStart, Marker.CutStart);
            }
            foreach (var mark in eventMarks) { DrawMark(g, mark.Key, mark.Value); }
            foreach (var mark in lapMarks) { DrawMark(g, mark.Key, mark.Value); }
        }

        /// <summary>現在位置の日時 "yyyy.MM.dd HH:mm:ss" (日時ラベルに表示)</summary>
        public override string ToString()
        {
            return PictureDataUtil.GetCameraFrame(valueInfo.ChapterDataList, (int)Value).Time.ToString("yyyy.MM.dd HH:mm:ss");
        }
    }
}
