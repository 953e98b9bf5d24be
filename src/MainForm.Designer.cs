namespace MapMarkerver3
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gMapControl1 = new GMap.NET.WindowsForms.GMapControl();
            this.CB_TYPE = new System.Windows.Forms.ComboBox();
            this.T1_ED_COL3 = new System.Windows.Forms.TextBox();
            this.T2_ED_COL4 = new System.Windows.Forms.TextBox();
            this.T3_ED_COL7 = new System.Windows.Forms.TextBox();
            this.T4_ED_GPS = new System.Windows.Forms.TextBox();
            this.NUD_RADIUS = new System.Windows.Forms.NumericUpDown();
            this.BT_ADD = new System.Windows.Forms.Button();
            this.BT_INSERT = new System.Windows.Forms.Button();
            this.BT_UP = new System.Windows.Forms.Button();
            this.BT_DOWN = new System.Windows.Forms.Button();
            this.BT_CLEAR = new System.Windows.Forms.Button();
            this.List_View = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_RADIUS)).BeginInit();
            this.SuspendLayout();
            // 
            // gMapControl1
            // 
            this.gMapControl1.Location = new System.Drawing.Point(0, 0);
            this.gMapControl1.Name = "gMapControl1";
            this.gMapControl1.Size = new System.Drawing.Size(700, 700);
            this.gMapControl1.OnMarkerEnter += new System.Action<GMap.NET.WindowsForms.GMapMarker>(this.gMapControl1_OnMarkerEnter);
            this.gMapControl1.OnMarkerLeave += new System.Action<GMap.NET.WindowsForms.GMapMarker>(this.gMapControl1_OnMarkerLeave);
            this.gMapControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gMapControl1_MouseClick);
            this.gMapControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gMapControl1_MouseMove);
            this.gMapControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gMapControl1_MouseUp);
            // 
            // CB_TYPE
            // 
            this.CB_TYPE.Items.AddRange(new object[] { "교차로", "ITAL", "300", "200", "150", "100", "50" });
            this.CB_TYPE.Location = new System.Drawing.Point(710, 10);
            this.CB_TYPE.Name = "CB_TYPE";
            this.CB_TYPE.Size = new System.Drawing.Size(90, 21);
            this.CB_TYPE.Text = "교차로";
            // 
            // T1_ED_COL3
            // 
            this.T1_ED_COL3.Location = new System.Drawing.Point(810, 10);
            this.T1_ED_COL3.Name = "T1_ED_COL3";
            this.T1_ED_COL3.Size = new System.Drawing.Size(120, 21);
            // 
            // T2_ED_COL4
            // 
            this.T2_ED_COL4.Location = new System.Drawing.Point(940, 10);
            this.T2_ED_COL4.Name = "T2_ED_COL4";
            this.T2_ED_COL4.Size = new System.Drawing.Size(120, 21);
            // 
            // T3_ED_COL7
            // 
            this.T3_ED_COL7.Location = new System.Drawing.Point(1070, 10);
            this.T3_ED_COL7.Name = "T3_ED_COL7";
            this.T3_ED_COL7.Size = new System.Drawing.Size(120, 21);
            // 
            // T4_ED_GPS
            // 
            this.T4_ED_GPS.Location = new System.Drawing.Point(710, 40);
            this.T4_ED_GPS.Name = "T4_ED_GPS";
            this.T4_ED_GPS.Size = new System.Drawing.Size(280, 21);
            // 
            // NUD_RADIUS
            // 
            this.NUD_RADIUS.Location = new System.Drawing.Point(1000, 40);
            this.NUD_RADIUS.Name = "NUD_RADIUS";
            this.NUD_RADIUS.Size = new System.Drawing.Size(60, 21);
            this.NUD_RADIUS.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.NUD_RADIUS.ValueChanged += new System.EventHandler(this.NUD_RADIUS_ValueChanged);
            // 
            // BT_ADD
            // 
            this.BT_ADD.Location = new System.Drawing.Point(710, 70);
            this.BT_ADD.Name = "BT_ADD";
            this.BT_ADD.Size = new System.Drawing.Size(90, 23);
            this.BT_ADD.Text = "추가";
            this.BT_ADD.Click += new System.EventHandler(this.BT_ADD_Click);
            // 
            // BT_INSERT
            // 
            this.BT_INSERT.Location = new System.Drawing.Point(806, 70);
            this.BT_INSERT.Name = "BT_INSERT";
            this.BT_INSERT.Size = new System.Drawing.Size(90, 23);
            this.BT_INSERT.Text = "삽입";
            this.BT_INSERT.Click += new System.EventHandler(this.BT_INSERT_Click);
            // 
            // BT_UP
            // 
            this.BT_UP.Location = new System.Drawing.Point(902, 70);
            this.BT_UP.Name = "BT_UP";
            this.BT_UP.Size = new System.Drawing.Size(90, 23);
            this.BT_UP.Text = "위로";
            this.BT_UP.Click += new System.EventHandler(this.BT_UP_Click);
            // 
            // BT_DOWN
            // 
            this.BT_DOWN.Location = new System.Drawing.Point(998, 70);
            this.BT_DOWN.Name = "BT_DOWN";
            this.BT_DOWN.Size = new System.Drawing.Size(90, 23);
            this.BT_DOWN.Text = "아래로";
            this.BT_DOWN.Click += new System.EventHandler(this.BT_DOWN_Click);
            // 
            // BT_CLEAR
            // 
            this.BT_CLEAR.Location = new System.Drawing.Point(1094, 70);
            this.BT_CLEAR.Name = "BT_CLEAR";
            this.BT_CLEAR.Size = new System.Drawing.Size(90, 23);
            this.BT_CLEAR.Text = "초기화";
            this.BT_CLEAR.Click += new System.EventHandler(this.BT_CLEAR_Click);
            // 
            // List_View
            // 
            this.List_View.Columns.Add("번호", 40);
            this.List_View.Columns.Add("거리", 50);
            this.List_View.Columns.Add("종류", 50);
            this.List_View.Columns.Add("내용1", 80);
            this.List_View.Columns.Add("내용2", 80);
            this.List_View.Columns.Add("위도", 70);
            this.List_View.Columns.Add("경도", 70);
            this.List_View.Columns.Add("내용3", 50);
            this.List_View.FullRowSelect = true;
            this.List_View.HideSelection = false;
            this.List_View.Location = new System.Drawing.Point(710, 100);
            this.List_View.MultiSelect = false;
            this.List_View.Name = "List_View";
            this.List_View.Size = new System.Drawing.Size(480, 590);
            this.List_View.View = System.Windows.Forms.View.Details;
            this.List_View.SelectedIndexChanged += new System.EventHandler(this.List_View_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.gMapControl1);
            this.Controls.Add(this.CB_TYPE);
            this.Controls.Add(this.T1_ED_COL3);
            this.Controls.Add(this.T2_ED_COL4);
            this.Controls.Add(this.T3_ED_COL7);
            this.Controls.Add(this.T4_ED_GPS);
            this.Controls.Add(this.NUD_RADIUS);
            this.Controls.Add(this.BT_ADD);
            this.Controls.Add(this.BT_INSERT);
            this.Controls.Add(this.BT_UP);
            this.Controls.Add(this.BT_DOWN);
            this.Controls.Add(this.BT_CLEAR);
            this.Controls.Add(this.List_View);
            this.Name = "MainForm";
            this.Text = "MapMarkerver3";
            ((System.ComponentModel.ISupportInitialize)(this.NUD_RADIUS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public GMap.NET.WindowsForms.GMapControl gMapControl1;
        public System.Windows.Forms.ComboBox CB_TYPE;
        public System.Windows.Forms.TextBox T1_ED_COL3;
        public System.Windows.Forms.TextBox T2_ED_COL4;
        public System.Windows.Forms.TextBox T3_ED_COL7;
        public System.Windows.Forms.TextBox T4_ED_GPS;
        public System.Windows.Forms.NumericUpDown NUD_RADIUS;
        public System.Windows.Forms.Button BT_ADD;
        public System.Windows.Forms.Button BT_INSERT;
        public System.Windows.Forms.Button BT_UP;
        public System.Windows.Forms.Button BT_DOWN;
        public System.Windows.Forms.Button BT_CLEAR;
        public System.Windows.Forms.ListView List_View;
    }
}
