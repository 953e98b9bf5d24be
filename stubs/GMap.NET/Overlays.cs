// Stand-in for GMap.NET (no registry here serves it): overlays and what they hold, drawn by GMapControl.
using System.Collections.Generic;
using System.Drawing;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    public class GMapOverlay
    {
        public List<GMapMarker> Markers { get; } = new List<GMapMarker>();
        public List<GMapPolygon> Polygons { get; } = new List<GMapPolygon>();
        public List<GMapRoute> Routes { get; } = new List<GMapRoute>();
    }

    public enum MarkerTooltipMode
    {
        OnMouseOver,
        Always
    }

    /// <summary>
    /// Concrete here, while GMap.NET's GMapMarker is abstract and only its subclasses can be made.
    /// </summary>
    public class GMapMarker
    {
        public GMapMarker(PointLatLng pos)
        {
            Position = pos;
        }
        public PointLatLng Position { get; set; }
        public string ToolTipText { get; set; }
        public MarkerTooltipMode ToolTipMode { get; set; }
        public GMapToolTip ToolTip { get; } = new GMapToolTip();
        // What the marker covers around its point, for the pointer; the point itself is in it.
        public Rectangle Area { get; protected set; } = new Rectangle(-10, -10, 21, 21);

        public virtual void OnRender(Graphics g, Point p)
        {
        }
    }

    public class GMapRoute
    {
        /// <summary>
        /// The name is dropped, unlike GMap.NET, whose routes keep it in Name.
        /// </summary>
        public GMapRoute(List<PointLatLng> points, string name)
        {
            Points = new List<PointLatLng>(points);
        }
        public List<PointLatLng> Points { get; }
        public Pen Stroke { get; set; } = Pens.Blue;
    }

    // Drawn closed, where a route is drawn open.
    public class GMapPolygon : GMapRoute
    {
        public GMapPolygon(List<PointLatLng> points, string name) : base(points, name)
        {
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public class GMapMarkerGoogleGreen : GMapMarker
    {
        public GMapMarkerGoogleGreen(PointLatLng pos) : base(pos)
        {
            Area = new Rectangle(-8, -24, 16, 25);
        }
        public override void OnRender(Graphics g, Point p)
        {
            DrawPin(g, p, Brushes.Green);
        }
        // A pin whose tip stands on the point.
        internal static void DrawPin(Graphics g, Point p, Brush fill)
        {
            g.FillPolygon(fill, new[] { p, new Point(p.X - 6, p.Y - 14), new Point(p.X + 6, p.Y - 14) });
            g.FillEllipse(fill, p.X - 8, p.Y - 24, 16, 16);
            g.FillEllipse(Brushes.White, p.X - 3, p.Y - 19, 6, 6);
        }
    }

    public class GMapMarkerGoogleRed : GMapMarker
    {
        public GMapMarkerGoogleRed(PointLatLng pos) : base(pos)
        {
            Area = new Rectangle(-8, -24, 16, 25);
        }
        public override void OnRender(Graphics g, Point p)
        {
            GMapMarkerGoogleGreen.DrawPin(g, p, Brushes.Red);
        }
    }

    public class GMapMarkerCross : GMapMarker
    {
        public GMapMarkerCross(PointLatLng pos) : base(pos)
        {
        }
        public override void OnRender(Graphics g, Point p)
        {
            g.DrawLine(Pens.Red, p.X - 10, p.Y, p.X + 10, p.Y);
            g.DrawLine(Pens.Red, p.X, p.Y - 10, p.X, p.Y + 10);
        }
    }
}

namespace GMap.NET.WindowsForms.ToolTips
{
    public class GMapToolTip
    {
        public StringFormat Format { get; } = new StringFormat();
        public Brush Fill { get; set; } = Brushes.White;

        // Draws text in a box beside the marker's point p.
        public void OnRender(Graphics g, Point p, string text, Font font)
        {
            SizeF size = g.MeasureString(text, font, 400, Format);
            Rectangle box = new Rectangle(p.X + 12, p.Y - 12, (int)size.Width + 6, (int)size.Height + 4);
            g.FillRectangle(Fill, box);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawString(text, font, Brushes.Black, new RectangleF(box.X + 3, box.Y + 2, size.Width, size.Height), Format);
        }
    }
}
