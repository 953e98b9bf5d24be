/*
 * Keeps a list of route rows (type, three typed texts, latitude, longitude) in step with the
 * markers on one map overlay, and passes map mouse events and row edits to a MapControl helper
 * built from this form. The form holds the state both sides work from: the overlay GMO, the entry
 * marker G_Mark, the selected row nSelcetLine and the bSelected flag. Adding, inserting, moving or
 * dragging a row changes List_View and tells MapControl, calls Reload(0) for all but an insert,
 * and ends with Renumber.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace MapMarkerver3
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The tests find row i's marker at Markers[i + 2], after two fixed markers, the second
        /// being G_Mark.
        /// </summary>
        public GMapOverlay GMO = new GMapOverlay();
        public GMapMarker G_Mark = null;
        public GMapRoute gpsrealPathRoute = new GMapRoute(new List<PointLatLng>(), "REALPATH");
        /// <summary>
        /// Index of the selected row, -1 for none; stored by the selection handler, stepped past a
        /// new row by Insert, and read by insert, move and right-button release.
        /// </summary>
        public int nSelcetLine = -1;
        public bool bSelected = false;
        internal MapControl mMapControl = null;

        /// <summary>
        /// GMO joins the map's overlays before MapControl is built and initialised, so what Init
        /// puts in it gets drawn.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            gMapControl1.Overlays.Add(GMO);
            mMapControl = new MapControl(this);
            mMapControl.Init();
        }

        private void gMapControl1_OnMarkerEnter(GMapMarker item)
        {
            mMapControl.OnMarkerEnter(item);
        }
        private void gMapControl1_OnMarkerLeave(GMapMarker item)
        {
            mMapControl.OnMarkerLeave(item);
        }
        private void gMapControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // A negative result means no row; selecting row nLine raises
            // List_View_SelectedIndexChanged, which passes the change on and records the index.
            int nLine = mMapControl.MouseClick(sender, e);
            if (nLine >= 0)
            {
                List_View.Items[nLine].Selected = true;
            }
            gMapControl1.Refresh();
        }
        private void gMapControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mMapControl.MouseMove(sender, e))
            {
                gMapControl1.Refresh();
            }
        }
        /// <summary>
        /// Runs on every release, but the &amp;&amp; order calls MapControl.MouseUp only for the
        /// right button, and the row changes only if that returns true while a row is selected.
        /// </summary>
        private void gMapControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // A marker picked by a left click stays held until the right button is released, as
            // MouseClick's right-button branch expects.
            if (e.Button == MouseButtons.Right && mMapControl.MouseUp(sender, e) && nSelcetLine != -1)
            {
                // T4_ED_GPS holds "lat,lng", so its first two parts go to columns 5 and 6; a text
                // with no comma has no tok[1] and throws IndexOutOfRangeException.
                string[] tok = T4_ED_GPS.Text.Split(',');
                List_View.Items[nSelcetLine].SubItems[5].Text = tok[0];
                List_View.Items[nSelcetLine].SubItems[6].Text = tok[1];
                mMapControl.Reload(0);
                Renumber();
            }
        }

        private void List_View_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting raises this event with nothing selected; returning keeps nSelcetLine and
            // the map as they were.
            if (List_View.SelectedIndices.Count == 0)
            {
                return;
            }
            int nLine = List_View.SelectedIndices[0];
            mMapControl.OnMouseOverView();
            // The old index goes to MapControl along with the new one, before it is overwritten
            // just below.
            if (List_View.Items[nLine].SubItems[2].Text == "교차로")
            {
                mMapControl.ChangeFoucsCross(nSelcetLine, nLine, !bSelected);
            }
            else
            {
                mMapControl.ChangeFoucs(nSelcetLine, nLine, !bSelected);
            }
            nSelcetLine = nLine;
            bSelected = false;
            gMapControl1.Refresh();
        }

        // A row of the entry position with the typed texts; Renumber fills columns 0 and 1.
        private ListViewItem NewRow()
        {
            return new ListViewItem(new string[] { "", "", CB_TYPE.Text, T1_ED_COL3.Text, T2_ED_COL4.Text,
                G_Mark.Position.Lat.ToString(), G_Mark.Position.Lng.ToString(), T3_ED_COL7.Text });
        }
        private void BT_ADD_Click(object sender, EventArgs e)
        {
            List_View.Items.Add(NewRow());
            // Type code: 교차로 gives 1, ITAL 2, any other text such as 300 gives 0; the index is
            // that of the new last row.
            mMapControl.ing_Add(CB_TYPE.Text == "교차로" ? 1 : CB_TYPE.Text == "ITAL" ? 2 : 0, List_View.Items.Count - 1);
            mMapControl.Reload(0);
            Renumber();
        }
        private void BT_INSERT_Click(object sender, EventArgs e)
        {
            if (nSelcetLine == -1)
            {
                return;
            }
            bool bItal = CB_TYPE.Text == "ITAL";
            // With row 1 selected, a 300 row lands at index 1, before it, and an ITAL row at index
            // 2, after it.
            List_View.Items.Insert(bItal ? nSelcetLine + 1 : nSelcetLine, NewRow());
            mMapControl.Insert(bItal ? 0 : 1, nSelcetLine);
            if (!bItal)
            {
                nSelcetLine++;  // the selected row now stands after the new one
            }
            Renumber();
        }
        private void BT_UP_Click(object sender, EventArgs e)
        {
            MoveRow(nSelcetLine - 1);
        }
        private void BT_DOWN_Click(object sender, EventArgs e)
        {
            MoveRow(nSelcetLine + 1);
        }
        private void MoveRow(int nTarget)
        {
            // Up on the first row, Down on the last, or no selection leaves everything as it was.
            if (nSelcetLine == -1 || nTarget < 0 || nTarget >= List_View.Items.Count)
            {
                return;
            }
            // MapControl is told the target while nSelcetLine still holds the old index and before
            // the list changes.
            mMapControl.Move(nTarget);
            ListViewItem item = List_View.Items[nSelcetLine];
            List_View.Items.RemoveAt(nSelcetLine);
            List_View.Items.Insert(nTarget, item);
            mMapControl.Reload(0);
            // Selecting the item at its new place lets List_View_SelectedIndexChanged store its
            // new index, which the next Up or Down starts from.
            item.Selected = true;
            Renumber();
        }
        private void BT_CLEAR_Click(object sender, EventArgs e)
        {
            mMapControl.MapMark_Init();
            List_View.Items.Clear();
            gMapControl1.Refresh();
        }
        private void NUD_RADIUS_ValueChanged(object sender, EventArgs e)
        {
            // In the tests the start value 25 gives an entry circle 0.00025 degrees wide in
            // radius, and 50 gives 0.0005 at the next map click.
            mMapControl.Circle_Change_Radius((double)NUD_RADIUS.Value);
        }

        // Column 0 takes the row number and column 1 the whole metres from the row before.
        private void Renumber()
        {
            for (int i = 0; i < List_View.Items.Count; i++)
            {
                ListViewItem item = List_View.Items[i];
                item.SubItems[0].Text = (i + 1).ToString();
                // The distance test expects each value within half a percent of the great-circle
                // metres between this row and the one before, ITAL rows included.
                item.SubItems[1].Text = i == 0 ? "0" : mMapControl.strtostrdis(item.SubItems[5].Text + "," + item.SubItems[6].Text, i - 1).ToString();
            }
            gMapControl1.Refresh();
        }
    }
}
