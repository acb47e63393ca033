// DirectShowLib の代替 (stand-in for DirectShow and its .NET wrapper DirectShowLib).
// DirectShow はこの環境 (Linux/Mono) に無いため、プログラムが呼ぶ型とメンバーだけを同じ名前で持つ。
// FilterGraph は MP4 の長さ・画面サイズ・フレームレートをファイルのボックス (mvhd/tkhd/mdhd/stts) から読み、
// 実行・一時停止・停止・シーク・再生速度の時計を持つ。映像は描かず、音も出さない。
// 現在の画像の取得 (GetCurrentImage) は PATH 上の ffmpeg にその位置のフレームを取り出させる。
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    /// <summary>
    /// In DirectShowLib these are COM-imported interfaces with many more methods. Here they are
    /// plain .NET interfaces with only the members listed.
    /// </summary>
    public interface IBaseFilter { }

    public interface IFilterGraph
    {
        int AddFilter(IBaseFilter pFilter, string pName);
    }

    public interface IGraphBuilder : IFilterGraph
    {
        int RenderFile(string lpcwstrFile, string lpcwstrPlayList);
    }

    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
    }

    public interface IMediaSeeking
    {
        int GetDuration(out long pDuration);
        int GetCurrentPosition(out long pCurrent);
        int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags);
        int SetRate(double dRate);
    }

    public interface IBasicAudio
    {
        int put_Volume(int lVolume);
    }

    public interface IQualProp
    {
        int get_AvgFrameRate(out int piAvgFrameRate);
    }

    public interface IVMRFilterConfig9
    {
        int SetNumberOfStreams(int dwMaxStreams);
        int SetRenderingMode(VMR9Mode mode);
    }

    public interface IVMRWindowlessControl9
    {
        int GetNativeVideoSize(out int lpWidth, out int lpHeight, out int lpARWidth, out int lpARHeight);
        int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect);
        int SetVideoClippingWindow(IntPtr hwnd);
        int GetCurrentImage(out IntPtr lpDib);
    }

    public interface IVMRMixerControl9
    {
        int SetProcAmpControl(int dwStreamID, ref VMR9ProcAmpControl lpClrControl);
        int GetProcAmpControlRange(int dwStreamID, ref VMR9ProcAmpControlRange lpClrControl);
    }

    [Flags]
    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0x00,
        AbsolutePositioning = 0x01,
    }

    [Flags]
    public enum VMR9Mode
    {
        None = 0,
        Windowed = 0x1,
        Windowless = 0x2,
        Renderless = 0x4,
    }

    [Flags]
    public enum VMR9ProcAmpControlFlags
    {
        None = 0,
        Brightness = 0x1,
        Contrast = 0x2,
        Hue = 0x4,
        Saturation = 0x8,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9ProcAmpControl
    {
        public int dwSize;
        public VMR9ProcAmpControlFlags dwFlags;
        public float Brightness;
        public float Contrast;
        public float Hue;
        public float Saturation;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VMR9ProcAmpControlRange
    {
        public int dwSize;
        public VMR9ProcAmpControlFlags dwProperty;
        public float MinValue;
        public float MaxValue;
        public float DefaultValue;
        public float StepSize;
    }

    /// <summary>REFERENCE_TIME (100 ns) などの 64 ビット値</summary>
    public class DsLong
    {
        private readonly long value;
        public DsLong(long value) { this.value = value; }
        public long ToInt64() { return value; }
        public static implicit operator long(DsLong l) { return l.value; }
        public static implicit operator DsLong(long l) { return new DsLong(l); }
    }

    public class DsRect
    {
        public int left, top, right, bottom;
        public DsRect(int left, int top, int right, int bottom)
        {
            this.left = left; this.top = top; this.right = right; this.bottom = bottom;
        }
    }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            // Every negative HRESULT becomes a COMException with a generic message here.
            // DirectShowLib instead throws the exception type that Marshal maps for the code, such
            // as ArgumentException, with DirectShow's error text where it has one.
            if (hr < 0) { throw new COMException(string.Format("DirectShow error 0x{0:X8}", hr), hr); }
        }
    }

    /// <summary>HRESULT の値</summary>
    internal static class HR
    {
        public const int S_OK = 0;
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int VFW_E_NOT_FOUND = unchecked((int)0x80040216);
        public const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);
        public const int VFW_E_UNSUPPORTED_STREAM = unchecked((int)0x80040265);
        public const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
    }
}
