/*
 * A dialog that lists the chapters of one backup folder with check boxes, shows the free space
 * expected after cleanup, and deletes either the checked files or the whole folder. The caller
 * sets CleanupDirPath, OpenSourcePath and MainForm before showing it, because OnLoad runs Init,
 * which reads the folder path to build the table and size fields. When the user clicks 実行,
 * btnOk_Click confirms, closes the main form's file if it lives in that folder, and passes a
 * BwArgument to a TaskProgressDialog that runs DoWork on a worker thread. If a file cannot be
 * deleted, DoWork asks the user through ShowLockMessage on the UI thread, and the answer comes
 * back in the shared lockMsgResult field. The Owner is cast to frmMain, so the dialog has to be
 * shown with that form as owner.
 */
namespace SportsDriveRecorder.Dialogs
{
    using SportsDriveRecorder.Controls;
    using SportsDriveRecorder.Types;
    using SportsDriveRecorder.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// クリーンアップ画面クラス
    /// </summary>
    public class CleanupDialog : CustomDialog
    {
        #region クリーンアップ BackgroundWorker 用 Structure
        /// <summary>
        /// Holds what DoWork needs to do the deletion. As a struct it is boxed when handed to the
        /// progress dialog, so every field must be set before that hand-off; later changes to the
        /// local copy never reach the worker.
        /// </summary>
        private struct BwArgument
        {
            /// <summary>
            /// クリーンアップフォルダーパス
            /// </summary>
            public string CleanupDirPath;

            /// <summary>
            /// クリーンアップファイルパスリスト
            /// </summary>
            public List<string> FilePathList;

            /// <summary>
            /// フォルダー削除
            /// </summary>
            public bool IsFolderDelete;

            /// <summary>
            /// クリーンアップ BackgroundWorker 用引数初期化
            /// </summary>
            /// <param name="cleanupDirPath">クリーンアップフォルダーパス</param>
            /// <param name="filePathList">クリーンアップファイルパスリスト</param>
            /// <param name="isFolderDelete">フォルダー削除</param>
            private BwArgument(string cleanupDirPath, List<string> filePathList, bool isFolderDelete)
            {
                this.CleanupDirPath = cleanupDirPath;
                this.FilePathList = filePathList;
                this.IsFolderDelete = isFolderDelete;
            }

            /// <summary>
            /// フィールド初期化
            /// </summary>
            public void Initialize()
            {
                this.CleanupDirPath = string.Empty;
                this.FilePathList = null;
                this.IsFolderDelete = false;
            }
        }
        #endregion

        #region Private Member Variables
        /// <summary>
        /// CardData
        /// </summary>
        private CardData cardData;

        /// <summary>
        /// クリーンアップするフォルダーパス
        /// </summary>
        private string cleanupDirPath;

        /// <summary>
        /// オープン中のパス
        /// </summary>
        private string openSourcePath;

        /// <summary>
        /// vrecファイルサイズ
        /// </summary>
        private long vrecFileSize;

        /// <summary>
        /// prctファイルサイズ
        /// </summary>
        private long prctFileSize;

        /// <summary>
        /// メイン画面
        /// </summary>
        private frmMain frmMain;
        #endregion

        #region Public Properties
        /// <summary>
        /// これから使用するフォルダーパスを設定するときに使用
        /// または、クリーンアップするフォルダーパス
        /// </summary>
        public string CleanupDirPath
        {
            // Write-only property. It stores the path and mirrors it into the read-only text box,
            // which is cleared for a null or empty value. Init reads the stored path on the next
            // load or refresh.
            set
            {
                this.cleanupDirPath = value;

                if (!string.IsNullOrEmpty(value))
                {
                    // テキストボックスにフォルダーパスを表示する
                    this.txtFolderName.Text = value;
                }
                else
                {
                    this.txtFolderName.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// オープン中のパスを設定する
        /// </summary>
        public string OpenSourcePath
        {
            set
            {
                this.openSourcePath = value;
            }
        }

        /// <summary>
        /// メイン画面
        /// </summary>
        public frmMain MainForm
        {
            set
            {
                this.frmMain = value;
            }
        }
        #endregion

        #region Constractor, Destroctor
        /// <summary>
        /// クリーンアップ画面
        /// </summary>
        public CleanupDialog()
        {
            // フォームコンポーネントの初期化
            this.InitializeComponent();
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// フォームのロードイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnLoad(EventArgs e)
        {
            // If Init throws here, the error is logged and shown, but the dialog stays open with
            // whatever the table could load.
            try
            {
                base.OnLoad(e);
                this.Init();
            }
            catch (Exception ex)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}", DataLibrary.Util.Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                MessageBox.Show(ex.Message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// 実行ボタンクリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Set once the main form's open file has been closed, so it can be reopened after
                // the table is reloaded.
                bool isClose = false;

                // チャプターが選択されていない
                int checkChapterCount = this.dgvBackup.GetCheckChapterCount();
                // At least one chapter has to be checked. Otherwise the handler returns before any
                // confirmation or deletion.
                if (checkChapterCount == 0)
                {
                    // エラーメッセージ
                    MessageBox.Show(this, "チャプターが選択されていません。",
                        "警告", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                    this.dgvBackup.Focus();
                    return;
                }

                // クリーンアップ BackgroundWorker 用引数
                BwArgument bwa = new BwArgument();
                // new BwArgument() already zeroes the fields; Initialize then sets the path to an
                // empty string, and the real path is assigned right after.
                bwa.Initialize();

                bwa.CleanupDirPath = this.cleanupDirPath;

                // When every chapter is checked, the whole folder is removed instead of single
                // files. That takes its own confirmation and the IsFolderDelete flag.
                if (checkChapterCount == this.dgvBackup.ChapterCount)
                {
                    // 確認メッセージ（バックアップ･PARチャプター削除）
                    if (MessageBox.Show(this, "バックアップフォルダー内のすべてのファイルとバックアップフォルダーを削除します。よろしいですか？",
                            "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }

                    bwa.IsFolderDelete = true;
                }
                else
                {
                    // 確認メッセージ
                    if (MessageBox.Show(this, "選択したチャプターを削除します。よろしいですか？",
                            "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }
                }

                // オープン中のファイル確認
                string dirPath, fileName;
                // Splits the playing path into folder and file name. The folder is then compared
                // with the cleanup folder, ignoring case.
                FileUtil.GetFileName(this.openSourcePath, out dirPath, out fileName);

                if (dirPath != null && dirPath.ToUpper() == this.cleanupDirPath.ToUpper())
                {
                    if (MessageBox.Show(this, "バックアップフォルダーは現在再生中です。クリーンアップを実施してよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }

                    // Without a main form reference this step is skipped. If LapResetAndMessage
                    // returns false, the cleanup stops before the file is closed.
                    if (this.frmMain != null)
                    {
                        if (!this.frmMain.LapResetAndMessage())
                        {
                            this.dgvBackup.Focus();
                            return;
                        }
                    }

                    ((frmMain)this.Owner).CloseFile();
                    // From here on, a reload will try to reopen openSourcePath after the deletion.
                    isClose = true;
                }

                // The path list is read only after every confirmation has passed, so it matches
                // the check state at the moment the work starts.
                bwa.FilePathList = this.dgvBackup.GetPathList();

                // The progress dialog runs DoWork with bwa as its argument. DoWork has to be
                // attached before ShowDialog starts the work.
                TaskProgressDialog progressDialog = new TaskProgressDialog("クリーンアップ", bwa);
                progressDialog.DoWork += new DoWorkEventHandler(this.DoWork);
                progressDialog.Comment = "";
            
                DialogResult result = progressDialog.ShowDialog(this);

                // DoWork leaves e.Result null when the user aborts at a lock prompt, so a Cancel
                // with no result is reported as a user cancellation.
                if (result == DialogResult.Cancel && progressDialog.Result == null)
                {
                    MessageBox.Show(this, "クリーンアップはキャンセルされました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else if (result == DialogResult.Abort)
                {
                    // Abort shows the progress dialog's Error message as a warning.
                    MessageBox.Show(this, progressDialog.Error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                else if (result == DialogResult.OK)
                {
                    MessageBox.Show(this, "クリーンアップが完了しました。", "情報", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                    // After a whole-folder deletion nothing is left to list, so this dialog closes
                    // with OK instead of reloading.
                    if (bwa.IsFolderDelete)
                    {
                        progressDialog.Dispose();
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                }
                progressDialog.Dispose();

                // Rebuilds the table and sizes from what is now on disk, so partly deleted or
                // cancelled runs show the real remaining chapters.
                this.Init();

                // 画面を閉じている場合再度開く
                if (isClose && (Directory.Exists(this.openSourcePath) || File.Exists(this.openSourcePath)))
                {
                    ((frmMain)this.Owner).ReadFile(this.openSourcePath);
                }
            }
            catch (Exception ex)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}", DataLibrary.Util.Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                MessageBox.Show(ex.Message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without deleting anything.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 全選択チェックボタンクリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnCheckOn_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks every row. The recalculated size follows through the CheckedChanged
                // handler only if the grid raises that event for this call.
                this.dgvBackup.CheckOnAll();
            }
            catch (Exception ex)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}", DataLibrary.Util.Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                MessageBox.Show(ex.Message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 全選択解除ボタンクリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void btnCheckOff_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every check in the grid.
                this.dgvBackup.CheckOffAll();
            }
            catch (Exception ex)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}", DataLibrary.Util.Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                MessageBox.Show(ex.Message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// チェック状態変更時のイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void dgvBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the expected free space after each check change.
                this.UpdateCleanupSize();
            }
            catch (Exception ex)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}", DataLibrary.Util.Loggers.GetMethodName(), ex.Message));
                logger.Debug(ex);

                MessageBox.Show(ex.Message, "警告",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // クリーンアップテーブル取得
            if (this.cardData != null)
            {
                // Any previous CardData is disposed before the folder is reloaded, so repeated
                // Init calls after cleanup do not keep it open.
                this.cardData.Dispose();
            }

            // A new CardData is built only when the folder still exists.
            if (Directory.Exists(this.cleanupDirPath))
            {
                this.cardData = new CardData(this.cleanupDirPath, false);
            }            

            this.dgvBackup.SetData(cardData);

            // The sizes of the two fixed files are cached here. UpdateCleanupSize adds them when
            // every chapter is checked, since the whole folder then goes.
            string filePath = FileUtil.CombinePath(this.cleanupDirPath, Const.CommonConst.FILE_NAME_VREC);
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                this.vrecFileSize = fileInfo.Length;
            }

            filePath = FileUtil.CombinePath(this.cleanupDirPath, Const.CommonConst.FILE_NAME_PRCT);
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                this.prctFileSize = fileInfo.Length;
            }

            this.dgvBackup.EventVisible = true;

            // Runs after SetData and the size reads, so the label reflects the freshly loaded
            // table.
            this.UpdateCleanupSize();                        

            this.txtFolderName.Focus();
        }

        /// <summary>
        /// クリーンアップサイズを更新する
        /// </summary>
        private void UpdateCleanupSize()
        {
            // The total size of the checked files, which deletion would free.
            long selectSize = this.dgvBackup.GetFileSize();
            // The current free space on the folder's drive plus the checked size. For example,
            // 1,000 MB free and 200 MB checked gives 1,200 MB.
            long cleanupSize = DataLibrary.IOUtil.GetFreeDriveSpace(this.cleanupDirPath) + selectSize;

            int checkChapterCount = this.dgvBackup.GetCheckChapterCount();
            // The 0 < check keeps an empty table, where 0 equals 0, from counting as fully checked
            // and adding the fixed files.
            if (0 < checkChapterCount && checkChapterCount == this.dgvBackup.ChapterCount)
            {
                cleanupSize += this.vrecFileSize + this.prctFileSize;
            }

            // テキスト表示変更
            this.lblCleanupSize.Text = this.GetCapacityString(cleanupSize);
        }

        /// <summary>
        /// メガバイトに変換して容量を返す
        /// </summary>
        /// <param name="bytes">バイト数</param>
        /// <returns>容量</returns>
        private string GetCapacityString(long bytes)
        {
            // A negative byte count yields an empty label.
            if (bytes < 0)
            {
                return "";
            }
            else
            {
                // The value is truncated to two decimals of MB, then formatted to one with
                // grouping. For example, 1,234,567,890 bytes gives 1177.3757, then 1177.37, then
                // "1,177.4 MB".
                return string.Format("{0} MB", (Math.Floor((double)bytes / 1048576 * 100d) / 100d).ToString("#,##0.0"));
            }
        }
        #endregion

        #region クリーンアップ処理
        /// <summary>
        /// メッセージ表示デリゲート
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="caption">タイトル</param>
        /// <param name="buttons">メッセージボタン種類</param>
        /// <param name="icon">アイコン</param>
        /// <param name="defaultButton">既定のボタン</param>
        private delegate void ShowMessageDelegate(string msg, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);

        /// <summary>
        /// ロックするオブジェクト（メッセージ）
        /// </summary>
        private object lockObjMessage = new object();

        /// <summary>
        /// ロックエラー時のメッセージ押下結果
        /// </summary>
        private DialogResult lockMsgResult;

        /// <summary>
        /// クリーンアップ処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. UI calls go through Invoke, and progress goes through
            // ReportProgress.
            BackgroundWorker worker = (BackgroundWorker)sender;
            // A double, so the percentage division below is done in floating point.
            double doneCount = 0;

            // 引数チェック
            e.Result = null;
            // Progress starts at 0 with the status text. e.Result stays null unless the run
            // reaches the end.
            worker.ReportProgress(0, "ファイルをクリーンアップしています。");

            // Unboxes a copy of the argument that btnOk_Click prepared.
            BwArgument bwa = (BwArgument)e.Argument;

            if (bwa.IsFolderDelete)
            {
                // {0} is replaced with the folder path in the prompt.
                string message = "\"{0}\"バックアップフォルダー内に削除できないファイルが存在します。\n再試行する前に、使用しているプログラムを閉じてください。";

                // Loops until the folder is gone or the user picks Cancel at the prompt. This
                // branch never checks CancellationPending.
                while (true)
                {
                    bool result = false;

                    // フォルダ削除
                    try
                    {
                        // Every file under the folder, at any depth, is set to Normal first, so
                        // read-only attributes do not make the recursive delete fail.
                        foreach (string filePath in Directory.GetFiles(bwa.CleanupDirPath, "*", SearchOption.AllDirectories))
                        {
                            File.SetAttributes(filePath, FileAttributes.Normal);
                        }

                        // Any exception is swallowed here. Success is judged only by whether the
                        // folder still exists afterwards.
                        Directory.Delete(bwa.CleanupDirPath, true);
                    }
                    catch (Exception)
                    {
                    }

                    if (!Directory.Exists(bwa.CleanupDirPath))
                    {
                        result = true;
                    }
                    
                    if (result)
                    {
                        break;
                    }
                    else
                    {
                        // Invoke blocks this thread until ShowLockMessage has shown the box and
                        // stored the answer in lockMsgResult on the UI thread.
                        this.Invoke(new ShowMessageDelegate(this.ShowLockMessage), string.Format(message, bwa.CleanupDirPath),
                                        "警告", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                        // Reads the answer under the same lock that ShowLockMessage writes it
                        // under. Retry loops for another attempt; anything else cancels.
                        lock (this.lockObjMessage)
                        {
                            if(this.lockMsgResult == DialogResult.Retry)
                            {
                                continue;
                            }
                            else
                            {
                                // 中止した場合
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
                // Reported only after the folder is confirmed gone.
                worker.ReportProgress(100, "ファイルをクリーンアップしています。");
            }
            else
            {
                // {0} is replaced with the path of the file that failed.
                string message = "\"{0}\"は削除できません。\n再試行する前に、使用しているプログラムを閉じてください。";
                // Stored as a double for the percentage. With an empty list the loop body never
                // runs, so there is no division.
                double totalCount = bwa.FilePathList.Count;

                foreach (string path in bwa.FilePathList)
                {
                    // The cancel request is checked only between files, not while a single file is
                    // being retried.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Each file gets its own retry loop. A break moves on to the next file, and a
                    // return ends the whole run.
                    while (true)
                    {
                        // ファイル削除
                        try
                        {
                            // The attributes are reset before deletion, so read-only files can be
                            // removed. Any failure in either call leads to the prompt.
                            File.SetAttributes(path, FileAttributes.Normal);
                            File.Delete(path);

                            break;
                        }
                        catch
                        {
                            // ロックエラー
                            this.Invoke(new ShowMessageDelegate(this.ShowLockMessage), string.Format(message, path),
                                "警告", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                            lock (this.lockObjMessage)
                            {
                                // Retry tries the same file again. Ignore skips it but still
                                // counts it for progress. Abort sets e.Cancel and leaves e.Result
                                // null.
                                if (this.lockMsgResult == DialogResult.Retry)
                                {
                                    continue;
                                }
                                else if (this.lockMsgResult == DialogResult.Ignore)
                                {
                                    // 無視した場合は、次のファイル。
                                    break;
                                }
                                else
                                {
                                    // 中止した場合
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }

                    // The percentage is truncated to int. For example, the 3rd of 8 files gives 3
                    // / 8 * 100 = 37.5, reported as 37.
                    worker.ReportProgress((int)((++doneCount) / totalCount * 100d), "ファイルをクリーンアップしています。");
                }
            }

            // 処理を返す
            e.Result = DialogResult.OK;
            // プログレスバー100％後の待ちを入れる
            System.Threading.Thread.Sleep(400);
        }

        /// <summary>
        /// ロックエラーメッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="defaultButton"></param>
        private void ShowLockMessage(string msg, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Runs on the UI thread through Invoke. The lock pairs with the worker's read of
            // lockMsgResult after Invoke returns.
            lock (this.lockObjMessage)
            {
                this.lockMsgResult = MessageBox.Show(this, msg, caption, buttons, icon, defaultButton);
            }
        }
        #endregion

        #region Componenet Designer generated code
        /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The CardData that Init last created is disposed together with the form.
            if (disposing && (this.cardData != null))
            {
                this.cardData.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCheckOn = new System.Windows.Forms.Button();
            this.btnCheckOff = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCleanupSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblCleanupSize = new System.Windows.Forms.Label();
            this.dgvBackup = new SportsDriveRecorder.Controls.TreeDataGridView();
            this.pnlFolderName = new System.Windows.Forms.Panel();
            this.lblFolderNameTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.pnlBackup = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).BeginInit();
            this.pnlFolderName.SuspendLayout();
            this.pnlBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.None;
            this.pnlMain.Controls.Add(this.pnlBackup);
            this.pnlMain.Controls.Add(this.pnlFolderName);
            this.pnlMain.Controls.Add(this.lblCleanupSizeTitle);
            this.pnlMain.Controls.Add(this.lblCleanupSize);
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
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "実行";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCheckOn
            // 
            this.btnCheckOn.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCheckOn.Location = new System.Drawing.Point(15, 243);
            this.btnCheckOn.Name = "btnCheckOn";
            this.btnCheckOn.Size = new System.Drawing.Size(75, 23);
            this.btnCheckOn.TabIndex = 2;
            this.btnCheckOn.Text = "全選択";
            this.btnCheckOn.UseVisualStyleBackColor = true;
            this.btnCheckOn.Click += new System.EventHandler(this.btnCheckOn_Click);
            // 
            // btnCheckOff
            // 
            this.btnCheckOff.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCheckOff.Location = new System.Drawing.Point(94, 243);
            this.btnCheckOff.Name = "btnCheckOff";
            this.btnCheckOff.Size = new System.Drawing.Size(75, 23);
            this.btnCheckOff.TabIndex = 3;
            this.btnCheckOff.Text = "全選択解除";
            this.btnCheckOff.UseVisualStyleBackColor = true;
            this.btnCheckOff.Click += new System.EventHandler(this.btnCheckOff_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(376, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCleanupSizeTitle
            // 
            this.lblCleanupSizeTitle.AutoSize = true;
            this.lblCleanupSizeTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCleanupSizeTitle.Location = new System.Drawing.Point(182, 245);
            this.lblCleanupSizeTitle.Name = "lblCleanupSizeTitle";
            this.lblCleanupSizeTitle.Size = new System.Drawing.Size(163, 15);
            this.lblCleanupSizeTitle.TabIndex = 4;
            this.lblCleanupSizeTitle.Text = "クリーンアップ後の空き容量";
            // 
            // lblCleanupSize
            // 
            this.lblCleanupSize.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCleanupSize.Location = new System.Drawing.Point(331, 245);
            this.lblCleanupSize.Name = "lblCleanupSize";
            this.lblCleanupSize.Size = new System.Drawing.Size(121, 15);
            this.lblCleanupSize.TabIndex = 5;
            this.lblCleanupSize.Text = "0 MB";
            this.lblCleanupSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // pnlFolderName
            // 
            this.pnlFolderName.Controls.Add(this.lblFolderNameTitle);
            this.pnlFolderName.Controls.Add(this.txtFolderName);
            this.pnlFolderName.Location = new System.Drawing.Point(15, 8);
            this.pnlFolderName.Name = "pnlFolderName";
            this.pnlFolderName.Size = new System.Drawing.Size(437, 23);
            this.pnlFolderName.TabIndex = 0;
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
            // txtFolderName
            // 
            this.txtFolderName.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtFolderName.Location = new System.Drawing.Point(86, 0);
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.ReadOnly = true;
            this.txtFolderName.Size = new System.Drawing.Size(348, 22);
            this.txtFolderName.TabIndex = 1;
            // 
            // pnlBackup
            // 
            this.pnlBackup.Controls.Add(this.dgvBackup);
            this.pnlBackup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBackup.Location = new System.Drawing.Point(12, 42);
            this.pnlBackup.Name = "pnlBackup";
            this.pnlBackup.Size = new System.Drawing.Size(440, 180);
            this.pnlBackup.TabIndex = 1;
            // 
            // CleanupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.ClientSize = new System.Drawing.Size(464, 336);
            this.Name = "CleanupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Title = "クリーンアップデータ選択";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).EndInit();
            this.pnlFolderName.ResumeLayout(false);
            this.pnlFolderName.PerformLayout();
            this.pnlBackup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private Button btnOk;
        private Button btnCheckOff;
        private Button btnCheckOn;
        private Button btnCancel;
        private CustomLabel lblCleanupSizeTitle;
        private Label lblCleanupSize;
        /// <summary>
        /// The grid supplies the checked count, chapter count, checked file size and path list that
        /// the handlers above rely on.
        /// </summary>
        private TreeDataGridView dgvBackup;
        private Panel pnlFolderName;
        private CustomLabel lblFolderNameTitle;
        private TextBox txtFolderName;
        private Panel pnlBackup;
        #endregion
    }
}
