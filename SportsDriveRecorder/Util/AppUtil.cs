/*
 * Static helpers for the application's version, a string lookup that knows only the file version
 * id, and a check that DirectShow's Video Mixing Renderer 9 can be created and set to windowless
 * mode.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using DirectShowLib;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// アプリケーション情報
    /// </summary>
    static class AppUtil
    {
        /// <summary>
        /// アプリケーションのバージョン情報
        /// </summary>
        public static FileVersionInfo FileVerInfo
        {
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// 文字列リソースを取得します (無ければ空文字)
        /// </summary>
        public static string GetStringResource(uint id)
        {
            try
            {
                // Only ID_FILE_VERSION gives text; any other id, or an exception, gives an empty
                // string.
                if (id == ResTemplId.ID_FILE_VERSION) { return FileVerInfo.FileVersion ?? string.Empty; }
            }
            catch (Exception) { }
            return string.Empty;
        }

        /// <summary>
        /// VMR9 (Video Mixing Renderer 9) をウィンドウレスモードで作成できるか
        /// </summary>
        public static bool CheckVMR9Supported()
        {
            IGraphBuilder graph = null;
            IBaseFilter renderer = null;
            try
            {
                graph = (IGraphBuilder)new FilterGraph();
                renderer = (IBaseFilter)new VideoMixingRenderer9();
                // Both HRESULTs must report success (>= 0); a COM error that throws, such as an
                // unregistered class, makes the result false.
                return graph.AddFilter(renderer, "Video Mixing Renderer 9") >= 0
                    && ((IVMRFilterConfig9)renderer).SetRenderingMode(VMR9Mode.Windowless) >= 0;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Both objects are released in finally, whether the check passed, failed or threw.
                PlayMovieFilter.Release(renderer);
                PlayMovieFilter.Release(graph);
            }
        }
    }
}
