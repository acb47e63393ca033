using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 罫線 (線種と色) を描くパネル
    /// </summary>
    public class CustomPanel : Panel
    {
        private Color borderColor = Color.Gray;
        private BorderStyle borderStyle = BorderStyle.Solid;

        public CustomPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>罫線の色</summary>
        [DefaultValue(typeof(Color), "Gray")]
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>罫線の種類</summary>
        [DefaultValue(BorderStyle.Solid)]
        public new BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // 文字列があれば中央に表示
            if (!string.IsNullOrEmpty(Text)) { TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor); }
            if (borderStyle == BorderStyle.None) { return; }
            using (Pen pen = new Pen(borderColor) { DashStyle = (DashStyle)(borderStyle - 1) })
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
