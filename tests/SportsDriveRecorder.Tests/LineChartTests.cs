/*
 * Renders a LineChart over the first trip's chapters of the sample card into a bitmap and counts
 * pure red and blue pixels in the plot and legend areas. It then checks that a point's screen
 * location maps back to its time position.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    /// <summary>Tests that show forms run alone (Mono's WinForms beside other threads' processes is not reliable)</summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection { }

    [Collection("Serial")]
    public class LineChartTests
    {
        /// <summary>
        /// Counts pixels exactly equal to c inside r. The rectangle is clipped to the bitmap, so it
        /// may lie partly off the chart.
        /// </summary>
        private static int Count(Bitmap bmp, Rectangle r, Color c)
        {
            int n = 0;
            for (int x = Math.Max(0, r.Left); x < Math.Min(bmp.Width, r.Right); x++)
                for (int y = Math.Max(0, r.Top); y < Math.Min(bmp.Height, r.Bottom); y++)
                    if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) { n++; }
            return n;
        }

        [Fact]
        public void TheChartOfAChapterMapsClicksToPositionsAndDrawsItsLinesAndLegend()
        {
            using (CardData card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            using (Form form = new Form { ClientSize = new Size(500, 220) })
            {
                var chapters = card.TripList[0].ChapterDataList;
                // Pure line colours and an opaque legend (alpha 255) make the exact pixel matches
                // in Count possible.
                LineChart chart = new LineChart { Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White, VisibleV = true, VisibleG = true,
                    LineVColor = Color.FromArgb(255, 0, 0), LineGColor = Color.FromArgb(0, 0, 255), LegendBackColorAlpha = 255 };
                form.Controls.Add(chart);
                form.Show();
                chart.SetContents(chapters);
                int span0 = chapters[0].FrameTimeSpan;
                chart.Value = span0 + 1000;   // the second chapter is on the axis

                using (Bitmap bmp = new Bitmap(chart.Width, chart.Height))
                {
                    chart.DrawToBitmap(bmp, new Rectangle(Point.Empty, chart.Size));
                    // GetLocation at the second chapter's start with the maximum, and at its end
                    // with the minimum, gives the corners of that chapter's plot area.
                    PointF topLeft = chart.GetLocation(span0, chart.Maximum), bottomRight = chart.GetLocation(span0 + chapters[1].FrameTimeSpan, chart.Minimum);
                    Rectangle area = Rectangle.FromLTRB((int)topLeft.X, (int)topLeft.Y, (int)bottomRight.X, (int)bottomRight.Y);
                    // More than 100 pixels of each line colour shows that both lines are drawn in
                    // that area.
                    Assert.True(Count(bmp, area, Color.FromArgb(255, 0, 0)) > 100);
                    Assert.True(Count(bmp, area, Color.FromArgb(0, 0, 255)) > 100);
                    // the opaque legend in the top left corner shows each shown line's colour
                    Rectangle legend = new Rectangle((int)topLeft.X + 5, (int)topLeft.Y + 5, 80, 40);
                    Assert.True(Count(bmp, legend, Color.FromArgb(255, 0, 0)) > 5);
                    Assert.True(Count(bmp, legend, Color.FromArgb(0, 0, 255)) > 5);
                }

                // a click maps to the position in the second chapter under it
                PointF p = chart.GetLocation(span0 + 2500, chart.Minimum + 0.01f);
                // GetLocationToX inverts GetLocation along the time axis, to within 50 ms either
                // way after rounding to whole pixels.
                Assert.InRange(chart.GetLocationToX(Point.Round(p)), span0 + 2450, span0 + 2550);
                // A point at the top-left corner lies outside the plot and maps to -1.
                Assert.Equal(-1, chart.GetLocationToX(new Point(1, 1)));
            }
        }
    }
}
