/*
 * Gathers the file helpers the viewer uses: recorder data conversion, ZIP building, temporary
 * files, path checks, moving files and finding recordings to move. ReadFile loads a whole data
 * file and walks its blocks and frame descriptors into the private VideoInfo and VideoFrame
 * records. It writes the channel 1 video and audio payloads to fixed temporary files and hands
 * them to FfmpegUtil to produce one MP4. CreateArchiveFile and CreateTempArchiveFile open a
 * ZipOutputStream and feed it through ArchiveDir and ArchiveFile. GetMoveFiles uses GetFileName to
 * tell a folder from a file, then filters candidates with GetTripName and GetOiban.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SportsDriveRecorder.Const;
using System.Text.RegularExpressions;
using System.Diagnostics;
using DataLibrary.Util;
using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Util
{
    class FileUtil
    {
        private FileUtil() { }

        /// <summary>
        /// Extensions are stored in upper case with the leading dot; ExtensionEquals upper-cases
        /// both sides, so any casing of a path matches.
        /// </summary>
        public static readonly string EXTENSION_MP4 = ".MP4";
        public static readonly string EXTENSION_DAT = ".DAT";
        public static readonly string EXTENSION_TXT = ".TXT";

        /// <summary>
        /// 指定されたファイルの拡張子を比較します
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="extension">拡張子を含む文字列</param>
        /// <returns>true:一致, false:不一致</returns>
        public static bool ExtensionEquals(string path, string extension)
        {
            bool ret = false;
            // Path.GetExtension keeps the leading dot, so the extension argument must include it,
            // as the EXTENSION_ fields do. A null argument throws inside the try and yields false.
            try { ret = Path.GetExtension(path).ToUpper() == extension.ToUpper(); }
            catch { }
            return ret;
        }

        /// <summary>
        /// 指定されたパスを結合し、階層を作成して返します
        /// </summary>
        /// <param name="path1">パス1</param>
        /// <param name="path2">パス2</param>
        /// <param name="args">パス</param>
        /// <returns>結合したパス</returns>
        public static string CombinePath(string path1, string path2, params string[] args)
        {
            string combinePath = Path.Combine(path1, path2);
            // Each extra segment is combined onto the running result in order, so CombinePath("a",
            // "b", "c", "d") gives a\b\c\d. As with Path.Combine, a rooted segment discards
            // everything before it.
            foreach (string path3 in args) { combinePath = Path.Combine(combinePath, path3); }
            return combinePath;
        }

        /// <summary>
        /// 指定されたパスを親フォルダ名とファイル名に分割して返します
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="dirPath">出力先親フォルダパス</param>
        /// <param name="fileName">出力先ファイル名</param>
        public static void GetFileName(string path, out string dirPath, out string fileName)
        {
            // Only a folder that exists on disk counts as a folder; any other path, existing or
            // not, is split into parent folder and last segment. GetMoveFiles reads the empty
            // fileName as the signal to search the whole folder.
            if (Directory.Exists(path))
            {
                dirPath = path;
                fileName = string.Empty;
            }
            else
            {
                dirPath = Path.GetDirectoryName(path);
                fileName = Path.GetFileName(path);
            }
        }

        /// <summary>
        /// One data block. _addrs is where its frame payloads start, _blockSize spans the whole
        /// block from its header, and _dataSize is the payload region ahead of the frame
        /// descriptors. frameList holds the VideoFrame records read from those descriptors.
        /// </summary>
        private class VideoInfo
        {
            public uint _addrs;
            public uint _blockSize;
            public uint _dataSize;
            public ArrayList frameList = new ArrayList();
        }

        /// <summary>
        /// One 64-byte frame descriptor. addrs is filled in by ReadFile from the running payload
        /// offset, not read from the descriptor.
        /// </summary>
        private class VideoFrame
        {
            public DateTime time;       // 時間
            public uint addrs;         // ファイル上のアドレス
            public uint frameSize;     // フレームサイズ
            public int frameID;         // フレームID
            public int pictureChannel;  // ピクチャーチャンネル
        }

        /// <summary>
        /// 指定されたファイルの内容を読み取り、DatファイルをMovieファイルに変換して返します
        /// </summary>
        /// <param name="filePath">DatファイルのPath</param>
        /// <returns>Movie変換済みファイルのPath</returns>
        public static string ReadFile(string filePath)
        {
            byte[] buff = null;
            byte[] buff2 = null;
            long fileSize = 0;
            ArrayList blockList = new ArrayList();
            uint readSize = 0x2000;
            uint addrOffset = 0;
            uint ch1Len = 0;
            uint audioSize = 0;
            uint frameAddrs = 0;
            byte[] idBuff = null;
            int frameRate = 10;

            // Output names are fixed under CommonConst.DIR_PATH_TMP, so every conversion
            // overwrites the previous conversion's temporary files and MP4.
            string datPathCh1 = CombinePath(CommonConst.DIR_PATH_TMP, "channel1.dat");
            string datPathSound = CombinePath(CommonConst.DIR_PATH_TMP, "sound.dat");
            string mp4Path = CombinePath(CommonConst.DIR_PATH_TMP, "channel1.mp4");

            using (FileStream sr = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileSize = sr.Length;
                readSize = 8192;
                // The whole file is read into memory at once and every offset below indexes this
                // buffer; a file longer than int.MaxValue bytes makes Convert.ToInt32 throw.
                buff = new byte[fileSize];
                sr.Read(buff, 0, Convert.ToInt32(fileSize));

                idBuff = new byte[4];

                // Bytes 44 to 47 of the header are the reference ID. Every block header and frame
                // descriptor must carry the same four bytes, and the first mismatch ends parsing
                // of that level.
                Array.Copy(buff, 44, idBuff, 0, 4);

                // プレビューフレームレートの取得
                int setCount = DataUtility.toByte(buff, 64);
                string speedHex = "00";
                // Settings entries are 8 bytes each from offset 80, with their count at offset 64:
                // byte 0 is the detail number, byte 1 the function number and bytes 2 to 6 the
                // data. For detail 10 with function 3, only the first data byte is kept, as a hex
                // string. If several entries match the last one wins, and if none match speedHex
                // stays "00".
                for (int i = 0; i < setCount; i++)
                {
                    byte detailNo = DataUtility.toByteBCD1(buff, (uint)(80 + i * 8));
                    byte funcNo = DataUtility.toByteBCD1(buff, (uint)(81 + i * 8));
                    byte[] dataBuff = DataUtility.toBytes(buff, (uint)(82 + i * 8), 5);

                    if (detailNo == 10 && funcNo == 3)
                    {
                        speedHex = DataUtility.toHexString(dataBuff, 0, 1);
                    }
                }
                // The setting code picks the frameRate value passed to CopyDatToMovie. For example,
                // "02" and "08" both give 2, and any code outside "00" to "09" gives 0x1c.
                switch (speedHex)
                {
                    case "00":
                        frameRate = 10;
                        break;
                    case "01":
                        frameRate = 5;
                        break;
                    case "02":
                        frameRate = 2;
                        break;
                    case "03":
                        frameRate = 1;
                        break;
                    case "04":
                        frameRate = 10;
                        break;
                    case "05":
                        frameRate = 10;
                        break;
                    case "06":
                        frameRate = 5;
                        break;
                    case "07":
                        frameRate = 5;
                        break;
                    case "08":
                        frameRate = 2;
                        break;
                    case "09":
                        frameRate = 1;
                        break;
                    default:
                        frameRate = 0x1c;
                        break;
                }

                // Block parsing starts 8192 bytes in, past the header region read above.
                addrOffset = addrOffset + readSize;
                /*フレームリスト取得*/
                while (addrOffset < fileSize)
                {
                    VideoInfo info = new VideoInfo();

                    readSize = 48;
                    // Each block begins with a 48-byte header; a header that would run past the
                    // end of the file stops the walk.
                    if ((long)addrOffset + readSize > fileSize) { break; }
                    buff2 = new byte[readSize];
                    Array.Copy(buff, addrOffset, buff2, 0, buff2.Length);

                    byte[] blockId = new byte[4];
                    // +28：G/P情報
                    // +0:ID
                    Array.Copy(buff2, 28, blockId, 0, 4);
                    if (idBuff[0] != blockId[0] || idBuff[1] != blockId[1] || idBuff[2] != blockId[2] || idBuff[3] != blockId[3])
                    {
                        break;
                    }
                    byte[] work = new byte[4];
                    // 0:ブロックサイズ
                    Array.Copy(buff2, 0, work, 0, 4);
                    info._blockSize = DataUtility.toHexUInt(work);
                    // 8:データサイズ
                    Array.Copy(buff2, 8, work, 0, 4);
                    info._dataSize = DataUtility.toHexUInt(work);

                    // A zero block size would never advance and a block end beyond the uint range
                    // would wrap, so either one stops the walk.
                    if (info._blockSize == 0 || (long)addrOffset + info._blockSize > uint.MaxValue) { break; }
                    // Frame payloads start right after the 48-byte header, and the descriptors
                    // start right after the payload region. For a block at 8192 with block size
                    // 0x10000 and data size 0x8000, payloads start at 8240 and descriptors at 8192
                    // + 48 + 32768 = 41008. The block ends at 73728.
                    uint blockEndAddrs = addrOffset + info._blockSize;
                    info._addrs = addrOffset + readSize;
                    frameAddrs = info._addrs;
                    addrOffset += readSize + info._dataSize;
                    // フレームループ
                    while (addrOffset < blockEndAddrs)
                    {
                        // Each frame descriptor is 64 bytes: time at +2, picture channel at +32,
                        // frame size at +36, frame ID at +44 and the ID check at +60.
                        readSize = 64;
                        if ((long)addrOffset + readSize > fileSize) { break; }
                        buff2 = new byte[readSize];
                        Array.Copy(buff, addrOffset, buff2, 0, buff2.Length);

                        VideoFrame frame = new VideoFrame();

                        // 2:日時
                        frame.time = DataUtility.toDateTime(buff2, 2);

                        frame.frameID = buff2[44];
                        frame.pictureChannel = buff2[32];

                        byte[] frameId = new byte[4];
                        // 60:ID
                        Array.Copy(buff2, 60, frameId, 0, 4);
                        if (idBuff[0] != frameId[0] || idBuff[1] != frameId[1] || idBuff[2] != frameId[2] || idBuff[3] != frameId[3])
                        {
                            break;
                        }

                        work = new byte[4];
                        // 36:フレームサイズ
                        Array.Copy(buff2, 36, work, 0, 4);
                        frame.frameSize = DataUtility.toHexUInt(work);
                        // A payload that would run past the file ends this block's frame loop; the
                        // frames already read are kept.
                        if ((long)frameAddrs + frame.frameSize > fileSize) { break; }

                        // Only frame ID 0x55 on picture channel 1 counts toward the video length,
                        // and only frame ID 0xaa toward the audio length. Other frames still take
                        // payload space and are listed, but are never written out.
                        if ((frame.frameID == (int)VideoId.Image) && (frame.pictureChannel == 1))
                        {
                            if ((long)ch1Len + frame.frameSize > fileSize) { break; }
                            ch1Len += frame.frameSize;
                        }
                        else if (frame.frameID == (int)VideoId.Sound)
                        {
                            if ((long)audioSize + frame.frameSize > fileSize) { break; }
                            audioSize += frame.frameSize;
                        }

                        // Payloads are packed back to back in descriptor order, so each frame's
                        // address is the previous address plus the previous size. With sizes 1000
                        // and 500 starting at 8240, the frames sit at 8240 and 9240, and the next
                        // one at 9740.
                        frame.addrs = frameAddrs;
                        frameAddrs += frame.frameSize;
                        info.frameList.Add(frame);
                        addrOffset += readSize;
                    }
                    blockList.Add(info);
                    // The next block always starts at this block's end, whatever the frame loop
                    // stopped on.
                    addrOffset = blockEndAddrs;
                }

                // 全データ取得完了後、必要な情報のみデータ化し、一時ファイルとして保持
                using (FileStream sw = new FileStream(datPathCh1, FileMode.Create))
                {
                    // The buffer is sized from the same frame filter used to total ch1Len, so the
                    // copies fill it exactly. With no matching frames, an empty channel1.dat is
                    // still written.
                    byte[] ch1Buff = new byte[ch1Len];

                    addrOffset = 0;
                    foreach (VideoInfo info in blockList)
                    {
                        foreach (VideoFrame frame in info.frameList)
                        {
                            if ((frame.frameID == (int)VideoId.Image) && (frame.pictureChannel == 1))
                            {
                                Array.Copy(buff, frame.addrs, ch1Buff, addrOffset, frame.frameSize);
                                addrOffset += frame.frameSize;
                            }
                        }
                    }
                    sw.Write(ch1Buff, 0, ch1Buff.Length);
                }

                byte[] audioBuff = new byte[audioSize];
                addrOffset = 0;
                // With no audio frames no sound file is written, and a null sound path goes to the
                // converter.
                if (audioSize > 0)
                {
                    using (FileStream sw = new FileStream(datPathSound, FileMode.Create))
                    {
                        foreach (VideoInfo info in blockList)
                        {
                            foreach (VideoFrame frame in info.frameList)
                            {
                                if (frame.frameID == (int)VideoId.Sound)
                                {
                                    buff2 = new byte[frame.frameSize];
                                    Array.Copy(buff, frame.addrs, buff2, 0, buff2.Length);

                                    Array.Copy(buff2, 0, audioBuff, addrOffset, buff2.Length);
                                    addrOffset += Convert.ToUInt32(buff2.Length);
                                }
                            }
                        }
                        sw.Write(audioBuff, 0, audioBuff.Length);
                    }
                }
                else
                {
                    // 音声データがなければnull
                    datPathSound = null;
                }
            }

            // FfmpegUtil combines the raw video and the optional sound into mp4Path, and that
            // fixed path is what the method returns.
            FfmpegUtil ffmpeg = new FfmpegUtil();
            ffmpeg.CopyDatToMovie(datPathCh1, datPathSound, frameRate, mp4Path);

            return mp4Path;
        }

        /// <summary>
        /// 新規のテンポラリフォルダを作成します
        /// </summary>
        /// <returns>テンポラリフォルダのパス</returns>
        public static string CreateTempFolder() { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName; }

        /// <summary>
        /// テンポラリファイルを新規作成します
        /// </summary>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="folder">保存先フォルダパス</param>
        /// <param name="text">ファイルに記載する文字列</param>
        /// <returns>出力先ファイルパス</returns>
        public static string CreateTempFile(System.Text.Encoding encoding, string folder, string text) { return CreateFile(encoding, folder, text, string.Empty); }

        /// <summary>
        /// ファイルを新規作成します
        /// </summary>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="folder">保存先フォルダパス</param>
        /// <param name="text">ファイルに記載する文字列</param>
        /// <param name="name">保存先ファイル名</param>
        /// <returns>出力先ファイルパス</returns>
        public static string CreateFile(System.Text.Encoding encoding, string folder, string text, string name)
        {
            // ファイル名が指定されていない場合は、一時ファイル
            string path;
            // A null or empty name gives a random file name, which is how CreateTempFile works. An
            // existing file of the same name is overwritten because the writer is opened without
            // append.
            if (string.IsNullOrEmpty(name)) { path = System.IO.Path.Combine(folder, System.IO.Path.GetRandomFileName()); }
            else { path = System.IO.Path.Combine(folder, name); }
            // フォルダが無ければ作成
            if (!System.IO.Directory.Exists(folder)) { System.IO.Directory.CreateDirectory(folder); }
            // ファイルを出力
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path, false, encoding)) { writer.Write(text); }
            return path;
        }

        /// <summary>
        /// 一時アーカイブファイルを生成します
        /// </summary>
        /// <param name="path">対象のファイル、フォルダパス</param>
        /// <param name="folder">保存先フォルダパス</param>
        /// <returns>出力先ファイルパス</returns>
        public static string CreateArchiveFile(string path, string folder)
        {
            // The archive gets a random name inside folder. path is read as a folder, and its
            // whole tree is zipped with entry names relative to it.
            string tempFilePath = Path.Combine(folder, Path.GetRandomFileName());
            using (ZipOutputStream output = new ZipOutputStream(File.Open(tempFilePath, FileMode.Create)))
            {
                try
                {
                    ArchiveDir(output, path, "");
                    // Finish writes the ZIP central directory. If archiving throws, Finish is
                    // skipped and a partial file is left at tempFilePath.
                    output.Finish();
                }
                finally { output.Close(); }
            }
            return tempFilePath;
        }

        /// <summary>
        /// 一時アーカイブファイルを生成します
        /// </summary>
        /// <param name="path">対象のファイル、フォルダパス</param>
        /// <param name="folder">保存先フォルダパス</param>
        /// <param name="name">保存先ファイル名</param>
        /// <returns>出力先ファイルパス</returns>
        public static string CreateTempArchiveFile(string path, string folder, string name)
        {
            string tempFilePath = Path.Combine(folder, Path.GetRandomFileName());
            using (ZipOutputStream output = new ZipOutputStream(File.Open(tempFilePath, FileMode.Create)))
            {
                try
                {
                    FileInfo info = new FileInfo(path);
                    // Only the single file is zipped, stored under the entry name given by name
                    // rather than its own file name.
                    ArchiveFile(output, info.FullName, name);
                    output.Finish();
                }
                finally { output.Close(); }
            }
            return tempFilePath;
        }

        private static void ArchiveDir(ZipOutputStream output, string path, string name)
        {
            DirectoryInfo dir = new DirectoryInfo(path);

            // Files of this folder are added before its subfolders, each under the current prefix,
            // so a file a.txt in subfolder sub becomes the entry sub\a.txt. Folders holding no
            // files add no entry.
            foreach (FileInfo file in dir.GetFiles())
            {
                ArchiveFile(output, file.FullName, name + file.Name);
            }

            foreach (DirectoryInfo childDir in dir.GetDirectories())
            {
                string childName = childDir.Name;
                // The trailing backslash keeps the prefix separate from the next name appended to
                // it.
                if (!childName.EndsWith("\\")) { childName += @"\"; }
                //フォルダの探索を再帰的に行う
                ArchiveDir(output, childDir.FullName, name + childName);
            }
        }

        /// <summary>
        /// Adds one Deflate entry and copies the file into it; the caller owns the ZIP stream and
        /// must call Finish after the last entry.
        /// </summary>
        public static void ArchiveFile(ZipOutputStream output, string path, string name)
        {
            //ファイルを読み込むためのStreamを作成
            using (Stream stream = File.OpenRead(path))
            {
                //Zipに登録する名前を作成
                ZipEntry entry = new ZipEntry(name);
                //Deflaterを使用して圧縮する
                entry.CompressionMethod = CompressionMethod.Deflated;
                //出力先へエントリを追加
                output.PutNextEntry(entry);
                //入力ストリームをZIPに書き出す
                byte[] buff = new byte[4096];
                int len = 0;

                // Copies 4096 bytes at a time until Read returns 0 at end of file.
                do
                {
                    len = stream.Read(buff, 0, buff.Length);
                    if (len <= 0) { break; }
                    output.Write(buff, 0, len);
                }
                while (len > 0);
            }
        }

        /// <summary>
        /// 指定パスから画像イメージの分だけImageを作成して返却します。
        /// </summary>
        /// <param name="path">イメージパス</param>
        /// <returns>Image</returns>
        public static Image CreateImage(string path)
        {
            // The file is read whole and closed at once; the image keeps that memory copy as its
            // stream, which GDI+ needs for as long as the image lives.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>
        /// 指定されたユーザアプリケーションを起動します
        /// </summary>
        /// <param name="path">起動対象のパス</param>
        public static void CreateProcess(string path)
        {
            // A path that is not an existing file is ignored silently. Otherwise Process starts it
            // with default settings, so a document opens in its associated program.
            if (File.Exists(path))
            {
                Process app = new Process();
                app.StartInfo.FileName = path;
                app.Start();
                app.Dispose();
            }
        }

        /// <summary>
        /// 指定されたパスに不正な文字が含まれているかチェックします
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>true:チェックOK, false:チェックNG</returns>
        public static bool CheckInvalidPath(string path)
        {
            char[] invalids = System.IO.Path.GetInvalidPathChars();
            // True means no invalid character was found; a null path throws.
            return path.IndexOfAny(invalids) < 0;
        }

        /// <summary>
        /// 指定された名前に不正な文字が含まれているかチェックします
        /// </summary>
        /// <param name="name">チェックする名前</param>
        /// <returns>true:チェックOK, false:チェックNG</returns>
        public static bool CheckInvalidFileName(string name)
        {
            char[] invalids = System.IO.Path.GetInvalidFileNameChars();
            // Uses the stricter file-name set plus Windows' own (Mono's set on Unix is only / and
            // NUL, and MONO_IOMAP makes \ a separator), so a name with a folder part fails.
            return name.IndexOfAny(invalids) < 0 && name.IndexOfAny("\\:*?\"<>|".ToCharArray()) < 0;
        }

        /// <summary>
        /// 指定されたファイル、フォルダを移動します
        /// </summary>
        /// <param name="sourceFileName">移動元パス</param>
        /// <param name="destFileName">移動先パス</param>
        public static void Move(string sourceFileName, string destFileName)
        {
            // Identical strings are a no-op; paths that differ only in case or form are not
            // detected here.
            if (sourceFileName == destFileName) { return; }

            // An existing destination file is deleted first, since File.Move does not overwrite,
            // and a missing destination folder is created.
            if (System.IO.File.Exists(destFileName)) { System.IO.File.Delete(destFileName); }
            string destDir = System.IO.Path.GetDirectoryName(destFileName);
            if (!System.IO.Directory.Exists(destDir)) { System.IO.Directory.CreateDirectory(destDir); }

            System.IO.File.Move(sourceFileName, destFileName);
        }

        /// <summary>
        /// 指定されたパスから移動可能なファイルパスの一覧を取得します
        /// </summary>
        /// <param name="path">対象のパス</param>
        /// <returns>パスの一覧</returns>
        public static List<string> GetMoveFiles(string path)
        {
            List<string> list = new List<string>();

            string dirPath;
            string fileName;
            GetFileName(path, out dirPath, out fileName);
            // A folder, or a file whose upper-cased name equals FILE_NAME_VREC or FILE_NAME_PRCT,
            // triggers a recursive search of its folder. Any other path is returned alone only if
            // it has an .MP4 extension; otherwise the list is empty.
            if (string.IsNullOrEmpty(fileName) || fileName.ToUpper() == CommonConst.FILE_NAME_VREC || fileName.ToUpper() == CommonConst.FILE_NAME_PRCT)
            {
                List<string> walkList = new List<string>();
                walkList.AddRange(Directory.GetFiles(dirPath, CommonConst.PATTERN_MOVE, SearchOption.AllDirectories));
                foreach (string target in walkList)
                {
                    // The regex sees the path with dirPath removed, that is the part below the
                    // searched folder. A file is kept only if it also yields a non-empty trip name
                    // and a positive number from GetOiban.
                    if (Regex.IsMatch(target.Replace(dirPath, ""), CommonConst.PATTERN_MOVE_REGEX_DIR, RegexOptions.IgnoreCase))
                    {
                        string tripName = GetTripName(target);
                        int oiban = GetOiban(target);

                        if (tripName != string.Empty && oiban > 0) { list.Add(target); }
                    }
                }
            }
            else
            {
                if (FileUtil.ExtensionEquals(path, EXTENSION_MP4)) { list.Add(path); }
            }

            return list;
        }

        /// <summary>
        /// ファイル名から列車番号まで取得します。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>列車コード</returns>
        public static string GetTripName(string filePath)
        {
            string ret = string.Empty;
            try
            {
                string fileName = Path.GetFileName(filePath);
                // The first pattern takes the 12 characters after the first one, and the other two
                // take the first 12. No match, or a name too short for Substring, gives an empty
                // string.
                if(Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_FILE, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(1, 12);
                }
                else if(Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_FILE2, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(0, 12);
                }
                else if (Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_INFO, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(0, 12);
                }
            }
            catch (Exception) { }
            return ret;
        }

        /// <summary>
        /// ファイル名からCPU端末番号を取得
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>CPU端末番号</returns>
        public static int GetOiban(string filePath)
        {
            int ret = 0;
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                // The last four characters of the name without extension are parsed, so
                // ABC0012.MP4 gives 12. A shorter name or a non-numeric tail gives 0, which
                // GetMoveFiles rejects.
                ret = int.Parse(fileName.Substring(fileName.Length - 4, 4));
            }
            catch (Exception) { }

            return ret;
        }
    }
}
