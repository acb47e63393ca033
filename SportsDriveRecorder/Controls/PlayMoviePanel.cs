/*
 * Plays recorded video above a console of transport buttons, a seek bar and brightness, volume and
 * speed sliders, and relays the player's events to the hosting form. SetContents builds one
 * PlayMovieValueInfo and gives that same instance to the player and the seek bar. From then on,
 * player position reports move the seek bar, and seek-bar changes call SelectPlay on the player.
 * The shared isProcessing flag keeps these two paths from feeding each other, and isMouseDown
 * mutes player reports while the thumb is dragged. After nearly every state change,
 * UpdateConsoleButtons recomputes which controls are enabled and UpdateDiffSecLabel rewrites the
 * offset text. Value changes are reported to the host as either user-caused or playback-caused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 再生イメージ及びコンソールパネルを表示するユーザコントロールです。<br/>
    /// </summary>
    public class PlayMoviePanel : UserControl
    {
        #region 定数(PlayMoviePanel)

        /// <summary>コマ送りStart間隔</summary>
        private const int KOMA_START_INTERVAL = 200;
        /// <summary>コマ送り間隔</summary>
        private const int KOMA_INTERVAL = 35;

        // toolTip文言
        private const string TOOLTIP_MOVIE_FIRST_EVENT = "前のイベント";
        /// <summary>
        /// The trip and event pairs are swapped onto btnMovieFirst and btnMovieLast by
        /// UpdateConsoleButtons according to valueInfo.PlayType. The current tooltip text is
        /// compared with the FIRST constants to decide whether a rewrite is needed.
        /// </summary>
        private const string TOOLTIP_MOVIE_FIRST_TRIP = "前のトリップ";
        private const string TOOLTIP_MOVIE_LAST_EVENT = "次のイベント";
        private const string TOOLTIP_MOVIE_LAST_TRIP = "次のトリップ";

        /// <summary>
        /// Chosen by btnVolume_Click. The text names the action the button will take next, so the
        /// unmute text is shown while muted.
        /// </summary>
        private const string TOOLTIP_BTN_VOLUME = "ミュート";
        private const string TOOLTIP_BTN_VOLUME_MUTE = "ミュート解除";

        #endregion

        /// <summary>カードデータ</summary>
        private CardData cardData = null;
        /// <summary>一時保存再生状態</summary>
        private CommonConst.PlayStatus statusBeforeDrag = CommonConst.PlayStatus.Stop;
        /// <summary>正面パネルへ渡すデータ</summary>
        private PlayMovieValueInfo valueInfo = new PlayMovieValueInfo();
        /// <summary>トラックバードラッグ中?(複数処理の発生を防ぐ)</summary>
        private bool isMouseDown = false;
        /// <summary>前フレームからの変化(複数処理の発生を防ぐ)</summary>
        private bool isProcessing = false;
        /// <summary>ボリューム調整の値</summary>
        private decimal volumeBeforeMute = decimal.Zero;
        /// <summary>ミュートの値</summary>
        private bool isMute = false;
        /// <summary>次のトリップ有無</summary>
        private bool isNextTrip = false;
        /// <summary>前のトリップ有無</summary>
        private bool isPrevTrip = false;
        /// <summary>倍速再生のPlayRate</summary>
        private double playRate = 1;

        #region プロパティ

        /// <summary>再生タイプ</summary>
        [Browsable(false)]
        public CommonConst.PlayType PlayType { get { return valueInfo.PlayType; } }

        /// <summary>再生状態</summary>
        [Browsable(false)]
        public CommonConst.PlayStatus PlayStatus { get { return playMovie.PlayStatus; } }

        /// <summary>プレイバー 選択開始位置(TS)</summary>
        [Browsable(false)]
        public int SelectStartSumFrameTS { get { return trcPlayMovie.SelectStartSumFrameTS; } }

        /// <summary>プレイバー 選択終了位置(TS)</summary>
        [Browsable(false)]
        public int SelectEndSumFrameTS { get { return trcPlayMovie.SelectEndSumFrameTS; } }

        /// <summary>プレイバー 選択状態</summary>
        [Browsable(false)]
        public bool SelectFrame
        {
            get
            {
                return trcPlayMovie.SelectFrame;
            }
            // Selection mode is pushed to both the seek bar and the player's IsRec flag, then the
            // buttons are refreshed, so the three stay in step. The getter reads only the seek
            // bar.
            set
            {
                trcPlayMovie.SelectFrame = value;
                playMovie.IsRec = value;
                UpdateConsoleButtons();
            }
        }

        /// <summary>チャプター情報</summary>
        [Browsable(false)]
        public List<ChapterData> ChapterDataList { get { return valueInfo.ChapterDataList; } }

        /// <summary>現在のValue</summary>
        [Browsable(false)]
        public int Value
        {
            // The seek bar holds a decimal, and decimal.ToInt32 truncates it toward zero. Every
            // position comparison in this control (EndValue, MinValue, MaxValue) uses this
            // integer.
            get
            {
                return decimal.ToInt32(trcPlayMovie.Value);
            }
            // Writes go straight to the seek bar. If the bar raises ValueChanged,
            // trcPlayMovie_ValueChanged seeks the player unless isProcessing is already set by
            // another handler.
            set
            {
                trcPlayMovie.Value = value;
            }
        }

        /// <summary>最小Value</summary>
        [Browsable(false)]
        public int MinValue { get { return decimal.ToInt32(trcPlayMovie.MinValue); } }

        /// <summary>最大Value</summary>
        [Browsable(false)]
        public int MaxValue { get { return decimal.ToInt32(trcPlayMovie.MaxValue); } }

        /// <summary>映像終了Value</summary>
        [Browsable(false)]
        public int EndValue { get { return valueInfo.EndValue; } }

        /// <summary>現在のプレイバーの位置を取得</summary>
        [Browsable(false)]
        public int CurrentIndex { get { return valueInfo.CurrentIndex; } }

        /// <summary>現在のフレームを取得</summary>
        [Browsable(false)]
        public int CurrentFrame { get { return valueInfo.CurrentFrame; } }

        /// <summary>現在のチャプタを取得</summary>
        [Browsable(false)]
        public ChapterData CurrentChapterData { get { return valueInfo.CurrentChapterData; } }

        /// <summary>現在の静止画情報を取得</summary>
        [Browsable(false)]
        public PictureData CurrentPictureData { get { return valueInfo.CurrentPictureData; } }

        /// <summary>プロテクト情報</summary>
        [Browsable(false)]
        public MoveProtectInfo ProtectInfo { get { return valueInfo.ProtectInfo; } }

        /// <summary>次のログがあるかどうか</summary>
        [Browsable(false)]
        public bool IsNextTrip
        {
            // Write-only. The flag is read only by UpdateConsoleButtons, which copies it into
            // btnMovieLast.Enabled outside the None and Unknown statuses, so the refresh here
            // shows the change at once.
            set
            {
                isNextTrip = value;
                UpdateConsoleButtons();
            }
        }

        /// <summary>前のログがあるかどうか</summary>
        [Browsable(false)]
        public bool IsPrevTrip
        {
            // Mirror of IsNextTrip for btnMovieFirst. It also takes effect only in the default
            // branch of UpdateConsoleButtons.
            set
            {
                isPrevTrip = value;
                UpdateConsoleButtons();
            }
        }

        /// <summary>映像の画面サイズを取得(回転、UnderScanを加味した補正後のサイズ)</summary>
        [Browsable(false)]
        public Size OriginalSize { get { return this.playMovie.OriginalSize; } }

        /// <summary>フィルタ動作中?</summary>
        [Browsable(false)]
        public bool IsFilter { get { return this.playMovie.IsFilter; } }

        /// <summary>
        /// 画面上にあるすべてのコントロールにToolTipのプロパティを適用するのに使用(AutoPopDelayが適用されない)
        /// </summary>
        [Browsable(false)]
        public ToolTip OtherTooltip
        {
            // After the tooltip is stored, the whole control tree of this panel is walked. Every
            // nonempty text of the internal toolTip is copied onto it. Later text changes repeat
            // the walk, because the copy is not kept in sync automatically.
            set
            {
                otherTooltip = value;
                SetOtherToolTip(this);
            }
        }

        /// <summary>倍速再生中?</summary>
        [Browsable(false)]
        public bool IsSettingRatePlay { get { return this.playMovie.IsSettingRatePlay; } }

        /// <summary>明るさ値</summary>
        [Browsable(false)]
        public decimal Gamma
        {
            // Reads and writes the brightness slider directly. Its ValueChanged handler,
            // trcGamma_ValueChanged, passes the value to the player as a double.
            get
            {
                return this.trcGamma.Value;
            }
            set
            {
                this.trcGamma.Value = value;
            }
        }

        /// <summary>ボリューム値</summary>
        [Browsable(false)]
        public decimal Volume
        {
            // While muted the slider sits at its minimum, so the level reported is the one saved
            // before muting. A caller thus reads the same volume before and after a mute toggle.
            get
            {
                decimal ret;
                if (this.isMute)
                {
                    ret = this.volumeBeforeMute;
                }
                else
                {
                    ret = this.trcVolume.Value;
                }
                return ret;
            }
            // While muted, the new level is only stored in volumeBeforeMute and applied when mute
            // is released. The slider keeps its minimum position, which matches the muted button
            // image.
            set
            {
                if (this.isMute)
                {
                    this.volumeBeforeMute = value;
                }
                else
                {
                    this.trcVolume.Value = value;
                }
            }
        }

        /// <summary>ミュート状態?</summary>
        [Browsable(false)]
        public bool IsMute
        {
            // Mute is a toggle driven by btnVolume_Click. The button is clicked only when the
            // requested state differs, because clicking with an equal value would flip the state
            // to the opposite of what was asked.
            get
            {
                return this.isMute;
            }
            set
            {
                if (this.isMute != value)
                {
                    // PerformClick sends the change through the same path as a user click, so the
                    // image, tooltip, slider enablement and saved level all update together.
                    this.btnVolume.PerformClick();
                }
            }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// デザイナからの再生状態変更イベントです。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("再生状態が変わった時に発生します。")
        ]
        public event EventHandler ChangePlayState = null;
        /// <summary>
        /// Raised from playMovie_ChangePlayState after UpdateConsoleButtons has run, so handlers
        /// already see the Play/Pause swap. Nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnChangePlayState(object sender, EventArgs e)
        {
            if (this.ChangePlayState != null)
            {
                this.ChangePlayState(sender, e);
            }
        }

        /// <summary>
        /// デザイナからのユーザ操作によるValue変更イベントです。<br/>
        /// 本Controlが公開するValueに変化があり且つユーザ操作によりValueが変わった際に使用します。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("ユーザ操作によりトラックバーのValueが変わった時に発生します。")
        ]
        public event EventHandler UserValueChanged = null;
        /// <summary>
        /// Raised after a thumb drag ends, after chapter jumps, and for seek-bar changes made while
        /// the mouse holds the bar. Hosts can use it to tell deliberate seeks apart from playback
        /// progress.
        /// </summary>
        protected virtual void OnUserValueChanged(object sender, EventArgs e)
        {
            if (this.UserValueChanged != null)
            {
                this.UserValueChanged(sender, e);
            }
        }

        /// <summary>
        /// デザイナからのValue変更イベントです。<br/>
        /// 本Controlが公開するValueに変化があり且つユーザ操作でValueが変わった以外である際に使用します。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("ユーザ操作以外(再生など)によりトラックバーのValueが変わった時に発生します。")
        ]
        public event EventHandler ValueChanged = null;
        /// <summary>
        /// Raised for playback progress reported by the player, and for seek-bar changes that are
        /// not attributed to the mouse, such as programmatic writes to Value.
        /// </summary>
        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(sender, e);
            }
        }

        /// <summary>
        /// デザイナからの位置変更イベントです。<br/>
        /// チャプタを跨ぐ変化があった際に使用します。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("チャプタIndexが変わった時に発生します。")
        ]
        public event EventHandler IndexChanged = null;
        /// <summary>
        /// Passed straight through from the seek bar's PictureDataIndexChanged, with no logic of
        /// its own.
        /// </summary>
        protected virtual void OnIndexChanged(object sender, EventArgs e)
        {
            if (this.IndexChanged != null)
            {
                this.IndexChanged(sender, e);
            }
        }

        /// <summary>
        /// デザイナからのValue位置初期化イベントです。<br/>
        /// End(出庫タイム通過地点を過ぎた)に達した直後に使用します。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("トリップの末尾から先頭に戻る前に発生します。")
        ]
        public event EventHandler ValuePlayFirstChanged = null;
        /// <summary>
        /// Raised by the play button when the bar is at or past MaxValue (before restarting from
        /// 0), and by the stop button (before stopping). Listeners therefore run before the player
        /// changes position or status.
        /// </summary>
        protected virtual void OnValuePlayFirstChanged(object sender, EventArgs e)
        {
            if (this.ValuePlayFirstChanged != null)
            {
                this.ValuePlayFirstChanged(sender, e);
            }
        }

        /// <summary>
        /// デザイナからのズーム状態変更イベントです。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("ズーム状態が変わった時に発生します。")
        ]
        public event EventHandler ChangeZoomState = null;
        /// <summary>
        /// Forwarded from playMovie_ChangeZoomState inside a catch-all, so an exception in a host
        /// handler is logged and shown instead of escaping into the player.
        /// </summary>
        protected virtual void OnChangeZoomState(object sender, EventArgs e)
        {
            if (this.ChangeZoomState != null)
            {
                this.ChangeZoomState(sender, e);
            }
        }

        /// <summary>
        /// デザイナからの前トリップのイベントです。<br />
        /// </summary>
        [
          Browsable(true),
          Category("QTENカスタム"),
          Description("前のトリップボタンが押下された時に発生します。")
        ]
        public event EventHandler PrevTrip = null;
        /// <summary>
        /// Raised only by btnMovieFirst. The host decides what the previous item is; this control
        /// only enables the button from isPrevTrip.
        /// </summary>
        protected virtual void OnPrevTrip(object sender, EventArgs e)
        {
            if (this.PrevTrip != null)
            {
                this.PrevTrip(sender, e);
            }
        }

        /// <summary>
        /// デザイナからの次トリップのイベントです。
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("次のトリップボタンが押下された時に発生します。")
        ]
        public event EventHandler NextTrip = null;
        /// <summary>
        /// Raised only by btnMovieLast, which UpdateConsoleButtons enables from isNextTrip.
        /// </summary>
        protected virtual void OnNextTrip(object sender, EventArgs e)
        {
            if (this.NextTrip != null)
            {
                this.NextTrip(sender, e);
            }
        }

        /// <summary>
        /// デザイナから再生ファイルなしのイベントです。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("再生ファイルが存在しない時に発生します。")
        ]
        public event EventHandler PlayMoveNotFound = null;
        /// <summary>
        /// Passed through from the player when it reports a missing data file. This control takes
        /// no action of its own.
        /// </summary>
        protected virtual void OnPlayMoveNotFound(object sender, EventArgs e)
        {
            if (this.PlayMoveNotFound != null)
            {
                this.PlayMoveNotFound(sender, e);
            }
        }

        /// <summary>
        /// 映像再生領域クリックイベントです。<br />
        /// </summary>
        [
           Browsable(true),
           Category("QTENカスタム"),
           Description("映像再生領域がクリックされた時に発生します。")
        ]
        public event EventHandler ClickPlayMoveArea = null;
        /// <summary>
        /// Passed through from the player's click on the display area, without a try/catch.
        /// </summary>
        protected virtual void OnClickPlayMoveArea(object sender, EventArgs e)
        {
            if (this.ClickPlayMoveArea != null)
            {
                this.ClickPlayMoveArea(sender, e);
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 標準のコンストラクタです。
        /// </summary>
        public PlayMoviePanel()
        {
            // Only builds the child controls and wires their events. Fonts and the first button
            // refresh wait for OnLoad, and no content exists until SetContents is called.
            InitializeComponent();
        }

        #endregion

        #region オーバーライド

        /// <summary>初回処理</summary>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs first, so Load subscribers run before the labels' fonts are
            // replaced.
            base.OnLoad(e);
            this.lblDiffSec.Font = FontUtil.GetFontEurostile(13);
            this.lblPlaySpeedSlow.Font = FontUtil.GetFontEurostile(8);
            this.lblPlaySpeedFast.Font = FontUtil.GetFontEurostile(8);
            this.lblPlaySpeedRate.Font = FontUtil.GetFontEurostile(9);
            // At this point the player status is whatever it reports before any SetContents call.
            // UpdateConsoleButtons leaves everything as is for Unknown and disables the transport
            // controls for None.
            UpdateConsoleButtons();
        }

        #endregion

        #region コントロールのイベント処理（公開 再生関連）

        /// <summary>ズーム状態変更イベント処理</summary>
        private void playMovie_ChangeZoomState(object sender, EventArgs e)
        {
            // Every handler with this catch block logs the message as a warning, logs the full
            // exception at debug level, and shows it in a modal box owned by this control. A
            // failure therefore ends the handler without propagating into the child control that
            // raised the event.
            try
            {
                OnChangeZoomState(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>再生状態変更イベント処理</summary>
        private void playMovie_ChangePlayState(object sender, EventArgs e)
        {
            try
            {
                // Buttons are refreshed before the host is notified, so ChangePlayState handlers
                // see the updated Play/Pause visibility and enablement.
                UpdateConsoleButtons();
                OnChangePlayState(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>再生時間変更イベント処理</summary>
        private void playMovie_ChangeCurrentPosition(object sender, int sumFrameTimeSpan)
        {
            try
            {
                // While the user drags the thumb, playback reports are ignored so the thumb stays
                // under the cursor instead of snapping back to the playing position.
                if (this.isMouseDown)
                {
                    return;
                }
                // Another handler is already updating the seek bar or the player. Skipping here
                // keeps this handler and trcPlayMovie_ValueChanged from re-entering each other.
                if (this.isProcessing)
                {
                    return;
                }
                // The flag is set before the seek bar is written. A ValueChanged raised by that
                // write then finds it and skips its own SelectPlay, so the player is not sent back
                // to the position it just reported.
                this.isProcessing = true;

                trcPlayMovie.Value = sumFrameTimeSpan;
                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                // Reported as a non-user change. A new EventArgs is created because this handler
                // receives a frame position, not event args.
                OnValueChanged(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            // The reset sits after the try/catch, so a caught exception cannot leave the flag set.
            // The early returns above never set it, so they leave it to whichever handler owns it.
            this.isProcessing = false;
        }

        /// <summary>再生クリックイベント(ズームボタン押下用)</summary>
        private void playMovie_ClickPlayMoveArea(object sender, EventArgs e)
        {
            OnClickPlayMoveArea(sender, e);
        }

        #endregion

        #region コントロールのイベント処理（公開 トラックバー）

        /// <summary>プレイバートラックバー値変更イベント処理</summary>
        private void trcPlayMovie_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The end check comes before the re-entry guard, so reaching EndValue pauses
                // playback even when the change came from a guarded handler. For example, with
                // EndValue 60000 a value of 60000 or more pauses.
                if (valueInfo.EndValue <= trcPlayMovie.Value)
                {
                    playMovie.Pause();
                }

                if (this.isProcessing)
                {
                    return;
                }
                this.isProcessing = true;

                // The player is sent to the new value but keeps its current status, so a video
                // that is playing continues from the new spot.
                playMovie.SelectPlay(playMovie.PlayStatus, Value);
                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                // IsMouseCapture covers presses on the track outside the thumb. In that case
                // isMouseDown stays false, because trcPlayMovie_MouseDown arms a drag only over
                // the thumb rectangle.
                if (this.isMouseDown || this.trcPlayMovie.IsMouseCapture)
                {
                    OnUserValueChanged(sender, e);
                }
                else
                {
                    OnValueChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            this.isProcessing = false;
        }

        /// <summary>プレイバートラックバーピクチャーインデックス変更イベント処理</summary>
        private void trcPlayMovie_PictureDataIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Forwards the seek bar's chapter-index change as IndexChanged inside the common
                // catch-all.
                OnIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>プレイバートラックバーマウスダウンイベント処理</summary>
        private void trcPlayMovie_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag is armed only for a left press on the thumb of an enabled bar, and only
                // once. A second MouseDown during a drag keeps the status saved by the first.
                if (!trcPlayMovie.Enabled || e.Button != MouseButtons.Left || !trcPlayMovie.IsCursorToThumbMoveRectangle() || this.isMouseDown)
                {
                    return;
                }
                // The status from before the drag is kept, so MouseUp can resume playing if the
                // video was playing when the drag began.
                this.statusBeforeDrag = playMovie.PlayStatus;
                this.isMouseDown = true;
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>プレイバートラックバーマウスムーブイベント処理</summary>
        private void trcPlayMovie_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Only an armed drag matters here. Plain hovering or presses off the thumb return
                // at once.
                if (!this.isMouseDown)
                {
                    return;
                }
                if (this.isProcessing)
                {
                    return;
                }
                this.isProcessing = true;

                // During a drag the player is held still: stopped at or below the minimum, paused
                // elsewhere. The seeking itself happens in trcPlayMovie_ValueChanged as the thumb
                // moves.
                if (Value <= trcPlayMovie.MinValue)
                {
                    playMovie.Stop();
                }
                else
                {
                    playMovie.Pause();
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>プレイバートラックバーマウスアップイベント処理</summary>
        private void trcPlayMovie_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (!this.isMouseDown)
                {
                    return;
                }
                // The drag flag is cleared before the re-entry check, so a release that arrives
                // during another handler still ends the drag and lets playback reports move the
                // thumb again.
                this.isMouseDown = false;
                if (this.isProcessing)
                {
                    return;
                }
                this.isProcessing = true;

                // Final status after the drag. Playing before the drag resumes Play, unless
                // released at or past EndValue, which gives Pause. Otherwise, at or below the
                // minimum gives Stop and anywhere else gives Pause. For example, with EndValue
                // 90000, playing and released at 95000 gives Pause, and paused and released at
                // 40000 stays Pause.
                CommonConst.PlayStatus afterPlayStatus = this.statusBeforeDrag;
                if (afterPlayStatus == CommonConst.PlayStatus.Play)
                {
                    if (Value >= valueInfo.EndValue)
                    {
                        afterPlayStatus = CommonConst.PlayStatus.Pause;
                    }
                }
                else if (Value <= trcPlayMovie.MinValue)
                {
                    afterPlayStatus = CommonConst.PlayStatus.Stop;
                }
                else
                {
                    afterPlayStatus = CommonConst.PlayStatus.Pause;
                }
                // One SelectPlay applies both the chosen status and the final thumb position. The
                // host is then told with UserValueChanged.
                playMovie.SelectPlay(afterPlayStatus, Value);
                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                OnUserValueChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        #endregion

        #region コントロールのイベント処理

        /// <summary>明るさ初期化ボタンクリック</summary>
        private void btnGamma_Click(object sender, EventArgs e)
        {
            // Resets brightness to 1.0. trcGamma_ValueChanged then passes the new value on to the
            // player.
            this.trcGamma.Value = 1.0M;
        }

        /// <summary>明るさトラックバー値変更イベント処理</summary>
        private void trcGamma_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The player takes brightness as a double, converted from the slider's decimal.
                playMovie.Gamma = (double)this.trcGamma.Value;
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>ボリュームミュートボタンクリック</summary>
        private void btnVolume_Click(object sender, EventArgs e)
        {
            // Muting saves the slider level, drops the slider to its minimum (which
            // trcVolume_ValueChanged maps to -10000) and disables it. Unmuting restores the saved
            // level and re-enables the slider. Click and DoubleClick are both wired here, so each
            // of them toggles once.
            if (this.isMute)
            {
                this.trcVolume.Value = this.volumeBeforeMute;
                this.btnVolume.Image = Resources.parts_vol;
                this.toolTip.SetToolTip(this.btnVolume, TOOLTIP_BTN_VOLUME);
                this.trcVolume.Enabled = true;
                this.isMute = false;
            }
            else
            {
                this.volumeBeforeMute = this.trcVolume.Value;
                this.trcVolume.Value = this.trcVolume.MinValue;
                this.btnVolume.Image = Resources.parts_vol_off;
                this.toolTip.SetToolTip(this.btnVolume, TOOLTIP_BTN_VOLUME_MUTE);
                this.trcVolume.Enabled = false;
                this.isMute = true;
            }
            // The button's tooltip text has changed, so it is copied again onto the host-supplied
            // tooltip.
            SetOtherToolTip(this);
        }

        /// <summary>ボリュームトラックバー値変更イベント処理</summary>
        private void trcVolume_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The minimum position maps to -10000, a separate floor below the linear range.
                // Every other position maps linearly onto -3000 up to 0.
                if (this.trcVolume.Value == this.trcVolume.MinValue)
                {
                    playMovie.Volume = -10000;
                }
                else
                {
                    // The range above the minimum is divided evenly. For example, with MinValue 0
                    // and MaxValue 16, step = 3000 / (16 - 1) = 200, so position 1 gives -3000,
                    // position 8 gives -1600 and position 16 gives 0.
                    double volumeStep = 3000.0 / (double)(this.trcVolume.MaxValue - (this.trcVolume.MinValue + 1.0M));
                    playMovie.Volume = (int)((double)(this.trcVolume.Value - (this.trcVolume.MinValue + 1.0M)) * volumeStep) + (-3000);
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>再生スピードトラックバー値変更イベント処理</summary>
        private void trcPlaySpeed_ValueChanged(object sender, EventArgs e)
        {
            string rate = "";
            // The decimal position is truncated to an int. The mapping is 0 to 0.5, 2 to 2, 3 to
            // 3, 4 to 5 and 5 to 10; 1 and any other value fall to normal speed 1.0.
            switch ((int)trcPlaySpeed.Value)
            {
                case 0:
                    rate = "０．５倍速";
                    this.playRate = 0.5;
                    break;
                case 2:
                    rate = "２倍速";
                    this.playRate = 2.0;
                    break;
                case 3:
                    rate = "３倍速";
                    this.playRate = 3.0;
                    break;
                case 4:
                    rate = "５倍速";
                    this.playRate = 5.0;
                    break;
                case 5:
                    rate = "１０倍速";
                    this.playRate = 10.0;
                    break;
                default:
                    rate = "標準";
                    this.playRate = 1.0;
                    break;
            }
            lblPlaySpeedRate.Text = rate;
            // The label and the player's SettingRate are set together, so the displayed speed and
            // the actual speed cannot drift apart.
            playMovie.SettingRate = this.playRate;
        }

        /// <summary>前のトリップボタンクリック</summary>
        private void btnMovieFirst_Click(object sender, System.EventArgs e)
        {
            // Only raises PrevTrip; loading the previous item is left to the host.
            OnPrevTrip(sender, e);
        }

        /// <summary>次のトリップボタンクリック</summary>
        private void btnMovieLast_Click(object sender, System.EventArgs e)
        {
            // Only raises NextTrip; the host decides what the next item is.
            OnNextTrip(sender, e);
        }

        /// <summary>再生ボタンクリック</summary>
        private void btnMoviePlay_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Already playing does nothing, which matters because DoubleClick is wired here
                // too. At or past MaxValue, playback restarts from 0 after ValuePlayFirstChanged
                // is raised; otherwise it resumes from the current position.
                if (playMovie.PlayStatus != CommonConst.PlayStatus.Play)
                {
                    if (trcPlayMovie.Value >= trcPlayMovie.MaxValue)
                    {
                        OnValuePlayFirstChanged(sender, e);
                        playMovie.SelectPlay(CommonConst.PlayStatus.Play, 0);
                    }
                    else
                    {
                        playMovie.Play();
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>一時停止ボタンクリック</summary>
        private void btnMoviePause_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pausing is applied only while playing, so a click in Stop status does not change
                // it to Pause.
                if (playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                {
                    playMovie.Pause();
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>停止ボタンクリック</summary>
        private void btnMovieStop_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Does nothing when already stopped. Otherwise listeners are told through
                // ValuePlayFirstChanged before the player stops.
                if (playMovie.PlayStatus != CommonConst.PlayStatus.Stop)
                {
                    OnValuePlayFirstChanged(sender, e);
                    playMovie.Stop();
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        #region コマ戻し

        /// <summary>コマ戻しボタンKeyDown</summary>
        private void btnMovieKomaBack_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Hold-to-repeat. The first step runs immediately, the timer waits the longer
                // KOMA_START_INTERVAL (200 ms), and each tick then shortens the interval to one
                // frame step. The Enabled check keeps keyboard auto-repeat from restarting the
                // timer. The step runs only while the button has focus.
                if (btnMovieKomaBack.Focused == true)
                {
                    if (timerKomaBack.Enabled == false)
                    {
                        if (e.KeyCode == Keys.Enter || // Enter
                             e.KeyCode == Keys.Space)   // Space
                        {
                            timerKomaBack_Tick(sender, e);
                            timerKomaBack.Interval = KOMA_START_INTERVAL;
                            timerKomaBack.Start();
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>コマ戻しボタンMouseDown</summary>
        private void btnMovieKomaBack_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left press is treated as Enter, so mouse and keyboard share one path. A right
            // press while the left button is still held ends the repeat the same way a release
            // would.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaBack_KeyDown(sender, new KeyEventArgs(Keys.Enter));
            }
            else if (e.Button == MouseButtons.Right)
            {
                if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
                {
                    btnMovieKomaBack_KeyUp(sender, new KeyEventArgs(Keys.Enter));
                }
            }
        }

        #endregion

        #region コマ送り

        /// <summary>コマ送りボタンKeyDown</summary>
        private void btnMovieKomaGo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Same hold-to-repeat pattern as frame back: an immediate step, then repeats after
                // 200 ms, then repeats at the frame-step interval.
                if (btnMovieKomaGo.Focused == true)
                {
                    if (timerKomaGo.Enabled == false)
                    {
                        if (e.KeyCode == Keys.Enter || // Enter
                             e.KeyCode == Keys.Space)   // Space
                        {
                            timerKomaGo_Tick(sender, e);
                            timerKomaGo.Interval = KOMA_START_INTERVAL;
                            timerKomaGo.Start();
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>コマ送りボタンMouseDown</summary>
        private void btnMovieKomaGo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left press starts stepping through the key path. A right press made while the left
            // button is down stops it.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaGo_KeyDown(sender, new KeyEventArgs(Keys.Enter));
            }
            else if (e.Button == MouseButtons.Right)
            {
                if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
                {
                    btnMovieKomaGo_KeyUp(sender, new KeyEventArgs(Keys.Enter));
                }
            }
        }

        #endregion

        #region コマ戻し

        /// <summary>コマ戻しタイマーTick</summary>
        private void timerKomaBack_Tick(object sender, EventArgs e)
        {
            try
            {
                // A disabled button stops the timer. UpdateConsoleButtons disables frame back once
                // the value is no longer above StartValue, which is how a held press ends at the
                // beginning.
                if (btnMovieKomaBack.Enabled == false)
                {
                    // 無効
                    timerKomaBack.Stop();
                    return;
                }

                // The step defaults to KOMA_INTERVAL (35) when AvgFrameRate is zero or negative.
                // Otherwise it is Ceiling(100000 / AvgFrameRate); for example, 2997 gives 34.
                int nextInterval = KOMA_INTERVAL;
                if (playMovie.AvgFrameRate > 0)
                {
                    nextInterval = (int)Math.Ceiling(100000.0 / playMovie.AvgFrameRate);
                }

                // One step back from the current bar value, using the same number as the value
                // step and the next timer interval.
                int setVal = Value - nextInterval;
                // Strictly above the minimum, the player pauses at the new value. Otherwise it is
                // sent the Stop status with that value; for example, Value 20 and step 34 give
                // -14, sent as Stop.
                if (setVal > this.trcPlayMovie.MinValue)
                {
                    playMovie.SelectPlay(CommonConst.PlayStatus.Pause, setVal);
                }
                else
                {
                    playMovie.SelectPlay(CommonConst.PlayStatus.Stop, setVal);
                }

                // Later repeats come one step apart, replacing the 200 ms first delay set in
                // KeyDown.
                timerKomaBack.Interval = nextInterval;
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        #region コマ送り

        /// <summary>コマ送りタイマーTick</summary>
        private void timerKomaGo_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer stops once forward stepping is disabled. UpdateConsoleButtons does
                // this when the value reaches EndValue.
                if (btnMovieKomaGo.Enabled == false)
                {
                    // 無効
                    timerKomaGo.Stop();
                    return;
                }

                // The step size comes from the same formula as frame back: 35 by default, or
                // Ceiling(100000 / AvgFrameRate) when the rate is positive.
                int nextInterval = KOMA_INTERVAL;
                if (playMovie.AvgFrameRate > 0)
                {
                    nextInterval = (int)Math.Ceiling(100000.0 / playMovie.AvgFrameRate);
                }

                // While playing, the first step only pauses in place. Later ticks advance, because
                // the status is no longer Play.
                if (playMovie.PlayStatus == CommonConst.PlayStatus.Play) // 再生中か
                {
                    playMovie.Pause();
                }
                else
                {
                    // 一時停止中に
                    int nextValue = Math.Min(Value + nextInterval, (int)trcPlayMovie.MaxValue);
                    // Forward steps are capped at the bar's MaxValue. For example, Value 89980,
                    // step 34 and MaxValue 90000 give 90000.
                    playMovie.SelectPlay(CommonConst.PlayStatus.Pause, nextValue);
                }

                // Later repeats come one step apart, replacing the initial 200 ms delay.
                timerKomaGo.Interval = nextInterval;
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }


        #endregion

        #region コマ戻し

        /// <summary>コマ戻しボタンKeyUp</summary>
        private void btnMovieKomaBack_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing Enter or Space ends the hold-to-repeat started in KeyDown. The mouse path
            // reaches here by passing a synthetic Enter.
            if (e.KeyCode == Keys.Enter || // Enter
                e.KeyCode == Keys.Space)   // Space
            {
                timerKomaBack.Stop();
                e.Handled = true;
            }
        }

        /// <summary>コマ戻しボタンMouseUp</summary>
        private void btnMovieKomaBack_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the left button ends stepping here. A right press during the hold is handled in
            // MouseDown instead.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaBack_KeyUp(sender, new KeyEventArgs(Keys.Enter));
            }
        }

        #endregion

        #region コマ送り

        /// <summary>コマ送りボタンKeyUp</summary>
        private void btnMovieKomaGo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ends forward repeat. Synthetic Enter events from the mouse handlers arrive here as
            // well.
            if (e.KeyCode == Keys.Enter || // Enter
                e.KeyCode == Keys.Space)   // Space
            {
                timerKomaGo.Stop();
                e.Handled = true;
            }
        }

        /// <summary>コマ送りボタンMouseUp</summary>
        private void btnMovieKomaGo_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Releasing the left button stops the frame-forward timer through the key-up path.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaGo_KeyUp(sender, new KeyEventArgs(Keys.Enter));
            }
        }

        #endregion

        /// <summary>チャプタ送戻しボタンクリック</summary>
        private void btnMovieRewind_Click(object sender, System.EventArgs e)
        {
            try
            {
                int nextSec = 0;
                // Targets offset 0 of the previous chapter. When already at index 0, the click
                // does nothing.
                int nextIndex = valueInfo.CurrentIndex - 1;
                if (nextIndex < 0)
                {
                    return;
                }

                // Skipped when another handler is mid-update. The flag then blocks the seek bar's
                // own ValueChanged from seeking while the jump is applied.
                if (this.isProcessing)
                {
                    return;
                }
                this.isProcessing = true;


                CommonConst.PlayStatus playStatus = playMovie.PlayStatus;
                // A player that is not playing is sent Stop rather than keeping Pause, so a
                // chapter jump while paused ends in the stopped status.
                if (playMovie.PlayStatus != CommonConst.PlayStatus.Play)
                {
                    playStatus = CommonConst.PlayStatus.Stop;
                }
                // The thumb is set from the chapter index and second offset. SelectPlay then seeks
                // the player once, using the resulting Value.
                this.trcPlayMovie.SetTrackBarValue(nextIndex, nextSec);
                playMovie.SelectPlay(playStatus, Value);
                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                OnUserValueChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            this.isProcessing = false;
        }

        /// <summary>チャプタ送ボタンクリック</summary>
        private void btnMovieForward_Click(object sender, System.EventArgs e)
        {
            try
            {
                int nextSec = 0;
                // Targets offset 0 of the next chapter, bounded by valueInfo.MaxIndex. Past it,
                // the click does nothing.
                int nextIndex = valueInfo.CurrentIndex + 1;
                if (nextIndex > valueInfo.MaxIndex)
                {
                    return;
                }

                if (this.isProcessing)
                {
                    return;
                }
                this.isProcessing = true;


                // The status rule is the same as for rewind: keep Play when playing, otherwise
                // send Stop.
                CommonConst.PlayStatus playStatus = playMovie.PlayStatus;
                if (playMovie.PlayStatus != CommonConst.PlayStatus.Play)
                {
                    playStatus = CommonConst.PlayStatus.Stop;
                }
                // The thumb moves first, so that the Value read by SelectPlay is the start of the
                // target chapter.
                this.trcPlayMovie.SetTrackBarValue(nextIndex, nextSec);
                playMovie.SelectPlay(playStatus, Value);
                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                OnUserValueChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                MessageBox.Show(this, ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        #endregion

        #region コントロールのイベント処理

        /// <summary>コントロールパネルサイズ変更イベント</summary>
        private void pnlConsole_Resize(object sender, EventArgs e)
        {
            // Centres the button panel horizontally. For example, console width 800 and panel
            // width 570 give X = 115; a console narrower than 570 gives a negative X, so both
            // edges clip evenly.
            Point pt = this.pnlButton.Location;
            pt.X = (this.pnlConsole.Width - this.pnlButton.Width) / 2;
            this.pnlButton.Location = pt;
        }

        /// <summary>データファイルなし通知イベント</summary>
        private void playMovie_PlayMoveNotFound(object sender, EventArgs e)
        {
            // Forwards the player's missing-file notice without a try/catch.
            OnPlayMoveNotFound(sender, e);
        }

        #endregion

        #region パブリックメソッド（再生関連）

        /// <summary>デバック用ToString</summary>
        public override string ToString()
        {
            // The text comes from the seek bar's own ToString.
            return trcPlayMovie.ToString();
        }

        /// <summary>再生する（ボタン操作は使わない）</summary>
        public void Play()
        {
            // Calls the player directly, without the restart-from-0 handling or the
            // ValuePlayFirstChanged event of the play button.
            playMovie.Play();
        }

        /// <summary>一時停止する（ボタン操作は使わない）</summary>
        public void Pause()
        {
            // Pauses whatever the status is; the button handler, by contrast, pauses only while
            // playing.
            playMovie.Pause();
        }

        /// <summary>停止する（ボタン操作は使わない）</summary>
        public void Stop()
        {
            // Stops the player without raising ValuePlayFirstChanged, unlike the stop button.
            playMovie.Stop();
        }



        /// <summary>＋マークが押し込まれているか</summary>
        public bool IsZoom()
        {
            // Reports the player's zoom toggle state.
            return playMovie.IsZoom();
        }

        /// <summary>映像の表示位置を変えるズーム量</summary>
        public void ChangeScale(double scale)
        {
            // The scale is passed unchanged to the player.
            playMovie.ChangeScale(scale);
        }

        /// <summary>映像の表示位置を変えるズーム量リセット</summary>
        public void ResetScale()
        {
            // Resets the player's zoom scale.
            playMovie.ResetScale();
        }

        /// <summary>フルスクリーン状態にする（ボタン操作は使わない）</summary>
        public void ShowFullScreen()
        {
            // Full-screen display is handled entirely by the player.
            playMovie.ShowFullScreen();
        }

        #endregion

        #region パブリックメソッド

        #region コンテンツの再描画を行うため一旦クリアしてデータ再設定

        /// <summary>プレイ時間設定</summary>
        public void SetContents(CardData cardData, List<ChapterData> list, int sumTimeSpan)
        {
            // A new value model is built from the chapter list and positioned at sumTimeSpan. The
            // same instance goes to the player and the seek bar before the label and buttons are
            // refreshed, because those read valueInfo.
            this.cardData = cardData;

            // 登録
            valueInfo = new PlayMovieValueInfo(list);
            valueInfo.CurrentValue = sumTimeSpan;

            playMovie.SetContents(valueInfo);
            trcPlayMovie.SetContents(valueInfo);
            UpdateDiffSecLabel();
            UpdateConsoleButtons();
        }

        /// <summary>プレイ時間設定</summary>
        public void SetContents(CardData cardData, MoveProtectInfo info)
        {
            // Builds the model from card data and protect info, and starts at its StartValue
            // rather than a caller-given position.
            this.cardData = cardData;

            // 登録
            valueInfo = new PlayMovieValueInfo(cardData, info);
            valueInfo.CurrentValue = valueInfo.StartValue;

            playMovie.SetContents(valueInfo);
            trcPlayMovie.SetContents(valueInfo);
            UpdateDiffSecLabel();
            UpdateConsoleButtons();
        }

        /// <summary>デバイスクリアしてデータ再設定</summary>
        public void ClearContents()
        {
            // Shorthand that passes true to the player's ClearContents.
            ClearContents(true);
        }

        /// <summary>デバイスクリアしてデータ再設定</summary>
        public void ClearContents(bool isLoadVisible)
        {
            // Drops the card data and installs an empty model. Clearing SelectFrame also clears
            // the player's IsRec and refreshes the buttons before the seek bar receives the empty
            // model.
            this.cardData = null;
            valueInfo = new PlayMovieValueInfo();

            // The flag is passed to the player unchanged.
            playMovie.ClearContents(isLoadVisible);
            SelectFrame = false;
            trcPlayMovie.SetContents(valueInfo);
            UpdateDiffSecLabel();
            UpdateConsoleButtons();
        }
       
        #endregion

        #region ストップウォッチデータ処理

        /// <summary>ストップウォッチのボタン状態表示/非表示設定処理</summary>
        public void SetStopWatchData(StopWatchStatus status, int startSumFrameTimeSpan, List<int> lapSumFrameTimeSpanList, int stopSumFrameTimeSpan, int lastLapSumFrameTimeSpan)
        {
            //トラックバーにマーキングを行う。
            this.trcPlayMovie.SetStopWatchData(status, startSumFrameTimeSpan, lapSumFrameTimeSpanList, stopSumFrameTimeSpan, lastLapSumFrameTimeSpan);
            //コントローラの状態を変更
            UpdateConsoleButtons();
        }

        #endregion

        #region 画像保存用

        /// <summary>オリジナルのImageクラス</summary>
        public Bitmap GetCurrentOrgImage()
        {
            // Returns the player's current frame image unchanged.
            return playMovie.GetCurrentOrgImage();
        }

        #endregion
          
        #endregion

        /// <summary>コンソールボタンを更新</summary>
        private void UpdateConsoleButtons()
        {
            // Unknown returns before any change, including the brightness check at the end. None
            // shows Play but disables the seek bar and every transport and navigation button.
            switch (playMovie.PlayStatus)
            {
                case CommonConst.PlayStatus.Unknown:        // 再生状態不明”
                    return;
                case CommonConst.PlayStatus.None:          // 何も設定されていない”
                    {
                        this.btnMoviePlay.Visible = true;
                        this.btnMoviePause.Visible = false;
                        this.trcPlayMovie.Enabled = false;
                        this.btnMoviePlay.Enabled = false;
                        this.btnMoviePause.Enabled = false;
                        this.btnMovieStop.Enabled = false;
                        this.btnMovieKomaBack.Enabled = false;
                        this.btnMovieKomaGo.Enabled = false;
                        this.btnMovieRewind.Enabled = false;
                        this.btnMovieForward.Enabled = false;
                        this.btnMovieFirst.Enabled = false;
                        this.btnMovieLast.Enabled = false;

                    }
                    return;
                default:
                    {
                        // Play and Pause occupy the same spot and only one is visible at a time.
                        // If the hidden one had focus, focus moves to the one now shown, so
                        // keyboard use continues.
                        if (playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                        {
                            // 再生中”
                            bool hadFocus = this.btnMoviePlay.Focused;
                            this.btnMoviePlay.Visible = false;
                            this.btnMoviePause.Visible = true;
                            if (hadFocus)
                            {
                                this.btnMoviePause.Select();
                            }
                        }
                        else
                        {
                            // 停止、一時停止”
                            bool hadFocus = this.btnMoviePause.Focused;
                            this.btnMoviePlay.Visible = true;
                            this.btnMoviePause.Visible = false;
                            if (hadFocus)
                            {
                                this.btnMoviePlay.Select();
                            }
                        }

                        // Both positions are read once here. Every enable rule below compares them
                        // against the bounds held in valueInfo.
                        int currIndex = valueInfo.CurrentIndex;
                        int currentValue = Convert.ToInt32(trcPlayMovie.Value);

                        trcPlayMovie.Enabled = true;
                        // Play is enabled before EndValue. At or past it, Play stays enabled only
                        // when MaxValue is at or below EndValue, where the play button restarts
                        // from 0. For example, with MaxValue 90000 and EndValue 60000, Play is
                        // disabled at 60000.
                        if (currentValue < valueInfo.EndValue)
                        {
                            this.btnMoviePlay.Enabled = true;
                        }
                        else
                        {
                            if (valueInfo.MaxValue <= valueInfo.EndValue)
                            {
                                // 終わりまで来ていたら再生有効
                                this.btnMoviePlay.Enabled = true;
                            }
                            else
                            {
                                this.btnMoviePlay.Enabled = false;
                            }
                        }
                        this.btnMoviePause.Enabled = true;
                        // Stop is pointless when already stopped, so it is disabled only in Stop
                        // status.
                        if (playMovie.PlayStatus == CommonConst.PlayStatus.Stop)
                        {
                            this.btnMovieStop.Enabled = false;
                        }
                        else
                        {
                            this.btnMovieStop.Enabled = true;
                        }

                        // Frame back needs a value above StartValue, and frame forward needs one
                        // below EndValue. Disabling them also ends a held repeat, because the
                        // timer ticks check Enabled.
                        if (currentValue > valueInfo.StartValue)
                        {
                            this.btnMovieKomaBack.Enabled = true;
                        }
                        else
                        {
                            this.btnMovieKomaBack.Enabled = false;
                        }

                        if (currentValue < valueInfo.EndValue)
                        {
                            this.btnMovieKomaGo.Enabled = true;
                        }
                        else
                        {
                            this.btnMovieKomaGo.Enabled = false;
                        }

                        // Chapter jumps exist only for the Movie play type, bounded by
                        // StartFrameIndex and EndFrameIndex. Other types disable both buttons.
                        if (valueInfo.PlayType == CommonConst.PlayType.Movie)
                        {
                            if (currIndex > valueInfo.StartFrameIndex)
                            {
                                this.btnMovieRewind.Enabled = true;
                            }
                            else
                            {
                                this.btnMovieRewind.Enabled = false;
                            }

                            if (currIndex < valueInfo.EndFrameIndex)
                            {
                                this.btnMovieForward.Enabled = true;
                            }
                            else
                            {
                                this.btnMovieForward.Enabled = false;
                            }
                        }
                        else
                        {
                            this.btnMovieRewind.Enabled = false;
                            this.btnMovieForward.Enabled = false;
                        }

                        // Previous and next trip follow the flags set by the host through
                        // IsPrevTrip and IsNextTrip.
                        this.btnMovieFirst.Enabled = isPrevTrip;
                        this.btnMovieLast.Enabled = isNextTrip;
                        // toolTipの値取得時、Selectタブ再表示時に問題が発生するので対策
                        switch (this.valueInfo.PlayType)
                        {
                            // The tooltips are rewritten only when the first button's text
                            // differs. Repeated refreshes then neither reset a visible tooltip nor
                            // walk the control tree again through SetOtherToolTip.
                            case CommonConst.PlayType.Event:
                                if (this.toolTip.GetToolTip(this.btnMovieFirst) != TOOLTIP_MOVIE_FIRST_EVENT)
                                {
                                    this.toolTip.SetToolTip(this.btnMovieFirst, TOOLTIP_MOVIE_FIRST_EVENT);
                                    this.toolTip.SetToolTip(this.btnMovieLast, TOOLTIP_MOVIE_LAST_EVENT);
                                    SetOtherToolTip(this);
                                }
                                break;
                            default:
                                if (this.toolTip.GetToolTip(this.btnMovieFirst) != TOOLTIP_MOVIE_FIRST_TRIP)
                                {
                                    this.toolTip.SetToolTip(this.btnMovieFirst, TOOLTIP_MOVIE_FIRST_TRIP);
                                    this.toolTip.SetToolTip(this.btnMovieLast, TOOLTIP_MOVIE_LAST_TRIP);
                                    SetOtherToolTip(this);
                                }
                                break;

                        }
                    }
                    break;
            }

            // Brightness controls follow the player's support flag in every status except Unknown.
            if (playMovie.IsBrightnessSupport)
            {
                this.btnGamma.Enabled = true;
                this.trcGamma.Enabled = true;
            }
            else
            {
                this.btnGamma.Enabled = false;
                this.trcGamma.Enabled = false;
            }
        }

        /// <summary>経過時間ラベル情報更新</summary>
        private void UpdateDiffSecLabel()
        {
            // Only Event playback with a status other than None shows an offset. Other play types
            // leave the text empty, and None shows the zero text.
            string diff = "";
            // The Event branch calls cardData.GetEventFrame with the first chapter, so it relies
            // on card data and a chapter list having been supplied through SetContents.
            if (playMovie.PlayStatus != CommonConst.PlayStatus.None)
            {
                switch (valueInfo.PlayType)
                {
                    case CommonConst.PlayType.Event:
                        // 時間表示
                        int frame = this.cardData.GetEventFrame(this.ProtectInfo, ChapterDataList[0]);
                        // Seconds from the event frame. For example, Value 12500 and frame 10000
                        // give 2.5, shown as "+02.5"; Value 9000 gives -1.0, shown as "- 01.0".
                        // Any value that rounds to 0.0 at one decimal, such as 0.04 or -0.04,
                        // shows the zero text.
                        double sec = (Value - frame) / 1000.0;
                        if (Math.Abs(sec).ToString("0.0") == "0.0")
                        {
                            diff = "±00.0";
                        }
                        else if (sec > 0.0)
                        {
                            diff = sec.ToString("+00.0");
                        }
                        else if (sec < 0.0)
                        {
                            diff = Math.Abs(sec).ToString("- 00.0");
                        }
                        break;
                }
            }
            else
            {
                diff = "±00.0";
            }
            lblDiffSec.Text = diff;
            // Refresh repaints immediately instead of waiting for the next paint message.
            lblDiffSec.Refresh();
        }

        // ToolTip用変数
        private ToolTip otherTooltip = null;

        /// <summary>
        /// 画面上にあるすべてのコントロールにToolTipのプロパティを適用する(AutoPopDelayが適用されない問題対策)
        /// </summary>
        /// <param name="ctrl">親コントロール</param>
        private void SetOtherToolTip(Control ctrl)
        {
            // Nothing is copied until a host tooltip has been supplied through OtherTooltip.
            if (otherTooltip == null)
            {
                return;
            }

            // Only nonempty texts are copied. Controls without a text here are left untouched on
            // otherTooltip.
            string s = this.toolTip.GetToolTip(ctrl);
            if (!string.IsNullOrEmpty(s))
            {
                otherTooltip.SetToolTip(ctrl, s);
            }

            // Recurses through every child, so nested panels such as the button panel are covered.
            foreach (Control child in ctrl.Controls)
            {
                SetOtherToolTip(child);
            }
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The player whose PlayStatus drives every console decision. Its state, position, zoom,
        /// missing-file and click events are forwarded from here.
        /// </summary>
        private PlayMovieControl playMovie;
        private CustomPanel pnlConsole;
        private System.Windows.Forms.Panel pnlButton;
        private ImageTrackBar trcGamma;
        private PictureButton btnVolume;
        private PictureButton btnGamma;
        private PictureButton btnMoviePlay;
        private ImageTrackBar trcVolume;
        private PictureButton btnMovieKomaGo;
        private PictureButton btnMovieFirst;
        private PictureButton btnMovieKomaBack;
        private PictureButton btnMovieLast;
        private PictureButton btnMovieStop;
        private PictureButton btnMoviePause;
        private CustomLabel lblDiffSec;
        private PictureButton btnMovieForward;
        private PictureButton btnMovieRewind;
        /// <summary>
        /// The seek bar is both display and input. It is written by playback reports and read by
        /// every seek, with the two directions kept apart by isProcessing.
        /// </summary>
        private PlayTrackBar trcPlayMovie;
        /// <summary>
        /// Hold-to-repeat timers for frame stepping. Their Tick handlers are also called directly
        /// for the first step.
        /// </summary>
        private System.Windows.Forms.Timer timerKomaGo;
        private System.Windows.Forms.Timer timerKomaBack;
        /// <summary>
        /// Holds this panel's tooltip texts. SetOtherToolTip copies them onto the host-supplied
        /// tooltip.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlDiffSecBack;
        /// <summary>
        /// Speed selector. Its integer positions are mapped to playback rates in
        /// trcPlaySpeed_ValueChanged.
        /// </summary>
        private ImageTrackBar trcPlaySpeed;
        private CustomLabel lblPlaySpeedFast;
        private CustomLabel lblPlaySpeedSlow;
        private CustomLabel lblPlaySpeedRate;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases the timers and tooltip created with it. Child
            // controls are disposed by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayMoviePanel));
            this.timerKomaGo = new System.Windows.Forms.Timer(this.components);
            this.timerKomaBack = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.trcPlaySpeed = new SportsDriveRecorder.Controls.ImageTrackBar();
            this.trcGamma = new SportsDriveRecorder.Controls.ImageTrackBar();
            this.btnVolume = new SportsDriveRecorder.Controls.PictureButton();
            this.btnGamma = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMoviePlay = new SportsDriveRecorder.Controls.PictureButton();
            this.trcVolume = new SportsDriveRecorder.Controls.ImageTrackBar();
            this.btnMovieKomaGo = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieFirst = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieKomaBack = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieLast = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieStop = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMoviePause = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieForward = new SportsDriveRecorder.Controls.PictureButton();
            this.btnMovieRewind = new SportsDriveRecorder.Controls.PictureButton();
            this.playMovie = new SportsDriveRecorder.Controls.PlayMovieControl();
            this.pnlConsole = new SportsDriveRecorder.Controls.CustomPanel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.lblPlaySpeedRate = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblPlaySpeedFast = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblPlaySpeedSlow = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlDiffSecBack = new System.Windows.Forms.Panel();
            this.lblDiffSec = new SportsDriveRecorder.Controls.CustomLabel();
            this.trcPlayMovie = new SportsDriveRecorder.Controls.PlayTrackBar();
            this.pnlConsole.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlDiffSecBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerKomaGo
            // 
            this.timerKomaGo.Tick += new System.EventHandler(this.timerKomaGo_Tick);
            // 
            // timerKomaBack
            // 
            this.timerKomaBack.Tick += new System.EventHandler(this.timerKomaBack_Tick);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // trcPlaySpeed
            // 
            this.trcPlaySpeed.BackColor = System.Drawing.Color.Transparent;
            this.trcPlaySpeed.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcPlaySpeed.Location = new System.Drawing.Point(267, 42);
            this.trcPlaySpeed.MarginLeftWidth = 2;
            this.trcPlaySpeed.MarginRightWidth = 2;
            this.trcPlaySpeed.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.trcPlaySpeed.Name = "trcPlaySpeed";
            this.trcPlaySpeed.Size = new System.Drawing.Size(79, 10);
            this.trcPlaySpeed.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcPlaySpeed.SlideLocationY = 2;
            this.trcPlaySpeed.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcPlaySpeed.TabIndex = 7;
            this.trcPlaySpeed.TabStop = false;
            this.trcPlaySpeed.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcPlaySpeed.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcPlaySpeed, "再生速度");
            this.trcPlaySpeed.TooltipVisible = false;
            this.trcPlaySpeed.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trcPlaySpeed.ValueChanged += new System.EventHandler(this.trcPlaySpeed_ValueChanged);
            // 
            // trcGamma
            // 
            this.trcGamma.BackColor = System.Drawing.Color.Transparent;
            this.trcGamma.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcGamma.DecimalPlaces = 1;
            this.trcGamma.Location = new System.Drawing.Point(34, 12);
            this.trcGamma.MarginLeftWidth = 2;
            this.trcGamma.MarginRightWidth = 2;
            this.trcGamma.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.trcGamma.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.trcGamma.Name = "trcGamma";
            this.trcGamma.Size = new System.Drawing.Size(90, 10);
            this.trcGamma.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcGamma.SlideLocationY = 2;
            this.trcGamma.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcGamma.SlidePastImageInactive = global::SportsDriveRecorder.Properties.Resources.trackbar_off;
            this.trcGamma.TabIndex = 1;
            this.trcGamma.TabStop = false;
            this.trcGamma.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcGamma.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcGamma, "明るさ調整");
            this.trcGamma.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trcGamma.ValueChanged += new System.EventHandler(this.trcGamma_ValueChanged);
            // 
            // btnVolume
            // 
            this.btnVolume.Image = global::SportsDriveRecorder.Properties.Resources.parts_vol;
            this.btnVolume.Location = new System.Drawing.Point(450, 12);
            this.btnVolume.Name = "btnVolume";
            this.btnVolume.Size = new System.Drawing.Size(13, 11);
            this.btnVolume.TabIndex = 13;
            this.toolTip.SetToolTip(this.btnVolume, "ミュート");
            this.btnVolume.Click += new System.EventHandler(this.btnVolume_Click);
            this.btnVolume.DoubleClick += new System.EventHandler(this.btnVolume_Click);
            // 
            // btnGamma
            // 
            this.btnGamma.Image = global::SportsDriveRecorder.Properties.Resources.parts_light;
            this.btnGamma.ImageInactive = global::SportsDriveRecorder.Properties.Resources.parts_light_off;
            this.btnGamma.Location = new System.Drawing.Point(16, 12);
            this.btnGamma.Name = "btnGamma";
            this.btnGamma.Size = new System.Drawing.Size(12, 12);
            this.btnGamma.TabIndex = 0;
            this.toolTip.SetToolTip(this.btnGamma, "標準の明るさ");
            this.btnGamma.Click += new System.EventHandler(this.btnGamma_Click);
            // 
            // btnMoviePlay
            // 
            this.btnMoviePlay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMoviePlay.Image = global::SportsDriveRecorder.Properties.Resources.button_play;
            this.btnMoviePlay.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_play_off;
            this.btnMoviePlay.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_play_on;
            this.btnMoviePlay.Location = new System.Drawing.Point(267, 0);
            this.btnMoviePlay.Name = "btnMoviePlay";
            this.btnMoviePlay.Size = new System.Drawing.Size(38, 38);
            this.btnMoviePlay.TabIndex = 4;
            this.toolTip.SetToolTip(this.btnMoviePlay, "再生");
            this.btnMoviePlay.Click += new System.EventHandler(this.btnMoviePlay_Click);
            this.btnMoviePlay.DoubleClick += new System.EventHandler(this.btnMoviePlay_Click);
            // 
            // trcVolume
            // 
            this.trcVolume.BackColor = System.Drawing.Color.Transparent;
            this.trcVolume.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcVolume.Location = new System.Drawing.Point(469, 12);
            this.trcVolume.MarginLeftWidth = 2;
            this.trcVolume.MarginRightWidth = 2;
            this.trcVolume.MaxValue = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.trcVolume.Name = "trcVolume";
            this.trcVolume.Size = new System.Drawing.Size(90, 10);
            this.trcVolume.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcVolume.SlideLocationY = 2;
            this.trcVolume.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcVolume.TabIndex = 14;
            this.trcVolume.TabStop = false;
            this.trcVolume.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcVolume.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcVolume, "音量調整");
            this.trcVolume.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.trcVolume.ValueChanged += new System.EventHandler(this.trcVolume_ValueChanged);
            // 
            // btnMovieKomaGo
            // 
            this.btnMovieKomaGo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMovieKomaGo.Image = global::SportsDriveRecorder.Properties.Resources.button_koma_go;
            this.btnMovieKomaGo.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_koma_go_off;
            this.btnMovieKomaGo.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_koma_go_on;
            this.btnMovieKomaGo.Location = new System.Drawing.Point(403, 4);
            this.btnMovieKomaGo.Name = "btnMovieKomaGo";
            this.btnMovieKomaGo.Size = new System.Drawing.Size(28, 28);
            this.btnMovieKomaGo.TabIndex = 12;
            this.toolTip.SetToolTip(this.btnMovieKomaGo, "コマ送り");
            this.btnMovieKomaGo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaGo_KeyDown);
            this.btnMovieKomaGo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaGo_KeyUp);
            this.btnMovieKomaGo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaGo_MouseDown);
            this.btnMovieKomaGo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaGo_MouseUp);
            // 
            // btnMovieFirst
            // 
            this.btnMovieFirst.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMovieFirst.Image = global::SportsDriveRecorder.Properties.Resources.button_mback;
            this.btnMovieFirst.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_mback_off;
            this.btnMovieFirst.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_mback_on;
            this.btnMovieFirst.Location = new System.Drawing.Point(182, 4);
            this.btnMovieFirst.Name = "btnMovieFirst";
            this.btnMovieFirst.Size = new System.Drawing.Size(28, 28);
            this.btnMovieFirst.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnMovieFirst, "前のトリップ");
            this.btnMovieFirst.Click += new System.EventHandler(this.btnMovieFirst_Click);
            this.btnMovieFirst.DoubleClick += new System.EventHandler(this.btnMovieFirst_Click);
            // 
            // btnMovieKomaBack
            // 
            this.btnMovieKomaBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMovieKomaBack.Image = global::SportsDriveRecorder.Properties.Resources.button_koma_back;
            this.btnMovieKomaBack.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_koma_back_off;
            this.btnMovieKomaBack.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_koma_back_on;
            this.btnMovieKomaBack.Location = new System.Drawing.Point(368, 4);
            this.btnMovieKomaBack.Name = "btnMovieKomaBack";
            this.btnMovieKomaBack.Size = new System.Drawing.Size(28, 28);
            this.btnMovieKomaBack.TabIndex = 11;
            this.toolTip.SetToolTip(this.btnMovieKomaBack, "コマ戻し");
            this.btnMovieKomaBack.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaBack_KeyDown);
            this.btnMovieKomaBack.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaBack_KeyUp);
            this.btnMovieKomaBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaBack_MouseDown);
            this.btnMovieKomaBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaBack_MouseUp);
            // 
            // btnMovieLast
            // 
            this.btnMovieLast.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMovieLast.Image = global::SportsDriveRecorder.Properties.Resources.button_mgo;
            this.btnMovieLast.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_mgo_off;
            this.btnMovieLast.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_mgo_on;
            this.btnMovieLast.Location = new System.Drawing.Point(217, 4);
            this.btnMovieLast.Name = "btnMovieLast";
            this.btnMovieLast.Size = new System.Drawing.Size(28, 28);
            this.btnMovieLast.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnMovieLast, "次のトリップ");
            this.btnMovieLast.Click += new System.EventHandler(this.btnMovieLast_Click);
            this.btnMovieLast.DoubleClick += new System.EventHandler(this.btnMovieLast_Click);
            // 
            // btnMovieStop
            // 
            this.btnMovieStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMovieStop.Image = global::SportsDriveRecorder.Properties.Resources.button_stop;
            this.btnMovieStop.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_stop_off;
            this.btnMovieStop.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_stop_on;
            this.btnMovieStop.Location = new System.Drawing.Point(312, 2);
            this.btnMovieStop.Name = "btnMovieStop";
            this.btnMovieStop.Size = new System.Drawing.Size(34, 34);
            this.btnMovieStop.TabIndex = 10;
            this.toolTip.SetToolTip(this.btnMovieStop, "停止");
            this.btnMovieStop.Click += new System.EventHandler(this.btnMovieStop_Click);
            this.btnMovieStop.DoubleClick += new System.EventHandler(this.btnMovieStop_Click);
            // 
            // btnMoviePause
            // 
            this.btnMoviePause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.btnMoviePause.Image = global::SportsDriveRecorder.Properties.Resources.button_temp;
            this.btnMoviePause.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_temp_off;
            this.btnMoviePause.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_temp_on;
            this.btnMoviePause.Location = new System.Drawing.Point(267, 0);
            this.btnMoviePause.Name = "btnMoviePause";
            this.btnMoviePause.Size = new System.Drawing.Size(38, 38);
            this.btnMoviePause.TabIndex = 5;
            this.toolTip.SetToolTip(this.btnMoviePause, "一時停止");
            this.btnMoviePause.Click += new System.EventHandler(this.btnMoviePause_Click);
            this.btnMoviePause.DoubleClick += new System.EventHandler(this.btnMoviePause_Click);
            // 
            // btnMovieForward
            // 
            this.btnMovieForward.Image = global::SportsDriveRecorder.Properties.Resources.button_go;
            this.btnMovieForward.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_go_off;
            this.btnMovieForward.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_go_on;
            this.btnMovieForward.Location = new System.Drawing.Point(23, 5);
            this.btnMovieForward.Name = "btnMovieForward";
            this.btnMovieForward.Size = new System.Drawing.Size(16, 16);
            this.btnMovieForward.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnMovieForward, "次のチャプター");
            this.btnMovieForward.Click += new System.EventHandler(this.btnMovieForward_Click);
            this.btnMovieForward.DoubleClick += new System.EventHandler(this.btnMovieForward_Click);
            // 
            // btnMovieRewind
            // 
            this.btnMovieRewind.Image = global::SportsDriveRecorder.Properties.Resources.button_back;
            this.btnMovieRewind.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_back_off;
            this.btnMovieRewind.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_back_on;
            this.btnMovieRewind.Location = new System.Drawing.Point(4, 5);
            this.btnMovieRewind.Name = "btnMovieRewind";
            this.btnMovieRewind.Size = new System.Drawing.Size(15, 16);
            this.btnMovieRewind.TabIndex = 0;
            this.toolTip.SetToolTip(this.btnMovieRewind, "前のチャプター");
            this.btnMovieRewind.Click += new System.EventHandler(this.btnMovieRewind_Click);
            this.btnMovieRewind.DoubleClick += new System.EventHandler(this.btnMovieRewind_Click);
            // 
            // playMovie
            // 
            this.playMovie.BackColor = System.Drawing.Color.White;
            this.playMovie.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("playMovie.BackgroundImage")));
            this.playMovie.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.playMovie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playMovie.Location = new System.Drawing.Point(0, 0);
            this.playMovie.Name = "playMovie";
            this.playMovie.SettingRate = 1D;
            this.playMovie.Size = new System.Drawing.Size(570, 321);
            this.playMovie.TabIndex = 2;
            this.playMovie.TabStop = false;
            this.playMovie.ChangePlayState += new System.EventHandler(this.playMovie_ChangePlayState);
            this.playMovie.ChangeCurrentPosition += new PlayMovieControl.ChangeCurrentPositionHandler(this.playMovie_ChangeCurrentPosition);
            this.playMovie.ChangeZoomState += new System.EventHandler(this.playMovie_ChangeZoomState);
            this.playMovie.PlayMoveNotFound += new System.EventHandler(this.playMovie_PlayMoveNotFound);
            this.playMovie.ClickPlayMoveArea += new System.EventHandler(this.playMovie_ClickPlayMoveArea);
            // 
            // pnlConsole
            // 
            this.pnlConsole.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(17)))), ((int)(((byte)(18)))));
            this.pnlConsole.BackgroundImage = global::SportsDriveRecorder.Properties.Resources.trackcontrol_bak;
            this.pnlConsole.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlConsole.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlConsole.Controls.Add(this.pnlButton);
            this.pnlConsole.Controls.Add(this.pnlDiffSecBack);
            this.pnlConsole.Controls.Add(this.btnMovieForward);
            this.pnlConsole.Controls.Add(this.btnMovieRewind);
            this.pnlConsole.Controls.Add(this.trcPlayMovie);
            this.pnlConsole.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlConsole.Location = new System.Drawing.Point(0, 321);
            this.pnlConsole.Name = "pnlConsole";
            this.pnlConsole.Size = new System.Drawing.Size(570, 96);
            this.pnlConsole.TabIndex = 3;
            this.pnlConsole.Resize += new System.EventHandler(this.pnlConsole_Resize);
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.Transparent;
            this.pnlButton.Controls.Add(this.lblPlaySpeedRate);
            this.pnlButton.Controls.Add(this.lblPlaySpeedFast);
            this.pnlButton.Controls.Add(this.lblPlaySpeedSlow);
            this.pnlButton.Controls.Add(this.trcPlaySpeed);
            this.pnlButton.Controls.Add(this.trcGamma);
            this.pnlButton.Controls.Add(this.btnVolume);
            this.pnlButton.Controls.Add(this.btnGamma);
            this.pnlButton.Controls.Add(this.btnMoviePlay);
            this.pnlButton.Controls.Add(this.trcVolume);
            this.pnlButton.Controls.Add(this.btnMovieKomaGo);
            this.pnlButton.Controls.Add(this.btnMovieFirst);
            this.pnlButton.Controls.Add(this.btnMovieKomaBack);
            this.pnlButton.Controls.Add(this.btnMovieLast);
            this.pnlButton.Controls.Add(this.btnMovieStop);
            this.pnlButton.Controls.Add(this.btnMoviePause);
            this.pnlButton.Location = new System.Drawing.Point(0, 39);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(570, 57);
            this.pnlButton.TabIndex = 0;
            // 
            // lblPlaySpeedRate
            // 
            this.lblPlaySpeedRate.AutoSize = true;
            this.lblPlaySpeedRate.Location = new System.Drawing.Point(373, 38);
            this.lblPlaySpeedRate.Name = "lblPlaySpeedRate";
            this.lblPlaySpeedRate.Size = new System.Drawing.Size(29, 12);
            this.lblPlaySpeedRate.TabIndex = 9;
            this.lblPlaySpeedRate.Text = "標準";
            this.lblPlaySpeedRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPlaySpeedFast
            // 
            this.lblPlaySpeedFast.AutoSize = true;
            this.lblPlaySpeedFast.Location = new System.Drawing.Point(348, 38);
            this.lblPlaySpeedFast.Name = "lblPlaySpeedFast";
            this.lblPlaySpeedFast.Size = new System.Drawing.Size(28, 12);
            this.lblPlaySpeedFast.TabIndex = 8;
            this.lblPlaySpeedFast.Text = "Fast";
            this.lblPlaySpeedFast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPlaySpeedSlow
            // 
            this.lblPlaySpeedSlow.AutoSize = true;
            this.lblPlaySpeedSlow.Location = new System.Drawing.Point(232, 38);
            this.lblPlaySpeedSlow.Name = "lblPlaySpeedSlow";
            this.lblPlaySpeedSlow.Size = new System.Drawing.Size(29, 12);
            this.lblPlaySpeedSlow.TabIndex = 6;
            this.lblPlaySpeedSlow.Text = "Slow";
            this.lblPlaySpeedSlow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlDiffSecBack
            // 
            this.pnlDiffSecBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDiffSecBack.Controls.Add(this.lblDiffSec);
            this.pnlDiffSecBack.Location = new System.Drawing.Point(507, 4);
            this.pnlDiffSecBack.Name = "pnlDiffSecBack";
            this.pnlDiffSecBack.Size = new System.Drawing.Size(63, 16);
            this.pnlDiffSecBack.TabIndex = 4;
            // 
            // lblDiffSec
            // 
            this.lblDiffSec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDiffSec.BackColor = System.Drawing.Color.Transparent;
            this.lblDiffSec.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblDiffSec.ForeColor = System.Drawing.Color.White;
            this.lblDiffSec.Location = new System.Drawing.Point(0, -2);
            this.lblDiffSec.Name = "lblDiffSec";
            this.lblDiffSec.Size = new System.Drawing.Size(60, 16);
            this.lblDiffSec.TabIndex = 3;
            this.lblDiffSec.Text = "±00.0";
            this.lblDiffSec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trcPlayMovie
            // 
            this.trcPlayMovie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trcPlayMovie.BackColor = System.Drawing.Color.Transparent;
            this.trcPlayMovie.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_back;
            this.trcPlayMovie.Location = new System.Drawing.Point(42, 4);
            this.trcPlayMovie.MarginLeftWidth = 5;
            this.trcPlayMovie.MarginRightWidth = 5;
            this.trcPlayMovie.Marker.CutStart = global::SportsDriveRecorder.Properties.Resources.parts_marker_s;
            this.trcPlayMovie.Marker.ExtSW = global::SportsDriveRecorder.Properties.Resources.parts_marker_sw;
            this.trcPlayMovie.Marker.GSensor = global::SportsDriveRecorder.Properties.Resources.parts_marker_g;
            this.trcPlayMovie.Marker.Lap = new System.Drawing.Image[] {
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n1,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n2,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n3,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n4,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n5,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n6,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n7,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n8,
        global::SportsDriveRecorder.Properties.Resources.parts_marker_n9};
            this.trcPlayMovie.Marker.LapStart = global::SportsDriveRecorder.Properties.Resources.parts_marker_start;
            this.trcPlayMovie.Marker.LapStop = global::SportsDriveRecorder.Properties.Resources.parts_marker_end;
            this.trcPlayMovie.Name = "trcPlayMovie";
            this.trcPlayMovie.SelectFrame = false;
            this.trcPlayMovie.Size = new System.Drawing.Size(463, 35);
            this.trcPlayMovie.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcPlayMovie.SlideLocationY = 5;
            this.trcPlayMovie.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcPlayMovie.SlideSelectImage = global::SportsDriveRecorder.Properties.Resources.trackbar_select;
            this.trcPlayMovie.TabIndex = 2;
            this.trcPlayMovie.TabStop = false;
            this.trcPlayMovie.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb;
            this.trcPlayMovie.ThumbLocationY = 3;
            this.trcPlayMovie.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.trcPlayMovie.PictureDataIndexChanged += new System.EventHandler(this.trcPlayMovie_PictureDataIndexChanged);
            this.trcPlayMovie.ValueChanged += new System.EventHandler(this.trcPlayMovie_ValueChanged);
            this.trcPlayMovie.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseDown);
            this.trcPlayMovie.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseMove);
            this.trcPlayMovie.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseUp);
            // 
            // PlayMoviePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.playMovie);
            this.Controls.Add(this.pnlConsole);
            this.Name = "PlayMoviePanel";
            this.Size = new System.Drawing.Size(570, 417);
            this.pnlConsole.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.pnlDiffSecBack.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
