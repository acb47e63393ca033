using System.Collections.Generic;
using System.Linq;
using DataLibrary.CommonConst;
using DataLibrary.Db.Types;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// チャプター (動画1ファイル) の記録情報
    /// </summary>
    public class VideoInfo
    {
        private readonly Dictionary<int, SortedDictionary<int, VideoFrame>> frames = new Dictionary<int, SortedDictionary<int, VideoFrame>>();
        private readonly Dictionary<int, int[]> keys = new Dictionary<int, int[]>();

        /// <summary>ファイルバージョン (無ければnull)</summary>
        public string FileVersion { get; internal set; }
        public RecMode RecMode { get; internal set; } = RecMode.NOMAL;
        public TerminalType TerminalType { get; internal set; }

        /// <summary>このビューアで切り取った動画</summary>
        public bool IsCutVideo { get; internal set; }
        /// <summary>切り取り時の表示項目 (日時, 速度, 加速度, 位置)</summary>
        public bool IsDatetime { get; internal set; }
        public bool IsSpeed { get; internal set; }
        public bool IsAcceleration { get; internal set; }
        public bool IsPoint { get; internal set; }

        /// <summary>
        /// チャンネルのフレーム (キー: チャプター内の位置 [ms], 昇順)
        /// </summary>
        public SortedDictionary<int, VideoFrame> GetCameraFrames(int channel = 0)
        {
            SortedDictionary<int, VideoFrame> ret;
            if (!frames.TryGetValue(channel, out ret))
            {
                frames[channel] = ret = new SortedDictionary<int, VideoFrame>();
            }
            return ret;
        }

        /// <summary>
        /// 指定位置のフレーム (backward: 位置以前で最後のもの, それ以外: 位置以降で最初のもの; 無ければ空のフレーム)
        /// </summary>
        public VideoFrame GetCameraFrames(int channel, int position, bool backward)
        {
            SortedDictionary<int, VideoFrame> dic = GetCameraFrames(channel);
            int[] sorted;
            if (!keys.TryGetValue(channel, out sorted) || sorted.Length != dic.Count)
            {
                keys[channel] = sorted = dic.Keys.ToArray();
            }
            int index = System.Array.BinarySearch(sorted, position);
            if (index < 0) { index = backward ? ~index - 1 : ~index; }
            return index >= 0 && index < sorted.Length ? dic[sorted[index]] : new VideoFrame();
        }

        /// <summary>
        /// フレームをキー順の配列に変換
        /// </summary>
        public VideoFrame[] ConvertDictionary(SortedDictionary<int, VideoFrame> dic)
        {
            return dic.Values.ToArray();
        }
    }
}
