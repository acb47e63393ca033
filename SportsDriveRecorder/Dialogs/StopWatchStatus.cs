using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// ストップウォッチの状態
    /// </summary>
    public enum StopWatchStatus
    {
        /// <summary>
        /// 測定可能状態(デフォルト)
        /// </summary>
        Ready = 0,
        /// <summary>
        /// 測定中
        /// </summary>
        Start = 1,
        /// <summary>
        /// 測定停止中
        /// </summary>
        Stop = 2
    }
}
