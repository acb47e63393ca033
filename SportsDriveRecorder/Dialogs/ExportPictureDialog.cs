/*
 * Sets up a screen capture saved as a JPG and records which overlays the caller should embed: date
 * and time, speed, acceleration and coordinates. The cut-video flag is fixed in the constructor.
 * It disables the four check boxes and shows a red notice, or it hides the notice and shrinks the
 * dialog. The property setters also follow that flag. OK asks for a save path and closes the
 * dialog only once a file name is chosen. Cancel ends the dialog with DialogResult.Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 画面キャプチャーダイアログ
    /// </summary>
    public partial class ExportPictureDialog : CustomDialog
    {
        /// <summary>
        /// 保存先
        /// </summary>
        private string pathExport = string.Empty;
        
        /// <summary>
        /// 保存先
        /// </summary>
        public string PathExport
        {
            get { return this.pathExport; }
            set { this.pathExport = value; }
        }

        /// <summary>
        /// 日時チェックボックスのチェック状態
        /// </summary>
        public bool ChkDatetime
        {
            get { return this.chkDatetime.Checked; }
            set
            {
                // For a cut video the requested value is ignored and the box is only ever cleared,
                // so the getter returns false in that mode. ChkSpeed, ChkAcceleration and ChkPoint
                // follow the same rule.
                if (!this.isCutVideo)
                {
                    this.chkDatetime.Checked = value;
                }
                else
                {
                    if (this.chkDatetime.Checked)
                    {
                        this.chkDatetime.Checked = false;
                    }
                }

            }
        }

        /// <summary>
        /// 速度チェックボックスのチェック状態
        /// </summary>
        public bool ChkSpeed
        {
            get { return this.chkSpeed.Checked; }
            set
            {
                if (!this.isCutVideo)
                {
                    this.chkSpeed.Checked = value;
                }
                else
                {
                    if (this.chkSpeed.Checked)
                    {
                        this.chkSpeed.Checked = false;
                    }
                }

            }
        }

        /// <summary>
        /// 加速度チェックボックスのチェック状態
        /// </summary>
        public bool ChkAcceleration
        {
            get { return this.chkAcceleration.Checked; }
            set
            {
                if (!this.isCutVideo)
                {
                    this.chkAcceleration.Checked = value;
                }
                else
                {
                    if (this.chkAcceleration.Checked)
                    {
                        this.chkAcceleration.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// 座標チェックボックスのチェック状態
        /// </summary>
        public bool ChkPoint
        {
            get { return this.chkPoint.Checked; }
            set
            {
                if (!this.isCutVideo)
                {
                    this.chkPoint.Checked = value;
                }
                else
                {
                    if (this.chkPoint.Checked)
                    {
                        this.chkPoint.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// 表示モード
        /// </summary>
        private CommonConst.DispMode dispMode;

        /// <summary>
        /// 切り取り動画かどうか
        /// </summary>
        private bool isCutVideo;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="dispMode">表示モード</param>
        /// <param name="isCutVideo">切り取り動画かどうか</param>
        public ExportPictureDialog(CommonConst.DispMode dispMode, bool isCutVideo)
        {
            InitializeComponent();

            this.dispMode = dispMode;
            // The setters read this flag, which is final once the constructor returns, so any
            // property set by the caller follows it.
            this.isCutVideo = isCutVideo;

            // 切り取り画像の場合は付加情報を選択不可にし、それ以外はコメントを隠してダイアログを小さくする
            if (isCutVideo)
            {
                this.chkDatetime.Enabled = false;
                this.chkSpeed.Enabled = false;
                this.chkAcceleration.Enabled = false;
                this.chkPoint.Enabled = false;
            }
            else
            {
                this.lblCutVideo.Visible = false;
                // With the notice hidden, the form height drops by the label's 35 px, taking up
                // the empty band above the buttons.
                this.Height -= this.lblCutVideo.Height;
            }
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string dirName;
            string fileName;
            // PathExport is split so that its directory can seed the save dialog.
            FileUtil.GetFileName(this.pathExport, out dirName, out fileName);
            dirName =
                    Directory.Exists(dirName) ? dirName : CommonConst.DIR_PATH_SNAPSHOT;
            this.saveFileDialog.InitialDirectory = dirName;
            // The name box starts empty, and the designer sets DefaultExt to jpg, so a name typed
            // without an extension becomes a .jpg file.
            this.saveFileDialog.FileName = string.Empty;

            // If the save dialog is cancelled, this dialog stays open and PathExport keeps its old
            // value.
            if (this.saveFileDialog.ShowDialog(this.Owner) == DialogResult.OK)
            {
                // OKならフォーム閉じる
                pathExport = this.saveFileDialog.FileName;
                // Setting DialogResult ends this modal dialog; PathExport now holds the full file
                // path the caller should write.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// キャンセルボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 終了
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
