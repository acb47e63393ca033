using System;
using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 独自タイトル帯 (26px) を持つダイアログの基底クラス。派生クラスは pnlMain に部品を置く
    /// </summary>
    public class CustomDialog : Form
    {
        /// <summary>タイトル帯の高さ</summary>
        private const int TITLE_HEIGHT = 26;

        /// <summary>本体パネル (タイトル帯の下を埋める)</summary>
        protected CustomPanel pnlMain;

        private readonly Panel pnlTitle;
        private readonly TitleButton btnClose;
        private readonly TitleButton btnPopup;
        private string title = string.Empty;
        private Image titleImage;
        private Bitmap titleBackgroundImage;
        private bool canMaximize;
        private Point dragCursor;
        private Point dragLocation;
        private bool dragging;

        /// <summary>ポップアップボタンが押された</summary>
        public event EventHandler BtnPopupClick;

        public CustomDialog()
        {
            pnlMain = new CustomPanel { Name = "pnlMain", Dock = DockStyle.Fill };
            pnlTitle = new Panel { Name = "pnlTitle", Dock = DockStyle.Top, Height = TITLE_HEIGHT };
            btnClose = new TitleButton(false) { Dock = DockStyle.Right };
            btnPopup = new TitleButton(true) { Dock = DockStyle.Right };
            btnClose.Click += (s, e) => Close();
            btnPopup.Click += (s, e) => BtnPopupClick?.Invoke(this, e);
            pnlTitle.Controls.Add(btnPopup);
            pnlTitle.Controls.Add(btnClose);
            pnlTitle.Paint += pnlTitle_Paint;
            pnlTitle.MouseDown += pnlTitle_MouseDown;
            pnlTitle.MouseMove += pnlTitle_MouseMove;
            pnlTitle.MouseUp += (s, e) => dragging = false;
            pnlTitle.DoubleClick += (s, e) =>
            {
                if (canMaximize) { WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized; }
            };

            SuspendLayout();
            // Fill は Top より手前 (先に追加) に置く
            Controls.Add(pnlMain);
            Controls.Add(pnlTitle);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            ResumeLayout(false);
        }

        /// <summary>タイトル文字列</summary>
        public string Title
        {
            get { return title; }
            set { title = value ?? string.Empty; Text = title; pnlTitle.Invalidate(); }
        }

        /// <summary>タイトル帯に描く文字画像</summary>
        public Image TitleImage
        {
            set { titleImage = value; pnlTitle.Invalidate(); }
        }

        /// <summary>タイトル帯の背景画像 (幅に合わせて伸縮)</summary>
        public Bitmap TitleBackgroundImage
        {
            set { titleBackgroundImage = value; pnlTitle.Invalidate(); }
        }

        /// <summary>閉じるボタンの表示</summary>
        public bool BtnCloseVisible
        {
            set { btnClose.Visible = value; }
        }

        /// <summary>ポップアップボタンの表示</summary>
        public bool BtnPopupVisible
        {
            set { btnPopup.Visible = value; }
        }

        /// <summary>最大化を許す (タイトル帯のダブルクリックで切り替え)</summary>
        public bool CanMaximize
        {
            set { canMaximize = value; MaximizeBox = value; }
        }

        private void pnlTitle_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = pnlTitle.ClientRectangle;
            if (titleBackgroundImage != null)
            {
                g.DrawImage(titleBackgroundImage, rc);
            }
            else
            {
                using (Brush b = new SolidBrush(SystemColors.ActiveCaption)) { g.FillRectangle(b, rc); }
            }
            int x = 4;
            if (titleImage != null)
            {
                g.DrawImage(titleImage, x, (rc.Height - titleImage.Height) / 2, titleImage.Width, titleImage.Height);
                x += titleImage.Width + 4;
            }
            if (title.Length > 0)
            {
                Color color = titleBackgroundImage != null ? ForeColor : SystemColors.ActiveCaptionText;
                TextRenderer.DrawText(g, title, Font, new Rectangle(x, 0, rc.Width - x, rc.Height), color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }

        private void pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || WindowState == FormWindowState.Maximized) { return; }
            dragging = true;
            dragCursor = Cursor.Position;
            dragLocation = Location;
        }

        private void pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (!dragging) { return; }
            if ((MouseButtons & MouseButtons.Left) == 0) { dragging = false; return; }
            Point p = Cursor.Position;
            Location = new Point(dragLocation.X + p.X - dragCursor.X, dragLocation.Y + p.Y - dragCursor.Y);
        }

        /// <summary>
        /// タイトル帯のボタン (閉じる: ×, ポップアップ: 窓の図)
        /// </summary>
        private class TitleButton : Control
        {
            private readonly bool popup;
            private bool hover;

            public TitleButton(bool popup)
            {
                this.popup = popup;
                SetStyle(ControlStyles.Selectable, false);
                SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
                BackColor = Color.Transparent;
                Width = TITLE_HEIGHT;
                Cursor = Cursors.Hand;
            }

            protected override void OnMouseEnter(EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
            protected override void OnMouseLeave(EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Graphics g = e.Graphics;
                if (hover)
                {
                    using (Brush b = new SolidBrush(Color.FromArgb(64, Color.White))) { g.FillRectangle(b, ClientRectangle); }
                }
                int s = 10, x = (Width - s) / 2, y = (Height - s) / 2;
                using (Pen pen = new Pen(Color.White, 2f))
                {
                    if (popup)
                    {
                        g.DrawRectangle(pen, x, y, s, s);
                        g.DrawLine(pen, x, y + 2, x + s, y + 2);
                    }
                    else
                    {
                        g.DrawLine(pen, x, y, x + s, y + s);
                        g.DrawLine(pen, x + s, y, x, y + s);
                    }
                }
            }
        }
    }
}
