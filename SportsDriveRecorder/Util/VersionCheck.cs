/*
 * Downloads a text file asynchronously, parses its first line as a Version and compares it with
 * the running file's version. IsNewVersion only sees a result after DownloadFileCompleted has
 * fired. Until then, or after any failure, latest stays null and the program counts as up to date.
 */
using System;
using System.Diagnostics;
using System.Net;
using DataLibrary.Util;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Util
{
    public delegate void VersionCheckEventHandler(VersionCheck sender);

    /// <summary>
    /// 最新バージョンの確認 (バージョンファイルの1行目 "a.b.c.d" を取得)
    /// </summary>
    public class VersionCheck
    {
        private Version latest;

        /// <summary>取得完了 (作成したスレッドで発行)</summary>
        public event VersionCheckEventHandler DownloadFileCompleted;

        /// <summary>バージョンファイルのURL</summary>
        internal string Url { get; set; } = CommonConst.URL_VER_CHECK;

        /// <summary>
        /// 非同期で取得を開始します
        /// </summary>
        public void Start()
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += (s, e) =>
            {
                try
                {
                    // Only the first line counts, and Trim removes a trailing carriage return so
                    // CRLF files still parse. A malformed line makes the Version constructor
                    // throw; the exception is logged and latest stays null.
                    if (e.Error == null) { latest = new Version(e.Result.Split('\n')[0].Trim()); }
                    else { new Loggers().Debug(e.Error); }
                }
                catch (Exception ex) { new Loggers().Debug(ex); }
                client.Dispose();
                // The event fires after success and after failure alike, so listeners must call
                // IsNewVersion rather than assume a version was read.
                DownloadFileCompleted?.Invoke(this);
            };
            client.DownloadStringAsync(new Uri(Url));
        }

        /// <summary>
        /// 最新か (true: 最新, もしくは確認できない; false: 新しいバージョンがある)
        /// </summary>
        public bool IsNewVersion(FileVersionInfo current)
        {
            return latest == null || latest <= new Version(current.FileMajorPart, current.FileMinorPart, current.FileBuildPart, current.FilePrivatePart);
        }
    }
}
