/*
 * Main window of the viewer. The constructor builds the controls, registers the window for session
 * notices and creates a mutex named after the entry assembly. Load fills empty path settings with
 * defaults, clamps the G setting and applies the saved settings to the controls. Shown checks the
 * installed filter and app version, runs an elevated setup script when needed, starts a version
 * check and closes the window if AppUtil.CheckVMR9Supported reports false. Menu handlers pause
 * playback and take the mutex without waiting before opening a dialog. FormClosing writes player
 * and map state back to the settings before they are saved, and OnClosed disposes the card data.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using System.Runtime.InteropServices;
using DataLibrary.Util;
using System.IO;
using WebMapControl;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ComponentModel;
using DataLibrary;
using CommonConst = SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder
{
    /// <summary>メインフォーム</summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Standard Windows terminal-services notification values: the flag passed to
        /// WTSRegisterSessionNotification in the constructor, the window message that carries
        /// session changes, and the lock, unlock and remote-control change codes.
        /// </summary>
        const int NOTIFY_FOR_THIS_SESSION = 0;
        const int WM_WTSSESSION_CHANGE = 0x02B1;
        const int WTS_SESSION_LOCK = 0x7;
        const int WTS_SESSION_UNLOCK = 0x8;
        const int WTS_SESSION_REMOTE_CONTROL = 0x9;

        /// <summary>チャプタータブID「C」</summary>
        const string TABID_CHAPTER = "C";
        /// <summary>イベントタブID「E」</summary>
        const string TABID_EVENT = "E";

        /// <summary>円GラベルのG最小値</summary>
        const double CIRCLE_MIN_G = 0.5;
        /// <summary>円GラベルのG最大値</summary>
        const double CIRCLE_MAX_G = 3;

        /// <summary>チャプター、イベント日時形式</summary>
        const string TAB_DATE_FORMAT = "yyyy.MM.dd         \r\nHH:mm:ss         ";

        /// <summary>
        /// Texts for how an event was detected: unknown, automatic (G-triggered) and manual
        /// (switch).
        /// </summary>
        const string TXT_EVENT_NON = "不明";
        const string TXT_EVENT_G = "オート";
        const string TXT_EVENT_SW = "マニュアル";

        /// <summary>
        /// Tooltip text meaning "leave full screen".
        /// </summary>
        const string TOOLTIP_FULLSCREEN_CLOSE = "フルスクリーン解除";

        /// <summary>FILE情報</summary>
        private CardData cardData;
        /// <summary>表示モード</summary>
        private CommonConst.DispMode dispMode = CommonConst.DispMode.サムネイル;

        /// <summary>地図表示フォーム</summary>
        private CustomDialog webMapForm = null;
        /// <summary>地図動画連動時地図ズーム、中心座標変更フラグ</summary>
        private bool isMapZoomAndCenter = false;
        /// <summary>地図表示非表示フラグ</summary>
        private bool isMapVisible = true;
        /// <summary>フルスクリーン「閉じる」ボタン表示</summary>
        private bool isFullscreenClosing = true;

        /// <summary>フルスクリーンダイアログ</summary>
        private FullscreenDialog dialogFullscreen = null;

        /// <summary>バックアップ設定多重起動防止用ミューテックス</summary>
        private System.Threading.Mutex mutex;

        /// <summary>モーションムービー変換ユーティリティ</summary>
        private FfmpegUtil ffmpegMovieCut = new FfmpegUtil();

        /// <summary>イベントカード種類フォント</summary>
        private Font fontEventDetectType;

        /// <summary>動画再生状態一時格納用</summary>
        private CommonConst.PlayStatus tmpPlayStatus;
        /// <summary>マウスダウンフラグ</summary>
        private bool isMouseDown = false;

        private bool tabTmpIsLoading = false;
        private bool isLoading;

        private bool isSelectRowChanging;

        #region コントロール
        /// <summary>
        /// Designer-created controls, dialogs and data tables, built by InitializeComponent in the
        /// constructor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlCenter;
        private PictureButton btnOpenFile;
        private PictureButton btnSnapShot;
        private CircleChart circleChart;
        private SMeterAnalog sMeterAnalog;
        private CustomPanel pnlBottom;
        private SportsDriveRecorder.Controls.DataGridView dgvEvent;
        private LineChart lineChart;
        private WebMapControl.WebMapControl webMapControl;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpen;
        private System.Windows.Forms.ToolStripSeparator tssFile1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettingGthreshold;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettingBackupDirectory;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpHelp;
        private System.Windows.Forms.ToolStripSeparator tssHelp1;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpAbout;
        private SportsDriveRecorder.Controls.TabControl tabControl;
        private CustomTabPage tabRec;
        private CustomTabPage tabChapter;
        private CustomTabPage tabEvent;
        private PictureToggleButton btnZoom;
        private PictureToggleButton btnCut;
        private PictureToggleButton btnStopWatch;
        private PictureButton btnSetting;
        private PictureButton btnGoogleEarth;
        private PictureToggleButton btnFullScreen;
        private System.Windows.Forms.Panel pnlMap;
        private System.Windows.Forms.Panel pnlMapButton;
        private System.Windows.Forms.Panel pnlGraphBottom;
        private CustomPanel pnlSpeed;
        private CustomPanel pnlCircleChart;
        private PictureToggleButton btnCircleChart;
        private PictureToggleButton btnSpeed;
        private PictureButton btnMap;
        private CustomPanel pnlDateTime;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private SportsDriveRecorder.Controls.DataGridView dgvChapter;
        private SportsDriveRecorder.Controls.DataGridView dgvRec;
        private CustomLabel lblDateTime;
        private System.Windows.Forms.ComboBox cmbZoom;
        private CustomPanel pnlMapBar;
        private System.Windows.Forms.Panel pnlMapMain;
        private System.Data.DataSet dataSet;
        private System.Data.DataTable tblEvent;
        private System.Data.DataColumn colEventThumb;
        private PictureButton btnMaxG;
        private System.Data.DataTable tblRec;
        private System.Data.DataColumn colRecThumb;
        private System.Data.DataTable tblChapter;
        private System.Data.DataColumn colChapterDateString;
        private System.Data.DataColumn colChapterThumb;
        private System.Data.DataColumn colEventDateString;
        private System.Data.DataColumn colRecDateString;
        private PictureButton btnMapHide;
        private PictureButton btnPopup;
        private System.Windows.Forms.Label lblMapTitle;
        private System.Data.DataColumn colChapterChapterData;
        private System.Data.DataColumn colEventMoveProtectInfo;
        private PlayMoviePanel playMoviePanel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pctGps;
        private System.Windows.Forms.Panel pnlGraphButton;
        private System.Windows.Forms.Panel pnlGps;
        private System.Windows.Forms.PictureBox pctKmh;
        private SMeterDigital sMeterDigital;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackup;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupBackup;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupCleanup;
        private CustomDataGridViewTextBoxColumn colDgvRecDateString;
        private CustomDataGridViewImageColumn colDgvRecThumb;
        private CustomDataGridViewTextBoxColumn colDgvChapterDateString;
        private CustomDataGridViewImageColumn colDgvChapterThumb;
        private CustomDataGridViewTextBoxColumn colDgvEventDateString;
        private CustomDataGridViewImageColumn colDgvEventThumb;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private CustomPanel pnlLineChart;
        private StopWatchDialog stopWatchDialog;
        private System.Windows.Forms.Panel pnlPlayMoviePanel;
        #endregion

        /// <summary>セッション変更通知の登録</summary>
        [DllImport("WtsApi32.dll", EntryPoint = "WTSRegisterSessionNotification")]
        private static extern bool WTSRegisterSessionNotification(IntPtr hWnd, [MarshalAs(UnmanagedType.U4)] int dwFlags);

        /// <summary>セッション変更通知の登録解除</summary>
        [DllImport("WtsApi32.dll", EntryPoint = "WTSUnRegisterSessionNotification")]
        private static extern bool WTSUnRegisterSessionNotification(IntPtr hWnd);

        /// <summary>コンストラクタ</summary>
        public frmMain()
        {
            // Controls must exist before anything else here touches them. Reading this.Handle on
            // the next statement forces the window handle to be created, so registration gets a
            // valid handle.
            InitializeComponent();

            // フォーカスロスト、ロック解除対応
            WTSRegisterSessionNotification(this.Handle, NOTIFY_FOR_THIS_SESSION);

            // ダブルバッファ有効
            this.SetStyle(
                ControlStyles.DoubleBuffer
                | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint,
                true);

            // The mutex is created but not owned (false). Because it is named after the entry
            // assembly's full name, other running copies of the same program open the same mutex.
            // The menu handlers use it so that only one copy at a time can have the settings or
            // backup dialogs open.
            mutex = new System.Threading.Mutex(false, Assembly.GetEntryAssembly().FullName);
        }

        #region イベント
        /// <summary>フォームロード時</summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The same 950x730 size is both the starting size and the smallest size the user can
            // shrink the window to.
            this.MinimumSize = new Size(950, 730);
            this.Size = new Size(950, 730);

            // ズームコンボボックス設定
            DataTable dt = new DataTable();
            // ID is typed as double, so the integer zoom factors 1 to 5 added below are stored as
            // doubles and cmbZoom.SelectedValue yields a double.
            dt.Columns.Add("ID", typeof(double));
            dt.Columns.Add("NAME", typeof(string));

            dt.Rows.Add(1, "x1.0(標準)");
            dt.Rows.Add(2, "x2.0");
            dt.Rows.Add(3, "x3.0");
            dt.Rows.Add(4, "x4.0");
            dt.Rows.Add(5, "x5.0");
            // AcceptChanges marks the rows as unchanged, so the table holds no pending edits
            // before it is bound.
            dt.AcceptChanges();

            cmbZoom.DataSource = dt;
            cmbZoom.DisplayMember = "NAME";
            cmbZoom.ValueMember = "ID";
            // Selecting index 0 makes x1.0 (standard) the initial zoom.
            cmbZoom.SelectedIndex = 0;
            // The combo box is owner-drawn. Item height and drop-down width come from the zoom
            // button image, so each item fits one image of that size.
            cmbZoom.DrawMode = DrawMode.OwnerDrawFixed;
            cmbZoom.ItemHeight = Properties.Resources.button_zoom_10.Height;
            cmbZoom.DropDownWidth = Properties.Resources.button_zoom_10.Width;

            // 上部の各種ボタンの画像を状態に応じて切り替え
            UpdateTopButtons();

            // パス情報の初期化
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathFilePC))
            {
                // Each empty path setting falls back to its CommonConst default. The card, setting
                // and other folders are normalised to an empty string, which also turns a null
                // setting into "".
                Properties.Settings.Default.pathFilePC = CommonConst.DIR_PATH_FILEPC;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathDirCard))
            {
                Properties.Settings.Default.pathDirCard = string.Empty;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathDirSetting))
            {
                Properties.Settings.Default.pathDirSetting = string.Empty;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathDirSnapShot))
            {
                Properties.Settings.Default.pathDirSnapShot = CommonConst.DIR_PATH_SNAPSHOT;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathDirCut))
            {
                Properties.Settings.Default.pathDirCut = CommonConst.DIR_PATH_CUT;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathDirGoogleEarth))
            {
                Properties.Settings.Default.pathDirGoogleEarth = CommonConst.DIR_PATH_GOOGLEEARTH;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.pathBackup))
            {
                Properties.Settings.Default.pathBackup = CommonConst.DIR_PATH_BACKUP;
            }

            // Clamps the stored maximum G into 0.5 to 3 before it is used. For example, 5 becomes
            // min(5, 3) = 3 and then max(3, 0.5) = 3, and 0.2 becomes min(0.2, 3) = 0.2 and then
            // max(0.2, 0.5) = 0.5.
            Properties.Settings.Default.dispMaxG = Math.Max(Math.Min(Properties.Settings.Default.dispMaxG, CIRCLE_MAX_G), CIRCLE_MIN_G);

            // フォント設定
            lblDateTime.Font = FontUtil.GetFontEurostile(15);
            // All three list grids share the same 15-point font as the date label.
            dgvRec.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15);
            dgvChapter.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15);
            dgvEvent.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15);
            // Bold font kept in a field for drawing the detection type on event cards.
            fontEventDetectType = FontUtil.GetFontEurostileBold(9, FontStyle.Bold);

            // 地図操作時、情報の初期化
            if (string.IsNullOrEmpty(Properties.Settings.Default.iniMapZoom))
            {
                // When no map zoom has been saved, the map library's default zoom is stored, so
                // the close handler and later map code always have a value.
                Properties.Settings.Default.iniMapZoom = WebMapControl.MapConst.DEFAULT_ZOOM;
            }
            webMapControl.SetDispBalloon(Properties.Settings.Default.iniMapDispBalloon);

            UpdateFormTitle();

            btnSpeed.Checked = Properties.Settings.Default.dispSpeed;
            btnCircleChart.Checked = Properties.Settings.Default.dispCircleChart;

            Image img, imgPushed;
            // GetMaxGImage returns the normal and pressed button images for the clamped G value.
            // The same value is applied to the circle chart so the button and the chart agree.
            GetMaxGImage(Properties.Settings.Default.dispMaxG, out img, out imgPushed);
            circleChart.MaxG = Properties.Settings.Default.dispMaxG;
            btnMaxG.Image = img;
            btnMaxG.ImagePushed = imgPushed;

            // Volume, mute and gamma saved at the last close are restored here. FormClosing writes
            // them back.
            playMoviePanel.Volume = Properties.Settings.Default.iniVolume;
            playMoviePanel.IsMute = Properties.Settings.Default.iniIsMute;
            playMoviePanel.Gamma = Properties.Settings.Default.iniGamma;
        }

        /// <summary>フォーム表示時</summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // The display mode is applied once the window is visible, before the setup and version
            // checks that can show dialogs.
            UpdateDispMode();

            try
            {
                // A process on a 32-bit Windows reports PROCESSOR_ARCHITECTURE as x86 and has no
                // PROCESSOR_ARCHITEW6432. A 32-bit process on 64-bit Windows reports x86 but has
                // PROCESSOR_ARCHITEW6432 set. So x86 ends up true only on a 32-bit operating
                // system.
                bool x86 = false;
                string arch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                string pathTmp = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                if (arch == null || arch == "x86")
                {
                    string archWow6432 = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
                    if (archWow6432 == null || archWow6432 == "x86")
                    {
                        x86 = true;
                        // The registry key is opened read-only (false). Only on 32-bit systems is
                        // the registered filter compared with the bundled copy. On 64-bit systems
                        // only the app-version check below can clear axInstalled.
                        Microsoft.Win32.RegistryKey inprocServerKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\{EE30215D-164F-4A92-A4EB-9D4C13390F9F}\InprocServer32", false);
                        // インストールされていない場合はnull
                        if (inprocServerKey == null)
                        {
                            Properties.Settings.Default.axInstalled = false;
                        }
                        else
                        {
                            // The bundled filter is looked up in Codec\x86 under the parent of the
                            // executable's folder, so the codec folder sits beside the application
                            // folder, not inside it.
                            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(Directory.GetParent(pathTmp).ToString(), @"Codec\x86\LAVFilters\LAVVideo.ax"));
                            int bundledMajor = fv.FileMajorPart;
                            int bundledMinor = fv.FileMinorPart;
                            int bundledPrivate = fv.FilePrivatePart;
                            int bundledBuild = fv.FileBuildPart;
                            // The key's default value ("") holds the path of the registered filter
                            // file. If that file no longer exists, setup is marked as needed.
                            string registeredFilterPath = (string)inprocServerKey.GetValue("");
                            inprocServerKey.Close();
                            if (!System.IO.File.Exists(registeredFilterPath))
                            {
                                Properties.Settings.Default.axInstalled = false;
                            }
                            else
                            {
                                FileVersionInfo fv2 = FileVersionInfo.GetVersionInfo(registeredFilterPath);
                                int installedMajor = fv2.FileMajorPart;
                                int installedMinor = fv2.FileMinorPart;
                                int installedPrivate = fv2.FilePrivatePart;
                                int installedBuild = fv2.FileBuildPart;
                                if (installedMajor == bundledMajor)
                                {
                                    if (installedMinor == bundledMinor)
                                    {
                                        if (installedBuild == bundledBuild)
                                        {
                                            if (installedPrivate < bundledPrivate)
                                            {
                                                Properties.Settings.Default.axInstalled = false;
                                            }
                                        }
                                        else if (installedBuild < bundledBuild)
                                        {
                                            Properties.Settings.Default.axInstalled = false;
                                        }
                                    }
                                    else if (installedMinor < bundledMinor)
                                    {
                                        Properties.Settings.Default.axInstalled = false;
                                    }
                                }
                                else if (installedMajor < bundledMajor)
                                {
                                    Properties.Settings.Default.axInstalled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        x86 = false;
                    }
                }
                else
                {
                    x86 = false;
                }

                // The 32-bit and 64-bit setup scripts are both taken from the executable's own
                // folder.
                if (x86)
                {
                    // MEMO: アーキテクチャ
                    pathTmp = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), @"setup.bat");
                }
                else
                {
                    pathTmp = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), @"setup64.bat");
                }

                // The last version recorded after a successful setup is split on dots, and missing
                // parts count as 0, so "1.2.3" parses as 1.2.3.0. A part that is not a number
                // makes int.Parse throw, and that exception is handled by the catch below.
                int savedMajor = 0;
                int savedMinor = 0;
                int savedBuild = 0;
                int savedPrivate = 0;
                var verOld = Properties.Settings.Default.version;
                if (!string.IsNullOrEmpty(verOld))
                {
                    string[] arrVer = verOld.Split('.');
                    savedMajor = (arrVer.Length > 0) ? int.Parse(arrVer[0]) : 0;
                    savedMinor = (arrVer.Length > 1) ? int.Parse(arrVer[1]) : 0;
                    savedBuild = (arrVer.Length > 2) ? int.Parse(arrVer[2]) : 0;
                    savedPrivate = (arrVer.Length > 3) ? int.Parse(arrVer[3]) : 0;
                }
                // Any difference in any of the four parts between the running assembly's version
                // and the recorded one forces setup to run again, including after a downgrade.
                if (AppUtil.FileVerInfo.FileMajorPart != savedMajor || AppUtil.FileVerInfo.FileMinorPart != savedMinor
                    || AppUtil.FileVerInfo.FileBuildPart != savedBuild || AppUtil.FileVerInfo.FilePrivatePart != savedPrivate)
                {
                    Properties.Settings.Default.axInstalled = false;
                }

                if (!Properties.Settings.Default.axInstalled)
                {
                    // With UseShellExecute and the "runas" verb, Windows asks for elevation before
                    // running the script. If the user declines, Process.Start throws, and the
                    // catch logs the warning and skips the rest of this block.
                    Process p = Process.Start(new ProcessStartInfo()
                    {
                        CreateNoWindow = false,
                        UseShellExecute = true,
                        WorkingDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath),
                        FileName = pathTmp,
                        Verb = "runas",
                    });
                    // Waits on the UI thread until the script finishes.
                    p.WaitForExit();
                    // Only exit code 0 marks the setup as done and records the current version, so
                    // the next launch skips it. The settings are persisted when the form closes.
                    if (p.ExitCode == 0)
                    {
                        Properties.Settings.Default.axInstalled = true;
                        Properties.Settings.Default.version = string.Format("{0}.{1}.{2}.{3}", AppUtil.FileVerInfo.FileMajorPart, AppUtil.FileVerInfo.FileMinorPart, AppUtil.FileVerInfo.FileBuildPart, AppUtil.FileVerInfo.FilePrivatePart);
                    }
                    p.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Setup problems are logged as a warning with the method name and the full
                // exception at debug level, and startup then continues.
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
            }

            // The version check runs through an event. verCheck_DownloadFileCompleted is called
            // when its download finishes, while this method continues.
            VersionCheck verCheck = new VersionCheck();
            verCheck.DownloadFileCompleted += verCheck_DownloadFileCompleted;
            verCheck.Start();

            // If AppUtil.CheckVMR9Supported returns false, the user is told the recordings can't
            // be played, likely because of a missing display driver. The window is then closed and
            // nothing further runs here.
            if (!AppUtil.CheckVMR9Supported())
            {
                MessageBox.Show(this, @"お使いのパソコンで記録データが再生できません。
ディスプレイドライバーがインストールされていない可能性があります。
最新のディスプレイドライバーをインストール後、ビューアーを起動してください。", "警告",
    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.Close();
                return;
            }
        }

        /// <summary>バージョンチェックダウンロード終了時</summary>
        private void verCheck_DownloadFileCompleted(VersionCheck sender)
        {
            // Shows the notice when IsNewVersion returns false for the running file version.
            // Playback is paused first so the movie stops while the modal message box is open.
            if (!sender.IsNewVersion(AppUtil.FileVerInfo))
            {
                playMoviePanel.Pause();
                MessageBox.Show(@"最新バージョンのビューアーソフトがあります。
[ヘルプ]－[ダウンロードサイト]を確認してください。", "お知らせ",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>フォームを閉じる</summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 動画再生停止確認
            if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop)
            {
                // Playback is paused before the confirmation so nothing keeps running while the
                // user decides. Cancelling leaves it paused.
                playMoviePanel.Pause();

                DialogResult result = MessageBox.Show(CommonConst.APP_TITLE + "を終了しますか？", "確認",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (DialogResult.OK != result)
                {
                    // キャンセル
                    e.Cancel = true;
                }
            }

            // 終了時の処理
            if (!e.Cancel)
            {
                // Everything written here is persisted by the single Save call at the end. If the
                // user cancelled, nothing is stored.
                Properties.Settings.Default.pathPrevTmp = CommonConst.DIR_PATH_TMP;
                Properties.Settings.Default.iniVolume = playMoviePanel.Volume;
                Properties.Settings.Default.iniIsMute = playMoviePanel.IsMute;
                Properties.Settings.Default.iniGamma = playMoviePanel.Gamma;

                // Map state is stored only while card data is loaded. Center and zoom are stored
                // only when the map-zoom-and-center flag is set. A null getter result turns into a
                // null setting through ?.ToString(). A null balloon state falls back to true.
                if (cardData != null)
                {
                    if (isMapZoomAndCenter)
                    {
                        Properties.Settings.Default.iniMapCenterLat = webMapControl.GetCenterLat()?.ToString();
                        Properties.Settings.Default.iniMapCenterLng = webMapControl.GetCenterLng()?.ToString();
                        Properties.Settings.Default.iniMapZoom = webMapControl.GetZoom()?.ToString();
                    }
                    Properties.Settings.Default.iniMapDispBalloon = webMapControl.GetDispBalloon() ?? true;
                }

                Properties.Settings.Default.Save();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // The card data is disposed after the base close handling has run, and the field is
            // nulled so later code sees no loaded data.
            base.OnClosed(e);

            if (cardData != null)
            {
                cardData.Dispose();
                cardData = null;
            }
        }

        /// <summary>フォームリサイズ時</summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            //新しく四角が現れてくる場所を再描画するため
            if (CommonConst.DispMode.サムネイル == dispMode
                || playMoviePanel.PlayStatus == CommonConst.PlayStatus.Pause
                || playMoviePanel.PlayStatus == CommonConst.PlayStatus.Stop)
            {
                // In thumbnail mode, or when the movie is paused or stopped, the whole form is
                // invalidated so the area uncovered by resizing is repainted. While a movie plays
                // in another mode, it is left alone.
                this.Invalidate();
            }

            // The zoom combo box is hidden on every resize.
            cmbZoom.Visible = false;
        }

        /// <summary>フォームアクティブ化時</summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>フォーム非アクティブ化時</summary>
        private void frmMain_Deactivate(object sender, EventArgs e)
        {
            // G閾値変更時ドラッグ中ならドロップ実行
            if (isMouseDown)
            {
                // If the window loses focus while a G-threshold drag is in progress, the mouse-up
                // handler is called directly to finish the drop. It receives the form as sender
                // and a made-up left-button event at (0, 0).
                lineChart_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }
        #endregion

        #region メニュー
        /// <summary>開くクリック時</summary>
        private void tsmiOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Playback is paused before the file is opened. Any exception from OpenFile is
                // logged and shown to the user as a warning.
                playMoviePanel.Pause();

                OpenFile();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn($"{Loggers.GetMethodName()} 警告内容:{ex.Message}");
                logger.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>終了クリック時</summary>
        private void tsmiFileExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>表示設定クリック時</summary>
        private void tsmiSetting_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // WaitOne(0) tries the shared mutex without waiting. If another copy of the
                // program holds it for settings or backup, a warning is shown and nothing opens.
                // The same pattern guards each backup menu.
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show("別の" + CommonConst.APP_TITLE + "で設定またはバックアップを開いています。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    EditSetting();
                }
                finally
                {
                    // The mutex is released in finally, so an exception in EditSetting can't leave
                    // other copies locked out. The outer catch still reports the exception.
                    mutex.ReleaseMutex();
                }

            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn($"{Loggers.GetMethodName()} 警告内容:{ex.Message}");
                logger.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>バックアップ場所の指定クリック時</summary>
        private void tsmiSettingBackupDirectory_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show("別の" + CommonConst.APP_TITLE + "で設定またはバックアップを開いています。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    // The folder dialog starts at the current backup path. The setting changes
                    // only when the user confirms with OK, and it is saved when the form closes.
                    folderBrowserDialog.SelectedPath = Properties.Settings.Default.pathBackup;
                    if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        Properties.Settings.Default.pathBackup = folderBrowserDialog.SelectedPath;
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn($"{Loggers.GetMethodName()} 警告内容:{ex.Message}");
                logger.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>バックアップのバックアップクリック時</summary>
        private void tsmiBackupBackup_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show("別の" + CommonConst.APP_TITLE + "で設定またはバックアップを開いています。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    // Without loaded card data, the menu does nothing and no dialog opens.
                    if (cardData != null)
                    {
                        using (var dialog = new BackupDialog())
                        {
                            dialog.CardData = cardData;
                            dialog.PathBackup = Properties.Settings.Default.pathBackup;
                            // The backup folder name is the current local time to the second, for
                            // example 20240101093005.
                            dialog.FolderName = DateTime.Now.ToString("yyyyMMddHHmmss");
                            // The chapter currently playing is passed on together with the card
                            // data and backup path.
                            dialog.PlayChapter = playMoviePanel.CurrentChapterData;
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            dialog.ShowDialog(this);
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn($"{Loggers.GetMethodName()} 警告内容:{ex.Message}");
                logger.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>バックアップのクリーンアップクリック時</summary>
        private void tsmiBackupCleanup_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show("別の" + CommonConst.APP_TITLE + "で設定またはバックアップを開いています。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    using (var dialog = new BackupFolderSelectDialog(BackupFolderSelectDialog.Mode.Cleanup))
                    {
                        // If the backup path contains no subfolders, a warning is shown and the
                        // method returns. The using block disposes the unshown dialog, and the
                        // finally block still releases the mutex.
                        if (IOUtil.GetDirectories(Properties.Settings.Default.pathBackup).Length == 0)
                        {
                            MessageBox.Show("バックアップフォルダーが存在しません。", "警告",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        dialog.PathBackup = Properties.Settings.Default.pathBackup;
                        dialog.MainForm = this;
                        // The open source path is passed on only while a movie is playing or
                        // paused and card data is loaded. While stopped, the dialog gets none.
                        if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop && cardData != null)
                        {
                            dialog.OpenSourcePath = cardData.OpenSourcePath;
                        }
                        dialog.StartPosition = FormStartPosition.CenterScreen;
                        dialog.ShowDialog(this);
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn($"{Loggers.GetMethodName()} 警告内容:{ex.Message}");
                logger.Debug(ex);
                MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }
        #endregion
    }
}
