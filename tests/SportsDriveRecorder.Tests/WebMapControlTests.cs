using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WebMapControl;
using Xunit;
using Map = WebMapControl.WebMapControl;

namespace SportsDriveRecorder.Tests
{
    public class WebMapControlTests
    {
        private const int W = 400;
        private const int H = 300;
        private const double CarLat = 35.0;
        private const double CarLng = 135.0;

        /// <summary>マウス操作と描画を試験から呼ぶための派生</summary>
        private class TestMap : Map
        {
            public TestMap()
            {
                Size = new Size(W, H);
            }

            public void ClickAt(PointF p)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }

            public void Drag(int dx, int dy)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 100 + dx, 100 + dy, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 100 + dx, 100 + dy, 0));
            }

            public void Wheel(int delta)
            {
                OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
            }

            public Bitmap Render()
            {
                var bmp = new Bitmap(W, H);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    OnPaint(new PaintEventArgs(g, ClientRectangle));
                }
                return bmp;
            }
        }

        /// <summary>Web メルカトル (世界 256*2^z px) で、中心が (cLat, cLng) の地図上の位置</summary>
        private static PointF Project(double lat, double lng, double cLat, double cLng, int z)
        {
            double size = 256 * Math.Pow(2, z);
            Func<double, double> y = la => (0.5 - Math.Log(Math.Tan(Math.PI / 4 + la * Math.PI / 360)) / (2 * Math.PI)) * size;
            double dx = (lng - cLng) / 360 * size;
            double dy = y(lat) - y(cLat);
            return new PointF((float)(W / 2.0 + dx), (float)(H / 2.0 + dy));
        }

        private static TestMap MapAtCar(int zoom)
        {
            var map = new TestMap();
            map.SetZoom(zoom.ToString());
            map.DrawMyCar(CarLat, CarLng, IconId.Icon2, true);
            return map;
        }

        private static void AssertColor(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
                string.Format("expected {0}, got {1}", expected, actual));
        }

        private static Color At(Bitmap bmp, PointF p)
        {
            return bmp.GetPixel((int)p.X, (int)p.Y);
        }

        [Fact]
        public void ClickOnChapterAndEventMarkersRaisesMarkerClickWithKindAndIndexes()
        {
            var map = MapAtCar(15);
            map.AddMarker(MarkerType.Chapter, 1, 3, 35.001, 135.002, "C3");
            map.AddMarker(MarkerType.Event, 0, 2, 34.999, 134.998, "E2");
            var raised = new List<MapEventArgs>();
            map.MarkerClick += (s, e) => raised.Add(e);

            map.ClickAt(Project(35.001, 135.002, CarLat, CarLng, 15));
            map.ClickAt(Project(34.999, 134.998, CarLat, CarLng, 15));
            map.ClickAt(new PointF(5, 5));   // 何もない所

            Assert.Equal(2, raised.Count);
            Assert.Equal(MarkerType.Chapter, raised[0].Marker);
            Assert.Equal(1, raised[0].TripIndex);
            Assert.Equal(3, raised[0].ChapterIndex);
            Assert.Equal(MarkerType.Event, raised[1].Marker);
            Assert.Equal(0, raised[1].TripIndex);
            Assert.Equal(2, raised[1].EventIndex);
        }

        [Fact]
        public void ZoomAndCenterFollowCarUntilDraggedAndClear()
        {
            var map = new TestMap();
            Assert.Null(map.GetZoom());
            Assert.Null(map.GetCenterLat());

            map.SetZoom("12");
            map.DrawMyCar(CarLat, CarLng, IconId.Icon8, false);
            Assert.Equal(12, map.GetZoom());
            Assert.Equal(CarLat, map.GetCenterLat().Value, 9);
            Assert.Equal(CarLng, map.GetCenterLng().Value, 9);

            // 右へ 256 px ドラッグ: ズーム 12 で経度 360/2^12 度だけ西へ; 以後は自車に追従しない
            map.Drag(256, 0);
            Assert.Equal(CarLng - 360 / Math.Pow(2, 12), map.GetCenterLng().Value, 6);
            Assert.Equal(CarLat, map.GetCenterLat().Value, 6);
            map.DrawMyCar(36.0, 136.0, IconId.Icon8, false);
            Assert.Equal(CarLat, map.GetCenterLat().Value, 6);

            map.Wheel(120);
            Assert.Equal(13, map.GetZoom());

            map.ClearZoomAndCenter();
            Assert.Null(map.GetZoom());
            Assert.Null(map.GetCenterLat());
            Assert.Null(map.GetCenterLng());
            map.SetZoom("x");
            Assert.Equal(int.Parse(MapConst.DEFAULT_ZOOM), map.GetZoom());
        }

        [Fact]
        public void PolylineMarkersAndCarArePaintedWhereTheyProject()
        {
            var map = MapAtCar(16);
            map.AddPolyPoint(34.9995, 134.9990);
            map.AddPolyPoint(34.9995, 135.0010);
            map.DrawPolyline();
            map.AddMarker(MarkerType.Chapter, 0, 0, 35.0008, 134.9992, "C0");
            map.AddMarker(MarkerType.Event, 0, 1, 35.0008, 135.0008, "E1");
            map.ChangeActiveMarker("E1");

            using (Bitmap bmp = map.Render())
            {
                PointF a = Project(34.9995, 134.9990, CarLat, CarLng, 16);
                PointF b = Project(34.9995, 135.0010, CarLat, CarLng, 16);
                AssertColor(Color.FromArgb(0, 102, 255), At(bmp, new PointF((a.X * 3 + b.X) / 4, a.Y)));   // ポリライン
                AssertColor(Color.FromArgb(220, 30, 30), At(bmp, Project(35.0008, 134.9992, CarLat, CarLng, 16)));   // チャプター
                PointF ev = Project(35.0008, 135.0008, CarLat, CarLng, 16);
                AssertColor(Color.FromArgb(255, 140, 0), At(bmp, ev));   // イベント
                AssertColor(Color.FromArgb(255, 255, 0), At(bmp, new PointF(ev.X + 8, ev.Y)));   // アクティブの縁

                // 自車は中心; GPS あり (緑) で東向き (Icon2) の白い矢印
                AssertColor(Color.White, At(bmp, new PointF(W / 2 + 4, H / 2)));
                AssertColor(Color.FromArgb(0, 170, 0), At(bmp, new PointF(W / 2, H / 2 - 5)));
                AssertColor(Color.FromArgb(0, 170, 0), At(bmp, new PointF(W / 2 - 6, H / 2)));
            }

            map.RemovePolyLine();
            map.RemoveMarkerAll();
            map.RemoveMyCar();
            using (Bitmap bmp = map.Render())
            {
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(W / 2 + 4, H / 2).ToArgb());
            }
        }
    }
}
