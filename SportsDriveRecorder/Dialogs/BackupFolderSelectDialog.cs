/*
 * Lists the subfolders of a backup root in a combo box and, depending on the mode, either returns
 * the chosen folder or opens a CleanupDialog on it. The caller sets PathBackup, and for cleanup
 * also OpenSourcePath and MainForm, before showing the dialog, because OnLoad calls Init, which
 * reads the backup path. Init fills the tblFolders DataTable, which is bound to cmbFolders with
 * Name shown and Path as the value, so SelectedValue is a full directory path. In Normal mode OK
 * also asks the main form to reset lap data and closes only if that succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;

using DataLibrary;

namespace SportsDriveRecorder.Dialogs
{
    public class BackupFolderSelectDialog : CustomDialog
    {
        /// <summary>
        /// Normal is the default field value, so the parameterless constructor yields it.
        /// </summary>
        public enum Mode
        {
            Normal,
            Cleanup,
        }

        private Mode mode;
        private string pathBackup;
        private string openSourcePath;
        private frmMain frmMain;

        public string PathBackup
        {
            set
            {
                this.pathBackup = value;
            }
        }

		public string OpenSourcePath
        {
            set
            {
                this.openSourcePath = value;
            }
        }

		/// <summary>
		/// Returns the Path column of the selected row; with nothing selected SelectedValue is null
		/// and this throws, so read it only after OK.
		/// </summary>
		public string SelectBackupPath
		{
			get { return this.cmbFolders.SelectedValue.ToString(); }
		}

        public frmMain MainForm
        {
            set
            {
                this.frmMain = value;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the mode is stored.
        /// </summary>
        public BackupFolderSelectDialog(Mode mode) : this()
        {
            this.mode = mode;
        }

        public BackupFolderSelectDialog()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer texts carry the cleanup wording, so only Normal mode overwrites them.
            if (this.mode == Mode.Normal)
            {
                this.Title = "バックアップフォルダーの選択";
                this.label1.Text = "バックアップフォルダーを選択してください。";
            }

            this.Init();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.mode == Mode.Cleanup)
            {
                if (this.cmbFolders.SelectedValue != null)
                {
                    // クリーンアップ
                    using (CleanupDialog dialog = new CleanupDialog())
                    {
                        dialog.OpenSourcePath = this.openSourcePath;
                        dialog.CleanupDirPath = this.cmbFolders.SelectedValue.ToString();
                        dialog.StartPosition = FormStartPosition.CenterScreen;
                        dialog.MainForm = this.frmMain;
                        dialog.ShowDialog(this.Owner);

                        // Cleanup mode never sets DialogResult, so this dialog stays open;
                        // relisting makes the combo show the backup root's current subfolders.
                        Init();
                    }
                }
                else
                {
                    MessageBox.Show(this, "フォルダーを選択してください。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                if (this.cmbFolders.SelectedValue == null)
                {
                    MessageBox.Show(this, "フォルダーを選択してください。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

				// ラップリセット、スタート時間情報リセット
				if (this.frmMain != null)
				{
					if (this.frmMain.LapResetAndMessage() == false)
					{
						return;
					}
				}

				this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void Init()
        {
            // Clearing first keeps repeated calls, such as the one after a cleanup, from
            // duplicating rows.
            this.tblFolders.Rows.Clear();

            var dirs = IOUtil.GetDirectories(this.pathBackup);

            foreach (var dir in dirs)
            {
                string fileName = Path.GetFileName(dir);
                this.tblFolders.Rows.Add(fileName, dir);
            }
            // Mono のバインドでは行を足しても未選択のままになることがあるため先頭を選ぶ (未選択のままの OK は警告になる)
            if (this.cmbFolders.Items.Count > 0) { this.cmbFolders.SelectedIndex = 0; }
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
            this.cmbFolders = new ComboBox();
            this.dataSet = new System.Data.DataSet();
            this.tblFolders = new System.Data.DataTable();
            this.colName = new System.Data.DataColumn();
            this.colPath = new System.Data.DataColumn();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.label1 = new CustomLabel();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.cmbFolders);
            this.pnlMain.Size = new System.Drawing.Size(240, 104);
            // 
            // cmbFolders
            // 
            this.cmbFolders.DataSource = this.tblFolders;
            this.cmbFolders.DisplayMember = "Name";
            this.cmbFolders.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFolders.FormattingEnabled = true;
            this.cmbFolders.Location = new System.Drawing.Point(12, 27);
            this.cmbFolders.Name = "cmbFolders";
            this.cmbFolders.Size = new System.Drawing.Size(216, 20);
            this.cmbFolders.TabIndex = 1;
            this.cmbFolders.ValueMember = "Path";
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.tblFolders});
            // 
            // tblFolders
            // 
            this.tblFolders.Columns.AddRange(new System.Data.DataColumn[] {
            this.colName,
            this.colPath});
            this.tblFolders.TableName = "Folders";
            // 
            // colName
            // 
            this.colName.ColumnName = "Name";
            // 
            // colPath
            // 
            this.colPath.ColumnName = "Path";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(123, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(42, 69);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "クリーンアップするフォルダーを選択してください。";
            // 
            // BackupFolderSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.ClientSize = new System.Drawing.Size(240, 130);
            this.Name = "BackupFolderSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Title = "クリーンアップフォルダー選択";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblFolders)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private ComboBox cmbFolders;
        private Button btnCancel;
		private System.Data.DataSet dataSet;
		private System.Data.DataTable tblFolders;
		private System.Data.DataColumn colName;
		private System.Data.DataColumn colPath;
		private Button btnOk;
		private CustomLabel label1;
    }
}
