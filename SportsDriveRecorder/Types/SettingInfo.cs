/*
 * The recorder's settings (SETINF.DAT read from the card, GROUP.DAT written for it). Both files are
 * FILE_SIZE_SETTING_WRITE bytes in the layout of the .DAT header's settings table: the item count
 * at +64 and 8-byte items from +80 (detail number and function number in BCD, 5 data bytes, 1
 * reserved); a value is a signed 16-bit big-endian number in the first two data bytes, and the
 * angle correction's switch is the third.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.Util;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// Items are kept keyed by detail number * 100 + function number, each with its 5 data bytes.
    /// Load replaces them from a file, the accessors read or change them, and Save writes them back
    /// in key order.
    /// </summary>
    public class SettingInfo
    {
        // 項目 (詳細番号 * 100 + 機能番号)
        private const int G_TRG_LEVEL = 101, G_TRG_TIME = 102, G_TRG_CROSS = 103, P_TRG_LEVEL = 104, P_TRG_TIME = 105, MOD_ANGLE = 106;
        private const int QUALITY_MODE = 201, REC_SOUND = 202;
        private const int BUZZ_ACTION = 301, BUZZ_OPERATION = 302, BUZZ_NOCARD = 303;
        private const int G_GDC_LEVEL = 401, G_GDC_TIME = 402, GUIDANCE_VOLUME = 403;
        private const int DEVICE_TYPE = 901;

        /// <summary>
        /// Offsets and item size of the settings table.
        /// </summary>
        private const int OFFSET_COUNT = 64;
        private const int OFFSET_ITEMS = 80;
        private const int ITEM_SIZE = 8;

        /// <summary>
        /// Sorted so that Save writes items in ascending key order; every value is 5 bytes, whether
        /// made by Set or read by Load.
        /// </summary>
        private readonly SortedDictionary<int, byte[]> items = new SortedDictionary<int, byte[]>();

        /// <summary>
        /// 範囲内か (inclusive: 境界を含む)
        /// </summary>
        public static bool checkRange(decimal value, decimal min, decimal max, bool inclusive)
        {
            // For example, value 10 with range 0 to 10 is in range when inclusive and out of range
            // otherwise.
            return inclusive ? min <= value && value <= max : min < value && value < max;
        }

        private int? Get(int item)
        {
            byte[] data;
            // Signed big-endian: bytes 0xFF 0x38 give -200; a missing item gives null.
            return items.TryGetValue(item, out data) ? (short)((data[0] << 8) | data[1]) : (int?)null;
        }

        private void Set(int item, int value)
        {
            byte[] data;
            // A missing item is created with zeroed bytes, so its other data bytes start at 0.
            if (!items.TryGetValue(item, out data)) { items[item] = data = new byte[5]; }
            // Only the low 16 bits are stored: -200 becomes 0xFF 0x38.
            data[0] = (byte)(value >> 8);
            data[1] = (byte)value;
        }

        public int? GetGTrgLevel() { return Get(G_TRG_LEVEL); }
        public void SetGTrgLevel(int value) { Set(G_TRG_LEVEL, value); }
        public void SetGTrgTime(int value) { Set(G_TRG_TIME, value); }
        public int? GetGTrgCross() { return Get(G_TRG_CROSS); }
        public void SetGTrgCross(int value) { Set(G_TRG_CROSS, value); }
        public void SetPTrgLevel(int value) { Set(P_TRG_LEVEL, value); }
        public void SetPTrgTime(int value) { Set(P_TRG_TIME, value); }

        public void GetModAngle(out bool? sw, out int? angle)
        {
            angle = Get(MOD_ANGLE);
            // The switch comes from the third data byte, and is read only when the item exists.
            sw = angle.HasValue ? items[MOD_ANGLE][2] != 0 : (bool?)null;
        }

        public void SetModAngle(bool sw, int angle)
        {
            Set(MOD_ANGLE, angle);
            // Set has just made sure the entry exists, so indexing it cannot fail.
            items[MOD_ANGLE][2] = (byte)(sw ? 1 : 0);
        }

        public int? GetQualityMode() { return Get(QUALITY_MODE); }
        public void SetQualityMode(int value) { Set(QUALITY_MODE, value); }
        public int? GetRecSound() { return Get(REC_SOUND); }
        public void SetRecSound(int value) { Set(REC_SOUND, value); }
        public int? GetBuzzAction() { return Get(BUZZ_ACTION); }
        public void SetBuzzAction(int value) { Set(BUZZ_ACTION, value); }
        public int? GetBuzzOperation() { return Get(BUZZ_OPERATION); }
        public void SetBuzzOperation(int value) { Set(BUZZ_OPERATION, value); }
        public int? GetBuzzNoCard() { return Get(BUZZ_NOCARD); }
        public void SetBuzzNoCard(int value) { Set(BUZZ_NOCARD, value); }
        public int? GetGGdcLevel() { return Get(G_GDC_LEVEL); }
        public void SetGGdcLevel(int value) { Set(G_GDC_LEVEL, value); }
        public void SetGGdcTime(int value) { Set(G_GDC_TIME, value); }
        public int? GetGuidanceVolume() { return Get(GUIDANCE_VOLUME); }
        public void SetGuidanceVolume(int value) { Set(GUIDANCE_VOLUME, value); }
        public int? GetDeviceType() { return Get(DEVICE_TYPE); }

        /// <summary>
        /// 設定ファイルを書き込みます
        /// </summary>
        public void Save(string path)
        {
            byte[] data = new byte[CommonConst.FILE_SIZE_SETTING_WRITE];
            // The item count is stored in one byte.
            data[OFFSET_COUNT] = (byte)items.Count;
            int offset = OFFSET_ITEMS;
            foreach (KeyValuePair<int, byte[]> item in items)
            {
                // For example, key 403 is written as 0x04 followed by 0x03.
                data[offset] = ToBCD(item.Key / 100);
                data[offset + 1] = ToBCD(item.Key % 100);
                // Each item takes 8 bytes; its eighth, reserved byte stays 0.
                Array.Copy(item.Value, 0, data, offset + 2, 5);
                offset += ITEM_SIZE;
            }
            // The file always has the fixed size; unused bytes are zero.
            File.WriteAllBytes(path, data);
        }

        /// <summary>
        /// 設定ファイルを読み込みます
        /// </summary>
        public void Load(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            // Cleared first so the file's items replace the old ones; when a key appears twice in
            // the file, the later item wins.
            items.Clear();
            for (int i = 0; i < DataUtility.toByte(data, OFFSET_COUNT); i++)
            {
                uint offset = (uint)(OFFSET_ITEMS + i * ITEM_SIZE);
                // The key is rebuilt from the two BCD bytes: 0x02 0x01 gives 201.
                items[DataUtility.toByteBCD1(data, offset) * 100 + DataUtility.toByteBCD1(data, offset + 1)] = DataUtility.toBytes(data, offset + 2, 5);
            }
        }

        private static byte ToBCD(int value)
        {
            // For example, 42 becomes 0x42; the encoding is valid for 0 to 99.
            return (byte)((value / 10 << 4) | (value % 10));
        }

        /// <summary>
        /// 動画に付けるファイル情報 ("FINF", ファイルバージョン16バイト, 画質モード, 機種タイプ, 予約; PictureData.FILE_INFO_SIZEバイト)
        /// </summary>
        public byte[] FileInfoData
        {
            get
            {
                // Bytes not written below stay zero.
                byte[] data = new byte[DataLibrary.Pictures.Types.PictureData.FILE_INFO_SIZE];
                Encoding.ASCII.GetBytes("FINF").CopyTo(data, 0);
                byte[] version = Encoding.ASCII.GetBytes(CommonConst.DEFAULT_FILE_VERSION);
                // The version is cut to 16 bytes, and a shorter one is followed by zero bytes.
                Array.Copy(version, 0, data, 4, Math.Min(16, version.Length));
                // Missing settings fall back to the default record mode and device type.
                data[20] = (byte)(GetQualityMode() ?? (int)DataLibrary.CommonConst.RecMode.NOMAL);
                data[21] = (byte)(GetDeviceType() ?? CommonConst.DEVICETYPE_ALLINONE);
                return data;
            }
        }

        public override bool Equals(object obj)
        {
            SettingInfo other = obj as SettingInfo;
            // Equal when both hold the same keys with the same data bytes.
            return other != null && items.Count == other.items.Count
                && items.All(item => other.items.ContainsKey(item.Key) && other.items[item.Key].SequenceEqual(item.Value));
        }

        public override int GetHashCode()
        {
            // Uses keys only, so equal objects always get the same hash.
            return items.Aggregate(17, (hash, item) => hash * 31 + item.Key);
        }
    }
}
