/*
 * The dialog lets the user tick chapters of a card in a tree grid, enter a folder name, and copy
 * the chosen files under the backup path together with the card's vrec and prct files. OnLoad
 * fills the grid, records the sizes of those two files, then computes free disk space and the
 * selected size, and every check change recomputes that size. The run button checks the name, the
 * selection and the space, then passes a BwArgument to a TaskProgressDialog whose DoWork handler
 * copies the files and deletes newly created ones on cancel or failure. CardData and PathBackup
 * must be set before the dialog loads, because OnLoad and UpdateFreeDriveSize read them.
 */
using DataLibrary;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder.Dialogs
{
	/// <summary>
	/// バックアップデータ選択ダイアログ
	/// </summary>
	public partial class BackupDialog : CustomDialog
	{
		#region 外部変数

		/// <summary>カード情報をセットする</summary>
		public CardData CardData { set => cardData = value; }
		/// <summary>保存先のパス</summary>
		public string PathBackup { get => pathBackup; set => pathBackup = value; }
		/// <summary>フォルダー名</summary>
		public string FolderName { get => txtFolderName.Text; set => txtFolderName.Text = value; }

		/// <summary>再生中チャプターをセットする</summary>
		public ChapterData PlayChapter { set => dgvBackup.PlayChapter = value; }

		#endregion

		#region 内部定義

		CardData cardData;	// カード情報
		string pathBackup;	// 保存先のパス
		/// <summary>
		/// Both sizes stay 0 when the file is missing, and they are added to the total only while
		/// at least one chapter is checked.
		/// </summary>
		long vrecFileSize;	// vrecファイルのサイズ
		long prctFileSize;	// prctファイルのサイズ
		long freeDriveSize;	// ディスクの空き容量
		/// <summary>
		/// Compared with freeDriveSize both for the label colour in UpdateFileSize and for blocking
		/// the run in btnOk_Click.
		/// </summary>
		long backupFileSize;// バックアップデータの容量

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BackupDialog()
		{
			InitializeComponent();
		}
		#endregion

		#region イベント
		/// <summary>
		/// ロードイベント
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			try
			{
				base.OnLoad(e);

				// The grid must be filled first, because UpdateFileSize asks it for the checked
				// chapters and their size.
				dgvBackup.SetData(cardData);

				string vrecFile = FileUtil.CombinePath(cardData.OpenSourcePath, FILE_NAME_VREC);
				if (File.Exists(vrecFile))
				{
					FileInfo fInfo = new FileInfo(vrecFile);
					vrecFileSize = fInfo.Length;
				}

				string prctFile = FileUtil.CombinePath(cardData.OpenSourcePath, FILE_NAME_PRCT);
				if (File.Exists(prctFile))
				{
					FileInfo fInfo = new FileInfo(prctFile);
					prctFileSize = fInfo.Length;
				}

				dgvBackup.EventVisible = true;

				// Free space is read before the file size, since UpdateFileSize compares against
				// freeDriveSize to pick the label colour.
				UpdateFreeDriveSize();
				UpdateFileSize();
			}
			catch (Exception error)
			{
				Loggers log = new Loggers();
				log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), error.Message));
				log.Debug(error);

				// A load error is logged and shown, but the dialog stays open with whatever was
				// filled so far.
				MessageBox.Show(error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// 実行ボタンイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(txtFolderName.Text))
				{
					MessageBox.Show(this, "フォルダー名が入力されていません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					txtFolderName.Focus();
					return;
				}

				// Also rejects names starting with a dot, in addition to whatever
				// CheckInvalidFileName refuses.
				if (!FileUtil.CheckInvalidFileName(txtFolderName.Text) || txtFolderName.Text.StartsWith("."))
				{
					MessageBox.Show(this, "フォルダー名に使用できない文字が含まれています。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					txtFolderName.Focus();
					return;
				}

				// MaxLength does not limit text assigned in code, so a name set through FolderName
				// can still exceed 20 characters.
				if (txtFolderName.Text.Length > 20)
				{
					MessageBox.Show(this, "フォルダー名は20文字以内で設定してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					txtFolderName.Focus();
					return;
				}

				if (dgvBackup.GetCheckChapterCount() == 0)
				{
					MessageBox.Show(this, "チャプターが選択されていません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					dgvBackup.Focus();
					return;
				}

				// Equality counts as too large: 500 MB selected against 500 MB free is refused.
				if (backupFileSize >= freeDriveSize)
				{
					MessageBox.Show(this, "バックアップデータの容量がディスクの空き容量を超えています。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					dgvBackup.Focus();
					return;
				}

				string destDirPath = FileUtil.CombinePath(PathBackup, txtFolderName.Text);
				if (Directory.Exists(destDirPath))
				{
					// Cancel is the default button; choosing OK copies into the existing folder
					// and overwrites files with the same paths.
					if (MessageBox.Show(this, "保存先のフォルダーが既に存在します。上書きしますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					{
						txtFolderName.Focus();
						return;
					}
				}

				BwArgument arg = new BwArgument();
				arg.DestDirPath = destDirPath;
				// DoWork may append the vrec and prct paths to this same list instance.
				arg.FilePathList = dgvBackup.GetPathList();

				TaskProgressDialog dialog = new TaskProgressDialog("バックアップ", arg);
				dialog.DoWork += new DoWorkEventHandler(DoWork);
				dialog.Comment = "";

				DialogResult ret = dialog.ShowDialog(this);

				// A cancel counts as the user's only while Result is null; DoWork leaves Result
				// null whenever it ends cancelled.
				if (ret == DialogResult.Cancel && dialog.Result == null)
				{
					MessageBox.Show(this, "バックアップはキャンセルされました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				else if (ret == DialogResult.Abort)
				{
					MessageBox.Show(this, dialog.Error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else if (ret == DialogResult.OK)
				{
					MessageBox.Show(this, "バックアップが完了しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				dialog.Dispose();
			}
			catch (Exception error)
			{
				Loggers log = new Loggers();
				log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), error.Message));
				log.Debug(error);

				MessageBox.Show(error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Runs after success, cancel or error so the shown free space reflects what the
				// copy used; the size label colour is not re-evaluated here.
				UpdateFreeDriveSize();
			}
		}

		/// <summary>
		/// 非同期処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoWork(object sender, DoWorkEventArgs e)
		{
			// タスク処理中に一時的に保存したファイル
			List<string> tempFilePathList = new List<string>();

			BackgroundWorker worker = (BackgroundWorker)sender;

			double doneCount = 0;

			e.Result = null;

			// 進捗状況を報告する
			worker.ReportProgress(0, "ファイルをバックアップしています。");

			BwArgument arg = (BwArgument)e.Argument;

			List<string> srcPathList = arg.FilePathList;

			// Kept as a double so the progress division is not integer division: with 4 files, the
			// first copy reports 1 / 4 * 100 = 25.
			double srcNum = arg.FilePathList.Count;

			string srcTopPath;
			string srcTopDirectory;
			FileUtil.GetFileName(cardData.OpenSourcePath, out srcTopPath, out srcTopDirectory);

			// The vrec and prct files are added only when the top directory name is empty or is
			// itself the vrec or prct name.
			if (string.IsNullOrEmpty(srcTopDirectory) || srcTopDirectory.ToUpper() == FILE_NAME_VREC || srcTopDirectory.ToUpper() == FILE_NAME_PRCT)
			{
				string vrecFile = FileUtil.CombinePath(srcTopPath, FILE_NAME_VREC);
				if (File.Exists(vrecFile))
				{
					srcPathList.Add(vrecFile);
					srcNum++;
				}

				string prctFile = FileUtil.CombinePath(srcTopPath, FILE_NAME_PRCT);
				if (File.Exists(prctFile))
				{
					srcPathList.Add(prctFile);
					srcNum++;
				}
			}

			// 処理中の一時的に保存るファイルを設定
			foreach (string srcPath in srcPathList)
			{
				// ファイルをコピーするパスを取得
				string savePath = srcPath.Replace(srcTopPath, arg.DestDirPath);
				// Each destination path is the source with srcTopPath replaced by DestDirPath, so
				// X\a\b.dat becomes Y\a\b.dat. Only files that did not exist yet are recorded, so
				// cleanup after a cancel removes just what this run created and leaves overwritten
				// older files in place.
				if (!File.Exists(savePath))
				{
					tempFilePathList.Add(savePath);
				}
			}

			// ファイルバックアップ処理
			try
			{
				foreach (string srcFilePath in srcPathList)
				{
					// Cancellation is checked between files, so a copy in progress always finishes
					// first.
					if (worker.CancellationPending == true)
					{
						e.Cancel = true;
						return;
					}

					// ファイルをコピーするパスを設定
					string destFilePath = srcFilePath.Replace(srcTopPath, arg.DestDirPath);

					// ディレクトリを作成
					string destDirPath = Path.GetDirectoryName(destFilePath);
					if (!Directory.Exists(destDirPath))
					{
						Directory.CreateDirectory(destDirPath);
					}

					// 指定ファイルを指定パスに作成
					IOUtil.CopyFile(srcFilePath, destFilePath);

					// 進捗状況を報告する
					worker.ReportProgress((int)(++doneCount / srcNum * 100), "ファイルをバックアップしています。");
				}
			}
			catch
			{
				// The original exception is replaced by a generic message; the finally block still
				// runs and deletes the partial output.
				e.Cancel = true;
				throw new Exception("ファイルのコピーに失敗しました。");
			}

			// 終了処理
			finally
			{
				// 処理の正常終了を待つ為、待機
				System.Threading.Thread.Sleep(400);
				// Cleanup errors are swallowed so they cannot replace the copy exception or turn a
				// cancel into a failure.
				try
				{
					if (worker.CancellationPending)
					{
						e.Cancel = true;
					}

					// キャンセルならば、コピーされたファイルを削除
					if (e.Cancel)
					{
						// The destination folder is passed so it is also removed if no files
						// remain in it.
						DeleteFiles(tempFilePathList, arg.DestDirPath);
					}
				}
				catch
				{
				}
			}
			if (e.Cancel)
			{
				return;
			}

			// 成功の場合の戻り値
			e.Result = DialogResult.OK;
		}

		/// <summary>
		/// 作成されたファイルを削除
		/// </summary>
		/// <param name="filePathList">処理中のファイルパスのリスト</param>
		/// <param name="topPath">親フォルダーパス</param>
		private void DeleteFiles(List<string> filePathList, string topPath)
		{
			// A null list does nothing; if topPath does not exist, GetFiles throws, which DoWork's
			// empty catch absorbs.
			if (filePathList != null)
			{
				foreach (string path in filePathList)
				{
					IOUtil.DeleteFile(path);
				}

				// 親フォルダーに何もなければ削除する。
				if (!string.IsNullOrEmpty(topPath) && Directory.GetFiles(topPath, "*", SearchOption.AllDirectories).Length == 0)
				{
					// Deletes recursively, so empty subfolders made during the copy go too, but
					// only when no file remains anywhere in the tree.
					Directory.Delete(topPath, true);
				}
			}
		}

		/// <summary>
		/// キャンセルボタンイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog with Cancel.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// 全選択ボタンイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCheckOn_Click(object sender, EventArgs e)
		{
			try
			{
				dgvBackup.CheckOnAll();
			}
			catch (Exception error)
			{
				Loggers log = new Loggers();
				log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), error.Message));
				log.Debug(error);

				MessageBox.Show(error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// 全選択解除ボタンイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCheckOff_Click(object sender, EventArgs e)
		{
			try
			{
				dgvBackup.CheckOffAll();
			}
			catch (Exception error)
			{
				Loggers log = new Loggers();
				log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), error.Message));
				log.Debug(error);

				MessageBox.Show(error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// データグリッドビューチェック変更イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgvBackup_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateFileSize();
			}
			catch (Exception error)
			{
				Loggers log = new Loggers();
				log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), error.Message));
				log.Debug(error);

				MessageBox.Show(error.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// ディスクの空き容量を更新する。
		/// </summary>
		private void UpdateFreeDriveSize()
		{
			// Free space of the drive holding the backup path; refreshed on load and after every
			// run attempt.
			freeDriveSize = IOUtil.GetFreeDriveSpace(pathBackup);
			lblFreeDriveSize.Text = GetCapacityString(freeDriveSize);
		}

		/// <summary>
		/// バックアップデータの容量を更新する。
		/// </summary>
		private void UpdateFileSize()
		{
			long fileSize = dgvBackup.GetFileSize();
			// Example: checked chapters of 300 MB plus a 2 MB vrec and a 1 MB prct give 303 MB;
			// with no chapter checked, only the grid's size is used.
			if (dgvBackup.GetCheckChapterCount() > 0)
			{
				fileSize = fileSize + vrecFileSize + prctFileSize;
			}
			backupFileSize = fileSize;

			if (backupFileSize >= freeDriveSize)
			{
				this.lblFileSize.ForeColor = Color.Red;
			}
			else
			{
				// Restores the normal colour by copying it from the title label.
				this.lblFileSize.ForeColor = this.lblFileSizeTitle.ForeColor;
			}

			lblFileSize.Text = GetCapacityString(backupFileSize);
		}

		/// <summary>
		/// Converts bytes to MB of 1,048,576 bytes, truncates to two decimals, then formats with
		/// one decimal and thousands separators: 1,600,000 bytes gives 1.5258..., truncated to
		/// 1.52, shown as "1.5 MB". Negative values give an empty string.
		/// </summary>
		private string GetCapacityString(long bytes)
		{
			string ret = "";
			if (bytes >= 0)
			{
				ret = string.Format("{0} MB", (Math.Floor(bytes / 1048576.0 * 100) / 100).ToString("#,##0.0"));
			}
			return ret;
		}

		#endregion

		/// <summary>
		/// Passed to the worker as an object; FilePathList is a List reference, so appends in
		/// DoWork change the list returned by GetPathList.
		/// </summary>
		struct BwArgument
		{
			public List<string> FilePathList;
			public string DestDirPath;
		}
	}
}
