/*
 * Shows a topmost wait dialog that lists lock records (no, name, ip, time) five rows at a time and
 * polls every half second until their lock files are gone. The constructor copies the records,
 * fills the rows and leaves the timer off, and FormShown stamps startTime and starts it. Each
 * timer_Tick deletes lock files older than a per-record limit measured from startTime, resets
 * records whose file is absent, and closes the form once nothing is pending. After ten seconds of
 * waiting, the hidden CMD button appears; clicking it deletes every remaining file at once and
 * closes the form. The scrollbar sets pt, the first record shown, and dataView redraws from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace _900VB6LIKEMODULES
{
    public class wndDBWait : System.Windows.Forms.Form
    {
        #region  Windows フォーム デザイナで生成されたコード 

        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Button CMD;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.VScrollBar VScroll1;
        internal System.Windows.Forms.Label TLbl5;
        internal System.Windows.Forms.Label TLbl4;
        internal System.Windows.Forms.Label TLbl3;
        internal System.Windows.Forms.Label TLbl2;
        internal System.Windows.Forms.Label TLbl1;
        internal System.Windows.Forms.Label ILbl5;
        internal System.Windows.Forms.Label ILbl4;
        internal System.Windows.Forms.Label ILbl3;
        internal System.Windows.Forms.Label ILbl2;
        internal System.Windows.Forms.Label ILbl1;
        internal System.Windows.Forms.Label CLbl5;
        internal System.Windows.Forms.Label CLbl4;
        internal System.Windows.Forms.Label CLbl3;
        internal System.Windows.Forms.Label CLbl2;
        internal System.Windows.Forms.Label CLbl1;
        internal System.Windows.Forms.Label NLbl5;
        internal System.Windows.Forms.Label NLbl4;
        internal System.Windows.Forms.Label NLbl3;
        internal System.Windows.Forms.Label NLbl2;
        internal System.Windows.Forms.Label NLbl1;

        /// <summary>
        /// Set when the form is first shown; every timeout in timer_Tick is measured from it, not
        /// from each record's own time.
        /// </summary>
        private System.DateTime startTime;

        /// <summary>
        /// Joined directly to each record's filename to form the path that is checked and deleted,
        /// so it must carry any trailing separator itself.
        /// </summary>
        private string dataPath = "";
        /// <summary>
        /// Compared as an integer with each record's no; a match gets the short one-second timeout.
        /// </summary>
        private string cl = "";

        /// <summary>
        /// Index in clw of the record drawn in the first row; set from the scrollbar.
        /// </summary>
        private int pt;

        private _900_VB6Modules v6;
        private _900_VB6Modules.ClientLockRecord[] clw;
        /// <summary>
        /// Count of records displayed and scanned; taken from the caller's argument, not from the
        /// array length.
        /// </summary>
        private int clwSize;
        private System.Random cRandom = new System.Random();

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread between messages.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Number of visible rows; the label sets NLbl1..5, CLbl1..5, ILbl1..5 and TLbl1..5 must
        /// match it.
        /// </summary>
        private const int PTMAX = 5;

        public wndDBWait(string _dataPath,
                  string _cl,
                  _900_VB6Modules.ClientLockRecord[] _clw,
                  int _clwSize,
                  _900_VB6Modules _v6,
                  Color formBackColor,
                  Color lblBackColor,
                  Color lblForeColor,
                  Color guideForeColor)
            : base()
        {

            //この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            v6 = _v6;
            dataPath = _dataPath;
            cl = _cl;

            // Each record passes through v6.clwSet before it is stored, and the loop fills every
            // slot of the new array.
            clw = new _900_VB6Modules.ClientLockRecord[_clw.Length];
            clwSize = 0;
            foreach (_900_VB6Modules.ClientLockRecord _clw_item in _clw)
            {
                clw[clwSize] = v6.clwSet(_clw_item);
                clwSize++;
            }
            // Replaces the loop count, so the caller decides how many of the copied records are
            // shown and polled.
            clwSize = _clwSize;

            this.Cursor = Cursors.WaitCursor;

            this.Icon = null;


            v6.windowSetTabs(this);
            // Uses non-short-circuit & so all three images are checked; button images are set only
            // when every one is present.
            if (v6.NormalImage != null & v6.HoverImage != null & v6.PressedImage != null)
            {
                v6.windowButtonInitialize(this, v6.NormalImage, v6.HoverImage, v6.PressedImage);
            }

            this.Shown += FormShown;
            this.KeyDown += FormKeyDown;
            this.KeyPress += FormKeyPress;

            this.Cursor = Cursors.Default;


            // Lets the form see keys before its controls, which FormKeyPress relies on.
            this.KeyPreview = true;
            this.BackColor = formBackColor;
            this.Label1.BackColor = lblBackColor;
            this.Label1.ForeColor = lblForeColor;
            this.Label2.BackColor = lblBackColor;
            this.Label2.ForeColor = lblForeColor;
            this.Label3.ForeColor = guideForeColor;
            // Copies Label2's colours onto all four labels of each of the PTMAX rows so the rows
            // blend into that panel.
            for (int i = 0; i < PTMAX; ++i)
            {
                NLbl(i + 1).BackColor = Label2.BackColor;
                CLbl(i + 1).BackColor = Label2.BackColor;
                ILbl(i + 1).BackColor = Label2.BackColor;
                TLbl(i + 1).BackColor = Label2.BackColor;
                NLbl(i + 1).ForeColor = Label2.ForeColor;
                CLbl(i + 1).ForeColor = Label2.ForeColor;
                ILbl(i + 1).ForeColor = Label2.ForeColor;
                TLbl(i + 1).ForeColor = Label2.ForeColor;
            }

            // Sets up the scrollbar before the first draw; pt starts at 0 so rows 1 to 5 show the
            // first records.
            dataViewScr();
            pt = 0;
            dataView();
            // Stays hidden until the wait passes ten seconds; see timer_Tick.
            CMD.Visible = false;

            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = 500;
            // Left off here; FormShown starts it so that the clock and the polling begin only once
            // the form is visible.
            timer.Enabled = false;

        }

        private void FormShown(System.Object sender, System.EventArgs e)
        {

            startTime = System.DateTime.Now;

            // Paints the form before polling starts.
            this.Refresh();

            timer.Enabled = true;
        }

        private void dataViewScr()
        {
            // Scrolling is needed only past five records. With LargeChange 5, the highest value a
            // user can reach is Maximum - LargeChange + 1, so for 8 records (Maximum 7) pt stops
            // at 3 and the rows show records 3 through 7.
            if (clwSize > PTMAX)
            {
                VScroll1.Minimum = 0;
                VScroll1.Maximum = clwSize - 1;
                VScroll1.SmallChange = 1;
                VScroll1.LargeChange = PTMAX;
                VScroll1.Visible = true;
            }
            else
            {
                VScroll1.Visible = false;
            }
        }

        private void dataView()
        {
            try
            {
                for (int ctr = 0; ctr < PTMAX; ++ctr)
                {
                    // Rows past clwSize are blanked rather than left with old text, which matters
                    // when scrolling or when fewer than five records exist.
                    int tp = pt + ctr;
                    if (tp < clwSize)
                    {
                        NLbl(ctr + 1).Text = clw[tp].no;
                        CLbl(ctr + 1).Text = v6.prnLeftStr(v6.vbStrNarrow(clw[tp].name), 11);
                        ILbl(ctr + 1).Text = v6.prnLeftStr(v6.vbStrNarrow(clw[tp].ip), 19);
                        // The time is cut with rightStr 17 and then leftStr 14, the same width as
                        // the 14-character design-time placeholder.
                        TLbl(ctr + 1).Text = v6.leftStr(v6.rightStr(clw[tp].time, 17), 14);
                    }
                    else
                    {
                        NLbl(ctr + 1).Text = "";
                        CLbl(ctr + 1).Text = "";
                        ILbl(ctr + 1).Text = "";
                        TLbl(ctr + 1).Text = "";
                    }
                }
            }
            catch (Exception e)
            {
                // 放置
            }
        }

        /// <summary>
        /// Finds the label by its Name in the form's Controls, so index must be 1..PTMAX; any other
        /// value gives null.
        /// </summary>
        private Label NLbl(int index)
        {
            return (System.Windows.Forms.Label)this.Controls["NLbl" + index.ToString()];
        }

        private Label CLbl(int index)
        {
            return (System.Windows.Forms.Label)this.Controls["CLbl" + index.ToString()];
        }

        private Label ILbl(int index)
        {
            return (System.Windows.Forms.Label)this.Controls["ILbl" + index.ToString()];
        }

        private Label TLbl(int index)
        {
            return (System.Windows.Forms.Label)this.Controls["TLbl" + index.ToString()];
        }

        // Windows フォーム デザイナで必要です。
        private System.ComponentModel.IContainer components;

        //メモ : 以下のプロシージャは、Windows フォーム デザイナで必要です。
        //Windows フォーム デザイナを使用して変更できます。  
        //コード エディタは使用しないでください。
        [System.Diagnostics.DebuggerStepThrough()]
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label3 = new System.Windows.Forms.Label();
            CMD = new System.Windows.Forms.Button();
            Label1 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            VScroll1 = new System.Windows.Forms.VScrollBar();
            TLbl5 = new System.Windows.Forms.Label();
            TLbl4 = new System.Windows.Forms.Label();
            TLbl3 = new System.Windows.Forms.Label();
            TLbl2 = new System.Windows.Forms.Label();
            TLbl1 = new System.Windows.Forms.Label();
            ILbl5 = new System.Windows.Forms.Label();
            ILbl4 = new System.Windows.Forms.Label();
            ILbl3 = new System.Windows.Forms.Label();
            ILbl2 = new System.Windows.Forms.Label();
            ILbl1 = new System.Windows.Forms.Label();
            CLbl5 = new System.Windows.Forms.Label();
            CLbl4 = new System.Windows.Forms.Label();
            CLbl3 = new System.Windows.Forms.Label();
            CLbl2 = new System.Windows.Forms.Label();
            CLbl1 = new System.Windows.Forms.Label();
            NLbl5 = new System.Windows.Forms.Label();
            NLbl4 = new System.Windows.Forms.Label();
            NLbl3 = new System.Windows.Forms.Label();
            NLbl2 = new System.Windows.Forms.Label();
            NLbl1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label3
            // 
            Label3.BackColor = System.Drawing.Color.Transparent;
            Label3.Font = new System.Drawing.Font("ＭＳ ゴシック", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label3.ForeColor = System.Drawing.Color.SeaGreen;
            Label3.Location = new System.Drawing.Point(217, 9);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(284, 32);
            Label3.TabIndex = 27;
            Label3.Text = "処理中。しばらくお待ちください。";
            Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CMD
            // 
            CMD.Font = new System.Drawing.Font("MS UI Gothic", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CMD.Location = new System.Drawing.Point(303, 162);
            CMD.Name = "CMD";
            CMD.Size = new System.Drawing.Size(198, 29);
            CMD.TabIndex = 26;
            CMD.Text = "  強制的に処理を続ける";
            CMD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CMD.UseVisualStyleBackColor = true;
            CMD.Click += CMD_Click;
            // 
            // Label1
            // 
            Label1.BackColor = System.Drawing.Color.Honeydew;
            Label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label1.ForeColor = System.Drawing.Color.SeaGreen;
            Label1.Location = new System.Drawing.Point(12, 9);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(199, 32);
            Label1.TabIndex = 25;
            Label1.Text = "ＤＢ排他Wait・・・";
            Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label2
            // 
            Label2.BackColor = System.Drawing.Color.Honeydew;
            Label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label2.ForeColor = System.Drawing.Color.SeaGreen;
            Label2.Location = new System.Drawing.Point(12, 44);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(475, 116);
            Label2.TabIndex = 28;
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VScroll1
            // 
            VScroll1.Location = new System.Drawing.Point(481, 44);
            VScroll1.Name = "VScroll1";
            VScroll1.Size = new System.Drawing.Size(20, 115);
            VScroll1.TabIndex = 29;
            VScroll1.ValueChanged += VScroll1_ValueChanged;
            // 
            // TLbl5
            // 
            TLbl5.BackColor = System.Drawing.Color.Honeydew;
            TLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            TLbl5.Location = new System.Drawing.Point(346, 138);
            TLbl5.Name = "TLbl5";
            TLbl5.Size = new System.Drawing.Size(140, 20);
            TLbl5.TabIndex = 49;
            TLbl5.Text = "99/99/99 99:99";
            // 
            // TLbl4
            // 
            TLbl4.BackColor = System.Drawing.Color.Honeydew;
            TLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            TLbl4.Location = new System.Drawing.Point(346, 116);
            TLbl4.Name = "TLbl4";
            TLbl4.Size = new System.Drawing.Size(140, 20);
            TLbl4.TabIndex = 48;
            TLbl4.Text = "99/99/99 99:99";
            // 
            // TLbl3
            // 
            TLbl3.BackColor = System.Drawing.Color.Honeydew;
            TLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            TLbl3.Location = new System.Drawing.Point(346, 94);
            TLbl3.Name = "TLbl3";
            TLbl3.Size = new System.Drawing.Size(140, 20);
            TLbl3.TabIndex = 47;
            TLbl3.Text = "99/99/99 99:99";
            // 
            // TLbl2
            // 
            TLbl2.BackColor = System.Drawing.Color.Honeydew;
            TLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            TLbl2.Location = new System.Drawing.Point(346, 72);
            TLbl2.Name = "TLbl2";
            TLbl2.Size = new System.Drawing.Size(140, 20);
            TLbl2.TabIndex = 46;
            TLbl2.Text = "99/99/99 99:99";
            // 
            // TLbl1
            // 
            TLbl1.BackColor = System.Drawing.Color.Honeydew;
            TLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            TLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            TLbl1.Location = new System.Drawing.Point(346, 50);
            TLbl1.Name = "TLbl1";
            TLbl1.Size = new System.Drawing.Size(140, 20);
            TLbl1.TabIndex = 45;
            TLbl1.Text = "99/99/99 99:99";
            // 
            // ILbl5
            // 
            ILbl5.BackColor = System.Drawing.Color.Honeydew;
            ILbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ILbl5.ForeColor = System.Drawing.Color.SeaGreen;
            ILbl5.Location = new System.Drawing.Point(161, 138);
            ILbl5.Name = "ILbl5";
            ILbl5.Size = new System.Drawing.Size(189, 20);
            ILbl5.TabIndex = 44;
            ILbl5.Text = "12345678912345678900";
            // 
            // ILbl4
            // 
            ILbl4.BackColor = System.Drawing.Color.Honeydew;
            ILbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ILbl4.ForeColor = System.Drawing.Color.SeaGreen;
            ILbl4.Location = new System.Drawing.Point(161, 116);
            ILbl4.Name = "ILbl4";
            ILbl4.Size = new System.Drawing.Size(189, 20);
            ILbl4.TabIndex = 43;
            ILbl4.Text = "12345678912345678900";
            // 
            // ILbl3
            // 
            ILbl3.BackColor = System.Drawing.Color.Honeydew;
            ILbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ILbl3.ForeColor = System.Drawing.Color.SeaGreen;
            ILbl3.Location = new System.Drawing.Point(161, 94);
            ILbl3.Name = "ILbl3";
            ILbl3.Size = new System.Drawing.Size(189, 20);
            ILbl3.TabIndex = 42;
            ILbl3.Text = "12345678912345678900";
            // 
            // ILbl2
            // 
            ILbl2.BackColor = System.Drawing.Color.Honeydew;
            ILbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ILbl2.ForeColor = System.Drawing.Color.SeaGreen;
            ILbl2.Location = new System.Drawing.Point(161, 72);
            ILbl2.Name = "ILbl2";
            ILbl2.Size = new System.Drawing.Size(189, 20);
            ILbl2.TabIndex = 41;
            ILbl2.Text = "12345678912345678900";
            // 
            // ILbl1
            // 
            ILbl1.BackColor = System.Drawing.Color.Honeydew;
            ILbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ILbl1.ForeColor = System.Drawing.Color.SeaGreen;
            ILbl1.Location = new System.Drawing.Point(161, 50);
            ILbl1.Name = "ILbl1";
            ILbl1.Size = new System.Drawing.Size(189, 20);
            ILbl1.TabIndex = 40;
            ILbl1.Text = "12345678912345678900";
            // 
            // CLbl5
            // 
            CLbl5.BackColor = System.Drawing.Color.Honeydew;
            CLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            CLbl5.Location = new System.Drawing.Point(54, 138);
            CLbl5.Name = "CLbl5";
            CLbl5.Size = new System.Drawing.Size(114, 20);
            CLbl5.TabIndex = 39;
            CLbl5.Text = "CLIENT XXXX";
            // 
            // CLbl4
            // 
            CLbl4.BackColor = System.Drawing.Color.Honeydew;
            CLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            CLbl4.Location = new System.Drawing.Point(54, 116);
            CLbl4.Name = "CLbl4";
            CLbl4.Size = new System.Drawing.Size(114, 20);
            CLbl4.TabIndex = 38;
            CLbl4.Text = "CLIENT XXXX";
            // 
            // CLbl3
            // 
            CLbl3.BackColor = System.Drawing.Color.Honeydew;
            CLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            CLbl3.Location = new System.Drawing.Point(54, 94);
            CLbl3.Name = "CLbl3";
            CLbl3.Size = new System.Drawing.Size(114, 20);
            CLbl3.TabIndex = 37;
            CLbl3.Text = "CLIENT XXXX";
            // 
            // CLbl2
            // 
            CLbl2.BackColor = System.Drawing.Color.Honeydew;
            CLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            CLbl2.Location = new System.Drawing.Point(54, 72);
            CLbl2.Name = "CLbl2";
            CLbl2.Size = new System.Drawing.Size(114, 20);
            CLbl2.TabIndex = 36;
            CLbl2.Text = "CLIENT XXXX";
            // 
            // CLbl1
            // 
            CLbl1.BackColor = System.Drawing.Color.Honeydew;
            CLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            CLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            CLbl1.Location = new System.Drawing.Point(54, 50);
            CLbl1.Name = "CLbl1";
            CLbl1.Size = new System.Drawing.Size(114, 20);
            CLbl1.TabIndex = 35;
            CLbl1.Text = "CLIENT XXXX";
            // 
            // NLbl5
            // 
            NLbl5.BackColor = System.Drawing.Color.Honeydew;
            NLbl5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            NLbl5.ForeColor = System.Drawing.Color.SeaGreen;
            NLbl5.Location = new System.Drawing.Point(18, 138);
            NLbl5.Name = "NLbl5";
            NLbl5.Size = new System.Drawing.Size(36, 20);
            NLbl5.TabIndex = 34;
            NLbl5.Text = "000";
            // 
            // NLbl4
            // 
            NLbl4.BackColor = System.Drawing.Color.Honeydew;
            NLbl4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            NLbl4.ForeColor = System.Drawing.Color.SeaGreen;
            NLbl4.Location = new System.Drawing.Point(18, 116);
            NLbl4.Name = "NLbl4";
            NLbl4.Size = new System.Drawing.Size(36, 20);
            NLbl4.TabIndex = 33;
            NLbl4.Text = "000";
            // 
            // NLbl3
            // 
            NLbl3.BackColor = System.Drawing.Color.Honeydew;
            NLbl3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            NLbl3.ForeColor = System.Drawing.Color.SeaGreen;
            NLbl3.Location = new System.Drawing.Point(18, 94);
            NLbl3.Name = "NLbl3";
            NLbl3.Size = new System.Drawing.Size(36, 20);
            NLbl3.TabIndex = 32;
            NLbl3.Text = "000";
            // 
            // NLbl2
            // 
            NLbl2.BackColor = System.Drawing.Color.Honeydew;
            NLbl2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            NLbl2.ForeColor = System.Drawing.Color.SeaGreen;
            NLbl2.Location = new System.Drawing.Point(18, 72);
            NLbl2.Name = "NLbl2";
            NLbl2.Size = new System.Drawing.Size(36, 20);
            NLbl2.TabIndex = 31;
            NLbl2.Text = "000";
            // 
            // NLbl1
            // 
            NLbl1.BackColor = System.Drawing.Color.Honeydew;
            NLbl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            NLbl1.ForeColor = System.Drawing.Color.SeaGreen;
            NLbl1.Location = new System.Drawing.Point(18, 50);
            NLbl1.Name = "NLbl1";
            NLbl1.Size = new System.Drawing.Size(36, 20);
            NLbl1.TabIndex = 30;
            NLbl1.Text = "000";
            // 
            // wndDBWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.MintCream;
            ClientSize = new System.Drawing.Size(506, 197);
            ControlBox = false;
            Controls.Add(VScroll1);
            Controls.Add(TLbl5);
            Controls.Add(TLbl4);
            Controls.Add(TLbl3);
            Controls.Add(TLbl2);
            Controls.Add(TLbl1);
            Controls.Add(ILbl5);
            Controls.Add(ILbl4);
            Controls.Add(ILbl3);
            Controls.Add(ILbl2);
            Controls.Add(ILbl1);
            Controls.Add(CLbl5);
            Controls.Add(CLbl4);
            Controls.Add(CLbl3);
            Controls.Add(CLbl2);
            Controls.Add(CLbl1);
            Controls.Add(NLbl5);
            Controls.Add(NLbl4);
            Controls.Add(NLbl3);
            Controls.Add(NLbl2);
            Controls.Add(NLbl1);
            Controls.Add(Label2);
            Controls.Add(Label3);
            Controls.Add(CMD);
            Controls.Add(Label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "wndDBWait";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion


        private delegate void cmdVisibleDelegate();

        private void cmdVisible()
        {
            try
            {
                // Runs cmdVisibleProc through Invoke on the form's thread; any exception, such as
                // the form already being gone, is ignored.
                this.Invoke(new cmdVisibleDelegate(this.cmdVisibleProc));
            }
            catch (Exception ex)
            {
                // 放置
            }
        }

        private void cmdVisibleProc()
        {
            try
            {
                CMD.Visible = true;
                // Gives the button focus as soon as it appears.
                CMD.Focus();
            }
            catch (Exception e)
            {
                // 放置
            }
        }

        private void FormKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    break;
                case Keys.Escape:
                    break;
                case Keys.Next:
                case Keys.Prior:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                    break;
            }
        }

        private void FormKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter, Escape and Tab are marked handled in the form's key preview so they go no
            // further.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\x1b')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\t')
            {
                e.Handled = true;
            }
        }

        private void CMD_Click(System.Object sender, System.EventArgs e)
        {
            Button b = (Button)sender;
            // Ignores clicks while the button is still hidden.
            if (!b.Visible)
                return;

            // Stops polling before the records are cleared so no later tick runs against them.
            timer.Enabled = false;

            // Deletes every existing lock file regardless of age or owner, resets each record, and
            // then closes the form.
            for (int i = 0; i < clwSize; ++i)
            {
                if (clw[i].filename.Length > 0 && v6.lenDir(dataPath + clw[i].filename))
                {
                    v6.DeleteFileOrFolder(dataPath + clw[i].filename);
                }
                clw[i] = v6.clwInit();
            }


            this.Close();
            this.Dispose();
        }


        private void VScroll1_ValueChanged(System.Object sender, System.EventArgs e)
        {
            // The scrollbar value is the index of the first record shown.
            pt = VScroll1.Value;
            dataView();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer t = (System.Windows.Forms.Timer)sender;
            // The timer is stopped on entry and restarted only while some lock is still pending,
            // so polling ends by itself.
            t.Enabled = false;
            int termCount = 0;
            System.DateTime endTime;
            endTime = System.DateTime.Now;
            try
            {
                // Timeouts are in seconds: 1 for the record whose no matches cl, otherwise 30 plus
                // Next(30), which gives 30 to 59 and is drawn again on every tick.
                int pt2 = 30;
                int pt1Sec = 1;
                int ptSec = 1;

                for (int i = 0; i < clwSize; ++i)
                {
                    // Records whose filename is empty, or whose file check fails, are reset
                    // without deleting anything.
                    if (clw[i].filename.Length > 0 && v6.lenDir(dataPath + clw[i].filename))
                    {
                        int wclw = v6.intValue(clw[i].no);
                        int wcl = v6.intValue(cl);
                        if (wclw == wcl)
                        {
                            ptSec = pt1Sec;
                        }
                        else
                        {
                            ptSec = pt2 + cRandom.Next(30);
                        }
                        // Abs turns startTime minus now into elapsed seconds. For example, at 12 s
                        // the matching record (limit 1) has its file deleted, while another record
                        // with limit 45 is still counted in termCount.
                        if (System.Math.Abs(startTime.Subtract(endTime).TotalSeconds) < ptSec)
                        {
                            termCount++;
                        }
                        else
                        {
                            v6.DeleteFileOrFolder(dataPath + clw[i].filename);
                            clw[i] = v6.clwInit();
                        }
                    }
                    else
                    {
                        clw[i] = v6.clwInit();
                    }
                }
            }
            catch (Exception e2)
            {
                // 放置
            }
            // Any pending record keeps the dialog open; after more than 10 seconds the force
            // button is also shown.
            if (termCount > 0)
            {
                try
                {
                    if (System.Math.Abs(startTime.Subtract(endTime).TotalSeconds) > 10)
                    {
                        cmdVisible();
                    }
                }
                catch (Exception e3)
                {
                    // 放置
                }
                t.Enabled = true;
            }
            else
            {
                // With nothing pending, queued messages are processed and then the form closes.
                Application.DoEvents();
                Close();
            }
        }
    }
}
