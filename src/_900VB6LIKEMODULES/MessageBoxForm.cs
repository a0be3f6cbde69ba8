/*
 * Shows a modal message dialog built from a message string and a bit-flag mode. The constructor
 * turns the mode into a button layout (OK, Yes/No or Yes/No/Cancel), a focus choice and an
 * optional icon. It then splits the message into one auto-sized label per line and sizes the form
 * and the three designer buttons from the widest line and the line count. The click handlers and
 * the F7/F9/Return/Escape keys all read buttonMode to choose a DialogResult before closing.
 * FormShown runs after the constructor and reapplies focus from buttonActivate. The colour and
 * font fields are read only inside the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class MessageBoxForm : System.Windows.Forms.Form
    {
        //フォームの基本色
        private System.Drawing.Color _backColor = System.Drawing.SystemColors.Control;

        /// <summary>
        /// The constructor copies this value to the form's BackColor.
        /// </summary>
        public System.Drawing.Color FormBackColor
        {
            set { this._backColor = value; }
            get { return this._backColor; }
        }

        private System.Drawing.Color _foreColor = System.Drawing.Color.Black;

        public System.Drawing.Color FormForeColor
        {
            set { this._foreColor = value; }
            get { return this._foreColor; }
        }

        //ヘッダーの基本色
        private System.Drawing.Color _headerBackColor = System.Drawing.Color.RoyalBlue;

        public System.Drawing.Color HeaderBackColor
        {
            set { this._headerBackColor = value; }
            get { return this._headerBackColor; }
        }

        private System.Drawing.Color _headerForeColor = System.Drawing.Color.White;

        public System.Drawing.Color HeaderForeColor
        {
            set { this._headerForeColor = value; }
            get { return this._headerForeColor; }
        }

        //メッセージのフォント
        private string _fontName = System.Windows.Forms.Control.DefaultFont.Name;

        public string FontName
        {
            set { this._fontName = value; }
            get { return this._fontName; }
        }
        

        /// <summary>
        /// 0 = OK only, 1 = Yes/No, 2 = Yes/No/Cancel. It is set from the mode flags and read by
        /// the button and key handlers to choose the DialogResult.
        /// </summary>
        private int buttonMode;
        /// <summary>
        /// Selects the button FormShown focuses. 0 is the first button, 1 the second (Yes/No with
        /// SecondButtonEnable), 2 the third (Yes/No/Cancel with SecondButtonEnable).
        /// </summary>
        private int buttonActivate;

        private string StrOK = "";
        private string StrCancel = "";
        private string StrYes = "";
        private string StrNo = "";
        /// <summary>
        /// -1 means no icon; 0 to 3 picks one of the four info images. Any value of 0 or more also
        /// shifts the message text right to make room for MarkImg.
        /// </summary>
        private int marking = -1;

        /// <summary>
        /// Holds one label per message line, filled from index 0. lbl[0] is later used as the left
        /// edge for the width calculation.
        /// </summary>
        private Label[] lbl = new Label[1000];

        private _900_VB6Modules v6 = new _900_VB6Modules();

        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.Label TitleHeaderLbl;

        internal System.Windows.Forms.PictureBox MarkImg;

        internal System.Windows.Forms.Button Button1;

        internal System.Windows.Forms.Button Button2;

        internal System.Windows.Forms.Button Button3;

        public MessageBoxForm(string msg, int mode, bool topmost, string wndName,Image _Ba, Image _Bb, Image _Bc, Image _info1, Image _info2, Image _info3, Image _info4)
        {
            this.InitializeComponent();
            
            //フォーム表示色を変更(ボタン色以外)
            this.BackColor = this._backColor;
            
            this.TopMost = topmost;
            
            //メッセージボタンの数
            this.buttonMode = 0;

            //フォーカスの位置
            this.buttonActivate = 0;

            // The tests run in order and the first full match wins. A mode whose bits pass both
            // the YesNo and the YesNoCancel test gets the two-button layout.
            if ((mode & _900_VB6Modules.YesNo) == _900_VB6Modules.YesNo)
            {
                //Yes No 
                this.buttonMode = 1;

                if ((mode & _900_VB6Modules.SecondButtonEnable) == _900_VB6Modules.SecondButtonEnable)
                {
                    this.buttonActivate = 1;//no
                }
            }
            else if ((mode & _900_VB6Modules.YesNoCancel) == _900_VB6Modules.YesNoCancel)
            {
                //Yes No Cancel
                this.buttonMode = 2;

                if ((mode & _900_VB6Modules.SecondButtonEnable) == _900_VB6Modules.SecondButtonEnable)
                {
                    this.buttonActivate = 2;//Cancel
                }
            }
            else
            {
                //OK
            }

            this.marking = -1;
            // Only one icon is kept. Information wins over Critical, then Question, then
            // Exclamation.
            if ((mode & _900_VB6Modules.Information) == _900_VB6Modules.Information)
            {
                this.marking = 0;
            }
            else if ((mode & _900_VB6Modules.Critical) == _900_VB6Modules.Critical)
            {
                this.marking = 1;
            }
            else if ((mode & _900_VB6Modules.Question) == _900_VB6Modules.Question)
            {
                this.marking = 2;
            }
            else if ((mode & _900_VB6Modules.Exclamation) == _900_VB6Modules.Exclamation)
            {
                this.marking = 3;
            }
            else
            {
                //ノーマルメッセージ
                this.marking = -1;
            }


            // Any exception in the layout below is caught and discarded. The constructor still
            // returns, and the form keeps whatever was set before the failure.
            try
            {
                this.Cursor = Cursors.WaitCursor;


                this.Icon = null;


                this.v6.windowSetTabs(this);


                //フォーム表示
                //*********************************** マーク
                switch (this.marking)
                {
                    case 0:
                        this.MarkImg.Image = _info1;
                        this.MarkImg.Visible = true;
                        break;
                    case 1:
                        this.MarkImg.Image = _info2;
                        this.MarkImg.Visible = true;
                        break;
                    case 2:
                        this.MarkImg.Image = _info3;
                        this.MarkImg.Visible = true;
                        break;
                    case 3:
                        this.MarkImg.Image = _info4;
                        this.MarkImg.Visible = true;
                        break;
                    default:
                        this.MarkImg.Visible = false;
                        break;
                }
                //*********************************** メッセージ

                int k = 0;
                // Splits msg on '\n' and drops every '\r', so "\r\n" and "\n" both end a line. k
                // indexes the line being filled. For example, "A\r\nB\n" leaves st = {"A","B",""}
                // with k = 2.
                string[] st = new string[1000];
                st[k] = "";
                for (int i = 0; i < msg.Length; i++)
                {
                    string s = msg.Substring(i, 1);
                    if (s.Equals("\n"))
                    {
                        k++;
                        st[k] = "";
                    }
                    else if (s.Equals("\r"))
                    {
                    }
                    else
                    {
                        st[k] = st[k] + s;
                    }
                }
                // Turns k into a line count. The last line counts only if it has text or is the
                // only line. "A\r\nB\n" keeps k = 2, since the trailing empty line is dropped. An
                // empty msg gives k = 1 and one empty label.
                if (st[k].Length > 0 || k == 0)
                {
                    k++;
                }
                int max = 0;
                //メッセージ表示領域の行数
                for (int i = 0; i < k; i++)
                {
                    this.lbl[i] = new Label();
                    this.Controls.Add(this.lbl[i]);
                    this.lbl[i].Name = "Lbl" + i.ToString();
                    this.lbl[i].Text = st[i];
                    this.lbl[i].Font = new Font(_fontName, 14, System.Drawing.FontStyle.Bold);
                    if (this.marking >= 0)
                    {
                        // Lines start at y = 60 and are 24 px apart. With an icon, text starts at
                        // x = 114, just right of MarkImg (x 24 + width 90). Without one it starts
                        // at x = 54.
                        this.lbl[i].Location = new System.Drawing.Point(114, (60 + (i * 24)));
                    }
                    else
                    {
                        this.lbl[i].Location = new System.Drawing.Point(54, (60 + (i * 24)));
                    }
                    this.lbl[i].BackColor = System.Drawing.Color.Transparent;
                    this.lbl[i].ForeColor = _foreColor;
                    this.lbl[i].AutoSize = true;



                    // AutoSize is set before Width is read, so max ends up as the widest line's
                    // width.
                    if (max < this.lbl[i].Width)
                    {
                        max = this.lbl[i].Width;
                    }
                }

                //フォームサイズの調整
                      
                if(k < 3)
                {
                    // One or two lines use a fixed 218. Longer messages use 146 plus 24 per line,
                    // e.g. 3 lines → 218 and 5 lines → 266.
                    this.Height = 218;
                }
                else
                {
                    this.Height = 146 + k * 24;
                }


                // Adds a 100 px margin to the text's left edge plus the widest line. With an icon
                // and a widest line of 300, Width = 100 + 114 + 300 = 514. The designer
                // MinimumSize raises any result under 488 to 488.
                this.Width = 100 + this.lbl[0].Left + max;


                //タイトルヘッド背景
                this.TitleHeaderLbl.BackColor = this._headerBackColor;
                this.TitleHeaderLbl.ForeColor = this._headerForeColor;
                this.TitleHeaderLbl.Font = new Font(_fontName, 12, System.Drawing.FontStyle.Bold);
                this.TitleHeaderLbl.Text = wndName;


                //*********************************** ボタン

                for (int i = 0; i < 3; i++)
                {
                    // Buttons are found by their control names, so the designer names Button1 to
                    // Button3 must stay. Each button sits 40 px above the form's bottom edge.
                    this.Controls["Button" + (i + 1)].Top = this.Height - 40;
                    this.Controls["Button" + (i + 1)].Height = 29;
                    this.Controls["Button" + (i + 1)].Width = 130;

                }
                this.StrOK = "OK";
                this.StrCancel = "Cancel";
                this.StrYes = "F7:Yes";
                this.StrNo = "F9:No";
                // When the current culture is "ja-JP" or "ja", the captions switch to Japanese.
                // The F7/F9 prefixes match the keys FormKeyDown handles.
                if(System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("ja-JP") ||
                    System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("ja"))
                {
                    this.StrOK = "ＯＫ";
                    this.StrCancel = "ｷｬﾝｾﾙ";
                    this.StrYes = "F7:はい";
                    this.StrNo = "F9:いいえ";
                }

                switch (this.buttonMode)
                {
                    case 0:	//	OK
                        this.Button1.Text = this.StrOK;
                        // Centred on the form. With Width 514 and a 130 px button, Left = 257 − 65
                        // = 192.
                        this.Button1.Left = this.Width / 2 - this.Button1.Width / 2;
                        this.Button1.Visible = true;
                        this.Button2.Visible = false;
                        this.Button3.Visible = false;

                        this.ActiveControl = this.Button1;
                        break;
                    case 1:	//	Yes No
                        this.Button1.Text = this.StrYes;
                        // Yes ends at one third of the width and No starts at two thirds.
                        this.Button1.Left = this.Width / 3 - this.Button1.Width;
                        this.Button1.Visible = true;
                        this.Button2.Text = this.StrNo;
                        this.Button2.Left = this.Width / 3 * 2;
                        this.Button2.Visible = true;
                        this.Button3.Visible = false;

                        // FormShown replaces this focus later with the button chosen by
                        // buttonActivate.
                        this.ActiveControl = this.Button2;
                        break;
                    default:	//	Yes No Cancel
                        this.Button1.Text = this.StrYes;
                        // Yes ends at one quarter, No is centred at one half, and Cancel starts at
                        // three quarters of the width.
                        this.Button1.Left = this.Width / 4 - this.Button1.Width;
                        this.Button1.Visible = true;
                        this.Button2.Text = this.StrNo;
                        this.Button2.Left = this.Width / 4 * 2 - this.Button2.Width / 2;
                        this.Button2.Visible = true;
                        this.Button3.Text = this.StrCancel;
                        this.Button3.Left = this.Width / 4 * 3;
                        this.Button3.Visible = true;

                        this.ActiveControl = this.Button3;
                        break;
                }

                //ボタンデザイン変更
                this.v6.windowButtonInitialize(this, _Ba, _Bb, _Bc);


                // These handlers are attached only if the layout above finished without an
                // exception. KeyPreview lets the form see keys before the focused button does.
                this.KeyDown += new KeyEventHandler(this.FormKeyDown);
                this.KeyPress += new KeyPressEventHandler(this.FormKeyPress);
                this.Shown += new System.EventHandler(FormShown);

                this.Cursor = Cursors.Default;
                this.KeyPreview = true;

            }
            catch (Exception )
            {
            }
            

        }

        /// <summary>
        /// Runs after the constructor, so its focus choice wins. When buttonActivate is 0, focus
        /// lands on Button1 (OK or Yes) in every layout.
        /// </summary>
        private void FormShown(object sender, EventArgs e)
        {
            switch (this.buttonActivate)
            {
                case 1:	//	no
                    this.ActiveControl = this.Button2;
                    break;
                case 2:	//	Cancel
                    this.ActiveControl = this.Button3;
                    break;
                default:	//	OK Yes
                    this.ActiveControl = this.Button1;
                    break;
            }
        }

        /// <summary>
        /// Returns Yes only in Yes/No/Cancel mode. In OK and Yes/No modes the first button reports
        /// OK.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            switch (this.buttonMode)
            {
                case 2:
                    this.DialogResult = DialogResult.Yes;
                    break;
                default:
                    this.DialogResult = DialogResult.OK;
                    break;
            }
            Close();
        }

        /// <summary>
        /// Returns No only in Yes/No/Cancel mode. In Yes/No mode the second button reports Cancel.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            switch (this.buttonMode)
            {
                case 2:
                    this.DialogResult = DialogResult.No;
                    break;
                default:
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
            Close();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Return closes only in OK mode, and Escape only when there is more than one button. F7
        /// and F9 close in every mode, mapped the same way as Button1 and Button2.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (this.buttonMode == 0)
                    {
                        this.DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;
                case Keys.Escape:
                    if (this.buttonMode != 0)
                    {
                        this.DialogResult = DialogResult.Cancel;
                        Close();
                    }
                    break;
                case Keys.F7:
                    if (this.buttonMode == 2)
                    {
                        this.DialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    Close();
                    break;
                case Keys.F9:
                    if (this.buttonMode == 2)
                    {
                        this.DialogResult = DialogResult.No;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                    }
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Marks the Return, Escape and Tab characters as handled, so the focused control does not
        /// process them as typed input.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor later overrides the header colours and font, the button
        /// sizes and positions, and the form size.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitleHeaderLbl = new System.Windows.Forms.Label();
            this.MarkImg = new System.Windows.Forms.PictureBox();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TitleHeaderLbl
            // 
            this.TitleHeaderLbl.BackColor = System.Drawing.Color.Gray;
            this.TitleHeaderLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleHeaderLbl.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.TitleHeaderLbl.ForeColor = System.Drawing.Color.White;
            this.TitleHeaderLbl.Location = new System.Drawing.Point(0, 0);
            this.TitleHeaderLbl.Name = "TitleHeaderLbl";
            this.TitleHeaderLbl.Size = new System.Drawing.Size(488, 31);
            this.TitleHeaderLbl.TabIndex = 2;
            this.TitleHeaderLbl.Text = "Label1";
            this.TitleHeaderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MarkImg
            // 
            this.MarkImg.BackColor = System.Drawing.Color.Transparent;
            this.MarkImg.ErrorImage = null;
            this.MarkImg.InitialImage = null;
            this.MarkImg.Location = new System.Drawing.Point(24, 60);
            this.MarkImg.Name = "MarkImg";
            this.MarkImg.Size = new System.Drawing.Size(90, 91);
            this.MarkImg.TabIndex = 3;
            this.MarkImg.TabStop = false;
            // 
            // Button1
            // 
            this.Button1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button1.Location = new System.Drawing.Point(83, 151);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(107, 41);
            this.Button1.TabIndex = 4;
            this.Button1.Text = "Button1";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // Button2
            // 
            this.Button2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button2.Location = new System.Drawing.Point(221, 157);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(130, 29);
            this.Button2.TabIndex = 5;
            this.Button2.Text = "F9:いいえ";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // Button3
            // 
            this.Button3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button3.Location = new System.Drawing.Point(370, 157);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(96, 29);
            this.Button3.TabIndex = 6;
            this.Button3.Text = "Button3";
            this.Button3.UseVisualStyleBackColor = true;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // MessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(488, 193);
            this.ControlBox = false;
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.MarkImg);
            this.Controls.Add(this.TitleHeaderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(488, 193);
            this.Name = "MessageBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
