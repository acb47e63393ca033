// DirectShowLib の代替: フィルタグラフとビデオミキシングレンダラー 9 (stand-in, DirectShowLib.cs を参照)。
// 時計は 100 ns 単位 (REFERENCE_TIME)。映像・音声は出力しない。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DirectShowLib
{
    /// <summary>フィルタグラフマネージャー: ファイルの再生位置の時計</summary>
    public class FilterGraph : IGraphBuilder, IMediaControl, IMediaSeeking, IBasicAudio
    {
        private enum GraphState { Stopped, Paused, Running }

        private readonly List<IBaseFilter> filters = new List<IBaseFilter>();
        private readonly Stopwatch clock = new Stopwatch();
        private GraphState state = GraphState.Stopped;
        /// <summary>最後の開始・シーク時点の位置</summary>
        private long position;
        private double rate = 1.0;
        private int volume;

        /// <summary>描画したファイル (未描画は null)</summary>
        internal Mp4Source Source { get; private set; }

        /// <summary>現在位置 (実行中は経過時間×速度を加え, 長さで止まる)</summary>
        internal long Position
        {
            get
            {
                long p = position;
                // The position here is Stopwatch wall-clock time scaled by the rate, with no media
                // playing, whereas DirectShow reports the stream time of the running graph.
                if (state == GraphState.Running) { p += (long)(clock.Elapsed.Ticks * rate); }
                return Source == null ? 0 : Math.Min(p, Source.Duration);
            }
        }

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            if (pFilter == null) { return HR.E_POINTER; }
            filters.Add(pFilter);
            VideoMixingRenderer9 vmr = pFilter as VideoMixingRenderer9;
            if (vmr != null) { vmr.Graph = this; }
            return HR.S_OK;
        }

        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            if (lpcwstrFile == null) { return HR.E_POINTER; }
            if (!File.Exists(lpcwstrFile)) { return unchecked((int)0x80070002); }
            if (Source != null) { return HR.VFW_E_WRONG_STATE; }
            // Only MP4 files whose moov box gives a positive length are accepted, and anything
            // else returns VFW_E_UNSUPPORTED_STREAM. DirectShow instead builds the graph from the
            // filters registered for the file's type.
            Source = Mp4Source.Read(lpcwstrFile);
            return Source == null ? HR.VFW_E_UNSUPPORTED_STREAM : HR.S_OK;
        }

        public int Run() { return SetState(GraphState.Running); }
        public int Pause() { return SetState(GraphState.Paused); }
        public int Stop() { return SetState(GraphState.Stopped); }

        private int SetState(GraphState s)
        {
            position = Position;
            clock.Restart();
            state = s;
            return HR.S_OK;
        }

        public int GetDuration(out long pDuration)
        {
            pDuration = Source == null ? 0 : Source.Duration;
            return Source == null ? HR.E_NOTIMPL : HR.S_OK;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            pCurrent = Position;
            return Source == null ? HR.E_NOTIMPL : HR.S_OK;
        }

        public int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags)
        {
            if (Source == null) { return HR.E_NOTIMPL; }
            // Only an absolute current position is applied. The stop position and relative
            // positioning are ignored, which DirectShow's IMediaSeeking honours.
            if ((dwCurrentFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0)
            {
                if (pCurrent == null) { return HR.E_POINTER; }
                position = Math.Max(0, Math.Min((long)pCurrent, Source.Duration));
                clock.Restart();
            }
            return HR.S_OK;
        }

        public int SetRate(double dRate)
        {
            if (dRate <= 0) { return HR.E_INVALIDARG; }
            position = Position;
            clock.Restart();
            rate = dRate;
            return HR.S_OK;
        }

        public int put_Volume(int lVolume)
        {
            if (Source == null || !Source.HasAudio) { return HR.E_NOTIMPL; }
            if (lVolume < -10000 || lVolume > 0) { return HR.E_INVALIDARG; }
            // The volume is only stored, because nothing is played. In DirectShow it sets the
            // audio renderer's attenuation.
            volume = lVolume;
            return HR.S_OK;
        }
    }

    /// <summary>ビデオミキシングレンダラー 9 (ウィンドウレスモードのみ): 画面には描かない</summary>
    public class VideoMixingRenderer9 : IBaseFilter, IVMRFilterConfig9, IVMRWindowlessControl9, IVMRMixerControl9, IQualProp
    {
        private VMR9Mode mode = VMR9Mode.None;
        private int streams;
        private IntPtr clippingWindow;
        private DsRect source, destination;
        private float brightness;

        internal FilterGraph Graph { get; set; }

        private Mp4Source Video { get { return Graph == null || Graph.Source == null || Graph.Source.Width == 0 ? null : Graph.Source; } }

        public int SetNumberOfStreams(int dwMaxStreams)
        {
            if (dwMaxStreams < 1 || dwMaxStreams > 16) { return HR.E_INVALIDARG; }
            if (streams != 0 || Video != null) { return HR.VFW_E_WRONG_STATE; }
            streams = dwMaxStreams;
            return HR.S_OK;
        }

        public int SetRenderingMode(VMR9Mode mode)
        {
            if (mode != VMR9Mode.Windowed && mode != VMR9Mode.Windowless && mode != VMR9Mode.Renderless) { return HR.E_INVALIDARG; }
            // Only windowless mode is accepted, while DirectShow's VMR-9 also runs in windowed and
            // renderless modes.
            if (mode != VMR9Mode.Windowless) { return HR.E_NOTIMPL; }
            if (Video != null) { return HR.VFW_E_WRONG_STATE; }
            this.mode = mode;
            return HR.S_OK;
        }

        public int GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight)
        {
            Mp4Source v = Video;
            lpWidth = lpARWidth = v == null ? 0 : v.Width;
            lpHeight = lpARHeight = v == null ? 0 : v.Height;
            return mode != VMR9Mode.Windowless ? HR.VFW_E_WRONG_STATE : v == null ? HR.VFW_E_NOT_CONNECTED : HR.S_OK;
        }

        public int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect)
        {
            if (mode != VMR9Mode.Windowless) { return HR.VFW_E_WRONG_STATE; }
            if (lpSRCRect == null && lpDSTRect == null) { return HR.E_POINTER; }
            source = lpSRCRect ?? source;
            destination = lpDSTRect ?? destination;
            return HR.S_OK;
        }

        public int SetVideoClippingWindow(IntPtr hwnd)
        {
            if (mode != VMR9Mode.Windowless) { return HR.VFW_E_WRONG_STATE; }
            if (hwnd == IntPtr.Zero) { return HR.E_INVALIDARG; }
            // Nothing is ever painted into this window or the rectangles set above, unlike the
            // real renderer, which draws the video into its clipping window.
            clippingWindow = hwnd;
            return HR.S_OK;
        }

        /// <summary>現在位置の画像をボトムアップの 32 ビット DIB (BITMAPINFOHEADER + 画素, CoTaskMem) で返す</summary>
        public int GetCurrentImage(out IntPtr lpDib)
        {
            lpDib = IntPtr.Zero;
            Mp4Source v = Video;
            if (mode != VMR9Mode.Windowless) { return HR.VFW_E_WRONG_STATE; }
            if (v == null) { return HR.VFW_E_NOT_CONNECTED; }
            // The frame comes from running ffmpeg at the graph clock's position, so it fails with
            // E_FAIL when ffmpeg cannot run. DirectShow copies the frame the renderer already
            // holds.
            byte[] pixels = v.GrabBgra(Graph.Position, brightness / 100);
            if (pixels == null) { return HR.E_FAIL; }
            lpDib = Marshal.AllocCoTaskMem(40 + pixels.Length);
            int[] header = { 40, v.Width, v.Height, 1 | (32 << 16), 0, pixels.Length, 0, 0, 0, 0 };
            Marshal.Copy(header, 0, lpDib, header.Length);
            Marshal.Copy(pixels, 0, lpDib + 40, pixels.Length);
            return HR.S_OK;
        }

        public int SetProcAmpControl(int dwStreamID, ref VMR9ProcAmpControl lpClrControl)
        {
            int hr = CheckProcAmp(dwStreamID, lpClrControl.dwSize, typeof(VMR9ProcAmpControl));
            if (hr < 0) { return hr; }
            if ((lpClrControl.dwFlags & ~VMR9ProcAmpControlFlags.Brightness) != 0) { return HR.E_NOTIMPL; }
            if (lpClrControl.Brightness < -100 || lpClrControl.Brightness > 100) { return HR.E_INVALIDARG; }
            brightness = lpClrControl.Brightness;
            return HR.S_OK;
        }

        public int GetProcAmpControlRange(int dwStreamID, ref VMR9ProcAmpControlRange lpClrControl)
        {
            int hr = CheckProcAmp(dwStreamID, lpClrControl.dwSize, typeof(VMR9ProcAmpControlRange));
            if (hr < 0) { return hr; }
            if (lpClrControl.dwProperty != VMR9ProcAmpControlFlags.Brightness) { return HR.E_NOTIMPL; }
            lpClrControl.MinValue = -100;
            lpClrControl.MaxValue = 100;
            lpClrControl.DefaultValue = 0;
            lpClrControl.StepSize = 1;
            return HR.S_OK;
        }

        /// <summary>画質調整はミキシングモード (SetNumberOfStreams 済み) で接続後のみ</summary>
        private int CheckProcAmp(int stream, int size, Type type)
        {
            if (size != Marshal.SizeOf(type) || stream < 0 || stream >= Math.Max(streams, 1)) { return HR.E_INVALIDARG; }
            return streams == 0 || Video == null ? HR.VFW_E_WRONG_STATE : HR.S_OK;
        }

        /// <summary>平均フレームレート (fps × 100)</summary>
        public int get_AvgFrameRate(out int piAvgFrameRate)
        {
            Mp4Source v = Video;
            piAvgFrameRate = v == null ? 0 : v.FrameRate100;
            return v == null ? HR.VFW_E_NOT_CONNECTED : HR.S_OK;
        }
    }

    /// <summary>MP4 のボックスから読んだ長さ・映像サイズ・フレームレート</summary>
    internal class Mp4Source
    {
        public string Path { get; private set; }
        /// <summary>長さ (100 ns)</summary>
        public long Duration { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>fps × 100</summary>
        public int FrameRate100 { get; private set; }
        public bool HasAudio { get; private set; }

        // 読込中のトラック
        private int trackWidth, trackHeight;
        private long trackTimescale, sampleCount, sampleTicks;
        private string handler;

        /// <summary>moov/mvhd が無ければ null</summary>
        public static Mp4Source Read(string path)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] head = new byte[16];
                    for (long pos = 0; pos + 8 <= fs.Length;)
                    {
                        fs.Position = pos;
                        fs.Read(head, 0, 16);
                        long size = U32(head, 0);
                        int headSize = 8;
                        if (size == 1) { size = (U32(head, 8) << 32) | U32(head, 12); headSize = 16; }
                        else if (size == 0) { size = fs.Length - pos; }
                        if (size < headSize) { break; }
                        if (Encoding.ASCII.GetString(head, 4, 4) == "moov")
                        {
                            byte[] moov = new byte[size - headSize];
                            fs.Position = pos + headSize;
                            if (fs.Read(moov, 0, moov.Length) < moov.Length) { break; }
                            Mp4Source s = new Mp4Source { Path = path };
                            s.ReadBoxes(moov, 0, moov.Length);
                            return s.Duration > 0 ? s : null;
                        }
                        pos += size;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        private void ReadBoxes(byte[] d, int pos, int end)
        {
            while (pos + 8 <= end)
            {
                long size = U32(d, pos);
                if (size < 8 || pos + size > end) { break; }
                int body = pos + 8, bodyEnd = (int)(pos + size);
                bool v1 = body < bodyEnd && d[body] == 1;
                switch (Encoding.ASCII.GetString(d, pos + 4, 4))
                {
                    case "trak":
                        handler = null;
                        sampleCount = sampleTicks = 0;
                        ReadBoxes(d, body, bodyEnd);
                        if (handler == "soun") { HasAudio = true; }
                        if (handler == "vide" && Width == 0)
                        {
                            Width = trackWidth;
                            Height = trackHeight;
                            FrameRate100 = sampleTicks == 0 ? 0 : (int)(sampleCount * trackTimescale * 100 / sampleTicks);
                        }
                        break;
                    case "mdia": case "minf": case "stbl":
                        ReadBoxes(d, body, bodyEnd);
                        break;
                    case "mvhd":
                        long timescale = U32(d, body + (v1 ? 20 : 12));
                        long duration = v1 ? (U32(d, body + 24) << 32) | U32(d, body + 28) : U32(d, body + 16);
                        Duration = timescale == 0 ? 0 : duration * 10000000 / timescale;
                        break;
                    case "tkhd":
                        trackWidth = (int)(U32(d, bodyEnd - 8) >> 16);
                        trackHeight = (int)(U32(d, bodyEnd - 4) >> 16);
                        break;
                    case "mdhd":
                        trackTimescale = U32(d, body + (v1 ? 20 : 12));
                        break;
                    case "hdlr":
                        handler = Encoding.ASCII.GetString(d, body + 8, 4);
                        break;
                    case "stts":
                        for (int i = 0, n = (int)U32(d, body + 4); i < n; i++)
                        {
                            long count = U32(d, body + 8 + 8 * i);
                            sampleCount += count;
                            sampleTicks += count * U32(d, body + 12 + 8 * i);
                        }
                        break;
                }
                pos = bodyEnd;
            }
        }

        /// <summary>位置 (100 ns) のフレームを ffmpeg で取り出す: 下の行から順の BGRA, 失敗は null</summary>
        public byte[] GrabBgra(long position, float brightness)
        {
            long frame = FrameRate100 > 0 ? 1000000000L / FrameRate100 : 0;
            double sec = Math.Max(0, Math.Min(position, Duration - frame)) / 1e7;
            string filter = string.Format(CultureInfo.InvariantCulture, "scale={0}:{1},vflip{2}", Width, Height,
                brightness != 0 ? ",eq=brightness=" + brightness.ToString(CultureInfo.InvariantCulture) : "");
            var info = new ProcessStartInfo("ffmpeg", string.Format(CultureInfo.InvariantCulture,
                "-nostdin -loglevel error -ss {0:0.000} -i \"{1}\" -frames:v 1 -vf {2} -f rawvideo -pix_fmt bgra pipe:1", sec, Path, filter))
            { UseShellExecute = false, RedirectStandardOutput = true };
            try
            {
                using (Process p = Process.Start(info))
                using (MemoryStream ms = new MemoryStream())
                {
                    p.StandardOutput.BaseStream.CopyTo(ms);
                    p.WaitForExit();
                    return ms.Length == (long)Width * Height * 4 ? ms.ToArray() : null;
                }
            }
            catch (Exception) { return null; }
        }

        private static long U32(byte[] d, int i)
        {
            return ((long)d[i] << 24) | ((long)d[i + 1] << 16) | ((long)d[i + 2] << 8) | d[i + 3];
        }
    }
}
