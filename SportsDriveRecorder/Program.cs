/*
 * Starts the application. It sets up Windows Forms rendering and warns when the Windows version is
 * unknown or older than Vista. It then upgrades saved settings once and deletes the previous
 * temporary folder. Finally it runs the main form with a handler that logs, reports and exits on
 * unhandled UI-thread exceptions.
 */
using SportsDriveRecorder;
using SportsDriveRecorder.Const;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SportsDriveRecorder
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created, which is why they precede the
            // startup checks that can show message boxes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Any exception from the checks, the settings upgrade or the folder deletion is
            // swallowed, so the main form still opens.
            try
            {
                // Windows Vistaチェック
                Version ver = Environment.OSVersion.Version;
                // An unreadable version gets one warning and a major version below 6 gets another;
                // neither stops startup.
                if (ver == null || ver.Major < 0)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine("お使いのオペレーティングシステムのバージョンを識別できません。");
                    message.AppendFormat("{0}を正しく実行できないかもしれません。", CommonConst.APP_TITLE);
                    MessageBox.Show(message.ToString(), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else if (ver.Major < 6)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("お使いのオペレーティングシステムでは{0}を正常に実行することができません。", CommonConst.APP_TITLE);
                    message.AppendLine();
                    message.Append("Windows Vista以降で実行してください。");
                    MessageBox.Show(message.ToString(), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                // While IsUpgrade is false, Upgrade copies values from the previous settings
                // version. A failed Upgrade is ignored, and the flag is still set and saved, so
                // this runs only once per settings store.
                if (!Properties.Settings.Default.IsUpgrade)
                {
                    try { Properties.Settings.Default.Upgrade(); }
                    catch (Exception) { }
                    Properties.Settings.Default.IsUpgrade = true;
                    Properties.Settings.Default.Save();
                }

                // The stored folder and everything in it is deleted; if deletion throws, the outer
                // catch skips clearing the setting.
                if (Directory.Exists(Properties.Settings.Default.pathPrevTmp))
                {
                    // 一時フォルダを無条件に削除
                    Directory.Delete(Properties.Settings.Default.pathPrevTmp, true);
                    Properties.Settings.Default.pathPrevTmp = string.Empty;
                }
            }
            catch (Exception) { }

            // Registered before Run so exceptions on the UI thread reach this handler instead of
            // the default dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new frmMain());
        }

        /// <summary>
        /// Logs the failing method name and message, using empty strings when either is missing,
        /// plus the full exception at debug level. Then it shows the message and ends the
        /// application.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DataLibrary.Util.Loggers log = new DataLibrary.Util.Loggers();
            string targetName = e.Exception.TargetSite == null ? "" : e.Exception.TargetSite.Name;
            string exMessage = e.Exception.Message == null ? "" : e.Exception.Message;
            log.Error(string.Format("{0} エラー内容:{1}", targetName, exMessage));
            log.Debug(e.Exception);

            MessageBox.Show(e.Exception.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            Application.Exit();
        }

    }
}
