/*
 * Converts between one timeline position, made by laying each chapter's FrameTimeSpan end to end,
 * and a pair of chapter index and position inside that chapter. GetPictureIndex does the walk,
 * GetSumFrameTimeSpan inverts it, and the other two methods reuse its result, GetCameraFrame
 * reading the front camera frame from the chosen chapter's picture data.
 */
using System.Collections.Generic;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// チャプター一覧の時間軸 (各チャプターの長さ [ms] を順に繋いだもの) の計算
    /// </summary>
    static class PictureDataUtil
    {
        /// <summary>
        /// 時間軸の位置からチャプター番号とチャプター内の位置を求めます (終端以降は最後のチャプター, 空の一覧は-1)
        /// </summary>
        public static void GetPictureIndex(List<ChapterData> list, int sumFrameTimeSpan, out int index, out int frame)
        {
            // With an empty list the loop does not run, so index stays -1 and frame keeps the
            // input unchanged.
            index = -1;
            frame = sumFrameTimeSpan;
            for (int i = 0; i < list.Count; i++)
            {
                index = i;
                int span = list[i].FrameTimeSpan;
                // Stops in the chapter that contains the position, or in the last chapter, where
                // frame may exceed its span. Example: spans 1000 and 2000 with position 2500 give
                // index 1, frame 1500; position 5000 gives index 1, frame 4000.
                if (frame < span || i == list.Count - 1) { break; }
                frame -= span;
            }
        }

        /// <summary>
        /// チャプター番号とチャプター内の位置から時間軸の位置を求めます
        /// </summary>
        public static int GetSumFrameTimeSpan(List<ChapterData> list, int index, int frame)
        {
            int sum = frame;
            // An index past the end is limited to the list length, so every span is added.
            // Example: spans 1000 and 2000, index 1, frame 1500 gives 2500.
            for (int i = 0; i < index && i < list.Count; i++) { sum += list[i].FrameTimeSpan; }
            return sum;
        }

        /// <summary>
        /// 時間軸の位置にあたる、そのチャプターの動画の再生位置 [ms]
        /// </summary>
        public static int GetMovieTimeStamp(List<ChapterData> list, int sumFrameTimeSpan)
        {
            int index, frame;
            GetPictureIndex(list, sumFrameTimeSpan, out index, out frame);
            return frame;
        }

        /// <summary>
        /// 時間軸の位置以前で最後のフレーム (無ければ空のフレーム)
        /// </summary>
        public static VideoFrame GetCameraFrame(List<ChapterData> list, int sumFrameTimeSpan)
        {
            int index, frame;
            GetPictureIndex(list, sumFrameTimeSpan, out index, out frame);
            // Happens only for an empty chapter list.
            if (index < 0) { return new VideoFrame(); }
            return list[index].GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT, frame, true);
        }
    }
}
