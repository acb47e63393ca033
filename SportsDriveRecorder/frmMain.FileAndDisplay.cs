/*
 * Part of the main viewer form that loads recordings into the UI and keeps the lists, map, meters,
 * labels and toolbar in step with playback. OpenFile asks for a source in a dialog, closes the
 * current data and calls ReadFile. ReadFile builds cardData, fills the trip and event tables and
 * map points, then selects the first row; CloseFile tears all of this down. Thumbnail and
 * picture-data handlers fill table cells and redraw the route polyline as chapter data becomes
 * ready. Several methods set isLoading to true and restore the earlier value in a finally block,
 * so other code reading the flag can tell that a bulk update is under way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DirectShowLib;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using DataLibrary;
using DataLibrary.MemoryCard;
using DataLibrary.Util;
using DataLibrary.Pictures.Types;
using DataLibrary.Db.Types;
using MemoryCard = DataLibrary.MemoryCard;

namespace SportsDriveRecorder
{
    /// <summary>
    /// Viewerのメイン画面
    /// フォーム
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// StopWatch計測値変更時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        void stopWatchDialog_ChangeLapList(object sender, EventArgs e)
        {
            // Copies the stop watch status and its timeline positions (start, laps, stop, last
            // lap) to the play panel in one call. Any exception is logged at warning and debug
            // level and shown in a warning box instead of escaping the event.
            try
            {
                StopWatchStatus status = stopWatchDialog.Status;
                int startSumFrameTimeSpan = stopWatchDialog.StartSumFrameTimeSpan;
                List<int> lapSumFrameTimeSpanList = stopWatchDialog.LapSumFrameTimeSpanList;
                int stopSumFrameTimeSpan = stopWatchDialog.StopSumFrameTimeSpan;
                int lastLapSumFrameTimeSpan = stopWatchDialog.LastLapSumFrameTimeSpan;
                playMoviePanel.SetStopWatchData(status, startSumFrameTimeSpan, lapSumFrameTimeSpanList, stopSumFrameTimeSpan, lastLapSumFrameTimeSpan);
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 画像データ作成時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void Chapter_CreatedPictureData(ChapterData sender, EventArgs e)
        {
            // In movie mode the route of the chapter's whole trip is redrawn. In event mode the
            // route covers only the chapter range that cardData reports for the panel's current
            // ProtectInfo. In both cases the old line is removed first, so lines do not pile up.
            if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
            {
                webMapControl.RemovePolyLine();
                DrawPolyline(sender.Parent);
            }
            else
            {
                webMapControl.RemovePolyLine();
                List<ChapterData> chpList;
                int startSTS;
                int endSTS;
                int eventSTS;
                // The event position comes before start and end in the out arguments, so startSTS
                // and endSTS are the fourth and fifth arguments.
                cardData.GetEventChapter(playMoviePanel.ProtectInfo, out chpList, out eventSTS, out startSTS, out endSTS);
                DrawPolylineEvent(chpList, startSTS, endSTS);
            }
        }

        /// <summary>
        /// 動画サムネイル作成時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void Chapter_CreatedRecThumbnail(ChapterData sender, EventArgs e)
        {
            try
            {
                // A trip's row in tblRec has the same index as the trip in TripList, because
                // UpdateRecList adds one row per trip in list order.
                string thumbnailPath = sender.GetPathThumbnail(false);
                int index = sender.Parent.Parent.TripList.IndexOf(sender.Parent);
                tblRec.Rows[index][colRecThumb] = FileUtil.CreateImage(thumbnailPath);
            }
            catch (Exception ex)
            {
                new Loggers().Debug(ex);
            }
        }

        /// <summary>
        /// チャプターサムネイル作成時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void Chapter_CreatedChapterThumbnail(ChapterData sender, EventArgs e)
        {
            try
            {
                int index = sender.Parent.ChapterDataList.IndexOf(sender);
                int tripIndex = sender.Parent.Parent.TripList.IndexOf(sender.Parent);
                // tblChapter holds only the chapters of the trip that is current in dgvRec, so
                // thumbnails of other trips are dropped. If no trip row is current, the exception
                // is caught and only logged.
                if (dgvRec.CurrentRow.Index == tripIndex)
                {
                    string thumbnailPath = sender.GetPathThumbnail(false);
                    tblChapter.Rows[index][colChapterThumb] = FileUtil.CreateImage(thumbnailPath);
                }
            }
            catch (Exception ex)
            {
                new Loggers().Debug(ex);
            }
        }

        /// <summary>
        /// イベントサムネイル作成時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void cardData_CreatedProtectThumbnail(MoveProtectInfo sender, EventArgs e)
        {
            try
            {
                // Rows are matched by reference to the MoveProtectInfo stored in each row, and
                // only the first match is updated.
                string thumbnailPath = cardData.GetPathProtectThumbnail(false, sender);
                foreach (DataRow row in tblEvent.Rows)
                {
                    if (row[colEventMoveProtectInfo] == sender)
                    {
                        row[colEventThumb] = FileUtil.CreateImage(thumbnailPath);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                new Loggers().Debug(ex);
            }
        }

        /// <summary>
        /// タブページ切り替え時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears the selection in the lists that do not belong to the current play type,
                // so only the list of what is playing keeps a highlight.
                if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
                {
                    dgvEvent.ClearSelection();
                }
                else
                {
                    dgvRec.ClearSelection();
                    dgvChapter.ClearSelection();
                }
                if (cardData != null)
                {
                    // Tells cardData which kind of recording is active. The event tab selects
                    // event recordings; any other tab selects movie recordings for the current
                    // trip row, or null when no row is current.
                    if (tabControl.SelectedTab == tabEvent)
                    {
                        cardData.SetActiveType(CardData.ActiveType.EventRec, null);
                    }
                    else
                    {
                        TripData td = null;
                        if (dgvRec.CurrentRow != null)
                        {
                            td = cardData.TripList[dgvRec.CurrentRow.Index];
                        }
                        cardData.SetActiveType(CardData.ActiveType.MovieRec, td);
                    }
                }
                if (tabControl.SelectedTab == tabRec)
                {
                    dgvRec.updateScrollBar();
                }
                else if (tabControl.SelectedTab == tabChapter)
                {
                    dgvChapter.updateScrollBar();
                }
                else if (tabControl.SelectedTab == tabEvent)
                {
                    dgvEvent.updateScrollBar();
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Restores the value saved by tabControl_Selecting, which WinForms raises before
                // SelectedIndexChanged and which forces isLoading to true during the switch.
                isLoading = tabTmpIsLoading;
            }
        }

        /// <summary>
        /// タブページ切り替え時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Saves isLoading for tabControl_SelectedIndexChanged to restore, and keeps it true
            // while the tab changes.
            tabTmpIsLoading = isLoading;
            isLoading = true;
        }

        /// <summary>
        /// イベント一覧描画時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void dgvEvent_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // ClearType grid fitting is applied to every cell, including cells left to default
            // painting.
            if (e.Graphics != null)
            {
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
            // Custom painting applies only to data cells of the date column while the background
            // is being painted. Header cells (index -1) and other columns fall through to default
            // painting.
            if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    if (dgvEvent.Columns[e.ColumnIndex].DataPropertyName == colEventDateString.ColumnName)
                    {
                        string detectString;
                        // The bound MoveProtectInfo decides the label: G and SW each have their
                        // own text, and every other status uses TXT_EVENT_NON.
                        switch (((MoveProtectInfo)((DataRowView)dgvEvent.Rows[e.RowIndex].DataBoundItem).Row[colEventMoveProtectInfo]).Detect)
                        {
                            case MoveProtectInfo.DetectStatus.G:
                                detectString = TXT_EVENT_G;
                                break;
                            case MoveProtectInfo.DetectStatus.SW:
                                detectString = TXT_EVENT_SW;
                                break;
                            default:
                                detectString = TXT_EVENT_NON;
                                break;
                        }
                        // The label starts 5 pixels in from the cell's left edge, and its bottom
                        // sits 5 pixels above the cell's bottom, using the measured text height.
                        // Example: a cell at X 10 with bottom 80 and a text 14 high gives the
                        // point (15, 61).
                        PointF detectTextPoint = new PointF(e.CellBounds.X + 5, e.CellBounds.Bottom - 5 - (int)e.Graphics.MeasureString(detectString, this.fontEventDetectType).Height);

                        // The selection text colour is used only when the cell is selected and the
                        // selection background is part of this paint.
                        if ((e.PaintParts & DataGridViewPaintParts.SelectionBackground) == DataGridViewPaintParts.SelectionBackground
                            && (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                        {
                            using (Brush textBrush = new SolidBrush(dgvEvent.DefaultCellStyle.SelectionForeColor))
                            {
                                e.Graphics.DrawString(detectString, this.fontEventDetectType, textBrush, detectTextPoint);
                            }
                        }
                        else
                        {
                            using (Brush textBrush = new SolidBrush(dgvEvent.DefaultCellStyle.ForeColor))
                            {
                                e.Graphics.DrawString(detectString, this.fontEventDetectType, textBrush, detectTextPoint);
                            }
                        }

                        // The label is drawn first. The remaining parts are then painted without
                        // Background and SelectionBackground so they do not cover the label, and
                        // Handled stops the grid's own painting of this cell.
                        DataGridViewPaintParts paintPart = e.PaintParts & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground);
                        e.Paint(e.ClipBounds, paintPart);
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gpsパネルサイズ変更時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void pnlGps_Resize(object sender, EventArgs e)
        {
            Point iconPos = pctGps.Location;
            // Keeps the GPS icon centred horizontally and leaves its vertical position unchanged.
            // Example: a panel 100 wide and an icon 20 wide give X 40.
            iconPos.X = (pnlGps.Width - pctGps.Width) / 2;
            pctGps.Location = iconPos;
        }

        /// <summary>
        /// ファイルを読み込みます。
        /// </summary>
        /// <param name="filePath">ファイルパス、もしくはフォルダパス</param>
        public bool ReadFile(string filePath)
        {
            // The earlier isLoading value is restored in finally on every return path, including
            // the early false returns.
            bool loading = isLoading;
            isLoading = true;
            try
            {
                // Loading is refused in any status other than Stop.
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop)
                {
                    return false;
                }

                // The previous card data is disposed before it is replaced.
                if (this.cardData != null)
                {
                    this.cardData.Dispose();
                }

                // ビデオファイルを作成
                this.cardData = new CardData(filePath);
                // An empty trip list means nothing playable was found at the path; the new, empty
                // cardData stays assigned.
                if (cardData.TripList.Count == 0)
                {
                    MessageBox.Show("ファイルが見つかりません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }
                // Only the first chapter of the first trip is checked for a readable file version.
                if (!CheckFileVersion(cardData.TripList[0].ChapterDataList[0]))
                {
                    playMoviePanel.ClearContents(false);
                    MessageBox.Show("ファイルを読み込めません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // チャプター情報表示タブに切り替え
                this.tabControl.SelectedTab = this.tabRec;

                // GoogleMapのズーム度、中心取得
                if (isMapZoomAndCenter)
                {
                    // Saves the map's current zoom and center to the settings before the map is
                    // reset below. A null reading from the map is stored as null. UpdateGraphs
                    // sets isMapZoomAndCenter again after it applies the zoom.
                    Properties.Settings.Default.iniMapCenterLat = webMapControl.GetCenterLat()?.ToString();
                    Properties.Settings.Default.iniMapCenterLng = webMapControl.GetCenterLng()?.ToString();
                    Properties.Settings.Default.iniMapZoom = webMapControl.GetZoom()?.ToString();
                    isMapZoomAndCenter = false;
                }

                // 切り取りチェックボタンの切り替え
                btnCut.Checked = false;
                // 各項目の初期化
                playMoviePanel.ClearContents();
                UpdateGraphs(false);
                UpdateDateTimeLabel();
                webMapControl.RemovePolyLine();
                webMapControl.ClearZoomAndCenter();
                tblChapter.Rows.Clear();

                // 再描画
                this.Refresh();

                // 端末種別で表示モードを決定
                if (cardData.TripList[0].TerminalType == TerminalType.Android)
                {
                    // Android terminals get the Separate layout, and all other terminal types get
                    // AllInOne.
                    dispMode = CommonConst.DispMode.Separate;
                }
                else
                {
                    dispMode = CommonConst.DispMode.AllInOne;
                }
                // 動画モードに切り替え
                UpdateDispMode();
                UpdateRecList(cardData.TripList);

                // イベント動画リストで確保
                UpdateEventList(cardData.MoveProtectList);

                // googleMap未ロードならば再読み込み
                if (webMapControl.CurrentMapState == WebMapControl.MapState.Uninit)
                {
                    // The map page is reloaded only if it was never initialised.
                    webMapControl.Reload();
                }

                //ポイント作成
                CreateMapChapterPoint();

                // 最初のRowをクリック
                if (!ChangeRecSelectRow(0, 0))
                {
                    // If selecting the first row fails, ReadFile returns false even though the
                    // lists are already filled.
                    return false;
                }
            }
            finally
            {
                isLoading = loading;
            }

            return true;
        }

        /// <summary>
        /// ファイルを閉じます。
        /// </summary>
        public void CloseFile()
        {
            // Playback is stopped before the panel is cleared and cardData is disposed.
            playMoviePanel.Stop();

            // 切り取りチェックボタンの切り替え
            btnCut.Checked = false;
            playMoviePanel.ClearContents(false);
            UpdateDateTimeLabel();
            UpdateGraphs(false);

            webMapControl.RemovePolyLine();
            webMapControl.RemoveMarkerAll();
            webMapControl.RemoveMyCar();
            tsmiBackupBackup.Enabled = false;

            // レック一覧初期化
            tblEvent.Rows.Clear();
            tblChapter.Rows.Clear();
            tblRec.Rows.Clear();

            if (cardData != null)
            {
                // The tables were emptied above, so no row still holds a ChapterData or
                // MoveProtectInfo of the card being disposed.
                this.cardData.Dispose();
                cardData = null;
            }

            // 動画モードに切り替え
            UpdateDispMode();

            // touch orig file対策でチャプター所属を解放してからGC実施
            GC.Collect();
        }

        /// <summary>
        /// StopWatchのLapReset有無と表示
        /// </summary>
        /// <returns>LapResetして良いかどうか(true=良い false=ダメ)</returns>
        public bool LapResetAndMessage()
        {
            // StopWatchのLapReset有無
            bool result = false;
            // Returns true at once while the stop watch is Ready. Otherwise the user must confirm
            // with OK; Cancel keeps the measurements and returns false.
            if (stopWatchDialog.Status == StopWatchStatus.Ready)
            {
                result = true;
            }
            else
            {
                // LapReset処理前に確認メッセージ表示
                isFullscreenClosing = false;
                // isFullscreenClosing is false only while this box is open, and is set to true
                // afterwards whatever it was before.
                DialogResult msgResult = MessageBox.Show("StopWatchの計測結果が消去されます。よろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                isFullscreenClosing = true;
                if (msgResult == DialogResult.OK)
                {
                    stopWatchDialog.LapReset();

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// ファイルを開きます。
        /// </summary>
        private void OpenFile()
        {
            // The earlier isLoading value is restored in finally whichever way the method returns.
            bool loading = isLoading;
            isLoading = true;
            try
            {
                using (MovieTypeSelectDialog selectDialog = new MovieTypeSelectDialog())
                {
                    selectDialog.DirPathCard = Settings.Default.pathDirCard;
                    selectDialog.DirPathPC = Settings.Default.pathFilePC;
                    selectDialog.DirPathBackup = Settings.Default.pathBackup;
                    selectDialog.Location = this.btnOpenFile.PointToScreen(new Point(0, 0));
                    selectDialog.MainForm = this;
                    // Nothing changes unless the dialog returns OK, so cancelling keeps the
                    // current file open.
                    if (selectDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The current file is closed before the new path is checked, so a rejected
                        // path leaves the viewer empty.
                        this.CloseFile();

                        string loadFilePath = string.Empty;
                        if (selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.PC)
                        {
                            loadFilePath = selectDialog.DirPathPC;
                            Settings.Default.pathFilePC = selectDialog.DirPathPC;
                            // A PC source must be a single file with the MP4 or DAT extension. Its
                            // path is saved to the settings even when the file is rejected.
                            if (!FileUtil.ExtensionEquals(loadFilePath, FileUtil.EXTENSION_MP4) && !FileUtil.ExtensionEquals(loadFilePath, FileUtil.EXTENSION_DAT))
                            {
                                MessageBox.Show("未対応のファイル形式のため開くことができません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        else
                        {
                            // Card and Backup sources must be existing folders in which
                            // GetMoveFiles finds at least one file. Any other source type returns
                            // without loading.
                            if (selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.Card || selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.Backup)
                            {
                                if (selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.Card)
                                {
                                    // For a card, files are read from a fixed subfolder of the
                                    // chosen card folder.
                                    loadFilePath = FileUtil.CombinePath(selectDialog.DirPathCard, CommonConst.DIR_PATH_CARD_SUBDIR);
                                    Settings.Default.pathDirCard = selectDialog.DirPathCard;
                                }
                                else if (selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.Backup)
                                {
                                    loadFilePath = selectDialog.SelectBackupPath;
                                }

                                if (!System.IO.Directory.Exists(loadFilePath))
                                {
                                    MessageBox.Show("ファイルが見つかりません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                                if (FileUtil.GetMoveFiles(loadFilePath).Count == 0)
                                {
                                    MessageBox.Show("ファイルが見つかりません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }

                        if (!ReadFile(loadFilePath))
                        {
                            return;
                        }

                        // オリジナルデータバックアップメニュー
                        tsmiBackupBackup.Enabled = selectDialog.SelectMovieType == MovieTypeSelectDialog.MovieType.Card;
                        // フィルターの動画再生前だったら、
                        if(playMoviePanel.IsFilter)
                        {
                            // After a successful load, the backup menu is enabled only for card
                            // sources, and playback starts when playMoviePanel.IsFilter is true.
                            playMoviePanel.Play();
                        }
                    }
                }
            }
            finally
            {
                isLoading = loading;
                // The stop watch dialog is hidden whenever the method ends with nothing playing,
                // including after cancel or failure.
                if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Stop)
                {
                    stopWatchDialog.Hide();
                }
            }
        }

        /// <summary>
        /// 表示モードを設定します。
        /// </summary>
        private void UpdateDispMode()
        {
            // コントロールの調整
            this.SuspendLayout();

            // The Separate case and the default case make the same settings, so every display mode
            // shows the same panels. The map panels change only while pnlMapMain is not parented
            // to webMapForm.
            switch (dispMode)
            {
                case CommonConst.DispMode.Separate:
                    btnGoogleEarth.Visible = true;

                    pnlRight.Visible = true;
                    pnlBottom.Visible = true;
                    pnlCenter.Visible = true;
                    // 地図表示
                    if (pnlMapMain.Parent != webMapForm)
                    {
                        // Exactly one of the map and the button that shows it is visible,
                        // following isMapVisible.
                        pnlMap.Visible = isMapVisible;
                        webMapControl.Visible = isMapVisible;
                        pnlMapButton.Visible = !isMapVisible;
                    }

                    pnlLineChart.Visible = true;
                    pnlSpeed.Visible = Settings.Default.dispSpeed;
                    pnlCircleChart.Visible = Settings.Default.dispCircleChart;
                    pnlGraphBottom.Visible = true;
                    pnlBottom.Text = string.Empty;

                    // The event tab is added back if it was removed, and never added twice.
                    if (!tabControl.Contains(tabEvent))
                    {
                        tabControl.TabPages.Add(tabEvent);
                    }
                    break;
                default:
                    btnGoogleEarth.Visible = true;

                    pnlRight.Visible = true;
                    pnlBottom.Visible = true;
                    pnlCenter.Visible = true;
                    // 地図表示
                    if (pnlMapMain.Parent != webMapForm)
                    {
                        pnlMap.Visible = isMapVisible;
                        webMapControl.Visible = isMapVisible;
                        pnlMapButton.Visible = !isMapVisible;
                    }

                    pnlLineChart.Visible = true;
                    pnlSpeed.Visible = Settings.Default.dispSpeed;
                    pnlCircleChart.Visible = Settings.Default.dispCircleChart;
                    pnlGraphBottom.Visible = true;
                    pnlBottom.Text = string.Empty;

                    if (!tabControl.Contains(tabEvent))
                    {
                        tabControl.TabPages.Add(tabEvent);
                    }
                    break;
            }

            // The stop watch dialog is given the same mode.
            stopWatchDialog.DispMode = dispMode;

            // pnlTopのハイライトが表示領域外に移動するバグ対応
            DockStyle dock = pnlTop.Dock;
            // Setting Dock to None and back forces the docking layout to be recomputed.
            pnlTop.Dock = DockStyle.None;
            pnlTop.Dock = dock;

            this.ResumeLayout();

            // 再描画
            this.Refresh();
        }

        /// <summary>
        /// グラフ情報を更新します。
        /// </summary>
        private void UpdateGraphs(bool isSpeedMeterAnimation)
        {
            // With no picture data, the charts and meters are cleared and the GPS icon shows the
            // off image.
            if (playMoviePanel.CurrentPictureData == null)
            {
                this.lineChart.SetContents(null);
                this.circleChart.SetContents(null);
                this.sMeterAnalog.ClearContents();
                this.sMeterDigital.ClearContents();
                this.pctGps.Image = Resources.parts_gps_off;
            }
            else
            {
                // frame is the front camera frame at the panel's current timeline position and
                // drives the meters and GPS icon. lastEnabledFrame drives only the map marker.
                VideoFrame frame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.Value);
                VideoFrame lastEnabledFrame = null;
                try
                {
                    // Takes the highest frame key among frames passing IsEnabledFrameUntilCurrent
                    // in the current picture data. Any exception leaves lastEnabledFrame null, so
                    // the fallback searches below are used.
                    List<int> listFrameNumber = playMoviePanel.CurrentPictureData.Video.GetCameraFrames()
                        .Where(IsEnabledFrameUntilCurrent)
                        .Select(info => info.Key).ToList();

                    if (listFrameNumber.Count > 0)
                    {
                        lastEnabledFrame = playMoviePanel.CurrentPictureData.Video.GetCameraFrames()[listFrameNumber.Max()];
                    }
                }
                catch (Exception)
                {
                }
                // A location of (0, 0) means no position. Each source below is used only if it
                // gives a nonzero longitude or latitude.
                MemoryCard.Location mapPos = new MemoryCard.Location(0, 0);
                WebMapControl.IconId iconId = WebMapControl.IconId.Icon8;
                bool isGps = false;

                // 座標が0でないVF決定
                if (lastEnabledFrame != null && (lastEnabledFrame.Longitude != 0 || lastEnabledFrame.Latitude != 0))
                {
                    // Only this path sets the direction icon and the GPS flag; the fallbacks keep
                    // Icon8 and false.
                    mapPos = MemoryCardUtil.ConvStringCoordJ2W(lastEnabledFrame.PosWest, (lastEnabledFrame.Longitude / 100), lastEnabledFrame.PosSouth, (lastEnabledFrame.Latitude / 100));
                    iconId = lastEnabledFrame.Ex.Direction;
                    isGps = lastEnabledFrame.GPS;
                }
                else
                {
                    // 同チャプター座標調査
                    for (ChapterData cd = playMoviePanel.CurrentChapterData.PrevChapterData; cd != null; cd = cd.PrevChapterData)
                    {
                        // Walks back through earlier chapters by PrevChapterData, skipping
                        // chapters whose picture data is not loaded. For each chapter it reads the
                        // front frame at position pd.GetFrameTimeSpan and stops at the first
                        // nonzero coordinate.
                        PictureData pd = cd.GetPictureData(false);
                        if (pd != null)
                        {
                            VideoFrame checkFrame = pd.Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT, pd.GetFrameTimeSpan, true);
                            if (checkFrame.Longitude != 0 || checkFrame.Latitude != 0)
                            {
                                mapPos = MemoryCardUtil.ConvStringCoordJ2W(checkFrame.PosWest, (checkFrame.Longitude / 100), checkFrame.PosSouth, (checkFrame.Latitude / 100));
                                break;
                            }
                        }
                    }

                    // 全画像データ座標調査
                    if (mapPos.Longitude == 0 && mapPos.Latitude == 0)
                    {
                        // Last resort: scans every chapter in order. Coordinates come from
                        // VrecMoveManagerInfo when it is present, otherwise from the front camera
                        // frame at position 0 of the chapter's picture data.
                        foreach (ChapterData cd in playMoviePanel.ChapterDataList)
                        {
                            int longitude = 0;
                            int latitude = 0;
                            ushort posWest = 0;
                            ushort posSouth = 0;
                            VrecMoveManagerInfo vrec = cd.VrecMoveManagerInfo;
                            if (vrec == null)
                            {
                                VideoFrame checkFrame = cd.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT, 0, false);
                                posWest = checkFrame.PosWest;
                                longitude = checkFrame.Longitude;
                                posSouth = checkFrame.PosSouth;
                                latitude = checkFrame.Latitude;
                            }
                            else
                            {
                                posWest = vrec.PosWest;
                                longitude = vrec.Longitude;
                                posSouth = vrec.PosSouth;
                                latitude = vrec.Latitude;
                            }

                            if (longitude != 0 || latitude != 0)
                            {
                                mapPos = MemoryCardUtil.ConvStringCoordJ2W(posWest, (longitude / 100), posSouth, (latitude / 100));
                                break;
                            }
                        }
                    }
                }

                // The car marker is drawn only when some source gave a position. The saved zoom is
                // applied once, and isMapZoomAndCenter then stays true until ReadFile saves the
                // map state again.
                if (mapPos.Longitude != 0 || mapPos.Latitude != 0)
                {
                    double lat = KmlUtil.ConvS2D(mapPos.Latitude, 6);
                    double lon = KmlUtil.ConvS2D(mapPos.Longitude, 6);
                    // 地図マーカー移動
                    webMapControl.DrawMyCar(lat, lon, iconId, isGps);

                    if (!isMapZoomAndCenter)
                    {
                        webMapControl.SetZoom(Settings.Default.iniMapZoom);
                        isMapZoomAndCenter = true;
                    }
                }

                // メーター更新
                if (playMoviePanel.IsSettingRatePlay)
                {
                    // The animation argument is passed on only when IsSettingRatePlay is true;
                    // otherwise false is passed whatever the argument is.
                    this.sMeterAnalog.SetContents(frame, isSpeedMeterAnimation);
                    this.sMeterDigital.SetContents(frame, isSpeedMeterAnimation);
                }
                else
                {
                    this.sMeterAnalog.SetContents(frame, false);
                    this.sMeterDigital.SetContents(frame, false);
                }
                this.lineChart.Value = playMoviePanel.Value;
                this.circleChart.SetMarkerValue(playMoviePanel.Value, playMoviePanel.PlayStatus);
                // The GPS icon follows the frame at the current position, not lastEnabledFrame.
                if (frame.GPS)
                {
                    this.pctGps.Image = Resources.parts_gps_on;
                }
                else
                {
                    this.pctGps.Image = Resources.parts_gps_off;
                }
            }
        }

        /// <summary>
        /// ツールバーのボタンの表示を更新します。
        /// </summary>
        private void UpdateTopButtons()
        {
            // 動画選択がなければ、コントロールを全て使用不可
            if (!playMoviePanel.IsFilter)
            {
                // Without IsFilter, and likewise in the Stop status, only the Setting and OpenFile
                // buttons are enabled. A status not handled in the switch leaves every enable
                // state as it was.
                this.btnSetting.Enabled = true;
                this.btnCut.Enabled = false;
                this.btnSnapShot.Enabled = false;
                this.btnOpenFile.Enabled = true;
                this.btnZoom.Enabled = false;
                this.btnStopWatch.Enabled = false;
                this.btnGoogleEarth.Enabled = false;
                this.btnFullScreen.Enabled = false;
            }
            else
            {
                switch (playMoviePanel.PlayStatus)
                {
                    case CommonConst.PlayStatus.Stop:
                        this.btnSetting.Enabled = true;
                        this.btnCut.Enabled = false;
                        this.btnSnapShot.Enabled = false;
                        this.btnOpenFile.Enabled = true;
                        this.btnZoom.Enabled = false;
                        this.btnStopWatch.Enabled = false;
                        this.btnGoogleEarth.Enabled = false;
                        this.btnFullScreen.Enabled = false;
                        break;
                    case CommonConst.PlayStatus.Play:
                    case CommonConst.PlayStatus.Pause:
                    case CommonConst.PlayStatus.LongPlay:
                        this.btnSetting.Enabled = true;
                        // While zoom is checked, cut and snapshot are disabled, and a checked cut
                        // disables zoom.
                        if (btnZoom.Checked)
                        {
                            this.btnCut.Enabled = false;
                            this.btnSnapShot.Enabled = false;
                        }
                        else
                        {
                            this.btnCut.Enabled = true;
                            this.btnSnapShot.Enabled = true;
                        }
                        this.btnOpenFile.Enabled = true;
                        this.btnZoom.Enabled = !btnCut.Checked;
                        this.btnStopWatch.Enabled = true;
                        this.btnGoogleEarth.Enabled = true;
                        this.btnFullScreen.Enabled = true;
                        break;
                }
            }
            // 切り取りボタンはフレーム選択状況を反映
            btnCut.Checked = playMoviePanel.SelectFrame;
        }

        /// <summary>
        /// 日時のラベル表示を更新します。
        /// </summary>
        private void UpdateDateTimeLabel()
        {
            // Stopped shows the no-data text. With a frame selection, the label is the selection's
            // start time, a tilde and the panel's own text; without one, it is only the panel's
            // text.
            if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Stop)
            {
                this.lblDateTime.Text = CommonConst.DATETIME_LABEL_NODATA;
            }
            else
            {
                if (playMoviePanel.SelectFrame)
                {
                    // The start time comes from the front camera frame at SelectStartSumFrameTS,
                    // formatted as year.month.day hours:minutes:seconds.
                    string startText = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.SelectStartSumFrameTS).Time.ToString("yyyy.MM.dd HH:mm:ss");
                    startText += " ～ ";
                    startText += playMoviePanel.ToString();
                    this.lblDateTime.Text = startText;
                }
                else
                {
                    this.lblDateTime.Text = playMoviePanel.ToString();
                }
            }
        }

        /// <summary>
        /// フォームタイトルを更新します。
        /// </summary>
        private void UpdateFormTitle()
        {
            if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Stop)
            {
                this.Text = CommonConst.FMT_FORM_TITLE_DEFAULT;
            }
            else
            {
                string fmt = string.Empty;
                if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
                {
                    fmt = CommonConst.FMT_FORM_TITLE_MOVIE;
                }
                else
                {
                    fmt = CommonConst.FMT_FORM_TITLE_EVENT;
                }
                // The title format receives the current chapter's MP4 path as argument {0}.
                this.Text = string.Format(fmt, playMoviePanel.CurrentChapterData.PathMp4);
            }
        }

        /// <summary>
        /// 地図に座標データを表示
        /// </summary>
        /// <param name="trip">ポリライン座標計算用</param>
        private void DrawPolyline(TripData trip)
        {
            // ビデオフレーム作成
            foreach (ChapterData chapterData in trip.ChapterDataList)
            {
                // Because the loop stops at the first chapter without picture data, the line
                // covers only the loaded leading chapters of the trip. Chapter_CreatedPictureData
                // redraws the line when more data arrives.
                PictureData picData = chapterData.GetPictureData(false);
                // nullの場合、reedfileメソッド実行中の為、抜ける
                if (picData == null)
                {
                    break;
                }
                VideoFrame[] vfs = KmlUtil.getVideoFrames(picData);
                if (vfs != null)
                {
                    foreach (VideoFrame vf in vfs)
                    {
                        // Points are added only for enabled frames with a nonzero coordinate, and
                        // they are converted the same way as the car marker in UpdateGraphs.
                        if (vf.Ex.IsFrameEnable)
                        {
                            if ((vf.Longitude != 0) || (vf.Latitude != 0))
                            {
                                MemoryCard.Location loc = MemoryCardUtil.ConvStringCoordJ2W(vf.PosWest, (vf.Longitude / 100), vf.PosSouth, (vf.Latitude / 100));
                                double lat = KmlUtil.ConvS2D(loc.Latitude, 6);
                                double lon = KmlUtil.ConvS2D(loc.Longitude, 6);
                                webMapControl.AddPolyPoint(lat, lon);
                            }
                        }
                    }
                }
            }
            // The polyline is drawn even when no point was added.
            webMapControl.DrawPolyline();
        }

        /// <summary>
        /// 地図に座標データを表示
        /// </summary>
        /// <param name="chpList">ポリライン座標計算用</param>
        private void DrawPolylineEvent(List<ChapterData> chpList, int startSTS, int endSTS)
        {
            // ビデオフレーム作成
            VideoFrame[] vfs = KmlUtil.getVideoFrames(chpList, startSTS, endSTS);
            if (vfs != null)
            {
                foreach (VideoFrame vf in vfs)
                {
                    // Unlike DrawPolyline, this method does not check IsFrameEnable. The frames
                    // come from KmlUtil for the given start and end positions across the chapter
                    // list.
                    if ((vf.Longitude != 0) || (vf.Latitude != 0))
                    {
                        MemoryCard.Location loc = MemoryCardUtil.ConvStringCoordJ2W(vf.PosWest, (vf.Longitude / 100), vf.PosSouth, (vf.Latitude / 100));
                        double lat = KmlUtil.ConvS2D(loc.Latitude, 6);
                        double lon = KmlUtil.ConvS2D(loc.Longitude, 6);
                        webMapControl.AddPolyPoint(lat, lon);
                    }
                }
            }
            webMapControl.DrawPolyline();
        }

        /// <summary>
        /// 動画一覧を作成します。
        /// </summary>
        /// <param name="tripList">情報</param>
        private void UpdateRecList(List<TripData> tripList)
        {
            // Adds one row per trip in TripList order, and Chapter_CreatedRecThumbnail relies on
            // that index.
            tblRec.Rows.Clear();
            if (tripList != null)
            {
                foreach (TripData trip in tripList)
                {
                    // tripListは複数ある可能性がある
                    ChapterData chapter = trip.ChapterDataList.First();

                    // A trip is shown by its first chapter's start time and thumbnail, and First
                    // throws if a trip has no chapters.
                    DateTime time = chapter.StartTime;

                    // 一覧に表示
                    DataRow row = tblRec.NewRow();
                    row[colRecDateString] = time.ToString(TAB_DATE_FORMAT);
                    tblRec.Rows.Add(row);

                    // The handler is attached before the check, so a thumbnail that already exists
                    // is shown at once and one created later arrives through the event.
                    chapter.CreatedThumbnail += Chapter_CreatedRecThumbnail;
                    if (!string.IsNullOrEmpty(chapter.GetPathThumbnail(false)))
                    {
                        Chapter_CreatedRecThumbnail(chapter, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// 動画一覧を作成します。
        /// </summary>
        /// <param name="trip">情報</param>
        /// <param name="selectIndex">選択する行</param>
        private void UpdateChapterList(TripData trip, int selectIndex)
        {
            // tblChapter is not cleared here, so the caller must clear it first. Rows are added in
            // chapter order, which matches the index used by Chapter_CreatedChapterThumbnail.
            if (trip != null)
            {
                foreach (ChapterData chapterData in trip.ChapterDataList)
                {
                    DateTime time = chapterData.StartTime;

                    // 一覧に表示
                    DataRow row = tblChapter.NewRow();
                    row[colChapterDateString] = time.ToString(TAB_DATE_FORMAT);
                    // The row keeps the ChapterData itself, so a selected row leads back to its
                    // chapter.
                    row[colChapterChapterData] = chapterData;
                    tblChapter.Rows.Add(row);

                    chapterData.CreatedThumbnail += Chapter_CreatedChapterThumbnail;
                    if (!string.IsNullOrEmpty(chapterData.GetPathThumbnail(false)))
                    {
                        Chapter_CreatedChapterThumbnail(chapterData, new EventArgs());
                    }
                }
                // 最低でも1行以上存在する為、実施しても無意味はない
                // ロード処理直後だけStateがSelectedでなく、ロード処理を行わずに再描画してしまう。
                if (!dgvChapter.Rows[selectIndex].Selected)
                {
                    // selectIndex must be a valid row index. CurrentCell is set before Selected so
                    // the current row moves too, and Invalidate makes the grid repaint with the
                    // new selection.
                    this.dgvChapter.CurrentCell = this.dgvChapter.Rows[selectIndex].Cells[0];
                    dgvChapter.Rows[selectIndex].Selected = true;
                    dgvChapter.Invalidate();
                }
            }
        }
    }
}
