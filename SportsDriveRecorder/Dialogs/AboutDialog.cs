using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// バージョン情報ダイアログ (製品名とファイルバージョン)
    /// </summary>
    public class AboutDialog : CustomDialog
    {
        public AboutDialog()
        {
            InitializeComponent();
            this.lblName.Text = CommonConst.APP_TITLE;
            this.lblVersion.Text = "Version " + AppUtil.FileVerInfo.FileVersion;
        }

        private void InitializeComponent()
        {
            this.lblName = new CustomLabel();
            this.lblVersion = new CustomLabel();
            this.btnOk = new Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblName);
            this.pnlMain.Controls.Add(this.lblVersion);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Size = new System.Drawing.Size(280, 100);
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(256, 22);
            this.lblName.TabIndex = 0;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 40);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(256, 15);
            this.lblVersion.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(193, 68);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 126);
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Title = "バージョン情報";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CustomLabel lblName;
        private CustomLabel lblVersion;
        private Button btnOk;
    }
}
