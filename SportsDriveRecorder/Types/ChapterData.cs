/*
 * One chapter MP4 of a trip, with its list record if there is one; the chapter loads its picture
 * data, length and thumbnail only when first asked. Loads and thumbnail creation lock on the
 * chapter and raise their events through the owning CardData's Raise, so handlers run on the
 * thread that made the CardData. CardData's background worker and the UI call the same methods,
 * and whichever call comes first does the work.
 */
using System;
using System.IO;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    public delegate void ChapterDataEventHandler(ChapterData sender, EventArgs e);

    /// <summary>
    /// チャプター (動画1ファイル)
    /// </summary>
    public class ChapterData
    {
        /// <summary>サムネイル作成の試行回数の上限</summary>
        internal const int THUMBNAIL_TRIES = 3;

        private readonly object lockObj = new object();
        private PictureData pictureData;
        private string pathThumbnail;
        /// <summary>
        /// -1 means the length has not been read; the first access reads it from the file.
        /// </summary>
        private int frameTimeSpan = -1;

        /// <summary>
        /// Raised before each attempt, including attempts that throw; CardData stops queueing the
        /// chapter at THUMBNAIL_TRIES.
        /// </summary>
        internal int ThumbnailTries { get; private set; }
        /// <summary>
        /// Set before loading starts, so a load that throws is not queued again by the worker.
        /// </summary>
        internal bool IsPictureDataTried { get; private set; }

        public event ChapterDataEventHandler CreatedThumbnail;
        public event ChapterDataEventHandler CreatedPictureData;

        internal ChapterData(TripData parent, string pathMp4, VrecMoveManagerInfo vrec)
        {
            Parent = parent;
            PathMp4 = pathMp4;
            VrecMoveManagerInfo = vrec;
        }

        public TripData Parent { get; private set; }

        public string PathMp4 { get; private set; }

        /// <summary>VREC_MOV_MNG.DATの記録 (無ければnull)</summary>
        public VrecMoveManagerInfo VrecMoveManagerInfo { get; private set; }

        /// <summary>同じトリップの前のチャプター (先頭はnull)</summary>
        public ChapterData PrevChapterData
        {
            get
            {
                // Looks up the chapter's position in the list on each call.
                int index = Parent.ChapterDataList.IndexOf(this);
                return index > 0 ? Parent.ChapterDataList[index - 1] : null;
            }
        }

        /// <summary>チャプターの長さ [ms]</summary>
        public int FrameTimeSpan
        {
            get
            {
                if (frameTimeSpan < 0) { frameTimeSpan = PictureData.ReadDuration(PathMp4); }
                return frameTimeSpan;
            }
        }

        /// <summary>記録開始日時</summary>
        public DateTime StartTime
        {
            get
            {
                // Sources are tried in order: the list record's time, then the first front-camera
                // frame's time (which loads picture data), then the file's last write time.
                if (VrecMoveManagerInfo != null) { return VrecMoveManagerInfo.DateTime; }
                var frames = GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
                // Returns the first entry in enumeration order, if there is one.
                foreach (var pair in frames) { return pair.Value.Time; }
                return File.GetLastWriteTime(PathMp4);
            }
        }

        /// <summary>
        /// 映像データ (load: 未読込なら読み込む; falseでは読込済みの時だけ返し、それ以外はnull)
        /// </summary>
        public PictureData GetPictureData(bool load)
        {
            bool created = false;
            PictureData ret;
            lock (lockObj)
            {
                // With load false nothing is loaded, and null is returned until some caller loads
                // the data.
                if (pictureData == null && load)
                {
                    IsPictureDataTried = true;
                    pictureData = new PictureData(PathMp4);
                    created = true;
                }
                ret = pictureData;
            }
            // The event is raised outside the lock, and only by the call that created the data.
            if (created) { Parent.Parent.Raise(() => CreatedPictureData?.Invoke(this, EventArgs.Empty)); }
            return ret;
        }

        /// <summary>
        /// サムネイルのパス (create: 無ければ作成する; falseでは作成済みの時だけ返し、それ以外は空文字)
        /// </summary>
        public string GetPathThumbnail(bool create)
        {
            lock (lockObj)
            {
                if (pathThumbnail != null || !create) { return pathThumbnail ?? string.Empty; }
                ThumbnailTries++;
                // Takes the thumbnail at position 0, the start of the chapter.
                string path = CardData.CreateThumbnail(PathMp4, 0);
                // pathThumbnail stays null after a failure, so a later call with create true tries
                // again.
                if (path == null) { throw new IOException("サムネイルを作成できません。"); }
                pathThumbnail = path;
            }
            Parent.Parent.Raise(() => CreatedThumbnail?.Invoke(this, EventArgs.Empty));
            return pathThumbnail;
        }
    }
}
