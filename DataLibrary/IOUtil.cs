using System;
using System.IO;

namespace DataLibrary
{
    /// <summary>
    /// ファイル・フォルダ操作
    /// </summary>
    public static class IOUtil
    {
        /// <summary>
        /// 直下のフォルダのフルパス一覧 (フォルダが無ければ空)
        /// </summary>
        public static string[] GetDirectories(string path)
        {
            try { return Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0]; }
            catch (Exception) { return new string[0]; }
        }

        /// <summary>
        /// ファイルをコピー (上書き)
        /// </summary>
        public static void CopyFile(string src, string dest)
        {
            if (File.Exists(dest)) { File.SetAttributes(dest, FileAttributes.Normal); }
            File.Copy(src, dest, true);
        }

        /// <summary>
        /// ファイルを削除 (読み取り専用も削除, 無ければ何もしない)
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (!File.Exists(path)) { return; }
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }

        /// <summary>
        /// パスを含むドライブの空き容量 [byte] (取得できなければ-1)
        /// </summary>
        public static long GetFreeDriveSpace(string path)
        {
            try { return new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace; }
            catch (Exception) { return -1; }
        }
    }
}
