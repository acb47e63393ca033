using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 動画プレーヤー: チャプター一覧の時間軸 (PlayMovieValueInfo, 位置は ms) を、
    /// 現在のチャプターの再生グラフ (PlayMovieFilter) で再生します。
    /// </summary>
    public class PlayMovieControl : Control
    {
        /// <summary>再生位置の通知間隔 [ms]</summary>
        private const int POSITION_INTERVAL = 50;
        /// <summary>音量の最小 (消音, 1/100 dB)</summary>
        private const int VOLUME_MIN = -10000;

        /// <summary>再生位置 (時間軸の ms) 変更のデリゲート</summary>
        public delegate void ChangeCurrentPositionHandler(object sender, int sumFrameTimeSpan);

        /// <summary>再生状態が変わった</summary>
        public event EventHandler ChangePlayState;
        /// <summary>再生位置が変わった (再生中と、移動・停止の後)</summary>
        public event ChangeCurrentPositionHandler ChangeCurrentPosition;
        /// <summary>ズーム状態が変わった</summary>
        public event EventHandler ChangeZoomState;
        /// <summary>動画ファイルが無い・開けない</summary>
        public event EventHandler PlayMoveNotFound;
        /// <summary>映像がクリックされた</summary>
        public event EventHandler ClickPlayMoveArea;

        private readonly Timer timer = new Timer();
        private PlayMovieValueInfo valueInfo = new PlayMovieValueInfo();
        /// <summary>現在のチャプターのグラフ (無ければ null)</summary>
        private PlayMovieFilter filter;
        /// <summary>現在のチャプター番号, その開始位置, メディアの長さ [ms]</summary>
        private int chapterIndex = -1;
        private int chapterStart;
        private int chapterDuration;
        // 何も読み込んでいない状態も停止 (frmMain は停止中にだけファイルを読み、停止中は既定の表示にする)
        private CommonConst.PlayStatus playStatus = CommonConst.PlayStatus.Stop;
        private double settingRate = 1.0;
        private int volume;
        private double gamma = 1.0;
        private double scale = 1.0;
        private bool isRec;
        /// <summary>読込中の背景画像</summary>
        private Image loadImage;

        public PlayMovieControl()
        {
            DoubleBuffered = true;
            timer.Interval = POSITION_INTERVAL;
            timer.Tick += timer_Tick;
        }

        #region プロパティ

        /// <summary>再生状態</summary>
        [Browsable(false)]
        public CommonConst.PlayStatus PlayStatus { get { return playStatus; } }

        /// <summary>再生速度 (1.0 = 標準)</summary>
        [DefaultValue(1D)]
        public double SettingRate
        {
            get
            {
                return settingRate;
            }
            set
            {
                settingRate = value;
                if (filter != null) { filter.Rate = value; }
            }
        }

        /// <summary>切り取り範囲選択中 (REC 表示)</summary>
        [Browsable(false)]
        public bool IsRec
        {
            set
            {
                isRec = value;
                Invalidate();
            }
        }

        /// <summary>映像の元のサイズ</summary>
        [Browsable(false)]
        public Size OriginalSize { get { return filter == null ? Size.Empty : filter.VideoSize; } }

        /// <summary>グラフがあるか</summary>
        [Browsable(false)]
        public bool IsFilter { get { return filter != null; } }

        /// <summary>設定の速度で再生中か</summary>
        [Browsable(false)]
        public bool IsSettingRatePlay { get { return playStatus == CommonConst.PlayStatus.Play; } }

        /// <summary>明るさ調整ができるか</summary>
        [Browsable(false)]
        public bool IsBrightnessSupport { get { return filter != null && filter.IsBrightnessSupport; } }

        /// <summary>平均フレームレート (fps × 100, 不明は0)</summary>
        [Browsable(false)]
        public int AvgFrameRate { get { return filter == null ? 0 : filter.AvgFrameRate; } }

        /// <summary>明るさ (0.1..5.0, 1.0 = 標準)</summary>
        [Browsable(false)]
        public double Gamma
        {
            set
            {
                gamma = value;
                if (IsBrightnessSupport) { filter.Gamma = value; }
            }
        }

        /// <summary>音量 (1/100 dB, -10000 = 消音, 0以下に丸める)</summary>
        [Browsable(false)]
        public int Volume
        {
            set
            {
                volume = Math.Max(VOLUME_MIN, Math.Min(0, value));
                if (filter != null) { filter.Volume = volume; }
            }
        }

        #endregion

        #region 再生

        /// <summary>再生します</summary>
        public void Play()
        {
            if (filter != null) { SetStatus(CommonConst.PlayStatus.Play); }
        }

        /// <summary>一時停止します</summary>
        public void Pause()
        {
            if (filter != null) { SetStatus(CommonConst.PlayStatus.Pause); }
        }

        /// <summary>停止して開始位置へ戻ります</summary>
        public void Stop()
        {
            if (filter != null) { SelectPlay(CommonConst.PlayStatus.Stop, valueInfo.StartValue); }
        }

        /// <summary>
        /// 位置 (開始位置..最大に丸める) へ移動し、指定の状態にします
        /// </summary>
        public void SelectPlay(CommonConst.PlayStatus status, int sumFrameTimeSpan)
        {
            if (valueInfo.ChapterDataList.Count == 0) { return; }
            int value = Math.Max(valueInfo.StartValue, Math.Min(sumFrameTimeSpan, valueInfo.MaxValue));
            if (!Seek(value)) { return; }
            SetStatus(status);
            OnChangeCurrentPosition(value);
        }

        /// <summary>再生位置の更新: チャプターの終わりで次のMP4へ、映像終了位置で一時停止</summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (filter == null || playStatus != CommonConst.PlayStatus.Play)
            {
                timer.Stop();
                return;
            }
            int frame = filter.Position;
            int span = valueInfo.ChapterDataList[chapterIndex].FrameTimeSpan;
            if (frame >= chapterDuration)
            {
                // メディアの終わりはチャプターの終わり
                frame = Math.Max(frame, span);
            }
            int value = Math.Min(chapterStart + frame, valueInfo.MaxValue);
            if (value >= valueInfo.EndValue)
            {
                value = valueInfo.EndValue;
                SetStatus(CommonConst.PlayStatus.Pause);
            }
            else if (frame >= span)
            {
                // 次のチャプター
                if (!Seek(value)) { return; }
                SetStatus(CommonConst.PlayStatus.Play);
            }
            valueInfo.CurrentValue = value;
            OnChangeCurrentPosition(value);
        }

        /// <summary>位置へ移動します (チャプターが変われば開き直す)。開けなければ false</summary>
        private bool Seek(int value)
        {
            int index, frame;
            PictureDataUtil.GetPictureIndex(valueInfo.ChapterDataList, value, out index, out frame);
            if ((index != chapterIndex || filter == null) && !Open(index)) { return false; }
            filter.Position = frame;
            valueInfo.CurrentValue = value;
            return true;
        }

        /// <summary>チャプターのグラフを作成します。開けなければ停止して PlayMoveNotFound</summary>
        private bool Open(int index)
        {
            CloseFilter();
            // 破棄中 (Mono の DataGridView は破棄時に選択を解除し、選択変更から位置が設定される) は開かない
            if (IsDisposed) { return false; }
            try
            {
                filter = new PlayMovieFilter(valueInfo.ChapterDataList[index], this);
                chapterIndex = index;
                chapterStart = PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, index, 0);
                chapterDuration = filter.Duration;
                filter.Rate = settingRate;
                filter.Volume = volume;
                if (filter.IsBrightnessSupport) { filter.Gamma = gamma; }
                UpdateVideoPosition();
                return true;
            }
            catch (Exception ex)
            {
                Loggers log = new Loggers();
                log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), ex.Message));
                log.Debug(ex);
                CloseFilter();
                SetStatus(CommonConst.PlayStatus.Stop);
                if (IsHandleCreated)
                {
                    BeginInvoke(new Action(() => OnPlayMoveNotFound()));
                }
                else
                {
                    OnPlayMoveNotFound();
                }
                return false;
            }
        }

        private void CloseFilter()
        {
            timer.Stop();
            if (filter != null)
            {
                filter.Dispose();
                filter = null;
            }
            chapterIndex = -1;
        }

        /// <summary>状態をグラフに反映し、変われば ChangePlayState</summary>
        private void SetStatus(CommonConst.PlayStatus status)
        {
            if (filter != null)
            {
                switch (status)
                {
                    case CommonConst.PlayStatus.Play:
                        filter.Run();
                        break;
                    case CommonConst.PlayStatus.Pause:
                        filter.Pause();
                        break;
                    default:
                        filter.Stop();
                        break;
                }
            }
            timer.Enabled = filter != null && status == CommonConst.PlayStatus.Play;
            if (playStatus != status)
            {
                playStatus = status;
                if (ChangePlayState != null) { ChangePlayState(this, EventArgs.Empty); }
            }
        }

        private void OnChangeCurrentPosition(int value)
        {
            if (ChangeCurrentPosition != null) { ChangeCurrentPosition(this, value); }
        }

        private void OnPlayMoveNotFound()
        {
            if (PlayMoveNotFound != null) { PlayMoveNotFound(this, EventArgs.Empty); }
        }

        #endregion

        #region コンテンツ

        /// <summary>再生する内容を設定します (info は共有し、CurrentValue を更新する)。停止状態で info.CurrentValue の位置</summary>
        public void SetContents(PlayMovieValueInfo info)
        {
            CloseFilter();
            valueInfo = info;
            SetStatus(CommonConst.PlayStatus.Stop);
            if (info.ChapterDataList.Count > 0)
            {
                Seek(Math.Max(info.StartValue, Math.Min(info.CurrentValue, info.MaxValue)));
            }
        }

        /// <summary>内容を消して停止状態にします (isLoadVisible: 読込中の背景を表示する)</summary>
        public void ClearContents(bool isLoadVisible)
        {
            CloseFilter();
            valueInfo = new PlayMovieValueInfo();
            SetStatus(CommonConst.PlayStatus.Stop);
            if (loadImage == null) { loadImage = BackgroundImage; }
            BackgroundImage = isLoadVisible ? loadImage : null;
        }

        /// <summary>現在位置の元のサイズの画像 (無ければ null)</summary>
        public Bitmap GetCurrentOrgImage()
        {
            return filter == null ? null : filter.GetCurrentImage();
        }

        #endregion

        #region ズーム, 全画面

        /// <summary>ズーム中か</summary>
        public bool IsZoom()
        {
            return scale > 1.0;
        }

        /// <summary>映像の中央を拡大します (1.0 = 等倍)</summary>
        public void ChangeScale(double scale)
        {
            bool isZoom = IsZoom();
            this.scale = Math.Max(1.0, scale);
            UpdateVideoPosition();
            if (isZoom != IsZoom() && ChangeZoomState != null) { ChangeZoomState(this, EventArgs.Empty); }
        }

        /// <summary>等倍に戻します</summary>
        public void ResetScale()
        {
            ChangeScale(1.0);
        }

        /// <summary>親フォームを枠なしの全画面にします</summary>
        public void ShowFullScreen()
        {
            Form form = FindForm();
            if (form == null) { return; }
            form.FormBorderStyle = FormBorderStyle.None;
            form.WindowState = FormWindowState.Maximized;
        }

        /// <summary>元映像の中央 1/scale をコントロールに縦横比を保って表示</summary>
        private void UpdateVideoPosition()
        {
            Size size = OriginalSize;
            if (size.IsEmpty || Width <= 0 || Height <= 0) { return; }
            int w = (int)(size.Width / scale), h = (int)(size.Height / scale);
            double fit = Math.Min((double)Width / size.Width, (double)Height / size.Height);
            Size dst = new Size((int)(size.Width * fit), (int)(size.Height * fit));
            filter.SetVideoPosition(new Rectangle((size.Width - w) / 2, (size.Height - h) / 2, w, h),
                new Rectangle((Width - dst.Width) / 2, (Height - dst.Height) / 2, dst.Width, dst.Height));
        }

        #endregion

        #region オーバーライド

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateVideoPosition();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ClickPlayMoveArea != null) { ClickPlayMoveArea(this, e); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (isRec)
            {
                e.Graphics.FillEllipse(Brushes.Red, 8, 8, 12, 12);
                TextRenderer.DrawText(e.Graphics, "REC", Font, new Point(24, 6), Color.Red);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseFilter();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
