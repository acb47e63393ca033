/*
 * Handles the main form's events: changes reported by the movie player panel, mouse drags on the
 * line chart, the toolbar buttons for full screen, maximum G, map, speed and circle chart, and
 * selection changes in the trip, chapter and event grids. The handlers share the form's state
 * fields. isLoading is set while code changes grid selection itself, and the grid SelectionChanged
 * handlers return early while it is true. dialogFullscreen is non-null only while full screen is
 * open. isMouseDown and tmpPlayStatus carry a chart drag from mouse-down to mouse-up. Most
 * handlers catch every exception, log it and show its message in a warning box, so a failing
 * handler does not bring down the UI.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;

using DataLibrary.Db;
using DataLibrary.Util;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Util;

using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class frmMain : Form
    {
        #region イベントハンドラ
        /// <summary>
        /// 再生・停止　状態が変わった。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_ChangePlayState(object sender, EventArgs e)
        {
            try
            {
                // The toolbar is refreshed first because its buttons depend on the new play state;
                // the graphs are redrawn after it.
                UpdateTopButtons();

                // UpdateGraphs gets true only in Play status; Pause, Stop, Rewind and any other
                // status pass false.
                if ((playMoviePanel.PlayStatus == CommonConst.PlayStatus.Play))
                {
                    UpdateGraphs(true);
                }
                else
                {
                    UpdateGraphs(false);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The method name and message go to the warning
                // log, the full exception goes to the debug log, and the message is shown to the
                // user. The same pattern ends the other handlers.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// フルスクリーンクリックイベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            try
            {
                // In Stop status the click does nothing, so full screen can only be opened or
                // closed while a movie is loaded and playing or paused.
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop)
                {
                    // The zoom is reset both on entering and on leaving full screen, so the panel
                    // never keeps a scale that was set for the other layout.
                    playMoviePanel.ResetScale();
                    // dialogFullscreen being null is the single marker for "not in full screen",
                    // so this one button both opens and closes the dialog.
                    if (dialogFullscreen == null)
                    {
                        dialogFullscreen = new FullscreenDialog();
                        // All handlers are attached before ShowDialog. That call is modal: Load,
                        // Shown, FormClosing and FormClosed all fire inside it, and it returns
                        // only after the dialog has closed.
                        dialogFullscreen.Load += dialogFullscreen_Load;
                        dialogFullscreen.Shown += dialogFullscreen_Shown;
                        dialogFullscreen.FormClosing += dialogFullscreen_FormClosing;
                        dialogFullscreen.FormClosed += dialogFullscreen_FormClosed;
                        dialogFullscreen.ShowDialog(this);
                    }
                    else
                    {
                        // Reached when the button is clicked from inside the dialog, where it is
                        // the dialog's cancel button. The close still passes through
                        // dialogFullscreen_FormClosing.
                        dialogFullscreen.Close();
                    }
                }
            } 
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// フルスクリーンボタン描画
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnFullScreen_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Every repaint clears the button's check mark while no full-screen dialog exists,
                // so its Checked state cannot stay set after the dialog is gone.
                if (dialogFullscreen == null)
                {
                    btnFullScreen.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Whatever disables the button, this handler turns it back on while full screen is open.
        /// The button is the dialog's cancel button, which closes full screen.
        /// </summary>
        private void btnFullScreen_EnabledChanged(object sender, EventArgs e)
        {
            if (dialogFullscreen != null)
            {
                // フルスクリーン表示中は無効にならないようにする
                btnFullScreen.Enabled = true;
            }
        }

        private void dialogFullscreen_Load(object sender, EventArgs e)
        {
            // The dialog takes the main form's colours so that the moved player panel looks the
            // same inside it.
            dialogFullscreen.BackColor = BackColor;
            dialogFullscreen.ForeColor = ForeColor;
        }

        /// <summary>
        /// This runs in Shown rather than Load, so the dialog is already on screen when the player
        /// container is re-parented into it.
        /// </summary>
        private void dialogFullscreen_Shown(object sender, EventArgs e)
        {
            // 動画表示部を動かす。
            pnlPlayMoviePanel.Parent = dialogFullscreen;

            // フルスクリーンダイアログにフルスクリーンボタンを追加
            dialogFullscreen.CancelButton = btnFullScreen;
            // With btnFullScreen as CancelButton, pressing Esc in the dialog clicks it. Selecting
            // it gives it focus inside the dialog.
            btnFullScreen.Select();
            // The tooltip on the same button is switched to the close text, because while the
            // dialog is open a click leaves full screen.
            dialogFullscreen.toolTip.SetToolTip(btnFullScreen, TOOLTIP_FULLSCREEN_CLOSE);

            // 動画再生コントロールの画面がフルスクリーンの時はフルスクリーンダイアログのツールチップを使う。
            playMoviePanel.OtherTooltip = dialogFullscreen.toolTip;
        }

        private void dialogFullscreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is vetoed unless isFullscreenClosing is true. A Close() call here only
            // takes effect when that flag was set to true beforehand.
            if (isFullscreenClosing == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Undoes dialogFullscreen_Shown: the player container goes back into pnlCenter and the
        /// player goes back to its own tooltip.
        /// </summary>
        private void dialogFullscreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            pnlCenter.Controls.Add(pnlPlayMoviePanel);
            pnlBottom.SendToBack(); // (Mono's Controls.Add does not reorder a control already added)

            playMoviePanel.OtherTooltip = null;
            btnFullScreen.Select();

            // The dialog is disposed and the field cleared. The next full-screen click builds a
            // new dialog, and the Paint, EnabledChanged and player-click handlers see "not full
            // screen" again.
            dialogFullscreen.Dispose();
            dialogFullscreen = null;

            UpdateTopButtons();

            // The main form is shown again after the dialog has gone.
            Show();
        }

        /// <summary>
        /// プレイヤー部分がクリックされた
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_ClickPlayMoveArea(object sender, EventArgs e)
        {
            // 全画面表示中なら解除する。
            if (dialogFullscreen != null)
            {
                // Clicking the picture in full screen requests a close. It still goes through the
                // isFullscreenClosing check in dialogFullscreen_FormClosing.
                dialogFullscreen.Close();
            }
        }

        /// <summary>
        /// 再生中位置が変わった。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Same graph update rule as playMoviePanel_ChangePlayState: true only while
                // playing. After it come the date/time label and the stopwatch, all taken from the
                // same playMoviePanel.Value.
                if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Play)
                {
                    UpdateGraphs(true);
                }
                else
                {
                    UpdateGraphs(false);
                }
                UpdateDateTimeLabel();

                // ストップウオッチダイアログにも値を通知　ストップウォッチ中であればそちらに
                stopWatchDialog.CurrentSumFrameTimeSpan = playMoviePanel.Value;

            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ユーザーが値を変えた。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_UserValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Always passes false, whatever the play state, because this path is a position
                // change made by the user rather than by playback.
                UpdateGraphs(false);
                UpdateDateTimeLabel();
                // ストップウオッチダイアログにも値を通知　ストップウォッチ中であればそちらに
                stopWatchDialog.CurrentSumFrameTimeSpan = playMoviePanel.Value;
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ファイルインデックスが変わった。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_IndexChanged(object sender, EventArgs e)
        {
            // The caller's isLoading value is saved and restored in finally instead of being reset
            // to false. A nested call therefore cannot clear an outer caller's flag. While the
            // flag is set, the chapter grid changes below do not run dgvChapter_SelectionChanged's
            // logic.
            bool isLoadingBackup = isLoading;
            isLoading = true;

            // Each new file starts at the default zoom.
            playMoviePanel.ResetScale();
            try
            {
                UpdateFormTitle();
                // A map that failed to load earlier is retried each time the file changes, so it
                // does not stay blank for the rest of the session.
                if (webMapControl.CurrentMapState == WebMapControl.MapState.LoadFailed)
                {
                    // 前回読み込みに失敗している場合には
                    webMapControl.Reload();
                }

                // Display mode and chapter highlight are only synced when a file is actually
                // loaded.
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop)
                {
                    // The terminal type of the current video chooses the layout. iPhone recordings
                    // use Separate and every other type uses AllInOne, and UpdateDispMode then
                    // applies it.
                    if (playMoviePanel.CurrentPictureData.Video.TerminalType ==
                        DataLibrary.Db.Types.TerminalType.iPhone)
                    {
                        dispMode = CommonConst.DispMode.Separate;
                    }
                    else
                    {
                        dispMode = CommonConst.DispMode.AllInOne;
                    }
                    UpdateDispMode();

                    // チャプタ選択状態を変更する。
                    int chapterIndex = playMoviePanel.CurrentIndex;
                    // The row is changed only if it exists and is not already selected. For
                    // example, with 3 chapter rows and CurrentIndex 3 nothing is changed, and with
                    // CurrentIndex 1 already selected nothing is redrawn.
                    if (dgvChapter.Rows.Count > chapterIndex && !dgvChapter.Rows[chapterIndex].Selected)
                    {
                        // Setting CurrentCell moves the grid's current row, and setting Selected
                        // highlights it. The SelectionChanged events these raise return early
                        // because isLoading is true.
                        dgvChapter.CurrentCell = dgvChapter.Rows[chapterIndex].Cells[0];
                        dgvChapter.Rows[chapterIndex].Selected = true;
                        dgvChapter.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                // Logs the grid row count beside the player's chapter index, so a mismatch between
                // them shows up in the debug log.
                loggers.Debug("dgvChapter.Rows.Count=" + dgvChapter.Rows.Count + ", playMoviePanel.CurrentIndex" + playMoviePanel.CurrentIndex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                isLoading = isLoadingBackup;
            }
        }

        /// <summary>
        /// フォーカスを次の要素へ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_NextTrip(object sender, EventArgs e)
        {
            // isLoading is held true so that dgvEvent_SelectionChanged and dgvRec_SelectionChanged
            // return early. The row change is then done only once, by the direct
            // ChangeEventSelectRow / ChangeRecSelectRow call below.
            bool isLoadingBackup = isLoading;
            isLoading = true;
            try
            {
                // The play type decides which list is stepped: the event grid in Event mode, and
                // the recording (trip) grid in every other mode.
                if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                {
                    // On the last row nothing happens. For example, with 5 rows and current index
                    // 4, 4 < 4 is false, so there is no wrap-around.
                    if (dgvEvent.CurrentRow.Index < (dgvEvent.Rows.Count - 1))
                    {
                        // The row being left is stored in BeforeRowIndex before the selection
                        // moves.
                        dgvEvent.BeforeRowIndex = dgvEvent.CurrentRow.Index;
                        ChangeEventSelectRow(dgvEvent.CurrentRow.Index + 1);
                    }
                }
                else
                {
                    if (dgvRec.CurrentRow.Index < (dgvRec.Rows.Count - 1))
                    {
                        dgvRec.BeforeRowIndex = dgvRec.CurrentRow.Index;
                        // The second argument is the chapter index inside the trip, as
                        // dgvChapter_SelectionChanged passes its row index. 0 starts the next trip
                        // at its first chapter.
                        ChangeRecSelectRow(dgvRec.CurrentRow.Index + 1, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                isLoading = isLoadingBackup;
            }
        }

        /// <summary>
        /// フォーカスを前の要素へ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_PrevTrip(object sender, EventArgs e)
        {
            // Mirror of playMoviePanel_NextTrip, with the same isLoading save and restore.
            bool isLoadingBackup = isLoading;
            isLoading = true;
            try
            {
                if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                {
                    // On row 0 nothing happens, so stepping back does not wrap to the last row.
                    if (dgvEvent.CurrentRow.Index > 0)
                    {
                        dgvEvent.BeforeRowIndex = dgvEvent.CurrentRow.Index;
                        ChangeEventSelectRow(dgvEvent.CurrentRow.Index - 1);
                    }
                }
                else
                {
                    if (dgvRec.CurrentRow.Index > 0)
                    {
                        dgvRec.BeforeRowIndex = dgvRec.CurrentRow.Index;
                        // The previous trip also starts at chapter 0, not at its last chapter.
                        ChangeRecSelectRow(dgvRec.CurrentRow.Index - 1, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                isLoading = isLoadingBackup;
            }
        }

        /// <summary>
        /// 動画再生時に、最初の動画からの再生時間が変わった
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_ValuePlayFirstChanged(object sender, EventArgs e)
        {
            try
            {
                // A running stopwatch is stopped at the player's current value when this event
                // fires.
                if (stopWatchDialog.Status == StopWatchStatus.Start)
                {
                    stopWatchDialog.Stop(playMoviePanel.Value);
                }
                // Frame selection is switched off, and btnCut is set from the property so the
                // button's check state matches the panel.
                if (playMoviePanel.SelectFrame == true)
                {
                    playMoviePanel.SelectFrame = false;
                    btnCut.Checked = playMoviePanel.SelectFrame;
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 動画再生時に、ファイルが見つからない。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void playMoviePanel_PlayMoveNotFound(object sender, EventArgs e)
        {
            try
            {
                // The file is closed before the modal message is shown, so the form is already
                // reset while the user reads it.
                CloseFile();
                MessageBox.Show("ファイルを読み込めません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Ends a drag whose button release never reached lineChart_MouseUp. If isMouseDown is
        /// still set but the left button is no longer held, a left-button mouse-up is made up here.
        /// That ends the drag and resumes playback as a real release would.
        /// </summary>
        private void lineChart_Paint(object sender, PaintEventArgs e)
        {
            if (isMouseDown == true && (Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
            {
                lineChart_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

			/// <summary>
        /// グラフマウスダウン
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void lineChart_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Mouse-down is ignored when the chart is disabled, when it is not the left
                // button, when the point maps to a negative x (outside the plotted range) or when
                // a drag is already active.
                if (lineChart.Enabled == false ||
                    e.Button != MouseButtons.Left ||
                    lineChart.GetLocationToX(e.Location) < 0 ||
                    isMouseDown == true)
                {
                    return;
                }
                // The status is saved before pausing, because lineChart_MouseUp uses it to decide
                // whether to start playing again.
                tmpPlayStatus = playMoviePanel.PlayStatus;
                isMouseDown = true;
                int x = lineChart.GetLocationToX(e.Location);
                if (x >= 0)
                {
                    // The chart's x value is used directly as the player's position, so chart x
                    // and player Value share the same scale.
                    playMoviePanel.Pause();
                    playMoviePanel.Value = x;
                    UpdateGraphs(false);
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// グラフマウス移動
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void lineChart_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (isMouseDown == false)
                {
                    return;
                }
                // Moves convert the point with GetLocationToXMarume, not the GetLocationToX used
                // on mouse-down. A negative result is skipped, so dragging past the plotted range
                // keeps the last valid position.
                var intX = lineChart.GetLocationToXMarume(e.Location);
                if (intX >= 0)
                {
                    playMoviePanel.Pause();
                    playMoviePanel.Value = intX;
                    UpdateGraphs(false);
										// Refresh repaints at once during the drag. Each repaint
										// also runs lineChart_Paint, which ends the drag if the
										// button has been released.
										lineChart.Refresh();
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// グラフマウスアップ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void lineChart_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (isMouseDown == false)
                {
                    return;
                }
                // The flag is cleared before anything else, so a second mouse-up (a real one after
                // a made-up one, or the reverse) returns at the guard above.
                isMouseDown = false;
                // Only a drag that began during Play resumes, and only if the position is still
                // before EndValue. For example, dragging to the very end (Value == EndValue)
                // leaves it paused. Drags started in Rewind, Pause or any other status stay
                // paused.
                switch (tmpPlayStatus)
                {
                    case CommonConst.PlayStatus.Play:
                        if (playMoviePanel.EndValue > playMoviePanel.Value)
                        {
                            playMoviePanel.Play();
                        }
                        break;
                    case CommonConst.PlayStatus.Rewind:
                        break;
                    case CommonConst.PlayStatus.Pause:
                        break;
                    default:
                        break;
                }

                UpdateGraphs(false);
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ　ボタンメニュー
        /// <summary>
        /// 最大G設定値変更ボタンクリック
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnMaxG_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click raises the scale by 0.5 and wraps. With MaxG already at CIRCLE_MAX_G,
                // the click gives CIRCLE_MAX_G + 0.5, which is greater than the limit, so MaxG
                // becomes CIRCLE_MIN_G.
                var maxG = circleChart.MaxG;
                maxG += 0.5;
                if (maxG > CIRCLE_MAX_G)
                {
                    maxG = CIRCLE_MIN_G;
                }
                Image img;
                Image imgPushed;
                // The button images for the new value are fetched before anything is assigned, so
                // chart, button and setting are changed together.
                GetMaxGImage(maxG, out img, out imgPushed);
                circleChart.MaxG = maxG;
                btnMaxG.Image = img;
                btnMaxG.ImagePushed = imgPushed;
                // The value is stored in the user settings object. Nothing in this method calls
                // Save.
                Properties.Settings.Default.dispMaxG = maxG;
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ　データグリッドビューイベント
        /// <summary>
        /// RecデータグリッドビューCurrentRow変更　ファイルツリー選択変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void dgvRec_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Only a current row that is also selected counts. Clearing the selection or
                // moving the current cell without selecting the row does not switch trips.
                if (dgvRec.CurrentRow == null || dgvRec.CurrentCell == null || !dgvRec.CurrentRow.Selected)
                {
                    return;
                }
                var rowIndex = dgvRec.CurrentRow.Index;
                if (rowIndex < 0 || (dgvRec.RowCount <= rowIndex))
                {
                    return;
                }
                // Selection changes made by code while isLoading is set are ignored here. That
                // code calls ChangeRecSelectRow itself.
                if (isLoading == true)
                {
                    return;
                }
                // The thumbnail is only filled in when ChangeRecSelectRow reports success.
                if (ChangeRecSelectRow(rowIndex, 0))
                {
                    var row = (DataRowView)dgvRec.CurrentRow.DataBoundItem;
                    // The DBNull check loads each row's thumbnail once and keeps it in the bound
                    // DataRow. A row whose load failed stays DBNull and is tried again on the next
                    // selection.
                    if (row.Row[this.colRecThumb] == DBNull.Value)
                    {
                        try
                        {
                            // The grid row index is also used as the index into cardData.TripList,
                            // so grid row order must match the trip list. The first chapter's
                            // thumbnail stands for the trip. A failure here, including an empty
                            // chapter list, is only logged at debug level and shown to no one.
                            row.Row[this.colRecThumb] = FileUtil.CreateImage(cardData.TripList[rowIndex].ChapterDataList.First().GetPathThumbnail(true));
                        }
                        catch (Exception ex)
                        {
                            new Loggers().Debug(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Chapterデータグリッドビュ選択変更　チャプターファイル選択変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void dgvChapter_SelectionChanged(object sender, EventArgs e)
        {
            // The flag is saved before the guards. Each early return below happens before
            // isLoading is changed, so those returns need no restore.
            bool isLoadingBackup = isLoading;
            try
            {
                // Unlike the trip and event grids, this grid does not require the current row to
                // be Selected.
                if (dgvChapter.CurrentRow == null || dgvChapter.CurrentCell == null)
                {
                    return;
                }
                var idx = dgvChapter.CurrentRow.Index;
                if (idx < 0 || (dgvChapter.RowCount <= idx))
                {
                    return;
                }
                if (isLoading == true)
                {
                    return;
                }
                // From here on isLoading is true. The chapter reselection below and any selection
                // changes made by ChangeRecSelectRow then return early in their handlers.
                isLoading = true;
                // Map markers are keyed by a type letter plus the row index. Chapter row 2 gives
                // "C2", while event rows use "E" (for example "E0").
                string key = string.Format("{0}{1}", "C", idx);
                webMapControl.ChangeActiveMarker(key);
                var row = (DataRowView)dgvChapter.CurrentRow.DataBoundItem;
                var chapterData = (ChapterData)row.Row[this.colChapterChapterData];
                // Chapter thumbnails are loaded on first selection and cached in the row, with the
                // same failure handling as dgvRec_SelectionChanged.
                if (row.Row[this.colChapterThumb] == DBNull.Value)
                {
                    try
                    {
                        row.Row[this.colChapterThumb] = FileUtil.CreateImage(chapterData.GetPathThumbnail(true));
                    }
                    catch (Exception ex)
                    {
                        new Loggers().Debug(ex);
                    }
                }
                // In Movie mode with chapters loaded, the selection is passed on as a chapter-tab
                // change. Otherwise the chapter's parent trip is looked up, and that trip and
                // chapter are selected through ChangeRecSelectRow.
                if (playMoviePanel.PlayType == CommonConst.PlayType.Movie && playMoviePanel.ChapterDataList.Count > 0)
                {
                    notifyTabInfo(TABID_CHAPTER, idx);

                    // While a stopwatch is running or frame selection is on, the grid highlight is
                    // put back on the chapter the player is on. For example, if the player is on
                    // chapter 1 and the user clicks row 3, row 1 is selected again.
                    if (stopWatchDialog.Status == StopWatchStatus.Start ||
                        playMoviePanel.SelectFrame == true)
                    {
                        var chapterIndex = playMoviePanel.CurrentIndex;
                        if (dgvChapter.Rows.Count > chapterIndex && !dgvChapter.Rows[chapterIndex].Selected)
                        {
                            dgvChapter.CurrentCell = dgvChapter.Rows[chapterIndex].Cells[0];
                            dgvChapter.Rows[chapterIndex].Selected = true;
                            dgvChapter.Refresh();
                        }
                    }
                }
                else
                {
                    var tripIndex = this.cardData.TripList.IndexOf(chapterData.Parent);
                    ChangeRecSelectRow(tripIndex, idx);
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
						// Outside the try, so the flag is restored after a caught exception as
						// well.
						this.isLoading = isLoadingBackup;
        }

        /// <summary>
        /// Eventデータグリッドビューの選択変更　イベントマーカー選択変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void dgvEvent_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Same guard order as the trip grid: a valid, selected current row, then the
                // isLoading check.
                if (dgvEvent.CurrentRow == null || dgvEvent.CurrentCell == null || !dgvEvent.CurrentRow.Selected)
                {
                    return;
                }
                var rowIndex = dgvEvent.CurrentRow.Index;
                if (rowIndex < 0 || (dgvEvent.RowCount <= rowIndex))
                {
                    return;
                }
                if (isLoading == true)
                {
                    return;
                }
                // The map marker "E" plus the row index is activated only when
                // ChangeEventSelectRow reports success.
                if (ChangeEventSelectRow(rowIndex))
                {
                    string key = string.Format("{0}{1}", "E", rowIndex);
                    webMapControl.ChangeActiveMarker(key);
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ　Map
        /// <summary>
        /// 地図表示ボタン
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnMap_Click(object sender, EventArgs e)
        {
            try
            {
                // When the map panel lives in the popup window, "show" means showing that window.
                // Otherwise the docked panel and the map control are made visible.
                if (this.pnlMapMain.Parent == this.webMapForm)
                {
                    webMapForm.Show();
                }
                else
                {
                    pnlMap.Visible = true;
                    webMapControl.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 地図非表示ボタンクリック
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnMapHide_Click(object sender, EventArgs e)
        {
            try
            {
                // Hiding only acts on the docked map. A popped-out window is not hidden by this
                // button.
                if (this.pnlMapMain.Parent != this.webMapForm)
                {
                    webMapControl.Visible = false;
                    pnlMap.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 地図ポップアップボタンクリック
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnMapPopup_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup window is built on first use and rebuilt only after it has been
                // disposed. Its own close path hides it instead, so it is normally reused.
                if (webMapForm == null || webMapForm.IsDisposed == true)
                {
                    var borderSize = SystemInformation.FrameBorderSize;
                    webMapForm = new CustomDialog();
                    webMapForm.Title = "";
                    webMapForm.TitleImage = Properties.Resources.parts_map_obi_moji;
                    webMapForm.TitleBackgroundImage = Properties.Resources.parts_map_obi_kahen;
                    webMapForm.BtnCloseVisible = false;
                    webMapForm.AutoScaleMode = AutoScaleMode;
                    // The client size is the docked map panel's size minus the system frame
                    // border.
                    webMapForm.ClientSize = new Size(this.pnlMap.Width - borderSize.Width, this.pnlMap.Height - borderSize.Height);
                    webMapForm.BackColor = BackColor;
                    webMapForm.ForeColor = ForeColor;
                    webMapForm.StartPosition = FormStartPosition.Manual;
                    // The window opens at the screen position of the docked panel's top-left
                    // corner, over where the map was.
                    webMapForm.Location = pnlMap.PointToScreen(new Point(0, 0));              
                    webMapForm.FormBorderStyle = FormBorderStyle.Sizable;
                    webMapForm.ShowIcon = false;
                    webMapForm.ShowInTaskbar = false;
                    webMapForm.CanMaximize = true;
                    // A close by the user is cancelled and handled like a click on the popup
                    // button, which docks the map back and hides the window. Close reasons other
                    // than UserClosing are not cancelled.
                    webMapForm.FormClosing += (s_, e_) =>
                    {
                        if (e_.CloseReason == CloseReason.UserClosing)
                        {
                            e_.Cancel = true;
                            // The map panel is in the window at this point, so the recursive call
                            // takes the dock-back branch.
                            btnMapPopup_Click(s_, e_);
                            if(webMapForm.Owner != null && webMapForm.Owner.IsDisposed == false)
                            {
                                webMapForm.Owner.Activate();
                            }
                        }
                    };
                    // The window's VisibleChanged runs the same handler as the map control's. That
                    // handler reads webMapControl.Visible, so pnlMapButton and isMapVisible follow
                    // the control's visibility.
                    webMapForm.VisibleChanged += webMapControl_VisibleChanged;
                    // The window's own popup button runs this method, so it toggles the map back
                    // into the main form.
                    webMapForm.BtnPopupClick += btnMapPopup_Click;
                }
                // Where pnlMapMain's Parent is decides the direction. If it is in the window it is
                // docked back into pnlMap; otherwise it is moved out into the window.
                if (this.pnlMapMain.Parent == this.webMapForm)
                {
                    pnlMap.Visible = true;
                    pnlMapMain.Parent = this.pnlMap;
                    pnlMapMain.BringToFront();
                    webMapForm.Hide();
                    // Focus goes back to the owner, the form passed to Show below, so closing the
                    // popup does not leave another application active.
                    if(webMapForm.Owner != null && webMapForm.Owner.IsDisposed == false)
                    {
                        webMapForm.Owner.Activate();
                    }
                }
                else
                {
                    pnlMap.Visible = false;
                    pnlMapMain.Parent = webMapForm;
                    pnlMapMain.BringToFront();
                    // Show(this) makes the main form the window's Owner, which the Owner checks in
                    // the dock-back code rely on.
                    webMapForm.Show(this);
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 地図表示の変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void webMapControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // The map button panel is visible only while the map control is hidden.
                pnlMapButton.Visible = !webMapControl.Visible;
                isMapVisible = webMapControl.Visible;
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ　速度表示
        /// <summary>
        /// 速度表示変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnSpeed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Panel visibility and the saved setting both follow the toggle's Checked state.
                // Refresh repaints the panel at once.
                pnlSpeed.Visible = btnSpeed.Checked;
                Properties.Settings.Default.dispSpeed = btnSpeed.Checked;
                pnlSpeed.Refresh();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 円グラフ表示変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnCircleChart_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the speed toggle, applied to the circle chart panel and its
                // setting.
                pnlCircleChart.Visible = btnCircleChart.Checked;
                Properties.Settings.Default.dispCircleChart = btnCircleChart.Checked;
                pnlCircleChart.Refresh();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion
    }
}
