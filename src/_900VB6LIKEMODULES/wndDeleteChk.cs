/*
 * Asks for a deletion password in one masked text box. F7, Return or the first button compares the
 * input with the password given to the constructor. A match closes with DialogResult.OK; a
 * mismatch shows a Critical sxMsgBox and reselects the text. F9 or the second button closes with
 * Cancel. Text boxes are found by the name "textBox" plus an index over txtStart..txtEnd, and st
 * holds the index of the focused box for the key handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
	public class wndDeleteChk : System.Windows.Forms.Form
	{
		
		private _900_VB6Modules v6 = new _900_VB6Modules();

        /// <summary>
        /// Inclusive range of text box indexes that get handlers. Both bounds are 1, so only
        /// textBox1 is used.
        /// </summary>
        private int txtStart = 1;
        private int txtEnd = 1;

        /// <summary>
        /// txtInit is the box focused when the form is shown. st is the box that last received
        /// focus.
        /// </summary>
        private int txtInit = 1;
        private int st = 1;
        /// <summary>
        /// Original background colour per box index, recorded in the constructor.
        /// </summary>
        private Color[] txtBkColor = new Color[1000];
        /// <summary>
        /// Text of the focused box captured on entry. Escape restores it.
        /// </summary>
        private string txtBkStr = "";
        public const string DEFAULTPASSWORD = "99999";
        /// <summary>
        /// Expected password. An empty value falls back to DEFAULTPASSWORD when it is checked in
        /// functionMenu.
        /// </summary>
        private string passwd = DEFAULTPASSWORD;
        private Image NormalImage;
        private Image HoverImage;
        private Image PressedImage;
        private Image Info1;
        private Image Info2;
        private Image Info3;
        private Image Info4;
        private IContainer components;

        internal Label Label1;

        internal Label Label3;

        internal TextBox textBox1;

        internal Button button1;

        internal Button button2;

        private const int cursorEnter = 0;

        private const int cursorShiftEnter = 1;

        public wndDeleteChk(string _passwd, string _wndName, Image _Ba, Image _Bb, Image _Bc, Image _Info1, Image _Info2, Image _Info3, Image _Info4)
        {
            this.InitializeComponent();

            // Exceptions during setup are caught and discarded, so the form still opens with
            // whatever was wired before the failure.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                //ボタン画像を代入
                this.NormalImage = _Ba;
                this.HoverImage = _Bb;
                this.PressedImage = _Bc;

                this.Info1 = _Info1;
                this.Info2 = _Info2;
                this.Info3 = _Info3;
                this.Info4 = _Info4;


                this.passwd = _passwd;

                Icon = null;
                this.Text = _wndName;
                this.v6.windowButtonInitialize(this, this.NormalImage, this.HoverImage, this.PressedImage);

                this.v6.windowSetTabs(this);
                // Each box in range is hooked to the focus, text and tab handlers, cleared, and
                // has its background colour stored.
                for (int i = this.txtStart; i <= this.txtEnd; i++)
                {
                    this.textBox(i).Enter += new EventHandler(this.textBox_gotFocus);
                    this.textBox(i).Leave += new EventHandler(this.textBox_lostFocus);
                    this.textBox(i).TextChanged += new EventHandler(this.textBox_textChanged);
                    this.textBox(i).PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox_previewKeyDown);
                    this.textBox(i).Text = "";
                    this.txtBkColor[i] = this.textBox(i).BackColor;
                }
                this.Shown += new EventHandler(this.FormShown);
                this.KeyDown += new KeyEventHandler(this.FormKeyDown);
                this.KeyPress += new KeyPressEventHandler(this.FormKeyPress);
                this.KeyPreview = true;

                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Focuses the initial box and clears textBox1 once the window is displayed.
        /// </summary>
        private void FormShown(object sender, EventArgs e)
        {
            this.textBox(this.txtInit).Focus();
            this.textBox(1).Text = "";
        }

        /// <summary>
        /// Builds the control name from a 1-based index (1 → "textBox1") and casts the match to
        /// TextBox.
        /// </summary>
        private TextBox textBox(int index)
        {
            return (TextBox)Controls["textBox" + index.ToString()];
        }

        /// <summary>
        /// Marks the box as current and snapshots its text for Escape. It makes the box the first
        /// tab stop and selects all text so typing replaces it.
        /// </summary>
        private void textBox_gotFocus(object sender, EventArgs e)
        {
            int it = this.textBox_getIndex(sender);
            this.st = it;
            this.txtBkStr = this.textBox(it).Text;

            this.textBox(it).TabIndex = 0;
            this.textBox(it).TabStop = true;
            this.textBox(it).SelectAll();
        }

        /// <summary>
        /// Clears the tab stop again, so only the focused box is a tab stop.
        /// </summary>
        private void textBox_lostFocus(object sender, EventArgs e)
        {
            int it = this.textBox_getIndex(sender);
            this.textBox(it).TabStop = false;
        }

        /// <summary>
        /// Tab is claimed as an input key so the default focus change does not run.
        /// FormKeycursorMove then picks the next box, or the previous one with Shift, and focus
        /// moves there. With a single box, both directions stay on textBox1.
        /// </summary>
        private void textBox_previewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int it = this.textBox_getIndex(sender);
            try
            {
                if (e.KeyCode == Keys.Tab)
                {
                    e.IsInputKey = true;

                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        this.FormKeycursorMove(1);
                    }
                    else
                    {
                        this.FormKeycursorMove(0);
                    }
                    this.textBox(this.st).Focus();

                }
            }
            catch (Exception)
            {
            }

            this.textBox(it).TabStop = false;
        }

        /// <summary>
        /// Passes the name after its first 7 characters (the length of "textBox") through
        /// getNumStr2 and intValue. Any exception, including a sender that is not a TextBox,
        /// returns 0.
        /// </summary>
        private int textBox_getIndex(object sender)
        {
            int index = 0;
            try
            {
                TextBox tb = (TextBox)sender;
                index = this.v6.intValue(this.v6.getNumStr2(tb.Name.Substring(7, tb.Name.Length - 7)));
            }
            catch (Exception)
            {
            }
            return index;
        }

        private void textBox_textChanged(object sender, EventArgs e)
        {
            this.textBox_getIndex(sender);
        }

        /// <summary>
        /// Return and F7 confirm. F9 cancels unless Ctrl is held, in which case windowSetCenter is
        /// called instead.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.F7:
                    this.functionMenu(7);
                    return;
                // Restores the text captured on focus, but only if it has changed since then.
                case Keys.Escape:
                    if (this.txtBkStr.Equals(this.textBox(this.st).Text))
                    {
                        return;
                    }
                    this.textBox(this.st).Text = this.txtBkStr;
                    return;
                case Keys.F9:
                    if ((Form.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        this.v6.windowSetCenter(this);
                        return;
                    }
                    this.functionMenu(9);
                    return;
                // Home and End move the caret to the start or end of the text and clear the
                // selection.
                case Keys.Home:
                    this.textBox(this.st).SelectionStart = 0;
                    this.textBox(st).SelectionLength = 0;
                    return;
                case Keys.End:
                    // Shift+End takes the same path as F4 instead of moving the caret.
                    if ((e.KeyData & Keys.Shift) != Keys.Shift)
                    {
                        this.textBox(this.st).SelectionStart = this.textBox(this.st).Text.Length;
                        this.textBox(this.st).SelectionLength = 0;
                        return;
                    }
                    this.refarenceInput(this.st);
                    this.textBox(this.st).Focus();
                    return;
                // These navigation and function keys are consumed with no action.
                case Keys.Up:
                case Keys.Right:
                case Keys.Left:
                case Keys.Down:
                case Keys.Prior:
                case Keys.Next:
                case Keys.F1:
                case Keys.F3:
                case Keys.F5:
                case Keys.F6:
                case Keys.F8:
                    return;
                // F2 toggles between select-all and no selection. With the whole text selected,
                // the selection is cleared; otherwise all text is selected.
                case Keys.F2:
                    if (this.textBox(this.st).SelectionStart == 0 && this.textBox(this.st).SelectionLength == this.textBox(this.st).Text.Length)
                    {
                        this.textBox(this.st).SelectionLength = 0;
                        return;
                    }
                    this.textBox(this.st).SelectAll();
                    return;
                case Keys.F4:
                    this.refarenceInput(this.st);
                    this.textBox(this.st).Focus();
                    return;
            }
        }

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

        /// <summary>
        /// Steps from st forward (action 0) or backward (1) until it finds a box that is visible,
        /// editable and enabled. It clamps at txtEnd or txtStart without checking the clamped box.
        /// With st = 1 and txtEnd = 1, a forward move tries 2, clamps, and stays on 1.
        /// </summary>
        private void FormKeycursorMove(int action)
        {
            int i = this.st;
            switch (action)
            {
                case 0:
                    do
                    {
                        i++;
                        if (i > this.txtEnd)
                        {
                            i = this.txtEnd;
                            break;
                        }
                    }
                    while (!this.textBox(i).Visible || this.textBox(i).ReadOnly || !this.textBox(i).Enabled);
                    break;
                case 1:
                    do
                    {
                        i--;
                        if (i < this.txtStart)
                        {
                            i = this.txtStart;
                            break;
                        }
                    }
                    while (!this.textBox(i).Visible || this.textBox(i).ReadOnly || !this.textBox(i).Enabled);
                    break;
            }
            this.st = i;
        }

        private void refarenceInput(int index)
        {
        }

        /// <summary>
        /// Case 7 compares the typed text with passwd using an ordinal, case-sensitive
        /// string.Equals; on a mismatch the caption and stored images are reused for the error box.
        /// Case 9 closes with Cancel.
        /// </summary>
        private void functionMenu(int index)
        {
            switch (index)
            {
                case 7:
                    //確定
                    string tmp = this.passwd;
                    if (tmp.Length == 0)
                    {
                        tmp = DEFAULTPASSWORD;
                    }
                    if (tmp.Equals(this.textBox(1).Text))
                    {
                        this.DialogResult = DialogResult.OK;
                        Close();

                    }
                    else
                    {
                        this.v6.sxMsgBox("重要操作のパスワードが違います", _900_VB6Modules.Critical, this.Text, this.NormalImage, this.HoverImage, this.PressedImage,
                            this.Info1, this.Info2, this.Info3, this.Info4);
                        this.textBox(this.st).SelectAll();
                    }
                    return;
                case 9:
                    //取消
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    return;
            }
        }

        /// <summary>
        /// The buttons go through the same paths as F7 and F9.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.functionMenu(7);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.functionMenu(9);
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
        /// textBox1 masks input with '*'. Its name must stay "textBox1" for textBox(1) and
        /// textBox_getIndex to find it.
        /// </summary>
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.Color.Red;
            this.Label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label1.ForeColor = System.Drawing.Color.White;
            this.Label1.Location = new System.Drawing.Point(-5, -1);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(483, 45);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "このデータを削除するにはパスワードが必要です。";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label3.ForeColor = System.Drawing.Color.Red;
            this.Label3.Location = new System.Drawing.Point(30, 55);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(409, 16);
            this.Label3.TabIndex = 11;
            this.Label3.Text = "削除用パスワードを入力し[OK」を押してください。";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBox1.Location = new System.Drawing.Point(159, 92);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(148, 23);
            this.textBox1.TabIndex = 10;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button1.Location = new System.Drawing.Point(235, 150);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 29);
            this.button1.TabIndex = 9;
            this.button1.Text = "　 F7:ＯＫ";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button2.Location = new System.Drawing.Point(345, 150);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(104, 29);
            this.button2.TabIndex = 8;
            this.button2.Text = "　F9:中止";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // wndDeleteChk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(465, 188);
            this.ControlBox = false;
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndDeleteChk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "wndDeleteChk";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
