using System.Drawing;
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

        /// <summary>
        /// 1 行の高さに足りないラベルの文字はここで描きます (Mono の Label はその文字を描かない)
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (AutoSize || Image != null || Font.Height <= ClientSize.Height)
            {
                base.OnPaint(e);
                return;
            }
            int align = (int)TextAlign;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                ((align & 0x444) != 0 ? TextFormatFlags.Right : (align & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : 0) |
                ((align & 0x070) != 0 ? TextFormatFlags.VerticalCenter : (align & 0x700) != 0 ? TextFormatFlags.Bottom : 0));
        }
    }
}
