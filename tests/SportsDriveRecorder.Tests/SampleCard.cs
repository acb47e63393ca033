/*
 * Writes the sample card: MOVE/MOVE001 and MOVE002 with two trips of chapter MP4s (ffmpeg test
 * video with sound, each followed by its 'udat' data block of 10 frames a second: a position moving
 * north-east from Tokyo tower, changing speed and G, GPS lost for two seconds in the first trip's
 * last chapter), VREC_MOV_MNG.DAT, MOV_PRCT.DAT with a G event and a switch event, SETINF.DAT, and
 * beside MOVE an old-format recording REC0001.DAT.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// Root writes the card on first use into a new temporary folder through the Lazy, and every
    /// later call returns that same path, so a test that changed the files would affect the others.
    /// </summary>
    public static class SampleCard
    {
        public const int CHAPTER_MS = 4000;
        public const int FRAME_MS = 100;
        /// <summary>
        /// Each name is parsed by ChapterStart with the format yyMMddHHmmss and also starts every
        /// chapter file name of its trip.
        /// </summary>
        public static readonly string[] TRIPS = { "141225103000", "141225110000" };
        /// <summary>
        /// Chapters per trip, 3 + 2 = 5 in all, the count TreeDataGridViewTests expects.
        /// </summary>
        public static readonly int[] CHAPTERS = { 3, 2 };
        /// <summary>(trip, chapter, data frame index) of the G event and the switch event</summary>
        public static readonly int[,] EVENTS = { { 0, 1, 15 }, { 1, 0, 20 } };

        private static readonly Lazy<string> shared = new Lazy<string>(() => Write(TestData.NewFolder()));

        /// <summary>A sample card shared by the tests (read only).</summary>
        public static string Root { get { return shared.Value; } }

        public static DateTime ChapterStart(int trip, int chapter)
        {
            // Chapter c begins c * 4000 ms after its trip's start, so ChapterStart(0, 2) is 8
            // seconds after the first trip's start.
            return DateTime.ParseExact(TRIPS[trip], "yyMMddHHmmss", null).AddMilliseconds(chapter * CHAPTER_MS);
        }

        public static string FileName(int trip, int chapter)
        {
            // The chapter number is 1-based and four digits, so FileName(1, 0) is TRIPS[1] +
            // "0001".
            return TRIPS[trip] + (chapter + 1).ToString("0000");
        }

        public static string Write(string root)
        {
            string move = Path.Combine(root, "MOVE");
            var vrec = new List<byte[]>();
            for (int t = 0; t < TRIPS.Length; t++)
            {
                string dir = Directory.CreateDirectory(Path.Combine(move, "MOVE00" + (t + 1))).FullName;
                for (int c = 0; c < CHAPTERS[t]; c++)
                {
                    string mp4 = Path.Combine(dir, "M" + FileName(t, c) + ".MP4");
                    // Each chapter is CHAPTER_MS / 1000 = 4 seconds long, and its tone is 440 +
                    // 110 * c Hz (440, 550, 660), so chapters differ in sound as well as position.
                    Ffmpeg(string.Format("-f lavfi -i testsrc=size=320x240:rate=15:duration={0} -f lavfi -i sine=frequency={1}:duration={0} " +
                        "-c:v libx264 -preset ultrafast -pix_fmt yuv420p -c:a aac \"{2}\"", CHAPTER_MS / 1000, 440 + 110 * c, mp4));
                    var frames = new List<byte[]>();
                    for (int i = 0; i < CHAPTER_MS / FRAME_MS; i++) { frames.Add(Frame(t, c, i)); }
                    AppendUserData(mp4, frames);
                    // The list record starts with a copy of the chapter's first 64-byte data
                    // frame, is zero-padded to LIST_RECORD_SIZE, and carries the chapter file name
                    // from offset 64.
                    byte[] head = frames[0];
                    byte[] record = new byte[CardData.LIST_RECORD_SIZE];
                    Array.Copy(head, record, head.Length);
                    Encoding.ASCII.GetBytes(FileName(t, c)).CopyTo(record, 64);
                    vrec.Add(record);
                }
            }
            // WriteList appends the 0xFF end record to vrec itself.
            WriteList(Path.Combine(move, "VREC_MOV_MNG.DAT"), vrec);

            var prct = new List<byte[]>();
            for (int e = 0; e < EVENTS.GetLength(0); e++)
            {
                byte[] record = new byte[CardData.LIST_RECORD_SIZE];
                byte[] frame = Frame(EVENTS[e, 0], EVENTS[e, 1], EVENTS[e, 2]);
                Array.Copy(frame, record, frame.Length);
                // The first EVENTS row, the G event, gets type 0x10 and the second gets 0x20.
                record[0] = (byte)(e == 0 ? 0x10 : 0x20);
                // This replaces the timestamp copied from the frame (i * FRAME_MS) with the bare
                // frame index.
                TestData.PutUInt32(record, 40, (uint)EVENTS[e, 2]);
                Encoding.ASCII.GetBytes(FileName(EVENTS[e, 0], EVENTS[e, 1])).CopyTo(record, 64);
                record[80] = 1;
                prct.Add(record);
            }
            WriteList(Path.Combine(move, "MOV_PRCT.DAT"), prct);

            // SETINF.DAT: G trigger 0.45 G (01/01), quality standard (02/01), device type all-in-one (09/01)
            byte[] setting = new byte[32000];
            setting[64] = 3;
            byte[][] items = { new byte[] { 0x01, 0x01, 0, 45 }, new byte[] { 0x02, 0x01, 0, 1 }, new byte[] { 0x09, 0x01, 0, 0 } };
            // The three items go to offsets 80, 88 and 96; only the first four bytes of each
            // eight-byte slot are set.
            for (int i = 0; i < items.Length; i++) { items[i].CopyTo(setting, 80 + 8 * i); }
            File.WriteAllBytes(Path.Combine(move, "SETINF.DAT"), setting);

            // The old-format recording lies beside MOVE, not inside it, and starts at the first
            // chapter's time with 20 pictures, rate code 0 and 16000 sound bytes.
            TestData.WriteDat(Path.Combine(root, "REC0001.DAT"), ChapterStart(0, 0), 20, 0x00, 16000);
            return root;
        }

        /// <summary>Data frame i of a chapter: 64-byte record, position in the chapter at +40.</summary>
        public static byte[] Frame(int trip, int chapter, int i)
        {
            // n counts frames across the whole trip, so position and speed carry on across chapter
            // boundaries: chapter 1, frame 5 gives n = 45.
            int n = chapter * (CHAPTER_MS / FRAME_MS) + i;
            // Frames 10 to 29 of the first trip's third chapter, 20 frames of 100 ms, make the two
            // seconds without GPS; their longitude is written as null.
            bool gpsLost = trip == 0 && chapter == 2 && i >= 10 && i < 30;
            // Speed swings between 20 and 60; longitude and latitude each grow by 0.00002 a frame,
            // and the second trip is shifted 0.01 in longitude.
            double speed = 40 + 20 * Math.Sin(n / 10.0);
            return TestData.Record(0x17, ChapterStart(trip, chapter).AddMilliseconds(i * FRAME_MS),
                gpsLost ? (double?)null : 139.7454 + trip * 0.01 + n * 0.00002, 35.6586 + n * 0.00002,
                speed, 0.3 * Math.Sin(n / 5.0), 0.2 * Math.Cos(n / 7.0), 45, !gpsLost, (uint)(i * FRAME_MS));
        }

        private static void AppendUserData(string mp4, List<byte[]> frames)
        {
            // The block goes after the MP4's own content: a four-byte big-endian size counting the
            // size field and tag (8 bytes), the setting info and 64 bytes per frame, then the
            // "udat" tag, the setting info and the frames, so 40 frames give 8 + info.Length +
            // 2560.
            byte[] info = new SettingInfo().FileInfoData;
            using (FileStream fs = new FileStream(mp4, FileMode.Append))
            {
                byte[] size = new byte[4];
                TestData.PutUInt32(size, 0, (uint)(8 + info.Length + frames.Count * 64));
                fs.Write(size, 0, 4);
                fs.Write(Encoding.ASCII.GetBytes("udat"), 0, 4);
                fs.Write(info, 0, info.Length);
                frames.ForEach(f => fs.Write(f, 0, f.Length));
            }
        }

        private static void WriteList(string path, List<byte[]> records)
        {
            byte[] end = new byte[CardData.LIST_RECORD_SIZE];
            // The end record is all zero apart from a first byte of 0xFF; it is added to the
            // caller's list.
            end[0] = 0xFF;
            records.Add(end);
            using (FileStream fs = File.Create(path)) { records.ForEach(r => fs.Write(r, 0, r.Length)); }
        }

        public static void Ffmpeg(string args)
        {
            // ffmpeg must be found on the PATH; -y overwrites existing output, -nostdin keeps it
            // from reading the console, and a non-zero exit code throws with the arguments in the
            // message.
            var info = new ProcessStartInfo("ffmpeg", "-y -nostdin -loglevel error " + args) { UseShellExecute = false };
            using (var p = Process.Start(info))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) { throw new InvalidOperationException("ffmpeg " + args); }
            }
        }
    }
}
