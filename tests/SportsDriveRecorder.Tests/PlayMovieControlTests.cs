using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class PlayMovieControlTests
    {
        /// <summary>プレーヤーに最初のトリップ (3チャプター) を位置 start で設定し、通知された位置を集める</summary>
        private static PlayMovieControl Player(CardData card, int start, out PlayMovieValueInfo info, List<int> positions)
        {
            var player = new PlayMovieControl { Size = new System.Drawing.Size(320, 180) };
            player.ChangeCurrentPosition += (s, sts) => positions.Add(sts);
            info = new PlayMovieValueInfo(card.TripList[0].ChapterDataList) { CurrentValue = start };
            player.SetContents(info);
            return player;
        }

        /// <summary>WinForms のメッセージを条件が満たされるまで (最長 ms) 処理する</summary>
        private static bool Pump(Func<bool> until, int ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return until();
        }

        [Fact]
        public void PlayingAdvancesIntoTheNextChapterAndPausesAtTheEnd()
        {
            using (var card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            {
                var positions = new List<int>();
                PlayMovieValueInfo info;
                using (PlayMovieControl player = Player(card, 3700, out info, positions))
                {
                    Assert.Equal(CommonConst.PlayStatus.Stop, player.PlayStatus);
                    Assert.True(player.IsFilter);
                    Assert.Equal(0, info.CurrentIndex);

                    // チャプターの終わりを越えても進み続ける (次のMP4)
                    int first = info.ChapterDataList[0].FrameTimeSpan;
                    player.Play();
                    Assert.True(Pump(() => info.CurrentValue >= first + 200));
                    Assert.Equal(CommonConst.PlayStatus.Play, player.PlayStatus);
                    Assert.True(positions[0] > 3700);
                    Assert.Equal(positions, new SortedSet<int>(positions));
                    Assert.Equal(positions[positions.Count - 1], info.CurrentValue);
                    Assert.Equal(info.ChapterDataList[1], info.CurrentChapterData);

                    // 終わりの手前から: 映像終了位置で一時停止
                    player.SelectPlay(CommonConst.PlayStatus.Play, info.EndValue - 300);
                    Assert.True(Pump(() => player.PlayStatus == CommonConst.PlayStatus.Pause));
                    Assert.Equal(info.EndValue, info.CurrentValue);
                    Assert.Equal(info.EndValue, positions[positions.Count - 1]);
                    Assert.Equal(2, info.CurrentIndex);
                }
            }
        }

        [Fact]
        public void PauseStopAndSeekLandWhereTheyShould()
        {
            using (var card = new CardData(Path.Combine(SampleCard.Root, "MOVE"), false))
            {
                var positions = new List<int>();
                PlayMovieValueInfo info;
                using (PlayMovieControl player = Player(card, 0, out info, positions))
                {
                    // 2つ目のチャプターへ移動して一時停止
                    int second = info.ChapterDataList[0].FrameTimeSpan;
                    player.SelectPlay(CommonConst.PlayStatus.Pause, second + 1000);
                    Assert.Equal(CommonConst.PlayStatus.Pause, player.PlayStatus);
                    Assert.Equal(new[] { second + 1000 }, positions);
                    Assert.Equal(1, info.CurrentIndex);
                    Assert.Equal(1000, info.CurrentFrame);
                    Assert.Equal(new System.Drawing.Size(320, 240), player.OriginalSize);
                    using (var image = player.GetCurrentOrgImage())
                    {
                        Assert.Equal(player.OriginalSize, image.Size);
                    }

                    // 再生して一時停止すると、その位置に留まる
                    player.Play();
                    Assert.True(Pump(() => info.CurrentValue > second + 1100));
                    player.Pause();
                    int paused = info.CurrentValue;
                    Pump(() => false, 300);
                    Assert.Equal(paused, info.CurrentValue);
                    Assert.Equal(CommonConst.PlayStatus.Pause, player.PlayStatus);

                    // 最小より前への移動は開始位置に丸める; 停止は開始位置へ戻る
                    player.SelectPlay(CommonConst.PlayStatus.Pause, -500);
                    Assert.Equal(info.StartValue, info.CurrentValue);
                    player.SelectPlay(CommonConst.PlayStatus.Pause, 2000);
                    player.Stop();
                    Assert.Equal(CommonConst.PlayStatus.Stop, player.PlayStatus);
                    Assert.Equal(info.StartValue, info.CurrentValue);
                    Assert.Equal(info.StartValue, positions[positions.Count - 1]);

                    // 閉じた後も停止状態 (次のファイルを読める)
                    player.ClearContents(false);
                    Assert.Equal(CommonConst.PlayStatus.Stop, player.PlayStatus);
                    Assert.False(player.IsFilter);
                }

                ChapterData chapter = card.TripList[1].ChapterDataList[0];
                using (var filter = new PlayMovieFilter(chapter, new Control()))
                {
                    Assert.Equal(chapter.FrameTimeSpan, filter.Duration);
                }
            }
        }
    }
}
