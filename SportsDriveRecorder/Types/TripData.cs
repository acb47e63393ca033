/*
 * A trip: the chapters that share a trip name, in chapter-number order, with its terminal type
 * read from the first chapter.
 */
using System.Collections.Generic;
using DataLibrary.Db.Types;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// トリップ (同じトリップ名のチャプターを追番順に並べたもの)
    /// </summary>
    public class TripData
    {
        internal TripData(CardData parent)
        {
            Parent = parent;
            ChapterDataList = new List<ChapterData>();
        }

        public CardData Parent { get; private set; }

        public List<ChapterData> ChapterDataList { get; private set; }

        /// <summary>
        /// 記録端末の種類 (最初のチャプターのファイル情報)
        /// </summary>
        public TerminalType TerminalType
        {
            // Loads the first chapter's picture data if needed; CardData never makes a trip
            // without chapters.
            get { return ChapterDataList[0].GetPictureData(true).Video.TerminalType; }
        }
    }
}
