using System.Collections.Generic;
using DataLibrary.Pictures.Types;

namespace DataLibrary.Export
{
    /// <summary>
    /// 切り取り動画の基本情報: 切り取った各チャプターの範囲と表示項目
    /// </summary>
    public class CutVideoKihonInfo
    {
        internal class Part
        {
            public VideoInfo Video;
            public int StartFrame;
            public int EndFrame;
            public int MediaTime;
        }

        internal List<Part> Parts { get; } = new List<Part>();
        public bool IsDatetime { get; private set; }
        public bool IsSpeed { get; private set; }
        public bool IsAcceleration { get; private set; }
        public bool IsPoint { get; private set; }

        /// <param name="video">最初のチャプター</param>
        /// <param name="startFrame">開始位置 [ms]</param>
        /// <param name="endFrame">終了位置 [ms]</param>
        /// <param name="mediaTime">動画の実際の長さ [ms]</param>
        public CutVideoKihonInfo(VideoInfo video, int startFrame, int endFrame, int mediaTime, bool datetime, bool speed, bool acceleration, bool point)
        {
            Parts.Add(new Part { Video = video, StartFrame = startFrame, EndFrame = endFrame, MediaTime = mediaTime });
            IsDatetime = datetime;
            IsSpeed = speed;
            IsAcceleration = acceleration;
            IsPoint = point;
        }

        /// <summary>
        /// 次のチャプターを先頭から終了位置まで追加
        /// </summary>
        public void Add(VideoInfo video, int endFrame, int mediaTime)
        {
            Parts.Add(new Part { Video = video, StartFrame = 0, EndFrame = endFrame, MediaTime = mediaTime });
        }
    }
}
