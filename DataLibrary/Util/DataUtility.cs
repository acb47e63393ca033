/*
 * Decodes the recorder's binary records (VREC_MOV_MNG.DAT, MOV_PRCT.DAT, .DAT frame descriptors).
 * Encoding chosen for the fields the records leave open, and used by every writer of such records:
 * every multi-byte number is big-endian (most significant byte first), and a date-time is a 4-byte
 * big-endian count of seconds since DataConst.DATETIME_BASE (2000-01-01 00:00:00, recorder's local
 * wall clock, DateTimeKind.Unspecified).
 */
using System;
using System.Text;
using DataLibrary.Const;

namespace DataLibrary.Util
{
    public static class DataUtility
    {
        /// <summary>1バイトをそのまま取得</summary>
        public static byte toByte(byte[] data, uint offset)
        {
            return data[offset];
        }

        /// <summary>1バイトのBCDを数値 (0..99) に変換 (BCDでない桁もそのまま加算)</summary>
        public static byte toByteBCD1(byte[] data, uint offset)
        {
            byte b = data[offset];
            return (byte)((b >> 4) * 10 + (b & 0x0F));
        }

        /// <summary>指定位置から指定バイト数をコピー</summary>
        public static byte[] toBytes(byte[] data, uint offset, int length)
        {
            byte[] ret = new byte[length];
            Array.Copy(data, offset, ret, 0, length);
            return ret;
        }

        /// <summary>大文字2桁の16進文字列 (区切りなし)</summary>
        public static string toHexString(byte[] data, int offset, int length)
        {
            StringBuilder sb = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++) { sb.Append(data[offset + i].ToString("X2")); }
            return sb.ToString();
        }

        /// <summary>4バイトを符号なし整数 (ビッグエンディアン) に変換</summary>
        public static uint toHexUInt(byte[] data)
        {
            return toUInt32(data, 0);
        }

        /// <summary>4バイトの日時 (基準日時からの秒数) を変換。範囲外はDateTime.MinValue</summary>
        public static DateTime toDateTime(byte[] data, int offset)
        {
            try { return DataConst.DATETIME_BASE.AddSeconds(toUInt32(data, offset)); }
            catch (Exception) { return DateTime.MinValue; }
        }

        /// <summary>3バイトを符号なし整数 (0..0xFFFFFF) に変換</summary>
        public static int to3ByteInt32(byte[] data, int offset)
        {
            return (data[offset] << 16) | (data[offset + 1] << 8) | data[offset + 2];
        }

        /// <summary>2バイトを符号なし整数に変換</summary>
        public static ushort toUShort(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        /// <summary>16進4桁 (2の補数の16ビット, ミリG) を符号付き整数に変換</summary>
        public static int ConvertToDecimalG(string hex)
        {
            return (short)Convert.ToUInt16(hex, 16);
        }

        /// <summary>4バイトを符号なし整数に変換</summary>
        public static uint toUInt32(byte[] data, int offset)
        {
            return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
