/*
 * Handles the main window's toolbar buttons, help menu, zoom combo box, stopwatch toggle, Google
 * Earth export and map-marker clicks. Most handlers pause playMoviePanel first and turn any
 * exception into a logged warning plus a message box. The largest path is clip cutting:
 * btnCut_Click toggles frame selection on the shared playMoviePanel, and a second click shows the
 * export dialog and runs btnCut_DoWork on a progress dialog's background worker. DoWork maps the
 * selected cumulative range onto chapters, cuts each chapter's MP4 (optionally with ASS subtitles)
 * through ffmpegMovieCut, merges the pieces, appends a binary user-data block and moves the result
 * onto the chosen path. Dialog checkboxes and export folders are kept in
 * Properties.Settings.Default between uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataLibrary.BackUp;
using DataLibrary.Export;
using DataLibrary.Pictures.Support;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;
using DirectShowLib;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using WebMapControl;

namespace SportsDriveRecorder
{
    /// <summary>
    /// DRec
    /// </summary>
    public partial class frmMain : Form
    {
        // ヘルプ(H)=>ヘルプ
        private void tsmiHelpHelp_Click(object sender, EventArgs e)
        {
            // Playback is paused before the shell opens the download site, so the video does not
            // keep running behind the browser.
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // ダウンロードサイト
                System.Diagnostics.Process.Start(CommonConst.URL_DOWNLOAD_SITE);
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                // Each handler in this file logs in two steps: a one-line warning with the calling
                // method name and the message, then the full exception at debug level for the
                // stack trace.
                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ヘルプ(H)=>バージョン情報
        private void tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            // Pausing first means the video does not advance while the modal About box is open.
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // The using block disposes the dialog as soon as ShowDialog returns, whatever the
                // result.
                using (AboutDialog dlg = new AboutDialog())
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // 設定
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // The outer try covers the mutex wait as well, so a failure there is also logged and
            // shown instead of escaping the event handler.
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // ミューテックス
                if (!mutex.WaitOne(0, false))
                {
                    // WaitOne(0, false) does not block: if the mutex is already held, the user is
                    // told that settings or backup are open in another instance of the app, and
                    // the method returns without editing.
                    MessageBox.Show(string.Concat("別の", CommonConst.APP_TITLE, "で設定またはバックアップを開いています。"), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 設定編集
                try
                {
                    // ReleaseMutex is in the finally so the mutex is released even if EditSetting
                    // throws. It is reached only after a successful WaitOne, which the early
                    // return above guarantees.
                    EditSetting();
                }
                finally
                {
                    // ミューテックスの解放
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // TopButton(開く)
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            // Any failure while opening is reported with a fixed "cannot read this recording"
            // message instead of ex.Message, though the real message still goes to the log.
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // ファイルを開く
                OpenFile();
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show("指定した記録データは読み込みできません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ＠TopButton(映像切り取り)
        private void btnCut_Click(object sender, EventArgs e)
        {
            // The button works as a two-step toggle: the first click only turns on frame
            // selection, and the next click, with a selection active, opens the export dialog.
            try
            {
                // SelectFrame is true while the user is marking a range; its start and end
                // cumulative positions are read from SelectStartSumFrameTS and
                // SelectEndSumFrameTS.
                if (playMoviePanel.SelectFrame)
                {
                    // 動画停止
                    playMoviePanel.Pause();

                    // チャプター情報
                    VideoInfo videoInfo = playMoviePanel.CurrentPictureData.Video;

                    // 映像切り取り Dialog
                    using (ExportMovieDialog dlg = new ExportMovieDialog(playMoviePanel.SelectStartSumFrameTS, playMoviePanel.SelectEndSumFrameTS, dispMode, videoInfo.IsCutVideo, videoInfo.RecMode))
                    {
                        // 各プロパティ設定
                        dlg.PathExport = Properties.Settings.Default.pathDirCut;
                        // The four overlay checkboxes are shared with the snapshot dialog through
                        // the same settings keys, so the last choice made in either dialog carries
                        // over to the other.
                        dlg.ChkDatetime = Properties.Settings.Default.expDlgDatetime;
                        dlg.ChkSpeed = Properties.Settings.Default.expDlgSpeed;
                        dlg.ChkAcceleration = Properties.Settings.Default.expDlgAcceleration;
                        dlg.ChkPoint = Properties.Settings.Default.expDlgPoint;
                        // Anchoring the dialog at the cut button's screen position opens it right
                        // over the button.
                        dlg.Location = btnCut.PointToScreen(new Point(0, 0));

                        // Dialog表示
                        DialogResult ret = dlg.ShowDialog(this);
                        // OK starts the export, while Abort (the dialog could not use the selected
                        // positions) just leaves selection mode. Any other result keeps the
                        // selection so the user can try again.
                        if (ret == DialogResult.OK)
                        {
                            // ★本家WGV用ビューアで作成した映像切り取り ⇒ 再切り取りが不可なのでグレーアウト
                            if (!videoInfo.IsCutVideo)
                            {
                                // チェック状態を保存
                                Properties.Settings.Default.expDlgDatetime = dlg.ChkDatetime;
                                // Checkbox state is stored only for recordings that are not cut
                                // videos; for cut videos the stored preferences stay untouched.
                                Properties.Settings.Default.expDlgSpeed = dlg.ChkSpeed;
                                Properties.Settings.Default.expDlgAcceleration = dlg.ChkAcceleration;
                                Properties.Settings.Default.expDlgPoint = dlg.ChkPoint;
                            }

                            // 保存先パスを保持
                            Properties.Settings.Default.pathDirCut = dlg.PathExport;

                            // プログレスバー表示
                            TaskProgressDialog taskProgressDialog = new TaskProgressDialog("映像切り取り", dlg);
                            // The export dialog itself is passed to the progress dialog, and
                            // btnCut_DoWork casts e.Argument back to ExportMovieDialog to read the
                            // path and checkboxes. That works because this call blocks inside the
                            // using block before the dialog is disposed.
                            taskProgressDialog.DoWork += new DoWorkEventHandler(btnCut_DoWork);
                            taskProgressDialog.Comment = string.Empty;
                            DialogResult dlgRet = taskProgressDialog.ShowDialog(this);
                            // Cancel counts as a user cancellation only while Result is still
                            // null, meaning DoWork had not reached its final assignment of
                            // DialogResult.OK. Only then is the running ffmpeg process killed.
                            if (dlgRet == DialogResult.Cancel && taskProgressDialog.Result == null)
                            {
                                // 別スレッド側でキャンセル
                                ffmpegMovieCut.KillProcess();

                                // キャンセルメッセージ
                                MessageBox.Show("映像切り取りはキャンセルされました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (dlgRet == DialogResult.Abort)
                            {
                                // 異常終了
                                MessageBox.Show(taskProgressDialog.Error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (dlgRet == DialogResult.OK)
                            {
                                // 選択フレーム解除
                                playMoviePanel.SelectFrame = false;

                                // 正常終了
                                MessageBox.Show("保存しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // The progress dialog is disposed after every outcome branch. It is
                            // not reached if ShowDialog throws; in that case the outer catch
                            // reports the error.
                            taskProgressDialog.Dispose();
                        }
                        else if (ret == DialogResult.Abort)
                        {
                            // 再生位置が指定出来ない場合
                            playMoviePanel.SelectFrame = false;
                        }
                    }
                }
                else
                {
                    // 選択フレーム開始
                    playMoviePanel.SelectFrame = true;
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                // Even after an exception, the line after this catch still runs, so the button's
                // checked state is re-synced with the panel's selection mode.
                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // 画面更新
            btnCut.Checked = playMoviePanel.SelectFrame;
        }

        // 映像切り取り
        private void btnCut_DoWork(object sender, DoWorkEventArgs e)
        {
            // ロガー生成
            Loggers logger = new Loggers();

            // BackgroundWorker
            BackgroundWorker bw = (BackgroundWorker)sender;

            // カウンタ
            double count = 0;

            // ★戻り値 //★ｷｬﾝｾﾙ判定が出来ないので、ここで戻り値をセット
            e.Result = null;

            // プログレスバー表示
            bw.ReportProgress(0, "動画ファイルを切り取っています。");

            // Runs on the BackgroundWorker thread. It reads playMoviePanel and its chapter list
            // directly, so the selection must not change while the progress dialog is modal.
            logger.Debug("★★★映像切り取り START");

            // 保存するファイル名
            string saveFilePath = ((ExportMovieDialog)e.Argument).PathExport;

            // 各情報
            bool chkDatetime = ((ExportMovieDialog)e.Argument).ChkDatetime;
            // All option flags are copied out of the dialog once, at the start, and stay fixed for
            // the whole run.
            bool chkSpeed = ((ExportMovieDialog)e.Argument).ChkSpeed;
            bool chkAcceleration = ((ExportMovieDialog)e.Argument).ChkAcceleration;
            bool chkPoint = ((ExportMovieDialog)e.Argument).ChkPoint;

            // These are cumulative positions across all chapters; they are adjusted below if an
            // edge falls too close to a chapter boundary.
            int cutStartSumFrame = playMoviePanel.SelectStartSumFrameTS;
            int cutEndSumFrame = playMoviePanel.SelectEndSumFrameTS;

            // チャプター情報を取得
            int startChapterNum, startChapterFrame;
            // GetPictureIndex splits a cumulative position into a chapter index and an offset
            // inside that chapter; the end position is split the same way on the next call.
            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataList, cutStartSumFrame, out startChapterNum, out startChapterFrame);
            int endChapterNum, endChapterFrame;
            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataList, cutEndSumFrame, out endChapterNum, out endChapterFrame);

            // ★1秒未満時は1秒切り取りを行なう
            // 入力チャプター情報
            int startChapterLength = playMoviePanel.ChapterDataList[startChapterNum].FrameTimeSpan;
            // FrameTimeSpan is a chapter's full length, in the same units as the offsets, and the
            // two lengths feed the minimum-length rules below.
            int endChapterLength = playMoviePanel.ChapterDataList[endChapterNum].FrameTimeSpan;

            // 切取り開始が1秒未満
            if (startChapterLength - startChapterFrame < 1100)
            {
                // 手作業で1秒以上に変更
                startChapterFrame = Math.Max(0, startChapterLength - 1100);

                // 累算フレームを取得
                cutStartSumFrame = PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, startChapterNum, startChapterFrame);
            }

            // 切取り終了が1秒未満
            if (endChapterFrame < 1100)
            {
                // 手作業で1秒以上に変更
                endChapterFrame = Math.Min(1100, endChapterLength);

                // 累算フレームを取得
                cutEndSumFrame = PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, endChapterNum, endChapterFrame);
            }

            // 開始チャプターと終了チャプターまで分をプログレスバー最大とする
            double maxProgressCount = (endChapterNum - startChapterNum + 1) * 2 + 4;

            // The destination is claimed first, by moving an empty temp file onto saveFilePath.
            // This fails early if the path cannot be written, before any cutting starts, and the
            // placeholder is deleted in the finally below.
            logger.Debug("☆☆☆映像切り取り [保存先ファイルをダミーで生成] START");

            // 保存先ファイルをダミーで生成
            // ⇒途中でキャンセルもあるので、以降の処理を全て終了してから
            FileUtil.Move(FileUtil.CreateTempFile(Encoding.ASCII, CommonConst.DIR_PATH_TMP, string.Empty), saveFilePath);

            // Everything below runs inside try/finally, so every exit (cancel, exception or
            // success) removes the placeholder at saveFilePath before the final move.
            logger.Debug("☆☆☆映像切り取り [保存先ファイルをダミーで生成] END");

            // 結合先の動画ファイル
            string mergeMoviePath = string.Empty;
            // Example: with chapters 3 to 4 selected, maxProgressCount is 2 × 2 + 4 = 8, and
            // ReportProgress is called exactly 8 times with count from 1 to 8 (12%, 25%, ...
            // 100%): once per chapter in each of the two loops, twice before and after the
            // user-data write, once before the merge and once before the final move.
            try
            {
                // ★userdataブロック部分作成
                using (FileStream fsSep = new FileStream(saveFilePath, FileMode.Append, FileAccess.Write))
                {
                    // The placeholder stays open in append/write mode for the whole build
                    // (FileStream shares it read-only by default). It is closed when this using
                    // ends, before the finally deletes it.
                    logger.Debug("☆☆☆映像切り取り [画像データ⇒シリアル化用クラス] START");

                    // 切取り情報 [バイナリ化⇒アセンブリ情報を付加⇒バイナリ化]
                    CutVideoKihonInfo cutInfo = null;

                    // 切取り対象となるチャプターリストごとに処理
                    for (int chapterNum = startChapterNum; chapterNum <= endChapterNum; chapterNum++)
                    {
                        // ★キャンセル判定
                        if (bw.CancellationPending)
                        {
                            // キャンセル
                            e.Cancel = true;
                            // Returning with e.Cancel set leaves e.Result null, which is what the
                            // caller's Cancel branch checks for.
                            return;
                        }

                        // チャプター情報取得
                        ChapterData chapterInfo = playMoviePanel.ChapterDataList[chapterNum];

                        // ファルダが最終映像かを確認
                        int chapterFrame = chapterNum != endChapterNum ? chapterInfo.FrameTimeSpan : endChapterFrame;

                        // ★メディアプレゼンスタイムがドリフトしてて映像部分より小さな値になってるので補正する
                        // 総再生時間取得
                        int mediaTime = 0;
                        // The cut metadata needs the media presentation duration, read by building
                        // a temporary PlayMovieFilter graph for the chapter. If building it
                        // throws, the chapter's FrameTimeSpan is used instead.
                        try
                        {
                            // FilterGraph デストラクタ付
                            using (PlayMovieFilter playMovieFilterTmp = new PlayMovieFilter(chapterInfo, new Control()))
                            {
                                // メディアプレゼンスタイム
                                mediaTime = playMovieFilterTmp.Duration;
                            }
                        }
                        catch
                        {
                            // 取得できない場合は動画再生時間をそのまま使用
                            mediaTime = chapterInfo.FrameTimeSpan;
                        }

                        // １個目のファルダ
                        if (cutInfo == null)
                        {
                            // 切取り映像情報取得
                            VideoInfo videoInfo = chapterInfo.GetPictureData(true).Video;
                            // The first chapter creates the metadata object with startChapterFrame
                            // as its start offset, and later chapters are appended with Add. For a
                            // source that is already a cut video, its own embedded overlay flags
                            // are carried over in place of the dialog's checkboxes.
                            if (videoInfo.IsCutVideo)
                            {
                                // 新規生成
                                cutInfo = new CutVideoKihonInfo(videoInfo, startChapterFrame, chapterFrame, mediaTime, videoInfo.IsDatetime, videoInfo.IsSpeed, videoInfo.IsAcceleration, videoInfo.IsPoint);
                            }
                            else
                            {
                                // ローカルで生成
                                cutInfo = new CutVideoKihonInfo(videoInfo, startChapterFrame, chapterFrame, mediaTime, chkDatetime, chkSpeed, chkAcceleration, chkPoint);
                            }

                            // プログレスバー更新
                            bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画ファイルを切り取っています。");
                        }
                        // ２個目以降
                        else
                        {
                            // 切取り情報に追加
                            cutInfo.Add(chapterInfo.GetPictureData(true).Video, chapterFrame, mediaTime);

                            // プログレスバー更新
                            bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画ファイルを切り取っています。");
                        }
                    }

                    // After this loop, cutInfo describes every chapter from startChapterNum to
                    // endChapterNum; it is serialized only at the end, after the merge succeeds.
                    logger.Debug("☆☆☆映像切り取り [画像データ⇒シリアル化用クラス] END");

                    // 切り取る動画のパス集
                    List<string> cutMoviePathList = new List<string>();

                    // 切取り対象となるチャプターリストごとに処理
                    for (int chapterNum = startChapterNum; chapterNum <= endChapterNum; chapterNum++)
                    {
                        // Second pass over the same chapter range: each chapter is rendered to its
                        // own temporary MP4, and the pieces are joined afterwards.
                        logger.Debug("☆☆☆映像切り取り [MP4 ＋ 字幕ファイル(ass形式) ⇒ 字幕付き動画ファイル(切取り済み)] START：" + (chapterNum - startChapterNum + 1).ToString() + "/" + (endChapterNum - startChapterNum + 1).ToString() + "件目");

                        // ★キャンセル判定
                        if (bw.CancellationPending)
                        {
                            // キャンセル
                            e.Cancel = true;
                            return;
                        }

                        // チャプター情報
                        ChapterData chapterInfo = playMoviePanel.ChapterDataList[chapterNum];

                        // 字幕ファイル(ass形式)
                        string startChapterTime = null;
                        // A subtitle file is built only when at least one overlay is ticked;
                        // otherwise startChapterTime stays null and the chapter is cut without
                        // subtitles.
                        if (chkDatetime || chkSpeed || chkAcceleration || chkPoint)
                        {
                            // CreateAssSubtitle writes the ASS subtitle for this chapter with the
                            // chosen overlays, and its string result is passed on to the ffmpeg
                            // cut call.
                            startChapterTime = CreateAssSubtitle(chapterInfo, chkDatetime, chkSpeed, chkAcceleration, chkPoint);
                        }

                        // チャプター位置用の時間
                        int? saveStartTime = null;
                        // Only the first chapter gets a start time and only the last gets a stop
                        // time; middle chapters pass null for both. When a single chapter is
                        // selected it gets both, computed from the adjusted cumulative positions.
                        if (chapterNum == startChapterNum)
                        {
                            // 動画保存時の時間
                            saveStartTime = PictureDataUtil.GetMovieTimeStamp(playMoviePanel.ChapterDataList, cutStartSumFrame);
                        }
                        // GetMovieTimeStamp converts the cumulative end position into the time
                        // value that SaveAssSubtitleMovie expects.
                        int? saveStopTime = null;
                        if (chapterNum == endChapterNum)
                        {
                            // 動画保存時の時間
                            saveStopTime = PictureDataUtil.GetMovieTimeStamp(playMoviePanel.ChapterDataList, cutEndSumFrame);
                        }

                        // ムービーの保存時に使用するパス
                        string tMoviePath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
                        // Each piece gets a random file name with an MP4 extension in the temp
                        // folder, so pieces from different chapters never collide.
                        tMoviePath = Path.ChangeExtension(tMoviePath, FileUtil.EXTENSION_MP4);

                        // MP4 ＋ 字幕ファイル(ass形式) ⇒ 字幕付き動画ファイル(切取り済み)
                        if (!ffmpegMovieCut.SaveAssSubtitleMovie(chapterInfo.PathMp4, startChapterTime, saveStartTime, saveStopTime, tMoviePath))
                        {
                            // ★キャンセル判定
                            if (bw.CancellationPending)
                            {
                                // キャンセル
                                e.Cancel = true;
                                // When the cut fails while a cancellation is pending, the run is
                                // treated as cancelled, not as an error, since killing the ffmpeg
                                // process from the UI also makes the call fail. Any other failure
                                // throws and is shown through the progress dialog's Error.
                                return;
                            }

                            // 異常終了
                            throw new Exception("動画ファイルの切り取りに失敗しました。");
                        }

                        // 切り取った動画を保管
                        cutMoviePathList.Add(tMoviePath);

                        // プログレスバー更新
                        bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画ファイルを切り取っています。");

                        // Pieces are added to cutMoviePathList in chapter order, and MergeMovie
                        // joins them in that order.
                        logger.Debug("☆☆☆映像切り取り [MP4 ＋ 字幕ファイル(ass形式) ⇒ 字幕付き動画ファイル(切取り済み)] END：" + (chapterNum - startChapterNum + 1).ToString() + "/" + (endChapterNum - startChapterNum + 1).ToString() + "件目");
                    }

                    // ★キャンセル判定
                    if (bw.CancellationPending)
                    {
                        // キャンセル
                        e.Cancel = true;
                        // This check catches a cancellation requested after the last chapter
                        // finished but before merging starts.
                        return;
                    }

                    logger.Debug("☆☆☆映像切り取り [字幕付き動画ファイル(切取り済み) 複数ファイル ⇒ 動画結合] START");

                    // 結合ファイルの準備
                    mergeMoviePath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
                    // The merged output is also a random temp MP4; it is moved onto saveFilePath
                    // only after the placeholder has been deleted.
                    mergeMoviePath = Path.ChangeExtension(mergeMoviePath, FileUtil.EXTENSION_MP4);

                    // プログレスバー更新
                    bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画を結合しています。");

                    // 印付き動画(複数ファイル) ⇒ 結合動画
                    if (!ffmpegMovieCut.MergeMovie(cutMoviePathList.ToArray(), mergeMoviePath))
                    {
                        // ★キャンセル判定
                        if (bw.CancellationPending)
                        {
                            // キャンセル
                            e.Cancel = true;
                            // Same rule as for the per-chapter cut: a merge failure while a
                            // cancellation is pending counts as cancellation, and otherwise an
                            // exception is thrown.
                            return;
                        }

                        // 異常終了
                        throw new Exception("動画の結合に失敗しました。");
                    }

                    logger.Debug("☆☆☆映像切り取り [字幕付き動画ファイル(切取り済み) 複数ファイル ⇒ 結合動画] END");

                    // ★キャンセル判定
                    if (bw.CancellationPending)
                    {
                        // キャンセル
                        e.Cancel = true;
                        return;
                    }

                    // Serializes cutInfo and appends it to the end of the merged MP4 as one block:
                    // a 4-byte size, the ASCII tag "udat", the file-info bytes, then the cut-info
                    // bytes.
                    logger.Debug("☆☆☆映像切り取り [シリアル化用クラス ⇒ バイナリ化して結合動画に追記] START");

                    // プログレスバー更新
                    bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画を結合しています。");

                    // ★userdataブロック部分の追記
                    using (FileStream fs = new FileStream(mergeMoviePath, FileMode.Append, FileAccess.Write))
                    {
                        // 識別子を作成
                        byte[] idByte = Encoding.ASCII.GetBytes("udat");

                        // ファイル情報をバイナリ化
                        byte[] fileInfoByte = new SettingInfo().FileInfoData;

                        // 切取り情報をバイナリ化
                        byte[] cutInfoByte = CutVideoUtility.WriteBinaryData(cutInfo);

                        // サイズ
                        byte[] userDataSize = BitConverter.GetBytes((UInt32)(4 + idByte.Length + fileInfoByte.Length + cutInfoByte.Length));
                        // The size counts its own 4 bytes as well as the tag and both payloads.
                        // BitConverter gives host byte order (little-endian on Windows x86/x64),
                        // and reversing turns it into big-endian. Example: a total of 0x0000012C
                        // is written as the bytes 00 00 01 2C.
                        Array.Reverse(userDataSize, 0, 4);

                        // ★バイナリデータを書き出し
                        fs.Write(userDataSize, 0, userDataSize.Length);
                        // The order of writes must match the size computed above: size, tag, file
                        // info, cut info.
                        fs.Write(idByte, 0, idByte.Length);
                        fs.Write(fileInfoByte, 0, fileInfoByte.Length);
                        fs.Write(cutInfoByte, 0, cutInfoByte.Length);
                    }

                    // The block is written and the stream closed before the last cancellation
                    // check. A cancellation there still leaves e.Result null and deletes only the
                    // placeholder.
                    logger.Debug("☆☆☆映像切り取り [シリアル化用クラス ⇒ バイナリ化して結合動画に追記] END");

                    // プログレスバー更新
                    bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画を結合しています。");

                    // 処理が速くてプログレスバーが反映されないので待機
                    System.Threading.Thread.Sleep(400);

                    // ★キャンセル判定
                    if (bw.CancellationPending)
                    {
                        // キャンセル
                        e.Cancel = true;
                        // After this point, only the placeholder deletion, the OK result and the
                        // move of the merged file remain.
                        return;
                    }
                }
            }
            finally
            {
                // ★ダミーファイル削除
                File.Delete(saveFilePath);
            }

            // ★戻り値 //★ｷｬﾝｾﾙ判定が出来ないので、ここで戻り値をセット
            e.Result = DialogResult.OK;

            // プログレスバー表示
            bw.ReportProgress((int)((++count / maxProgressCount) * 100), "動画を保存しています。");

            // 動画生成したファイルを移動する
            FileUtil.Move(mergeMoviePath, saveFilePath);

            // The Move is the last step. If it throws, e.Result has already been set to
            // DialogResult.OK.
            logger.Debug("★★★映像切り取り END");
        }

        // 映像切り取りボタンのチェック状態変更時
        private void btnCut_CheckedChanged(object sender, EventArgs e)
        {
            // Forcing Checked back to SelectFrame makes the button mirror the panel's selection
            // mode instead of its own click toggle. Setting it inside this handler raises the
            // event again only if the value actually changes.
            try
            {
                // 選択状態ならチェックをつける
                btnCut.Checked = playMoviePanel.SelectFrame;

                // 日時ラベル更新
                UpdateDateTimeLabel();

                // 上部のボタン状態更新
                UpdateTopButtons();
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ＠TopButton(スナップショット)
        private void btnSnapShot_Click(object sender, EventArgs e)
        {
            // Unlike cutting, a snapshot needs no selection step: it captures the current frame
            // right after the dialog closes with OK.
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // チャプター情報
                VideoInfo videoInfo = playMoviePanel.CurrentPictureData.Video;

                // スナップショットDialog
                using (ExportPictureDialog dlg = new ExportPictureDialog(dispMode, videoInfo.IsCutVideo))
                {
                    // 各プロパティ設定
                    dlg.PathExport = Properties.Settings.Default.pathDirSnapShot;
                    dlg.ChkDatetime = Properties.Settings.Default.expDlgDatetime;
                    dlg.ChkSpeed = Properties.Settings.Default.expDlgSpeed;
                    dlg.ChkAcceleration = Properties.Settings.Default.expDlgAcceleration;
                    dlg.ChkPoint = Properties.Settings.Default.expDlgPoint;
                    // The snapshot dialog opens anchored over its button, as the cut dialog does
                    // over btnCut.
                    dlg.Location = btnSnapShot.PointToScreen(new Point(0, 0));

                    // Dialog表示
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // ★本家WGV用ビューアで作成した映像切り取り ⇒ 再切り取りが不可なのでグレーアウト
                        if (!videoInfo.IsCutVideo)
                        {
                            // チェック状態を保存
                            Properties.Settings.Default.expDlgDatetime = dlg.ChkDatetime;
                            // As with cutting, stored checkbox preferences are updated only when
                            // the current recording is not itself a cut video.
                            Properties.Settings.Default.expDlgSpeed = dlg.ChkSpeed;
                            Properties.Settings.Default.expDlgAcceleration = dlg.ChkAcceleration;
                            Properties.Settings.Default.expDlgPoint = dlg.ChkPoint;
                        }

                        // 保存先パスを保持
                        Properties.Settings.Default.pathDirSnapShot = dlg.PathExport;

                        // 画像保存
                        try
                        {
                            // 画像取得および保存
                            SavePictureCapture(dlg.PathExport, dlg.ChkDatetime, dlg.ChkSpeed, dlg.ChkAcceleration, dlg.ChkPoint);
                        }
                        catch (Exception ex)
                        {
                            // ロガー生成
                            Loggers logger = new Loggers();

                            // A failure while saving the image gets its own fixed warning text and
                            // an early return, so the "saved" message is never shown after a
                            // failed save.
                            logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                            logger.Debug(ex);

                            // メッセージ表示
                            MessageBox.Show("画像の保存に失敗しました。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // メッセージ表示
                        MessageBox.Show("保存しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                // This outer catch handles failures outside the save itself, such as creating or
                // showing the dialog, and shows the raw exception message.
                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ＠TopButton(ズーム)
        private void btnZoom_Click(object sender, EventArgs e)
        {
            // コンボボックス表示
            cmbZoom.Visible = true;
            // The zoom button reveals the hidden combo box, focuses it and opens its list at once.
            // The list closes through cmbZoom_DropDownClosed or cmbZoom_Leave, both of which hide
            // it again.
            cmbZoom.Select();
            cmbZoom.DroppedDown = true;
        }

        // ＠TopButton(ズーム) 
        private void btnZoom_CheckedChanged(object sender, EventArgs e)
        {
            // 関数呼び出し ⇒ ズームボタンの状況取得、設定・解除
            btnZoom.Checked = playMoviePanel.IsZoom();

            // 上部のボタン状態更新
            UpdateTopButtons();
        }

        // ＠TopButton(ズーム) イメージの埋め込み
        private void cmbZoom_DrawItem(object sender, DrawItemEventArgs e)
        {
            // 初期画像は通常ズーム率
            Image img = Properties.Resources.button_zoom_10;
            // Owner-draw: item indexes 0 to 4 map to the 10 to 50 zoom images, with the "_click"
            // variants used for the highlighted item. Any other index, such as -1 when nothing is
            // selected, keeps the default button_zoom_10 image.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // CBが選択されているとき
                switch (e.Index)
                {
                    case 0:
                        img = Properties.Resources.button_zoom_10_click;
                        break;
                    case 1:
                        img = Properties.Resources.button_zoom_20_click;
                        break;
                    case 2:
                        img = Properties.Resources.button_zoom_30_click;
                        break;
                    case 3:
                        img = Properties.Resources.button_zoom_40_click;
                        break;
                    case 4:
                        img = Properties.Resources.button_zoom_50_click;
                        break;
                }
            }
            else
            {
                // The non-highlighted images follow the same index-to-image mapping as the
                // highlighted ones.
                switch (e.Index)
                {
                    case 0:
                        img = Properties.Resources.button_zoom_10;
                        break;
                    case 1:
                        img = Properties.Resources.button_zoom_20;
                        break;
                    case 2:
                        img = Properties.Resources.button_zoom_30;
                        break;
                    case 3:
                        img = Properties.Resources.button_zoom_40;
                        break;
                    case 4:
                        img = Properties.Resources.button_zoom_50;
                        break;
                }
            }

            // 一番上の欄の左にイメージを描画
            e.Graphics.DrawImage(img, e.Bounds, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
        }

        // ＠TopButton(ズーム) 
        private void cmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any failure during the zoom change is logged and shown instead of being raised out
            // of the combo box event.
            try
            {
                // Until a ValueMember is assigned, SelectedValue cannot be read as a zoom factor,
                // so early selection events are ignored.
                if (cmbZoom.ValueMember == string.Empty)
                {
                    return;
                }
                // SelectedValue must hold a boxed double; a value of exactly 1 resets to normal
                // scale, and any other value is passed to ChangeScale.
                double zoomScale = (double)cmbZoom.SelectedValue;

                // サイズ変更
                if (zoomScale == 1)
                {
                    // 等倍のときはRatioを変えなくていい
                    playMoviePanel.ResetScale();
                }
                else
                {
                    // ズーム
                    playMoviePanel.ChangeScale(zoomScale);
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ＠TopButton(ズーム) コンボボックスドロップ完了時
        private void cmbZoom_DropDownClosed(object sender, EventArgs e)
        {
            // [ComboBox非表示] 外部クリック
            if (cmbZoom.Visible && cmbZoom.Focused)
            {
                // コンボボックス非表示
                cmbZoom.Visible = false;
                // The combo is hidden only if it is still visible and focused, which covers
                // closing the list by picking an item or clicking outside; focus then goes back to
                // the zoom button.
                btnZoom.Select();
            }
        }

        // ＠TopButton(ズーム) コンボボックスのフォーカス喪失時
        private void cmbZoom_Leave(object sender, EventArgs e)
        {
            // ComboBoxを非表示、ボタンにフォーカス
            cmbZoom.Visible = false;
            // Losing focus any other way also hides the combo, so it never stays floating over the
            // toolbar.
            btnZoom.Select();
        }

        // ストップウォッチ
        private void btnStopWatch_CheckedChanged(object sender, EventArgs e)
        {
            // Failures while showing or hiding the stopwatch window are caught, logged and shown
            // here.
            try
            {
                // The button and the stopwatch window stay in sync in both directions: this
                // handler shows or hides the window, and stopWatchDialog_VisibleChanged sets
                // Checked from Visible.
                if (btnStopWatch.Checked)
                {
                    if (!stopWatchDialog.Visible)
                    {
                        // The window is placed at the right panel's padded top-left corner only
                        // before its first load, so a position the user chose later is kept when
                        // it is reopened.
                        if (!stopWatchDialog.IsLoaded)
                        {
                            // 画面の位置を変更
                            stopWatchDialog.Location = pnlRight.PointToScreen(new Point(pnlRight.Padding.Left, pnlRight.Padding.Top));
                        }

                        // ストップウォッチ 表示
                        stopWatchDialog.Show(this);
                    }

                    // ストップウォッチ 前面に表示
                    stopWatchDialog.Select();
                }
                else
                {
                    // ストップウォッチ 非表示
                    stopWatchDialog.Hide();
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // 表示状態が変更された
        private void stopWatchDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the window, for example by closing it, unchecks the button. Showing it while
            // the button is already checked raises no further CheckedChanged.
            btnStopWatch.Checked = stopWatchDialog.Visible;
        }

        // GoogleEarth出力ボタンクリック [ クリック ]
        private void btnGoogleEarth_Click(object sender, EventArgs e)
        {
            try
            {
                // 動画停止
                playMoviePanel.Pause();

                // Export is skipped silently when no recording is loaded.
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.NotExists)
                {
                    // サジェストを取得
                    string path, file;
                    // The last saved export path is split into a folder and a file name, and only
                    // the folder is reused, falling back to the default Google Earth folder if it
                    // no longer exists.
                    FileUtil.GetFileName(Properties.Settings.Default.pathDirGoogleEarth, out path, out file);

                    // ファイルの保存ダイアログ
                    saveFileDialog.InitialDirectory = Directory.Exists(path) ? path : CommonConst.DIR_PATH_GOOGLEEARTH;
                    // The file name is cleared so the dialog does not pre-fill the previous
                    // export's name.
                    saveFileDialog.FileName = string.Empty;

                    // 保存ダイアログ表示
                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // パスを保持
                        Properties.Settings.Default.pathDirGoogleEarth = saveFileDialog.FileName;

                        // ファイル名
                        string filePath = saveFileDialog.FileName;

                        // GoogleEarthファイル出力
                        if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                        {
                            // イベント情報
                            MoveProtectInfo moveProtectInfo = (MoveProtectInfo)((DataRowView)this.dgvEvent.Rows[this.dgvEvent.CurrentRow.Index].DataBoundItem).Row[this.colEventMoveProtectInfo];

                            // イベント情報からチャプター情報を取得
                            List<ChapterData> chapterDataList;
                            // In event playback, the event's MoveProtectInfo is read from the
                            // bound DataRow of the event grid's current row. GetEventChapter then
                            // returns the chapters involved and the start and end positions, so
                            // only that range is exported.
                            int eventSTS, startSTS, endSTS;
                            // In other playback modes the whole loaded chapter list is exported
                            // without a range.
                            cardData.GetEventChapter(moveProtectInfo, out chapterDataList, out eventSTS, out startSTS, out endSTS);

                            // Kml出力
                            KmlUtil.ExportKmz(chapterDataList, startSTS, endSTS, moveProtectInfo, filePath);
                        }
                        else
                        {
                            // Kml出力
                            KmlUtil.ExportKmz(playMoviePanel.ChapterDataList, filePath);
                        }

                        // GoogleEarth 起動確認
                        if (MessageBox.Show("GoogleEarthを起動しますか？", "GoogleEarth起動確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            // プロセス生成
                            FileUtil.CreateProcess(filePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                // Errors from the save dialog, the KMZ export or launching the file all end up in
                // this catch.
                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // Gmap マーカークリック時
        private void webMapControl_MarkerClick(object sender, MapEventArgs e)
        {
            // isLoading is forced to true while the selection changes here, and its earlier value
            // is restored in the finally, including on the early returns and on exceptions.
            bool isLoadingBackup = isLoading;
            isLoading = true;

            try
            {
                // チャプターマーカー
                if (e.Marker == MarkerType.Chapter)
                {
                    // Marker indexes are range-checked against the grid rows, and clicks that fall
                    // outside them are ignored.
                    if (0 <= e.TripIndex && e.TripIndex < dgvRec.Rows.Count)
                    {
                        // 再生の時は再生中チャプターを変更
                        //-----
                        // Viewモード ⇒ 映像モード ⇒ 記録が選択されている ⇒ 赤マーカーチャプターを選択 ⇒ チャプターを再生する
                        //-----
                        if (playMoviePanel.PlayType == CommonConst.PlayType.Movie && playMoviePanel.ChapterDataList.Count > 0 && dgvRec.Rows[e.TripIndex].Selected)
                        {
                            // When the clicked trip is already the one playing in movie mode, only
                            // the chapter changes, through the chapter tab notification, so the
                            // trip does not reload.
                            if (0 <= e.ChapterIndex && e.ChapterIndex < dgvChapter.Rows.Count)
                            {
                                notifyTabInfo(TABID_CHAPTER, e.ChapterIndex);
                            }
                        }
                        else if (!ChangeRecSelectRow(e.TripIndex, e.ChapterIndex))
                        {
                            // If changing the trip selection fails, the method returns before
                            // switching tabs, so the view stays where it was.
                            return;
                        }

                        // After a chapter marker click the chapter tab is shown, even when only
                        // the chapter index changed.
                        tabControl.SelectedTab = tabChapter;
                    }
                }
                // イベントマーカー
                else if (e.Marker == MarkerType.Event)
                {
                    if (0 <= e.EventIndex && e.EventIndex < dgvEvent.Rows.Count)
                    {
                        // イベントのデータを表示
                        if (!ChangeEventSelectRow(e.EventIndex))
                        {
                            // A failed event selection likewise leaves the current tab unchanged.
                            return;
                        }

                        tabControl.SelectedTab = tabEvent;
                    }
                }
            }
            catch (Exception ex)
            {
                // ロガー生成
                Loggers logger = new Loggers();

                logger.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                // メッセージ表示
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restoring the saved value, not setting false, keeps isLoading true when this
                // click arrived during an outer load.
                isLoading = isLoadingBackup;
            }
        }

        // ＠PlayMoviePanel
        private void playMoviePanel_ChangeZoomState(object sender, EventArgs e)
        {
            // 上部のボタン状態更新
            btnZoom.Checked = playMoviePanel.IsZoom();
            // When zoom is turned off, the combo returns to its first entry. Setting SelectedIndex
            // raises cmbZoom_SelectedIndexChanged again if the index actually changes.
            if (!playMoviePanel.IsZoom())
            {
                // ｺﾝﾎﾞを初期化
                cmbZoom.SelectedIndex = 0;
            }
            // The top buttons are refreshed after every zoom state change, whether zoom was turned
            // on or off.
            UpdateTopButtons();
        }
    }
}
