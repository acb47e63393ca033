using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.Pictures.Types;

namespace DataLibrary.Export
{
    public static class CutVideoUtility
    {
        /// <summary>
        /// 切り取り情報と切り取り範囲のフレームを、切り取り動画の時間軸で書き出します
        /// ("CUTV", 表示項目フラグ, 予約3バイト, 64バイトのフレーム記録)
        /// </summary>
        public static byte[] WriteBinaryData(CutVideoKihonInfo info)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                int flags = (info.IsDatetime ? 1 : 0) | (info.IsSpeed ? 2 : 0) | (info.IsAcceleration ? 4 : 0) | (info.IsPoint ? 8 : 0);
                ms.Write(Encoding.ASCII.GetBytes("CUTV"), 0, 4);
                ms.Write(new byte[] { (byte)flags, 0, 0, 0 }, 0, 4);
                // 結合動画では各チャプターが切り取り開始位置から動画の実際の終わりまで (最後はその終了位置まで) 続く
                int offset = 0;
                foreach (CutVideoKihonInfo.Part part in info.Parts)
                {
                    // 開始位置で有効なフレーム (開始位置以前で最後のもの) は開始位置に置く
                    int first = part.Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).Keys.LastOrDefault(k => k <= part.StartFrame);
                    foreach (KeyValuePair<int, VideoFrame> pair in part.Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT))
                    {
                        if (pair.Key < first || pair.Key > part.EndFrame || pair.Value.Record == null) { continue; }
                        byte[] record = (byte[])pair.Value.Record.Clone();
                        uint position = (uint)(offset + Math.Max(0, pair.Key - part.StartFrame));
                        record[40] = (byte)(position >> 24); record[41] = (byte)(position >> 16); record[42] = (byte)(position >> 8); record[43] = (byte)position;
                        ms.Write(record, 0, record.Length);
                    }
                    offset += part.MediaTime - part.StartFrame;
                }
                return ms.ToArray();
            }
        }
    }
}
