/*
 * A recording opened by the viewer: a card's MOVE folder or a backup folder (MOVEnnn folders of
 * chapter MP4s, VREC_MOV_MNG.DAT and MOV_PRCT.DAT beside them), one MP4 file, or an old .DAT
 * recording (converted to MP4 by FileUtil.ReadFile). Both list files hold 128-byte records in the
 * layout VrecMoveManagerInfo and MoveProtectInfo read, up to a record of type 0xFF; in
 * MOV_PRCT.DAT type 0x10 is a G event and 0x20 a switch event, and TimeStamp (+40) is the index of
 * the event chapter's data frame at the event.
 * Unless made for listing only, a background thread loads the shown chapters' data and makes
 * thumbnails; the Created* events are raised on the thread that made the CardData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// Handler for events about one MoveProtectInfo; the sender is the event record, such as the
    /// one whose thumbnail was just made.
    /// </summary>
    public delegate void MoveProtectInfoEventHandler(MoveProtectInfo sender, EventArgs e);

    /// <summary>
    /// The chapter MP4s are grouped into trips and the event records are linked to chapters when
    /// the object is built, and those lists are not changed afterwards. The worker thread and the
    /// UI thread both use the object: lockObj guards only the active view, and each ChapterData or
    /// MoveProtectInfo takes its own lock while loading.
    /// </summary>
    public class CardData : IDisposable
    {
        /// <summary>
        /// The list the viewer currently shows; NextWork reads it to decide which work the
        /// background thread does next.
        /// </summary>
        public enum ActiveType
        {
            EventRec,
            MovieRec,
        }

        /// <summary>
        /// Record size for both list files; ReadRecords drops any trailing part shorter than this.
        /// </summary>
        public const int LIST_RECORD_SIZE = 128;

        /// <summary>
        /// The creating thread's context, which Raise uses to post events back to it; when it is
        /// null, events run on whichever thread raises them.
        /// </summary>
        private readonly SynchronizationContext context;
        private readonly object lockObj = new object();
        /// <summary>
        /// Signalled by SetActiveType and Dispose so that a worker waiting in Work checks its work
        /// again or exits.
        /// </summary>
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        private Thread worker;
        /// <summary>
        /// volatile so that the worker loop and posted callbacks see Dispose without taking a lock.
        /// </summary>
        private volatile bool disposed;
        /// <summary>
        /// activeType and activeTrip are only read or written together, under lockObj.
        /// </summary>
        private ActiveType activeType = ActiveType.MovieRec;
        private TripData activeTrip;

        public event MoveProtectInfoEventHandler CreatedProtectThumbnail;

        /// <summary>
        /// Trips in ordinal order of trip name, and each trip's chapters in chapter-number order;
        /// every trip has at least one chapter.
        /// </summary>
        public List<TripData> TripList { get; private set; }

        /// <summary>
        /// Only events whose chapter file was found, sorted by event time.
        /// </summary>
        public List<MoveProtectInfo> MoveProtectList { get; private set; }

        /// <summary>開いたフォルダ、もしくはファイル</summary>
        public string OpenSourcePath { get; private set; }

        /// <summary>
        /// Same as passing true, so the background loader starts whenever any chapter is found.
        /// </summary>
        public CardData(string path) : this(path, true) { }

        /// <param name="path">フォルダ、MP4・DATファイル、またはフォルダ内の一覧ファイル</param>
        /// <param name="isCreateData">データ読込・サムネイル作成を裏で行う</param>
        public CardData(string path, bool isCreateData)
        {
            // Captured before anything else so that events raised later by the worker reach this
            // thread.
            context = SynchronizationContext.Current;
            OpenSourcePath = path;
            TripList = new List<TripData>();
            MoveProtectList = new List<MoveProtectInfo>();

            string dirPath, fileName;
            FileUtil.GetFileName(path, out dirPath, out fileName);
            // A path with no file name, or one that names either list file, means the folder's
            // list files are read; any other path is opened as a single recording with no list
            // data.
            bool isList = string.IsNullOrEmpty(fileName) || fileName.ToUpper() == CommonConst.FILE_NAME_VREC || fileName.ToUpper() == CommonConst.FILE_NAME_PRCT;
            if (!isList && FileUtil.ExtensionEquals(path, FileUtil.EXTENSION_DAT)) { path = FileUtil.ReadFile(path); }

            Dictionary<string, VrecMoveManagerInfo> vrecs = new Dictionary<string, VrecMoveManagerInfo>();
            if (isList)
            {
                // Reading stops at the first record with the stop flag. A later record with the
                // same trip and chapter key replaces an earlier one.
                foreach (byte[] record in ReadRecords(FileUtil.CombinePath(dirPath, CommonConst.FILE_NAME_VREC)))
                {
                    VrecMoveManagerInfo vrec = new VrecMoveManagerInfo(record);
                    if (vrec.IsReadStopFlag) { break; }
                    if (vrec.IsInfoEnable) { vrecs[Key(vrec.FileName)] = vrec; }
                }
            }

            // A file with no trip name uses its own path as its trip, so it becomes a trip of its
            // own. Sorting by trip and then by chapter number makes GroupBy yield the trips in
            // order, with their chapters in order.
            var files = FileUtil.GetMoveFiles(path)
                .Select(f => new { Path = f, Trip = FileUtil.GetTripName(f) == string.Empty ? f : FileUtil.GetTripName(f), Oiban = FileUtil.GetOiban(f) })
                .OrderBy(f => f.Trip, StringComparer.Ordinal).ThenBy(f => f.Oiban);
            Dictionary<string, ChapterData> chapters = new Dictionary<string, ChapterData>();
            foreach (var group in files.GroupBy(f => f.Trip))
            {
                TripData trip = new TripData(this);
                foreach (var f in group)
                {
                    VrecMoveManagerInfo vrec;
                    // vrec stays null when no list record matches, as it always does for a single
                    // opened file.
                    vrecs.TryGetValue(Key(f.Path), out vrec);
                    ChapterData chapter = new ChapterData(trip, f.Path, vrec);
                    trip.ChapterDataList.Add(chapter);
                    // Events in MOV_PRCT.DAT find their chapter through this key, which is made
                    // from trip name and chapter number rather than the full path.
                    chapters[Key(f.Path)] = chapter;
                }
                TripList.Add(trip);
            }

            if (isList)
            {
                foreach (byte[] record in ReadRecords(FileUtil.CombinePath(dirPath, CommonConst.FILE_NAME_PRCT)))
                {
                    // Any first byte other than the two event codes still gives a record, with
                    // status NON.
                    MoveProtectInfo.DetectStatus detect = record[0] == 0x10 ? MoveProtectInfo.DetectStatus.G
                        : record[0] == 0x20 ? MoveProtectInfo.DetectStatus.SW : MoveProtectInfo.DetectStatus.NON;
                    MoveProtectInfo info = new MoveProtectInfo(record, detect);
                    if (info.IsReadStopFlag) { break; }
                    ChapterData chapter;
                    // Records whose chapter is not among the files are dropped, so every listed
                    // event has an EventChapter, which GetEventChapter and the thumbnail code
                    // depend on.
                    if (info.IsInfoEnable && chapters.TryGetValue(Key(info.FileName), out chapter))
                    {
                        info.EventChapter = chapter;
                        MoveProtectList.Add(info);
                    }
                }
                // Ordered by event time whatever their order in the file.
                MoveProtectList.Sort((a, b) => a.DateTime.CompareTo(b.DateTime));
            }

            // There is no worker when nothing was found or when the object is for listing only;
            // Dispose then has nothing to join.
            if (isCreateData && TripList.Count > 0)
            {
                // A background thread, so it does not keep the process alive on exit.
                worker = new Thread(Work) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
                worker.Start();
            }
        }

        /// <summary>トリップ名と追番のキー</summary>
        private static string Key(string fileName)
        {
            // Trip name and chapter number joined by an underscore.
            return FileUtil.GetTripName(fileName) + "_" + FileUtil.GetOiban(fileName);
        }

        private static IEnumerable<byte[]> ReadRecords(string path)
        {
            // A missing list file yields no records: chapters then have no list record and the
            // event list stays empty.
            if (!File.Exists(path)) { yield break; }
            byte[] data = File.ReadAllBytes(path);
            // For example, a 300-byte file yields records at offsets 0 and 128, and its last 44
            // bytes are ignored.
            for (int offset = 0; offset + LIST_RECORD_SIZE <= data.Length; offset += LIST_RECORD_SIZE)
            {
                byte[] record = new byte[LIST_RECORD_SIZE];
                Array.Copy(data, offset, record, 0, LIST_RECORD_SIZE);
                yield return record;
            }
        }

        /// <summary>
        /// イベントのチャプター位置 [ms] (TimeStampはデータフレームの番号)
        /// </summary>
        private static int GetEventPosition(MoveProtectInfo info)
        {
            // Loads the event chapter's picture data if it is not loaded yet, which can block.
            // TimeStamp indexes the front-camera frame keys in the order the dictionary returns
            // them.
            var keys = info.EventChapter.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).Keys.ToList();
            // Out-of-range indexes are clamped: with 100 keys and TimeStamp 250 the result is
            // keys[99], and with no frames it is 0.
            return keys.Count == 0 ? 0 : keys[(int)Math.Min(info.TimeStamp, (uint)keys.Count - 1)];
        }

        /// <summary>
        /// イベントの範囲 (発生前EVENT_TIME_SPAN_FRONT, 発生後EVENT_TIME_SPAN_BACK) にかかるチャプターと、その時間軸での位置
        /// </summary>
        public void GetEventChapter(MoveProtectInfo info, out List<ChapterData> chapters, out int eventSTS, out int startSTS, out int endSTS)
        {
            // These values are returned when info or its chapter is missing: a null list and zero
            // positions.
            chapters = null;
            eventSTS = startSTS = endSTS = 0;
            if (info == null || info.EventChapter == null) { return; }
            ChapterData chapter = info.EventChapter;
            List<ChapterData> tripChapters = chapter.Parent.ChapterDataList;
            int index = tripChapters.IndexOf(chapter);
            int position = GetEventPosition(info);
            chapters = new List<ChapterData> { chapter };
            // The previous chapter of the same trip is added only when the event is closer to the
            // chapter start than the front span.
            if (position < CommonConst.EVENT_TIME_SPAN_FRONT && index > 0) { chapters.Insert(0, tripChapters[index - 1]); }
            // In the same way, the next chapter is added only when the back span runs past the end
            // of the event chapter.
            if (position + CommonConst.EVENT_TIME_SPAN_BACK > chapter.FrameTimeSpan && index + 1 < tripChapters.Count) { chapters.Add(tripChapters[index + 1]); }
            // Positions are measured from the first listed chapter. For example, if a 60000 ms
            // chapter is prepended and the event is at 5000 ms in its own chapter, eventSTS is
            // 65000.
            eventSTS = GetEventFrame(info, chapters[0]);
            // Continuing that example, startSTS is 65000 minus the front span, and never below 0.
            startSTS = Math.Max(0, eventSTS - CommonConst.EVENT_TIME_SPAN_FRONT);
            // endSTS is capped at the total length of the listed chapters.
            endSTS = Math.Min(chapters.Sum(c => c.FrameTimeSpan), eventSTS + CommonConst.EVENT_TIME_SPAN_BACK);
        }

        /// <summary>
        /// イベント発生位置 (firstChapterから始まる時間軸 [ms])
        /// </summary>
        public int GetEventFrame(MoveProtectInfo info, ChapterData firstChapter)
        {
            // Adds up the lengths of the chapters from firstChapter up to, but not including, the
            // event chapter.
            List<ChapterData> tripChapters = info.EventChapter.Parent.ChapterDataList;
            int first = tripChapters.IndexOf(firstChapter);
            int sum = 0;
            // If firstChapter is not in the trip, IndexOf gives -1 and summing starts at the
            // trip's first chapter; if it is the event chapter or a later one, nothing is added.
            for (int i = Math.Max(0, first); i < tripChapters.IndexOf(info.EventChapter); i++) { sum += tripChapters[i].FrameTimeSpan; }
            return sum + GetEventPosition(info);
        }

        /// <summary>
        /// イベントのサムネイルのパス (create: 無ければ作成する; falseでは作成済みの時だけ返し、それ以外は空文字)
        /// </summary>
        public string GetPathProtectThumbnail(bool create, MoveProtectInfo info)
        {
            // Locking the record stops two threads from making the same thumbnail; the event is
            // raised after the lock is released.
            lock (info)
            {
                // Returns an existing path, or an empty string without trying when create is
                // false.
                if (info.PathThumbnail != null || !create) { return info.PathThumbnail ?? string.Empty; }
                // The count is raised before each attempt, so NextWork stops queueing this event
                // after THUMBNAIL_TRIES attempts even when an attempt throws.
                info.RetryCntThumbnail++;
                string path = CreateThumbnail(info.EventChapter.PathMp4, GetEventPosition(info));
                // The path stays null after a failure; in the worker, Work logs the exception and
                // moves on.
                if (path == null) { throw new IOException("サムネイルを作成できません。"); }
                info.PathThumbnail = path;
            }
            Raise(() => CreatedProtectThumbnail?.Invoke(info, EventArgs.Empty));
            return info.PathThumbnail;
        }

        /// <summary>
        /// 表示中の一覧 (裏の処理で優先する)
        /// </summary>
        public void SetActiveType(ActiveType type, TripData trip)
        {
            // Both fields are set under the lock so that NextWork never reads a type from one call
            // and a trip from another.
            lock (lockObj)
            {
                activeType = type;
                activeTrip = trip;
            }
            // Wakes an idle worker so that the new view's work is done first.
            wake.Set();
        }

        public void Dispose()
        {
            // The flag is set first so that the loop, Raise and any posted callbacks stop; Set
            // releases a worker blocked in WaitOne.
            disposed = true;
            wake.Set();
            // Waits at most 2 s, and never joins from the worker itself, where Join would wait on
            // its own thread.
            if (worker != null && worker.IsAlive && worker != Thread.CurrentThread) { worker.Join(2000); }
        }

        /// <summary>
        /// 作成元のスレッドでイベントを発行します
        /// </summary>
        internal void Raise(Action action)
        {
            // Nothing is raised after Dispose; a posted action checks the flag again because
            // Dispose can run between posting and running.
            if (disposed) { return; }
            // From a thread other than the creator the action is posted asynchronously; on the
            // creating thread, or when there is no context, it runs at once.
            if (context != null && SynchronizationContext.Current != context) { context.Post(_ => { if (!disposed) { action(); } }, null); }
            else { action(); }
        }

        /// <summary>
        /// 動画の指定位置 [ms] のサムネイル (JPG) を作成します (失敗時null)
        /// </summary>
        internal static string CreateThumbnail(string mp4Path, int position)
        {
            // A new random name is used for each call, so a fresh file is written every time.
            Directory.CreateDirectory(CommonConst.DIR_PATH_THUMB);
            string path = Path.Combine(CommonConst.DIR_PATH_THUMB, Path.GetRandomFileName() + ".jpg");
            // Returns null when ffmpeg fails or leaves no file.
            return new FfmpegUtil().SaveThumbnail(mp4Path, position, path) && File.Exists(path) ? path : null;
        }

        private void Work()
        {
            // Each pass runs one task, so a view change made through SetActiveType takes effect
            // after the current task finishes.
            while (!disposed)
            {
                Action next = NextWork();
                if (next == null)
                {
                    // When no work is left, the worker sleeps until SetActiveType or Dispose
                    // signals.
                    wake.WaitOne();
                    continue;
                }
                // A failing task is logged and the loop continues. Thumbnails are retried up to
                // THUMBNAIL_TRIES times, but a failed picture load is not retried, because
                // IsPictureDataTried was already set.
                try { next(); }
                catch (Exception ex) { new Loggers().Debug(ex); }
            }
        }

        /// <summary>
        /// 次の処理: 表示中のトリップのデータとサムネイル、表示中ならイベントのサムネイル、各トリップ先頭のサムネイル、残りのイベント
        /// </summary>
        private Action NextWork()
        {
            // Takes a snapshot of the view under the lock; the rest of the method uses the copies.
            ActiveType type;
            TripData trip;
            lock (lockObj)
            {
                type = activeType;
                trip = activeTrip;
            }
            List<ChapterData> chapters = new List<ChapterData>();
            // Loading data comes first only in the movie view with a trip selected.
            if (type == ActiveType.MovieRec && trip != null) { chapters.AddRange(trip.ChapterDataList); }
            foreach (ChapterData chapter in chapters)
            {
                // Each iteration's chapter is captured by its own lambda, and the first chapter
                // not yet tried is returned.
                if (!chapter.IsPictureDataTried) { return () => chapter.GetPictureData(true); }
            }
            List<MoveProtectInfo> events = type == ActiveType.EventRec ? MoveProtectList : new List<MoveProtectInfo>();
            // Each trip's first chapter comes after the shown trip's chapters, so list thumbnails
            // follow; a chapter listed twice is only checked twice.
            chapters.AddRange(TripList.Select(t => t.ChapterDataList[0]));
            foreach (ChapterData chapter in chapters)
            {
                // A chapter is skipped once it has a thumbnail or after THUMBNAIL_TRIES attempts.
                if (chapter.ThumbnailTries < ChapterData.THUMBNAIL_TRIES && chapter.GetPathThumbnail(false) == string.Empty) { return () => chapter.GetPathThumbnail(true); }
            }
            foreach (MoveProtectInfo info in events.Concat(MoveProtectList))
            {
                // Event thumbnails come last, with the same limit on attempts.
                if (info.RetryCntThumbnail < ChapterData.THUMBNAIL_TRIES && info.PathThumbnail == null) { return () => GetPathProtectThumbnail(true, info); }
            }
            // Null tells Work to wait for a signal.
            return null;
        }
    }
}
