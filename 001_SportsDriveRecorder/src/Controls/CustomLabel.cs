using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// ラベル (背景を透過して親の上に描画)
    /// </summary>
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
