/*
 * One data frame of a chapter: the 64-byte record of the recorder's layout (the one MoveProtectInfo
 * reads) with, for frames, the heading in degrees at +14 (0xFFFF = none) and the position in the
 * chapter in ms at +40.
 */
using System;
using DataLibrary.MemoryCard;
using DataLibrary.Util;
using WebMapControl;

namespace DataLibrary.Pictures.Types
{
    public class VideoFrame
    {
        public const int RECORD_SIZE = 64;
        public const byte RECORD_TYPE = 0x17;

        /// <summary>日時</summary>
        public DateTime Time { get; private set; }
        /// <summary>速度 [km/h]</summary>
        public float Speed { get; private set; }
        /// <summary>GPS測位</summary>
        public bool GPS { get; private set; }
        /// <summary>G 前後, 左右, 合成 [G]</summary>
        public double GX { get; private set; }
        public double GY { get; private set; }
        public double GValue { get; private set; }
        /// <summary>西経(1)/東経(0), 南緯(1)/北緯(0)</summary>
        public ushort PosWest { get; private set; }
        public ushort PosSouth { get; private set; }
        /// <summary>日本測地系の経度・緯度 (1/3600000度, 0/0 = 測位なし)</summary>
        public int Longitude { get; private set; }
        public int Latitude { get; private set; }
        public VideoFrameEx Ex { get; private set; }

        /// <summary>元の記録 (切り取り動画への書き出し用)</summary>
        internal byte[] Record { get; private set; }

        public VideoFrame()
        {
            Ex = new VideoFrameEx(false, IconId.Icon8);
        }

        /// <summary>
        /// 記録を解析します
        /// </summary>
        /// <param name="record">64バイトの記録</param>
        /// <param name="channel">チャンネル</param>
        /// <param name="position">チャプター内の位置 [ms]</param>
        public static VideoFrame Read(byte[] record, out int channel, out int position)
        {
            VideoFrame frame = new VideoFrame { Record = record };
            channel = record[32];
            position = (int)DataUtility.toUInt32(record, 40);
            frame.Time = DataUtility.toDateTime(record, 2);
            if (!(record[6] == 0xFF && record[7] == 0xFF && record[8] == 0xFF))
            {
                int lon = DataUtility.to3ByteInt32(record, 6);
                int lat = DataUtility.to3ByteInt32(record, 9);
                frame.PosWest = (ushort)(lon >> 23);
                frame.PosSouth = (ushort)(lat >> 23);
                Location location = MemoryCardUtil.ConvStringCoordW2J(lon & 0x7FFFFF, lat & 0x7FFFFF);
                frame.Longitude = location.Longitude * 100;
                frame.Latitude = location.Latitude * 100;
            }
            frame.Speed = DataUtility.toUShort(record, 12) / 10f;
            frame.GX = DataUtility.ConvertToDecimalG(DataUtility.toHexString(record, 16, 2)) / 1000.0;
            frame.GY = DataUtility.ConvertToDecimalG(DataUtility.toHexString(record, 18, 2)) / 1000.0;
            frame.GValue = Math.Sqrt(frame.GX * frame.GX + frame.GY * frame.GY);
            frame.GPS = (record[31] & 0x04) != 0;
            int heading = DataUtility.toUShort(record, 14);
            IconId direction = heading == 0xFFFF ? IconId.Icon8 : (IconId)((heading % 360 + 22) / 45 % 8);
            frame.Ex = new VideoFrameEx(record[0] == RECORD_TYPE, direction);
            return frame;
        }
    }

    /// <summary>
    /// フレームの付加情報
    /// </summary>
    public class VideoFrameEx
    {
        public VideoFrameEx(bool isFrameEnable, IconId direction)
        {
            IsFrameEnable = isFrameEnable;
            Direction = direction;
        }

        /// <summary>有効なフレーム</summary>
        public bool IsFrameEnable { get; private set; }
        /// <summary>進行方向</summary>
        public IconId Direction { get; private set; }
    }
}
