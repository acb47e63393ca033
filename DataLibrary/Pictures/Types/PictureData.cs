/*
 * A chapter's MP4 and its data. The data is a top-level 'udat' box appended after the video:
 * [file info, 32 bytes: "FINF", file version (16 bytes ASCII), quality mode, device type]
 * [for a clip cut by this viewer: "CUTV", overlay flags (bit 0 date-time, 1 speed, 2 acceleration,
 * 3 position), 3 bytes reserved] then 64-byte frame records (VideoFrame) up to the box's end or a
 * record of type 0xFF.
 */
using System;
using System.IO;
using System.Text;
using DataLibrary.CommonConst;
using DataLibrary.Db.Types;
using DataLibrary.Util;

namespace DataLibrary.Pictures.Types
{
    public class PictureData
    {
        public const int FILE_INFO_SIZE = 32;
        public const int CUT_INFO_SIZE = 8;

        public VideoInfo Video { get; private set; }

        /// <summary>チャプターの長さ [ms]</summary>
        public int GetFrameTimeSpan { get; private set; }

        public PictureData(string mp4Path)
        {
            Video = new VideoInfo();
            using (FileStream fs = new FileStream(mp4Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                GetFrameTimeSpan = ReadDuration(fs);
                long size;
                if (FindBox(fs, 0, fs.Length, "udat", out size))
                {
                    byte[] data = new byte[size];
                    fs.Read(data, 0, data.Length);
                    ReadUserData(data);
                }
            }
        }

        /// <summary>
        /// MP4の長さ [ms] (moov/mvhd, 読めなければ0)
        /// </summary>
        public static int ReadDuration(string mp4Path)
        {
            try
            {
                using (FileStream fs = new FileStream(mp4Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) { return ReadDuration(fs); }
            }
            catch (Exception) { return 0; }
        }

        private static int ReadDuration(FileStream fs)
        {
            long size;
            if (!FindBox(fs, 0, fs.Length, "moov", out size) || !FindBox(fs, fs.Position, fs.Position + size, "mvhd", out size)) { return 0; }
            byte[] d = new byte[Math.Min(size, 32)];
            fs.Read(d, 0, d.Length);
            bool v1 = d[0] == 1;
            uint timescale = DataUtility.toUInt32(d, v1 ? 20 : 12);
            ulong duration = v1 ? ((ulong)DataUtility.toUInt32(d, 24) << 32) | DataUtility.toUInt32(d, 28) : DataUtility.toUInt32(d, 16);
            return timescale == 0 ? 0 : (int)(duration * 1000 / timescale);
        }

        /// <summary>
        /// [start, end) の範囲でボックスを探し、見つかればその中身の先頭に位置づけます
        /// </summary>
        private static bool FindBox(FileStream fs, long start, long end, string type, out long size)
        {
            byte[] head = new byte[16];
            for (long pos = start; pos + 8 <= end;)
            {
                fs.Position = pos;
                if (fs.Read(head, 0, 8) < 8) { break; }
                long boxSize = DataUtility.toUInt32(head, 0);
                int headSize = 8;
                if (boxSize == 1)
                {
                    fs.Read(head, 8, 8);
                    boxSize = (long)(((ulong)DataUtility.toUInt32(head, 8) << 32) | DataUtility.toUInt32(head, 12));
                    headSize = 16;
                }
                else if (boxSize == 0) { boxSize = end - pos; }
                if (boxSize < headSize) { break; }
                if (Encoding.ASCII.GetString(head, 4, 4) == type)
                {
                    size = Math.Min(boxSize, end - pos) - headSize;
                    fs.Position = pos + headSize;
                    return true;
                }
                pos += boxSize;
            }
            size = 0;
            return false;
        }

        private void ReadUserData(byte[] data)
        {
            int offset = 0;
            if (data.Length >= FILE_INFO_SIZE && Encoding.ASCII.GetString(data, 0, 4) == "FINF")
            {
                Video.FileVersion = Encoding.ASCII.GetString(data, 4, 16).TrimEnd('\0');
                Video.RecMode = (RecMode)data[20];
                Video.TerminalType = (TerminalType)data[21];
                offset = FILE_INFO_SIZE;
            }
            if (data.Length >= offset + CUT_INFO_SIZE && Encoding.ASCII.GetString(data, offset, 4) == "CUTV")
            {
                byte flags = data[offset + 4];
                Video.IsCutVideo = true;
                Video.IsDatetime = (flags & 1) != 0;
                Video.IsSpeed = (flags & 2) != 0;
                Video.IsAcceleration = (flags & 4) != 0;
                Video.IsPoint = (flags & 8) != 0;
                offset += CUT_INFO_SIZE;
            }
            for (; offset + VideoFrame.RECORD_SIZE <= data.Length && data[offset] != 0xFF; offset += VideoFrame.RECORD_SIZE)
            {
                byte[] record = new byte[VideoFrame.RECORD_SIZE];
                Array.Copy(data, offset, record, 0, record.Length);
                int channel, position;
                VideoFrame frame = VideoFrame.Read(record, out channel, out position);
                Video.GetCameraFrames(channel)[position] = frame;
            }
        }
    }
}
