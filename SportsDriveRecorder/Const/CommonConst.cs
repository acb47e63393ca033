/*
 * Holds the viewer's shared settings as static fields that are evaluated once, in declaration
 * order, the first time CommonConst is touched. Several initializers run code at that moment: a
 * string resource lookup through AppUtil, a FileUtil.CreateTempFolder call, random subfolder names
 * and a reflection read of the assembly title. Later fields read earlier ones, so moving a
 * declaration above a field it uses would make it read null. ExportMovieDialog combines the
 * recording spans and the per-file size to estimate disk space before a cut.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Const
{
	/// <summary>
	/// Groups resource ids that are passed to AppUtil.GetStringResource.
	/// </summary>
	internal class ResTemplId
	{
		public static readonly uint ID_FILE_VERSION = 104;
	}

	/// <summary>
	/// 共通定数
	/// </summary>
	public class CommonConst
    {
		// 動作確認URL
		public static readonly string URL_VER_CHECK = "https://www.vendor.example/top/driverecorder/DREC200/ver.txt";

		// ドライバレコーダー用
		public static readonly string URL_DOWNLOAD_SITE = "https://www.vendor.example/top/driverecorder/driverecorder.html";

        /// <summary>
        /// Read from the string resource with ID_FILE_VERSION once, when the class initializes, not
        /// on each access.
        /// </summary>
        public static readonly string DEFAULT_FILE_VERSION = AppUtil.GetStringResource(ResTemplId.ID_FILE_VERSION);

		// 機種タイプ
		public static readonly int DEVICETYPE_ALLINONE = 0;
		public static readonly int DEVICETYPE_SEPARATE = 1;

 		/// <summary>
 		/// In MB; ExportMovieDialog multiplies its estimated file count by this to size a cut.
 		/// </summary>
 		public static readonly int MOVE_FILE_SIZE = 36;	// ファイルサイズ１件あたり [MB]

		/// <summary>
		/// Recording length per file in ms for each mode; ExportMovieDialog divides a span by the
		/// matching one, e.g. 300000 / 120000 = 2.5 files in normal mode.
		/// </summary>
		public static readonly int REC_SPAN_HIGH_QUALITY	= 1 * 60 * 1000;		// 仕様：高画質モード時の記録時間（1分 [ms]）
		public static readonly int REC_SPAN_NOMAL			= 2 * 60 * 1000;		//		標準モード時の記録時間（2分 [ms]）
		public static readonly int REC_SPAN_LONG			= 4 * 60 * 1000;		//		長時間モード時の記録時間（4分 [ms]）

        public enum DispMode
		{
			Init,
			Separate,
			AllInOne,
			サムネイル,
		}

        public enum PlayType
        {
            Event,
            Movie,
        }

		public enum PlayStatus
		{
            NotReady,
			Play,
			Pause,
			Stop,
			Unknown,
			None,
			NotExists,
			Rewind,
			LongPlay,
		}

        // アプリケーション名
		public static readonly string APP_TITLE = "DREC-14AUT Viewer";

		// フォームタイトル
		public static readonly string	FMT_FORM_TITLE_DEFAULT	= CommonConst.APP_TITLE;
		/// <summary>
		/// The {0} placeholder is filled by string.Format at the call site; APP_TITLE and
		/// FMT_FORM_TITLE_DEFAULT must stay declared above, or the suffix would be read while still
		/// null and come out empty.
		/// </summary>
		public static readonly string	FMT_FORM_TITLE_MOVIE = "常時記録 {0} - " + CommonConst.FMT_FORM_TITLE_DEFAULT;
		public static readonly string	FMT_FORM_TITLE_EVENT = "イベント記録 {0} - " + CommonConst.FMT_FORM_TITLE_DEFAULT;

		// 各フォルダへのパス
		public static readonly string	 DIR_PATH_APP = Path.GetDirectoryName(Application.ExecutablePath);
		/// <summary>
		/// Replaces every "Pictures" in the My Pictures path with "Videos", so C:\Users\x\Pictures
		/// becomes C:\Users\x\Videos; a path without that text stays unchanged.
		/// </summary>
		public static readonly string	 DIR_PATH_FILEPC = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		/// <summary>
		/// Evaluated once, so the whole process shares one temp folder; it must stay above the
		/// three paths built from it.
		/// </summary>
		public static readonly string	 DIR_PATH_TMP = FileUtil.CreateTempFolder();
		/// <summary>
		/// Each random name is drawn once at class initialization, giving paths that stay fixed for
		/// the life of the process.
		/// </summary>
		public static readonly string	 DIR_PATH_THUMB = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, System.IO.Path.GetRandomFileName());
		public static readonly string	 DIR_PATH_FONT = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
		public static readonly string	 DIR_PATH_MAP = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
		public static readonly string	 DIR_PATH_BACKUP = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		public static readonly string	 DIR_PATH_SNAPSHOT = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
		public static readonly string	 DIR_PATH_CUT = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		public static readonly string	 DIR_PATH_GOOGLEEARTH = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		public static readonly string	 DIR_PATH_CARD_SUBDIR = "MOVE";
		public static readonly string	 DIR_PATH_COMPANY_NAME = "SampleMaker";
		/// <summary>
		/// Null when the executing assembly carries no AssemblyTitleAttribute.
		/// </summary>
		public static AssemblyTitleAttribute asmttl = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
	

		// 日時が無い時の表示文字列
		public static readonly string	DATETIME_LABEL_NODATA = "----/--/-- --:--";

        // プレイリスト用ファイル名
        public static readonly string FILE_NAME_VREC    = "VREC_MOV_MNG.DAT";
        public static readonly string FILE_NAME_PRCT    = "MOV_PRCT.DAT";
		public static readonly string FILE_NAME_SETTING_WRITE = "GROUP.DAT";
		public static readonly int FILE_SIZE_SETTING_WRITE = 32000;		// カードに書くサイズ

		public static readonly string	 FILE_NAME_SETTING_READ = "SETINF.DAT";

        // 転送処理用
        public static readonly string PATTERN_MOVE = "*.MP4";
		public static readonly string PATTERN_MOVE_REGEX_DIR = @"^[\\/]*move[0-9]+[\\/]\w+[.mp4]";
		public static readonly string PATTERN_MOVE_REGEX_FILE = @"m[0-9]{16}[.mp4]";
		public static readonly string PATTERN_MOVE_REGEX_FILE2 = @"[0-9]{12}_[0-9]{4}[.mp4]";
        /// <summary>
        /// Matches any run of 16 consecutive digits anywhere in the input, since it has no anchors.
        /// </summary>
        public static readonly string PATTERN_MOVE_REGEX_INFO = @"[0-9]{16}";
		// 強制的に色付けする経過時間
		// 強制開始から数える時間
		public static readonly int EVENT_TIME_SPAN_FRONT = 12 * 1000;
		// 強制終了から数える時間
		public static readonly int EVENT_TIME_SPAN_BACK = 8 * 1000;

		// 最小保存範囲[ms]
		public static readonly int MIN_CUTMOVIE = 2 * 1000;

		// 最大保存範囲[ms]
		public static readonly int MAX_CUTMOVIE = 30 * 60 * 1000;
	}
}
