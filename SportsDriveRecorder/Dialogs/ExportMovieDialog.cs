/*
 * Gathers the choices for exporting the span between two millisecond positions as an MP4, with
 * optional date, speed, acceleration and coordinate overlays. OK runs its checks in order: minimum
 * length, a confirmation for long overlay jobs, a save-file prompt, then free-space estimates for
 * the temp folder and the destination; any failure returns without closing. Success closes with OK
 * and PathExport holding the chosen file, while Cancel and the Abort button close with Cancel and
 * Abort. For a cut video the overlay boxes are disabled and their setters keep them cleared.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Util;
using DataLibrary;
using CommonConst = SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder.Dialogs
{
    public class ExportMovieDialog : CustomDialog
    {
        public string PathExport
        {
            get => pathExport;
            set
            {
                this.pathExport = value;
            }
        }
        public bool ChkDatetime
        {
            get
            {
                return this.chkDatetime.Checked;
            }
            // For a cut video the incoming value is ignored and the box is forced off, matching
            // the disabled check boxes; the other three setters follow the same rule.
            set
            {
                if (this.isCutVideo) {
                    if (this.chkDatetime.Checked) {
                        this.chkDatetime.Checked = false;
                    }
                }
                else {
                    this.chkDatetime.Checked = value;
                }
            }
        }

        public bool ChkSpeed
        {
            get
            {
                return this.chkSpeed.Checked;
            }
            set
            {
                if (this.isCutVideo) {
                    if (this.chkSpeed.Checked) {
                        this.chkSpeed.Checked = false;
                    }
                }
                else {
                    this.chkSpeed.Checked = value;
                }
            }
        }

        public bool ChkAcceleration
        {
            get
            {
                return this.chkAcceleration.Checked;
            }
            set
            {
                if (this.isCutVideo) {
                    if (this.chkAcceleration.Checked) {
                        this.chkAcceleration.Checked = false;
                    }
                }
                else {
                    this.chkAcceleration.Checked = value;
                }
            }
        }

        public bool ChkPoint
        {
            get
            {
                return this.chkPoint.Checked;
            }
            set
            {
                if (this.isCutVideo) {
                    if (this.chkPoint.Checked) {
                        this.chkPoint.Checked = false;
                    }
                }
                else {
                    this.chkPoint.Checked = value;
                }
            }
        }
        /// <summary>
        /// 300000 ms, i.e. five minutes; spans at or above this ask for confirmation before overlay
        /// work.
        /// </summary>
        private const int CUTMOVIE_BUSY = 300000;
        private CommonConst.DispMode dispMode;
        /// <summary>
        /// Span bounds in ms; btnOk_Click uses their difference as the clip length.
        /// </summary>
        private int startSumFrameTS;
        private int endSumFrameTS;

        private string pathExport = string.Empty;
        private bool isCutVideo = false;
        private DataLibrary.CommonConst.RecMode recMode = DataLibrary.CommonConst.RecMode.NOMAL;

        private IContainer components;
        private CustomLabel label1;
        private CheckBox chkDatetime;
        private CheckBox chkSpeed;
        private CheckBox chkAcceleration;
        private CheckBox chkPoint;
        private Button btnOk;
        private Button btnCancel;
        private SaveFileDialog saveFileDialog;
        private Button btnAbort;
        private Label lblCutVideo;

        /// <summary>
        /// Fields are stored before InitializeComponent; the cut-video flag then either disables
        /// all four overlay boxes or hides the notice label.
        /// </summary>
        public ExportMovieDialog(int startSumFrameTS, int endSumFrameTS, CommonConst.DispMode dispMode, bool isCutVideo, DataLibrary.CommonConst.RecMode recMode)
        {
            this.startSumFrameTS = startSumFrameTS;
            this.endSumFrameTS = endSumFrameTS;
            this.dispMode = dispMode;
            this.isCutVideo = isCutVideo;
            this.recMode = recMode;

            InitializeComponent();

            if (this.isCutVideo)
            {
                this.chkDatetime.Enabled = false;
                this.chkSpeed.Enabled = false;
                this.chkAcceleration.Enabled = false;
                this.chkPoint.Enabled = false;
            }
            else
            {
                this.lblCutVideo.Visible = false;
                // The buttons are bottom-anchored, so shrinking the form by the label's height
                // moves them up into the freed space.
                this.Height -= this.lblCutVideo.Height;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            // Example: a 1500 ms span is below 2000 ms and is refused, with the message showing 2
            // seconds.
            if ((this.endSumFrameTS - this.startSumFrameTS) < CommonConst.MIN_CUTMOVIE)
            {
                MessageBox.Show(this, string.Format("選択範囲が {0}秒未満のため保存できません。",
                        CommonConst.MIN_CUTMOVIE / 1000), "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The long-duration confirmation applies only when at least one overlay is selected.
            if (this.chkDatetime.Checked || this.chkSpeed.Checked || this.chkAcceleration.Checked || this.chkPoint.Checked)
            {
                int spanMs = this.endSumFrameTS - this.startSumFrameTS;
                if (spanMs >= CUTMOVIE_BUSY)
                {
                    string strTime = ConvMsToTime(spanMs);

                    // Button2 makes Cancel the default, so pressing Enter does not start a long
                    // job.
                    DialogResult ret = MessageBox.Show(this, string.Format("映像切り取り処理に{0}以上かかります。" + Environment.NewLine +
                            "実行してもよろしいですか？", strTime), "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (ret != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            string dir;
            string filename;
            FileUtil.GetFileName(this.pathExport, out dir, out filename);

            // Falls back to DIR_PATH_CUT when the directory of the previous export path does not
            // exist.
            this.saveFileDialog.InitialDirectory = (Directory.Exists(dir)) ? dir : CommonConst.DIR_PATH_CUT;
            this.saveFileDialog.FileName = string.Empty;
            if (this.saveFileDialog.ShowDialog(this.Owner) == DialogResult.OK)
            {
                this.pathExport = saveFileDialog.FileName;

                // 残量チェック
                long exportSize;
                long outputSize;
                double fileCount;

                // Any mode other than HIGH_QUALITY and LONG, including NOMAL, uses the normal
                // span.
                switch (this.recMode)
                {
                    case DataLibrary.CommonConst.RecMode.HIGH_QUALITY:
                        fileCount = (double)(this.endSumFrameTS - this.startSumFrameTS) / CommonConst.REC_SPAN_HIGH_QUALITY;
                        break;
                    case DataLibrary.CommonConst.RecMode.LONG:
                        fileCount = (double)(this.endSumFrameTS - this.startSumFrameTS) / CommonConst.REC_SPAN_LONG;
                        break;
                    default:
                        fileCount = (double)(this.endSumFrameTS - this.startSumFrameTS) / CommonConst.REC_SPAN_NOMAL;
                        break;
                }

                // 端数切り上げ
                fileCount = Math.Ceiling(fileCount);
                // 作業用ファイルの分も含めるため、＋１
                fileCount += 1;

                // Worked example, normal mode, 300000 ms: 2.5 rounds up to 3, plus 1 gives 4, so
                // outputSize is 144 MB and exportSize 108 MB.
                outputSize = (int)fileCount * CommonConst.MOVE_FILE_SIZE;
                exportSize = outputSize - CommonConst.MOVE_FILE_SIZE;

                // Free bytes divided by 1048576 and truncated give whole MB; the temp drive must
                // hold both the working output and the export, 252 MB in the example above.
                if ((long)(IOUtil.GetFreeDriveSpace(CommonConst.DIR_PATH_TMP) / 1048576.0) < (outputSize + exportSize))
                {
                    MessageBox.Show(this, "ディスクの空き容量が不足しています。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // The destination only needs room for the exported size itself.
                if ((long)(IOUtil.GetFreeDriveSpace(this.pathExport) / 1048576.0) < exportSize)
                {
                    MessageBox.Show(this, "ディスクの空き容量が不足しています。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // Setting DialogResult closes the modal dialog; the caller then reads PathExport
                // for the chosen file.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The designer gives this button a Cancel result, which WinForms applies before raising
        /// Click, so this handler's Abort is what the caller sees.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Truncates to whole hours and minutes: 5400000 ms gives 1時間30分, while 300000 ms gives 5分
        /// with no hour part; seconds are dropped.
        /// </summary>
        private static string ConvMsToTime(int milliseconds)
        {
            string ret = string.Empty;

            int hours, minutes;

            hours = milliseconds / (1000 * 60 * 60);
            minutes = (milliseconds % (1000 * 60 * 60)) / (1000 * 60);

            if (0 < hours)
            {
                ret = hours.ToString() + "時間";
            }

            ret += minutes.ToString() + "分";

            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.label1 = new CustomLabel();
            this.chkDatetime = new CheckBox();
            this.chkSpeed = new CheckBox();
            this.chkAcceleration = new CheckBox();
            this.chkPoint = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.saveFileDialog = new SaveFileDialog();
            this.btnAbort = new Button();
            this.lblCutVideo = new Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblCutVideo);
            this.pnlMain.Controls.Add(this.btnAbort);
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.chkDatetime);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.chkSpeed);
            this.pnlMain.Controls.Add(this.chkPoint);
            this.pnlMain.Controls.Add(this.chkAcceleration);
            this.pnlMain.Size = new System.Drawing.Size(261, 122);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "映像に埋め込む付加情報を選択します。";
            // 
            // chkDatetime
            // 
            this.chkDatetime.AutoSize = true;
            this.chkDatetime.Location = new System.Drawing.Point(19, 30);
            this.chkDatetime.Name = "chkDatetime";
            this.chkDatetime.Size = new System.Drawing.Size(48, 16);
            this.chkDatetime.TabIndex = 1;
            this.chkDatetime.Text = "日時";
            this.chkDatetime.UseVisualStyleBackColor = true;
            // 
            // chkSpeed
            // 
            this.chkSpeed.AutoSize = true;
            this.chkSpeed.Location = new System.Drawing.Point(73, 30);
            this.chkSpeed.Name = "chkSpeed";
            this.chkSpeed.Size = new System.Drawing.Size(48, 16);
            this.chkSpeed.TabIndex = 2;
            this.chkSpeed.Text = "速度";
            this.chkSpeed.UseVisualStyleBackColor = true;
            // 
            // chkAcceleration
            // 
            this.chkAcceleration.AutoSize = true;
            this.chkAcceleration.Location = new System.Drawing.Point(127, 30);
            this.chkAcceleration.Name = "chkAcceleration";
            this.chkAcceleration.Size = new System.Drawing.Size(60, 16);
            this.chkAcceleration.TabIndex = 3;
            this.chkAcceleration.Text = "加速度";
            this.chkAcceleration.UseVisualStyleBackColor = true;
            // 
            // chkPoint
            // 
            this.chkPoint.AutoSize = true;
            this.chkPoint.Location = new System.Drawing.Point(193, 30);
            this.chkPoint.Name = "chkPoint";
            this.chkPoint.Size = new System.Drawing.Size(48, 16);
            this.chkPoint.TabIndex = 4;
            this.chkPoint.Text = "座標";
            this.chkPoint.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Anchor = AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(12, 87);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "保存";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(93, 87);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "戻る";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "mp4";
            this.saveFileDialog.Filter = "動画ファイル (*.mp4)|*.mp4";
            this.saveFileDialog.Title = "保存先";
            // 
            // btnAbort
            // 
            this.btnAbort.BackColor = System.Drawing.SystemColors.Control;
            this.btnAbort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAbort.Anchor = AnchorStyles.Bottom;
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbort.Location = new System.Drawing.Point(174, 87);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 7;
            this.btnAbort.Text = "モード終了";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // lblCutVideo
            // 
            this.lblCutVideo.ForeColor = System.Drawing.Color.Red;
            this.lblCutVideo.Location = new System.Drawing.Point(12, 49);
            this.lblCutVideo.Name = "lblCutVideo";
            this.lblCutVideo.Size = new System.Drawing.Size(229, 35);
            this.lblCutVideo.TabIndex = 8;
            this.lblCutVideo.Text = "※切り取り画像の場合は、新たに付加情報の埋め込みはできません";
            this.lblCutVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExportMovieDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(261, 148);
            this.Name = "ExportMovieDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Title = "映像切り取り";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
