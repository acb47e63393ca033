using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// カードドライブ (リムーバブルドライブ) 選択ダイアログ
    /// </summary>
    public class CardDriveSelectDialog : CustomDialog
    {
        /// <summary>Unix でカードとみなすファイルシステム</summary>
        private static readonly string[] CARD_FORMATS = { "vfat", "msdos", "exfat" };

        private string dirPathCard = string.Empty;
        private frmMain frmMain;

        /// <summary>カードドライブのルートパス (入力: 前回値, 出力: 選択値)</summary>
        public string DirPathCard
        {
            get { return this.dirPathCard; }
            set { this.dirPathCard = value ?? string.Empty; }
        }

        /// <summary>メインフォーム (OK 前のラップリセット確認に使う)</summary>
        public frmMain MainForm
        {
            set { this.frmMain = value; }
        }

        public CardDriveSelectDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 準備のできたリムーバブルドライブのルートパス一覧 (無ければ空配列)
        /// </summary>
        public string[] GetRemovableDrives()
        {
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            List<string> list = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (!drive.IsReady) { continue; }
                    string root = drive.RootDirectory.FullName;
                    // Unix ではドライブ種別が当てにならないので FAT 系のファイルシステムで判定 (EFI 区画は除く)
                    if (drive.DriveType == DriveType.Removable
                        || (unix && Array.IndexOf(CARD_FORMATS, drive.DriveFormat.ToLowerInvariant()) >= 0 && !root.StartsWith("/boot"))
                        || (unix && drive.DriveFormat == "fuse" && IsFuseCard(root)))
                    {
                        list.Add(root);
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return list.ToArray();
        }

        /// <summary>
        /// FUSE でマウントされたカード (fusefat, exfat-fuse) か: Mono は種別を "fuse" としか返さないので /proc/mounts で見る
        /// </summary>
        private static bool IsFuseCard(string root)
        {
            foreach (string line in File.ReadAllLines("/proc/mounts"))
            {
                string[] fields = line.Split(' ');
                if (fields.Length > 2 && fields[1].Replace("\\040", " ") == root)
                {
                    return fields[2] == "fuseblk" || fields[2].EndsWith("fat", StringComparison.Ordinal);
                }
            }
            return false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.cmbDrives.Items.Clear();
            foreach (string root in GetRemovableDrives())
            {
                this.cmbDrives.Items.Add(root);
                if (string.Equals(root.TrimEnd('\\', '/'), this.dirPathCard.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                {
                    this.cmbDrives.SelectedIndex = this.cmbDrives.Items.Count - 1;
                }
            }
            if (this.cmbDrives.SelectedIndex < 0 && this.cmbDrives.Items.Count > 0)
            {
                this.cmbDrives.SelectedIndex = 0;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.cmbDrives.SelectedItem == null)
            {
                MessageBox.Show(this, "ドライブを選択してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // ラップリセット、スタート時間情報リセット
            if (this.frmMain != null && this.frmMain.LapResetAndMessage() == false)
            {
                return;
            }
            this.dirPathCard = (string)this.cmbDrives.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.label1 = new CustomLabel();
            this.cmbDrives = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.cmbDrives);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Size = new System.Drawing.Size(240, 104);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "カードドライブを選択してください。";
            // 
            // cmbDrives
            // 
            this.cmbDrives.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDrives.Location = new System.Drawing.Point(12, 27);
            this.cmbDrives.Name = "cmbDrives";
            this.cmbDrives.Size = new System.Drawing.Size(216, 20);
            this.cmbDrives.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(42, 69);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(123, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // CardDriveSelectDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 130);
            this.Name = "CardDriveSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Title = "カードドライブ選択";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private CustomLabel label1;
        private ComboBox cmbDrives;
        private Button btnOk;
        private Button btnCancel;
    }
}
