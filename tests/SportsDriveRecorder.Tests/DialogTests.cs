/*
 * Drives the viewer's dialogs on the test thread. Each test shows a form, presses its private
 * buttons through reflection, and lets a UI-thread timer answer every message box with OK while
 * recording the captions. It then checks the files written or deleted and the captions seen, in
 * order. Dialogs that run a TaskProgressDialog need a WindowsFormsSynchronizationContext installed
 * around the click so the worker's completion reaches them. The tests cover the configuration,
 * progress, backup, folder-select, cleanup and stopwatch dialogs, using the sample card data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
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
            /// <summary>
            /// Captions are kept in the order the boxes were answered. Tests compare the whole
            /// sequence, so an extra or missing box fails them.
            /// </summary>
            public readonly List<string> Captions = new List<string>();
            /// <summary>
            /// A WinForms timer ticks on the UI thread, so it still runs while a message box's
            /// modal loop blocks the button click that opened the box.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

            public MessageBoxAnswerer()
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are found by type name. The matches are copied with ToArray
                    // before the loop because answering one can close it and change OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") && f.Visible).ToArray())
                    {
                        Captions.Add(f.Text);
                        // Setting DialogResult on a modal form ends its loop, which hands OK back
                        // to the code that showed the box.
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
            // Each call writes into its own new folder, deleted after reading back, so runs never
            // see each other's files.
            string dir = TestData.NewFolder();
            using (var answerer = new MessageBoxAnswerer())
            using (var dlg = new ConfigSeparateDialog { DefaultDirPath = dir, SettingInfo = input })
            {
                dlg.Show();
                // btnOk is private, so it is reached by reflection. PerformClick runs its handler
                // synchronously, including any message boxes the answerer closes.
                var btnOk = (Button)typeof(ConfigSeparateDialog).GetField("btnOk", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dlg);
                btnOk.PerformClick();
                captions = answerer.Captions;
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            var written = new SettingInfo();
            // The written file is read back into a fresh SettingInfo, so the comparison covers
            // what reached disk, not the object passed in.
            written.Load(Path.Combine(dir, CommonConst.FILE_NAME_SETTING_WRITE));
            Directory.Delete(dir, true);
            return written;
        }

        private static SettingInfo Setting(int gTrg, int gCross, int angle, int quality, int rec, int buzz, int gdc, int volume)
        {
            var s = new SettingInfo();
            // The same buzz value goes to all three buzz setters, and the angle is set with false
            // as the first argument.
            s.SetGTrgLevel(gTrg); s.SetGTrgCross(gCross); s.SetModAngle(false, angle); s.SetQualityMode(quality); s.SetRecSound(rec);
            s.SetBuzzAction(buzz); s.SetBuzzOperation(buzz); s.SetBuzzNoCard(buzz); s.SetGGdcLevel(gdc); s.SetGuidanceVolume(volume);
            return s;
        }

        private static int?[] Values(SettingInfo s)
        {
            bool? sw; int? angle;
            s.GetModAngle(out sw, out angle);
            // Ten values in a fixed order; the angle comes from GetModAngle's out parameter, and
            // the bool it returns is ignored.
            return new[] { s.GetGTrgLevel(), s.GetGTrgCross(), angle, s.GetQualityMode(), s.GetRecSound(), s.GetBuzzAction(), s.GetBuzzOperation(), s.GetBuzzNoCard(), s.GetGGdcLevel(), s.GetGuidanceVolume() };
        }

        [Fact]
        public void ConfigSeparateDialog_OkWritesTheShownSettings()
        {
            SettingInfo input = Setting(45, 25, -10, 2, 0, 2, 35, 0);
            List<string> captions;
            SettingInfo written = ConfigOk(input, out captions);
            Assert.Equal(Values(input), Values(written));
            // A valid input shows a confirmation box and then an information box, and nothing
            // else.
            Assert.Equal(new[] { "確認", "情報" }, captions);
        }

        [Fact]
        public void ConfigSeparateDialog_RefusesValuesOutOfRange()
        {
            // 0.90G, 0.60G, 60°, 画質 5, 録音 2, ブザー 3, 0.60G, 音量 9: どれも範囲外 → 既定値が書かれる
            List<string> captions;
            SettingInfo written = ConfigOk(Setting(90, 60, 60, 5, 2, 3, 60, 9), out captions);
            // Traced in order: 90 → 50, 60 → 10, 60° → 0, quality 5 → 1, sound 2 → 1, buzz 3 → 1
            // three times, 60 → 40, volume 9 → 1.
            Assert.Equal(new int?[] { 50, 10, 0, 1, 1, 1, 1, 1, 40, 1 }, Values(written));
        }

        private static DialogResult RunTask(DoWorkEventHandler work, out TaskProgressDialog dlg)
        {
            // The 7 passed here reaches the worker as e.Argument, which the first task checks.
            dlg = new TaskProgressDialog("テスト", 7);
            dlg.DoWork += work;
            dlg.Comment = string.Empty;
            // xunit のスレッドには WinForms の同期コンテキストが無い (完了通知を UI スレッドに戻すため)
            SynchronizationContext saved = SynchronizationContext.Current;
            // ShowDialog runs its own modal loop on this thread. The previous context is restored
            // in finally so later tests on the thread are unaffected.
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
            // The user state given to ReportProgress becomes the text of lblMessage.
            Assert.Equal("処理中です。", dlg.Controls.Find("lblMessage", true).Single().Text);
            dlg.Dispose();

            // 閉じる操作はキャンセル要求になり、処理が終わるまで閉じない
            bool finished = false;
            TaskProgressDialog cancelled = null;
            ret = RunTask((s, e) =>
            {
                var bw = (BackgroundWorker)s;
                // cancelled is assigned through RunTask's out parameter before ShowDialog starts,
                // so the worker sees the dialog. BeginInvoke moves the Close onto the UI thread.
                cancelled.BeginInvoke(new Action(cancelled.Close));
                // Waits up to 100 × 20 ms = 2 s for the close to turn into a cancellation request.
                for (int i = 0; i < 100 && !bw.CancellationPending; i++) { Thread.Sleep(20); }
                e.Result = DialogResult.OK;
                e.Cancel = bw.CancellationPending;
                // This sleep comes after the result is set and checks that the dialog stays open
                // until the worker ends, since finished must be true once ShowDialog returns.
                Thread.Sleep(300);
                finished = true;
            }, out cancelled);
            Assert.Equal(DialogResult.Cancel, ret);
            // A cancelled run returns Cancel and leaves Result null even though the worker set it
            // to OK.
            Assert.Null(cancelled.Result);
            Assert.True(finished);
            cancelled.Dispose();

            // An exception wins over e.Cancel: the dialog ends with Abort and keeps the exception
            // in Error.
            ret = RunTask((s, e) => { e.Cancel = true; throw new IOException("コピー失敗"); }, out dlg);
            Assert.Equal(DialogResult.Abort, ret);
            Assert.Equal("コピー失敗", dlg.Error.Message);
            dlg.Dispose();
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. With a wrong name, GetField returns null and
            // the call throws.
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>WinForms の同期コンテキストで action を実行する (TaskProgressDialog の完了通知のため)</summary>
        private static void InFormsContext(Action action)
        {
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try { action(); }
            finally { SynchronizationContext.SetSynchronizationContext(saved); }
        }

        [Fact]
        public void BackupDialog_CopiesTheCheckedChaptersWithTheListsAndRefusesBadNames()
        {
            // The card is read in place from the sample data; the backup goes to a new empty
            // folder.
            string move = Path.Combine(SampleCard.Root, "MOVE"), backupRoot = TestData.NewFolder();
            using (var card = new CardData(move, false))
            using (var answerer = new MessageBoxAnswerer())
            using (var dlg = new BackupDialog { CardData = card, PathBackup = backupRoot, PlayChapter = card.TripList[0].ChapterDataList[1] })
            {
                dlg.Show();
                // 再生中のチャプターはチェック済み; 2 つ目のトリップ (4 行目) もチェック
                Field<TreeDataGridView>(dlg, "dgvBackup").Rows[4].Cells[0].Value = true;
                Button ok = Field<Button>(dlg, "btnOk");
                InFormsContext(() =>
                {
                    // The names are empty, contain a separator, start with a dot, or are 21
                    // characters long. Each must be refused with a warning before anything is
                    // written, which the Empty check below confirms.
                    foreach (string name in new[] { "", "a/b", ".a", new string('a', 21) })
                    {
                        dlg.FolderName = name;
                        ok.PerformClick();
                    }
                    Assert.Empty(Directory.GetFileSystemEntries(backupRoot));
                    dlg.FolderName = "backup1";
                    ok.PerformClick();
                    // The second click meets the existing backup1 folder, which adds a
                    // confirmation before the second information box.
                    ok.PerformClick();  // 既にあるフォルダーへは確認して上書き
                });
                // Four warnings for the bad names and one information box for the first copy, then
                // a confirmation and an information box for the overwrite.
                Assert.Equal(new[] { "警告", "警告", "警告", "警告", "情報", "確認", "情報" }, answerer.Captions);
            }
            string dest = Path.Combine(backupRoot, "backup1");
            // The checked rows give chapter 1 of the first trip and both chapters of the second,
            // each in its own MOVE folder, plus the two list files from the card root.
            string[] expected = { Path.Combine("MOVE001", "M" + SampleCard.FileName(0, 1) + ".MP4"), Path.Combine("MOVE002", "M" + SampleCard.FileName(1, 0) + ".MP4"),
                Path.Combine("MOVE002", "M" + SampleCard.FileName(1, 1) + ".MP4"), "MOV_PRCT.DAT", "VREC_MOV_MNG.DAT" };
            // Paths are made relative by cutting off the destination and its separator, then
            // sorted ordinally to match the expected order.
            Assert.Equal(expected, Directory.GetFiles(dest, "*", SearchOption.AllDirectories).Select(p => p.Substring(dest.Length + 1)).OrderBy(p => p, StringComparer.Ordinal));
            // Each copied file must match its source byte for byte.
            Assert.All(expected, p => Assert.Equal(File.ReadAllBytes(Path.Combine(move, p)), File.ReadAllBytes(Path.Combine(dest, p))));

            // バックアップの選択は最初のフォルダーから始まる (二つ以上あっても)
            Directory.CreateDirectory(Path.Combine(backupRoot, "backup0"));
            using (var select = new BackupFolderSelectDialog { PathBackup = backupRoot })
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // ShowDialog blocks this thread, so the timer presses OK from inside the modal
                // loop. Stopping the timer first keeps it to one click.
                timer.Tick += (s, e) => { timer.Stop(); Field<Button>(select, "btnOk").PerformClick(); };
                timer.Start();
                Assert.Equal(DialogResult.OK, select.ShowDialog());
                // With both backup0 and backup1 present, the selection must be the first entry
                // returned by IOUtil.GetDirectories.
                Assert.Equal(DataLibrary.IOUtil.GetDirectories(backupRoot)[0], select.SelectBackupPath);
            }
            Directory.Delete(backupRoot, true);

            // 選べるフォルダーが無い時の OK は警告だけで閉じない
            using (var answerer = new MessageBoxAnswerer())
            using (var select = new BackupFolderSelectDialog { PathBackup = TestData.NewFolder() })
            {
                select.Show();
                // An empty backup root leaves nothing to choose: OK shows one warning and the
                // dialog result stays other than OK.
                Field<Button>(select, "btnOk").PerformClick();
                Assert.NotEqual(DialogResult.OK, select.DialogResult);
                Assert.Equal(new[] { "警告" }, answerer.Captions);
            }
        }

        [Fact]
        public void CleanupDialog_DeletesTheCheckedChaptersThenTheWholeFolder()
        {
            // バックアップフォルダーはカードの MOVE と同じ構成
            string root = SampleCard.Write(TestData.NewFolder()), folder = Path.Combine(root, "MOVE");
            // SampleCard.Write puts the card into a new folder, so deleting never touches the
            // shared sample.
            using (var answerer = new MessageBoxAnswerer())
            using (var dlg = new CleanupDialog { CleanupDirPath = folder })
            {
                dlg.Show();
                var grid = Field<TreeDataGridView>(dlg, "dgvBackup");
                // Five chapters in two folders. Row 4 is the second trip, as in the backup test,
                // so checking it deletes both files of MOVE002.
                Assert.Equal(5, grid.ChapterCount);
                grid.Rows[4].Cells[0].Value = true;
                // The click shows a confirmation, deletes through the progress dialog, then shows
                // an information box; the progress dialog needs the Forms context.
                InFormsContext(Field<Button>(dlg, "btnOk").PerformClick);
                Assert.Empty(Directory.GetFiles(Path.Combine(folder, "MOVE002")));
                Assert.Equal(3, Directory.GetFiles(Path.Combine(folder, "MOVE001")).Length);
                // The grid is reloaded after deleting and shows only the first trip's three
                // chapters.
                Assert.Equal(3, grid.ChapterCount);

                // After btnCheckOn, the next OK removes the folder itself, not only its files, and
                // closes the dialog with OK.
                Field<Button>(dlg, "btnCheckOn").PerformClick();
                InFormsContext(Field<Button>(dlg, "btnOk").PerformClick);
                Assert.False(Directory.Exists(folder));
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(new[] { "確認", "情報", "確認", "情報" }, answerer.Captions);
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void StopWatchDialog_LapsGiveTimesAndAverageSpeedsOverTheTrip()
        {
            // 距離 [km/h・ms]: チャプター内で各データフレームの速度がその前の 100 ms に掛かる
            Func<int, int, double> upTo = (c, ms) => Enumerable.Range(1, ms / SampleCard.FRAME_MS).Sum(i =>
            {
                // A frame's speed is the big-endian value in bytes 12 and 13 divided by 10.
                // Multiplying it by the frame length gives distance in km/h·ms.
                byte[] f = SampleCard.Frame(0, c, i);
                return ((f[12] << 8) | f[13]) / 10.0 * SampleCard.FRAME_MS;
            });
            // Earlier chapters count in full, up to CHAPTER_MS − FRAME_MS, then chapter c up to
            // ms. A difference divided by elapsed ms gives km/h.
            Func<int, int, double> distance = (c, ms) => Enumerable.Range(0, c).Sum(k => upTo(k, SampleCard.CHAPTER_MS - SampleCard.FRAME_MS)) + upTo(c, ms);
            using (var card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            using (var dlg = new StopWatchDialog())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                int f0 = chapters[0].FrameTimeSpan, f1 = chapters[1].FrameTimeSpan;
                Func<string, string> label = name => dlg.Controls.Find(name, true)[0].Text;
                Action<string, int, int, double, double> assertLap = (no, from, to, d0, d1) =>
                {
                    int ms = to - from;
                    // The expected text is minutes'seconds"tenths; for example, 65432 ms gives
                    // 01'05"4.
                    Assert.Equal(string.Format("{0:00}'{1:00}\"{2}", ms / 60000, ms / 1000 % 60, ms % 1000 / 100), label("lblTime" + no));
                    // The average is rounded half away from zero and followed by "km/h".
                    Assert.Equal(Math.Round((d1 - d0) / ms, MidpointRounding.AwayFromZero) + "km/h", label("lblSpeed" + no));
                };
                Action<int> goTo = value => dlg.CurrentSumFrameTimeSpan = value;
                Action<string> press = name => ((IButtonControl)dlg.Controls.Find(name, true)[0]).PerformClick();

                dlg.SetContents(chapters);
                goTo(1500);
                // Starts the watch 1500 ms into the first chapter.
                press("btnStrStp");
                goTo(f0 + 300);
                // This lap at f0 + 300 is removed again by btnRtr, so it must not appear in the
                // lap list below.
                press("btnRapRst");
                press("btnRtr");  // 戻す
                goTo(f0 + 1200);
                press("btnRapRst");
                goTo(f0 + f1 + 2000);
                assertLap("2", f0 + 1200, f0 + f1 + 2000, distance(1, 1200), distance(2, 2000));  // 計測中のラップ
                press("btnStrStp");
                Assert.Equal(StopWatchStatus.Stop, dlg.Status);
                // Only the lap at f0 + 1200 remains; the stop time is not added to the list.
                Assert.Equal(new[] { f0 + 1200 }, dlg.LapSumFrameTimeSpanList);
                assertLap("1", 1500, f0 + 1200, distance(0, 1500), distance(1, 1200));
                assertLap("2", f0 + 1200, f0 + f1 + 2000, distance(1, 1200), distance(2, 2000));
                // The total spans from the start to the stop, across both chapters.
                assertLap("Total", 1500, f0 + f1 + 2000, distance(0, 1500), distance(2, 2000));
                // No third lap was taken, so its time shows the dash placeholder.
                Assert.Equal(" - - ' - - \" -", label("lblTime3"));

                press("btnRapRst");  // リセット
                // Pressing btnRapRst while stopped returns to Ready and clears lap 1 as well.
                Assert.Equal(StopWatchStatus.Ready, dlg.Status);
                Assert.Equal(" - - ' - - \" -", label("lblTime1"));
            }
        }
    }
}
