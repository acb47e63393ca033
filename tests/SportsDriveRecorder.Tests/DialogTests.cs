using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// 表示中のメッセージボックスに OK で答え、その見出しを記録する (UI スレッドのタイマー)
        /// </summary>
        private sealed class MessageBoxAnswerer : IDisposable
        {
            public readonly List<string> Captions = new List<string>();
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

            public MessageBoxAnswerer()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") && f.Visible).ToArray())
                    {
                        Captions.Add(f.Text);
                        f.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
            }

            public void Dispose() { timer.Dispose(); }
        }

        /// <summary>設定ダイアログを input で開いて OK を押し、書かれた GROUP.DAT を読み返す</summary>
        private static SettingInfo ConfigOk(SettingInfo input, out List<string> captions)
        {
            string dir = TestData.NewFolder();
            using (var answerer = new MessageBoxAnswerer())
            using (var dlg = new ConfigSeparateDialog { DefaultDirPath = dir, SettingInfo = input })
            {
                dlg.Show();
                var btnOk = (Button)typeof(ConfigSeparateDialog).GetField("btnOk", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dlg);
                btnOk.PerformClick();
                captions = answerer.Captions;
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            var written = new SettingInfo();
            written.Load(Path.Combine(dir, CommonConst.FILE_NAME_SETTING_WRITE));
            Directory.Delete(dir, true);
            return written;
        }

        private static SettingInfo Setting(int gTrg, int gCross, int angle, int quality, int rec, int buzz, int gdc, int volume)
        {
            var s = new SettingInfo();
            s.SetGTrgLevel(gTrg); s.SetGTrgCross(gCross); s.SetModAngle(false, angle); s.SetQualityMode(quality); s.SetRecSound(rec);
            s.SetBuzzAction(buzz); s.SetBuzzOperation(buzz); s.SetBuzzNoCard(buzz); s.SetGGdcLevel(gdc); s.SetGuidanceVolume(volume);
            return s;
        }

        private static int?[] Values(SettingInfo s)
        {
            bool? sw; int? angle;
            s.GetModAngle(out sw, out angle);
            return new[] { s.GetGTrgLevel(), s.GetGTrgCross(), angle, s.GetQualityMode(), s.GetRecSound(), s.GetBuzzAction(), s.GetBuzzOperation(), s.GetBuzzNoCard(), s.GetGGdcLevel(), s.GetGuidanceVolume() };
        }

        [Fact]
        public void ConfigSeparateDialog_OkWritesTheShownSettings()
        {
            SettingInfo input = Setting(45, 25, -10, 2, 0, 2, 35, 0);
            List<string> captions;
            SettingInfo written = ConfigOk(input, out captions);
            Assert.Equal(Values(input), Values(written));
            Assert.Equal(new[] { "確認", "情報" }, captions);
        }

        [Fact]
        public void ConfigSeparateDialog_RefusesValuesOutOfRange()
        {
            // 0.90G, 0.60G, 60°, 画質 5, 録音 2, ブザー 3, 0.60G, 音量 9: どれも範囲外 → 既定値が書かれる
            List<string> captions;
            SettingInfo written = ConfigOk(Setting(90, 60, 60, 5, 2, 3, 60, 9), out captions);
            Assert.Equal(new int?[] { 50, 10, 0, 1, 1, 1, 1, 1, 40, 1 }, Values(written));
        }

        [Fact]
        public void BackupFolderSelectDialog_OkOpensTheFirstFolderUnlessAnotherIsChosen()
        {
            string root = TestData.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "MOVE"));
            Directory.CreateDirectory(Path.Combine(root, "EMPTY"));
            using (var dlg = new BackupFolderSelectDialog { PathBackup = root })
            {
                dlg.Show();
                ((Button)dlg.Controls.Find("btnOk", true).Single()).PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(DataLibrary.IOUtil.GetDirectories(root)[0], dlg.SelectBackupPath);
            }
            Directory.Delete(root, true);
        }

        private static DialogResult RunTask(DoWorkEventHandler work, out TaskProgressDialog dlg)
        {
            dlg = new TaskProgressDialog("テスト", 7);
            dlg.DoWork += work;
            dlg.Comment = string.Empty;
            // xunit のスレッドには WinForms の同期コンテキストが無い (完了通知を UI スレッドに戻すため)
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try { return dlg.ShowDialog(); }
            finally { SynchronizationContext.SetSynchronizationContext(saved); }
        }

        [Fact]
        public void TaskProgressDialog_EndsOkCancelOrAbort()
        {
            TaskProgressDialog dlg;
            object arg = null;
            DialogResult ret = RunTask((s, e) =>
            {
                arg = e.Argument;
                ((BackgroundWorker)s).ReportProgress(50, "処理中です。");
                e.Result = DialogResult.OK;
            }, out dlg);
            Assert.Equal(DialogResult.OK, ret);
            Assert.Equal(DialogResult.OK, dlg.Result);
            Assert.Equal(7, arg);
            Assert.Equal("処理中です。", dlg.Controls.Find("lblMessage", true).Single().Text);
            dlg.Dispose();

            // 閉じる操作はキャンセル要求になり、処理が終わるまで閉じない
            bool finished = false;
            TaskProgressDialog cancelled = null;
            ret = RunTask((s, e) =>
            {
                var bw = (BackgroundWorker)s;
                cancelled.BeginInvoke(new Action(cancelled.Close));
                for (int i = 0; i < 100 && !bw.CancellationPending; i++) { Thread.Sleep(20); }
                e.Result = DialogResult.OK;
                e.Cancel = bw.CancellationPending;
                Thread.Sleep(300);
                finished = true;
            }, out cancelled);
            Assert.Equal(DialogResult.Cancel, ret);
            Assert.Null(cancelled.Result);
            Assert.True(finished);
            cancelled.Dispose();

            ret = RunTask((s, e) => { e.Cancel = true; throw new IOException("コピー失敗"); }, out dlg);
            Assert.Equal(DialogResult.Abort, ret);
            Assert.Equal("コピー失敗", dlg.Error.Message);
            dlg.Dispose();
        }
    }
}
