/*
 * Draws and edits route markers on a GMap.NET map owned by the main form. List-view row i is
 * always paired with overlay marker i+2, because overlay slots 0 and 1 hold a border marker and
 * the input-position cross. Init must run first: it builds pools of 300 green and 300 red markers,
 * sets the map view, and adds the circle polygon, the route and the two fixed markers. The mouse
 * handlers share G_EnterMark and the static G_OverMark to select and right-drag markers. Reload
 * rebuilds the polyline and the tooltips from list-view text columns: type in column 2, latitude
 * and longitude in columns 5 and 6, and metre distances from distance.
 */
using System;
using System.Collections.Generic;
using GMap.NET.MapProviders;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System.Windows.Forms;
using GMap.NET.WindowsForms.ToolTips;
using System.Drawing;
using System.Linq;

namespace MapMarkerver3
{
    class MapControl
    {
        /// <summary>
        /// Added to the overlay before G_Mark in Init, so it sits at overlay index 0. This is one
        /// reason every marker loop starts at 2.
        /// </summary>
        private GMapMarker G_RealBorder = null;
        /// <summary>
        /// Holds the marker picked by a left click while a right-drag can move it. MouseUp clears
        /// it. Because it is static, it is shared by every MapControl instance.
        /// </summary>
        public static GMapMarker G_OverMark = null;
        private GMapMarker G_EnterMark = null;
        private Pen ppen;
        private GMapPolygon mgpol = null;
        /// <summary>
        /// CreateCircle divides this by 100000 and adds the result directly to degrees, so the
        /// default of 25 gives offsets of 0.00025 degrees.
        /// </summary>
        double d_circle_R = 25.0;

        private MainForm mMainForm = null;

        private Pen Pathpen = null;
        private GMapRoute gpsPathRoute = null;
        /// <summary>
        /// These pools are filled once in Init and handed out in order by the counters below. At
        /// most 300 markers of each colour can be placed between resets.
        /// </summary>
        private GMapMarkerGoogleGreen[] G_GPSCROSS = new GMapMarkerGoogleGreen[300];
        private GMapMarkerGoogleRed[] G_GPSITAL = new GMapMarkerGoogleRed[300];

        /// <summary>
        /// Each counter is the index of the next unused pool marker. MapMark_Init sets both back to
        /// zero, so pool markers are reused and their positions overwritten.
        /// </summary>
        private int nMarkCross = 0;
        private int nMarkItal = 0;

        PointLatLng mapPos = new PointLatLng(0,0);
        /// <summary>
        /// The same list object backs every route built from it, so clearing and refilling it
        /// changes what the current route draws.
        /// </summary>
        List<PointLatLng> gpsPathlist = new List<PointLatLng>();
        public MapControl(MainForm mf)
        {
            this.mMainForm = mf;
        }
        /// <summary>
        /// Must run once before any other method, because it creates the pens, the pools, G_Mark
        /// and the route that the rest of the class uses.
        /// </summary>
        public void Init() 
        {
            PointLatLng start = new PointLatLng(0, 0);
            ppen = new Pen(Color.SkyBlue, 1.0f);
            Pathpen = new Pen(Color.Blue, 2.0f);
            // Every pool marker starts at (0,0) and only gets a real position when ing_Add or
            // Insert hands it out.
            for (int i = 0; i < 300; i++)
            {
                G_GPSCROSS[i] = new GMapMarkerGoogleGreen(start);//교차로
                G_GPSITAL[i] = new GMapMarkerGoogleRed(start);//이탈

                G_GPSITAL[i].ToolTipText = "";
                G_GPSITAL[i].ToolTipMode = MarkerTooltipMode.OnMouseOver;
                G_GPSITAL[i].ToolTip.Format.Alignment = StringAlignment.Near;
                G_GPSITAL[i].ToolTip.Fill = new SolidBrush(Color.SkyBlue);
            }

            //draw path
            gpsPathRoute = new GMapRoute(gpsPathlist, "GPSPATH");
            gpsPathRoute.Stroke = Pathpen;


            // Gets no visible tooltip text here. It exists so that slot 0 of the marker list is
            // occupied.
            this.G_RealBorder = new GMapMarker(start);
            this.G_RealBorder.ToolTipText = "";
            this.G_RealBorder.ToolTipMode = MarkerTooltipMode.Always;
            this.G_RealBorder.ToolTip.Format.Alignment = StringAlignment.Near;
            this.G_RealBorder.ToolTip.Fill = new SolidBrush(Color.Yellow);

            //위치지정
            mMainForm.gMapControl1.MapType = MapType.GoogleMap;   //맵 타입설정
            mMainForm.gMapControl1.MinZoom = 1;  //최소맵 화면
            mMainForm.gMapControl1.MaxZoom = 18;  //최대맵 화면
            mMainForm.gMapControl1.Zoom = 16;    //줌정도
            mMainForm.gMapControl1.Position = new PointLatLng(36.352399658362046, 127.45324858992923);

            // This replaces the form's G_Mark with a new cross marker. It must be created before
            // the circle is built, because CreateCircle reads its position as the centre.
            mMainForm.G_Mark = new GMapMarkerCross(new PointLatLng(36.352399658362046, 127.45324858992923));

            mMainForm.T4_ED_GPS.Text = "36.352399658362046,127.45324858992923";
            mMainForm.G_Mark.ToolTipText = "입력위치";
            mMainForm.G_Mark.ToolTipMode = MarkerTooltipMode.Always;
            mMainForm.G_Mark.ToolTip.Format.Alignment = StringAlignment.Near;
            mMainForm.G_Mark.ToolTip.Fill = new SolidBrush(Color.Yellow);

            //원 그리기
            this.mgpol = CreateCircle(this.d_circle_R);

            // The circle becomes polygon 0. MouseClick replaces it by removing index 0, so it
            // relies on the circle being the first polygon.
            mMainForm.GMO.Polygons.Add(this.mgpol);
            mMainForm.GMO.Routes.Add(this.gpsPathRoute);

            mMainForm.GMO.Markers.Add(this.G_RealBorder);
            mMainForm.GMO.Markers.Add(mMainForm.G_Mark);
            mMainForm.gMapControl1.Refresh();
        }
        /// <summary>
        /// Returns the map to its post-Init marker state: no selected row, no routes, an empty path
        /// and both pool counters at zero.
        /// </summary>
        public void MapMark_Init() 
        {
            mMainForm.nSelcetLine = -1;
            mMainForm.GMO.Routes.Clear();
            gpsPathlist.Clear();
            nMarkCross = 0;
            nMarkItal = 0;
            // Removing at index 2 repeatedly shifts the later markers down. The loop ends with
            // only the border marker and the input cross left.
            while (mMainForm.GMO.Markers.Count > 2)
            {
                mMainForm.GMO.Markers.RemoveAt(2);  
            }
        }
        /// <summary>
        /// G_EnterMark holds the marker under the cursor; MouseClick reads it to tell a marker click
        /// from a click on open map.
        /// </summary>
        public void OnMarkerEnter(GMapMarker item)
        {
            G_EnterMark = item;
        }
        public void OnMarkerLeave(GMapMarker item)
        {
            G_EnterMark = null;
        }
        /// <summary>
        /// Returns true only when a right-button drag moved the held marker. The text box is then
        /// filled from the marker at nSelcetLine+2, which matches the dragged marker only when that
        /// row is the selected one.
        /// </summary>
        public bool MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && G_OverMark != null)
            {
                // Starting at 2 keeps the border marker and the input cross from being dragged.
                for (int i = 2; i < mMainForm.GMO.Markers.Count; i++)
                {
                    if (mMainForm.GMO.Markers.ElementAt(i) == G_OverMark)
                    {
                        mMainForm.GMO.Markers.ElementAt(i).Position = mMainForm.gMapControl1.FromLocalToLatLng(e.X, e.Y);
                        mMainForm.T4_ED_GPS.Text = mMainForm.GMO.Markers.ElementAt(mMainForm.nSelcetLine+2).Position.Lat.ToString()+","+ mMainForm.GMO.Markers.ElementAt(mMainForm.nSelcetLine + 2).Position.Lng.ToString();
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Ends a drag. Returns true when a drag target was held, which lets the caller tell a drag
        /// release from a plain release.
        /// </summary>
        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (G_OverMark == null)
            {
                return false;
            }
            else
            {
                G_OverMark = null;
                return true;
            }
        }
        /// <summary>
        /// Returns the zero-based row of a clicked row marker, or -1. A left click on open map
        /// moves the input cross, updates its distance tooltip, rebuilds the circle and writes
        /// "lat,lng" to the text box.
        /// </summary>
        public int MouseClick(object sender, MouseEventArgs e) 
        {
            if (e.Button == MouseButtons.Left)
            {
                // G_EnterMark is set by OnMarkerEnter, so a left click while hovering a marker
                // makes that marker the drag target.
                G_OverMark = G_EnterMark;

                if (G_OverMark != null)
                {
                    for (int i = 2; i < mMainForm.GMO.Markers.Count; i++)
                    {
                        if (mMainForm.GMO.Markers.ElementAt(i) == G_OverMark)
                        {                         
                            mMainForm.bSelected = true;
                            // IndexOf of the element at i is i itself, so this returns i-2. For
                            // example, overlay marker 5 gives row 3.
                            return mMainForm.GMO.Markers.IndexOf(mMainForm.GMO.Markers.ElementAt(i)) - 2; //선택함
                        }
                    }
                }
                else
                {                    
                    mMainForm.G_Mark.Position = mMainForm.gMapControl1.FromLocalToLatLng(e.X, e.Y);
                    if (mMainForm.nSelcetLine != -1)
                    {
                        // The coordinates are turned into text and parsed back as float, which
                        // keeps about seven significant digits. For example, 127.45324858992923
                        // becomes about 127.4532 before the distance to the selected row's columns
                        // 5 and 6 is taken.
                        mMainForm.G_Mark.ToolTipText = distance(float.Parse(mMainForm.G_Mark.Position.Lat.ToString()), float.Parse(mMainForm.G_Mark.Position.Lng.ToString()),
                            float.Parse(mMainForm.List_View.Items[mMainForm.nSelcetLine].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[mMainForm.nSelcetLine].SubItems[6].Text)).ToString();
                    }
                    //원 그리기
                    this.mgpol = CreateCircle(this.d_circle_R);
                    // The circle is rebuilt rather than moved, because its points are absolute
                    // coordinates computed from the new cross position.
                    mMainForm.GMO.Polygons.RemoveAt(0);
                    mMainForm.GMO.Polygons.Add(this.mgpol);
                    mMainForm.T4_ED_GPS.Text = mMainForm.G_Mark.Position.Lat.ToString() + "," + mMainForm.G_Mark.Position.Lng.ToString();
                    return -1;                    
                }
               
            }
            else if (e.Button == MouseButtons.Right && G_EnterMark != G_OverMark && mMainForm.GMO.Markers.ElementAt(1) != G_OverMark)
            {
                G_OverMark = null;
            }
            return -1;
        }
        /// <summary>
        /// Rows from nCont onward get their marker positions and tooltips recomputed from the list
        /// view. Earlier rows keep their markers and only rejoin the path. nLastCross is the
        /// reference row for the distances shown in tooltips.
        /// </summary>
        public void Reload(int nCont) 
        {
            int nLastCross = 0;
            if (nCont != 0)
            {
                // Example: with nCont 4, row 3 ITAL and row 2 not ITAL, nLastCross starts at 2.
                nLastCross = fnSeach_BeforCross(nCont - 1);
            }
            gpsPathlist.Clear();
            // The rows before nCont keep their points in the path.
            for (int i = 1; i < nCont; i++)
            {
                // ITAL rows are never path vertices; only the other rows join the polyline.
                if (mMainForm.List_View.Items[i].SubItems[2].Text != "ITAL")
                {
                    gpsPathlist.Add(mMainForm.GMO.Markers.ElementAt(i + 2).Position);
                }
            }
            // Clearing also removes the form's gpsrealPathRoute, which is why it is added back at
            // the end.
            mMainForm.GMO.Routes.Clear();
            for (int i = nCont; i < mMainForm.List_View.Items.Count; i++) 
            {               
                if (mMainForm.List_View.Items[i].SubItems[2].Text == "ITAL") 
                {
                    mMainForm.GMO.Markers.ElementAt(i+2).Position = new PointLatLng(float.Parse(mMainForm.List_View.Items[i].SubItems[5].Text),
                    float.Parse(mMainForm.List_View.Items[i].SubItems[6].Text));
                    // An ITAL in row 0 gets a fixed first-row message instead of a distance.
                    if (i == 0)
                    {
                        mMainForm.GMO.Markers.ElementAt(i+2).ToolTipText = "첫번째 ERROR\r\n이탈이 첫번째 와 있음";
                    }
                    else 
                    {
                        
                        mMainForm.GMO.Markers.ElementAt(i+2).ToolTipText = " ";
                    }
                         
                }
                else
                {
                    mMainForm.GMO.Markers.ElementAt(i + 2).Position = new PointLatLng(float.Parse(mMainForm.List_View.Items[i].SubItems[5].Text),
                       float.Parse(mMainForm.List_View.Items[i].SubItems[6].Text));
                    // Row 0 is labelled without a distance and does not enter the path in this
                    // branch. Later rows still measure from it, because nLastCross defaults to 0.
                    if (i == 0)
                    {
                        mMainForm.GMO.Markers.ElementAt(i + 2).ToolTipText = "첫번째\r\n" + mMainForm.List_View.Items[i].SubItems[2].Text + mMainForm.List_View.Items[i].SubItems[3].Text;
                    }
                    else
                    {
                        // Rows whose type text is one of these five numbers get column 7, then
                        // column 4, then the distance.
                        if (mMainForm.List_View.Items[i].SubItems[2].Text == "300" || mMainForm.List_View.Items[i].SubItems[2].Text == "150" || mMainForm.List_View.Items[i].SubItems[2].Text == "50" || mMainForm.List_View.Items[i].SubItems[2].Text == "200" || mMainForm.List_View.Items[i].SubItems[2].Text == "100")
                        {
                            // The distance runs from the last non-ITAL row. With row 0 a cross,
                            // row 1 ITAL and row 2 "100", row 2 shows the metres from row 0 to row
                            // 2.
                            mMainForm.GMO.Markers.ElementAt(i + 2).ToolTipText = mMainForm.List_View.Items[i].SubItems[2].Text + mMainForm.List_View.Items[i].SubItems[7].Text + "\r\n" + mMainForm.List_View.Items[i].SubItems[4].Text +
                            distance(float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[6].Text),
                            float.Parse(mMainForm.List_View.Items[i].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[i].SubItems[6].Text));
                        }
                        else if (mMainForm.List_View.Items[i].SubItems[2].Text == "교차로")
                        {
                            mMainForm.GMO.Markers.ElementAt(i + 2).ToolTipText = "(" + mMainForm.List_View.Items[i].SubItems[7].Text + ") Cross"+"\r\n" + mMainForm.List_View.Items[i].SubItems[3].Text + mMainForm.List_View.Items[i].SubItems[4].Text +
                            distance(float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[6].Text), float.Parse(mMainForm.List_View.Items[i].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[i].SubItems[6].Text));
                        }
                        else
                        {
                            mMainForm.GMO.Markers.ElementAt(i + 2).ToolTipText = mMainForm.List_View.Items[i].SubItems[2].Text + "\r\n" + mMainForm.List_View.Items[i].SubItems[3].Text + mMainForm.List_View.Items[i].SubItems[4].Text +
                            distance(float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[nLastCross].SubItems[6].Text), float.Parse(mMainForm.List_View.Items[i].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[i].SubItems[6].Text));

                        }
                                            

                        // Each non-ITAL row after the first becomes a path vertex and the
                        // reference point for the rows after it.
                        gpsPathlist.Add(mMainForm.GMO.Markers.ElementAt(i + 2).Position);
                        nLastCross = i;
                    }
                }
            }
            // A new route wraps the refilled list. The previous route has already been dropped by
            // the Clear above.
            gpsPathRoute = new GMapRoute(gpsPathlist, "PATH");
            gpsPathRoute.Stroke = Pathpen;
            mMainForm.GMO.Routes.Add(mMainForm.gpsrealPathRoute);
            mMainForm.GMO.Routes.Add(this.gpsPathRoute);
        }
        /// <summary>
        /// Moves the selected row's marker so it becomes row nCont. It first finds which pool entry
        /// that marker is, so the same object is reinserted. num stays 0 if no entry matches.
        /// </summary>
        public void Move(int nCont) 
        {
            int num=0;
            if (mMainForm.List_View.Items[mMainForm.nSelcetLine].SubItems[2].Text == "ITAL")
            {
                
                for (int i=0;i<nMarkItal;i++)
                {
                    if (mMainForm.GMO.Markers.ElementAt(mMainForm.nSelcetLine +2) == G_GPSITAL[i])
                    {
                        num = i;
                        break;
                    }
                }

                // The removal happens before the insert, so nCont counts positions after the
                // removal. For example, moving row 1 to row 3 removes overlay index 3 and inserts
                // at index 5.
                mMainForm.GMO.Markers.RemoveAt(mMainForm.nSelcetLine+2);
                G_GPSITAL[num].ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mMainForm.GMO.Markers.Insert(nCont + 2, G_GPSITAL[num]);                
            }
            else 
            {
                for (int i = 0; i < nMarkCross; i++)
                {
                    if (mMainForm.GMO.Markers.ElementAt(mMainForm.nSelcetLine + 2) == G_GPSCROSS[i])
                    {
                        num = i;
                        break;
                    }
                }

                mMainForm.GMO.Markers.RemoveAt(mMainForm.nSelcetLine + 2);
                G_GPSCROSS[num].ToolTipMode = MarkerTooltipMode.OnMouseOver;
                mMainForm.GMO.Markers.Insert(nCont + 2, G_GPSCROSS[num]);
            }
            
        
        }
        /// <summary>
        /// Puts every row marker back to hover-only tooltips and leaves the border marker and the
        /// input cross alone.
        /// </summary>
        public void OnMouseOverView() 
        {
            for (int it = 0; it < mMainForm.GMO.Markers.Count - 2; it++)
            {
                mMainForm.GMO.Markers.ElementAt(it + 2).ToolTipMode = MarkerTooltipMode.OnMouseOver;
            }
        }
        /// <summary>
        /// Hides the tooltip of the previous row and pins the tooltip of row nAfter, optionally
        /// centring the map on it. nBefor may be past the end and is checked; nAfter must be a
        /// valid row.
        /// </summary>
        public void ChangeFoucs(int nBefor,int nAfter,bool bMapCenter) 
        {
            // Returns early when the overlay holds at most one marker.
            if (mMainForm.GMO.Markers.Count <= 1)
            {
                return;
            }
            if ((mMainForm.GMO.Markers.Count - 2) > nBefor)
            {
                mMainForm.GMO.Markers.ElementAt(nBefor + 2).ToolTipMode = MarkerTooltipMode.OnMouseOver;
            }
            mMainForm.GMO.Markers.ElementAt(nAfter + 2).ToolTipMode = MarkerTooltipMode.Always;
            if (bMapCenter)
            {
                mMainForm.gMapControl1.Position = mMainForm.GMO.Markers.ElementAt(nAfter+2).Position;
            }
        }
        /// <summary>
        /// Like ChangeFoucs, and also pins the tooltips of the ITAL rows that follow nAfter, up to
        /// the next 교차로 row.
        /// </summary>
        public void ChangeFoucsCross(int nBefor, int nAfter, bool bMapCenter)
        {
            if (mMainForm.GMO.Markers.Count <= 1)
            {
                return;
            }
            if((mMainForm.GMO.Markers.Count-2)> nBefor)
            {
                mMainForm.GMO.Markers.ElementAt(nBefor+2).ToolTipMode = MarkerTooltipMode.OnMouseOver;
            }           
            mMainForm.GMO.Markers.ElementAt(nAfter + 2).ToolTipMode = MarkerTooltipMode.Always;
            if (bMapCenter)
            {
                mMainForm.gMapControl1.Position = mMainForm.GMO.Markers.ElementAt(nAfter+2).Position;
            }
            // With a single row there are no following rows to scan.
            if (mMainForm.List_View.Items.Count == 1)
            {
                return;
            }
            // Only a 교차로 row stops the scan. Rows of other non-ITAL types are passed over without
            // changing their tooltips.
            for (int i = (nAfter + 1); i < (mMainForm.GMO.Markers.Count - 2); i++)
            {
               
                if (mMainForm.List_View.Items[i].SubItems[2].Text == "교차로")
                {
                    break;
                }
                
                if (mMainForm.List_View.Items[i].SubItems[2].Text == "ITAL") 
                {
                    mMainForm.GMO.Markers.ElementAt(i + 2).ToolTipMode = MarkerTooltipMode.Always;
                }
            }
        }

        /// <summary>
        /// Appends a pool marker at the input cross position. Modes 0 and 1 both take a green
        /// marker and mode 2 a red one; any other mode adds nothing.
        /// </summary>
        public void ing_Add(int mod,int nLine)//1은 교차로,2는 ital
        {
            if (mod == 0)
            {              
                G_GPSCROSS[nMarkCross].Position = mMainForm.G_Mark.Position;
                mMainForm.GMO.Markers.Add(G_GPSCROSS[nMarkCross++]);
            }
            else if (mod == 1)
            {
                G_GPSCROSS[nMarkCross].Position = mMainForm.G_Mark.Position;
                mMainForm.GMO.Markers.Add(G_GPSCROSS[nMarkCross++]);
            }
            else if (mod == 2)
            {
                G_GPSITAL[nMarkItal].Position = mMainForm.G_Mark.Position;
                mMainForm.GMO.Markers.Add(G_GPSITAL[nMarkItal++]);             
            }
        }

        /// <summary>
        /// nMod 0 inserts a red marker just after row nStandard, at overlay index nStandard+3. Any
        /// other value inserts a green marker at row nStandard, pushing that row down. Reload(0)
        /// then recomputes every position, tooltip and path vertex.
        /// </summary>
        public void Insert(int nMod,int nStandard) 
        {
            if (nMod == 0)
            {  
                G_GPSITAL[nMarkItal].Position = mMainForm.G_Mark.Position;
                mMainForm.GMO.Markers.Insert(nStandard + 3, G_GPSITAL[nMarkItal++]);
            }
            else
            {
                G_GPSCROSS[nMarkCross].Position = mMainForm.G_Mark.Position;                
                mMainForm.GMO.Markers.Insert(nStandard + 2, G_GPSCROSS[nMarkCross++]);
            }
            Reload(0);
        }

        /// <summary>
        /// Walks back from nSelect and returns the first row that is not ITAL, never checking below
        /// row 1. If none is found the loop ends at 0. For example, rows 1 and 2 both ITAL with
        /// nSelect 2 gives 0.
        /// </summary>
        private int fnSeach_BeforCross(int nSelect) 
        {
            int i;
            for (i = nSelect; i > 0; i--) 
            {
                if (mMainForm.List_View.Items[i].SubItems[2].Text != "ITAL") 
                {
                    return i;                
                }
            }
            return i;
        }
        /// <summary>
        /// Returns the first 교차로 row at or after nSelect, or 0 when there is none, which cannot be
        /// told apart from row 0 itself.
        /// </summary>
        private int fnSeach_AfterCross(int nSelect)
        {
            for (int i = nSelect; i < mMainForm.List_View.Items.Count; i++)
            {
                if (mMainForm.List_View.Items[i].SubItems[2].Text == "교차로")
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// str1 is "lat,lng" text such as the text box holds. The distance is measured to the
        /// coordinates in columns 5 and 6 of row nLine.
        /// </summary>
        public double strtostrdis(string str1, int nLine) 
        {
            string[] tok = str1.Split(',');
            return distance(float.Parse(tok[0]), float.Parse(tok[1]), float.Parse(mMainForm.List_View.Items[nLine].SubItems[5].Text), float.Parse(mMainForm.List_View.Items[nLine].SubItems[6].Text));
        }
        /// <summary>
        /// Both arguments are "lat,lng" text. Each part goes through float, so precision is limited
        /// as in MouseClick.
        /// </summary>
        public double strtostrdis(string str1, string str2)
        {
            string[] tok1 = str1.Split(',');
            string[] tok2 = str2.Split(',');
            return distance(float.Parse(tok1[0]), float.Parse(tok1[1]), float.Parse(tok2[0]), float.Parse(tok2[1]));
        }

        /// <summary>
        /// Ellipsoid distance in metres with a single pass of the Vincenty series and no iteration
        /// on lambda. Identical points return 0 early, before any division by sin σ.
        /// </summary>
        public double distance(double P1_latitude, double P1_longitude, double P2_latitude, double P2_longitude)
        {


            if (P1_latitude == P2_latitude && P1_longitude == P2_longitude)
            {
                return 0.0;
            }

            // degree를 radian으로 변경
            double radianLat1 = P1_latitude * Math.PI / 180;
            double radianLng1 = P1_longitude * Math.PI / 180;
            double radianLat2 = P2_latitude * Math.PI / 180;
            double radianLng2 = P2_longitude * Math.PI / 180;

            // 좌표 차이
            double radianDistanceLongitude = radianLng2 - radianLng1;


            var a = 6378137.0; // semi-major axis [m]
            var b = 6356752.31414091; // semi-minor axis [m]
            var f = 0.0033528107; // flattening of the ellipsoid

            // Reduced latitude, tan U = (1 − f) tan φ, which projects the geodetic latitude onto
            // the auxiliary sphere.
            var tanU_1 = (1 - f) * Math.Tan(radianLat1);
            var u_1 = Math.Atan(tanU_1);
            var sinU_1 = Math.Sin(u_1);
            var cosU_1 = Math.Cos(u_1);

            var tanU_2 = (1 - f) * Math.Tan(radianLat2);
            var u_2 = Math.Atan(tanU_2);
            var sinU_2 = Math.Sin(u_2);
            var cosU_2 = Math.Cos(u_2);
            var cosLambda = Math.Cos(radianDistanceLongitude);


            var sinLambda = Math.Sin(radianDistanceLongitude);

            // The squared sine of the angular separation σ, built from the reduced latitudes and
            // the longitude difference.
            var sinSquareSigma = (cosU_2 * sinLambda) * (cosU_2 * sinLambda) + (cosU_1 * sinU_2 - sinU_1 * cosU_2 * cosLambda) * (cosU_1 * sinU_2 - sinU_1 * cosU_2 * cosLambda);
            var cosSigma = sinU_1 * sinU_2 + cosU_1 * cosU_2 * cosLambda;
            var tanSigma = Math.Sqrt(sinSquareSigma) / cosSigma;

            var sinAlpha = 0.0;
            if (sinSquareSigma == 0)
            {
                sinAlpha = 0;
            }
            else
            {
                sinAlpha = cosU_1 * cosU_2 * Math.Sin(radianDistanceLongitude) / Math.Sqrt(sinSquareSigma);
            }
            var cos2SigmaM = 0.0;
            // cos²α is zero for a path along the equator. The guard keeps the division on the next
            // line from running in that case.
            if ((Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha))) == 0)
            {
                cos2SigmaM = 0;
            }
            else
            {
                cos2SigmaM = cosSigma - 2 * sinU_1 * sinU_2 / (Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)));
            }
            
            // The squared second-eccentricity term, cos²α (a² − b²) / b², which feeds the series
            // coefficients A and B.
            var u2 = Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)) * (a * a - b * b) / (b * b);

            var A = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
           
            var B = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
            var deltaSigma = B * Math.Sqrt(sinSquareSigma) * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSquareSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
          
            // The geodesic length is s = b·A·(σ − Δσ). Truncation drops the fraction toward zero,
            // so 123.9 m is returned as 123.
            var distance = b * A * (Math.Atan(tanSigma) - deltaSigma);
            return Math.Truncate(distance);
        }

        /// <summary>
        /// Only stores the radius. The visible circle changes at the next left click on open map,
        /// when CreateCircle runs again.
        /// </summary>
        public void Circle_Change_Radius(double radius)
        {
            this.d_circle_R = radius;
        }
        /// <summary>
        /// Builds a 360-point outline around G_Mark using the same degree offset for latitude and
        /// longitude. Because a degree of longitude is shorter on the ground away from the equator,
        /// the outline is narrower east–west.
        /// </summary>
        private GMapPolygon CreateCircle(double radius)
        {
            List<PointLatLng> circle = new List<PointLatLng>();
            radius /= 100000;
            // i steps through 360 points, one degree apart.
            double d2r = Math.PI / 180;
            for (int i = 0; i < 360; i++)
            {
                double theta = d2r * i;
                // The centre is read from G_Mark on each step, so the circle must be rebuilt
                // whenever the cross moves.
                var center = mMainForm.G_Mark.Position;
                // Calculate the new position
                double newLat = center.Lat + Math.Cos(theta) * radius;
                double newLng = center.Lng + Math.Sin(theta) * radius;

                // Create the new point
                PointLatLng p = new PointLatLng(newLat, newLng);

                circle.Add(p);
            }
            GMapPolygon newcircle = new GMapPolygon(circle, "pol");
            newcircle.Stroke = ppen;
            return newcircle;
        }

    }
}
