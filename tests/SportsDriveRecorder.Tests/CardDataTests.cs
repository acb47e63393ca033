/*
 * Opens the sample card written by SampleCard through CardData, using both its MOVE folder and its
 * REC0001.DAT recording. Checks trips, chapters, frames, events, event ranges, thumbnails, KMZ
 * export and settings files. Most expected values come from SampleCard's constants and helpers, so
 * a change to the sample must keep them in step. Each test opens its own CardData in a using
 * block, so nothing carries over between tests.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    // Serial: FileUtil.ReadFile converts into fixed temporary file names, and forms share the UI thread
    [Collection("Serial")]
    public class CardDataTests
    {
        /// <summary>
        /// Each call builds a new CardData over the MOVE folder, so every caller disposes it.
        /// </summary>
        private static CardData Open() { return new CardData(Path.Combine(SampleCard.Root, "MOVE"), false); }

        [Fact]
        public void TheSampleCardOpensWithItsTripsChaptersFramesAndEvents()
        {
            using (CardData card = Open())
            {
                // The sequence of chapter counts, one per trip, must equal SampleCard.CHAPTERS in
                // trip order.
                Assert.Equal(SampleCard.CHAPTERS, card.TripList.Select(t => t.ChapterDataList.Count));
                ChapterData second = card.TripList[0].ChapterDataList[1];
                Assert.Equal(SampleCard.ChapterStart(0, 1), second.StartTime);
                // The span may differ from CHAPTER_MS by up to 100 either way rather than match
                // exactly.
                Assert.InRange(second.FrameTimeSpan, SampleCard.CHAPTER_MS - 100, SampleCard.CHAPTER_MS + 100);
                Assert.Same(card.TripList[0].ChapterDataList[0], second.PrevChapterData);
                Assert.Equal("M" + SampleCard.FileName(0, 1) + ".MP4", Path.GetFileName(second.PathMp4));

                var frames = second.GetPictureData(true).Video.GetCameraFrames(0);
                Assert.Equal(SampleCard.CHAPTER_MS / SampleCard.FRAME_MS, frames.Count);
                var frame = frames[1500];
                // times are kept to the second
                Assert.Equal(SampleCard.ChapterStart(0, 1).AddSeconds(1), frame.Time);
                Assert.True(frame.GPS && frame.Ex.IsFrameEnable);
                Assert.Equal(WebMapControl.IconId.Icon1, frame.Ex.Direction);

                // Frame 1500 of the first trip's third chapter is checked as having no GPS fix and
                // zero coordinates.
                var lost = card.TripList[0].ChapterDataList[2].GetPictureData(true).Video.GetCameraFrames(0)[1500];
                Assert.False(lost.GPS);
                Assert.Equal(0, lost.Longitude + lost.Latitude);

                Assert.Equal(new[] { MoveProtectInfo.DetectStatus.G, MoveProtectInfo.DetectStatus.SW }, card.MoveProtectList.Select(i => i.Detect).ToArray());
                Assert.Same(second, card.MoveProtectList[0].EventChapter);
                Assert.Same(card.TripList[1].ChapterDataList[0], card.MoveProtectList[1].EventChapter);
                // speeds keep their tenths
                Assert.Equal(24.9, second.VrecMoveManagerInfo.Speed, 6);
                Assert.Equal(25.9, card.MoveProtectList[0].Speed, 6);
            }
        }

        [Fact]
        public void AnEventSpansTheChaptersAroundIt()
        {
            using (CardData card = Open())
            {
                var chapters = card.TripList[0].ChapterDataList;
                int span = chapters[0].FrameTimeSpan;
                System.Collections.Generic.List<ChapterData> list;
                int eventSTS, startSTS, endSTS;
                card.GetEventChapter(card.MoveProtectList[0], out list, out eventSTS, out startSTS, out endSTS);

                // 1.5 s into the second chapter: the 12 s before reach back into the first, the 8 s after
                // into the third, and both are cut at the trip's ends
                Assert.Equal(chapters, list);
                // eventSTS counts from the start of list[0], so an event 1500 into chapter 1 lies
                // at the first chapter's span plus 1500. startSTS is 0 because the range before
                // the event is cut at the list's start, and endSTS is the whole list's total span.
                Assert.Equal(span + 1500, eventSTS);
                Assert.Equal(0, startSTS);
                Assert.Equal(chapters.Sum(c => c.FrameTimeSpan), endSTS);
                // GetEventFrame gives the event's offset from the start of the chapter passed:
                // eventSTS from the first chapter, and 1500 from the event's own chapter.
                Assert.Equal(eventSTS, card.GetEventFrame(card.MoveProtectList[0], list[0]));
                Assert.Equal(1500, card.GetEventFrame(card.MoveProtectList[0], chapters[1]));

                card.GetEventChapter(card.MoveProtectList[1], out list, out eventSTS, out startSTS, out endSTS);
                // 2 s into the first chapter of the second trip: no chapter before it, the 8 s after reach its second
                Assert.Equal(card.TripList[1].ChapterDataList, list);
                Assert.Equal(2000, eventSTS);
                Assert.Equal(0, startSTS);
                Assert.Equal(list.Sum(c => c.FrameTimeSpan), endSTS);
            }
        }

        [Fact]
        public void ADatRecordingIsACardOfOneChapter()
        {
            using (CardData card = new CardData(Path.Combine(SampleCard.Root, "REC0001.DAT"), false))
            {
                ChapterData chapter = card.TripList.Single().ChapterDataList.Single();
                // The recording's single chapter must span within 200 of 2000, and a DAT file
                // yields no events.
                Assert.InRange(chapter.FrameTimeSpan, 1800, 2200);
                Assert.Empty(card.MoveProtectList);
            }
        }

        [Fact]
        public void ThumbnailsAreMadeOnceAskedAndAnnounced()
        {
            using (CardData card = Open())
            {
                ChapterData chapter = card.TripList[1].ChapterDataList[1];
                int created = 0;
                chapter.CreatedThumbnail += (s, e) => created++;
                // Before a thumbnail exists, asking without creating gives an empty string. Asking
                // with true makes the file and raises CreatedThumbnail once, and a later call
                // without creating returns the same path without raising it again.
                Assert.Equal("", chapter.GetPathThumbnail(false));
                string path = chapter.GetPathThumbnail(true);
                Assert.True(File.Exists(path));
                Assert.Equal(path, chapter.GetPathThumbnail(false));
                Assert.Equal(1, created);

                int events = 0;
                card.CreatedProtectThumbnail += (s, e) => events++;
                Assert.True(File.Exists(card.GetPathProtectThumbnail(true, card.MoveProtectList[1])));
                Assert.Equal(1, events);
            }
        }

        [Fact]
        public void ARecordWithABadFileNameIsNotTaken()
        {
            // The record holds the first 64 bytes of a sample frame, with byte 0 overwritten, and
            // a 16-character file name at offset 64. Only the sample's own name makes IsInfoEnable
            // true; the two other names below make it false.
            byte[] record = new byte[CardData.LIST_RECORD_SIZE];
            Array.Copy(SampleCard.Frame(0, 0, 0), record, 64);
            record[0] = 0x10;
            System.Text.Encoding.ASCII.GetBytes(SampleCard.FileName(0, 0)).CopyTo(record, 64);
            Assert.True(new MoveProtectInfo(record, MoveProtectInfo.DetectStatus.G).IsInfoEnable);
            System.Text.Encoding.ASCII.GetBytes("ABCDEFGHIJKL0001").CopyTo(record, 64);
            Assert.False(new MoveProtectInfo(record, MoveProtectInfo.DetectStatus.G).IsInfoEnable);
            System.Text.Encoding.ASCII.GetBytes("1412251030000000").CopyTo(record, 64);
            Assert.False(new MoveProtectInfo(record, MoveProtectInfo.DetectStatus.G).IsInfoEnable);
        }

        [Fact]
        public void KmzHoldsTheTripTrackAndChapterPlacemarksOrTheEvent()
        {
            using (CardData card = Open())
            {
                string dir = TestData.NewFolder();
                // The ampersand in the file name checks escaping: LoadXml must parse the KML, and
                // the name, taken without its extension, appears as &amp;.
                KmlUtil.ExportKmz(card.TripList[0].ChapterDataList, Path.Combine(dir, "trip & more.kmz"));
                string kml = ReadKml(Path.Combine(dir, "trip & more.kmz"));
                new System.Xml.XmlDocument().LoadXml(kml);
                Assert.Contains("<name>trip &amp; more</name>", kml);
                // One Point per chapter of the first trip is expected.
                Assert.Equal(3, CountOf(kml, "<Point>"));
                // 120 frames less the 20 without a position
                Assert.Equal(100, CountOf(kml, "<gx:coord>"));
                // Times are written in the KML as UTC with a Z suffix.
                Assert.Contains("2014-12-25T01:30:00Z", kml);

                System.Collections.Generic.List<ChapterData> list;
                int eventSTS, startSTS, endSTS;
                card.GetEventChapter(card.MoveProtectList[1], out list, out eventSTS, out startSTS, out endSTS);
                // Exporting an event's chapter range produces a single Point placemark and
                // includes the event label text.
                KmlUtil.ExportKmz(list, startSTS, endSTS, card.MoveProtectList[1], Path.Combine(dir, "event.kmz"));
                kml = ReadKml(Path.Combine(dir, "event.kmz"));
                Assert.Equal(1, CountOf(kml, "<Point>"));
                Assert.Contains("イベント", kml);
            }

            // a recording without data frames gives a track without points
            using (CardData card = new CardData(Path.Combine(SampleCard.Root, "REC0001.DAT"), false))
            {
                string kmz = Path.Combine(TestData.NewFolder(), "rec.kmz");
                KmlUtil.ExportKmz(card.TripList[0].ChapterDataList, kmz);
                Assert.Equal(0, CountOf(ReadKml(kmz), "<gx:coord>"));
            }
        }

        private static string ReadKml(string kmz)
        {
            // The KMZ must hold exactly one entry, or Single throws.
            using (var zip = new ZipFile(kmz))
            using (var reader = new StreamReader(zip.GetInputStream(zip.Cast<ZipEntry>().Single()))) { return reader.ReadToEnd(); }
        }

        /// <summary>
        /// Removes every occurrence and divides the length lost by the part's length. For example,
        /// "&lt;a&gt;&lt;a&gt;" with "&lt;a&gt;" gives (6 - 0) / 3 = 2.
        /// </summary>
        private static int CountOf(string text, string part) { return (text.Length - text.Replace(part, "").Length) / part.Length; }

        [Fact]
        public void SettingsSaveAndLoadBackEqual()
        {
            SettingInfo setting = new SettingInfo();
            setting.SetGTrgLevel(45);
            setting.SetModAngle(false, -30);
            setting.SetQualityMode(2);
            string path = Path.Combine(TestData.NewFolder(), "GROUP.DAT");
            setting.Save(path);
            // Save writes a settings file of a fixed 32000 bytes.
            Assert.Equal(32000, new FileInfo(path).Length);

            SettingInfo read = new SettingInfo();
            read.Load(path);
            Assert.True(setting.Equals(read));
            bool? sw; int? angle;
            read.GetModAngle(out sw, out angle);
            Assert.Equal(-30, angle);
            Assert.Equal(45, read.GetGTrgLevel());
            // A setting never set reads back as null. Setting it afterwards makes Equals report
            // the two objects as different.
            Assert.Null(read.GetRecSound());
            read.SetRecSound(1);
            Assert.False(setting.Equals(read));

            SettingInfo card = new SettingInfo();
            card.Load(Path.Combine(SampleCard.Root, "MOVE", "SETINF.DAT"));
            Assert.Equal(0, card.GetDeviceType());
            // A value equal to the lower bound passes the check, while 0.71, just above the upper
            // bound, fails.
            Assert.True(SettingInfo.checkRange(0.3m, 0.3m, 0.7m, true));
            Assert.False(SettingInfo.checkRange(0.71m, 0.3m, 0.7m, true));
        }
    }
}
