/*
 * xUnit tests that build the real MainForm with its MapControl, show it, and work it through
 * button PerformClick calls, Selected changes on list items, and mouse events raised by reflection
 * on the map control. Points are given in local pixels and turned into coordinates by the
 * control's own FromLocalToLatLng, so expected and actual values share one projection. Distances
 * are checked against a haversine with half a percent of slack.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Xunit;

namespace MapMarkerver3.Tests
{
    // Drives the shown MainForm as a user would: its buttons, and the map's mouse events in WinForms' order.
    public class MainFormTests : IDisposable
    {
        private readonly MainForm form = new MainForm();

        /// <summary>
        /// xUnit makes a new instance, and so a fresh shown form, for each test and disposes it
        /// after; DoEvents lets pending window messages run first.
        /// </summary>
        public MainFormTests()
        {
            form.Show();
            Application.DoEvents();
        }
        public void Dispose()
        {
            form.Dispose();
        }

        private void Mouse(string what, MouseButtons button, Point p)
        {
            // Invoking the protected OnMouseMove, OnMouseDown, OnMouseClick or OnMouseUp on the
            // instance runs the control's overrides, such as its hover tracking, and then the
            // form's handlers, as a real pointer would.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form.gMapControl1, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }
        private void Click(MouseButtons button, Point p)
        {
            // The move comes first so the hover state and OnMarkerEnter are set before the press.
            Mouse("Move", MouseButtons.None, p);
            Mouse("Down", button, p);
            Mouse("Click", button, p);
            Mouse("Up", button, p);
        }
        // Moves the entry to local point (x, y) and picks the type of the next row.
        private void Place(string type, int x, int y)
        {
            Click(MouseButtons.Left, new Point(x, y));
            form.CB_TYPE.Text = type;
        }
        private void Add(string type, int x, int y)
        {
            Place(type, x, y);
            form.BT_ADD.PerformClick();
        }
        private void AssertAt(int row, int x, int y)
        {
            // At zoom 16 one pixel is 360 / (256 × 2^16) ≈ 2.1e-5 degrees of longitude, so 1e-5
            // puts the marker within about half a pixel of (x, y).
            Assert.InRange(Degrees(form.GMO.Markers[row + 2].Position, form.gMapControl1.FromLocalToLatLng(x, y)), 0, 1e-5);
        }
        private string[] Types()
        {
            return Enumerable.Range(0, form.List_View.Items.Count).Select(i => Cell(i, 2)).ToArray();
        }
        private Point MarkerOf(int row)
        {
            return form.gMapControl1.FromLatLngToLocal(form.GMO.Markers[row + 2].Position);
        }
        private string Cell(int row, int column)
        {
            return form.List_View.Items[row].SubItems[column].Text;
        }
        private static double Degrees(PointLatLng a, PointLatLng b)
        {
            // Euclidean distance in degrees, latitude and longitude weighted alike, not metres.
            return Math.Sqrt((a.Lat - b.Lat) * (a.Lat - b.Lat) + (a.Lng - b.Lng) * (a.Lng - b.Lng));
        }
        // Great-circle metres on a sphere of the mean earth radius, within half a percent of the ellipsoid.
        private static double Haversine(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180;
            double h = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lng2 - lng1) * r / 2), 2);
            return 2 * 6371008.8 * Math.Asin(Math.Sqrt(h));
        }
        private static void AssertMetres(double expected, string text)
        {
            // For 100 m this accepts 98.5 to 100.5: half a percent either side, plus one metre
            // below for a value cut to whole metres.
            Assert.InRange(double.Parse(text), expected * 0.995 - 1, expected * 1.005);
        }

        [Fact]
        public void StartShowsTheEntryCrossAndItsCircleAtTheStartPoint()
        {
            PointLatLng start = new PointLatLng(36.352399658362046, 127.45324858992923);
            Assert.Equal(16, form.gMapControl1.Zoom);
            Assert.Equal(start, form.gMapControl1.Position);
            Assert.Equal(start, form.G_Mark.Position);
            Assert.Equal("입력위치", form.G_Mark.ToolTipText);
            Assert.Equal(2, form.GMO.Markers.Count);
            Assert.Same(form.G_Mark, form.GMO.Markers[1]);
            // Each circle point lies 0.00025 degrees from the start by Euclidean distance, so the
            // circle is round in degrees, not metres.
            Assert.All(form.GMO.Polygons[0].Points, p => Assert.Equal(0.00025, Degrees(p, start), 9));
            Assert.Equal("36.352399658362046,127.45324858992923", form.T4_ED_GPS.Text);
        }

        [Fact]
        public void MapClickMovesTheEntryAndGivesItsDistanceToTheSelectedRow()
        {
            Add("교차로", 350, 300);
            // With row 0 selected, the entry tooltip is expected to hold the metres from the new
            // entry to that row.
            form.List_View.Items[0].Selected = true;
            Click(MouseButtons.Left, new Point(350, 450));
            PointLatLng entry = form.gMapControl1.FromLocalToLatLng(350, 450);
            Assert.Equal(entry, form.G_Mark.Position);
            Assert.Equal(entry.Lat + "," + entry.Lng, form.T4_ED_GPS.Text);
            Assert.Equal(0.00025, Degrees(form.GMO.Polygons[0].Points[0], entry), 9);
            AssertMetres(Haversine(entry.Lat, entry.Lng, double.Parse(Cell(0, 5)), double.Parse(Cell(0, 6))), form.G_Mark.ToolTipText);
        }

        [Fact]
        public void MarkerClickSelectsItsRowWithoutMovingTheMapOrTheEntry()
        {
            Add("교차로", 300, 300);
            Add("300", 300, 200);
            PointLatLng entry = form.G_Mark.Position;
            Point pin = MarkerOf(1);
            // The pin's Area spans 24 pixels above its point, so 12 up lands on the pin's head,
            // inside Area but off the exact point.
            pin.Offset(0, -12);
            Click(MouseButtons.Left, pin);
            Assert.Equal(1, form.nSelcetLine);
            Assert.True(form.List_View.Items[1].Selected);
            Assert.Equal(MarkerTooltipMode.Always, form.GMO.Markers[3].ToolTipMode);
            Assert.Equal(new PointLatLng(36.352399658362046, 127.45324858992923), form.gMapControl1.Position);
            Assert.Equal(entry, form.G_Mark.Position);
        }

        [Fact]
        public void RightDragMovesAPickedMarkerAndItsRow()
        {
            Add("교차로", 300, 300);
            Add("300", 300, 200);
            Point pin = MarkerOf(1);
            // A left click picks the marker; the right press, moves and release then drag it, and
            // the release copies T4_ED_GPS into row 1's cells.
            Click(MouseButtons.Left, pin);
            Mouse("Down", MouseButtons.Right, pin);
            Mouse("Move", MouseButtons.Right, new Point(420, 220));
            Mouse("Move", MouseButtons.Right, new Point(450, 250));
            Mouse("Click", MouseButtons.Right, new Point(450, 250));
            Mouse("Up", MouseButtons.Right, new Point(450, 250));
            PointLatLng to = form.gMapControl1.FromLocalToLatLng(450, 250);
            Assert.Equal(to.Lat + "," + to.Lng, Cell(1, 5) + "," + Cell(1, 6));
            AssertAt(1, 450, 250);
        }

        [Fact]
        public void AddGivesMarkersTooltipsAndAPathThroughTheRowsAfterTheFirst()
        {
            form.T1_ED_COL3.Text = "A";
            form.T2_ED_COL4.Text = "B";
            form.T3_ED_COL7.Text = "C";
            Add("교차로", 300, 300);
            Add("300", 300, 200);
            Add("ITAL", 400, 200);
            Add("교차로", 400, 100);
            Assert.Equal(6, form.GMO.Markers.Count);
            Assert.IsType<GMapMarkerGoogleGreen>(form.GMO.Markers[2]);
            Assert.IsType<GMapMarkerGoogleGreen>(form.GMO.Markers[3]);
            Assert.IsType<GMapMarkerGoogleRed>(form.GMO.Markers[4]);
            // The first row's tooltip is a fixed text, a line break, then its type and column 3
            // text.
            Assert.Equal("첫번째\r\n교차로A", form.GMO.Markers[2].ToolTipText);
            // Later rows read type and column 7 text, a line break, then column 4 text and the
            // distance cell.
            Assert.Equal("300C\r\nB" + Cell(1, 1), form.GMO.Markers[3].ToolTipText);
            Assert.Equal(" ", form.GMO.Markers[4].ToolTipText);
            // Row 3 is measured from row 1, across the ITAL row.
            PointLatLng row1 = form.GMO.Markers[3].Position, row3 = form.GMO.Markers[5].Position;
            Assert.StartsWith("(C) Cross\r\nAB", form.GMO.Markers[5].ToolTipText);
            // "(C) Cross\r\nAB" is 9 + 2 + 2 = 13 characters, so Substring(13) leaves only the
            // metres.
            AssertMetres(Haversine(row1.Lat, row1.Lng, row3.Lat, row3.Lng), form.GMO.Markers[5].ToolTipText.Substring(13));
            // The path leaves out the first row and the ITAL row.
            Assert.Equal(new[] { row1, row3 }, form.GMO.Routes[1].Points);
        }

        [Fact]
        public void ItalInTheFirstRowIsFlagged()
        {
            Add("ITAL", 300, 300);
            Assert.Equal("첫번째 ERROR\r\n이탈이 첫번째 와 있음", form.GMO.Markers[2].ToolTipText);
        }

        [Fact]
        public void InsertPutsARowBeforeTheSelectedOneAndAnItalAfterIt()
        {
            Add("교차로", 300, 300);
            Add("교차로", 300, 100);
            form.List_View.Items[1].Selected = true;
            Place("300", 300, 200);
            form.BT_INSERT.PerformClick();
            // The 300 row went in before the selected row 1, which now stands at index 2.
            Assert.Equal(new[] { "교차로", "300", "교차로" }, Types());
            AssertAt(1, 300, 200);
            Assert.Equal(2, form.nSelcetLine);
            Place("ITAL", 400, 100);
            // With index 2 selected, the ITAL row goes after it to index 3, and its marker,
            // Markers[5], is red.
            form.BT_INSERT.PerformClick();
            Assert.Equal(new[] { "교차로", "300", "교차로", "ITAL" }, Types());
            Assert.IsType<GMapMarkerGoogleRed>(form.GMO.Markers[5]);
            AssertAt(3, 400, 100);
        }

        [Fact]
        public void UpAndDownMoveTheSelectedRowAndItsMarker()
        {
            Add("교차로", 300, 300);
            Add("300", 300, 200);
            Add("교차로", 300, 100);
            GMapMarker first = form.GMO.Markers[2], moved = form.GMO.Markers[4];
            PointLatLng at = moved.Position;
            form.List_View.Items[2].Selected = true;
            form.BT_UP.PerformClick();
            // Row 2 moves to index 1; its marker object moves with it in Markers, keeps its
            // position and, being selected, shows its tooltip always.
            Assert.Equal(new[] { "교차로", "교차로", "300" }, Types());
            Assert.Same(moved, form.GMO.Markers[3]);
            Assert.Equal(at, moved.Position);
            Assert.True(form.List_View.Items[1].Selected);
            Assert.Equal(MarkerTooltipMode.Always, moved.ToolTipMode);
            form.BT_DOWN.PerformClick();
            // The first Down takes the row back to index 2; the second finds no index 3 and does
            // nothing.
            form.BT_DOWN.PerformClick();
            Assert.Equal(new[] { "교차로", "300", "교차로" }, Types());
            form.List_View.Items[0].Selected = true;
            form.BT_UP.PerformClick();
            Assert.Equal(new[] { "교차로", "300", "교차로" }, Types());
            Assert.Same(first, form.GMO.Markers[2]);
        }

        [Fact]
        public void ClearKeepsOnlyTheTwoFixedMarkers()
        {
            Add("교차로", 300, 300);
            Add("ITAL", 300, 200);
            form.List_View.Items[1].Selected = true;
            form.BT_CLEAR.PerformClick();
            Assert.Empty(form.List_View.Items);
            Assert.Equal(2, form.GMO.Markers.Count);
            Assert.Same(form.G_Mark, form.GMO.Markers[1]);
            Assert.Equal(-1, form.nSelcetLine);
            Add("교차로", 200, 200);
            // After a clear, one Add gives one marker beyond the fixed two.
            Assert.Equal(3, form.GMO.Markers.Count);
        }

        [Fact]
        public void RadiusSetsTheNextEntryCircle()
        {
            form.NUD_RADIUS.Value = 50;
            Click(MouseButtons.Left, new Point(200, 200));
            // Still one polygon: the entry circle is replaced, not added to.
            Assert.Single(form.GMO.Polygons);
            Assert.All(form.GMO.Polygons[0].Points, p => Assert.Equal(0.0005, Degrees(p, form.G_Mark.Position), 9));
        }

        [Fact]
        public void SelectingAnIntersectionShowsTheItalTooltipsUpToTheNextOne()
        {
            Add("교차로", 300, 300);
            Add("ITAL", 350, 300);
            Add("ITAL", 400, 300);
            Add("교차로", 300, 200);
            Add("ITAL", 350, 200);
            form.List_View.Items[0].Selected = true;
            // Selecting the first 교차로 row shows its own tooltip and those of the ITAL rows after
            // it, stopping at the next 교차로 row at index 3.
            Assert.Equal(new[] { MarkerTooltipMode.Always, MarkerTooltipMode.Always, MarkerTooltipMode.Always, MarkerTooltipMode.OnMouseOver, MarkerTooltipMode.OnMouseOver },
                form.GMO.Markers.Skip(2).Select(m => m.ToolTipMode).ToArray());
            Assert.Equal(form.GMO.Markers[2].Position, form.gMapControl1.Position);
            form.List_View.Items[1].Selected = true;
            // An ITAL row shows only its own tooltip, and the ones shown before go back to
            // mouse-over.
            Assert.Equal(new[] { MarkerTooltipMode.OnMouseOver, MarkerTooltipMode.Always, MarkerTooltipMode.OnMouseOver, MarkerTooltipMode.OnMouseOver, MarkerTooltipMode.OnMouseOver },
                form.GMO.Markers.Skip(2).Select(m => m.ToolTipMode).ToArray());
        }

        [Fact]
        public void DistanceColumnGivesTheMetresFromTheRowBefore()
        {
            Add("교차로", 300, 300);
            Add("300", 300, 100);
            Add("ITAL", 500, 100);
            Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => Cell(i, 0)));
            Assert.Equal("0", Cell(0, 1));
            // Row 2, an ITAL row, is measured from row 1, unlike a tooltip, which skips ITAL rows.
            for (int i = 1; i < 3; i++)
            {
                AssertMetres(Haversine(double.Parse(Cell(i - 1, 5)), double.Parse(Cell(i - 1, 6)), double.Parse(Cell(i, 5)), double.Parse(Cell(i, 6))), Cell(i, 1));
            }
        }

        [Fact]
        public void ReloadFromARowGivesTheSameTooltipAndPathAsAWholeReload()
        {
            Add("교차로", 300, 300);
            Add("300", 300, 200);
            Add("교차로", 300, 100);
            string whole = form.GMO.Markers[4].ToolTipText;
            var path = form.GMO.Routes[1].Points;
            // Reloading from row 2 after the Reload(0) of each Add must leave row 2's tooltip and
            // the path unchanged.
            form.mMapControl.Reload(2);
            Assert.Equal(whole, form.GMO.Markers[4].ToolTipText);
            Assert.Equal(path, form.GMO.Routes[1].Points);
        }
    }
}
