namespace SportsDriveRecorder.Dialogs
{
    partial class MovieTypeSelectDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCard = new System.Windows.Forms.Button();
            this.btnPC = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnBackup = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.None;
            this.pnlMain.Controls.Add(this.btnPC);
            this.pnlMain.Controls.Add(this.btnBackup);
            this.pnlMain.Controls.Add(this.btnCard);
            this.pnlMain.Size = new System.Drawing.Size(170, 99);
            // 
            // btnCard
            // 
            this.btnCard.BackColor = System.Drawing.SystemColors.Control;
            this.btnCard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCard.Location = new System.Drawing.Point(27, 9);
            this.btnCard.Name = "btnCard";
            this.btnCard.Size = new System.Drawing.Size(115, 23);
            this.btnCard.TabIndex = 0;
            this.btnCard.Text = "カードデータ";
            this.btnCard.UseVisualStyleBackColor = true;
            this.btnCard.Click += new System.EventHandler(this.btnCard_Click);
            // 
            // btnPC
            // 
            this.btnPC.BackColor = System.Drawing.SystemColors.Control;
            this.btnPC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPC.Location = new System.Drawing.Point(27, 67);
            this.btnPC.Name = "btnPC";
            this.btnPC.Size = new System.Drawing.Size(115, 23);
            this.btnPC.TabIndex = 2;
            this.btnPC.Text = "ファイル選択";
            this.btnPC.UseVisualStyleBackColor = true;
            this.btnPC.Click += new System.EventHandler(this.btnPC_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "画像情報データファイル (*.MP4;*.dat)|*.MP4;*.dat|すべてのファイル (*.*)|*.*";
            this.openFileDialog.Title = "ファイル選択";
            // 
            // btnBackup
            // 
            this.btnBackup.BackColor = System.Drawing.SystemColors.Control;
            this.btnBackup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBackup.Location = new System.Drawing.Point(27, 38);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(115, 23);
            this.btnBackup.TabIndex = 1;
            this.btnBackup.Text = "バックアップフォルダー";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // MovieTypeSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.ClientSize = new System.Drawing.Size(170, 125);
            this.Name = "MovieTypeSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Title = "映像種別選択";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCard;
        private System.Windows.Forms.Button btnPC;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button btnBackup;
    }
}
