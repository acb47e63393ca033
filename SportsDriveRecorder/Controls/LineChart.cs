/*
 * Draws a time chart of speed and of combined, X and Y G values over a range of recorded frames,
 * with a line for the current frame and, in event mode, a line for the detection frame.
 * SetContents fixes the chapter list and the x range, and the Value setter moves the current
 * frame; in movie mode it also switches the range to another chapter. Setters go through
 * UpdateChart, which throws away cached bitmaps and invalidates, and OnPaint then rebuilds the
 * composite through DrawChart. DrawChart recomputes the axis bitmap and one bitmap per series only
 * when isSizeChanged is set; otherwise it just stacks the cached layers plus a legend image from
 * CreateLegend. GetLocation and GetLocationSpeed map values to pixels inside the chart rectangle,
 * and GetLocationToX maps a pixel back to a frame.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SportsDriveRecorder.Const;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// G値、速度を表示するチャートコントロールです
    /// </summary>
    public partial class LineChart : UserControl
    {
        /// <summary>G凡例</summary>
        private const string LEGEND_G = "";

        /// <summary>単位（時速）凡例</summary>
        private const string LEGEND_KMH = "";

        /// <summary>時間凡例（秒）</summary>
        private const string LEGEND_SECOND = "[s]";

        /// <summary>時間凡例（分）</summary>
        private const string LEGEND_MINUTE = "[m]";

        /// <summary>Y軸の間隔</summary>
        private const float SPAN_Y = 4;

        /// <summary>速度(Y)値の目盛増分</summary>
        private const float INCREMENT_SPEED_Y = 40;

        /// <summary>G値(Y)値の目盛増分</summary>
        private const float INCREMENT_G_Y = 0.5F;

        /// <summary>G値(Y)値の初期最小値</summary>
        private const float MIN_G_Y_DEFAULT = 0;

        /// <summary>G値(Y)値の最小値（最低限表示する初期値）</summary>
        private const float MIN_G_Y_MIN_BASE = 0.5F;

        /// <summary>G値(Y)値の最小値（表示可能な最低値）</summary>
        private const float MIN_G_Y_MIN = 0.1F;

        /// <summary>線の幅</summary>
        private const float LINE_SIZE = 1f;

        /// <summary>最高速</summary>
        private const int MAX_SPEED = 180;

        /// <summary>グラフ全体のイメージ</summary>
        private Bitmap image;

        /// <summary>軸のイメージ</summary>
        private Bitmap imageAxis;

        /// <summary>G値(X)のイメージ</summary>
        private Bitmap imageGX;

        /// <summary>G値(Y)のイメージ</summary>
        private Bitmap imageGY;

        /// <summary>G値(合成値)のイメージ</summary>
        private Bitmap imageG;

        /// <summary>速度のイメージ</summary>
        private Bitmap imageSpeed;

        /// <summary>目盛フォント</summary>
        private Font fontG = FontUtil.GetFontEurostileBold(10);

        /// <summary>目盛フォント</summary>
        private Font fontSpeed = FontUtil.GetFontEurostileBold(10);

        /// <summary>時間軸フォント</summary>
        private Font fontTime = FontUtil.GetFontEurostileBold(10);

        /// <summary>開始時間フォント</summary>
        private Font fontStartTime = FontUtil.GetFontEurostileBold(10);

        /// <summary>直近でのインデックス</summary>
        private int currentIndex = -1;

        /// <summary>再生タイプ</summary>
        private CommonConst.PlayType playType = CommonConst.PlayType.Movie;

        /// <summary>サイズが変更されたかどうか</summary>
        private bool isSizeChanged = false;

        /// <summary>チャプター情報リスト</summary>
        private List<ChapterData> chpList = null;

        /// <summary>最小値</summary>
        private int minValue = 0;

        /// <summary>最大値</summary>
        private int maxValue = 0;

        /// <summary>最大値（G値）</summary>
        private float maximum = 0.2F;

        /// <summary>最大値（速度）</summary>
        private float maximumSpeed = 180;

        /// <summary>Y軸の最小値</summary>
        private float minimum = 0;

        /// <summary>Y軸(速度)の最小値</summary>
        private float minimumSpeed = 0;

        /// <summary>値</summary>
        private int value = 0;

        /// <summary>G値(合成値)の表示有無</summary>
        private bool visibleG = false;

        /// <summary>G値(X)の表示有無</summary>
        private bool visibleX = false;

        /// <summary>G値(Y)の表示有無</summary>
        private bool visibleY = false;

        /// <summary>速度の表示有無</summary>
        private bool visibleV = false;

        /// <summary>凡例（G検知）の表示有無</summary>
        private bool visibleLegendAccident = false;

        /// <summary>G検知時フレーム</summary>
        private int accidentValue = 0;

        /// <summary>G検知種別画像</summary>
        private Image gStatusImage = null;

        /// <summary>グラフの領域</summary>
        private RectangleF chart;

        /// <summary>G値(X)の色</summary>
        private Color lineXColor = Color.FromArgb(128, 224, 224);

        /// <summary>G値(Y)の色</summary>
        private Color lineYColor = Color.FromArgb(180, 170, 255);

        /// <summary>G値(合成値)の色</summary>
        private Color lineGColor = Color.Orange;

        /// <summary>速度(GPS)の色</summary>
        private Color lineVColor = Color.FromArgb(224, 92, 92);

        /// <summary>速度(GPS未検知)の色</summary>
        private Color lineVColorGpsOff = Color.FromArgb(224, 92, 92);

        /// <summary>速度軸ラベルの色</summary>
        private Color plotVColor = Color.White;

        /// <summary>G値軸ラベルの色</summary>
        private Color plotGColor = Color.White;

        /// <summary>G検知時フレームの色</summary>
        private Color accidentFrameColor = Color.Red;

        /// <summary>凡例の背景色</summary>
        private Color legendBackColor = Color.Black;

        /// <summary>凡例の枠線の色</summary>
        private Color legendBorderColor = Color.RoyalBlue;

        /// <summary>凡例の背景色のアルファ値</summary>
        private int legendBackColorAlpha = 140;

        /// <summary>現在のフレームの色</summary>
        private Color currentFrameColor = Color.Yellow;

        /// <summary>各描画の中間処理で使用する背景色</summary>
        private Color workBackColor = Color.Black;

        /// <summary>
        /// constructor。
        /// </summary>
        public LineChart()
        {
            // Builds the legend panels and labels; they serve only as a template that CreateLegend
            // renders into a bitmap, and are never shown live.
            InitializeComponent();

            // ちらつき防止
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // All painting happens in OnPaint from cached bitmaps. Double buffering with all
            // painting done in WM_PAINT keeps the frequent Invalidate calls from flickering.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #region プロパティ
        /// <summary>
        /// Y軸の最大値を取得します。
        /// </summary>
        public float Maximum
        {
            // Set only in DrawChart when the layers are rebuilt: the peak combined G in range,
            // rounded up to a multiple of 0.5, or 0.5 when there is no data.
            get { return this.maximum; }
        }

        /// <summary>
        /// Y軸の最小値を取得します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("Y軸の最小値を示します。"),
        DefaultValue(0d)]
        public float Minimum
        {
            // Also set only in DrawChart: 0.1 when the peak combined G is 0.5 or less, otherwise
            // 0.
            get { return this.minimum; }
        }

        /// <summary>
        /// Y軸(速度)の最大値を取得します。
        /// </summary>
        public float MaximumSpeed
        {
            // Set in DrawChart from the peak speed, capped at 180, and moved up to a multiple of
            // 40. A peak of 80 gives 80, 81 gives 120, 180 gives 200, and no data gives 40.
            get { return this.maximumSpeed; }
        }

        /// <summary>
        /// Y軸(速度)の最小値を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("Y軸(速度)の最小値を示します。"),
        DefaultValue(0d)]
        public float MinimumSpeed
        {
            get { return this.minimumSpeed; }
            // Assigning does not redraw. The value is read by GetLocationSpeed and by the speed
            // tick spacing, so it takes effect at the next layer rebuild.
            set { this.minimumSpeed = value; }
        }

        /// <summary>
        /// 値を設定します。
        /// </summary>
        [Browsable(false)]
        public int Value
        {
            // Stores the current frame position, which OnPaint draws as a vertical line at value +
            // 1.
            set
            {
                this.value = value;
                bool onMovieChange = false;
                // Only movie mode follows the position across chapters. In event mode the range
                // set by SetContents stays fixed.
                if (playType == CommonConst.PlayType.Movie && chpList != null)
                {
                    int idx, pos;
                    // idx is the chapter that holds the position; pos is not used here.
                    PictureDataUtil.GetPictureIndex(chpList, value, out idx, out pos);
                    //動画が変わっている場合
                    if (this.currentIndex != idx)
                    {
                        //x軸最小値
                        this.minValue = PictureDataUtil.GetSumFrameTimeSpan(chpList, idx, 0);
                        //x軸最大値
                        this.maxValue = this.minValue + chpList[idx].FrameTimeSpan;
                        // The range is recomputed, and the chart forced to rebuild, only when idx
                        // differs from the remembered chapter. SetContents resets currentIndex to
                        // -1 so that its next Value assignment recomputes the range.
                        this.currentIndex = idx;
                        onMovieChange = true;
                    }
                }
                // Without a chapter change this is a non-forced update. The series layers are
                // kept, and only the composite is rebuilt from them on the next paint.
                this.UpdateChart(onMovieChange);
            }
        }

        /// <summary>
        /// G値(合成値)のグラフ表示、非表示を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G(合成値)値グラフの表示、非表示を示します。"),
        DefaultValue(false)]
        public bool VisibleG
        {
            get { return this.visibleG; }
            set
            {
                this.visibleG = value;
                // Visibility only selects which cached layers DrawChart stacks, so a non-forced
                // update is enough.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値(X)のグラフ表示、非表示を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値(X)グラフの表示、非表示を示します。"),
        DefaultValue(false)]
        public bool VisibleX
        {
            get { return this.visibleX; }
            set
            {
                this.visibleX = value;
                // Like VisibleG, this only changes which cached layer is stacked into the
                // composite.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値(Y)のグラフ表示、非表示を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値(Y)グラフの表示、非表示を示します。"),
        DefaultValue(false)]
        public bool VisibleY
        {
            get { return this.visibleY; }
            set
            {
                this.visibleY = value;
                // Like VisibleG, this only changes which cached layer is stacked into the
                // composite.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 速度グラフ表示、非表示を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("速度グラフの表示、非表示を示します。"),
        DefaultValue(false)]
        public bool VisibleV
        {
            get { return this.visibleV; }
            set
            {
                this.visibleV = value;
                // Like VisibleG, this only changes whether the cached speed layer is stacked into
                // the composite.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値(X)のグラフの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値(X)グラフの色を示します。"),
        DefaultValue(typeof(Color), "128, 224, 224")]
        public Color LineXColor
        {
            get { return this.lineXColor; }
            set
            {
                this.lineXColor = value;
                // Read by DrawChart for the X layer pen and by CreateLegend for the legend swatch
                // colour.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値(Y)のグラフの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値(Y)グラフの色を示します。"),
        DefaultValue(typeof(Color), "180, 170, 255")]
        public Color LineYColor
        {
            get { return this.lineYColor; }
            set
            {
                this.lineYColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値(合成値)のグラフの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値(合成値)グラフの色を示します。"),
        DefaultValue(typeof(Color), "Orange")]
        public Color LineGColor
        {
            get { return this.lineGColor; }
            set
            {
                this.lineGColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 速度グラフの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("速度グラフの色を示します。"),
        DefaultValue(typeof(Color), "224, 92, 92")]
        public Color LineVColor
        {
            get { return this.lineVColor; }
            set
            {
                this.lineVColor = value;
                // Read by DrawChart for the main speed pen and by CreateLegend for the speed
                // swatch.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 速度グラフ(GPS未検知)の色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("速度グラフ(GPS未検知)の色を示します。"),
        DefaultValue(typeof(Color), "224, 92, 92")]
        public Color LineVColorGpsOff
        {
            get { return this.lineVColorGpsOff; }
            set
            {
                this.lineVColorGpsOff = value;
                // Used only for the pen that overdraws the stretches of the speed line sampled
                // without GPS.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 速度軸ラベルの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("速度軸ラベルの色を示します。"),
        DefaultValue(typeof(Color), "White")]
        public Color PlotVColor
        {
            get { return this.plotVColor; }
            set
            {
                this.plotVColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G値値軸ラベルの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G値軸ラベルの色を示します。"),
        DefaultValue(typeof(Color), "White")]
        public Color PlotGColor
        {
            get { return this.plotGColor; }
            set
            {
                this.plotGColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// G検知時フレームの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G検知時フレームの色を示します。"),
        DefaultValue(typeof(Color), "Red")]
        public Color AccidentFrameColor
        {
            get { return this.accidentFrameColor; }
            set
            {
                this.accidentFrameColor = value;
                // Forced update: the chart rectangle and every layer are rebuilt on the next
                // paint. The same colour also drives the detection line in OnPaint and the legend
                // swatch.
                this.UpdateChart(true);
            }
        }

        /// <summary>
        /// G検知種別画像を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("G検知種別画像を示します。"),
        DefaultValue(null)]
        public Image GStatusImage
        {
            get { return this.gStatusImage; }
            set
            {
                this.gStatusImage = value;
                // The icon is painted into the axis layer during a rebuild, and only in event
                // mode.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 凡例（G検知）の表示、非表示を設定します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("凡例（G検知）の表示、非表示を示します。"),
        DefaultValue(false)]
        public bool VisibleLegendAccident
        {
            get { return this.visibleLegendAccident; }
            set
            {
                this.visibleLegendAccident = value;
                // Controls whether the event row appears in the legend image.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 凡例の背景色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("凡例の背景色を示します。"),
        DefaultValue(typeof(Color), "Black")]
        public Color LegendBackColor
        {
            get { return this.legendBackColor; }
            set
            {
                this.legendBackColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 凡例の枠線の色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("凡例の枠線色を示します。"),
        DefaultValue(typeof(Color), "RoyalBlue")]
        public Color LegendBorderColor
        {
            get { return this.legendBorderColor; }
            set
            {
                this.legendBorderColor = value;
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 凡例の背景色のアルファ値を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("凡例の背景色のアルファ値を示します。"),
        DefaultValue(140)]
        public int LegendBackColorAlpha
        {
            get { return this.legendBackColorAlpha; }
            set
            {
                // Clamped to the range that Color.FromArgb accepts: 300 becomes 255 and -5 becomes
                // 0.
                this.legendBackColorAlpha = Math.Min(Math.Max(value, 0), 255);
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 現在のフレームの色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("現在のフレームの色を示します。"),
        DefaultValue(typeof(Color), "Yellow")]
        public Color CurrentFrameColor
        {
            get { return this.currentFrameColor; }
            set
            {
                this.currentFrameColor = value;
                // The current-frame line is drawn directly in OnPaint with this colour, on top of
                // the cached composite.
                this.UpdateChart();
            }
        }

        /// <summary>
        /// 各描画の中間処理で使用する背景色を示します。
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム"),
        Description("各描画の中間処理で使用する背景色を示します。文字のアンチエイリアス等に影響します。"),
        DefaultValue(typeof(Color), "Black")]
        public Color WorkBackColor
        {
            get { return this.workBackColor; }
            set
            {
                this.workBackColor = value;
                // Axis text is antialiased against this colour, and then every pixel of exactly
                // this colour is made transparent. The colour therefore tints the label edges.
                this.UpdateChart();
            }
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// コントロールのロード時の処理を行います。
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //凡例を領域外へ移動
            this.pnlLegend.Location = new Point((0 - pnlLegend.Width), 0);
            // The legend panel is only ever rendered through DrawToBitmap in CreateLegend. Placing
            // it at a negative x keeps the live panel off the drawing area.
            base.OnLoad(e);
        }

        /// <summary>
        /// コントロールのサイズ変更時の処理を行います。
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // The bitmaps are sized to the control, so a resize must discard all of them. It also
            // marks the scales and chart rectangle for recomputation.
            base.OnResize(e);
            this.isSizeChanged = true;
            this.UpdateChart(true);
        }

        /// <summary>
        /// コントロールの描画処理を行います。
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // A Bitmap of zero width or height cannot be created, so a collapsed control paints
            // nothing of its own.
            if (this.Width <= 0 || this.Height <= 0)
            {
                //処理なし
            }
            else
            {

                #region チャートを描画

                // The composite exists only until UpdateChart discards it. Layer bitmaps are
                // allocated only if they were discarded too; otherwise DrawChart reuses their
                // contents.
                if (this.image == null)
                {
                    this.image = new Bitmap(this.Width, this.Height);
                    if (this.imageAxis == null)
                    {
                        this.imageAxis = new Bitmap(this.Width, this.Height);
                    }
                    if (this.imageGX == null)
                    {
                        this.imageGX = new Bitmap(this.Width, this.Height);
                    }
                    if (this.imageGY == null)
                    {
                        this.imageGY = new Bitmap(this.Width, this.Height);
                    }
                    if (this.imageG == null)
                    {
                        this.imageG = new Bitmap(this.Width, this.Height);
                    }
                    if (this.imageSpeed == null)
                    {
                        this.imageSpeed = new Bitmap(this.Width, this.Height);
                    }
                    using (var g = Graphics.FromImage(this.image))
                    {
                        // When isSizeChanged is set, DrawChart first recomputes the scales and
                        // every layer before stacking them.
                        this.DrawChart(g, this.Width, this.Height);
                    }
                }
                // The markers below are drawn every paint over this composite, so they are never
                // baked into a cached bitmap.
                pe.Graphics.DrawImage(this.image, 0, 0);

                #endregion

                //チャプターがあるものはそれぞれ実施をする
                if (this.chpList != null && this.chpList.Count > 0)
                {
                    #region イベントフレームを表示

                    // The detection line runs from maximum to minimum at accidentValue, covering
                    // the full chart height, and is drawn only in event mode.
                    if (playType == CommonConst.PlayType.Event)
                    {
                        //指定している場合にだけ実施
                        using (var accidentPen = new Pen(this.accidentFrameColor))
                        {
                            pe.Graphics.DrawLine(accidentPen, this.GetLocation(this.accidentValue, maximum), this.GetLocation(this.accidentValue, minimum));
                        }
                    }

                    #endregion

                    #region 現在のフレームを表示

                    using (var currentPen = new Pen(this.currentFrameColor, 1))
                    {
                        // value + 1 matches the +1 x offset used when the sampled points are
                        // plotted in DrawChart, so the line sits on the plotted frame.
                        pe.Graphics.DrawLine(currentPen, this.GetLocation(this.value + 1, maximum), this.GetLocation(this.value + 1, minimum));
                    }

                    #endregion

                }
            }

            base.OnPaint(pe);
        }
        #endregion

        #region メソッド (public)
        /// <summary>
        /// センサー情報のみの内容を設定します。
        /// </summary>
        /// <param name="list">チャプター情報リスト</param>
        public void SetContents(List<ChapterData> list)
        {
            // Movie mode: the detection frame is cleared and the range left at 0..0 until the
            // Value setter below finds the chapter of position 0.
            this.playType = SportsDriveRecorder.Const.CommonConst.PlayType.Movie;
            this.chpList = list;
            this.accidentValue = 0;
            this.currentIndex = -1;
            this.minValue = 0;
            this.maxValue = 0;
            // Because currentIndex is -1, this assignment computes minValue and maxValue from the
            // chapter containing position 0, provided the list is not null.
            this.Value = 0;
            // Forces the rebuild even when the Value setter did not force one.
            this.UpdateChart(true);
        }

        /// <summary>
        /// センサー情報のみの内容を設定します。
        /// </summary>
        /// <param name="cardData">メモリー情報</param>
        /// <param name="info">イベント情報</param>
        public void SetContents(CardData cardData, MoveProtectInfo info)
        {
            // Event mode: the chapter list, detection frame and x range all come from
            // GetEventChapter and stay fixed while Value moves.
            this.playType = SportsDriveRecorder.Const.CommonConst.PlayType.Event;
            List<ChapterData> chpList;
            int accValue;
            int min;
            int max;
            cardData.GetEventChapter(info, out chpList, out accValue, out min, out max);
            if (chpList != null)
            {
                this.chpList = chpList;
                this.accidentValue = accValue;
                this.minValue = min;
                this.maxValue = max;
            }
            else
            {
                // With no chapters, an empty list and the range 0..1 keep GetFrameTimeSpan at 1,
                // and accidentValue -1 lies outside the range. OnPaint draws no markers for an
                // empty list.
                this.chpList = new List<ChapterData>();
                this.accidentValue = -1;
                this.minValue = 0;
                this.maxValue = 1;
            }
            //初期位置設定
            this.Value = minValue;
            this.UpdateChart(true);
        }

        /// <summary>
        /// x軸、y軸の値から、チャート描画領域内の座標を取得する
        /// </summary>
        /// <param name="x">x軸の値</param>
        /// <param name="y">y軸の値</param>
        /// <returns>チャート描画領域内の座標</returns>
        public PointF GetLocation(float x, float y)
        {
            // x is scaled across minValue..maxValue and y is measured down from maximum. For a
            // chart at (50, 20) sized 400 x 200, range 1000..11000, maximum 1.0 and minimum 0, the
            // values x 6000 and y 0.25 give the point (250, 170).
            var hei = maximum - minimum;
            if (hei == 0)
            {
                // Guards the division when maximum equals minimum.
                hei = 1;
            }
            // When the range is empty the width is not divided, so each x unit past minValue moves
            // a full chart width.
            return new PointF(
                this.GetFrameTimeSpan() > 0
                    ? (chart.X + chart.Width * (x - this.minValue) /
                       this.GetFrameTimeSpan())
                    : chart.X + chart.Width * (x - this.minValue),
                chart.Y + chart.Height * (maximum - y) / hei);
        }

        /// <summary>
        /// x軸、y軸の値から、チャート描画領域内の座標を取得する
        /// </summary>
        /// <param name="x">x軸の値</param>
        /// <param name="y">y軸の値</param>
        /// <returns>チャート描画領域内の座標</returns>
        public PointF GetLocationSpeed(float x, float y)
        {
            // The same mapping on the speed scale: with maximumSpeed 120 and minimumSpeed 0, a
            // speed of 60 lands at half the chart height.
            var hei = this.maximumSpeed - this.minimumSpeed;
            if (hei == 0)
            {
                hei = 1;
            }
            return new PointF(
                this.GetFrameTimeSpan() > 0
                    ? (chart.X + chart.Width * (x - this.minValue) /
                       this.GetFrameTimeSpan())
                    : chart.X + chart.Width * (x - this.minValue),
                chart.Y + chart.Height * (this.maximumSpeed - y) / hei);
        }

        /// <summary>
        /// チャート描画領域内の座標からx軸の値を取得する
        /// </summary>
        /// <param name="pos">チャート描画領域内の座標</param>
        /// <returns>x軸の値</returns>
        public int GetLocationToX(Point pos)
        {
            // A point outside the chart rectangle returns -1 instead of a frame.
            if (!chart.Contains(pos.X, pos.Y))
            {
                return -1;
            }
            // The inverse of GetLocation for x, truncated toward zero. In the GetLocation example,
            // pixel x 250 gives 200 / 400 * 10000 + 1000 = 6000.
            return (int)((pos.X - chart.X) / chart.Width * this.GetFrameTimeSpan()) + minValue;
        }

        /// <summary>
        /// チャート描画領域内の座標からx軸の値を取得する
        /// </summary>
        /// <param name="pos">チャート描画領域内の座標</param>
        /// <returns>x軸の値</returns>
        public int GetLocationToXMarume(Point pos)
        {
            // Unlike GetLocationToX, there is no containment check. Points left of the chart clamp
            // to minValue and points to the right clamp to maxValue, so a drag past the edges
            // stays inside the range.
            return Math.Min(Math.Max((int)((pos.X - chart.X) / chart.Width * this.GetFrameTimeSpan()) + minValue, minValue), maxValue);
        }
        #endregion

        #region メソッド (private)

        /// <summary>
        /// チャート描画を更新する
        /// </summary>
        private void UpdateChart()
        {
            // Non-forced: the series layers are kept unless a size change is pending.
            this.UpdateChart(false);
        }

        /// <summary>
        /// チャート描画を更新する
        /// </summary>
        private void UpdateChart(bool isCompulsion)
        {
            // A forced update, or any update once a composite exists, discards the composite so
            // OnPaint must rebuild it.
            if (isCompulsion || this.image != null)
            {
                if (this.image != null)
                {
                    this.image.Dispose();
                }
                this.image = null;
                // Layer bitmaps are discarded only for forced updates or a pending size change;
                // otherwise DrawChart restacks the existing layers.
                if (isCompulsion || isSizeChanged)
                {
                    if (isCompulsion || this.imageAxis != null)
                    {
                        if (this.imageAxis != null)
                        {
                            this.imageAxis.Dispose();
                        }
                        this.imageAxis = null;

                    }
                    if (isCompulsion || this.imageGX != null)
                    {
                        if (this.imageGX != null)
                        {
                            this.imageGX.Dispose();
                        }
                        this.imageGX = null;
                    }
                    if (isCompulsion || this.imageGY != null)
                    {
                        if (this.imageGY != null)
                        {
                            this.imageGY.Dispose();
                        }
                        this.imageGY = null;
                    }
                    if (isCompulsion || this.imageG != null)
                    {
                        if (this.imageG != null)
                        {
                            this.imageG.Dispose();
                        }
                        this.imageG = null;
                    }
                    if (isCompulsion || this.imageSpeed != null)
                    {
                        if (this.imageSpeed != null)
                        {
                            this.imageSpeed.Dispose();
                        }
                        this.imageSpeed = null;
                    }
                }
            }
            if (isCompulsion)
            {
                // Marks the scales, the chart rectangle and every layer for recomputation in the
                // next DrawChart.
                this.isSizeChanged = true;
            }
            // Every call requests a repaint, even when nothing was discarded.
            this.Invalidate();
        }

        /// <summary>
        /// チャートを描画します
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        /// <param name="w">描画エリア横幅</param>
        /// <param name="h">描画エリア立幅</param>
        private void DrawChart(System.Drawing.Graphics g, int w, int h)
        {
            // Works in two stages. When isSizeChanged is set, it recomputes the scales, the chart
            // rectangle, the axis layer and the four series layers, then clears the flag. Either
            // way it then clears g and stacks the axis layer, the visible series layers and the
            // legend.
            using (var pen = new Pen(this.ForeColor))
            using (var penBack = new Pen(this.BackColor))
            using (var penDimGray = new Pen(Color.DimGray))
            using (var brush = new SolidBrush(this.ForeColor))
            using (var brushPlotGColor = new SolidBrush(this.PlotGColor))
            using (var brushPlotVColor = new SolidBrush(this.PlotVColor))
            {
                #region 目盛描画用位置を取得
                if (isSizeChanged)
                {
                    #region チャプター情報より最大値・最小値を取得する

                    // The peak combined G and the peak speed over the frames from minValue to
                    // maxValue set the two vertical scales.
                    float maxG = 0;
                    float maxV = 0;
                    if (this.chpList != null && this.chpList.Count > 0)
                    {
                        int startIdx, startFrame, endIdx, endFrame;
                        PictureDataUtil.GetPictureIndex(this.chpList, this.minValue, out startIdx, out startFrame);
                        PictureDataUtil.GetPictureIndex(this.chpList, this.maxValue, out endIdx, out endFrame);

                        // Walks from the chapter containing minValue to the chapter containing
                        // maxValue, reading only the front camera frames.
                        for (int i = startIdx; i <= endIdx; i++)
                        {
                            SortedDictionary<int, VideoFrame> dic = chpList[i].GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
                            foreach (int key in dic.Keys)
                            {
                                // Frames before the start position in the first chapter are
                                // skipped.
                                if (i == startIdx && key < startFrame)
                                {
                                    continue;
                                }
                                if (i == endIdx && key > endFrame)
                                {
                                    // The break relies on SortedDictionary enumerating keys in
                                    // ascending order, so no later key in the last chapter can
                                    // still be in range.
                                    break;
                                }
                                VideoFrame frame = dic[key];
                                maxG = Math.Max(maxG, (float)frame.GValue);
                                maxV = Math.Max(maxV, frame.Speed);
                            }
                        }
                    }
                    // Speeds above 180 never stretch the axis, and the plotted speed points are
                    // capped the same way.
                    maxV = Math.Min(maxV, MAX_SPEED);
                    #endregion

                    #region 最大最小値を取得
                    if (maxG == 0)
                    {
                        //データ無しの場合は0.5G固定
                        maxG = 0.5F;
                    }
                    //最大 G値目盛 : 0.5G単位で切り上げ
                    this.maximum = (int)Math.Ceiling(maxG / INCREMENT_G_Y) * INCREMENT_G_Y;
                    // For a peak of 0.73, ceil(1.46) = 2 steps of 0.5 give maximum 1.0 and minimum
                    // 0. For a peak of 0.3 the result is maximum 0.5 and minimum 0.1.
                    if (maxG <= MIN_G_Y_MIN_BASE)
                    {
                        //最小 G値目盛 : 0.5以下の場合は 0.1 それ以外は 0
                        this.minimum = MIN_G_Y_MIN;
                    }
                    else
                    {
                        this.minimum = MIN_G_Y_DEFAULT;
                    }

                    // For the formula below, a peak of 10 gives floor(9 / 40) + 1 = 1 step, so 40.
                    // A peak exactly on a step, such as 120, stays at 120 because of the -1.
                    if (maxV == 0)
                    {
                        //データ無しの場合は10固定
                        maxV = 10;
                    }
                    //速度最大目盛 : 目盛増分にかからないように少し小さい値とって切り上げ
                    this.maximumSpeed = (float)((Math.Floor((maxV - 1) / INCREMENT_SPEED_Y) + 1) * INCREMENT_SPEED_Y);
                    #endregion

                    // The axis layer is drawn on a workBackColor background, which becomes
                    // transparent once all axis text has been written.
                    using (var imgAxisGraph = Graphics.FromImage(this.imageAxis))
                    {
                        imgAxisGraph.Clear(this.workBackColor);
                        imgAxisGraph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        #region 目盛描画用の座標
                        //目盛の幅
                        SizeF gSizeZero = imgAxisGraph.MeasureString(LEGEND_G, this.fontG);
                        SizeF spSizeZero = imgAxisGraph.MeasureString(LEGEND_KMH, this.fontSpeed);
                        //時間の目盛の高さ
                        SizeF haSizeZero = imgAxisGraph.MeasureString("00:00:00", this.fontStartTime);
                        string timeStr = LEGEND_SECOND;
                        // Spans over 600000 units switch the unit label to minutes, matching the
                        // 60000 divisor used for the tick numbers below.
                        if (this.GetFrameTimeSpan() > 600000)
                        {
                            timeStr = LEGEND_MINUTE;
                        }
                        //G値目盛の幅
                        SizeF gSizeMin = imgAxisGraph.MeasureString(this.minimum.ToString("f4"), this.fontG);
                        //速度目盛の幅
                        SizeF spSizeLabel = imgAxisGraph.MeasureString(this.maximumSpeed.ToString("f0"), this.fontSpeed);
                        #endregion

                        #region 余白幅を算出
                        //グラフ描画領域位置
                        float baseX = gSizeZero.Width + gSizeMin.Width;
                        // The chart starts to the right of the G legend and of the minimum
                        // formatted with four decimals, and below the row of HH:mm:ss times. The
                        // right margin leaves room for the vertical speed unit and the widest
                        // speed label, and the bottom margin leaves room for the time ticks.
                        float baseY = haSizeZero.Height;
                        this.chart = new RectangleF(
                            baseX,
                            baseY,
                            w - baseX - spSizeZero.Height - spSizeLabel.Width - 10,
                            h - baseY - fontSpeed.Height - 10);
                        #endregion

                        //目盛増幅
                        float incrementG = (this.maximum - minimum) / SPAN_Y;
                        // Both axes share SPAN_Y + 1 = 5 grid lines. With maximum 1.0 and minimum
                        // 0 the G ticks read +1.00, +0.75, +0.50, +0.25, +0.00; with speed 0..120
                        // they read 120, 90, 60, 30, 0.
                        float incrementSpeed = (this.maximumSpeed - this.minimumSpeed) / SPAN_Y;

                        // hei is the pixel gap between neighbouring horizontal grid lines.
                        float hei = this.chart.Height / SPAN_Y;
                        //背景
                        imgAxisGraph.DrawRectangle(penBack, 0, 0, w, h);

                        //G値
                        imgAxisGraph.DrawString(LEGEND_G, this.fontG, brushPlotGColor, 2f, this.chart.Y + (this.chart.Height - gSizeZero.Height) / 2);

                        //速度
                        StringFormat vsf = new StringFormat();
                        // The speed unit text runs vertically, to the right of the speed tick
                        // labels.
                        vsf.FormatFlags = StringFormatFlags.DirectionVertical;
                        imgAxisGraph.DrawString(LEGEND_KMH, this.fontSpeed, brushPlotVColor, 2f + this.chart.X + this.chart.Width + spSizeLabel.Width, this.chart.Y + (this.chart.Height - spSizeZero.Width) / 2, vsf);
                        vsf.Dispose();
                        // The time unit label sits under the right end of the chart, level with
                        // the tick numbers.
                        imgAxisGraph.DrawString(timeStr, this.fontTime, brush, 2f + this.chart.X + this.chart.Width + 10, this.chart.Y + this.chart.Height + 10);
                        //y軸目盛
                        SizeF gSizeMax = imgAxisGraph.MeasureString("+" + maximum.ToString("f2").Replace("-", "- "), this.fontG);
                        // The widest G label and the widest speed label set fixed columns, so
                        // every tick label is right-aligned against them.
                        SizeF spSizeMax = imgAxisGraph.MeasureString(maximumSpeed.ToString("f0"), fontSpeed);

                        for (int i = 0; i < (SPAN_Y + 1); i++)
                        {
                            //グラフ目盛
                            float tickValue = maximum - incrementG * i;
                            string tickLabel = tickValue.ToString("f2").Replace("-", "- ");
                            // Non-negative ticks get a leading plus sign; negative ones keep the
                            // minus, with a space inserted after it by the Replace.
                            if (tickValue >= 0)
                            {
                                tickLabel = "+" + tickLabel;
                            }
                            // Each label's width is subtracted from the widest label's width, so
                            // all numbers end at the same x.
                            SizeF gSizeWk = imgAxisGraph.MeasureString(tickLabel, this.fontG);
                            imgAxisGraph.DrawString(tickLabel, this.fontG, brushPlotGColor, 2f + gSizeZero.Width + gSizeMax.Width - gSizeWk.Width,
                                this.chart.Y + hei * i - this.fontG.Height / 2);
                            //速度目盛
                            tickValue = maximumSpeed - incrementSpeed * i;
                            tickLabel = tickValue.ToString("f0");
                            SizeF spSizeWk = imgAxisGraph.MeasureString(tickLabel, this.fontSpeed);
                            imgAxisGraph.DrawString(tickLabel, this.fontSpeed, brushPlotVColor, 2f + this.chart.X + this.chart.Width + spSizeMax.Width - spSizeWk.Width,
                                this.chart.Y + hei * i - this.fontSpeed.Height / 2);

                            //グラフの補助線
                            penDimGray.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            // A dotted grid line is drawn across the chart, followed by a short
                            // solid notch across the left edge of the frame.
                            imgAxisGraph.DrawLine(penDimGray, this.chart.X, this.chart.Y + hei * i, this.chart.X + this.chart.Width,
                                this.chart.Y + hei * i);
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            imgAxisGraph.DrawLine(pen, this.chart.X - 2, this.chart.Y + hei * i, this.chart.X + 2,
                                this.chart.Y + hei * i);
                        }

                        //領域枠
                        imgAxisGraph.DrawLine(pen, chart.X, chart.Y, chart.X, chart.Y + chart.Height);
                        // Only the left and bottom edges are drawn; the top and right stay open.
                        imgAxisGraph.DrawLine(pen, chart.X, chart.Y + chart.Height, chart.X + chart.Width, chart.Y + chart.Height);

                        #region X軸目盛(時間)
                        //X軸目盛(時間)
                        int tickInterval = 1000;
                        //再生時間の増分
                        int span = this.GetFrameTimeSpan();

                        // The tick interval depends on the span. For example, a span of 30000
                        // falls below 32000 and gives ticks at 0, 4000 … 28000, labelled 0 to 28
                        // seconds.
                        if (span < 11000)
                        {
                            tickInterval = 1000;
                        }
                        else if (span < 11000)
                        {
                            tickInterval = 1000;
                        }
                        else if (span < 16000)
                        {
                            tickInterval = 2000;
                        }
                        else if (span < 24000)
                        {
                            tickInterval = 3000;
                        }
                        else if (span < 32000)
                        {
                            tickInterval = 4000;
                        }
                        else if (span < 40000)
                        {
                            tickInterval = 5000;
                        }
                        else if (span < 80000)
                        {
                            tickInterval = 10000;
                        }
                        else if (span < 100000)
                        {
                            tickInterval = 15000;
                        }
                        else if (span < 130000)
                        {
                            tickInterval = 20000;
                        }
                        else if (span < 195000)
                        {
                            tickInterval = 30000;
                        }
                        else if (span < 260000)
                        {
                            tickInterval = 40000;
                        }
                        else if (span < 325000)
                        {
                            tickInterval = 50000;
                        }
                        else if (span < 390000)
                        {
                            tickInterval = 60000;
                        }
                        else if (span < 455000)
                        {
                            tickInterval = 70000;
                        }
                        else if (span < 520000)
                        {
                            tickInterval = 80000;
                        }
                        else if (span < 600000)
                        {
                            tickInterval = 90000;
                        }
                        else if (span < 960000)
                        {
                            tickInterval = 120000;
                        }
                        else if (span < 2400000)
                        {
                            tickInterval = 300000;
                        }
                        else
                        {
                            tickInterval = 600000;
                        }

                        // Ticks run from 0 up to the span inclusive, so the last label lands on
                        // the right edge only when the span is a multiple of the interval.
                        if (this.GetFrameTimeSpan() > 0)
                        {
                            for (int i = 0; i <= this.GetFrameTimeSpan(); i += tickInterval)
                            {
                                int timeUnit = 1000;
                                if (this.GetFrameTimeSpan() > 600000)
                                {
                                    timeUnit = 60000;
                                }
                                // Labels are whole seconds, or whole minutes above 600000 units. A
                                // span of 700000 uses a 120000 interval and is labelled 0, 2, 4 …
                                // 10.
                                string str = (i / timeUnit).ToString();
                                float strSize = imgAxisGraph.MeasureString(str, this.fontTime).Width;
                                // The tick x uses the same proportional mapping as GetLocation,
                                // with minValue already removed from i.
                                float pos = this.chart.X + this.chart.Width * i / this.GetFrameTimeSpan();
                                penDimGray.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                imgAxisGraph.DrawLine(penDimGray, pos, this.chart.Y, pos, this.chart.Y + this.chart.Height);
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                imgAxisGraph.DrawLine(pen, pos, this.chart.Y + this.chart.Height - 1, pos, this.chart.Y + this.chart.Height + 2);
                                imgAxisGraph.DrawString(str, this.fontTime, brush, pos - strSize / 2, this.chart.Y + this.chart.Height + 10);
                            }
                        }
                        #endregion

                        #region 開始終了時間・Gイベント発生時間
                        // The start and end clock times of the range are printed above the chart;
                        // a span of 1 or less skips them.
                        if (this.GetFrameTimeSpan() > 1)
                        {
                            var sTime = PictureDataUtil.GetCameraFrame(chpList, this.minValue);
                            var eTime = PictureDataUtil.GetCameraFrame(chpList, this.maxValue);
                            //開始終了左寄せ
                            float sPos = this.chart.X - 10;
                            float ePos = this.chart.X + this.chart.Width - haSizeZero.Width + 6;
                            imgAxisGraph.DrawString(sTime.Time.ToString("HH:mm:ss"), this.fontStartTime, brush, sPos, 0);
                            imgAxisGraph.DrawString(eTime.Time.ToString("HH:mm:ss"), this.fontStartTime, brush, ePos, 0);
                            if (playType == CommonConst.PlayType.Event)
                            {
                                var accTime = PictureDataUtil.GetCameraFrame(chpList, this.accidentValue);
                                //現在のフレームの座標を時間センターにして表示
                                PointF pos = this.GetLocation(this.accidentValue, this.maximum);
                                pos.X = pos.X - haSizeZero.Width / 2;
                                // The detection time is centred on its x and then clamped to stay
                                // between the start and end labels. If there is no room between
                                // them, the Max toward the start side wins.
                                pos.X = Math.Max(Math.Min(pos.X, ePos - haSizeZero.Width), sPos + haSizeZero.Width);
                                imgAxisGraph.DrawString(accTime.Time.ToString("HH:mm:ss"), this.fontStartTime, brush, pos.X, 0);
                            }
                        }
                        #endregion

                    }
                    // This runs after all axis text is drawn, so the antialiased edges keep their
                    // blend while the flat background vanishes. The event icon is drawn later, so
                    // none of its pixels become transparent.
                    imageAxis.MakeTransparent(workBackColor);
                    #endregion

                    #region 速度・G描画用の座標
                    //速度描画用の座標
                    Dictionary<int, PointF> points = new Dictionary<int, PointF>();
                    //描画するフレームの間隔
                    int minFrameSpan = 30;
                    // Series are sampled every 30 x units from minValue up to, but not including,
                    // maxValue, and each sample is plotted at i + 1. A range of 0..100 samples 0,
                    // 30, 60 and 90.
                    int gpsOffStart = -1;
                    int gpsOffEnd = -1;
                    // Maps the first sample of each run without GPS to the last sample of that
                    // run.
                    Dictionary<int, int> gpsOffFrames = new Dictionary<int, int>();
                    for (int i = minValue; i < maxValue; i += minFrameSpan)
                    {
                        VideoFrame frame = PictureDataUtil.GetCameraFrame(chpList, i);
                        points[i] = this.GetLocationSpeed(
                            i + 1,
                            Math.Min(frame.Speed, MAX_SPEED));

                        // If GPS is on at 0, off at 30 and 60, and on again at 90, the run 30 to
                        // 60 is recorded. A run still open when the loop ends is closed right
                        // after it.
                        if (frame.GPS)
                        {
                            //GPSが使用可能
                            if (gpsOffStart > -1 && gpsOffEnd > -1)
                            {
                                //GPSOffの開始済
                                gpsOffFrames[gpsOffStart] = gpsOffEnd;
                            }
                            //GPSOffの初期化
                            gpsOffStart = -1;
                            gpsOffEnd = -1;
                        }
                        else
                        {
                            //GPS未使用
                            if (gpsOffStart == -1)
                            {
                                //GPSOffが開始で初
                                gpsOffStart = i;
                            }
                            //前回のフレームを保存
                            gpsOffEnd = i;
                        }
                    }
                    if (gpsOffStart > -1 && gpsOffEnd > -1)
                    {
                        //GPSOffの開始済
                        gpsOffFrames[gpsOffStart] = gpsOffEnd;
                    }

                    //図形を書き込むグラフィックスを取得
                    using (var imgSpeedGraph = Graphics.FromImage(this.imageSpeed))
                    {
                        //線の太さ
                        using (var speedPen = new Pen(this.LineVColor, LINE_SIZE))
                        using (var gpsOffPen = new Pen(this.LineVColorGpsOff, LINE_SIZE))
                        {
                            //線の形状
                            speedPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                            //ポイント同士を線で繋ぐ（速度値は連続的であるため）
                            this.DrawLines(imgSpeedGraph, speedPen, points);

                            //GPS測定不可
                            gpsOffPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                            // Each run without GPS is drawn over the full speed line with the
                            // second pen, using the same points filtered to the run's keys. A run
                            // of one sample becomes a single dot.
                            foreach (int sKey in gpsOffFrames.Keys)
                            {
                                int eKey = gpsOffFrames[sKey];
                                //表示範囲に含まれない場合は無視
                                if ((this.minValue < eKey && this.maxValue > sKey))
                                {
                                    // Runs are clipped to minValue..maxValue, and the test above
                                    // keeps only runs that overlap that range.
                                    this.DrawLines(imgSpeedGraph, gpsOffPen, points, Math.Max(sKey, this.minValue), Math.Min(eKey, this.maxValue));
                                }
                            }
                        }
                    }

                    //G値(X)描画用の座標
                    points = new Dictionary<int, PointF>();
                    for (int i = minValue; i < maxValue; i += minFrameSpan)
                    {
                        // X values below the axis minimum are raised to it, so the line never
                        // drops under the chart bottom.
                        points[i] = this.GetLocation(
                            i + 1,
                            Math.Max((float)PictureDataUtil.GetCameraFrame(chpList, i).GX, this.minimum));
                    }

                    //図形を書き込むグラフィックスを取得
                    using (var imgGXGraph = Graphics.FromImage(this.imageGX))
                    {
                        //線の太さ
                        using (var linePen = new Pen(this.LineXColor, LINE_SIZE))
                        {
                            //線の形状
                            linePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                            //ポイント同士を線で繋ぐ（G値は連続的であるため）
                            this.DrawLines(imgGXGraph, linePen, points);
                        }
                    }

                    //G値(Y)描画用の座標
                    points = new Dictionary<int, PointF>();
                    for (int i = minValue; i < maxValue; i += minFrameSpan)
                    {
                        // Y values are raised to the axis minimum in the same way.
                        points[i] = this.GetLocation(
                            i + 1,
                            Math.Max((float)PictureDataUtil.GetCameraFrame(chpList, i).GY, this.minimum));
                    }

                    //図形を書き込むグラフィックスを取得
                    using (var imgGYGraph = Graphics.FromImage(this.imageGY))
                    {
                        //線の太さ
                        using (var linePen = new Pen(this.LineYColor, LINE_SIZE))
                        {
                            //線の形状
                            linePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                            //ポイント同士を線で繋ぐ（Y値は連続的であるため）
                            this.DrawLines(imgGYGraph, linePen, points);
                        }
                    }

                    //G値(合成値)描画用の座標
                    points = new Dictionary<int, PointF>();
                    for (int i = minValue; i < maxValue; i += minFrameSpan)
                    {
                        float val = (float)PictureDataUtil.GetCameraFrame(chpList, i).GValue;
                        // Combined values are raised to the axis minimum in the same way.
                        points[i] = this.GetLocation(i + 1, Math.Max(val, this.minimum));
                    }

                    //図形を書き込むグラフィックスを取得
                    using (var imgGGraph = Graphics.FromImage(this.imageG))
                    {
                        //線の太さ
                        using (var linePen = new Pen(this.LineGColor, LINE_SIZE))
                        {
                            //線の形状
                            linePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                            //ポイント同士を線で繋ぐ（G値は連続的であるため）
                            this.DrawLines(imgGGraph, linePen, points);
                        }
                    }

                    #endregion

                    #region アイコン描画

                    // In event mode the status icon is placed under the detection frame: centred
                    // on its x with a 3 px shift to the right, and 7 px below the chart bottom. It
                    // sits in the axis layer until the next rebuild.
                    if (playType == SportsDriveRecorder.Const.CommonConst.PlayType.Event &&
                        this.gStatusImage != null)
                    {
                        float iconSize = 16;
                        PointF pos = this.GetLocation(accidentValue, minimum);
                        using (var ig = Graphics.FromImage(imageAxis))
                        {
                            ig.DrawImage(
                                gStatusImage,
                                new RectangleF(pos.X - iconSize / 2 + 3, pos.Y + 7, iconSize, iconSize));
                        }
                    }

                    #endregion

                    // Clearing the flag makes later non-forced updates restack these layers
                    // without recomputing them.
                    this.isSizeChanged = false;
                }

                #region 描画

                //背景
                g.Clear(this.BackColor);
                // Later layers cover earlier ones where lines overlap: speed over combined G,
                // combined G over Y, and Y over X.
                g.DrawImage(this.imageAxis, 0, 0);
                if (this.visibleX)
                {
                    g.DrawImage(this.imageGX, 0, 0);
                }
                if (this.visibleY)
                {
                    g.DrawImage(this.imageGY, 0, 0);
                }
                if (this.visibleG)
                {
                    g.DrawImage(this.imageG, 0, 0);
                }
                if (this.visibleV)
                {
                    g.DrawImage(this.imageSpeed, 0, 0);
                }

                //凡例描画
                using (var img = this.CreateLegend())
                {
                    // A new legend image is made for each composite and placed 5 px inside the
                    // chart's top-left corner.
                    g.DrawImage(img, this.chart.X + 5, this.chart.Y + 5);
                }

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                #endregion
            }
        }

        /// <summary>
        /// インデックス付きの線を描写する。
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        /// <param name="pen">描写対象Pensオブジェクト</param>
        /// <param name="pts">描写対象座標のList</param>
        private void DrawLines(Graphics g, Pen pen, Dictionary<int, PointF> pts)
        {
            // Keeps every point whose key lies in the current x range.
            this.DrawLines(g, pen, pts, this.minValue, this.maxValue);
        }

        /// <summary>
        /// インデックス付きの線を描写する。
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        /// <param name="pen">描写対象Pensオブジェクト</param>
        /// <param name="pts">描写対象座標のList</param>
        /// <param name="startIndex">描写開始位置</param>
        /// <param name="endIndex">描写終了位置</param>
        private void DrawLines(Graphics g, Pen pen, Dictionary<int, PointF> pts, int startIndex, int endIndex)
        {
            List<PointF> lst = new List<PointF>();
            foreach (int key in pts.Keys)
            {
                // Both bounds are inclusive, so a run without GPS from 30 to 60 takes the points
                // at 30 and at 60.
                if (key >= startIndex && key <= endIndex)
                {
                    lst.Add(pts[key]);
                }
            }
            // Graphics.DrawLines needs at least two points, so a single point is drawn as a 1 px
            // circle and an empty list draws nothing.
            if (lst.Count == 1)
            {
                //線ではなく点のみ描画
                PointF point = lst[0];
                g.DrawEllipse(pen, point.X - 0.5f, point.Y - 0.5f, 1, 1);

            }
            else if (lst.Count > 1)
            {
                //線を描画
                g.DrawLines(pen, lst.ToArray());
            }
        }

        /// <summary>
        /// 凡例の画像を作成します。
        /// </summary>
        private Bitmap CreateLegend()
        {
            // Renders the designer legend into a bitmap on a translucent background with a border,
            // showing only the rows for visible series with their swatches recoloured. The caller
            // owns the returned bitmap and disposes it.
            Bitmap bmp = null;

            //表示・非表示を設定
            this.pnlSpeed.Visible = this.visibleV;
            this.pnlG.Visible = this.visibleG;
            this.pnlGX.Visible = this.visibleX;
            this.pnlGY.Visible = this.visibleY;
            // Row visibility and swatch colours are set before rendering, so the legend matches
            // the current properties.
            this.pnlAccident.Visible = this.visibleLegendAccident;
            //表示色を設定
            this.lblLineSpeed.ForeColor = this.lineVColor;
            this.lblLineGX.ForeColor = this.lineXColor;
            this.lblLineGY.ForeColor = this.lineYColor;
            this.lblLineG.ForeColor = this.lineGColor;
            this.lblLineAccident.ForeColor = this.accidentFrameColor;
            //凡例は透過するためにBitmapを取得して透過してから再び取得する
            using (Bitmap img = new Bitmap(pnlLegend.Width, pnlLegend.Height))
            {
                pnlLegend.DrawToBitmap(img, this.pnlLegend.DisplayRectangle);
                //MonoのDrawToBitmapは子コントロールを描かないため、表示中の行のラベルを描き足す
                using (Graphics lg = Graphics.FromImage(img))
                {
                    foreach (Control row in pnlLegend.Controls)
                    {
                        foreach (Control lbl in row.Controls)
                        {
                            // Hidden rows are skipped, so their labels are not painted over the
                            // panel image.
                            if (!row.Visible) { continue; }
                            using (Bitmap b = new Bitmap(lbl.Width, lbl.Height))
                            {
                                lbl.DrawToBitmap(b, new Rectangle(Point.Empty, lbl.Size));
                                lg.DrawImage(b, row.Left + lbl.Left, row.Top + lbl.Top);
                            }
                        }
                    }
                }
                // The panel's Magenta background from the designer becomes transparent, leaving
                // only the labels and swatches.
                img.MakeTransparent(pnlLegend.BackColor);
                bmp = new Bitmap(img.Width, img.Height);
                //凡例は背景色とボーダーを設定してから追加
                using (Graphics g = Graphics.FromImage(bmp))
                using (Pen pen = new Pen(this.legendBorderColor))
                {
                    //背景色と枠線を描画
                    g.Clear(Color.FromArgb(this.legendBackColorAlpha, this.legendBackColor));
                    // The border is inset by 1 px so that all four sides fall inside the bitmap.
                    Rectangle rect = pnlLegend.DisplayRectangle;
                    rect.Inflate(-1, -1);
                    g.DrawRectangle(pen, rect);
                    //凡例を描画
                    g.DrawImage(img, 0, 0);
                }
            }
            return bmp;
        }

        /// <summary>
        /// チャプター情報をもとにフレーム時間の増分を算出する
        /// </summary>
        private int GetFrameTimeSpan()
        {
            // Returns the length of minValue..maxValue, or 0 for an empty or inverted range.
            // GetLocation, GetLocationSpeed and the tick loop then skip dividing by the span.
            if (this.maxValue - this.minValue <= 0)
            {
                return 0;
            }
            return this.maxValue - this.minValue;
        }
        #endregion
    }
}
