/*
 * Loads the sample card into a TreeDataGridView set up as the backup dialog sets it, then checks
 * the row count, the chapter files and total bytes a set of checked rows yields, that checking all
 * raises CheckedChanged once, and that SetData(null) empties the grid.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    [Collection("Serial")]
    public class TreeDataGridViewTests
    {
        [Fact]
        public void CheckedChaptersGiveTheFilesAndBytesToBackUp()
        {
            string move = Path.Combine(SampleCard.Root, "MOVE");
            using (CardData card = new CardData(move, false))
            using (Form form = new Form())
            {
                // as the backup dialog's designer sets it up
                TreeDataGridView grid = new TreeDataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                    AutoGenerateColumns = false, DataMember = "tblBackup", EventVisible = true, Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                int raised = 0;
                grid.CheckedChanged += (s, e) => raised++;
                grid.SetData(card);
                // The 5 chapters plus one row per trip give 7 rows.
                Assert.Equal(5, grid.ChapterCount);
                Assert.Equal(7, grid.Rows.Count);

                // the first trip's first chapter (row 1) and the second trip (row 4: trip row, its 2 chapters follow)
                grid.Rows[1].Cells[0].Value = true;
                grid.Rows[4].Cells[0].Value = true;
                Assert.Equal(3, grid.GetCheckChapterCount());
                var chapters = new[] { card.TripList[0].ChapterDataList[0] }.Concat(card.TripList[1].ChapterDataList);
                var paths = grid.GetPathList();
                Assert.Equal(chapters.Select(c => c.PathMp4).OrderBy(p => p), paths.OrderBy(p => p));
                Assert.All(paths, p => Assert.StartsWith(move, p));
                // The byte total must equal the sum of the checked MP4 files' lengths on disk.
                Assert.Equal(paths.Sum(p => new FileInfo(p).Length), grid.GetFileSize());
                // Adding to the returned list leaves the grid unchanged: the next call still gives
                // 3 paths.
                paths.Add("more");
                Assert.Equal(3, grid.GetPathList().Count);

                raised = 0;
                grid.CheckOnAll();
                // Checking every row raises CheckedChanged once for the whole call, not once per
                // row.
                Assert.Equal(1, raised);
                Assert.Equal(grid.ChapterCount, grid.GetCheckChapterCount());
                grid.CheckOffAll();
                Assert.Equal(0, grid.GetCheckChapterCount());

                grid.SetData(null);
                Assert.Equal(0, grid.ChapterCount);
            }
        }
    }
}
