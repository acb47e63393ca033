using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 画像で描くトグルボタン (クリックでCheckedを切り替え、チェック中は押下の画像)
    /// </summary>
    public class PictureToggleButton : PictureButton
    {
        private bool isChecked;

        /// <summary>Checkedが変わった (同じ値の設定では発生しません)</summary>
        public event EventHandler CheckedChanged;

        public PictureToggleButton()
        {
            // 速い2回のクリックも2回切り替える
            SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) { return; }
                isChecked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override Image CurrentImage
        {
            get { return isChecked && Enabled ? ImagePushed ?? Image : base.CurrentImage; }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }
    }
}
