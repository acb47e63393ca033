/*
 * Drives the player's WinForms controls directly, calling their protected mouse handlers through
 * small derived classes. Covers ImageUtil.ScaleImage stretching, a PlayTrackBar moving across the
 * sample card's first trip, and the picture buttons' click, toggle and focus behaviour. The track
 * bar and a PlayMovieValueInfo share the current position, so values set on one are read back from
 * the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class ControlsTests
    {
        /// <summary>マウス操作を試験から呼ぶための派生</summary>
        private class TestTrackBar : PlayTrackBar
        {
            /// <summary>
            /// A press, a single move and a release at the same height make up one drag. The
            /// capture is held from the press until the release.
            /// </summary>
            public void Drag(int fromX, int toX)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, fromX, 10, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, toX, 10, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, toX, 10, 0));
            }
        }

        private class TestButton : PictureButton
        {
            public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)); }
        }

        [Fact]
        public void ScaleImageStretchesTheColumnAtTheWidenPosition()
        {
            using (Bitmap src = new Bitmap(3, 1))
            {
                src.SetPixel(0, 0, Color.Red); src.SetPixel(1, 0, Color.Lime); src.SetPixel(2, 0, Color.Blue);
                // Scaling three pixels to nine must keep red in the first column and blue in the
                // last.
                using (Bitmap wide = SportsDriveRecorder.Util.ImageUtil.ScaleImage(src, new Size(9, 1), 0, 0))
                {
                    // the stretched band starts at x 0 (libgdiplus draws a one-pixel source unstretched)
                    Assert.Equal(Color.Red.ToArgb(), wide.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), wide.GetPixel(8, 0).ToArgb());
                }
            }
        }

        [Fact]
        public void ThePlayBarRunsThroughTheChaptersAndGivesTheCutRange()
        {
            using (CardData card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            using (TestTrackBar bar = new TestTrackBar { Size = new Size(463, 35), MarginLeftWidth = 5, MarginRightWidth = 5 })
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                int first = chapters[0].FrameTimeSpan, second = chapters[1].FrameTimeSpan;
                PlayMovieValueInfo info = new PlayMovieValueInfo(chapters);
                bar.SetContents(info);
                Assert.Equal(info.MaxValue, bar.MaxValue);

                List<int> indexes = new List<int>();
                List<bool> dragging = new List<bool>();
                bar.PictureDataIndexChanged += (s, e) => indexes.Add(info.CurrentIndex);
                bar.ValueChanged += (s, e) => dragging.Add(bar.IsMouseCapture);

                // 値と共有の現在位置は一致し、チャプターを越えた時だけ通知
                bar.Value = first - 1;
                bar.Value = first + 500;
                Assert.Equal(new[] { 1 }, indexes);
                Assert.Equal(500, info.CurrentFrame);
                // Chapter 2 at frame 0 sits at the sum of the first two spans.
                bar.SetTrackBarValue(2, 0);
                Assert.Equal(first + second, bar.Value);
                Assert.Equal(first + second, info.CurrentValue);
                Assert.Equal(SampleCard.ChapterStart(0, 2).ToString("yyyy.MM.dd HH:mm:ss"), bar.ToString());

                // 切り取り: オンにした位置から戻した位置まで
                bar.SelectFrame = true;
                bar.Value = 1000;
                Assert.Equal(new[] { 1, 2, 0 }, indexes);
                Assert.Equal(1000, bar.SelectStartSumFrameTS);
                Assert.Equal(first + second, bar.SelectEndSumFrameTS);

                // ドラッグで端から端へ
                dragging.Clear();
                bar.Drag(5, bar.Width - 5);
                Assert.Equal(bar.MaxValue, bar.Value);
                // Both ValueChanged events of the drag arrive while the mouse is captured, and the
                // capture is released at mouse up.
                Assert.Equal(new[] { true, true }, dragging);
                Assert.False(bar.IsMouseCapture);
                Assert.Equal(2, info.CurrentIndex);
            }
        }

        [Fact]
        public void ImageButtonsClickWhenAskedAndToggleOncePerClick()
        {
            // 非表示でもPerformClickはClickを発生させる (ミュート状態の復元)
            using (PictureButton hidden = new PictureButton { Visible = false })
            {
                int clicks = 0;
                hidden.Click += (s, e) => clicks++;
                hidden.PerformClick();
                Assert.Equal(1, clicks);
            }

            // ハンドラがCheckedを設定し直しても通知は1回
            using (PictureToggleButton toggle = new PictureToggleButton())
            {
                int changes = 0;
                // The handler sets Checked to the value it already holds, which must not raise
                // CheckedChanged again.
                toggle.CheckedChanged += (s, e) => { changes++; toggle.Checked = toggle.Checked; };
                ((IButtonControl)toggle).PerformClick();
                Assert.True(toggle.Checked);
                toggle.Checked = true;
                Assert.Equal(1, changes);
                toggle.PerformClick();
                Assert.False(toggle.Checked);
                Assert.Equal(2, changes);
            }

            // コマ送り: MouseDownの時にはもうフォーカスがある
            using (Form form = new Form())
            using (TestButton step = new TestButton())
            {
                // The TextBox is added first so it is not the button that would take focus by
                // default. The test checks the button is focused before MouseDown handlers run.
                form.Controls.Add(new TextBox());
                form.Controls.Add(step);
                form.Show();
                bool focused = false;
                step.MouseDown += (s, e) => focused = step.Focused;
                step.Press();
                Assert.True(focused);
            }
        }
    }
}
