/*
 * Runs the caller's DoWork handler on a BackgroundWorker, showing progress, and lets the user
 * cancel it. The worker starts once the dialog is shown, with the constructor's argument. Progress
 * reports update the bar and message label. Any close attempt while the work runs becomes a cancel
 * request. The completion handler stores the error or result and sets DialogResult, which closes
 * the dialog. DoWork handlers must be attached before ShowDialog, and a handler must check
 * CancellationPending and set e.Cancel itself, or a cancelled run still ends as OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 別スレッドの処理 (DoWork) を進捗表示・キャンセル付きで実行するダイアログ。
    /// 結果: OK=正常終了, Cancel (Result=null)=キャンセル, Abort=例外 (Error)
    /// </summary>
    public class TaskProgressDialog : CustomDialog
    {
        private readonly object argument;
        private bool completed;
        private object result;
        private Exception error;

        /// <summary>処理本体 (sender は BackgroundWorker)</summary>
        public event DoWorkEventHandler DoWork
        {
            add { bw.DoWork += value; }
            remove { bw.DoWork -= value; }
        }

        /// <summary>処理結果 (DoWorkEventArgs.Result; キャンセル・異常時は null)</summary>
        public object Result
        {
            get { return result; }
        }

        /// <summary>処理中に発生した例外</summary>
        public Exception Error
        {
            get { return error; }
        }

        /// <summary>補足文言</summary>
        public string Comment
        {
            set { lblComment.Text = value; }
        }

        /// <param name="title">タイトル</param>
        /// <param name="argument">DoWorkEventArgs.Argument に渡す引数</param>
        public TaskProgressDialog(string title, object argument)
        {
            InitializeComponent();
            this.Title = title;
            this.argument = argument;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Started here rather than in the constructor so progress events arrive after the
            // dialog is visible; a second show would throw because the worker is still busy.
            bw.RunWorkerAsync(argument);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // 処理が終わるまでは閉じずにキャンセル要求だけ出す
            if (!completed)
            {
                e.Cancel = true;
                // The window and Esc key (CancelButton) both end up here, so the dialog stays open
                // until the worker reports completion.
                RequestCancel();
            }
            base.OnFormClosing(e);
        }

        private void RequestCancel()
        {
            // Checking CancellationPending avoids repeated requests, and the button is disabled
            // once so a second click does nothing.
            if (bw.IsBusy && !bw.CancellationPending)
            {
                bw.CancelAsync();
                btnCancel.Enabled = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            RequestCancel();
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamped because ProgressBar.Value throws outside its range: with the default 0 to
            // 100, a report of 150 shows 100 and -5 shows 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
            if (e.UserState is string)
            {
                lblMessage.Text = (string)e.UserState;
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set before DialogResult, because assigning DialogResult closes the modal form and
            // OnFormClosing must then let the close through.
            completed = true;
            // 例外時は Cancelled も立ち得るので Error を先に見る
            if (e.Error != null)
            {
                error = e.Error;
                DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Result is copied only on success, so it stays null for both the Abort and Cancel
                // outcomes.
                result = e.Result;
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.bw = new BackgroundWorker();
            this.lblMessage = new CustomLabel();
            this.progressBar = new ProgressBar();
            this.lblComment = new CustomLabel();
            this.btnCancel = new Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Controls.Add(this.progressBar);
            this.pnlMain.Controls.Add(this.lblComment);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Size = new System.Drawing.Size(320, 112);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(296, 15);
            this.lblMessage.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 32);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(296, 20);
            this.progressBar.TabIndex = 1;
            // 
            // lblComment
            // 
            this.lblComment.Location = new System.Drawing.Point(12, 58);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(296, 15);
            this.lblComment.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // TaskProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 138);
            this.Name = "TaskProgressDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private BackgroundWorker bw;
        private CustomLabel lblMessage;
        private ProgressBar progressBar;
        private CustomLabel lblComment;
        private Button btnCancel;
    }
}
