/*
 * Tests FileUtil's file handling. It checks which MP4 names count as chapter files under a MOVE
 * folder and how the trip name and number are cut from them. It also covers the extension and
 * folder-name checks, zip archives of a folder or of one renamed file, and the DAT-to-MP4
 * conversion, judged by the length of the output video.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using SportsDriveRecorder.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    // Serial: FileUtil.ReadFile converts into fixed temporary file names, and forms share the UI thread
    [Collection("Serial")]
    public class FileUtilTests
    {
        [Fact]
        public void GetMoveFilesKeepsChapterFilesOfTheMoveFolders()
        {
            string card = TestData.NewFolder();
            string move = Directory.CreateDirectory(Path.Combine(card, "MOVE", "MOVE001")).FullName;
            // Two accepted name forms (M plus 16 digits, and 12 digits, an underscore and four
            // digits) sit beside a non-digit suffix and a free name, both of which must be
            // skipped.
            foreach (string name in new[] { "M1412251030000001.MP4", "141225103000_0002.MP4", "M141225103000XXXX.MP4", "notes.MP4" })
            {
                File.WriteAllText(Path.Combine(move, name), "");
            }
            // A matching name placed directly in MOVE, not in a numbered subfolder, must also be
            // skipped.
            File.WriteAllText(Path.Combine(card, "MOVE", "M1412251030000009.MP4"), "");

            var list = FileUtil.GetMoveFiles(Path.Combine(card, "MOVE")).Select(Path.GetFileName).OrderBy(n => n).ToList();

            Assert.Equal(new[] { "141225103000_0002.MP4", "M1412251030000001.MP4" }, list);
            // A path to a file in MOVE, here one that does not exist, is taken as its folder and
            // gives the same list.
            Assert.Equal(list, FileUtil.GetMoveFiles(Path.Combine(card, "MOVE", "VREC_MOV_MNG.DAT")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("141225103000", FileUtil.GetTripName(list[1]));
            Assert.Equal("141225103000", FileUtil.GetTripName(list[0]));
            // The number after the underscore, 0002, reads as 2. The non-digit suffix gives 0, and
            // a free name gives an empty trip name.
            Assert.Equal(2, FileUtil.GetOiban(list[0]));
            Assert.Equal(0, FileUtil.GetOiban("M141225103000XXXX.MP4"));
            Assert.Equal("", FileUtil.GetTripName("notes.MP4"));

            string single = Path.Combine(move, "notes.MP4");
            // A single MP4 path is returned as given even when its name matches neither form;
            // another extension gives an empty result.
            Assert.Equal(new[] { single }, FileUtil.GetMoveFiles(single));
            Assert.Empty(FileUtil.GetMoveFiles(Path.Combine(move, "other.TXT")));
        }

        [Fact]
        public void ExtensionEqualsIgnoresCaseAndNeedsTheDot()
        {
            Assert.True(FileUtil.ExtensionEquals("/a/b/clip.mp4", FileUtil.EXTENSION_MP4));
            // The extension must be passed with its dot. Comparison ignores case, and a null path
            // gives false.
            Assert.False(FileUtil.ExtensionEquals("/a/b/clip.mp4", "MP4"));
            Assert.False(FileUtil.ExtensionEquals("/a/b/clip.dat", FileUtil.EXTENSION_MP4));
            Assert.False(FileUtil.ExtensionEquals(null, FileUtil.EXTENSION_MP4));
        }

        [Fact]
        public void AFolderNameRefusesSeparatorsAndWindowsReservedCharacters()
        {
            // Returns true for an acceptable name; spaces are allowed.
            Assert.True(FileUtil.CheckInvalidFileName("20141225 trip"));
            foreach (string name in new[] { "x\\y", "x/y", "a:b", "a*b", "a?b", "a|b" })
            {
                Assert.False(FileUtil.CheckInvalidFileName(name), name);
            }
        }

        [Fact]
        public void ArchivesHoldTheFolderTreeOrTheOneFileUnderItsName()
        {
            string src = TestData.NewFolder();
            File.WriteAllText(Path.Combine(src, "a.kml"), "<kml/>");
            Directory.CreateDirectory(Path.Combine(src, "files"));
            File.WriteAllText(Path.Combine(src, "files", "b.txt"), "bee");
            string outDir = TestData.NewFolder();

            string zip = FileUtil.CreateArchiveFile(src, outDir);
            using (var file = new ZipFile(zip))
            {
                // Backslashes become slashes so the check holds whichever separator the entries
                // use.
                var names = file.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "a.kml", "files/b.txt" }, names);
            }

            // One file is stored under the given entry name instead of its own, and keeps its
            // content.
            string one = FileUtil.CreateTempArchiveFile(Path.Combine(src, "files", "b.txt"), outDir, "doc.kml");
            using (var file = new ZipFile(one))
            {
                ZipEntry entry = file.Cast<ZipEntry>().Single();
                Assert.Equal("doc.kml", entry.Name);
                using (var reader = new StreamReader(file.GetInputStream(entry))) { Assert.Equal("bee", reader.ReadToEnd()); }
            }
        }

        [Fact]
        public void ReadFileTurnsADatRecordingIntoAnMp4AtItsPreviewRate()
        {
            string dat = Path.Combine(TestData.NewFolder(), "REC.DAT");
            // rate code 01 = 5 frames a second: 10 frames make two seconds of video
            TestData.WriteDat(dat, new DateTime(2014, 12, 25, 10, 30, 0), 10, 0x01, 16000);

            string mp4 = FileUtil.ReadFile(dat);

            Assert.True(File.Exists(mp4));
            // The video length may be within 0.2 s either side of the expected two seconds.
            Assert.InRange(TestData.Duration(mp4), 1.8, 2.2);
        }
    }
}
