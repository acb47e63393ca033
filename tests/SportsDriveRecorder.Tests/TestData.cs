/*
 * Writes recorder data in the layouts the program reads (big-endian numbers, date-times as seconds
 * since 2000-01-01, see DataLibrary.Util.DataUtility), for the tests and for trying the program.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SportsDriveRecorder.Tests
{
    public static class TestData
    {
        /// <summary>
        /// The same four bytes go into a DAT file's header at 44, the block header at 28 and every
        /// descriptor at 60.
        /// </summary>
        public static readonly byte[] ID = { 0x12, 0x34, 0x56, 0x78 };

        public static string NewFolder()
        {
            // A random name under the temporary folder gives each call a fresh, empty folder;
            // nothing here deletes it.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sdr-test-" + Path.GetRandomFileName())).FullName;
        }

        public static void PutUInt32(byte[] d, int off, uint v)
        {
            // Big-endian, most significant byte first: 0x12345678 is written as 12 34 56 78.
            d[off] = (byte)(v >> 24); d[off + 1] = (byte)(v >> 16); d[off + 2] = (byte)(v >> 8); d[off + 3] = (byte)v;
        }

        public static void PutDateTime(byte[] d, int off, DateTime t)
        {
            // The uint cast drops fractions, so times are stored in whole seconds.
            PutUInt32(d, off, (uint)(t - new DateTime(2000, 1, 1)).TotalSeconds);
        }

        /// <summary>
        /// A 64-byte record of the recorder's layout (see MoveProtectInfo): a null longitude writes
        /// FF FF FF (no position); heading in degrees at +14; timeStamp at +40.
        /// </summary>
        public static byte[] Record(byte type, DateTime time, double? lon, double lat, double speed, double gx, double gy, int heading, bool gps, uint timeStamp)
        {
            byte[] d = new byte[64];
            d[0] = type;
            PutDateTime(d, 2, time);
            for (int i = 0; i < 2; i++)
            {
                double? v = i == 0 ? lon : lat;
                // Degrees are stored in 1/36000 units (a tenth of an arcsecond) in three bytes,
                // with 0x800000 as the sign bit: a latitude of 35.6586 gives 35.6586 * 36000 =
                // 1283709.6, rounded to 1283710.
                uint units = v == null ? 0xFFFFFF : (uint)Math.Round(Math.Abs(v.Value) * 36000) | (v < 0 ? 0x800000u : 0);
                d[6 + 3 * i] = (byte)(units >> 16); d[7 + 3 * i] = (byte)(units >> 8); d[8 + 3 * i] = (byte)units;
            }
            // Five big-endian 16-bit words at offsets 12 to 21: speed in tenths (40 becomes 400),
            // heading, gx and gy in thousandths, then 1000; a negative value keeps its
            // two's-complement low 16 bits, so -300 is written FE D4.
            int[] words = { (int)Math.Round(speed * 10), heading, (int)Math.Round(gx * 1000), (int)Math.Round(gy * 1000), 1000 };
            for (int i = 0; i < words.Length; i++) { d[12 + 2 * i] = (byte)(words[i] >> 8); d[13 + 2 * i] = (byte)words[i]; }
            // Bytes 29 and 31 are 0x04 with GPS and 0x00 without; byte 30 is always 0x10.
            d[29] = d[31] = (byte)(gps ? 0x04 : 0x00);
            d[30] = 0x10;
            PutUInt32(d, 40, timeStamp);
            return d;
        }

        /// <summary>A JPEG picture of a plain colour with a moving bar, as one recorder frame.</summary>
        public static byte[] Jpeg(int index, int width = 160, int height = 120)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.FromArgb(40, 80, 120));
                // The 10-pixel bar moves 10 pixels per index and wraps at the width: index 16 at
                // width 160 is drawn at x = 0 again.
                g.FillRectangle(Brushes.Orange, (index * 10) % width, 0, 10, height);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// An old-format .DAT recording: 0x2000-byte header with the preview-rate setting (detail 10,
        /// function 3), then one block of channel-1 JPEG frames and mu-law sound frames.
        /// </summary>
        public static void WriteDat(string path, DateTime start, int frames, byte rateCode, int soundBytes)
        {
            byte[] header = new byte[0x2000];
            Array.Copy(ID, 0, header, 44, 4);
            header[64] = 1;
            header[80] = 0x10; header[81] = 0x03; header[82] = rateCode;

            var payloads = new List<byte[]>();
            var descriptors = new List<byte[]>();
            // One picture entry per frame, plus a single sound entry (i == frames) placed last
            // when soundBytes is above 0.
            for (int i = 0; i < frames + (soundBytes > 0 ? 1 : 0); i++)
            {
                bool sound = i == frames;
                byte[] payload = sound ? new byte[soundBytes] : Jpeg(i);
                // The sound payload repeats a 32-byte pattern: 16 bytes of 0x80 ^ 0x30 = 0xB0,
                // then 16 bytes of 0x80.
                if (sound) { for (int k = 0; k < payload.Length; k++) { payload[k] = (byte)(0x80 ^ (k % 32 < 16 ? 0x30 : 0x00)); } }
                byte[] desc = new byte[64];
                // Entries are stamped one second apart from start, the sound entry included.
                PutDateTime(desc, 2, start.AddSeconds(i));
                desc[32] = 1;
                PutUInt32(desc, 36, (uint)payload.Length);
                // 0xAA marks the sound descriptor and 0x55 a picture descriptor.
                desc[44] = (byte)(sound ? 0xAA : 0x55);
                Array.Copy(ID, 0, desc, 60, 4);
                payloads.Add(payload);
                descriptors.Add(desc);
            }
            int dataSize = 0;
            payloads.ForEach(p => dataSize += p.Length);
            byte[] blockHeader = new byte[48];
            // The block size counts the 48-byte block header, all payloads and 64 bytes per
            // descriptor: 20 pictures plus sound give 21 descriptors, or 1344 bytes of them.
            PutUInt32(blockHeader, 0, (uint)(48 + dataSize + 64 * descriptors.Count));
            PutUInt32(blockHeader, 8, (uint)dataSize);
            Array.Copy(ID, 0, blockHeader, 28, 4);

            // The file holds the header, the block header, all payloads in order, and then all
            // descriptors after the payloads.
            using (FileStream fs = File.Create(path))
            {
                fs.Write(header, 0, header.Length);
                fs.Write(blockHeader, 0, blockHeader.Length);
                payloads.ForEach(p => fs.Write(p, 0, p.Length));
                descriptors.ForEach(p => fs.Write(p, 0, p.Length));
            }
        }

        /// <summary>Duration in seconds of a media file, read by ffprobe.</summary>
        public static double Duration(string path)
        {
            // ffprobe, which must be found on the PATH, prints only the duration value, with no
            // section or key names.
            var info = new System.Diagnostics.ProcessStartInfo("ffprobe",
                "-v error -show_entries format=duration -of default=nw=1:nk=1 \"" + path + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = System.Diagnostics.Process.Start(info))
            {
                // Standard output is read to its end before WaitForExit, so a full output pipe
                // cannot leave both processes waiting; the invariant culture parses ffprobe's '.'
                // decimal point.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return double.Parse(text.Trim(), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
