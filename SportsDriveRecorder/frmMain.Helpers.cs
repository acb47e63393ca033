/*
 * The main form's list, map, settings and export helpers: selecting a trip or an event, the event
 * list, the map's chapter and event markers, the file version check, the max-G button images, the
 * recorder-settings editor, the snapshot and the overlay subtitles of a cut.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataLibrary.MemoryCard;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using WebMapControl;

namespace SportsDriveRecorder
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 記録 (トリップ) を選択し、そのチャプターから再生します
        /// </summary>
        /// <returns>false: 取り消された、もしくは失敗</returns>
        private bool ChangeRecSelectRow(int tripIndex, int chapterIndex)
        {
            // ChangeSelectRow runs this block only when a card is open and tripIndex lies inside
            // TripList; otherwise the call returns false and nothing changes.
            return ChangeSelectRow(cardData != null && tripIndex >= 0 && tripIndex < cardData.TripList.Count, () =>
            {
                TripData trip = cardData.TripList[tripIndex];
                // Clamps the requested chapter into the trip's range. With 3 chapters, 5 becomes 2
                // and -1 becomes 0. With an empty chapter list, Min gives -1 and Max then gives 0.
                chapterIndex = Math.Max(0, Math.Min(chapterIndex, trip.ChapterDataList.Count - 1));
                SelectRow(dgvRec, tripIndex);
                dgvEvent.ClearSelection();
                // The chapter table is emptied before UpdateChapterList is given this trip and the
                // clamped chapter.
                tblChapter.Rows.Clear();
                UpdateChapterList(trip, chapterIndex);
                cardData.SetActiveType(CardData.ActiveType.MovieRec, trip);

                // The start position comes from GetSumFrameTimeSpan for chapterIndex.
                // notifyTabInfo uses the same call to jump to the head of a chapter.
                playMoviePanel.SetContents(cardData, trip.ChapterDataList, PictureDataUtil.GetSumFrameTimeSpan(trip.ChapterDataList, chapterIndex, 0));
                // For trip playback, next and previous mean neighbouring trips in TripList. The
                // first trip has no previous and the last has no next.
                playMoviePanel.IsNextTrip = tripIndex < cardData.TripList.Count - 1;
                playMoviePanel.IsPrevTrip = tripIndex > 0;
                lineChart.SetContents(trip.ChapterDataList);
                circleChart.SetContents(trip.ChapterDataList);
                stopWatchDialog.SetContents(trip.ChapterDataList);
                // The key has the form "C" plus the chapter index, so chapter 2 gives "C2". This
                // is the chapter key form that the map markers use.
                ShowPlayContents(trip.ChapterDataList, "C" + chapterIndex);
            });
        }

        /// <summary>
        /// イベントを選択し、その範囲を再生します
        /// </summary>
        /// <returns>false: 取り消された、もしくは失敗</returns>
        private bool ChangeEventSelectRow(int eventIndex)
        {
            return ChangeSelectRow(cardData != null && eventIndex >= 0 && eventIndex < dgvEvent.Rows.Count, () =>
            {
                // Reads the MoveProtectInfo that UpdateEventList stored in the hidden column of
                // the grid's bound row. The grid row index is used to find it.
                MoveProtectInfo info = (MoveProtectInfo)((DataRowView)dgvEvent.Rows[eventIndex].DataBoundItem).Row[colEventMoveProtectInfo];
                SelectRow(dgvEvent, eventIndex);
                dgvRec.ClearSelection();
                dgvChapter.ClearSelection();
                // Event playback has no single trip, so null is passed in place of a trip.
                cardData.SetActiveType(CardData.ActiveType.EventRec, null);

                playMoviePanel.SetContents(cardData, info);
                // During event playback, the panel's trip flags instead mean the neighbouring rows
                // of the event grid.
                playMoviePanel.IsNextTrip = eventIndex < dgvEvent.Rows.Count - 1;
                playMoviePanel.IsPrevTrip = eventIndex > 0;
                lineChart.SetContents(cardData, info);
                circleChart.SetContents(playMoviePanel.ChapterDataList);
                stopWatchDialog.SetContents(cardData, info);
                // Event markers use the key "E" plus the event index, for example "E0" for the
                // first row.
                ShowPlayContents(playMoviePanel.ChapterDataList, "E" + eventIndex);
            });
        }

        /// <summary>
        /// 選択の変更 (計測結果の消去を確かめてから, 一覧の選択処理を止めて) を行います
        /// </summary>
        /// <returns>false: 対象が無い、取り消された (選択を戻す)、もしくは失敗</returns>
        private bool ChangeSelectRow(bool isValid, Action change)
        {
            // When there is no valid target, nothing is confirmed and the grids are left as they
            // are.
            if (!isValid)
            {
                return false;
            }
            // A false result from the lap-reset confirmation counts as a cancel. The grid
            // selection is put back through BeginInvoke, so it runs after the grid's own click
            // handling has finished.
            if (!LapResetAndMessage())
            {
                BeginInvoke(new Action(RestoreSelectRow));
                return false;
            }
            // isLoading stays true while change runs, and finally puts back the previous value. An
            // outer true value therefore survives nested calls.
            bool loading = isLoading;
            isLoading = true;
            try
            {
                change();
                return true;
            }
            catch (Exception ex)
            {
                // An exception is logged and reported as false. Any selection or contents set
                // before the throw stay as they were set.
                new Loggers().Debug(ex);
                return false;
            }
            finally
            {
                isLoading = loading;
            }
        }

        /// <summary>取り消し後: 一覧の選択を再生中の記録に戻します (イベント再生中は選択なし; 同じ行を選び直せるように; 一覧のクリック処理の後で)</summary>
        private void RestoreSelectRow()
        {
            bool loading = isLoading;
            isLoading = true;
            // Both grids are cleared first. Only a trip being played as a movie gets its row back,
            // so no row is selected during event playback.
            dgvRec.ClearSelection();
            dgvEvent.ClearSelection();
            // The trip is found from the Parent of the first chapter being played. An empty list
            // gives -1, which selects nothing.
            int tripIndex = playMoviePanel.ChapterDataList.Count == 0 ? -1 : cardData.TripList.IndexOf(playMoviePanel.ChapterDataList[0].Parent);
            if (playMoviePanel.PlayType == CommonConst.PlayType.Movie && tripIndex >= 0)
            {
                SelectRow(dgvRec, tripIndex);
            }
            // isLoading is restored here so that the two ClearSelection calls and SelectRow are
            // not treated as user selections.
            isLoading = loading;
        }

        /// <summary>一覧の行を選択します</summary>
        private static void SelectRow(System.Windows.Forms.DataGridView dgv, int index)
        {
            // An index past the last row is ignored. A row that is already selected is left alone,
            // so the current cell does not move.
            if (index < dgv.Rows.Count && !dgv.Rows[index].Selected)
            {
                // The current cell is set first because CreateMapChapterPoint takes the trip from
                // dgvRec.CurrentRow.
                dgv.CurrentCell = dgv.Rows[index].Cells[0];
                dgv.Rows[index].Selected = true;
            }
        }

        /// <summary>再生内容の設定後: 地図、グラフ、表示を更新して再生します</summary>
        private void ShowPlayContents(List<ChapterData> list, string markerKey)
        {
            foreach (ChapterData chapter in list)
            {
                // Removing the handler before adding it keeps exactly one subscription per
                // chapter, even when a list is shown again.
                chapter.CreatedPictureData -= Chapter_CreatedPictureData;
                chapter.CreatedPictureData += Chapter_CreatedPictureData;
            }
            // The markers are rebuilt from the current trip row and from the event table before
            // the active marker is chosen.
            CreateMapChapterPoint();
            webMapControl.ChangeActiveMarker(markerKey);
            // The handler is called directly for the first chapter so the display updates at once.
            // This step needs the list to hold at least one chapter.
            Chapter_CreatedPictureData(list[0], EventArgs.Empty);
            UpdateGraphs(false);
            UpdateDateTimeLabel();
            // Playback starts here only when the panel's IsFilter is set.
            if (playMoviePanel.IsFilter)
            {
                playMoviePanel.Play();
            }
            UpdateFormTitle();
        }

        /// <summary>
        /// タブからの通知: チャプター (動画再生中ならその先頭へ)、イベント (そのイベントを再生)
        /// </summary>
        private void notifyTabInfo(string tabId, int index)
        {
            // Chapter notifications act only while a movie is playing and the index lies inside
            // its list; other notifications are ignored. The position jumps to the head of that
            // chapter.
            if (tabId == TABID_CHAPTER && playMoviePanel.PlayType == CommonConst.PlayType.Movie && index < playMoviePanel.ChapterDataList.Count)
            {
                playMoviePanel.Value = PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, index, 0);
            }
            else if (tabId == TABID_EVENT)
            {
                // An event notification goes through the full selection change, including the
                // lap-reset confirmation.
                ChangeEventSelectRow(index);
            }
        }

        /// <summary>
        /// イベント一覧を作成します
        /// </summary>
        private void UpdateEventList(List<MoveProtectInfo> list)
        {
            tblEvent.Rows.Clear();
            // The thumbnail handler is unsubscribed and subscribed again so it stays attached
            // exactly once.
            cardData.CreatedProtectThumbnail -= cardData_CreatedProtectThumbnail;
            cardData.CreatedProtectThumbnail += cardData_CreatedProtectThumbnail;
            foreach (MoveProtectInfo info in list)
            {
                DataRow row = tblEvent.NewRow();
                row[colEventDateString] = info.DateTime.ToString(TAB_DATE_FORMAT);
                row[colEventMoveProtectInfo] = info;
                tblEvent.Rows.Add(row);
                // When a thumbnail path is already available, the handler is called at once for
                // this event instead of waiting for CreatedProtectThumbnail.
                if (!string.IsNullOrEmpty(cardData.GetPathProtectThumbnail(false, info)))
                {
                    cardData_CreatedProtectThumbnail(info, EventArgs.Empty);
                }
            }
            // After a rebuild, no event row is left selected.
            dgvEvent.ClearSelection();
        }

        /// <summary>
        /// 地図に表示中のトリップのチャプター ("C{番号}") とイベント ("E{番号}") のマーカーを作成します
        /// </summary>
        private void CreateMapChapterPoint()
        {
            // Old markers are always removed, even when no card is open.
            webMapControl.RemoveMarkerAll();
            if (cardData == null)
            {
                return;
            }
            // With no current row, the first trip is used.
            int tripIndex = dgvRec.CurrentRow == null ? 0 : dgvRec.CurrentRow.Index;
            if (tripIndex < cardData.TripList.Count)
            {
                List<ChapterData> chapters = cardData.TripList[tripIndex].ChapterDataList;
                for (int i = 0; i < chapters.Count; i++)
                {
                    VrecMoveManagerInfo vrec = chapters[i].VrecMoveManagerInfo;
                    // The frames are searched only when the chapter has no VrecMoveManagerInfo. A
                    // chapter whose VrecMoveManagerInfo holds 0,0 therefore gets no marker at all.
                    VideoFrame frame = vrec == null ? FirstFrameWithPosition(chapters[i]) : null;
                    // A position of 0,0 is treated as no position, here and in every other check
                    // in this file.
                    if (vrec != null && (vrec.Longitude != 0 || vrec.Latitude != 0))
                    {
                        AddMapMarker(MarkerType.Chapter, tripIndex, i, vrec.PosWest, vrec.Longitude, vrec.PosSouth, vrec.Latitude, chapters[i].StartTime);
                    }
                    else if (frame != null)
                    {
                        AddMapMarker(MarkerType.Chapter, tripIndex, i, frame.PosWest, frame.Longitude, frame.PosSouth, frame.Latitude, frame.Time);
                    }
                }
            }
            // Each event with a position gets a marker, whichever trip is shown. Its trip index
            // comes from the parent of the event's chapter.
            for (int i = 0; i < tblEvent.Rows.Count; i++)
            {
                MoveProtectInfo info = (MoveProtectInfo)tblEvent.Rows[i][colEventMoveProtectInfo];
                if (info.Longitude != 0 || info.Latitude != 0)
                {
                    AddMapMarker(MarkerType.Event, cardData.TripList.IndexOf(info.EventChapter.Parent), i, info.PosWest, info.Longitude, info.PosSouth, info.Latitude, info.DateTime);
                }
            }
        }

        /// <summary>位置のある最初のフレーム (無ければnull)</summary>
        private static VideoFrame FirstFrameWithPosition(ChapterData chapter)
        {
            // Scans the front camera frames and returns the first enabled one with a nonzero
            // position.
            foreach (VideoFrame frame in chapter.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).Values)
            {
                if (frame.Ex.IsFrameEnable && (frame.Longitude != 0 || frame.Latitude != 0))
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>日本測地系 (1/3600000度) の位置にマーカーを追加します</summary>
        private void AddMapMarker(MarkerType type, int tripIndex, int index, ushort posWest, int longitude, ushort posSouth, int latitude, DateTime time)
        {
            // Both raw values are divided by 100 before the conversion. GetOverlayLines does the
            // same, so the map and the overlay text show the same converted coordinates.
            Location loc = MemoryCardUtil.ConvStringCoordJ2W(posWest, longitude / 100, posSouth, latitude / 100);
            webMapControl.AddMarker(type, tripIndex, index, KmlUtil.ConvS2D(loc.Latitude, 6), KmlUtil.ConvS2D(loc.Longitude, 6), time.ToString("yyyy.MM.dd HH:mm:ss"));
        }

        /// <summary>
        /// ファイルのバージョンがこのビューアのものか (記録データの無い動画は可)
        /// </summary>
        private bool CheckFileVersion(ChapterData first)
        {
            // A null version is accepted as well as the default version.
            string version = first.GetPictureData(true).Video.FileVersion;
            return version == null || version == CommonConst.DEFAULT_FILE_VERSION;
        }

        /// <summary>
        /// 最大G (0.5 .. 3.0) のボタン画像
        /// </summary>
        private void GetMaxGImage(double maxG, out Image img, out Image imgPushed)
        {
            // The resource suffix is maxG times 10, rounded and written with two digits. 0.5 gives
            // "05" and 3.0 gives "30". 1.25 gives "12", because Math.Round rounds a midpoint to
            // even.
            string name = "button_maxg_" + ((int)Math.Round(maxG * 10)).ToString("00");
            img = Properties.Resources.GetImage(name);
            imgPushed = Properties.Resources.GetImage(name + "_on");
        }

        /// <summary>
        /// 記録装置の設定: 選んだフォルダ (カード) の SETINF.DAT を読み、編集して GROUP.DAT をそこへ書きます
        /// </summary>
        private void EditSetting()
        {
            // The saved folder is used first; if there is none, the folder of the open card's
            // source path is used.
            string dir = Properties.Settings.Default.pathDirSetting;
            if (string.IsNullOrEmpty(dir) && cardData != null)
            {
                string file;
                FileUtil.GetFileName(cardData.OpenSourcePath, out dir, out file);
            }
            // With no folder known, the dialog starts from an empty path.
            folderBrowserDialog.SelectedPath = dir ?? string.Empty;
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            dir = folderBrowserDialog.SelectedPath;
            // The chosen folder is stored in the setting for the next call, whether or not it
            // holds a settings file.
            Properties.Settings.Default.pathDirSetting = dir;

            SettingInfo setting = null;
            string readPath = FileUtil.CombinePath(dir, CommonConst.FILE_NAME_SETTING_READ);
            // When the read file is missing, the dialog gets a null SettingInfo.
            if (File.Exists(readPath))
            {
                setting = new SettingInfo();
                setting.Load(readPath);
            }
            using (ConfigSeparateDialog dlg = new ConfigSeparateDialog())
            {
                dlg.DefaultDirPath = dir;
                dlg.SettingInfo = setting;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// 表示中の画像を、選んだ項目を重ねてJPGで保存します
        /// </summary>
        private void SavePictureCapture(string path, bool datetime, bool speed, bool accel, bool point)
        {
            // The frame at the panel's current position supplies the overlay values.
            VideoFrame frame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.Value);
            using (Bitmap org = playMoviePanel.GetCurrentOrgImage())
            using (Bitmap bmp = new Bitmap(org))
            {
                string text = string.Join("\n", GetOverlayLines(frame, datetime, speed, accel, point));
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(10, bmp.Height / 24f), GraphicsUnit.Pixel))
                {
                    SizeF size = g.MeasureString(text, font);
                    // The text block sits at the bottom left with an 8 px margin.
                    PointF pt = new PointF(8, bmp.Height - size.Height - 8);
                    // A black copy offset by 1 px is drawn under the white text as a shadow.
                    g.DrawString(text, font, Brushes.Black, pt.X + 1, pt.Y + 1);
                    g.DrawString(text, font, Brushes.White, pt);
                }
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// チャプターの表示項目を字幕 (ass形式) の一時ファイルに書き出します (作業スレッドから呼ばれる)
        /// </summary>
        /// <returns>字幕ファイルのパス</returns>
        private string CreateAssSubtitle(ChapterData chapter, bool datetime, bool speed, bool accel, bool point)
        {
            StringBuilder sb = new StringBuilder();
            // The script resolution is 640 by 360, and the style's font size and margins are
            // measured in that space.
            sb.AppendLine("[Script Info]\nScriptType: v4.00+\nPlayResX: 640\nPlayResY: 360\n");
            sb.AppendLine("[V4+ Styles]\nFormat: Name, Fontname, Fontsize, PrimaryColour, OutlineColour, BackColour, Bold, Italic, BorderStyle, Outline, Shadow, Alignment, MarginL, MarginR, MarginV");
            // In ASS, alignment 1 is bottom left. The text is white with a black outline 2 wide
            // and no shadow.
            sb.AppendLine("Style: Default,DejaVu Sans,18,&H00FFFFFF,&H00000000,&H80000000,0,0,1,2,0,1,12,12,10\n");
            sb.AppendLine("[Events]\nFormat: Layer, Start, End, Style, Text");
            var frames = new List<KeyValuePair<int, VideoFrame>>(chapter.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT));
            for (int i = 0; i < frames.Count; i++)
            {
                // Each line lasts until the next frame's key. The last line lasts until the
                // chapter's FrameTimeSpan, but at least 1 ms: key 59900 with span 60000 ends at
                // 60000, and with span 59000 it ends at 59901.
                int end = i + 1 < frames.Count ? frames[i + 1].Key : Math.Max(chapter.FrameTimeSpan, frames[i].Key + 1);
                sb.AppendFormat("Dialogue: 0,{0},{1},Default,{2}\n", AssTime(frames[i].Key), AssTime(end),
                    string.Join("\\N", GetOverlayLines(frames[i].Value, datetime, speed, accel, point)));
            }
            // The temp file is written as UTF-8 without a BOM and then renamed to .ass. The
            // returned path is the renamed one.
            string path = FileUtil.CreateTempFile(new UTF8Encoding(false), CommonConst.DIR_PATH_TMP, sb.ToString());
            string assPath = Path.ChangeExtension(path, ".ass");
            File.Move(path, assPath);
            return assPath;
        }

        private static string AssTime(int ms)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(ms);
            // ASS times use hours, minutes, seconds and centiseconds. For example, 3723456 ms
            // becomes 1:02:03.45.
            return string.Format("{0}:{1:00}:{2:00}.{3:00}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds / 10);
        }

        /// <summary>重ねて表示する項目 (日時, 速度, 加速度, 位置)</summary>
        private static List<string> GetOverlayLines(VideoFrame frame, bool datetime, bool speed, bool accel, bool point)
        {
            List<string> lines = new List<string>();
            if (datetime) { lines.Add(frame.Time.ToString("yyyy.MM.dd HH:mm:ss")); }
            // The invariant culture keeps a dot as the decimal point in every number line.
            if (speed) { lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:0} km/h", frame.Speed)); }
            // The format always shows a sign with two decimals: 0.5 gives +0.50 and -0.123 gives
            // -0.12.
            if (accel) { lines.Add(string.Format(CultureInfo.InvariantCulture, "G X {0:+0.00;-0.00} Y {1:+0.00;-0.00}", frame.GX, frame.GY)); }
            // The position line is left out when the frame has no position.
            if (point && (frame.Longitude != 0 || frame.Latitude != 0))
            {
                Location loc = MemoryCardUtil.ConvStringCoordJ2W(frame.PosWest, frame.Longitude / 100, frame.PosSouth, frame.Latitude / 100);
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.000000}, {1:0.000000}", KmlUtil.ConvS2D(loc.Latitude, 6), KmlUtil.ConvS2D(loc.Longitude, 6)));
            }
            return lines;
        }
    }
}
