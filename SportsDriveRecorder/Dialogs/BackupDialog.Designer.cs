namespace SportsDriveRecorder.Dialogs
{
	partial class BackupDialog
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupDialog));
			this.btnOk = new System.Windows.Forms.Button();
			this.txtFolderName = new System.Windows.Forms.TextBox();
			this.btnCheckOn = new System.Windows.Forms.Button();
			this.btnCheckOff = new System.Windows.Forms.Button();
			this.lblFreeDriveSize = new System.Windows.Forms.Label();
			this.lblFileSize = new System.Windows.Forms.Label();
			this.lblFolderNameTitle = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblFreeDriveSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblFileSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlFolderName = new System.Windows.Forms.Panel();
			this.dgvBackup = new SportsDriveRecorder.Controls.TreeDataGridView();
			this.pnlBackup = new System.Windows.Forms.Panel();
			this.pnlMain.SuspendLayout();
			this.pnlFolderName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).BeginInit();
			this.pnlBackup.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlBackup);
			this.pnlMain.Controls.Add(this.lblFreeDriveSizeTitle);
			this.pnlMain.Controls.Add(this.lblFreeDriveSize);
			this.pnlMain.Controls.Add(this.lblFileSize);
			this.pnlMain.Controls.Add(this.pnlFolderName);
			this.pnlMain.Controls.Add(this.lblFileSizeTitle);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnCheckOff);
			this.pnlMain.Controls.Add(this.btnCheckOn);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Size = new System.Drawing.Size(464, 310);
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.SystemColors.Control;
			this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOk.Location = new System.Drawing.Point(283, 275);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "実行";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// txtFolderName
			// 
			this.txtFolderName.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txtFolderName.Location = new System.Drawing.Point(83, 0);
			this.txtFolderName.MaxLength = 20;
			this.txtFolderName.Name = "txtFolderName";
			this.txtFolderName.Size = new System.Drawing.Size(169, 22);
			this.txtFolderName.TabIndex = 1;
			// 
			// btnCheckOn
			// 
			this.btnCheckOn.BackColor = System.Drawing.SystemColors.Control;
			this.btnCheckOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCheckOn.Location = new System.Drawing.Point(15, 216);
			this.btnCheckOn.Name = "btnCheckOn";
			this.btnCheckOn.Size = new System.Drawing.Size(75, 23);
			this.btnCheckOn.TabIndex = 1;
			this.btnCheckOn.Text = "全選択";
			this.btnCheckOn.UseVisualStyleBackColor = true;
			this.btnCheckOn.Click += new System.EventHandler(this.btnCheckOn_Click);
			// 
			// btnCheckOff
			// 
			this.btnCheckOff.BackColor = System.Drawing.SystemColors.Control;
			this.btnCheckOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCheckOff.Location = new System.Drawing.Point(94, 216);
			this.btnCheckOff.Name = "btnCheckOff";
			this.btnCheckOff.Size = new System.Drawing.Size(75, 23);
			this.btnCheckOff.TabIndex = 2;
			this.btnCheckOff.Text = "全選択解除";
			this.btnCheckOff.UseVisualStyleBackColor = true;
			this.btnCheckOff.Click += new System.EventHandler(this.btnCheckOff_Click);
			// 
			// lblFreeDriveSize
			// 
			this.lblFreeDriveSize.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFreeDriveSize.Location = new System.Drawing.Point(331, 218);
			this.lblFreeDriveSize.Name = "lblFreeDriveSize";
			this.lblFreeDriveSize.Size = new System.Drawing.Size(121, 15);
			this.lblFreeDriveSize.TabIndex = 4;
			this.lblFreeDriveSize.Text = "0 MB";
			this.lblFreeDriveSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFileSize
			// 
			this.lblFileSize.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFileSize.Location = new System.Drawing.Point(331, 241);
			this.lblFileSize.Name = "lblFileSize";
			this.lblFileSize.Size = new System.Drawing.Size(121, 15);
			this.lblFileSize.TabIndex = 6;
			this.lblFileSize.Text = "0 MB";
			this.lblFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFolderNameTitle
			// 
			this.lblFolderNameTitle.AutoSize = true;
			this.lblFolderNameTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFolderNameTitle.Location = new System.Drawing.Point(3, 3);
			this.lblFolderNameTitle.Name = "lblFolderNameTitle";
			this.lblFolderNameTitle.Size = new System.Drawing.Size(77, 15);
			this.lblFolderNameTitle.TabIndex = 0;
			this.lblFolderNameTitle.Text = "フォルダー名";
			// 
			// lblFreeDriveSizeTitle
			// 
			this.lblFreeDriveSizeTitle.AutoSize = true;
			this.lblFreeDriveSizeTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFreeDriveSizeTitle.Location = new System.Drawing.Point(182, 218);
			this.lblFreeDriveSizeTitle.Name = "lblFreeDriveSizeTitle";
			this.lblFreeDriveSizeTitle.Size = new System.Drawing.Size(116, 15);
			this.lblFreeDriveSizeTitle.TabIndex = 3;
			this.lblFreeDriveSizeTitle.Text = "ディスクの空き容量";
			// 
			// lblFileSizeTitle
			// 
			this.lblFileSizeTitle.AutoSize = true;
			this.lblFileSizeTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFileSizeTitle.Location = new System.Drawing.Point(182, 241);
			this.lblFileSizeTitle.Name = "lblFileSizeTitle";
			this.lblFileSizeTitle.Size = new System.Drawing.Size(146, 15);
			this.lblFileSizeTitle.TabIndex = 5;
			this.lblFileSizeTitle.Text = "バックアップデータの容量";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(376, 275);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pnlFolderName
			// 
			this.pnlFolderName.Controls.Add(this.lblFolderNameTitle);
			this.pnlFolderName.Controls.Add(this.txtFolderName);
			this.pnlFolderName.Location = new System.Drawing.Point(15, 275);
			this.pnlFolderName.Name = "pnlFolderName";
			this.pnlFolderName.Size = new System.Drawing.Size(262, 23);
			this.pnlFolderName.TabIndex = 7;
			// 
			// dgvBackup
			// 
			this.dgvBackup.AllowUserToAddRows = false;
			this.dgvBackup.AllowUserToDeleteRows = false;
			this.dgvBackup.AllowUserToResizeColumns = false;
			this.dgvBackup.AllowUserToResizeRows = false;
			this.dgvBackup.AutoGenerateColumns = false;
			this.dgvBackup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dgvBackup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvBackup.DataMember = "tblBackup";
			this.dgvBackup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvBackup.EventVisible = true;
			this.dgvBackup.Location = new System.Drawing.Point(0, 0);
			this.dgvBackup.MultiSelect = false;
			this.dgvBackup.Name = "dgvBackup";
			this.dgvBackup.RowHeadersVisible = false;
			this.dgvBackup.RowTemplate.Height = 21;
			this.dgvBackup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvBackup.Size = new System.Drawing.Size(440, 180);
			this.dgvBackup.TabIndex = 0;
			this.dgvBackup.CheckedChanged += new System.EventHandler(this.dgvBackup_CheckedChanged);
			// 
			// pnlBackup
			// 
			this.pnlBackup.Controls.Add(this.dgvBackup);
			this.pnlBackup.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlBackup.Location = new System.Drawing.Point(12, 15);
			this.pnlBackup.Name = "pnlBackup";
			this.pnlBackup.Size = new System.Drawing.Size(440, 180);
			this.pnlBackup.TabIndex = 0;
			// 
			// BackupDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BtnPopupVisible = false;
			this.ClientSize = new System.Drawing.Size(464, 336);
			this.Name = "BackupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Title = "バックアップデータ選択";
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.pnlFolderName.ResumeLayout(false);
			this.pnlFolderName.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).EndInit();
			this.pnlBackup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox txtFolderName;
		private System.Windows.Forms.Button btnCheckOff;
		private System.Windows.Forms.Button btnCheckOn;
		private System.Windows.Forms.Label lblFileSize;
		private System.Windows.Forms.Label lblFreeDriveSize;
		private SportsDriveRecorder.Controls.CustomLabel lblFolderNameTitle;
		private SportsDriveRecorder.Controls.CustomLabel lblFreeDriveSizeTitle;
		private SportsDriveRecorder.Controls.CustomLabel lblFileSizeTitle;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlFolderName;
		private SportsDriveRecorder.Controls.TreeDataGridView dgvBackup;
		private System.Windows.Forms.Panel pnlBackup;
	}
}
