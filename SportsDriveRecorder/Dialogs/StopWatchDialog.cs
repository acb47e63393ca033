/*
 * Runs a lap stopwatch over recorded drive playback. It measures laps against a cumulative frame
 * time position that the caller pushes in through CurrentSumFrameTimeSpan, and it never reads a
 * clock itself. Three buttons move a Ready → Start → Stop → Ready cycle and add or remove laps, at
 * most nine. Each lap is a LapInfo holding its end position, its duration and an average speed.
 * The speed comes from front camera frame speeds summed over time across the chapter list. Every
 * change to the laps or the status redraws ten lap rows plus a total row and raises ChangeLapList.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using System;
using System.Collections.Generic;

namespace SportsDriveRecorder.Dialogs
{
	/// <summary>
	/// LAPストップウォッチダイアログ
	/// </summary>
	[Designer("")]
	[DesignTimeVisible(true)]
	[ToolboxItem(true)]
	public class StopWatchDialog : CustomDialog
	{
		#region プライベート定数

		/// <summary>
		/// LAPの表示最大数
		/// </summary>
		private const int LAP_MAX = 9;

		/// <summary>
		/// Placeholder text shown in any time row that has no lap to display.
		/// </summary>
		private const string FMT_TIME_DEFAULT = " - - ' - - \" -";

		private const string FMT_SPEED_DEFAULT = "- km/h";

		/// <summary>
		/// Minutes, seconds and tenths; 83,456 ms of lap time renders as 01'23"4.
		/// </summary>
		private const string FMT_TIME = "{0:#00}'{1:00}\"{2:0}";

		private const string FMT_SPEED = "{0:##0}km/h";

		#endregion プライベート定数

		#region プロパティ

		/// <summary>
		/// The setter refreshes button enablement only when the status really changes, so assigning
		/// the same status does nothing.
		/// </summary>
		[Browsable(false)]
		public StopWatchStatus	Status
		{
			get
			{
				return (status);
			}
			private set
			{
				if (status != value)
				{
					status = value;

					UpdateButtons();
				}
			}
		}
		private StopWatchStatus	status = StopWatchStatus.Ready;

		[Browsable(false)]
		public int	CurrentSumFrameTimeSpan
		{
			// Every assignment redraws, so the in-progress row and the total row follow the
			// playback position while measuring.
			set
			{
				currentSumFrameTimeSpan = value;
				DrawLapList();
			}
		}
		private int	currentSumFrameTimeSpan;

		[Browsable(false)]
		public int	StartSumFrameTimeSpan
		{
			get
			{
				return (startSumFrameTimeSpan);
			}
			set
			{
				startSumFrameTimeSpan = value;
			}
		}
		private int startSumFrameTimeSpan;

		/// <summary>
		/// Builds a new list on each read, holding each recorded lap's end position in the order
		/// the laps were taken.
		/// </summary>
		[Browsable(false)]
		public List<int>	LapSumFrameTimeSpanList
		{
			get
			{
				List<int> lapPositions = new List<int>();

				foreach(LapInfo li in lapInfoList)
				{
					lapPositions.Add(li.Pos);
				}

				return (lapPositions);
			}
		}

		[Browsable(false)]
		public int	StopSumFrameTimeSpan
		{
			get
			{
				return (stopSumFrameTimeSpan);
			}
			set
			{
				stopSumFrameTimeSpan = value;
			}
		}
		private int	stopSumFrameTimeSpan;

		[Browsable(false)]
		public int LastLapSumFrameTimeSpan
		{
			// Priority runs start, then last lap end, then stop position. With start 1000, laps
			// ending at 5000 and 9000 and stop 0, the result is 9000. Once stop is 12000, the
			// result is 12000.
			get
			{
				int sumFrameTimeSpan = StartSumFrameTimeSpan;
				if (lapInfoList.Count > 0)
				{
					sumFrameTimeSpan = lapInfoList[lapInfoList.Count - 1].Pos;
				}
				// A stop position of zero counts as not stopped, because LapReset and Clear use
				// zero as the unset value.
				if(StopSumFrameTimeSpan > 0)
				{
					sumFrameTimeSpan = StopSumFrameTimeSpan;
				}
				return sumFrameTimeSpan;
			}
		}

		[Browsable(false)]
		public CommonConst.DispMode DispMode
		{
			// The stored mode is not read elsewhere in this class; the setter only triggers a
			// redraw.
			set
			{
				dispMode = value;
				DrawLapList();
			}
		}
		private CommonConst.DispMode dispMode = CommonConst.DispMode.Separate;

		/// <summary>
		/// ラップインフォのリストの件数を返すプロパティ
		/// </summary>
		[Browsable(false)]
		public int LapInfoListCount
		{
			get
			{
				return lapInfoList.Count;
			}
		}

		/// <summary>
		/// ロード処理が完了しているかを返すプロパティ
		/// </summary>
		[Browsable(false)]
		public bool IsLoaded
		{
			get
			{
				return isLoaded;
			}
		}

		#endregion プロパティ

		#region フィールド

		/// <summary>
		/// チャプターデータリスト
		/// </summary>
		private List<ChapterData> chapterDataList = new List<ChapterData>();

		/// <summary>
		/// チャプター距離辞書
		/// </summary>
		private Dictionary<ChapterData, float> chapterDistance = new Dictionary<ChapterData, float>();

		/// <summary>
		/// ラップインフォのリスト
		/// </summary>
		private List<LapInfo> lapInfoList = new List<LapInfo>();

		/// <summary>
		/// ロード処理が完了しているか保持しておく変数
		/// </summary>
		private bool isLoaded = false;

		#endregion フィールド

		#region コンストラクタ

		public StopWatchDialog()
		{
			this.InitializeComponent();
		}

		#endregion コンストラクタ

		#region イベント

		/// <summary>
		/// ラップリスト変更イベント
		/// </summary>
		[Browsable(true)]
		[Category("QTENカスタム")]
		[Description("ラップの記録が変わった時に発生します。")]
		public event EventHandler ChangeLapList;

		/// <summary>
		/// ラップリスト変更イベントを発生させる
		/// </summary>
		/// <param name="e">イベント引数</param>
		protected virtual void OnChangeLapList(EventArgs e)
		{
			ChangeLapList?.Invoke(this, e);
		}

		#endregion イベント

		#region デリゲート

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.pnlLapList.Font = FontUtil.GetFontEurostile(13f);
			// Lets callers check through IsLoaded that OnLoad has run and the lap panel font is
			// applied.
			this.isLoaded = true;
		}

		private void StopWatchDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close only hides the dialog, so its laps and status survive until it is shown
			// again. Other close reasons, such as shutdown of the owner, close it normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				if ((null != this.Owner) && (!this.Owner.IsDisposed))
				{
					this.Owner.Activate();
				}
			}
		}

		/// <summary>
		/// [開始][停止]ボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStrStp_Click(object sender, EventArgs e)
		{
			// Any status other than Ready takes the stop branch. In Stop the button is disabled,
			// so in practice this is Start → Stop.
			if (this.Status == StopWatchStatus.Ready)
			{
				// [開始]
				this.Status				= StopWatchStatus.Start;
				this.StartSumFrameTimeSpan =  currentSumFrameTimeSpan;
			}
			else
			{
				// [停止]
				this.Status				= StopWatchStatus.Stop;
				this.StopSumFrameTimeSpan = currentSumFrameTimeSpan;
			}

			this.DrawLapList();

			this.OnChangeLapList(new EventArgs());
		}

		/// <summary>
		/// [ラップ][リセット]ボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRapRst_Click(object sender, EventArgs e)
		{
			// In Ready this button is disabled, so the lap branch runs only while measuring.
			if (this.Status == StopWatchStatus.Stop)
			{
				// [リセット]

				this.LapReset();
			}
			else
			{
				// [ラップ]

				if (this.lapInfoList.Count >= LAP_MAX)
					return;

				// The new lap starts where the previous lap ended, or at the start position if it
				// is the first lap, and ends at the current position.
				LapInfo li = new LapInfo(this, LastLapSumFrameTimeSpan, this.currentSumFrameTimeSpan);
				this.lapInfoList.Add(li);

				// Needed because Status does not change here, yet lap count decides whether the
				// lap and undo buttons are enabled.
				this.UpdateButtons();

				this.DrawLapList();

				this.OnChangeLapList(new EventArgs());
			}
		}

		/// <summary>
		/// [戻す]ボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRtr_Click(object sender, EventArgs e)
		{
			// Removes only the most recent lap; the next in-progress row then measures from the
			// lap before it, or from the start position.
			if (this.lapInfoList.Count <= 0)
				return;

			this.lapInfoList.RemoveAt(this.lapInfoList.Count-1);

			this.UpdateButtons();

			this.DrawLapList();

			this.OnChangeLapList(new EventArgs());
		}

		#endregion デリゲート

		#region パブリックメソッド

		/// <summary>
		/// データ内容をセットする
		/// </summary>
		/// <param name="list">チャプターデータリスト</param>
		public void SetContents(List<ChapterData> list)
		{
			// Clear empties the distance cache before the new list is stored. LapReset then
			// redraws in Ready state, which only writes placeholders and so needs no chapter data.
			this.Clear();
			this.LapReset();	// LAP一覧クリア

			this.chapterDataList = list;
		}

		/// <summary>
		/// データ内容をセットする
		/// </summary>
		/// <param name="cardData">カード制御データ</param>
		/// <param name="info">MoveProtectInfo</param>
		public void SetContents(CardData cardData, MoveProtectInfo info)
		{
			List<ChapterData> chapterDataList;
			int chapterFrameTimeSpan, sumFrameTimeSpan, frameTimeSpan;
			// The chapter list, total position and other values come back through out parameters.
			// Only the list and the total position are used here.
			cardData.GetEventChapter(info, out chapterDataList, out chapterFrameTimeSpan, out sumFrameTimeSpan, out frameTimeSpan);

			if (chapterDataList == null)
			{
				chapterDataList = new List<ChapterData>();
			}

			this.SetContents(chapterDataList);

			// Sets the playback position last, so the redraw it causes sees the new chapter list.
			this.CurrentSumFrameTimeSpan = sumFrameTimeSpan;
		}

		/// <summary>
		/// 計測中であれば計測終了する
		/// </summary>
		/// <param name="sumFrameTimeSpan">計測終了した時間</param>
		public void Stop(int sumFrameTimeSpan)
		{
            // Stops by clicking the start/stop button through code, so the same path as a user
            // stop runs. The stop position is taken from the current position.
            if (this.status == StopWatchStatus.Start)
                this.btnStrStp.PerformClick();
		}

		/// <summary>
		/// LAPリセット
		/// </summary>
		public void LapReset()
		{
			// Unlike Clear, this keeps the chapter data and the current position, redraws and
			// notifies listeners.
			this.StartSumFrameTimeSpan	= 0;
			this.StopSumFrameTimeSpan		= 0;
            this.lapInfoList.Clear();

			this.Status					= StopWatchStatus.Ready;

			this.DrawLapList();

			this.OnChangeLapList(new EventArgs());
		}

		#endregion パブリックメソッド

		#region プライベートメソッド

		/// <summary>
		/// Resets all measuring state and the distance cache without redrawing or raising
		/// ChangeLapList; callers follow it with LapReset.
		/// </summary>
		private void Clear()
		{
			this.chapterDataList	= new List<ChapterData>();

			this.chapterDistance.Clear();

			this.currentSumFrameTimeSpan		= 0;
			this.startSumFrameTimeSpan			= 0;
			this.stopSumFrameTimeSpan			= 0;
			this.lapInfoList.Clear();

			this.Status							= StopWatchStatus.Ready;
		}

		/// <summary>
		/// Caches each chapter's full distance in chapterDistance, so repeated lap calculations do
		/// not rescan its frames. A chapter with no positive length is stored as 0.
		/// </summary>
		private float	GetChapterDistance(ChapterData cd)
		{
			if (!this.chapterDistance.ContainsKey(cd))
			{
				if (cd.FrameTimeSpan <= 0)
				{
					this.chapterDistance[cd] = 0f;
				}
				else
				{
					float distance = 0f;
					SortedDictionary<int, VideoFrame> cameraFrames = cd.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
					int prevFrameTimeSpan = 0;
					foreach(KeyValuePair<int, VideoFrame> pair in cameraFrames)
					{
						// Each frame's speed is multiplied by the time since the previous frame
						// key; the first frame is measured from time 0.
						distance += (pair.Value.Speed * (pair.Key - prevFrameTimeSpan));
						prevFrameTimeSpan = pair.Key;
					}
					this.chapterDistance[cd] = distance;
				}
			}
			return (this.chapterDistance[cd]);
		}

		/// <summary>
		/// Distance from the start of the chapter list to the given position. It adds whole cached
		/// chapters before the one that holds the position, then a partial sum inside that chapter.
		/// </summary>
		private float GetTotalDistance(int currentSumFrameTimeSpan)
		{
			int chapterPosition, framePosition;
			PictureDataUtil.GetPictureIndex(this.chapterDataList, currentSumFrameTimeSpan, out chapterPosition, out framePosition);

			float distance = 0f;
			for (int i = 0; i < chapterPosition; ++i)
			{
				distance += this.GetChapterDistance(this.chapterDataList[i]);
			}

			int prevFrameTimeSpan = 0;
			SortedDictionary<int, VideoFrame> cameraFrames = this.chapterDataList[chapterPosition].GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
			foreach(KeyValuePair<int, VideoFrame> pair in cameraFrames)
			{
				int frameTimeSpan;
				// With keys 100, 200, 300 and framePosition 250, the loop adds speed×100 twice,
				// then speed×50 for key 300, and stops there.
				if (pair.Key > framePosition)
				{
					frameTimeSpan = framePosition - prevFrameTimeSpan;
				}
				else
				{
					frameTimeSpan = pair.Key - prevFrameTimeSpan;
				}
				distance += (pair.Value.Speed * frameTimeSpan);
				prevFrameTimeSpan = pair.Key;
				if (pair.Key > framePosition)
				{
					break;
				}
			}

			return (distance);
		}

		/// <summary>
		/// プロパティに沿って各ボタンの表示を変更
		/// </summary>
		private void	UpdateButtons()
		{
			switch (this.Status)
			{
				case StopWatchStatus.Ready:	// 初期状態
				{
					// [○開始/停止○][ラップ/リセット][ 戻す  ]
					this.btnStrStp.Enabled		= true;
					this.btnRapRst.Enabled		= false;
					this.btnRtr.Enabled			= false;
				}
				break;

				case StopWatchStatus.Start:	// 計測状態
				{
					// [○開始/停止○][○ラップ/リセット○][ 戻す  ]
					this.btnStrStp.Enabled		= true;

					// With nine laps stored the lap button is disabled; the click handler also
					// rejects a tenth lap on its own.
					if (lapInfoList.Count >= LAP_MAX)
					{
						this.btnRapRst.Enabled	= false;
					}
					else
					{
						this.btnRapRst.Enabled	= true;
					}

					if (this.lapInfoList.Count > 0)
					{
						this.btnRtr.Enabled		= true;
					}
					else
					{
						this.btnRtr.Enabled		= false;
					}

					break;
				}

				case StopWatchStatus.Stop:	// 停止状態
				{
					// [ 開始/停止 ][○ラップ/リセット○][ 戻す  ]
					this.btnStrStp.Enabled		= false;
					this.btnRapRst.Enabled		= true;
					this.btnRtr.Enabled			= false;
				}
				break;

				default:
					// NOP
				break;
			}
		}

		/// <summary>
		/// Rows 1..n show stored laps. While measuring or stopped, the next row shows the lap still
		/// open. The remaining rows up to ten get placeholders.
		/// </summary>
		private void DrawLapList()
		{
			int lapNo = 1;
			foreach (LapInfo li in lapInfoList)
			{
				Label lblTime	= this.GetLabelTime(lapNo);
				Label lblSpeed	= this.GetLabelSpeed(lapNo);

				this.DrawLapToLabel(li, lblTime, lblSpeed);

				lapNo++;
			}

			// Builds a temporary lap that is never stored, so the open lap updates live as the
			// position moves.
			if (this.status == StopWatchStatus.Start)
			{
				LapInfo li			= new LapInfo(this, LastLapSumFrameTimeSpan, this.currentSumFrameTimeSpan);

				Label lblTime	= this.GetLabelTime(lapNo);
				Label lblSpeed	= this.GetLabelSpeed(lapNo);

				this.DrawLapToLabel(li, lblTime, lblSpeed);

				lapNo++;
			}
			else if (this.status == StopWatchStatus.Stop)
			{
				int fromSumFrameTimeSpan;
				if(this.lapInfoList.Count > 0)
				{
					// After a stop, the final row runs from the last lap end, or from the start if
					// no lap was taken, to the stop position.
					fromSumFrameTimeSpan = this.lapInfoList.Last().Pos;
				}
				else
				{
					fromSumFrameTimeSpan = startSumFrameTimeSpan;
				}
				LapInfo li = new LapInfo(this, fromSumFrameTimeSpan, this.stopSumFrameTimeSpan);

				Label lblTime	= this.GetLabelTime(lapNo);
				Label lblSpeed	= this.GetLabelSpeed(lapNo);

				this.DrawLapToLabel(li, lblTime, lblSpeed);

				lapNo++;
			}

			// Goes up to LAP_MAX + 1 because nine stored laps plus one open lap fill all ten rows.
			for (int i = lapNo; i <= LAP_MAX+1; ++i)
			{
				Label lblTime	= this.GetLabelTime(i);
				Label lblSpeed	= this.GetLabelSpeed(i);

				this.DrawLapToLabel(null, lblTime, lblSpeed);
			}

			// Stays null in Ready, so the total row shows placeholders.
			LapInfo totalLapInfo = null;
			if (this.status == StopWatchStatus.Start)
			{
				totalLapInfo		= new LapInfo(this, this.startSumFrameTimeSpan, this.currentSumFrameTimeSpan);
			}
			else if (this.status == StopWatchStatus.Stop)
			{
				totalLapInfo		= new LapInfo(this, this.startSumFrameTimeSpan, this.stopSumFrameTimeSpan);
			}
			this.DrawLapToLabel(totalLapInfo, this.lblTimeTotal, this.lblSpeedTotal);

		}

		/// <summary>
		/// 1LAP分の表示を行う
		/// </summary>
		/// <param name="li">ラップ情報</param>
		/// <param name="lblTime">時間表示用Label</param>
		/// <param name="lblSpeed">速度表示用Label</param>
		private void DrawLapToLabel(LapInfo li, Label lblTime, Label lblSpeed)
		{
			if (li == null)
			{
				lblTime.Text = FMT_TIME_DEFAULT;
			}
			else
			{
				// Uses whole total minutes, so durations past an hour show 60 or more minutes
				// rather than wrapping.
				int min		= (int)li.LapTimeSpan.TotalMinutes;
				int sec		= li.LapTimeSpan.Seconds;
				int tenthSec	= li.LapTimeSpan.Milliseconds/100;

				lblTime.Text =  String.Format(FMT_TIME, min, sec, tenthSec);
			}

			if (li == null)
			{
				lblSpeed.Text = FMT_SPEED_DEFAULT;
			}
			else
			{
				lblSpeed.Text =  String.Format(FMT_SPEED, li.AveSpeed);
			}
		}

		private Label GetLabelTime(int lapNo)
		{
			Label lblTime = null;

			// Looks labels up by name through all nested controls, so the lap rows depend on the
			// names lblTime1..lblTime10 and lblSpeed1..lblSpeed10. A missing name gives null.
			Control[] ctrls = this.Controls.Find("lblTime" + lapNo.ToString(), true);
			if ( (ctrls.Length > 0) && (ctrls[0] is Label))
			{
				lblTime = (Label)ctrls[0];
			}

			return (lblTime);
		}

		private Label GetLabelSpeed(int lapNo)
		{
			Label lblSpeed = null;

			Control[] ctrls = this.Controls.Find("lblSpeed" + lapNo.ToString(), true);
			if ((ctrls.Length > 0) && (ctrls[0] is Label))
			{
				lblSpeed = (Label)ctrls[0];
			}

			return (lblSpeed);
		}

		#endregion プライベートメソッド

		#region データメンバ

		private SportsDriveRecorder.Controls.PictureButton btnStrStp;

		private SportsDriveRecorder.Controls.CustomLabel lblSpeedTotal;
		private SportsDriveRecorder.Controls.CustomLabel lblTimeTotal;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed10;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed9;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed8;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed7;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed6;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed5;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed4;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed3;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed2;
		private SportsDriveRecorder.Controls.CustomLabel lblSpeed1;
		private SportsDriveRecorder.Controls.CustomLabel lblNoTotal;
		private SportsDriveRecorder.Controls.CustomLabel lblTime10;
		private SportsDriveRecorder.Controls.CustomLabel lblNo10;
		private SportsDriveRecorder.Controls.CustomLabel lblTime9;
		private SportsDriveRecorder.Controls.CustomLabel lblNo9;
		private SportsDriveRecorder.Controls.CustomLabel lblTime8;
		private SportsDriveRecorder.Controls.CustomLabel lblNo8;
		private SportsDriveRecorder.Controls.CustomLabel lblTime7;
		private SportsDriveRecorder.Controls.CustomLabel lblNo7;
		private SportsDriveRecorder.Controls.CustomLabel lblTime6;
		private SportsDriveRecorder.Controls.CustomLabel lblNo6;
		private SportsDriveRecorder.Controls.CustomLabel lblTime5;
		private SportsDriveRecorder.Controls.CustomLabel lblNo5;
		private SportsDriveRecorder.Controls.CustomLabel lblTime4;
		private SportsDriveRecorder.Controls.CustomLabel lblNo4;
		private SportsDriveRecorder.Controls.CustomLabel lblTime3;
		private SportsDriveRecorder.Controls.CustomLabel lblNo3;
		private SportsDriveRecorder.Controls.CustomLabel lblTime2;
		private SportsDriveRecorder.Controls.CustomLabel lblNo2;
		private SportsDriveRecorder.Controls.CustomLabel lblTime1;
		private SportsDriveRecorder.Controls.CustomLabel lblNo1;
		private SportsDriveRecorder.Controls.PictureButton btnRapRst;
		private SportsDriveRecorder.Controls.PictureButton btnRtr;
		private System.Windows.Forms.Panel pnlLapList;
		private System.Windows.Forms.PictureBox pctSeparator;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;
		#endregion データメンバ


		#region 入れ子クラス

		/// <summary>
		/// One lap measured between two cumulative positions. The positions are read as
		/// milliseconds when the duration is built. Average speed is the distance difference from
		/// the parent dialog divided by elapsed time.
		/// </summary>
		private class LapInfo
		{
			private TimeSpan lapTimeSpan = TimeSpan.Zero;

			private int pos;
			public int Pos
			{
				get { return this.pos; }
			}

			public TimeSpan LapTimeSpan
			{
				get { return this.lapTimeSpan; }
			}

			private int aveSpeed;
			public int AveSpeed
			{
				get { return this.aveSpeed; }
			}

			public LapInfo(StopWatchDialog parent, int prevSumFrameTimeSpan, int currentSumFrameTimeSpan)
			{
				// An empty or backward interval gives a zero lap that ends at the earlier
				// position, without looking up distances.
				if (prevSumFrameTimeSpan >= currentSumFrameTimeSpan)
				{
					this.pos			= prevSumFrameTimeSpan;
					this.lapTimeSpan	= TimeSpan.Zero;
					this.aveSpeed		= 0;
					return;
				}

				this.pos				= currentSumFrameTimeSpan;
				this.lapTimeSpan		= new TimeSpan(0, 0, 0, 0, currentSumFrameTimeSpan - prevSumFrameTimeSpan);

				double startDist		= parent.GetTotalDistance(prevSumFrameTimeSpan);
				double nowDist			= parent.GetTotalDistance(currentSumFrameTimeSpan);
				// Rounds the distance-per-time ratio half away from zero, so a ratio of 42.5 gives
				// 43.
				float nowSpeed			= (float)Math.Round((nowDist - startDist) / (currentSumFrameTimeSpan - prevSumFrameTimeSpan), MidpointRounding.AwayFromZero);
				this.aveSpeed			= Convert.ToInt32(nowSpeed);
			}
		}

		#endregion 入れ子クラス


		#region ウインドウズフォーム デザイナで生成されたコード

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/*--------------------------------------------------------------------------*/
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnStrStp = new SportsDriveRecorder.Controls.PictureButton();
			this.lblSpeedTotal = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTimeTotal = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed10 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed9 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed8 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed7 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed6 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed5 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed4 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed3 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed2 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblSpeed1 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNoTotal = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime10 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo10 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime9 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo9 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime8 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo8 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime7 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo7 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime6 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo6 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime5 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo5 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime4 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo4 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime3 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo3 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime2 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo2 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblTime1 = new SportsDriveRecorder.Controls.CustomLabel();
			this.lblNo1 = new SportsDriveRecorder.Controls.CustomLabel();
			this.btnRapRst = new SportsDriveRecorder.Controls.PictureButton();
			this.btnRtr = new SportsDriveRecorder.Controls.PictureButton();
			this.pnlLapList = new System.Windows.Forms.Panel();
			this.pctSeparator = new System.Windows.Forms.PictureBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlMain.SuspendLayout();
			this.pnlLapList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctSeparator)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlLapList);
			this.pnlMain.Controls.Add(this.btnStrStp);
			this.pnlMain.Controls.Add(this.btnRapRst);
			this.pnlMain.Controls.Add(this.btnRtr);
			this.pnlMain.Size = new System.Drawing.Size(287, 381);
			// 
			// btnStrStp
			// 
			this.btnStrStp.BackColor = System.Drawing.Color.Black;
			this.btnStrStp.Image = global::SportsDriveRecorder.Properties.Resources.button_startstop;
			this.btnStrStp.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_startstop_off;
			this.btnStrStp.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_startstop_click;
			this.btnStrStp.Location = new System.Drawing.Point(83, 286);
			this.btnStrStp.Name = "btnStrStp";
			this.btnStrStp.Size = new System.Drawing.Size(122, 26);
			this.btnStrStp.TabIndex = 0;
			this.toolTip.SetToolTip(this.btnStrStp, "LAP計測を開始/終了");
			this.btnStrStp.Click += new System.EventHandler(this.btnStrStp_Click);
			this.btnStrStp.DoubleClick += new System.EventHandler(this.btnStrStp_Click);
			// 
			// lblSpeedTotal
			// 
			this.lblSpeedTotal.Location = new System.Drawing.Point(185, 249);
			this.lblSpeedTotal.Name = "lblSpeedTotal";
			this.lblSpeedTotal.Size = new System.Drawing.Size(91, 18);
			this.lblSpeedTotal.TabIndex = 33;
			this.lblSpeedTotal.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeedTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblTimeTotal
			// 
			this.lblTimeTotal.Location = new System.Drawing.Point(80, 249);
			this.lblTimeTotal.Name = "lblTimeTotal";
			this.lblTimeTotal.Size = new System.Drawing.Size(90, 18);
			this.lblTimeTotal.TabIndex = 32;
			this.lblTimeTotal.Text = "--\'--\"-";
			this.lblTimeTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSpeed10
			// 
			this.lblSpeed10.Location = new System.Drawing.Point(185, 212);
			this.lblSpeed10.Name = "lblSpeed10";
			this.lblSpeed10.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed10.TabIndex = 29;
			this.lblSpeed10.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed9
			// 
			this.lblSpeed9.Location = new System.Drawing.Point(185, 190);
			this.lblSpeed9.Name = "lblSpeed9";
			this.lblSpeed9.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed9.TabIndex = 26;
			this.lblSpeed9.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed8
			// 
			this.lblSpeed8.Location = new System.Drawing.Point(185, 168);
			this.lblSpeed8.Name = "lblSpeed8";
			this.lblSpeed8.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed8.TabIndex = 23;
			this.lblSpeed8.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed7
			// 
			this.lblSpeed7.Location = new System.Drawing.Point(185, 146);
			this.lblSpeed7.Name = "lblSpeed7";
			this.lblSpeed7.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed7.TabIndex = 20;
			this.lblSpeed7.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed6
			// 
			this.lblSpeed6.Location = new System.Drawing.Point(185, 124);
			this.lblSpeed6.Name = "lblSpeed6";
			this.lblSpeed6.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed6.TabIndex = 17;
			this.lblSpeed6.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed5
			// 
			this.lblSpeed5.Location = new System.Drawing.Point(185, 102);
			this.lblSpeed5.Name = "lblSpeed5";
			this.lblSpeed5.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed5.TabIndex = 14;
			this.lblSpeed5.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed4
			// 
			this.lblSpeed4.Location = new System.Drawing.Point(185, 80);
			this.lblSpeed4.Name = "lblSpeed4";
			this.lblSpeed4.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed4.TabIndex = 11;
			this.lblSpeed4.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed3
			// 
			this.lblSpeed3.Location = new System.Drawing.Point(185, 58);
			this.lblSpeed3.Name = "lblSpeed3";
			this.lblSpeed3.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed3.TabIndex = 8;
			this.lblSpeed3.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed2
			// 
			this.lblSpeed2.Location = new System.Drawing.Point(185, 36);
			this.lblSpeed2.Name = "lblSpeed2";
			this.lblSpeed2.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed2.TabIndex = 5;
			this.lblSpeed2.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSpeed1
			// 
			this.lblSpeed1.Location = new System.Drawing.Point(185, 14);
			this.lblSpeed1.Name = "lblSpeed1";
			this.lblSpeed1.Size = new System.Drawing.Size(91, 18);
			this.lblSpeed1.TabIndex = 2;
			this.lblSpeed1.Text = global::SportsDriveRecorder.Dialogs.StopWatchDialog.FMT_SPEED_DEFAULT;
			this.lblSpeed1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNoTotal
			// 
			this.lblNoTotal.AutoSize = true;
			this.lblNoTotal.Location = new System.Drawing.Point(15, 249);
			this.lblNoTotal.Name = "lblNoTotal";
			this.lblNoTotal.Size = new System.Drawing.Size(53, 18);
			this.lblNoTotal.TabIndex = 31;
			this.lblNoTotal.Text = "TOTAL";
			// 
			// lblTime10
			// 
			this.lblTime10.Location = new System.Drawing.Point(80, 212);
			this.lblTime10.Name = "lblTime10";
			this.lblTime10.Size = new System.Drawing.Size(90, 18);
			this.lblTime10.TabIndex = 28;
			this.lblTime10.Text = "--\'--\"-";
			this.lblTime10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo10
			// 
			this.lblNo10.Location = new System.Drawing.Point(41, 212);
			this.lblNo10.Name = "lblNo10";
			this.lblNo10.Size = new System.Drawing.Size(35, 18);
			this.lblNo10.TabIndex = 27;
			this.lblNo10.Text = "10:";
			this.lblNo10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime9
			// 
			this.lblTime9.Location = new System.Drawing.Point(80, 190);
			this.lblTime9.Name = "lblTime9";
			this.lblTime9.Size = new System.Drawing.Size(90, 18);
			this.lblTime9.TabIndex = 25;
			this.lblTime9.Text = "--\'--\"-";
			this.lblTime9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo9
			// 
			this.lblNo9.Location = new System.Drawing.Point(41, 190);
			this.lblNo9.Name = "lblNo9";
			this.lblNo9.Size = new System.Drawing.Size(35, 18);
			this.lblNo9.TabIndex = 24;
			this.lblNo9.Text = "9:";
			this.lblNo9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime8
			// 
			this.lblTime8.Location = new System.Drawing.Point(80, 168);
			this.lblTime8.Name = "lblTime8";
			this.lblTime8.Size = new System.Drawing.Size(90, 18);
			this.lblTime8.TabIndex = 22;
			this.lblTime8.Text = "--\'--\"-";
			this.lblTime8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo8
			// 
			this.lblNo8.Location = new System.Drawing.Point(41, 168);
			this.lblNo8.Name = "lblNo8";
			this.lblNo8.Size = new System.Drawing.Size(35, 18);
			this.lblNo8.TabIndex = 21;
			this.lblNo8.Text = "8:";
			this.lblNo8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime7
			// 
			this.lblTime7.Location = new System.Drawing.Point(80, 146);
			this.lblTime7.Name = "lblTime7";
			this.lblTime7.Size = new System.Drawing.Size(90, 18);
			this.lblTime7.TabIndex = 19;
			this.lblTime7.Text = "--\'--\"-";
			this.lblTime7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo7
			// 
			this.lblNo7.Location = new System.Drawing.Point(41, 146);
			this.lblNo7.Name = "lblNo7";
			this.lblNo7.Size = new System.Drawing.Size(35, 18);
			this.lblNo7.TabIndex = 18;
			this.lblNo7.Text = "7:";
			this.lblNo7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime6
			// 
			this.lblTime6.Location = new System.Drawing.Point(80, 124);
			this.lblTime6.Name = "lblTime6";
			this.lblTime6.Size = new System.Drawing.Size(90, 18);
			this.lblTime6.TabIndex = 16;
			this.lblTime6.Text = "--\'--\"-";
			this.lblTime6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo6
			// 
			this.lblNo6.Location = new System.Drawing.Point(41, 124);
			this.lblNo6.Name = "lblNo6";
			this.lblNo6.Size = new System.Drawing.Size(35, 18);
			this.lblNo6.TabIndex = 15;
			this.lblNo6.Text = "6:";
			this.lblNo6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime5
			// 
			this.lblTime5.Location = new System.Drawing.Point(80, 102);
			this.lblTime5.Name = "lblTime5";
			this.lblTime5.Size = new System.Drawing.Size(90, 18);
			this.lblTime5.TabIndex = 13;
			this.lblTime5.Text = "--\'--\"-";
			this.lblTime5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo5
			// 
			this.lblNo5.Location = new System.Drawing.Point(41, 102);
			this.lblNo5.Name = "lblNo5";
			this.lblNo5.Size = new System.Drawing.Size(35, 18);
			this.lblNo5.TabIndex = 12;
			this.lblNo5.Text = "5:";
			this.lblNo5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime4
			// 
			this.lblTime4.Location = new System.Drawing.Point(80, 80);
			this.lblTime4.Name = "lblTime4";
			this.lblTime4.Size = new System.Drawing.Size(90, 18);
			this.lblTime4.TabIndex = 10;
			this.lblTime4.Text = "--\'--\"-";
			this.lblTime4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo4
			// 
			this.lblNo4.Location = new System.Drawing.Point(41, 80);
			this.lblNo4.Name = "lblNo4";
			this.lblNo4.Size = new System.Drawing.Size(35, 18);
			this.lblNo4.TabIndex = 9;
			this.lblNo4.Text = "4:";
			this.lblNo4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime3
			// 
			this.lblTime3.Location = new System.Drawing.Point(80, 58);
			this.lblTime3.Name = "lblTime3";
			this.lblTime3.Size = new System.Drawing.Size(90, 18);
			this.lblTime3.TabIndex = 7;
			this.lblTime3.Text = "--\'--\"-";
			this.lblTime3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo3
			// 
			this.lblNo3.Location = new System.Drawing.Point(41, 58);
			this.lblNo3.Name = "lblNo3";
			this.lblNo3.Size = new System.Drawing.Size(35, 18);
			this.lblNo3.TabIndex = 6;
			this.lblNo3.Text = "3:";
			this.lblNo3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime2
			// 
			this.lblTime2.Location = new System.Drawing.Point(80, 36);
			this.lblTime2.Name = "lblTime2";
			this.lblTime2.Size = new System.Drawing.Size(90, 18);
			this.lblTime2.TabIndex = 4;
			this.lblTime2.Text = "--\'--\"-";
			this.lblTime2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo2
			// 
			this.lblNo2.Location = new System.Drawing.Point(41, 36);
			this.lblNo2.Name = "lblNo2";
			this.lblNo2.Size = new System.Drawing.Size(35, 18);
			this.lblNo2.TabIndex = 3;
			this.lblNo2.Text = "2:";
			this.lblNo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTime1
			// 
			this.lblTime1.Location = new System.Drawing.Point(80, 14);
			this.lblTime1.Name = "lblTime1";
			this.lblTime1.Size = new System.Drawing.Size(90, 18);
			this.lblTime1.TabIndex = 1;
			this.lblTime1.Text = "--\'--\"-";
			this.lblTime1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNo1
			// 
			this.lblNo1.Location = new System.Drawing.Point(41, 14);
			this.lblNo1.Name = "lblNo1";
			this.lblNo1.Size = new System.Drawing.Size(35, 18);
			this.lblNo1.TabIndex = 0;
			this.lblNo1.Text = "1:";
			this.lblNo1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnRapRst
			// 
			this.btnRapRst.Enabled = false;
			this.btnRapRst.Image = global::SportsDriveRecorder.Properties.Resources.button_rapleset;
			this.btnRapRst.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_rapleset_off;
			this.btnRapRst.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_rapleset_click;
			this.btnRapRst.Location = new System.Drawing.Point(83, 318);
			this.btnRapRst.Name = "btnRapRst";
			this.btnRapRst.Size = new System.Drawing.Size(122, 26);
			this.btnRapRst.TabIndex = 1;
			this.toolTip.SetToolTip(this.btnRapRst, "LAP計測/リセット");
			this.btnRapRst.Click += new System.EventHandler(this.btnRapRst_Click);
			this.btnRapRst.DoubleClick += new System.EventHandler(this.btnRapRst_Click);
			// 
			// btnRtr
			// 
			this.btnRtr.Enabled = false;
			this.btnRtr.Image = global::SportsDriveRecorder.Properties.Resources.button_1modosu;
			this.btnRtr.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_1modosu_off;
			this.btnRtr.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_1modosu_click;
			this.btnRtr.Location = new System.Drawing.Point(83, 349);
			this.btnRtr.Name = "btnRtr";
			this.btnRtr.Size = new System.Drawing.Size(122, 26);
			this.btnRtr.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnRtr, "LAPを一つ戻す");
			this.btnRtr.Click += new System.EventHandler(this.btnRtr_Click);
			this.btnRtr.DoubleClick += new System.EventHandler(this.btnRtr_Click);
			// 
			// pnlLapList
			// 
			this.pnlLapList.Controls.Add(this.pctSeparator);
			this.pnlLapList.Controls.Add(this.lblNo1);
			this.pnlLapList.Controls.Add(this.lblSpeedTotal);
			this.pnlLapList.Controls.Add(this.lblTime1);
			this.pnlLapList.Controls.Add(this.lblTimeTotal);
			this.pnlLapList.Controls.Add(this.lblNo2);
			this.pnlLapList.Controls.Add(this.lblSpeed10);
			this.pnlLapList.Controls.Add(this.lblTime2);
			this.pnlLapList.Controls.Add(this.lblSpeed9);
			this.pnlLapList.Controls.Add(this.lblNo3);
			this.pnlLapList.Controls.Add(this.lblSpeed8);
			this.pnlLapList.Controls.Add(this.lblTime3);
			this.pnlLapList.Controls.Add(this.lblSpeed7);
			this.pnlLapList.Controls.Add(this.lblNo4);
			this.pnlLapList.Controls.Add(this.lblSpeed6);
			this.pnlLapList.Controls.Add(this.lblTime4);
			this.pnlLapList.Controls.Add(this.lblSpeed5);
			this.pnlLapList.Controls.Add(this.lblNo5);
			this.pnlLapList.Controls.Add(this.lblSpeed4);
			this.pnlLapList.Controls.Add(this.lblTime5);
			this.pnlLapList.Controls.Add(this.lblSpeed3);
			this.pnlLapList.Controls.Add(this.lblNo6);
			this.pnlLapList.Controls.Add(this.lblSpeed2);
			this.pnlLapList.Controls.Add(this.lblTime6);
			this.pnlLapList.Controls.Add(this.lblSpeed1);
			this.pnlLapList.Controls.Add(this.lblNo7);
			this.pnlLapList.Controls.Add(this.lblNoTotal);
			this.pnlLapList.Controls.Add(this.lblTime7);
			this.pnlLapList.Controls.Add(this.lblTime10);
			this.pnlLapList.Controls.Add(this.lblNo8);
			this.pnlLapList.Controls.Add(this.lblNo10);
			this.pnlLapList.Controls.Add(this.lblTime8);
			this.pnlLapList.Controls.Add(this.lblTime9);
			this.pnlLapList.Controls.Add(this.lblNo9);
			this.pnlLapList.Font = new System.Drawing.Font("ＭＳ ゴシック", 13F);
			this.pnlLapList.Location = new System.Drawing.Point(0, 0);
			this.pnlLapList.Name = "pnlLapList";
			this.pnlLapList.Size = new System.Drawing.Size(287, 277);
			this.pnlLapList.TabIndex = 3;
			// 
			// pctSeparator
			// 
			this.pctSeparator.Image = global::SportsDriveRecorder.Properties.Resources.parts_line;
			this.pctSeparator.Location = new System.Drawing.Point(16, 239);
			this.pctSeparator.Name = "pctSeparator";
			this.pctSeparator.Size = new System.Drawing.Size(255, 1);
			this.pctSeparator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pctSeparator.TabIndex = 34;
			this.pctSeparator.TabStop = false;
			// 
			// toolTip
			// 
			this.toolTip.ShowAlways = true;
			// 
			// StopWatchDialog
			// 
			this.BtnPopupVisible = false;
			this.ClientSize = new System.Drawing.Size(287, 407);
			this.Name = "StopWatchDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TitleImage = global::SportsDriveRecorder.Properties.Resources.parts_stopwatch_obi_moji;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StopWatchDialog_FormClosing);
			this.pnlMain.ResumeLayout(false);
			this.pnlLapList.ResumeLayout(false);
			this.pnlLapList.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctSeparator)).EndInit();
			this.ResumeLayout(false);

		}
		/*--------------------------------------------------------------------------*/

		#endregion ウインドウズフォーム デザイナで生成されたコード

	}
}
