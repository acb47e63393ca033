/*
 * Writes the application's log to <LocalApplicationData>/SportsDriveRecorder/log.txt, one line a
 * call with time, level and thread. Safe from any thread; a failure to write is ignored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DataLibrary.Util
{
    public class Loggers
    {
        private static readonly object lockObj = new object();

        public static readonly string LOG_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SportsDriveRecorder", "log.txt");

        public void Warn(string message) { Write("WARN", message); }

        public void Error(string message) { Write("ERROR", message); }

        public void Debug(string message) { Write("DEBUG", message); }

        public void Debug(Exception ex) { Write("DEBUG", ex == null ? "" : ex.ToString()); }

        /// <summary>
        /// 呼び出し元のメソッド名
        /// </summary>
        public static string GetMethodName()
        {
            try
            {
                var method = new StackFrame(1, false).GetMethod();
                return method == null ? "" : method.DeclaringType.Name + "." + method.Name;
            }
            catch (Exception) { return ""; }
        }

        private static void Write(string level, string message)
        {
            try
            {
                string line = string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] {2} {3}{4}",
                    DateTime.Now, Thread.CurrentThread.ManagedThreadId, level, message, Environment.NewLine);
                lock (lockObj)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LOG_PATH));
                    File.AppendAllText(LOG_PATH, line);
                }
            }
            catch (Exception) { }
        }
    }
}
