using System;
using System.Diagnostics;
using System.Reflection;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// アプリケーション情報
    /// </summary>
    static class AppUtil
    {
        /// <summary>
        /// アプリケーションのバージョン情報
        /// </summary>
        public static FileVersionInfo FileVerInfo
        {
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// 文字列リソースを取得します (無ければ空文字)
        /// </summary>
        public static string GetStringResource(uint id)
        {
            try
            {
                if (id == ResTemplId.ID_FILE_VERSION) { return FileVerInfo.FileVersion ?? string.Empty; }
            }
            catch (Exception) { }
            return string.Empty;
        }
    }
}
