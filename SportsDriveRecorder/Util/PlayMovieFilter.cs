/*
 * Wraps one DirectShow filter graph that plays a chapter's MP4 file through a Video Mixing
 * Renderer 9, drawn windowless into an owner control's window. The constructor builds the whole
 * graph. The properties and methods then convert between milliseconds and 100 ns REFERENCE_TIME,
 * drive run, pause and stop, set volume, rate and brightness, and grab the current frame as a
 * Bitmap. Every call goes through the COM interfaces cached in the fields, so none may be used
 * after Dispose, which stops the graph and releases the renderer and graph.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// 1チャプター (MP4) の再生フィルタグラフ: ファイル → VMR9 (ウィンドウレス, 所有コントロールに表示) と音声
    /// </summary>
    class PlayMovieFilter : IDisposable
    {
        /// <summary>REFERENCE_TIME (100ns) の1msあたりの値</summary>
        private const long UNITS_PER_MS = 10000;

        /// <summary>
        /// graph and renderer are the COM objects this class releases. The other three fields are
        /// interfaces cast from those two objects.
        /// </summary>
        private IGraphBuilder graph;
        private IBaseFilter renderer;
        private IMediaControl mediaControl;
        private IMediaSeeking mediaSeeking;
        private IVMRWindowlessControl9 windowless;

        /// <summary>
        /// チャプターのグラフを作成します (開けなければ例外)
        /// </summary>
        public PlayMovieFilter(ChapterData chapter, Control owner)
        {
            // On any failure the partly built graph is released before the exception is rethrown,
            // so the caller never gets a half-built instance.
            try
            {
                graph = (IGraphBuilder)new FilterGraph();
                renderer = (IBaseFilter)new VideoMixingRenderer9();
                // The renderer is added before RenderFile so that rendering can connect the video
                // stream to it.
                DsError.ThrowExceptionForHR(graph.AddFilter(renderer, "Video Mixing Renderer 9"));
                IVMRFilterConfig9 config = (IVMRFilterConfig9)renderer;
                // Windowless mode and the stream count are set before RenderFile connects the
                // renderer's pins, which DirectShow requires.
                DsError.ThrowExceptionForHR(config.SetRenderingMode(VMR9Mode.Windowless));
                // ミキシングモード (明るさ調整に必要)
                DsError.ThrowExceptionForHR(config.SetNumberOfStreams(1));
                windowless = (IVMRWindowlessControl9)renderer;
                // Reading owner.Handle creates the window handle if the control has none yet.
                DsError.ThrowExceptionForHR(windowless.SetVideoClippingWindow(owner.Handle));
                DsError.ThrowExceptionForHR(graph.RenderFile(chapter.PathMp4, null));
                mediaControl = (IMediaControl)graph;
                mediaSeeking = (IMediaSeeking)graph;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>メディアの長さ [ms]</summary>
        public int Duration
        {
            get
            {
                long duration;
                DsError.ThrowExceptionForHR(mediaSeeking.GetDuration(out duration));
                // Example: a duration of 600,000,000 units gives 60,000 ms. The integer division
                // drops any remainder below one millisecond.
                return (int)(duration / UNITS_PER_MS);
            }
        }

        /// <summary>再生位置 [ms]</summary>
        public int Position
        {
            get
            {
                long position;
                DsError.ThrowExceptionForHR(mediaSeeking.GetCurrentPosition(out position));
                return (int)(position / UNITS_PER_MS);
            }
            set
            {
                // Seeks only the current position, and NoPositioning leaves the stop position
                // unchanged. value is widened to long before the multiplication, so large
                // millisecond values do not overflow int.
                DsError.ThrowExceptionForHR(mediaSeeking.SetPositions(new DsLong(value * UNITS_PER_MS), AMSeekingSeekingFlags.AbsolutePositioning, null, AMSeekingSeekingFlags.NoPositioning));
            }
        }

        /// <summary>再生速度 (1.0 = 標準)</summary>
        public double Rate { set { DsError.ThrowExceptionForHR(mediaSeeking.SetRate(value)); } }

        /// <summary>音量 (1/100 dB, -10000..0)。音声の無いファイルでは何もしない</summary>
        public int Volume
        {
            set
            {
                // If the graph does not expose IBasicAudio, nothing is set. The HRESULT of
                // put_Volume is discarded, so a rejected volume raises no exception.
                IBasicAudio audio = graph as IBasicAudio;
                if (audio != null) { audio.put_Volume(value); }
            }
        }

        /// <summary>平均フレームレート (fps × 100, 不明は0)</summary>
        public int AvgFrameRate
        {
            get
            {
                int rate;
                // A failing (negative) HRESULT maps to 0 instead of throwing.
                return ((IQualProp)renderer).get_AvgFrameRate(out rate) < 0 ? 0 : rate;
            }
        }

        /// <summary>映像の元のサイズ</summary>
        public Size VideoSize
        {
            get
            {
                int width, height, arWidth, arHeight;
                // Returns Size.Empty when the native size cannot be read.
                return windowless.GetNativeVideoSize(out width, out height, out arWidth, out arHeight) < 0 ? Size.Empty : new Size(width, height);
            }
        }

        /// <summary>明るさ調整ができるか</summary>
        public bool IsBrightnessSupport
        {
            get
            {
                VMR9ProcAmpControlRange range;
                return GetBrightnessRange(out range);
            }
        }

        /// <summary>明るさ (0.1..5.0, 1.0 = 標準): 対数で明るさの範囲に割り当てる</summary>
        public double Gamma
        {
            set
            {
                VMR9ProcAmpControlRange range;
                if (!GetBrightnessRange(out range)) { return; }
                double log = Math.Log10(value);
                // Log scale around the default: 1.0 gives log 0 and DefaultValue, 5.0 gives log 1
                // and MaxValue, and 0.1 gives log -1 and MinValue. The two sides are asymmetric:
                // 2.0 moves about 43% of the way up, while 0.5 moves about 30% of the way down.
                // Results beyond the range are clamped below.
                float brightness = range.DefaultValue + (float)(log >= 0 ? log / Math.Log10(5) * (range.MaxValue - range.DefaultValue) : -log * (range.MinValue - range.DefaultValue));
                VMR9ProcAmpControl control = new VMR9ProcAmpControl();
                // dwSize must hold the struct size, and dwFlags makes the renderer apply only the
                // Brightness field.
                control.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControl));
                control.dwFlags = VMR9ProcAmpControlFlags.Brightness;
                control.Brightness = Math.Max(range.MinValue, Math.Min(range.MaxValue, brightness));
                // Stream 0 is the single stream configured in the constructor.
                DsError.ThrowExceptionForHR(((IVMRMixerControl9)renderer).SetProcAmpControl(0, ref control));
            }
        }

        private bool GetBrightnessRange(out VMR9ProcAmpControlRange range)
        {
            // dwSize and dwProperty must be filled in before the query, and the renderer then
            // fills in the minimum, maximum and default values.
            range = new VMR9ProcAmpControlRange();
            range.dwSize = Marshal.SizeOf(typeof(VMR9ProcAmpControlRange));
            range.dwProperty = VMR9ProcAmpControlFlags.Brightness;
            IVMRMixerControl9 mixer = renderer as IVMRMixerControl9;
            // False when the renderer has no mixer control or the query fails, so Gamma returns
            // without changing anything and IsBrightnessSupport reports false.
            return mixer != null && mixer.GetProcAmpControlRange(0, ref range) >= 0;
        }

        public void Run() { DsError.ThrowExceptionForHR(mediaControl.Run()); }
        public void Pause() { DsError.ThrowExceptionForHR(mediaControl.Pause()); }
        public void Stop() { DsError.ThrowExceptionForHR(mediaControl.Stop()); }

        /// <summary>映像の表示範囲 (元映像の範囲 → 所有コントロール上の範囲)</summary>
        public void SetVideoPosition(Rectangle source, Rectangle destination)
        {
            // Right and Bottom of each Rectangle become the DsRect's right and bottom edges, so
            // both rectangles keep their sizes.
            DsError.ThrowExceptionForHR(windowless.SetVideoPosition(
                new DsRect(source.Left, source.Top, source.Right, source.Bottom),
                new DsRect(destination.Left, destination.Top, destination.Right, destination.Bottom)));
        }

        /// <summary>現在位置の画像 (元のサイズ)</summary>
        public Bitmap GetCurrentImage()
        {
            // GetCurrentImage allocates a packed DIB that must be freed with CoTaskMemFree. The
            // finally block frees it even when parsing throws.
            IntPtr dib;
            DsError.ThrowExceptionForHR(windowless.GetCurrentImage(out dib));
            try
            {
                // BITMAPINFOHEADER + 32ビットの画素 (下の行から)
                int headerSize = Marshal.ReadInt32(dib), width = Marshal.ReadInt32(dib, 4), height = Marshal.ReadInt32(dib, 8);
                // Offsets 0, 4, 8 and 14 of BITMAPINFOHEADER hold biSize, biWidth, biHeight and
                // biBitCount. Any bit depth other than 32 is rejected, because the stride below
                // assumes 4 bytes per pixel.
                if (Marshal.ReadInt16(dib, 14) != 32) { throw new NotSupportedException("DIB"); }
                // The pixels start right after the header, with a stride of width × 4.
                using (Bitmap bottomUp = new Bitmap(width, height, width * 4, PixelFormat.Format32bppRgb, dib + headerSize))
                {
                    // 複製は Clone で (libgdiplus では new Bitmap(image) の RotateFlip が効かない)
                    Bitmap bmp = bottomUp.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format32bppRgb);
                    // DIB rows run from bottom to top, so a vertical flip makes the image upright.
                    bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    return bmp;
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(dib);
            }
        }

        public void Dispose()
        {
            // Dispose also runs from the constructor's catch while some fields are still null, so
            // each step tolerates null and the method can run more than once.
            if (mediaControl != null) { mediaControl.Stop(); }
            // Only renderer and graph are released. The other fields are casts of those same
            // objects and are only cleared.
            Release(renderer);
            Release(graph);
            mediaControl = null;
            mediaSeeking = null;
            windowless = null;
            renderer = null;
            graph = null;
        }

        /// <summary>COMオブジェクトを解放します</summary>
        internal static void Release(object obj)
        {
            // Null and non-COM objects are ignored.
            if (obj != null && Marshal.IsComObject(obj)) { Marshal.ReleaseComObject(obj); }
        }
    }
}
