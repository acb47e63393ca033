/*
 * Drives a PlayMoviePanel in a shown form over the sample card's first trip: it plays across a
 * chapter boundary, pauses, seeks, steps one frame each way, selects a cut, plays into the end,
 * stops, and is then given a position after its form is gone. Private fields are read by
 * reflection, protected key handlers are raised through Raise, and Pump lets the UI thread handle
 * messages while the test waits for a condition. A second test checks that a PlayMovieFilter
 * reports a chapter's FrameTimeSpan as its Duration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so this class never runs alongside
    /// TreeDataGridViewTests, which shares the same collection name.
    /// </summary>
    [Collection("Serial")]
    public class PlayMoviePanelTests
    {
        /// <summary>WinForms のメッセージを条件が満たされるまで (最長 ms) 処理する</summary>
        public static bool Pump(Func<bool> until, int ms = 5000)
        {
            // The condition is checked before each round, and once more on return, so a condition
            // met during the last sleep still counts; Pump(() => false, 300) is simply a 300 ms
            // wait during which messages keep being handled.
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                // The short sleep keeps the loop from spinning the CPU between DoEvents calls.
                Thread.Sleep(5);
            }
            return until();
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Looks up a non-public instance method of Control by name, such as OnKeyDown, and
            // calls it on the given control with e, which stands in for a real key press; an
            // unknown name makes GetMethod return null and the Invoke call throw.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void ThePanelPlaysAcrossChaptersStepsSeeksAndSelects()
        {
            // Opens the MOVE folder of the shared sample card, which the tests only read.
            using (var card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            using (var form = new Form { Width = 700, Height = 500 })
            {
                var panel = new PlayMoviePanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                // Showing the form gives the panel and its child buttons their windows before
                // playback starts.
                form.Show();
                var chapters = card.TripList[0].ChapterDataList;
                // Positions are summed over chapters; the test takes every chapter to be this
                // long, so first - 500 lies 500 before chapter 1 begins and 2 * first + 1000 lies
                // 1000 into chapter 2.
                int first = chapters[0].FrameTimeSpan;
                int valueChanged = 0, indexChanged = 0;
                panel.ValueChanged += (s, e) => valueChanged++;
                panel.IndexChanged += (s, e) => indexChanged++;

                // the volume slider's first step is -30 dB and its last 0 dB (1/100 dB)
                object movie = typeof(PlayMoviePanel).GetField("playMovie", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                Func<object> volume = () => typeof(PlayMovieControl).GetField("volume", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(movie);
                panel.Volume = 1;
                Assert.Equal(-3000, volume());
                panel.Volume = 15;
                Assert.Equal(-200, volume());

                // Starting 500 before the boundary means that by the time the value passes first +
                // 200 playback has crossed into chapter 1, so IndexChanged must have fired exactly
                // once.
                panel.SetContents(card, chapters, first - 500);
                Assert.Equal(first - 500, panel.Value);
                panel.Play();
                Assert.True(Pump(() => panel.Value > first + 200));
                Assert.Equal(CommonConst.PlayStatus.Play, panel.PlayStatus);
                Assert.True(valueChanged > 0);
                Assert.Equal(1, indexChanged);
                Assert.Same(chapters[1], panel.CurrentChapterData);

                panel.Pause();
                int paused = panel.Value;
                // The never-true condition turns Pump into a 300 ms wait with messages still
                // handled; a paused panel must not move in that time.
                Pump(() => false, 300);
                Assert.Equal(paused, panel.Value);

                // a seek, then one frame forward and back (15 frames a second: 67 ms)
                panel.Value = 2 * first + 1000;
                Assert.Equal(2, panel.CurrentIndex);
                Assert.Equal(1000, panel.CurrentFrame);
                Control go = panel.Controls.Find("btnMovieKomaGo", true)[0], back = panel.Controls.Find("btnMovieKomaBack", true)[0];
                // Each button gets focus before its Enter key down and up are raised, as a press
                // from the keyboard would arrive.
                go.Focus();
                Raise(go, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Raise(go, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                // One frame at 15 frames a second is 1000 / 15 = 66.7 ms, taken as 67, so the step
                // goes 1000 to 1067 and the back step returns to 1000.
                Assert.True(Pump(() => panel.Value == 2 * first + 1067));
                back.Focus();
                Raise(back, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Raise(back, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.True(Pump(() => panel.Value == 2 * first + 1000));

                // the cut selection runs from where it was switched on to the current position
                panel.SelectFrame = true;
                // The selection was switched on at 2 * first + 1000 and the position then moved
                // back to first + 300; the start is the smaller of the two and the end the larger,
                // whichever way the position moved.
                panel.Value = first + 300;
                Assert.Equal(first + 300, panel.SelectStartSumFrameTS);
                Assert.Equal(2 * first + 1000, panel.SelectEndSumFrameTS);
                panel.SelectFrame = false;

                // near the end it plays up to the end and pauses there
                panel.Value = panel.EndValue - 300;
                panel.Play();
                Assert.True(Pump(() => panel.PlayStatus == CommonConst.PlayStatus.Pause));
                Assert.Equal(panel.EndValue, panel.Value);

                // Stop, unlike Pause, returns the position to 0.
                panel.Stop();
                Assert.Equal(CommonConst.PlayStatus.Stop, panel.PlayStatus);
                Assert.Equal(0, panel.Value);

                // a position set while the window is disposed (Mono's DataGridView does so) is no missing file
                bool notFound = false;
                panel.PlayMoveNotFound += (s, e) => notFound = true;
                panel.Play();
                // The panel is left playing and its form disposed before the position is set, so
                // the handler must not report a missing movie.
                form.Dispose();
                panel.Value = first;
                Assert.False(notFound);
            }
        }

        [Fact]
        public void AFilterMeasuresTheChapterLength()
        {
            using (var card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            {
                // The second trip's first chapter, one of the two chapters of that trip.
                ChapterData chapter = card.TripList[1].ChapterDataList[0];
                // The filter is given a bare Control that is never shown; only Duration is read.
                using (var filter = new PlayMovieFilter(chapter, new Control()))
                {
                    Assert.Equal(chapter.FrameTimeSpan, filter.Duration);
                }
            }
        }
    }
}
