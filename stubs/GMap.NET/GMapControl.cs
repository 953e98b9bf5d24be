// Stand-in for GMap.NET (no registry here serves it): the map control, a Web-Mercator view with no tiles
// that draws its overlays' routes, polygons, markers and tooltips.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsForms
{
    /// <summary>
    /// Paints only the overlays on a beige background and ignores MapType, unlike GMap.NET, which
    /// fetches and draws map tiles from its map provider.
    /// </summary>
    public class GMapControl : UserControl
    {
        private PointLatLng position;
        private int zoom;
        private GMapMarker overMarker = null;

        public GMapControl()
        {
            DoubleBuffered = true;
            BackColor = Color.Beige;
        }

        public event Action<GMapMarker> OnMarkerEnter;
        public event Action<GMapMarker> OnMarkerLeave;
        public MapType MapType { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public List<GMapOverlay> Overlays { get; } = new List<GMapOverlay>();

        public int Zoom
        {
            get { return zoom; }
            set { zoom = value; Invalidate(); }
        }
        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Invalidate(); }
        }

        // Pixels of the whole world at this zoom: 256 at zoom 0, doubling with each step.
        private double WorldSize
        {
            get { return 256 * Math.Pow(2, zoom); }
        }
        private void ToWorld(PointLatLng p, out double x, out double y)
        {
            double sinLat = Math.Sin(p.Lat * Math.PI / 180);
            x = (p.Lng + 180) / 360 * WorldSize;
            y = (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * WorldSize;
        }
        public Point FromLatLngToLocal(PointLatLng p)
        {
            double x, y, cx, cy;
            ToWorld(p, out x, out y);
            ToWorld(position, out cx, out cy);
            return new Point((int)Math.Round(x - cx + Width / 2.0), (int)Math.Round(y - cy + Height / 2.0));
        }
        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double cx, cy;
            ToWorld(position, out cx, out cy);
            double wx = (cx + x - Width / 2.0) / WorldSize;
            double wy = (cy + y - Height / 2.0) / WorldSize;
            return new PointLatLng(90 - 360 * Math.Atan(Math.Exp((wy - 0.5) * 2 * Math.PI)) / Math.PI, wx * 360 - 180);
        }

        private Point[] ToLocal(List<PointLatLng> points)
        {
            return points.ConvertAll(FromLatLngToLocal).ToArray();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMapRoute route in overlay.Routes)
                {
                    if (route.Points.Count > 1)
                    {
                        g.DrawLines(route.Stroke, ToLocal(route.Points));
                    }
                }
                // Polygons get only an outline here, while GMap.NET also fills them with the
                // polygon's Fill brush.
                foreach (GMapPolygon polygon in overlay.Polygons)
                {
                    if (polygon.Points.Count > 1)
                    {
                        g.DrawPolygon(polygon.Stroke, ToLocal(polygon.Points));
                    }
                }
                foreach (GMapMarker marker in overlay.Markers)
                {
                    marker.OnRender(g, FromLatLngToLocal(marker.Position));
                }
            }
            // Tooltips come last, so no marker hides them.
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMapMarker marker in overlay.Markers)
                {
                    bool bShow = marker.ToolTipMode == MarkerTooltipMode.Always || marker == overMarker;
                    if (bShow && !string.IsNullOrEmpty(marker.ToolTipText))
                    {
                        marker.ToolTip.OnRender(g, FromLatLngToLocal(marker.Position), marker.ToolTipText, Font);
                    }
                }
            }
        }

        /// <summary>
        /// No button drags the view in this stub, whereas GMap.NET pans the map while its
        /// DragButton, right by default, is held and moved.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The handlers go first, so a marker that they move under the pointer counts as under it.
            base.OnMouseMove(e);
            // The marker drawn last under the pointer is the one on top.
            GMapMarker over = null;
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMapMarker marker in overlay.Markers)
                {
                    Rectangle area = marker.Area;
                    area.Offset(FromLatLngToLocal(marker.Position));
                    if (area.Contains(e.Location))
                    {
                        over = marker;
                    }
                }
            }
            if (over != overMarker)
            {
                if (overMarker != null && OnMarkerLeave != null)
                {
                    OnMarkerLeave(overMarker);
                }
                overMarker = over;
                if (over != null && OnMarkerEnter != null)
                {
                    OnMarkerEnter(over);
                }
                Invalidate();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Zoom = Math.Max(MinZoom, Math.Min(MaxZoom, zoom + Math.Sign(e.Delta)));
            base.OnMouseWheel(e);
        }
    }
}
