/*
 * Runs the ffmpeg encoder (Debian's package, found on PATH) for the conversions the viewer needs:
 * raw recorder data to MP4, cutting a chapter with burnt-in .ass overlays, and joining clips.
 * Raw recorder payloads: channel-1 video is a stream of JPEG pictures (motion JPEG) and sound is
 * 8 kHz mono G.711 mu-law, as the recorder writes them.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.Util;

namespace SportsDriveRecorder.Util
{
    class FfmpegUtil
    {
        public static string FFMPEG_PATH = "ffmpeg";
        public const int THUMBNAIL_WIDTH = 96;

        private readonly object lockObj = new object();
        private Process process;

        /// <summary>
        /// 記録データ (映像, 音声) をMP4に変換します
        /// </summary>
        public bool CopyDatToMovie(string videoPath, string soundPath, int fps, string mp4Path)
        {
            string args = string.Format("-f mjpeg -framerate {0} -i {1} ", fps, Quote(videoPath));
            if (soundPath != null) { args += string.Format("-f mulaw -ar 8000 -ac 1 -i {0} -c:a aac ", Quote(soundPath)); }
            return Run(args + "-c:v libx264 -pix_fmt yuv420p -shortest " + Quote(mp4Path));
        }

        /// <summary>
        /// 動画の指定範囲 [ms] を字幕 (ass形式, nullは字幕なし) 付きで保存します
        /// </summary>
        public bool SaveAssSubtitleMovie(string srcPath, string assPath, int? startTime, int? stopTime, string mp4Path)
        {
            StringBuilder args = new StringBuilder("-i " + Quote(srcPath) + " ");
            if (startTime.HasValue) { args.Append("-ss " + Seconds(startTime.Value) + " "); }
            if (stopTime.HasValue) { args.Append("-to " + Seconds(stopTime.Value) + " "); }
            if (assPath != null) { args.Append("-vf " + Quote("ass='" + assPath + "'") + " "); }
            return Run(args + "-c:v libx264 -pix_fmt yuv420p -c:a aac " + Quote(mp4Path));
        }

        /// <summary>
        /// 動画を結合します
        /// </summary>
        public bool MergeMovie(string[] paths, string mp4Path)
        {
            string listPath = Path.ChangeExtension(mp4Path, ".txt");
            File.WriteAllLines(listPath, paths.Select(p => "file '" + Path.GetFullPath(p).Replace("'", "'\\''") + "'"));
            try { return Run("-f concat -safe 0 -i " + Quote(listPath) + " -c copy " + Quote(mp4Path)); }
            finally { File.Delete(listPath); }
        }

        /// <summary>
        /// 動画の指定位置 [ms] の画像を幅THUMBNAIL_WIDTHのJPGで保存します
        /// </summary>
        public bool SaveThumbnail(string srcPath, int position, string jpgPath)
        {
            return Run("-ss " + Seconds(position) + " -i " + Quote(srcPath) + " -frames:v 1 -vf scale=" + THUMBNAIL_WIDTH + ":-2 " + Quote(jpgPath));
        }

        /// <summary>
        /// 実行中のffmpegを終了します
        /// </summary>
        public void KillProcess()
        {
            lock (lockObj)
            {
                try { if (process != null && !process.HasExited) { process.Kill(); } }
                catch (Exception) { }
            }
        }

        private bool Run(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(FFMPEG_PATH, "-y -nostdin -loglevel error " + args)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true,
            };
            Process p;
            lock (lockObj) { p = process = Process.Start(info); }
            try
            {
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) { new Loggers().Warn("ffmpeg " + args + ": " + error); }
                return p.ExitCode == 0;
            }
            finally
            {
                lock (lockObj) { process = null; }
                p.Dispose();
            }
        }

        private static string Seconds(int ms)
        {
            return (ms / 1000.0).ToString("0.000", CultureInfo.InvariantCulture);
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "\\\"") + "\"";
        }
    }
}
