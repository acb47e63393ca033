/*
 * Lets the user pick one video source with three buttons, each opening its own picker: a removable
 * card drive, a backup folder, or a single MP4 file. The caller sets the starting paths and the
 * main form before showing the dialog. A picker that returns OK records its result and the source
 * kind, then sets DialogResult to OK, which ends this dialog. A picker that is cancelled leaves
 * this dialog open with its state unchanged. Afterwards the caller reads SelectMovieType plus
 * DirPathCard, SelectBackupPath or DirPathPC.
 */
using System;
using System.Windows.Forms;
using System.IO;

using DataLibrary;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    public partial class MovieTypeSelectDialog : CustomDialog
    {
        /// <summary>
        /// Tells the caller which of the three buttons produced the OK result.
        /// </summary>
        public enum MovieType
        {
            Card,
            Backup,
            PC
        }

        /// <summary>
        /// メインフォーム
        /// </summary>
        private frmMain frmMain;

        /// <summary>
        /// カードデータパス
        /// </summary>
        private string dirPathCard = string.Empty;
        /// <summary>
        /// バックアップデータパス
        /// </summary>
        private string dirPathBackup = string.Empty;
        /// <summary>
        /// PCデータパス
        /// </summary>
        private string dirPathPC = string.Empty;

        /// <summary>
        /// 選択された種別
        /// </summary>
        private MovieType selectMovieType = MovieType.PC;
        /// <summary>
        /// 選択されたバックアップのパス
        /// </summary>
        private string selectBackupPath = string.Empty;

        /// <summary>
        /// カードデータパス
        /// </summary>
        public string DirPathCard
        {
            get { return this.dirPathCard; }
            set { this.dirPathCard = value; }
        }
        /// <summary>
        /// バックアップデータパス
        /// </summary>
        public string DirPathBackup
        {
            get { return this.dirPathBackup; }
            set { this.dirPathBackup = value; }
        }
        /// <summary>
        /// PCデータパス
        /// </summary>
        public string DirPathPC
        {
            get { return this.dirPathPC; }
            set { this.dirPathPC = value; }
        }

        /// <summary>
        /// 選択された種別
        /// </summary>
        public MovieType SelectMovieType
        {
            // Starts as PC even when nothing was picked, so read it only after the dialog returned
            // OK.
            get { return this.selectMovieType; }
        }
        /// <summary>
        /// 選択されたバックアップのパス
        /// </summary>
        public string SelectBackupPath
        {
            get { return this.selectBackupPath; }
        }

        /// <summary>
        /// メインフォーム
        /// </summary>
        public frmMain MainForm
        {
            // Write-only; the main form is handed to the card and backup pickers and used for the
            // lap check before a file is chosen.
            set { this.frmMain = value; }
        }

        public MovieTypeSelectDialog()
        {
            InitializeComponent();

            // Replaces the designer's filter, which also listed .dat and all files, so only MP4
            // files are offered.
            this.openFileDialog.Filter = "画像情報データファイル (*.MP4)|*.MP4";
        }

        /// <summary>
        /// キーを押された時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Escape closes the dialog without touching any selection field, so the caller's
            // previous values stay as they were.
            if (e.KeyChar == (char)Keys.Escape)
            {
                // Escキーで閉じる
                Close();
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// カードドライブ選択
        /// </summary>
        private void btnCard_Click(object sender, EventArgs e)
        {
            using (var dialog = new CardDriveSelectDialog())
            {
                // If no removable drive is found, the card picker is never shown and the dialog
                // stays open after the warning.
                if (dialog.GetRemovableDrives().Length == 0)
                {
                    MessageBox.Show(this, "ドライブが見つかりません。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                dialog.DirPathCard = this.dirPathCard;
                // The picker opens at this dialog's position and is owned by this dialog's owner
                // rather than by this dialog.
                dialog.Location = this.Location;
                dialog.MainForm = this.frmMain;
                if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    // Only the card path is copied back; a later card pick starts from this drive.
                    this.dirPathCard = dialog.DirPathCard;
                    this.selectMovieType = MovieType.Card;
                    this.DialogResult = DialogResult.OK;
                    return;
                }
            }
        }

        /// <summary>
        /// バックアップフォルダー選択
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            using (var dialog = new BackupFolderSelectDialog())
            {
                // An empty result from IOUtil.GetDirectories for the backup root blocks the picker
                // with a warning.
                if (IOUtil.GetDirectories(this.dirPathBackup).Length == 0)
                {
                    MessageBox.Show(this, "バックアップフォルダーが存在しません。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                dialog.PathBackup = this.dirPathBackup;
                dialog.Location = this.Location;
                dialog.MainForm = this.frmMain;
                if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    // The picked subfolder goes into SelectBackupPath, while DirPathBackup keeps
                    // the root that was passed in.
                    this.selectBackupPath = dialog.SelectBackupPath;
                    this.selectMovieType = MovieType.Backup;
                    this.DialogResult = DialogResult.OK;
                }
                return;
            }
        }

        /// <summary>
        /// ファイル選択
        /// </summary>
        private void btnPC_Click(object sender, EventArgs e)
        {
            // LapResetAndMessage returning false cancels the file pick; without a main form the
            // check is skipped.
            if (this.frmMain != null && !(this.frmMain.LapResetAndMessage()))
            {
                return;
            }

            string dirName;
            string fileName;
            // DirPathPC holds a full file path, so only its directory part is used to seed the
            // open dialog.
            FileUtil.GetFileName(this.dirPathPC, out dirName, out fileName);
            this.openFileDialog.InitialDirectory =
                    Directory.Exists(dirName) ? dirName : CommonConst.DIR_PATH_FILEPC;
            // Clearing the name keeps the previous pick from being prefilled.
            this.openFileDialog.FileName = string.Empty;

            if (openFileDialog.ShowDialog(this.Owner) == DialogResult.OK)
            {
                // The full path of the chosen file is stored, and it becomes the seed for the next
                // pick.
                this.dirPathPC = openFileDialog.FileName;
                this.selectMovieType = MovieType.PC;
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
