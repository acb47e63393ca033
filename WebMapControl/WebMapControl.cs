// Web 地図の代替 (stand-in for the web map).
// 地図サーバーには接続できず、Mono の WebBrowser は何も読み込まないため、このコントロールが
// 地図の状態 (中心, ズーム, マーカー, ポリライン, 自車) を自分で持ち、無地の背景の上に描画する。
// 投影は Web メルカトル (ズーム z で世界全体が 256*2^z ピクセル)。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace WebMapControl
{
    /// <summary>
    /// 地図コントロール (Web 地図の代替)
    /// </summary>
    public class WebMapControl : UserControl
    {
        /// <summary>タイル 1 枚のピクセル数</summary>
        private const double TILE_SIZE = 256;

        /// <summary>ズームの範囲</summary>
        private const int MIN_ZOOM = 1;
        /// <summary>
        /// SetZoom and the wheel handler both clamp to MIN_ZOOM..MAX_ZOOM. At zoom 20 the world is
        /// 256*2^20 = 268,435,456 pixels wide.
        /// </summary>
        private const int MAX_ZOOM = 20;

        /// <summary>メルカトルで表せる緯度の上限</summary>
        private const double MAX_LAT = 85.05112878;

        /// <summary>マーカーの半径</summary>
        private const float MARKER_RADIUS = 6;

        /// <summary>自車アイコンの半径</summary>
        private const float CAR_RADIUS = 9;

        /// <summary>ドラッグとみなす移動量</summary>
        private const int DRAG_THRESHOLD = 3;

        /// <summary>
        /// The grid colour is only slightly darker than the background, so the tile borders drawn
        /// in OnPaint show as faint guide lines.
        /// </summary>
        private static readonly Color ColorBack = Color.FromArgb(236, 234, 228);
        private static readonly Color ColorGrid = Color.FromArgb(222, 219, 210);
        private static readonly Color ColorPolyline = Color.FromArgb(0, 102, 255);
        private static readonly Color ColorChapter = Color.FromArgb(220, 30, 30);
        private static readonly Color ColorEvent = Color.FromArgb(255, 140, 0);
        /// <summary>
        /// A halo in this colour is filled under the active marker, larger than the marker itself.
        /// </summary>
        private static readonly Color ColorActive = Color.FromArgb(255, 255, 0);
        /// <summary>
        /// The car disc is filled in this colour when DrawMyCar was given isGps true, and in the
        /// grey below otherwise.
        /// </summary>
        private static readonly Color ColorCarGps = Color.FromArgb(0, 170, 0);
        private static readonly Color ColorCarNoGps = Color.FromArgb(128, 128, 128);

        /// <summary>マーカー</summary>
        private class MapMarker
        {
            /// <summary>
            /// The key is "C" or "E" plus Index, and the trip index is not part of it. Chapter 3 of
            /// trip 0 and chapter 3 of trip 1 therefore share "C3", and the later AddMarker call
            /// replaces the earlier marker.
            /// </summary>
            public string Key;
            public MarkerType Type;
            public int TripIndex;
            /// <summary>
            /// Index is a chapter index or an event index, depending on Type. OnMouseUp puts it
            /// into ChapterIndex or EventIndex of MapEventArgs.
            /// </summary>
            public int Index;
            public double Lat;
            public double Lng;
            /// <summary>
            /// Text appears only as the balloon of the active marker, and only when dispBalloon is
            /// true.
            /// </summary>
            public string Text;
        }

        /// <summary>マーカー一覧 (描画順)</summary>
        private readonly List<MapMarker> markers = new List<MapMarker>();

        /// <summary>アクティブなマーカーのキー</summary>
        private string activeKey;

        /// <summary>描画済みのポリライン</summary>
        private readonly List<PointD[]> polylines = new List<PointD[]>();

        /// <summary>DrawPolyline 待ちの座標</summary>
        private readonly List<PointD> polyPoints = new List<PointD>();

        /// <summary>自車位置 (null: 非表示)</summary>
        private PointD? car;
        /// <summary>
        /// The default of Icon8 draws the car disc without a heading arrow.
        /// </summary>
        private IconId carIcon = IconId.Icon8;
        private bool carGps;

        /// <summary>中心 (null: 未確定)</summary>
        private PointD? center;

        /// <summary>ズーム (null: 未確定)</summary>
        private int? zoom;

        /// <summary>中心が自車に追従するか (ドラッグで解除)</summary>
        private bool followCar = true;

        /// <summary>吹き出し表示</summary>
        private bool? dispBalloon;

        /// <summary>マウス押下位置 (null: 押下なし)</summary>
        private Point? mouseDownPos;
        /// <summary>
        /// Holds the position of the previous move event. Each drag step pans by the change since
        /// then, not since the press.
        /// </summary>
        private Point lastMousePos;
        /// <summary>
        /// Becomes true once the pointer has moved more than DRAG_THRESHOLD from mouseDownPos. It
        /// stays true until the button is released.
        /// </summary>
        private bool dragging;

        /// <summary>マーカークリック時</summary>
        public event EventHandler<MapEventArgs> MarkerClick;

        /// <summary>地図の状態</summary>
        public MapState CurrentMapState { get; private set; }

        public WebMapControl()
        {
            // Drawing is centred on Width/2 and Height/2, so ResizeRedraw is needed: without it,
            // resizing would leave the old picture off-centre. Double buffering keeps the full
            // repaint on every Invalidate from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = ColorBack;
            // Reload moves the state to Loaded.
            CurrentMapState = MapState.Uninit;
        }

        /// <summary>地図を読み込みます (代替のため読み込むものはなく、読み込み済みになります)。</summary>
        public void Reload()
        {
            // Nothing is fetched here. The state changes and the control repaints.
            CurrentMapState = MapState.Loaded;
            Invalidate();
        }

        /// <summary>
        /// OnPaint draws the balloon only when this value is exactly true.
        /// </summary>
        public void SetDispBalloon(bool disp)
        {
            dispBalloon = disp;
            Invalidate();
        }

        /// <summary>
        /// Returns null until SetDispBalloon has been called; drawing treats null like false.
        /// </summary>
        public bool? GetDispBalloon()
        {
            return dispBalloon;
        }

        /// <summary>
        /// Returns the stored centre only, with latitude in Y. The value is null until DrawMyCar
        /// sets it while following the car, or until a drag sets it. The fallback used for drawing
        /// is not returned.
        /// </summary>
        public double? GetCenterLat()
        {
            return center?.Y;
        }

        public double? GetCenterLng()
        {
            return center?.X;
        }

        /// <summary>
        /// Returns null until SetZoom or the wheel sets a zoom, even though drawing uses 15
        /// meanwhile.
        /// </summary>
        public int? GetZoom()
        {
            return zoom;
        }

        /// <summary>ズームを設定します (数値でなければ初期値)。</summary>
        public void SetZoom(string value)
        {
            int z;
            // Parsing is invariant, and the Integer style accepts a sign and surrounding white
            // space. Some traced inputs: "abc" gives the default 15, "25" is clamped to 20, and
            // "0" or "-3" become 1.
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out z))
            {
                z = int.Parse(MapConst.DEFAULT_ZOOM, CultureInfo.InvariantCulture);
            }
            zoom = Math.Max(MIN_ZOOM, Math.Min(MAX_ZOOM, z));
            Invalidate();
        }

        /// <summary>ズームと中心を初期状態に戻します (中心は再び自車に追従)。</summary>
        public void ClearZoomAndCenter()
        {
            // With both values null, drawing falls back to DrawZoom's default and to DrawCenter's
            // fallback order. Because followCar is set again, the next DrawMyCar recentres the map
            // on the car.
            zoom = null;
            center = null;
            followCar = true;
            Invalidate();
        }

        /// <summary>自車を表示します。</summary>
        public void DrawMyCar(double lat, double lon, IconId icon, bool isGps)
        {
            // PointD holds longitude in X and latitude in Y, so lon comes first here.
            car = new PointD(lon, lat);
            carIcon = icon;
            carGps = isGps;
            // After a drag, followCar is false and the car moves without moving the map. Following
            // resumes only after ClearZoomAndCenter.
            if (followCar)
            {
                center = car;
            }
            Invalidate();
        }

        public void RemoveMyCar()
        {
            // The centre stays where it was. If the centre was never set, DrawCenter falls through
            // to the polylines or markers.
            car = null;
            Invalidate();
        }

        /// <summary>ポリラインの座標を追加します (DrawPolyline で表示)。</summary>
        public void AddPolyPoint(double lat, double lon)
        {
            // No repaint happens here. Pending points stay invisible until DrawPolyline moves them
            // into polylines.
            polyPoints.Add(new PointD(lon, lat));
        }

        /// <summary>追加済みの座標をポリラインとして表示します。</summary>
        public void DrawPolyline()
        {
            // Each call makes a separate line from the points added since the last call, so
            // consecutive batches are not joined. Only non-empty arrays are stored, which
            // DrawCenter relies on when it reads polylines[0][0].
            if (polyPoints.Count > 0)
            {
                polylines.Add(polyPoints.ToArray());
                polyPoints.Clear();
            }
            Invalidate();
        }

        public void RemovePolyLine()
        {
            // Both the shown lines and the pending points are dropped.
            polylines.Clear();
            polyPoints.Clear();
            Invalidate();
        }

        /// <summary>
        /// マーカーを追加します。キーはチャプターが "C{index}", イベントが "E{index}" (同じキーは置き換え)。
        /// </summary>
        public void AddMarker(MarkerType type, int tripIndex, int index, double lat, double lon, string balloonText)
        {
            // For example, an event with index 12 gets the key "E12".
            string key = (type == MarkerType.Chapter ? "C" : "E") + index.ToString(CultureInfo.InvariantCulture);
            // Removing first keeps keys unique in the list. A replaced marker moves to the end, so
            // it is drawn above the others.
            markers.RemoveAll(m => m.Key == key);
            markers.Add(new MapMarker { Key = key, Type = type, TripIndex = tripIndex, Index = index, Lat = lat, Lng = lon, Text = balloonText });
            Invalidate();
        }

        /// <summary>アクティブなマーカーを変更します。</summary>
        public void ChangeActiveMarker(string key)
        {
            // The key is not checked. A key that matches no marker leaves no marker highlighted
            // and no balloon.
            activeKey = key;
            Invalidate();
        }

        public void RemoveMarkerAll()
        {
            markers.Clear();
            // activeKey is cleared too, so a marker added later under the old key is not
            // highlighted until ChangeActiveMarker is called again.
            activeKey = null;
            Invalidate();
        }

        #region 投影

        private int DrawZoom
        {
            // Falls back to MapConst.DEFAULT_ZOOM, which is 15, whenever no zoom has been set.
            get { return zoom ?? int.Parse(MapConst.DEFAULT_ZOOM, CultureInfo.InvariantCulture); }
        }

        /// <summary>描画の中心 (未確定なら自車, ポリライン, マーカーの順)</summary>
        private PointD DrawCenter
        {
            get
            {
                // Fallback order: stored centre, car, first point of the first polyline, first
                // marker, and finally longitude 0 with latitude 0.
                if (center.HasValue) return center.Value;
                if (car.HasValue) return car.Value;
                if (polylines.Count > 0) return polylines[0][0];
                if (markers.Count > 0) return new PointD(markers[0].Lng, markers[0].Lat);
                return new PointD(0, 0);
            }
        }

        /// <summary>経緯度 → 世界ピクセル座標</summary>
        private static PointD ToWorld(PointD lngLat, int z)
        {
            // The world edge length in pixels, for example 256*2^15 = 8,388,608 at zoom 15.
            double size = TILE_SIZE * Math.Pow(2, z);
            // Latitude is clamped so that y stays within 0..size. At ±90 the logarithm below would
            // be infinite.
            double lat = Math.Max(-MAX_LAT, Math.Min(MAX_LAT, lngLat.Y));
            double sin = Math.Sin(lat * Math.PI / 180);
            // Longitude maps linearly: -180 gives 0, 0 gives size/2, and 180 gives size.
            double x = (lngLat.X + 180) / 360 * size;
            // At the equator sin is 0 and the logarithm is 0, so y = size/2. Northern latitudes
            // give smaller y, matching screen coordinates where y grows downward.
            double y = (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * size;
            return new PointD(x, y);
        }

        /// <summary>世界ピクセル座標 → 経緯度</summary>
        private static PointD FromWorld(PointD world, int z)
        {
            double size = TILE_SIZE * Math.Pow(2, z);
            // Inverse of ToWorld. X is not wrapped, so a centre dragged past the world edge gives
            // a longitude beyond ±180. ToWorld accepts that linearly. The Atan(Sinh) form always
            // yields a latitude within ±90.
            double lng = world.X / size * 360 - 180;
            double lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * world.Y / size))) * 180 / Math.PI;
            return new PointD(lng, lat);
        }

        /// <summary>経緯度 → クライアント座標</summary>
        private PointF ToClient(PointD lngLat)
        {
            // The draw centre maps to the middle of the client area. Every other point is offset
            // by its world-pixel distance from that centre, and the centre is recomputed for each
            // point.
            int z = DrawZoom;
            PointD c = ToWorld(DrawCenter, z);
            PointD p = ToWorld(lngLat, z);
            return new PointF((float)(p.X - c.X + Width / 2.0), (float)(p.Y - c.Y + Height / 2.0));
        }

        #endregion

        #region 描画

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // タイル境界 (背景の目安)
            PointD c = ToWorld(DrawCenter, DrawZoom);
            // These are the world coordinates of the client's top-left corner.
            double left = c.X - Width / 2.0;
            double top = c.Y - Height / 2.0;
            using (Pen pen = new Pen(ColorGrid))
            {
                // Starts at the first multiple of 256 at or right of left. For example, left =
                // 1000 gives ceil(3.906) * 256 = 1024, drawn at client x 24.
                for (double x = Math.Ceiling(left / TILE_SIZE) * TILE_SIZE; x < left + Width; x += TILE_SIZE)
                    g.DrawLine(pen, (float)(x - left), 0, (float)(x - left), Height);
                for (double y = Math.Ceiling(top / TILE_SIZE) * TILE_SIZE; y < top + Height; y += TILE_SIZE)
                    g.DrawLine(pen, 0, (float)(y - top), Width, (float)(y - top));
            }

            // ポリライン
            using (Pen pen = new Pen(ColorPolyline, 4) { LineJoin = LineJoin.Round, StartCap = LineCap.Round, EndCap = LineCap.Round })
            {
                foreach (PointD[] line in polylines)
                {
                    PointF[] pts = Array.ConvertAll(line, ToClient);
                    // DrawLines needs at least two points, so a one-point line is drawn as a
                    // 4-pixel dot instead.
                    if (pts.Length > 1)
                        g.DrawLines(pen, pts);
                    else
                        g.FillEllipse(pen.Brush, pts[0].X - 2, pts[0].Y - 2, 4, 4);
                }
            }

            // マーカー (アクティブは最後に描画)
            MapMarker active = null;
            // Keys are unique, so at most one marker is active. Deferring it draws it above all
            // the others.
            foreach (MapMarker m in markers)
            {
                if (m.Key == activeKey)
                    active = m;
                else
                    DrawMarker(g, m, false);
            }
            if (active != null)
            {
                DrawMarker(g, active, true);
            }

            // 自車
            if (car.HasValue)
            {
                // The car is drawn after the markers, so it covers them; the balloon is drawn
                // after the car.
                DrawCar(g, ToClient(car.Value));
            }

            // 吹き出し (アクティブなマーカーの文字)
            if (dispBalloon == true && active != null && !string.IsNullOrEmpty(active.Text))
            {
                // The balloon is centred horizontally on the marker with 4-pixel side padding. Its
                // bottom edge is MARKER_RADIUS + 8 = 14 pixels above the marker centre.
                PointF p = ToClient(new PointD(active.Lng, active.Lat));
                SizeF size = g.MeasureString(active.Text, Font);
                RectangleF rect = new RectangleF(p.X - size.Width / 2 - 4, p.Y - MARKER_RADIUS - 8 - size.Height - 4, size.Width + 8, size.Height + 4);
                g.FillRectangle(Brushes.White, rect);
                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                g.DrawString(active.Text, Font, Brushes.Black, rect.X + 4, rect.Y + 2);
            }
        }

        private void DrawMarker(Graphics g, MapMarker m, bool isActive)
        {
            PointF p = ToClient(new PointD(m.Lng, m.Lat));
            if (isActive)
            {
                // The radius is 10, and the fill is drawn before the 6-pixel marker, so a 4-pixel
                // yellow ring stays visible.
                float r = MARKER_RADIUS + 4;
                using (Brush b = new SolidBrush(ColorActive))
                    g.FillEllipse(b, p.X - r, p.Y - r, r * 2, r * 2);
            }
            using (Brush b = new SolidBrush(m.Type == MarkerType.Chapter ? ColorChapter : ColorEvent))
                g.FillEllipse(b, p.X - MARKER_RADIUS, p.Y - MARKER_RADIUS, MARKER_RADIUS * 2, MARKER_RADIUS * 2);
            g.DrawEllipse(Pens.Black, p.X - MARKER_RADIUS, p.Y - MARKER_RADIUS, MARKER_RADIUS * 2, MARKER_RADIUS * 2);
        }

        /// <summary>自車 (GPS 有無で色, 進行方向の矢印。Icon8 は矢印なし)</summary>
        private void DrawCar(Graphics g, PointF p)
        {
            using (Brush b = new SolidBrush(carGps ? ColorCarGps : ColorCarNoGps))
                g.FillEllipse(b, p.X - CAR_RADIUS, p.Y - CAR_RADIUS, CAR_RADIUS * 2, CAR_RADIUS * 2);
            g.DrawEllipse(Pens.Black, p.X - CAR_RADIUS, p.Y - CAR_RADIUS, CAR_RADIUS * 2, CAR_RADIUS * 2);
            // Icon8, and any value outside 0..7, leaves the disc without an arrow.
            if (carIcon >= IconId.Icon0 && carIcon <= IconId.Icon7)
            {
                // Saving and restoring the state keeps the rotation from affecting the balloon and
                // anything else drawn later.
                GraphicsState state = g.Save();
                g.TranslateTransform(p.X, p.Y);
                // With y pointing down, a positive angle turns clockwise, and the triangle's tip
                // at (0, -8) points up. For example, Icon2 gives 90 degrees, so the arrow points
                // east.
                g.RotateTransform((int)carIcon * 45f);     // Icon0 = 北, 時計回りに 45 度ずつ
                g.FillPolygon(Brushes.White, new[] { new PointF(0, -8), new PointF(6, 4), new PointF(-6, 4) });
                g.Restore(state);
            }
        }

        #endregion

        #region マウス操作

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts a press, so other buttons neither pan nor click markers.
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                mouseDownPos = e.Location;
                lastMousePos = e.Location;
                dragging = false;
            }
        }

        /// <summary>ドラッグで中心を移動 (自車への追従は解除)</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!mouseDownPos.HasValue)
            {
                return;
            }
            // The distance is Manhattan from the press point. Moving 2 right and 2 down gives 4 >
            // 3 and starts a drag, while a total of 3 stays a click.
            if (!dragging && Math.Abs(e.X - mouseDownPos.Value.X) + Math.Abs(e.Y - mouseDownPos.Value.Y) > DRAG_THRESHOLD)
            {
                dragging = true;
            }
            if (dragging)
            {
                int z = DrawZoom;
                PointD c = ToWorld(DrawCenter, z);
                // Moving the mouse 10 pixels right lowers the centre's world x by 10, so the map
                // follows the pointer. The first step starts from DrawCenter, so a drag also works
                // while no centre is stored.
                center = FromWorld(new PointD(c.X - (e.X - lastMousePos.X), c.Y - (e.Y - lastMousePos.Y)), z);
                followCar = false;
                lastMousePos = e.Location;
                Invalidate();
            }
        }

        /// <summary>ドラッグでなければ、クリック位置のマーカーの MarkerClick を発生</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A left release without a press in this control, or a release of another button, is
            // ignored.
            if (e.Button != MouseButtons.Left || !mouseDownPos.HasValue)
            {
                return;
            }
            // The press state is cleared before the drag check, so the next press always starts
            // fresh.
            bool wasDrag = dragging;
            mouseDownPos = null;
            dragging = false;
            if (wasDrag)
            {
                return;
            }
            MapMarker m = FindMarker(e.Location);
            if (m != null && MarkerClick != null)
            {
                // The unused index is -1. A chapter marker fills ChapterIndex, and an event marker
                // fills EventIndex.
                MarkerClick(this, m.Type == MarkerType.Chapter
                    ? new MapEventArgs(m.Type, m.TripIndex, m.Index, -1)
                    : new MapEventArgs(m.Type, m.TripIndex, -1, m.Index));
            }
        }

        /// <summary>ホイールでズーム</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Delta != 0)
            {
                // Each wheel event changes the zoom by exactly one level, whatever the size of
                // Delta; for example, a Delta of 240 still gives +1. Zooming keeps the centre
                // fixed, not the point under the cursor.
                zoom = Math.Max(MIN_ZOOM, Math.Min(MAX_ZOOM, DrawZoom + Math.Sign(e.Delta)));
                Invalidate();
            }
        }

        /// <summary>指定位置にあるマーカー (上に描画されたものを優先)</summary>
        private MapMarker FindMarker(Point p)
        {
            MapMarker found = null;
            foreach (MapMarker m in markers)
            {
                PointF mp = ToClient(new PointD(m.Lng, m.Lat));
                double dx = p.X - mp.X;
                double dy = p.Y - mp.Y;
                // The hit radius is MARKER_RADIUS + 2 = 8 pixels. Among overlapping hits, a later
                // marker replaces the found one unless the found one is active. The active marker
                // therefore wins, and otherwise the last hit wins, matching the drawing order.
                if (dx * dx + dy * dy <= (MARKER_RADIUS + 2) * (MARKER_RADIUS + 2) && (found == null || found.Key != activeKey))
                {
                    found = m;
                }
            }
            return found;
        }

        #endregion

        /// <summary>経度 (X), 緯度 (Y)</summary>
        private struct PointD
        {
            public readonly double X;
            public readonly double Y;

            public PointD(double x, double y)
            {
                X = x;
                Y = y;
            }
        }
    }
}
