/*
 * A borderless form with no taskbar entry or icon that, on load, sizes itself to cover the entire
 * screen holding its owner, or its own screen when it has no owner.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 動画表示部を載せる枠なし全画面フォーム (表示中は呼び出し元が部品を移す)
    /// </summary>
    public class FullscreenDialog : Form
    {
        /// <summary>全画面表示中に使うツールチップ</summary>
        public ToolTip toolTip;

        private IContainer components;

        public FullscreenDialog()
        {
            // The container owns the tooltip, so Dispose below frees the tooltip along with the
            // form.
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            // With KeyPreview on, the form's key events fire before those of the focused child
            // control.
            this.KeyPreview = true;
            this.Name = "FullscreenDialog";
        }

        protected override void OnLoad(EventArgs e)
        {
            // 呼び出し元のある画面全体を覆う
            this.Bounds = Screen.FromControl(this.Owner ?? (Control)this).Bounds;
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
