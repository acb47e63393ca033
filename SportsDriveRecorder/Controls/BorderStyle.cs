using System.Security.Permissions;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 罫線の種類を表す列挙型
    /// </summary>
    public enum BorderStyle
    {
        /// <summary>
        /// 罫線を描画しません。
        /// </summary>
        None = 0,

        /// <summary>
        /// 破線
        /// </summary>
        Dash = 2,

        /// <summary>
        /// 鎖線
        /// </summary>
        DashDot = 4,

        /// <summary>
        /// 点で構成された破線
        /// </summary>
        DashDotDot = 5,

        /// <summary>
        /// 点線
        /// </summary>
        Dot = 3,

        /// <summary>
        /// 実線
        /// </summary>
        Solid = 1,
    }
}
