/*
 * Collects general helpers for a WinForms desktop program: registry and INI storage, form
 * placement, owner-drawn rounded buttons, custom message boxes, a file-based wait that makes
 * clients take turns writing to a shared data folder, date and holiday calculation, string and
 * number formatting measured in Shift_JIS bytes, SQL LIKE building, file utilities, shared-memory
 * messaging and compression. Most helpers swallow exceptions and return '', 0, false or the input
 * unchanged instead of throwing. Many build on a small core (srTrim, getNumStr, intValue,
 * decimalValue, vbStrNarrow, isDate, getYYMMDD, dateSpan, lenB, lenDir), so changing one of those
 * changes behaviour throughout the class. Button and message-box images given to the constructor
 * are kept in fields and read again by later calls and event handlers. Dates travel as zero-padded
 * 'yyyy/MM/dd' strings and are compared by string order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Net.Mail;
using System.Net;
using System.Data;
using System.Linq;
using System.Text;

namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// An instance carries the button images, the message-box images and the default button text
    /// colour. Most other members use no instance state, so for non-UI helpers the parameterless
    /// constructor is enough.
    /// </summary>
    public class _900_VB6Modules
    {
       #region 共通定数定義部
        //                              mdb接続文字列
        public const string CONNEXTIONSTRING = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source =";
        //                              インデックス桁数
        public const string indexKETA = "00000000";

        /// <summary>
        /// Timestamp layout. isDateTime relies on its length of 19 and on the fixed positions of
        /// each field.
        /// </summary>
        private const string TIMESTR1 = "yyyy/MM/dd HH:mm:ss";
        /// <summary>
        /// Date layout used across the class. isDate recognises a candidate by its length of 10,
        /// and zero padding lets dates be compared with string CompareTo.
        /// </summary>
        private const string TIMESTR2 = "yyyy/MM/dd";

        //                              グーグルマップＵＲＬ
        public const string GOOGLEMAPURLBASE = "http://maps.google.co.jp/maps?hl=ja&q=";
        /// <summary>
        /// Query suffix appended after the encoded address in htmlMap_Google.
        /// </summary>
        public const string GOOGLEMAPURLLASTStr = "&lr=lang_ja&um=1&ie=UTF-8&sa=N&tab=wl&z=15";
        //                              マップファンＵＲＬ
        public const string MAPFUNURLBASE = "http://www.mapfan.com/index.cgi?ADDR=";

        //                              フォーム状態 起動時
        public const int FORMOPENINIT = 0;
        //                              フォーム状態 データセット直後
        public const int FORMOPENDATASET = 1;
        //                              フォーム状態 新規登録或いは複写
        public const int FORMOPENADDNEW = 2;
        //                              フォーム状態 複写直後
        public const int FORMOPENCOPY = 3;
        //                              フォーム状態 編集モード
        public const int FORMOPENEDIT = 4;
        #endregion
       
       #region ボタンデザイン用定数定義部
        /// <summary>
        /// Current state images for the owner-drawn buttons. The mouse handlers read these fields
        /// each time an event fires, so replacing them also changes buttons that were wired
        /// earlier.
        /// </summary>
        public Image NormalImage;
        public Image HoverImage;
        public Image PressedImage;

        /// <summary>
        /// Message-box button images. Only the seven-argument constructor sets them, and they go to
        /// the MessageBoxForm and wndDeleteChk dialogs built by the overloads that take no images.
        /// </summary>
        private Image sxMsgBox_Ba;
        private Image sxMsgBox_Bb;
        private Image sxMsgBox_Bc;

        /// <summary>
        /// Four further images that are forwarded to the same dialogs together with the button
        /// images.
        /// </summary>
        public Image sxMsgBox_Info1;
        public Image sxMsgBox_Info2;
        public Image sxMsgBox_Info3;
        public Image sxMsgBox_Info4;

        /// <summary>
        /// Text colour that MouseLeave, MouseUp and MouseClick restore. The colour-taking
        /// windowButtonInitialize overloads overwrite it for the whole instance, buttons wired
        /// earlier included.
        /// </summary>
        Color windowButtonForeColorDef = Color.DimGray;
        /// <summary>
        /// Width and height of each corner arc's bounding box, so each corner radius is half this,
        /// 6 pixels. The clipping region and the drawn border both use it.
        /// </summary>
        private const int windowButtonRectRound = 12;

        /// <summary>
        /// The same three button images fill both the button fields and the message-box fields, so
        /// buttons and dialogs match until one set is replaced.
        /// </summary>
        public _900_VB6Modules(
            Image _Ba,
            Image _Bb,
            Image _Bc,
            Image _info1,
            Image _info2,
            Image _info3,
            Image _info4)
        {
            this.NormalImage = _Ba;
            this.HoverImage = _Bb;
            this.PressedImage = _Bc;
            this.sxMsgBox_Ba = _Ba;
            this.sxMsgBox_Bb = _Bb;
            this.sxMsgBox_Bc = _Bc;
            this.sxMsgBox_Info1 = _info1;
            this.sxMsgBox_Info2 = _info2;
            this.sxMsgBox_Info3 = _info3;
            this.sxMsgBox_Info4 = _info4;
        }

        /// <summary>
        /// Leaves every image null. Use the image-taking windowButtonInitialize and sxMsgBox
        /// overloads with an instance built this way.
        /// </summary>
        public _900_VB6Modules()
        {
        }
       #endregion

       #region レジストリ関係
        /// <summary>
        /// Reads a value under HKEY_CURRENT_USER as text. CreateSubKey opens the key or creates it
        /// when missing, so even a read leaves an empty key behind. A missing value, and any
        /// exception, give ''.
        /// </summary>
        public string _getini(string regKey, string valueName)
        {
            string result = "";
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    // The '' default covers a missing value name. Values of other kinds come back
                    // through ToString.
                    object ret = Key.GetValue(valueName, "");
                    if (ret != null)
                        result = ret.ToString();
                    Key.Close();
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Stores a string value under HKEY_CURRENT_USER, creating the key path when needed.
        /// Failures are ignored, so callers cannot tell whether the write happened.
        /// </summary>
        public void _putini(string regKey, string valueName, string value)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    Key.SetValue(valueName, value);
                    Key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// The int overload stores a DWORD. _getini reads it back as decimal text through ToString.
        /// </summary>
        public void _putini(string regKey, string valueName, int value)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    Key.SetValue(valueName, value);
                    Key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes a value and also a subkey of the same name from an existing key. The false flags
        /// make a missing value or subkey a no-op. If the key itself is missing, OpenSubKey gives
        /// null and the resulting exception is swallowed.
        /// </summary>
        public void _deleteini(string regKey, string valueName)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(regKey, true))
                {
                    Key.DeleteValue(valueName, false);
                    Key.DeleteSubKey(valueName, false);
                    Key.Close();
                }
            }
            catch { }
        }

        ////////////////////////////////////////////////////////////////////////////////////
        //   iniの復元及び保存
        ////////////////////////////////////////////////////////////////////////////////////
        //                      iniのバックアップファイルの作成
        public bool _registryToFile(string regKey, string fpath, string unWriteLicKey)
        {
            // Exports regKey and its whole subtree to fpath as a registry-editor-style text file
            // that replaces any existing one. Returns true only when the write completes.
            bool flg = false;
            // fstr always holds at least this header line, so a file is written even when the key
            // could not be read. Because every value is fetched through _getini, each one is
            // written as quoted text whatever its registry kind.
            string fstr = "Windows Registry Editor Version 5.00" + "\r\n"
                        + _registryToFilesub(regKey, unWriteLicKey);
            if (fstr.Length > 0)
            {
                // Deleted first because the writer below opens in append mode. Without this step a
                // new export would be appended after an older one.
                DeleteFileOrFolder(fpath);
                try
                {
                    // Encoding.Default depends on the runtime and the system settings.
                    // _registryFromFile reads with the same encoding, so a round trip on one
                    // machine stays consistent.
                    using (StreamWriter writer = new StreamWriter(fpath, true, Encoding.Default))
                    {
                        writer.Write(fstr);
                        writer.Close();
                    }
                    flg = true;
                }
                catch { }
            }
            return flg;
        }

        /// <summary>
        /// Renders one key recursively: a '[HKEY_CURRENT_USER\\path]' line, one '"name"="value"'
        /// line per value, then each subkey in turn. When the relative path equals unWriteLicKey,
        /// that key and its whole subtree are left out. Any failure drops that subtree and returns
        /// ''.
        /// </summary>
        public string _registryToFilesub(string regKey, string unWriteLicKey)
        {
            string result = "";
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(regKey))
                {
                    // Exact, case-sensitive comparison against the relative path with no hive
                    // prefix.
                    if (!regKey.Equals(unWriteLicKey))
                    {
                        result += "[HKEY_CURRENT_USER\\" + regKey + "]" + "\r\n";
                        foreach (string keyName in Key.GetValueNames())
                        {
                            result += "\"" + keyName + "\"=\"" + _getini(regKey, keyName) + "\"" + "\r\n";
                        }
                        foreach (string subKeys in Key.GetSubKeyNames())
                        {
                            // The child path is joined with a backslash, so the nested header and
                            // the _getini lookups use the same relative form.
                            result += _registryToFilesub(regKey + "\\" + subKeys, unWriteLicKey);
                        }
                    }
                    Key.Close();
                }
            }
            catch { }
            // A missing key leaves Key null. The exception is caught and '' comes back, so the
            // subtree simply does not appear.
            return result;
        }

        //                      iniのファイルから復元
        public bool _registryFromFile(string fpath, string licKey)
        {
            // Replays a file in the _registryToFile layout into HKEY_CURRENT_USER. Header lines
            // set the current key and the other lines are split into name and value. Returns true
            // once the whole file has been read, even if some individual writes failed, and false
            // when the file is missing or unreadable.
            bool flg = false;
            String rb = "";
            try
            {
                if (this.lenDir(fpath))
                {
                    using (StreamReader reader = new StreamReader(fpath, Encoding.Default))
                    {
                        while (!reader.EndOfStream)
                        {
                            string rl = reader.ReadLine();
                            if (rl.Length > 0)
                            {

                                // A line starting with '[' is a section header. The first and last
                                // characters are removed, so '[HKEY_CURRENT_USER\\A\\B]' becomes
                                // 'HKEY_CURRENT_USER\\A\\B'.
                                if (rl.Substring(0, 1).Equals("["))
                                {
                                    rb = rl.Substring(1, rl.Length - 2);
                                }
                                else
                                {
                                    // strSplitCSV splits at '=', ',' or tab outside quotes and
                                    // drops the quote marks. '"Name"="a,b"' therefore gives {Name,
                                    // a,b}, because the comma sits inside quotes. Lines with fewer
                                    // than two fields are skipped.
                                    string[] data = strSplitCSV(rl);
                                    if (data.Length > 1)
                                    {
                                        // Lines in the section whose full header text, hive prefix
                                        // included, equals licKey are not restored. The hive
                                        // prefix is stripped before writing, because _putini
                                        // already works under HKEY_CURRENT_USER.
                                        if (!licKey.Equals(rb))
                                            this._putini(rb.Replace("HKEY_CURRENT_USER\\", ""),
                                                data[0], data[1]);
                                    }
                                }
                            }
                        }
                        reader.Close();
                        flg = true;
                    }
                }
            }
            catch { }
            return flg;
        }

        //                      iniの文字列から復元
        public bool _registryFromString(string str, string licKey)
        {
            // Same parsing as _registryFromFile, but over an in-memory string split on '\n'. Stray
            // '\r' characters are removed, so both LF and CRLF text work. An empty string returns
            // false, and anything else returns true once every line has been processed.
            bool flg = false;
            String rb = "";
            try
            {
                if (str.Length > 0)
                {
                    foreach (string strL in str.Split('\n'))
                    {
                        string rl = strL.Replace("\r", "").Replace("\n", "");
                        if (rl.Length > 0)
                        {

                            if (rl.Substring(0, 1).Equals("["))
                            {
                                rb = rl.Substring(1, rl.Length - 2);
                            }
                            else
                            {
                                string[] data = this.strSplitCSV(rl);
                                if (data.Length > 1)
                                {
                                    if (!licKey.Equals(rb))
                                        this._putini(rb.Replace("HKEY_CURRENT_USER\\", ""),
                                            data[0], data[1]);
                                }
                            }
                        }
                    }
                    flg = true;
                }
            }
            catch { }
            return flg;
        }
       #endregion

       #region Windows関係
        /// <summary>
        /// Defaults: Dpi scaling, and 80% of the screen for sizable forms that do not fit.
        /// </summary>
        public void windowChkCenter(Form f)
        {
            windowChkCenter(f, AutoScaleMode.Dpi, 0.8f);
        }

        public void windowChkCenter(Form f, AutoScaleMode asm)
        {
            windowChkCenter(f, asm, 0.8f);
        }

        public void windowChkCenter(Form f, float wp)
        {
            windowChkCenter(f, AutoScaleMode.Dpi, wp);
        }

        /// <summary>
        /// Fits a form onto the primary screen in place. A sizable form first shrinks to wp of the
        /// screen when a dimension is zero or not smaller than the screen. Then on each axis the
        /// form is centred when its position is 0 or less, or moved back when it overruns the edge.
        /// A sizable form that still reaches the edge is shrunk to wp of the space that remains.
        /// Fixed-border forms are moved but never resized.
        /// </summary>
        public void windowChkCenter(Form f, AutoScaleMode asm, float wp)
        {
            f.AutoScaleMode = asm;
            // Bounds covers the whole primary monitor, taskbar area included. Other monitors are
            // not considered, so any position beyond this monitor counts as an overrun.
            Rectangle desktopSize = Screen.PrimaryScreen.Bounds;
            if (f.FormBorderStyle == FormBorderStyle.Sizable
                || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                // Example: a 1080-pixel-high screen, a 1200-pixel form and wp 0.8 give Height =
                // floor(864.0) = 864.
                if (f.Height <= 0 || f.Height >= desktopSize.Height)
                {
                    f.Height = (int)Math.Floor((desktopSize.Height * wp));
                }

                if (f.Width <= 0 || f.Width >= desktopSize.Width)
                {
                    f.Width = (int)Math.Floor((desktopSize.Width * wp));
                }
            }

            // A Top of 0 or less counts as not yet placed and is centred: (1080 - 864) / 2 = 108.
            if (f.Top <= 0)
            {
                f.Top = (desktopSize.Height - f.Height) / 2;
            }
            else
            {
                // Otherwise only an overrun is corrected, by aligning the form's bottom with the
                // screen's bottom. A form taller than the screen then gets a negative Top.
                if ((f.Top + f.Height) >= desktopSize.Height)
                {
                    f.Top = desktopSize.Height - f.Height;
                }
            }
            if (f.FormBorderStyle == FormBorderStyle.Sizable
                || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                // Example: Height 864 and Top 500 overrun a 1080 screen, so Top becomes 216 and
                // the bottom touches the edge exactly. The >= test then shrinks Height to
                // floor((1080 - 216) * 0.8) = 691.
                if (f.Top + f.Height >= desktopSize.Height)
                {
                    f.Height = (int)Math.Floor(((
                        desktopSize.Height - f.Top) * wp));
                }
            }

            // The horizontal pass mirrors the vertical one: Left of 0 or less centres the form, an
            // overrun aligns the right edge with the screen edge, and a sizable form touching the
            // edge is then narrowed.
            if (f.Left <= 0)
            {
                f.Left = (desktopSize.Width - f.Width) / 2;
            }
            else
            {
                if ((f.Left + f.Width) >= desktopSize.Width)
                {
                    f.Left = desktopSize.Width - f.Width;
                }
            }

            if (f.FormBorderStyle == FormBorderStyle.Sizable
                || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                if (f.Left + f.Width >= desktopSize.Width)
                {
                    f.Width = (int)Math.Floor(((
                        desktopSize.Width - f.Left) * wp));
                }
            }
        }

        //                      常にスクリーンセンターを維持
        public void windowSetCenter(Form f)
        {
            // Uses 80% as the shrink ratio.
            windowSetCenter(f, 0.8f);
        }

        /// <summary>
        /// Unlike windowChkCenter, this always recentres on the primary screen whatever the current
        /// position, and leaves AutoScaleMode alone. Only the oversize shrink step is shared.
        /// </summary>
        public void windowSetCenter(Form f, float wp)
        {
            Rectangle desktopSize = Screen.PrimaryScreen.Bounds;
            if (f.FormBorderStyle == FormBorderStyle.Sizable
                || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                if (f.Height <= 0 || f.Height >= desktopSize.Height)
                {
                    f.Height = (int)Math.Floor((desktopSize.Height * wp));
                }

                if (f.Width <= 0 || f.Width >= desktopSize.Width)
                {
                    f.Width = (int)Math.Floor((desktopSize.Width * wp));
                }
            }

            f.Top = (desktopSize.Height - f.Height) / 2;
            f.Left = (desktopSize.Width - f.Width) / 2;
        }

        //                      検索ボタンFocus無効　再帰処理
        public void windowSetTabs(Control f)
        {
            // Takes every control whose exact type is not Panel out of the tab order, and descends
            // only into exact Panel instances. Children of other containers, such as GroupBox,
            // TabPage or classes derived from Panel, keep their TabStop, while the container
            // itself loses it.
            foreach (Control c in f.Controls)
            {
                if (c.GetType() != typeof(Panel))
                {
                    c.TabStop = false;
                }
                else
                {
                    windowSetTabs(c);
                }
            }
        }
       #endregion

       #region ボタンデザインセット
        /// <summary>
        /// Wires the buttons under top with the current default text colour.
        /// </summary>
        public void windowButtonInitialize(Control top)
        {
            windowButtonInitialize(top, windowButtonForeColorDef);
        }

        /// <summary>
        /// Replaces the instance-wide default text colour before wiring, which also affects buttons
        /// wired earlier the next time they are reset.
        /// </summary>
        public void windowButtonInitialize(Control top, Color _ForeColorDef)
        {
            windowButtonForeColorDef = _ForeColorDef;
            windowButtonInitializesub(top);
        }

        /// <summary>
        /// Sets the colour and the three images, then wires.
        /// </summary>
        public void windowButtonInitialize(Control top, Image _Ba, Image _Bb, Image _Bc,Color _ForeColorDef)
        {
            windowButtonForeColorDef = _ForeColorDef;
            windowButtonInitialize(top, _Ba, _Bb, _Bc);
        }

        /// <summary>
        /// Replaces the three state images for the whole instance. Buttons that are already wired
        /// show the new images on their next mouse event.
        /// </summary>
        public void windowButtonInitialize(Control top, Image _Ba, Image _Bb, Image _Bc)
        {
            this.NormalImage = _Ba;
            this.HoverImage = _Bb;
            this.PressedImage = _Bc;
            windowButtonInitializesub(top);
        }

        /// <summary>
        /// Walks the control tree depth first. Controls whose exact type is Button are styled and
        /// everything else is searched, so a class derived from Button is treated as a container
        /// and is never styled. Each call subscribes the handlers again, so wire a given tree only
        /// once.
        /// </summary>
        public void windowButtonInitializesub(Control top)
        {
            foreach (Control c in top.Controls)
            {
                if (c.GetType() != typeof(Button))
                {
                    windowButtonInitializesub(c);
                }
                else if (c.GetType() == typeof(Button))
                {
                    windowButtonInitializesub_button((Button)c);
                }
            }
        }

        /// <summary>
        /// Sets the normal image and default colour, subscribes the paint, mouse and resize
        /// handlers, and clips the button to a rounded rectangle. The rectangle is made of four
        /// arcs joined by straight edges. windowButtonSizeChanged has to rebuild this region
        /// whenever the size changes.
        /// </summary>
        public void windowButtonInitializesub_button(Button c)
        {
            if (c.GetType() == typeof(Button))
            {
                c.BackgroundImage = NormalImage;
                c.ForeColor = windowButtonForeColorDef;
                c.Paint += windowButtonPaint;
                c.MouseDown += windowButtonMouseDown;
                c.MouseLeave += windowButtonMouseLeave;
                c.MouseMove += windowButtonMouseMove;
                c.MouseUp += windowButtonMouseUp;
                c.MouseClick += windowButtonMouseClick;
                c.SizeChanged += windowButtonSizeChanged;
                // r is the size of each arc's bounding box, so the visible corner radius is r / 2.
                int r = windowButtonRectRound;
                using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    gp.StartFigure();
                    // Arcs run clockwise from the top-left corner (start 180°, sweep 90°), and
                    // CloseFigure joins the last arc to the first.
                    gp.AddArc(new Rectangle(0, 0, r, r), 180, 90);
                    gp.AddLine(r, 0, c.Width - r, 0);
                    gp.AddArc(new Rectangle(c.Width - r, 0, r, r), -90, 90);
                    gp.AddLine(c.Width, r, c.Width, c.Height - r);
                    gp.AddArc(new Rectangle(c.Width - r, c.Height - r, r, r), 0, 90);
                    gp.AddLine(c.Width - r, c.Height, r, c.Height);
                    gp.AddArc(new Rectangle(0, c.Height - r, r, r), 90, 90);
                    gp.CloseFigure();

                    // The Region keeps its own copy of the path geometry, so disposing the path
                    // afterwards does not change the clip.
                    c.Region = new Region(gp);
                }
            }
        }

        //                      サイズ変更
        private void windowButtonSizeChanged(object sender, EventArgs e)
        {
            //イベントを発生させたボタンを取得する
            Button b = (Button)sender;
            // Rebuilds the same rounded region for the new size. Without it a resized button would
            // stay clipped to its old outline.
            int r = windowButtonRectRound;
            using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
            {
                gp.StartFigure();
                gp.AddArc(new Rectangle(0, 0, r, r), 180, 90);
                gp.AddLine(r, 0, b.Width - r, 0);
                gp.AddArc(new Rectangle(b.Width - r, 0, r, r), -90, 90);
                gp.AddLine(b.Width, r, b.Width, b.Height - r);
                gp.AddArc(new Rectangle(b.Width - r, b.Height - r, r, r), 0, 90);
                gp.AddLine(b.Width - r, b.Height, r, b.Height);
                gp.AddArc(new Rectangle(0, b.Height - r, r, r), 90, 90);
                gp.CloseFigure();

                b.Region = new Region(gp);
            }
        }

        //  ボタンMouseイベント
        private void windowButtonMouseDown(object sender, MouseEventArgs e)
        {
            //イベントを発生させたボタンを取得する
            Button b = (Button)sender;
            // Pressed look, with the pressed image and red text. MouseUp, MouseLeave or MouseClick
            // restore the normal look.
            b.BackgroundImage = PressedImage;
            b.ForeColor = Color.Red;
        }

        /// <summary>
        /// Leaving the button always restores the normal image and default colour, even while a
        /// mouse button is still held.
        /// </summary>
        private void windowButtonMouseLeave(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            b.BackgroundImage = NormalImage;
            b.ForeColor = windowButtonForeColorDef;
        }

        private void windowButtonMouseMove(object sender, MouseEventArgs e)
        {
            //イベントを発生させたボタンを取得する
            Button b = (Button)sender;
            // Chooses between pressed and hover on every move. Holding the left, middle or right
            // button shows pressed (red). Anything else, including only the extra X buttons, shows
            // hover (blue).
            if (e.Button == MouseButtons.Left
                || e.Button == MouseButtons.Middle
                || e.Button == MouseButtons.Right)
            {
                b.BackgroundImage = PressedImage;
                b.ForeColor = Color.Red;
            }
            else
            {
                b.BackgroundImage = HoverImage;
                b.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Release shows the normal look even though the pointer is still over the button. The
        /// hover look returns only on the next MouseMove.
        /// </summary>
        private void windowButtonMouseUp(object sender, MouseEventArgs e)
        {
            Button b = (Button)sender;
            b.BackgroundImage = NormalImage;
            b.ForeColor = windowButtonForeColorDef;
        }

        /// <summary>
        /// Repeats the reset done in MouseUp.
        /// </summary>
        private void windowButtonMouseClick(object sender, MouseEventArgs e)
        {
            Button b = (Button)sender;
            b.BackgroundImage = NormalImage;
            b.ForeColor = windowButtonForeColorDef;
        }

        //                       ボタンの画像とテキスト表示
        private void windowButtonPaint(object sender, PaintEventArgs e)
        {
            // Paints over the standard button face. The current BackgroundImage is stretched over
            // the whole button, a dim grey rounded border is drawn one pixel inside the edge, and
            // then Text is drawn in ForeColor. Any exception, such as a null image, ends the
            // custom drawing silently and leaves whatever the default painting produced.
            try
            {
                Button b = (Button)sender;
                //ボタンに表示されているイメージ
                Image img = b.BackgroundImage;
                Graphics g = e.Graphics;
                // Stretching ignores BackgroundImageLayout and the image's aspect ratio.
                g.DrawImage(img, new Rectangle(0, 0, b.Width, b.Height));
                // The one-pixel inset keeps the border pen inside the rounded Region, so it is not
                // clipped away at the edges.
                int mrg = 1;
                int mrg1 = 1;
                int r = windowButtonRectRound;
                using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    gp.StartFigure();
                    gp.AddArc(new Rectangle(mrg, mrg, r, r), 180, 90);
                    gp.AddLine(mrg + r, mrg, b.Width - mrg - r, mrg);
                    gp.AddArc(new Rectangle(b.Width - mrg - r, mrg, r, r), -90, 90);
                    gp.AddLine(b.Width - mrg, mrg1 + r, b.Width - mrg, b.Height - r - mrg1 - 1);
                    gp.AddArc(new Rectangle(b.Width - r - mrg, b.Height - r - mrg1, r, r), 0, 90);
                    gp.AddLine(b.Width - r - mrg1, b.Height - mrg1, r + mrg, b.Height - mrg1);
                    gp.AddArc(new Rectangle(mrg, b.Height - r - mrg1, r, r), 90, 90);
                    gp.CloseFigure();

                    g.DrawPath(Pens.DimGray, gp);
                }
                // Only the horizontal part of TextAlign is honoured. Vertical alignment is always
                // centred, so TopLeft, MiddleLeft and BottomLeft all draw vertically centred on
                // the left.
                using (StringFormat sft = new StringFormat())
                {
                    //水平位置を指定する
                    if (b.TextAlign == ContentAlignment.BottomCenter
                       || b.TextAlign == ContentAlignment.MiddleCenter
                       || b.TextAlign == ContentAlignment.TopCenter)
                    {
                        sft.Alignment = StringAlignment.Center;
                        sft.LineAlignment = StringAlignment.Center;
                    }
                    else if (b.TextAlign == ContentAlignment.BottomRight
                        || b.TextAlign == ContentAlignment.MiddleRight
                        || b.TextAlign == ContentAlignment.TopRight)
                    {
                        sft.Alignment = StringAlignment.Far;
                        sft.LineAlignment = StringAlignment.Center;
                    }
                    else
                    {
                        sft.Alignment = StringAlignment.Near;
                        sft.LineAlignment = StringAlignment.Center;
                    }
                    //ボタンの文字列内のニーモニック文字を表示する
                    sft.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                    //ボタンの文字列を自前で描画する
                    using (SolidBrush forebrush = new SolidBrush(b.ForeColor))
                    {
                        // Drawing with HotkeyPrefix.Show renders '&S' as an underlined S, like a
                        // standard button mnemonic. A literal ampersand needs '&&'.
                        g.DrawString(b.Text, b.Font, forebrush, b.ClientRectangle, sft);
                    }
                }
            }
            catch { }
        }
       #endregion

       #region MessageBox部
        //                      OK-Cancel付きメッセージボックス
        public DialogResult sxMsgBox(string msg, int mode, string wndName)
        {
            // Non-topmost form of the overload below.
            return sxMsgBox(msg, mode, false, wndName);
        }

        /// <summary>
        /// Builds a MessageBoxForm with this instance's stored images and shows it modally,
        /// returning its DialogResult. mode is a sum of the flag constants declared with YesNo
        /// below, for example YesNo + Question = 17. How each flag is shown is decided by
        /// MessageBoxForm.
        /// </summary>
        public DialogResult sxMsgBox(string msg, int mode, bool topmost, string wndName)
        {
            MessageBoxForm cf = new MessageBoxForm(msg, mode, topmost, wndName,
                sxMsgBox_Ba, sxMsgBox_Bb, sxMsgBox_Bc,
                sxMsgBox_Info1, sxMsgBox_Info2, sxMsgBox_Info3, sxMsgBox_Info4);
            return cf.ShowDialog();
        }

        public DialogResult sxMsgBox(string msg, int mode, string wndName,
            Image _Ba,
            Image _Bb,
            Image _Bc,
            Image _Info1,
            Image _Info2,
            Image _Info3,
            Image _Info4)
        {
            // Non-topmost form of the overload below.
            return sxMsgBox(msg, mode, false, wndName, _Ba, _Bb, _Bc, _Info1, _Info2, _Info3, _Info4);
        }

        /// <summary>
        /// Same as the stored-image version but with images from the caller, for instances built
        /// without them.
        /// </summary>
        public DialogResult sxMsgBox(string msg, int mode, bool topmost, string wndName,
            Image _Ba,
            Image _Bb,
            Image _Bc,
            Image _Info1,
            Image _Info2,
            Image _Info3,
            Image _Info4)
        {
            MessageBoxForm cf = new MessageBoxForm(msg, mode, topmost, wndName,
                _Ba, _Bb, _Bc, _Info1, _Info2, _Info3, _Info4);
            return cf.ShowDialog();
        }

        public DialogResult sxMsgBoxYesNo(string msg, string wndName)
        {
            return sxMsgBoxYesNo(msg, false, wndName);
        }

        public DialogResult sxMsgBoxYesNo(string msg, bool topmost, string wndName)
        {
            // Fixed mode YesNo + Question, which is 1 + 16 = 17.
            MessageBoxForm cf = new MessageBoxForm(msg, YesNo + Question, topmost, wndName,
                sxMsgBox_Ba, sxMsgBox_Bb, sxMsgBox_Bc,
                sxMsgBox_Info1, sxMsgBox_Info2, sxMsgBox_Info3, sxMsgBox_Info4);
            return cf.ShowDialog();
        }

        public DialogResult sxMsgBoxInfo(string msg, string wndName)
        {
            return sxMsgBoxInfo(msg, false, wndName);
        }

        public DialogResult sxMsgBoxInfo(string msg, bool topmost, string wndName)
        {
            // Fixed mode Information (4).
            MessageBoxForm cf = new MessageBoxForm(msg, Information, topmost, wndName,
                sxMsgBox_Ba, sxMsgBox_Bb, sxMsgBox_Bc,
                sxMsgBox_Info1, sxMsgBox_Info2, sxMsgBox_Info3, sxMsgBox_Info4);
            return cf.ShowDialog();
        }

        public DialogResult sxMsgBoxCritical(string msg, string wndName)
        {
            return sxMsgBoxCritical(msg, false, wndName);
        }

        public DialogResult sxMsgBoxCritical(string msg, bool topmost, string wndName)
        {
            // Fixed mode Critical (8).
            MessageBoxForm cf = new MessageBoxForm(msg, Critical, topmost, wndName,
                sxMsgBox_Ba, sxMsgBox_Bb, sxMsgBox_Bc,
                sxMsgBox_Info1, sxMsgBox_Info2, sxMsgBox_Info3, sxMsgBox_Info4);
            return cf.ShowDialog();
        }
       #endregion

       #region DB書込禁止制御
        /// <summary>
        /// Each flag is a distinct power of two, so a sum such as YesNo + Question can be taken
        /// apart bit by bit.
        /// </summary>
        public const int YesNo = 1;
        public const int YesNoCancel = 2;
        public const int Information = 4;
        public const int Critical = 8;
        public const int Question = 16;
        public const int Exclamation = 32;
        public const int SecondButtonEnable = 128;

        /// <summary>
        /// One other client's entry taken from a lock file in the shared data folder: client
        /// number, user name, IP address and timestamp from the file's single line, plus the file's
        /// own name.
        /// </summary>
        public struct ClientLockRecord
        {
            public string no;
            public string name;
            public string ip;
            public string time;
            public string filename;
        };
        /// <summary>
        /// Most entries clwGet will store. Callers must pass an array at least this long.
        /// </summary>
        public const int CLWMAX = 200;
        /// <summary>
        /// Default prefix of lock file names. clwGet and _MDBWriteWaitEnd compare exactly the first
        /// three characters of a file name with the prefix, so a prefix must be three characters
        /// long.
        /// </summary>
        public const string CLWHEADER = "CLW";
        /// <summary>
        /// Compared with the last three characters of a file name. _MDBWriteWait always writes
        /// '.txt'.
        /// </summary>
        public const string CLWBORDER = "txt";
        /// <summary>
        /// Fills a record field by field. ClientLockRecord is a struct, so the copying overload
        /// returns an independent value.
        /// </summary>
        public ClientLockRecord clwSet(string no, string name, string ip, string time, string filename)
        {
            ClientLockRecord clw;
            clw.no = no;
            clw.name = name;
            clw.ip = ip;
            clw.time = time;
            clw.filename = filename;
            return clw;
        }
        public ClientLockRecord clwSet(ClientLockRecord d)
        {
            return clwSet(d.no, d.name, d.ip, d.time, d.filename);
        }
        /// <summary>
        /// Record with every field ''.
        /// </summary>
        public ClientLockRecord clwInit()
        {
            return clwSet("", "", "", "", "");
        }
        /// <summary>
        /// Scans dataPath for other clients' lock files and fills clw from index 0, returning how
        /// many were stored. A file qualifies when its name is longer than four characters, starts
        /// with clwheader and ends with 'txt'. Characters 4–6 hold the client number, and files
        /// whose number equals n1 are skipped so a client never waits on itself. dataPath must end
        /// with a separator, because each file is opened as dataPath + name.
        /// </summary>
        public int clwGet(string clwheader, string dataPath, int n1, ClientLockRecord[] clw)
        {
            int res = 0;
            try
            {
                if (lenDirFolder(dataPath))
                {
                    string[] d = System.IO.Directory.GetFiles(dataPath);
                    foreach (string s in d)
                    {
                        string sn = this.getShortFileName(s);
                        if (sn.Length > 4)
                        {
                            if (sn.Substring(0, 3).Equals(clwheader)
                                && sn.Substring(sn.Length - 3, 3).Equals(CLWBORDER)
                                )
                            {
                                // Example: 'CLW007yyyyMMddHHmmss.txt' gives intValue('007') = 7.
                                int n3 = this.intValue(sn.Substring(3, 3));
                                if (n1 != n3)
                                {
                                    string clwstr = "";
                                    try
                                    {
                                        using (StreamReader reader = new StreamReader(dataPath + sn))
                                        {
                                            clwstr = reader.ReadLine();
                                            reader.Close();
                                        }
                                    }
                                    catch (Exception) { }
                                    // Splits on every comma into at most 100 fields, with no
                                    // special handling of quotes. _MDBWriteWait writes
                                    // 'time,client,ip,user', so fields 0 to 3 map to time, no, ip
                                    // and name below.
                                    string[] clwA = new string[100];
                                    int m = 0;
                                    for (int clwai = 0; clwai < 100; clwai++)
                                    {
                                        clwA[clwai] = "";
                                    }
                                    for (int j = 0; j < clwstr.Length; j++)
                                    {
                                        string b = clwstr.Substring(j, 1);
                                        if (b.Equals(","))
                                        {
                                            ++m;
                                            // Characters after the hundredth field are ignored.
                                            if (m > 99)
                                            {
                                                break;
                                            }
                                            continue;
                                        }
                                        clwA[m] += b;
                                    }
                                    clw[res].no = clwA[1];
                                    clw[res].name = clwA[3];
                                    clw[res].ip = clwA[2];
                                    clw[res].time = clwA[0];
                                    clw[res].filename = sn;
                                    ++res;
                                    // Stops once CLWMAX records are stored, matching the array
                                    // size callers allocate.
                                    if (res > CLWMAX - 1)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            return res;
        }
        public void _MDBWriteWait(string dataPath, string cl)
        {
            // Default colours for the wait dialog.
            _MDBWriteWait(dataPath, cl, SystemColors.Control, Color.CornflowerBlue, Color.White, Color.RoyalBlue);
        }
        public void _MDBWriteWait(string clwheader, string dataPath, string cl)
        {
            _MDBWriteWait(clwheader, dataPath, cl, SystemColors.Control, Color.CornflowerBlue, Color.White, Color.RoyalBlue);
        }
        public void _MDBWriteWait(string dataPath, string cl, Color formBackColor, Color lblBackColor, Color lblForeColor, Color guideForeColor)
        {
            _MDBWriteWait(CLWHEADER, dataPath, cl, formBackColor, lblBackColor, lblForeColor, guideForeColor);
        }
        /// <summary>
        /// Announces that client cl wants to write. It creates a lock file named prefix +
        /// three-digit client number + yyyyMMddHHmmss + '.txt' in dataPath, holding
        /// 'timestamp,cl,ip,user'. It then collects the other clients' lock files and, when there
        /// are any, shows wndDBWait modally. Afterwards, call _MDBWriteWaitEnd with the same
        /// prefix, folder and client number, or the file stays behind and makes other clients wait.
        /// </summary>
        public void _MDBWriteWait(string clwheader, string dataPath, string cl, Color formBackColor, Color lblBackColor, Color lblForeColor, Color guideForeColor)
        {
            // Client numbers must stay within 0–999, because clwGet reads exactly three characters
            // after the prefix. intValue keeps only the digits, so 'A7' gives '007'. dataPath is
            // joined directly and must end with a directory separator.
            string fname = dataPath + clwheader
                         + this.intValue(cl).ToString("000")
                         + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";

            //                          ファイルの作成
            try
            {
                // If the file cannot be created, the failure is ignored and the method still looks
                // for other clients.
                using (StreamWriter sw = new StreamWriter(fname))
                {
                    // getIpAddress and getUserName supply the fields that clwGet later maps to ip
                    // and name.
                    sw.WriteLine(DateTime.Now.ToString(TIMESTR1) + "," + cl + ","
                        + getIpAddress() + "," + getUserName());
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception) { }

            //                          CLW情報抽出
            ClientLockRecord[] clw = new ClientLockRecord[CLWMAX];
            // Returns only other clients' entries, because this client's own files are filtered
            // out by number.
            int nn = this.clwGet(clwheader, dataPath, this.intValue(cl), clw);
            if (nn > 0)
            {
                // The dialog gets this helper instance and the records found. When it closes is up
                // to wndDBWait.
                wndDBWait cf = new wndDBWait(dataPath, cl, clw, nn, this, 
                    formBackColor, lblBackColor, lblForeColor, guideForeColor);
                cf.ShowDialog();
            }
        }
        public void _MDBWriteWaitEnd(string dataPath, string cl)
        {
            _MDBWriteWaitEnd(CLWHEADER, dataPath, cl);
        }
        /// <summary>
        /// Deletes every lock file in dataPath that carries this client's number, including ones
        /// left over from earlier runs. Files are matched with the same prefix, 'txt' ending and
        /// three-character number test as clwGet.
        /// </summary>
        public void _MDBWriteWaitEnd(string clwheader, string dataPath, string cl)
        {
            int ncl = this.intValue(cl);
            if (lenDirFolder(dataPath))
            {
                try
                {
                    string[] d = System.IO.Directory.GetFiles(dataPath);
                    foreach (string s in d)
                    {
                        string sn = this.getShortFileName(s);
                        if (sn.Substring(0, 3).Equals(clwheader)
                            && sn.Substring(sn.Length - 3, 3).Equals(CLWBORDER)
                            )
                        {
                            int n3 = this.intValue(sn.Substring(3, 3));
                            if (ncl == n3)
                            {
                                this.DeleteFileOrFolder(s);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
       #endregion

       #region 管理者パスワード確認
        //                          管理者パスワードチェック
        public bool deleteCheck(string passwd, string wndName)
        {
            // Shows wndDeleteChk with the expected password and the stored images. Returns true
            // only when the dialog closes with OK.
            bool flg = false;
            wndDeleteChk cf = new wndDeleteChk(passwd, wndName,
                sxMsgBox_Ba, sxMsgBox_Bb, sxMsgBox_Bc,
                sxMsgBox_Info1, sxMsgBox_Info2, sxMsgBox_Info3, sxMsgBox_Info4);
            if (cf.ShowDialog() == DialogResult.OK)
            {
                flg = true;
            }
            return flg;
        }
       #endregion

       #region インデックス桁文字列
        public string INDEXKETA()
        {
            return indexKETA;
        }

        /// <summary>
        /// Digits-only integer, zero-padded to eight places: 'A123' → '00000123'. Numbers with more
        /// than eight digits are printed longer.
        /// </summary>
        public string getINDEXKETA(string s)
        {
            return this.intValue(s).ToString(indexKETA);
        }

        /// <summary>
        /// Any int padded to eight digits. A negative value keeps its sign in front of the padding.
        /// </summary>
        public string getINDEXKETA(int s)
        {
            return s.ToString(indexKETA);
        }

        /// <summary>
        /// Decimal zero-padded to sixteen digits. Any fractional part is rounded away by the
        /// integer-only format.
        /// </summary>
        public string getINDEXKETA_D(string s)
        {
            return this.decimalValue(s).ToString("0000000000000000");
        }
       #endregion

       #region Excelを操作
        //                      Excelで空のシートを作る
        public void mrComObject(object objCom)
        {
            try
            {
                if (objCom != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objCom);
            }
            catch (Exception) { }
            finally
            {
                objCom = null;
            }
        }

        /// <summary>
        /// Creates an empty workbook at fname through late-bound COM calls on the Excel.Application
        /// ProgID: get Workbooks, Add, SaveAs, then turn off alerts and Quit. fileType chooses
        /// between two file-format codes passed to SaveAs. All failures are swallowed, and finally
        /// releases the three references in the reverse of their creation order.
        /// </summary>
        public void ExcelOutPutCreateFile(string fname, bool fileType)
        {
            object objApp = null;
            object objWB = null;
            object objCom = null;
            try
            {
                // Excelのアプリケーション オブジェクトを作成
                objApp = Activator.CreateInstance(System.Type.GetTypeFromProgID("Excel.Application"));
                // ブックコレクションを取得
                objWB = objApp.GetType().InvokeMember("Workbooks",
                    System.Reflection.BindingFlags.GetProperty, null, objApp, null);
                // ブックを追加
                objCom = objWB.GetType().InvokeMember("Add",
                    System.Reflection.BindingFlags.InvokeMethod, null, objWB, null);
                // ブック を名前を付けて保存(SaveAs)

                int saveFileFormat = -4143;
                if (fileType) saveFileFormat = 51;

                objCom.GetType().InvokeMember("SaveAs",
                    System.Reflection.BindingFlags.InvokeMethod, null, objCom, new object[]
                { fname, saveFileFormat});
                // メッセージを外す
                objApp.GetType().InvokeMember("DisplayAlerts",
                    System.Reflection.BindingFlags.SetProperty, null, objApp, new object[]
                { false});
                // アプリケーションを終了
                objApp.GetType().InvokeMember("Quit",
                    System.Reflection.BindingFlags.InvokeMethod, null, objApp, null);
            }
            catch (Exception) { }
            finally
            {
                // Released even after a failure, so a partly created COM server does not keep
                // references from this method.
                mrComObject(objCom);
                mrComObject(objWB);
                mrComObject(objApp);
            }
        }

        /// <summary>
        /// 任意のCOMオブジェクトのインスタンスを取得
        /// </summary>
        /// <param name="progId">プログラムID</param>
        /// <param name="serverName">サーバ名（省略時：ローカル）</param>
        /// <returns>生成したCOMオブジェクト</returns>
        public static object CreateObject(string progId, string serverName)
        {
            Type t;

            // A null or empty server name means a local ProgID lookup. Otherwise the ProgID is
            // looked up on the named machine, and a lookup failure throws there.
            if (serverName == null || serverName.Length == 0)
            {
                //ローカル
                t = Type.GetTypeFromProgID(progId);
            }
            else
            {
                //リモート
                t = Type.GetTypeFromProgID(progId, serverName, true);
            }

            return Activator.CreateInstance(t);
        }
        
        /// <summary>
        /// 任意のCOMオブジェクトのインスタンスを取得
        /// </summary>
        /// <param name="progId">プログラムID</param>
        /// <returns>生成したCOMオブジェクト</returns>
        public static object CreateObject(string progId)
        {
            return CreateObject(progId, null);
        }
       #endregion

       #region JET4.0圧縮
        /// <summary>
        /// Compacts a Jet database by running jetcomp.exe from the application folder with /src and
        /// /dest and waiting for it to finish. If dest was produced, source is deleted and dest is
        /// copied back over it. Returns true only when source exists again at the end, and dest is
        /// left in place as a copy. If that copy fails, source is already gone and the compacted
        /// data survives only in dest.
        /// </summary>
        public bool jetCompExt(string source, string dest)
        {
            bool flg = false;
            // Looked up next to the executable. Without it the method returns false at once.
            string jetcompexepath = Application.StartupPath + Path.DirectorySeparatorChar + "jetcomp.exe";
            if (this.lenDir(jetcompexepath))
            {
                if (this.lenDir(source))
                {
                    try
                    {
                        // dest is removed first so that its presence afterwards shows the tool
                        // wrote it, and so that the later copy does not find an existing file.
                        this.DeleteFileOrFolder(dest);
                        System.Diagnostics.ProcessStartInfo psi =
                        new System.Diagnostics.ProcessStartInfo();
                        psi.FileName = jetcompexepath;
                        psi.Arguments = "/src:\"" + source + "\" /dest:\"" + dest + "\"";
                        System.Diagnostics.Process p =
                            System.Diagnostics.Process.Start(psi);
                        // Blocks the calling thread, the UI thread included, until the tool exits.
                        p.WaitForExit();
                        if (this.lenDir(dest))
                        {
                            this.DeleteFileOrFolder(source);
                            this.fileCopy(dest, source);
                            if (this.lenDir(source))
                            {
                                flg = true;
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            return flg;
        }


       #endregion

       #region VB6旧モジュール群
        /// <summary>
        /// Turns any value into trimmed text. null and DBNull give ''. The listed numeric types,
        /// Boolean and DateTime use ToString with the current culture. Strings are trimmed
        /// directly, and anything else falls back to ToString after the string cast fails. Trim
        /// removes all Unicode white space, the full-width space included.
        /// </summary>
        public string srTrim(object s)
        {
            string result = "";
            if (s != null && s.GetType() != typeof(System.DBNull))
            {
                // Types missing from this list, such as UInt32 or SByte, reach the string cast,
                // fail it, and are handled by ToString in the catch.
                if (s is Int16 || s is Int32 || s is Int64 || s is Single || s is Double
                    || s is Byte || s is Decimal || s is Boolean)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.Trim();
                    }
                }
                else if (s is DateTime)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.Trim();
                    }
                }
                else
                {
                    try
                    {
                        string tmpstr = (string)s;
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.Trim();
                        }
                    }
                    catch (Exception)
                    {
                        string tmpstr = s.ToString();
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.Trim();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like srTrim but, instead of trimming, removes every carriage return and line feed
        /// anywhere in the text. Surrounding spaces are kept.
        /// </summary>
        public string sxSrTrim(object s)
        {
            string result = "";
            if (s != null && s.GetType() != typeof(System.DBNull))
            {
                if (s is Int16 || s is Int32 || s is Int64 || s is Single || s is Double
                    || s is Byte || s is Decimal || s is Boolean)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.Replace("\r", "").Replace("\n", "");
                    }
                }
                else if (s is DateTime)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.Replace("\r", "").Replace("\n", "");
                    }
                }
                else
                {
                    try
                    {
                        string tmpstr = (string)s;
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.Replace("\r", "").Replace("\n", "");
                        }
                    }
                    catch (Exception)
                    {
                        string tmpstr = s.ToString();
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.Replace("\r", "").Replace("\n", "");
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like srTrim but trims only leading white space.
        /// </summary>
        public string srLTrim(object s)
        {
            string result = "";
            if (s != null && s.GetType() != typeof(System.DBNull))
            {
                if (s is Int16 || s is Int32 || s is Int64 || s is Single || s is Double
                    || s is Byte || s is Decimal || s is Boolean)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.TrimStart();
                    }
                }
                else if (s is DateTime)
                {
                    string tmpstr = s.ToString();
                    if (tmpstr.Length > 0)
                    {
                        result = tmpstr.TrimStart();
                    }
                }
                else
                {
                    try
                    {
                        string tmpstr = (string)s;
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.TrimStart();
                        }
                    }
                    catch (Exception)
                    {
                        string tmpstr = s.ToString();
                        if (tmpstr.Length > 0)
                        {
                            result = tmpstr.TrimStart();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reduces text to the characters that can form a number: all digits, every '.', and '-'
        /// only when it is the first character after trimming. Everything else is dropped, so
        /// 'ab12c3' → '123', ' -1,234.5' → '-1234.5' and 'x-5' → '5'. Several dots can survive, as
        /// in '1.2.3', and the numeric converters then return 0 for them.
        /// </summary>
        public string getNumStr(object s)
        {
            bool flg1 = true;
            string result = "";
            string tmpstr = srTrim(s);
            for (int i = 0; i < tmpstr.Length; i++)
            {
                char d = tmpstr[i];
                if (d.CompareTo('0') >= 0 && d.CompareTo('9') <= 0)
                {
                    result += d.ToString();
                }
                else if (d.CompareTo('.') == 0)
                {
                    result += d.ToString();
                }
                else if (d.CompareTo('-') == 0 && flg1)
                {
                    result += d.ToString();
                }
                // Cleared after the first character of any kind, so a minus sign counts only at
                // position 0.
                flg1 = false;
            }
            return result;
        }

        /// <summary>
        /// 数字のみ抽出　マイナス記号無し
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getNumStr2(object s)
        {
            // Dots and signs are dropped as well: '12.5' → '125' and '-3' → '3'.
            string result = "";
            string tmpstr = srTrim(s);
            for (int i = 0; i < tmpstr.Length; i++)
            {
                char d = tmpstr[i];
                if (d.CompareTo('0') >= 0 && d.CompareTo('9') <= 0)
                {
                    result += d.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 数値文字列変換　１６進数
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getNumStrHex(object s)
        {
            // Keeps 0-9, A-F and a-f and upper-cases the result through LCMapStringW. Everything
            // else is dropped, so '#ff8000' → 'FF8000', while '0x1a2B' keeps its leading zero and
            // gives '01A2B'.
            string result = "";
            string tmpstr = srTrim(s);
            for (int i = 0; i < tmpstr.Length; i++)
            {
                char d = tmpstr[i];
                if (d.CompareTo('0') >= 0 && d.CompareTo('9') <= 0)
                {
                    result += d.ToString();
                }
                else if (d.CompareTo('A') >= 0 && d.CompareTo('F') <= 0)
                {
                    result += d.ToString();
                }
                else if (d.CompareTo('a') >= 0 && d.CompareTo('f') <= 0)
                {
                    result += d.ToString();
                }
            }
            return this.vbStrUpperCase(result);
        }

        /// <summary>
        /// True when every character of the trimmed text is an ASCII digit. Empty or
        /// whitespace-only text is also true, and a sign or a decimal point makes it false.
        /// </summary>
        public bool chkNumOnly(string s)
        {
            bool flg = true;
            string tmpstr = srTrim(s);
            for (int i = 0; i < tmpstr.Length; i++)
            {
                char d = tmpstr[i];
                if (!(d.CompareTo('0') >= 0 && d.CompareTo('9') <= 0))
                {
                    flg = false;
                    break;
                }

            }
            return flg;
        }

        /// <summary>
        /// Removes every half-width and full-width space. Tabs and other white space stay.
        /// </summary>
        public string cutSpace(string s)
        {
            string result = "";
            for (int i = 0; i < s.Length; i++)
            { 
                string c = s.Substring(i,1);
                if (!c.Equals(" ") && !c.Equals("　"))
                {
                    result += c;
                }
            }
            return result;
        }

        /// <summary>
        /// Drops leading half-width and full-width spaces only. From the first other character on,
        /// everything is kept, spaces included.
        /// </summary>
        public string cutSpaceHead(string s)
        {
            string result = "";
            bool flg = true;
            for (int i = 0; i < s.Length; i++)
            { 
                string c = s.Substring(i,1);
                if (flg)
                {
                   if (!c.Equals(" ") && !c.Equals("　"))
                    {
                        result += c;
                        flg = false;
                    }
                }
                else
                {
                    result += c;
                }
            }
            return result;
        }

        public string cutSirialSpace(string s)
        {
            string result = "";
            bool flg = false;
            for (int i = 0; i < s.Length; i++)
            { 
                string c = s.Substring(i,1);
                if (c.Equals(" ") || c.Equals("　"))
                {
                    if (!flg)
                    { 
                        result += c;
                    }
                    flg = true;
                }
                else
                {
                    result += c;
                    flg = false;
                }
            }
            return result;
        }

        public string spc(int n)
        { 
            return repStr(" ", n);
        }

        /// <summary>
        /// A count of 0 or less gives ''.
        /// </summary>
        public string repStr(string s, int n)
        {
            string result = "";
            for (int i = 0; i < n; i++)
            {
                result += s;
            }
            return result;
        }

        /// <summary>
        /// Returns the UTF-16 code of the first character, not only ASCII: 'A' → 65, full-width 'Ａ'
        /// → 65313, and '' → 0.
        /// </summary>
        public int AsciiCode(string c)
        {
            int res = 0;
            if (c.Length > 0)
            {
                res = c[0];
            }
            return res;
        }

        /// <summary>
        /// 日曜から数えて
        /// * 日曜　= 0
        /// * 月曜　= 1
        /// * 火曜　= 2
        /// * 水曜　= 3
        /// * 木曜　= 4
        /// * 金曜　= 5
        /// * 土曜　= 6
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int getYoubi(string s)
        {
            // Parses with the current culture, and text it cannot parse gives -1. The numbers
            // match (int)DayOfWeek, which also counts Sunday as 0.
            int result = -1;
            DateTime dt;
            if (DateTime.TryParse(s, out dt))
            {
                switch (dt.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        result = 0;
                        break;
                    case DayOfWeek.Monday:
                        result = 1;
                        break;
                    case DayOfWeek.Tuesday:
                        result = 2;
                        break;
                    case DayOfWeek.Wednesday:
                        result = 3;
                        break;
                    case DayOfWeek.Thursday:
                        result = 4;
                        break;
                    case DayOfWeek.Friday:
                        result = 5;
                        break;
                    case DayOfWeek.Saturday:
                        result = 6;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示無し　カンマ有
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt(double a)
        {
            // Formats through the string overload. A fractional value keeps its '.', so it takes
            // the decimal pattern there.
            return setNumStringTxt(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示無し　カンマ有
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt(decimal a)
        {
            return setNumStringTxt(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示無し　カンマ有
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string setNumStringTxt(string s)
        {
            // Extracts a number with getNumStr and doubleValue, formats its absolute value with
            // thousands separators and no forced zero, then puts the minus sign back. Every digit
            // in the pattern is optional, so zero prints as '' and 0.5 as '.5'. Example:
            // '-1234.50' → '-1,234.5'.
            string result = "";
            double d = this.doubleValue(this.getNumStr(s));
            string m = "";
            if (d < 0)
            {
                m = "-";
                d *= -1;
            }

            // The decimal test looks at the original text, not the value. '12.0' uses the decimal
            // pattern, but since no fraction is left it prints '12'.
            if (s.Contains("."))
            {
                result = m + d.ToString("###,###,###,###,###,###.##########");
            }
            else
            {
                result = m + d.ToString("###,###,###,###,###,###");
            }

            return result;
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示あり　カンマ有
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt2(decimal a)
        {
            return setNumStringTxt2(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示あり　カンマ有
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt2(double a)
        {
            return setNumStringTxt2(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 前桁０表示あり　カンマ有
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string setNumStringTxt2(string s)
        {
            // Same as setNumStringTxt except that the pattern ends in '0', so zero prints '0' and
            // 0.5 prints '0.5'.
            string result = "";
            double d = this.doubleValue(this.getNumStr(s));
            string m = "";
            if (d < 0)
            {
                m = "-";
                d *= -1;
            }

            if (s.Contains("."))
            {
                result = m + d.ToString("###,###,###,###,###,##0.##########");
            }
            else
            {
                result = m + d.ToString("###,###,###,###,###,##0");
            }

            return result;
        }

        /// <summary>
        /// 数値文字列変換 小数点以下強制２位
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt3(decimal a)
        {
            return setNumStringTxt3(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 小数点以下強制２位
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string setNumStringTxt3(double a)
        {
            return setNumStringTxt3(a.ToString());
        }

        /// <summary>
        /// 数値文字列変換 小数点以下強制２位
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string setNumStringTxt3(string s)
        {
            // Always exactly two decimals, rounded: '1234.567' → '1,234.57', '' → '0.00'. A tiny
            // negative such as '-0.001' keeps its sign and prints '-0.00'.
            double d = this.doubleValue(this.getNumStr(s));
            string m = "";
            if (d < 0)
            {
                m = "-";
                d *= -1;
            }
            return m + d.ToString("###,###,###,###,###,##0.00");
        }

        /// <summary>
        /// UTF-8でURLエンコードして返す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string htmlEncodeUTP_8(string str)
        {
            // Uri.EscapeDataString percent-encodes the UTF-8 bytes of every character outside the
            // unreserved set, so a space becomes '%20'.
            return Uri.EscapeDataString(str);
        }

        /// <summary>
        /// Shift_JISでURLエンコードして返す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string htmlEncodeEUC_JP(string str)
        {
            // Encodes each character's code-page-932 bytes as '%xx' in lower-case hex, and a space
            // as '+'. Letters and digits are escaped too, so 'A' → '%41'.
            string result = "";
            for (int i = 0; i < str.Length; i++)
            {
                //チェック文字列抽出
                string tstr = str.Substring(i, 1);
                byte[] b = System.Text.Encoding.GetEncoding(932).GetBytes(tstr);

                //２バイトの場合は各バイトを[%][xx]とし
                if (this.lenB(tstr) == 2)
                {
                    // A two-byte count from lenB means a double-byte character, and both of its
                    // bytes are written in order.
                    byte su = b[0];
                    byte du = b[1];
                    result += "%" + su.ToString("x2");
                    result += "%" + du.ToString("x2");
                }
                //１バイトの場合は[%][xx]とし
                else
                {
                    byte su = b[0];
                    //スペースは+に置き換える
                    if (su == 32)
                    {
                        result += "+";
                    }
                    else
                    {
                        result += "%" + su.ToString("x2");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 全て１バイト文字ならTrue
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool FuriganaIsNarrow(string s)
        {
            // True when every character takes one Shift_JIS byte, which covers ASCII and
            // half-width katakana. An empty string is true.
            string trimstr = s;
            bool flg = true;
            for (int i = 0; i < trimstr.Length; i++)
            {
                if (this.lenB(trimstr.Substring(i, 1)) != 1)
                {
                    flg = false;
                    break;
                }
            }
            return flg;
        }

        /// <summary>
        /// 文字列のバイト数(Shift_JIS)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int lenB(string s)
        {
            // Shift_JIS byte count: ASCII and half-width katakana count 1, full-width Japanese
            // characters 2. The fixed-width padding and cutting helpers below measure with this.
            // Returns 0 if the encoding cannot be obtained.
            int n = 0;
            try
            {
                n = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(s);
            }
            catch (Exception) { }
            return n;
        }

        /// <summary>
        /// 文字列変換 整数のみ
        /// </summary>
        /// <param name="s2"></param>
        /// <returns></returns>
        public string setMNum(string s2)
        {
            // Rounds the extracted number to a whole-number string, so '12.5' → '13'. Zero or text
            // without a number gives ''.
            string result = "";
            decimal d = this.decimalValue(this.getNumStr(s2));
            if (d != 0)
            {
                result = d.ToString("0");
            }
            return result;
        }

        public string setMNum3(string s2)
        {
            // Formats with up to three decimals and pads with spaces, so the part after the
            // integer always takes four characters and values line up in a fixed-width column.
            // '12' → '12' plus four spaces, '12.5' → '12.5' plus two, '12.125' → '12.125' with
            // none. Zero gives ''.
            string result = "";
            double d = this.doubleValue(this.getNumStr(s2));
            if (d != 0)
            {
                string dstr = d.ToString("0.###");
                string estr = "";
                int dllen = 3 + 1;
                int kf = -1;
                for (int i = 0; i < dstr.Length; i++)
                {
                    string c = dstr.Substring(i, 1);
                    if (kf == 0)
                    {
                        dllen--;
                    }
                    if (c.Equals("."))
                    {
                        kf = 0;
                        dllen = 4 - 1;
                    }
                    estr += c;
                }
                if (dllen > 0)
                {
                    result = estr + this.spc(dllen);
                }
                else
                {
                    result = estr;
                }
            }
            return result;
        }

        /// <summary>
        /// あとゼロ無視
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string reduceZeroStr(double str)
        {
            // Formats to three decimals first, and the string overload parses that again.
            return reduceZeroStr(str.ToString("###0.000"));
        }

        /// <summary>
        /// あとゼロ無視
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string reduceZeroStr(decimal str)
        {
            return reduceZeroStr(str.ToString("###0.000"));
        }

        /// <summary>
        /// あとゼロ無視
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string reduceZeroStr(string str)
        {
            // Formats to exactly three decimals, then walks from the right and turns trailing
            // zeros into spaces until it meets a non-zero digit or the '.'. Width is kept: '1.5' →
            // '1.5  ', '2' → '2.   ', '0' → '0.   '. The dot itself always stays.
            string result = "";
            string ns = decimalValue(str).ToString("###0.000");
            if (ns.Length > 0)
            {
                result = "";
                string r1 = ns;
                int zero = 0;
                for (int i = r1.Length - 1; i >= 0; i--)
                {
                    string d = r1.Substring(i, 1);
                    if (d.Equals(".") || !d.Equals("0"))
                    {
                        zero = 1;
                    }
                    if (d.Equals("0") && zero == 0)
                    {
                        d = " ";
                    }
                    result = d + result;
                }
            }
            return result;
        }

        /// <summary>
        /// Win32 string mapping used by strConv. The destination is a string passed as a writable
        /// buffer of cchDest characters.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "LCMapStringW")]
        private static extern int LCMapStringW(
            int Locale,
            uint dwMapFlags,
            [MarshalAs(UnmanagedType.LPWStr)] string lpSrcStr,
            int cchSrc,
            [MarshalAs(UnmanagedType.LPWStr)] string lpDestStr,
            int cchDest);

        //                      文字列変換用の定数定義 dwMapFlagsの列挙 
        [Flags]
        public enum dwMapFlags : uint
        {
            NORM_IGNORECASE = 0x00000001,    // 大文字と小文字を区別しない
            NORM_IGNORENONSPACE = 0x00000002,    // 発音記号(濁点やアクセント記号など)を無視
            NORM_IGNORESYMBOLS = 0x00000004,    // 記号を無視
            LCMAP_LOWERCASE = 0x00000100,    // 文字を小文字に変換
            LCMAP_UPPERCASE = 0x00000200,    // 文字を大文字に変換
            LCMAP_SORTKEY = 0x00000400,    // ソートキーを生成
            LCMAP_BYTEREV = 0x00000800,    // バイト順を反転
            SORT_STRINGSORT = 0x00001000,    // 記号も考慮して文字列をソート(LCMAP_SORTKEYでのみ有効)
            NORM_IGNOREKANATYPE = 0x00010000,    // カタカナとひらがなを区別しない
            NORM_IGNOREWIDTH = 0x00020000,    // 半角と全角を区別しない
            LCMAP_HIRAGANA = 0x00100000,    // 全角カタカナをひらがなに変換
            LCMAP_KATAKANA = 0x00200000,    // 全角ひらがなをカタカナに変換
            LCMAP_HALFWIDTH = 0x00400000,    // 全角文字を半角に変換
            LCMAP_FULLWIDTH = 0x00800000,    // 半角文字を全角に変換
            LCMAP_LINGUISTIC_CASING = 0x01000000,    // 言語規則に従って大文字小文字を変換
            LCMAP_SIMPLIFIED_CHINESE = 0x02000000,    // 繁体字を簡体字に
            LCMAP_TRADITIONAL_CHINESE = 0x04000000,    // 簡体字を繁体字に変換
        }

        /// <summary>
        /// 文字列変換 
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string strConv(string s, dwMapFlags flags)
        {
            // Applies the LCMapStringW flags under the current culture's locale and returns the
            // result with the NUL padding trimmed off. The result has to fit the 4096-character
            // buffer. A null string or any other failure gives ''.
            string destbuff = "";
            string outbuff = new string('\0', 4096);

            try
            {
                LCMapStringW(System.Globalization.CultureInfo.CurrentCulture.LCID,
                (uint)flags, s, s.Length, outbuff, 4096);
                destbuff = outbuff.TrimEnd('\0');
            }
            catch (Exception) { }

            return destbuff;
        }

        public string vbStrNarrow(string s)
        {
            return vbStrNarrow(s, true);
        }

        public string vbStrNarrow(string s, bool c)
        {
            // Half-width conversion. With c true, every '~' in the result becomes the full-width
            // '～'. That includes a tilde produced by narrowing and one that was already ASCII in
            // the input.
            string rep = strConv(s, dwMapFlags.LCMAP_HALFWIDTH);
            if (c)
            {
                rep = rep.Replace("~", "～");
            }
            return rep;
        }

        /// <summary>
        /// Half-width to full-width, covering ASCII as well as katakana.
        /// </summary>
        public string vbStrWide(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_FULLWIDTH);
        }

        public string vbStrUpperCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_UPPERCASE);
        }

        public string vbStrLowerCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_LOWERCASE);
        }

        /// <summary>
        /// Narrows and then upper-cases, so full-width letters end up as ASCII capitals: 'ａｂ' →
        /// 'AB'.
        /// </summary>
        public string vbStrNarrowUpper(string s)
        {

            return vbStrUpperCase(vbStrNarrow(s));
        }

        /// <summary>
        /// Maps full-width hiragana to katakana.
        /// </summary>
        public string vbStrKana(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_KATAKANA);
        }

        /// <summary>
        /// Widens first, so half-width katakana become full-width before the hiragana mapping.
        /// ASCII letters and digits are widened too.
        /// </summary>
        public string vbStrHira(string s)
        {
            return strConv(vbStrWide(s), dwMapFlags.LCMAP_HIRAGANA);
        }

        /// <summary>
        /// Widens, upper-cases with String.ToUpper under the current culture, then maps hiragana to
        /// katakana.
        /// </summary>
        public string vbStrWideUpper(string s)
        {
            return vbStrKana(strConv(s, dwMapFlags.LCMAP_FULLWIDTH).ToUpper());
        }

        /// <summary>
        /// 文字列分割
        /// </summary>
        /// <param name="s"></param>
        /// <param name="Sepalater1"></param>
        /// <returns></returns>
        public string[] strSplit(string s, string Sepalater1)
        {
            // A single separator used for both slots.
            return strSplit(s, Sepalater1, Sepalater1);
        }

        /// <summary>
        /// 文字列分割
        /// </summary>
        /// <param name="s"></param>
        /// <param name="Sepalater1"></param>
        /// <param name="Sepalater2"></param>
        /// <returns></returns>
        public string[] strSplit(string s, string Sepalater1, string Sepalater2)
        {
            // Splits at single-character separators and, unlike String.Split, drops empty pieces:
            // 'a,,b,' → {a, b}. Each input character is compared as a one-character string, so a
            // separator longer than one character never matches and the text stays in one piece.
            List<string> a = new List<string>();
            string b = "";
            for (int i = 0; i < s.Length; i++)
            {
                string str = s.Substring(i, 1);
                if (str.Equals(Sepalater1) || str.Equals(Sepalater2))
                {
                    if(b.Length>0)
                    { 
                        a.Add(b);
                        b = "";
                    }
                }
                else
                {
                    b += str;
                }
            }
            if(b.Length>0)
            { 
                a.Add(b);
            }

            string[] result = new string[a.Count];
            for (int i = 0; i < a.Count; i++)
            {
                result[i] = a[i];
            }
            return result;
        }

        /// <summary>
        /// 文字列分割
        /// </summary>
        /// <param name="s"></param>
        /// <param name="Sepalater"></param>
        /// <returns></returns>
        public string[] strSplit(string s, char Sepalater)
        {
            // Plain String.Split, which keeps empty pieces, unlike the string-separator overloads.
            // getYYMMDD relies on this overload.
            return s.Split(Sepalater);
        }

        /// <summary>
        /// 文字列分割比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitCompare(string s, string comparestr)
        {
            // Default separators are space and comma.
            return strSplitCompare(s, " ", ",", comparestr);
        }

        /// <summary>
        /// 文字列分割比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitCompare(string s, string Sepalater1, string comparestr)
        {
            return strSplitCompare(s, Sepalater1, Sepalater1, comparestr);
        }

        /// <summary>
        /// 文字列分割比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitCompare(string s, string Sepalater1, string Sepalater2, string comparestr)
        {
            // True when comparestr equals one of the pieces of s exactly. With s 'a b,c', 'b' →
            // true and 'ab' → false. An empty comparestr matches any non-empty s, and an empty s
            // matches only an empty comparestr.
            bool flg = false;
            if (s.Length > 0)
            {
                if (comparestr.Length > 0)
                {
                    string[] str = this.strSplit(s, Sepalater1, Sepalater2);
                    foreach (string ss in str)
                    {
                        if (ss.Equals(comparestr))
                        {
                            flg = true;
                            break;
                        }
                    }
                }
                else
                {
                    flg = true;
                }
            }
            else
            {
                if (comparestr.Length <= 0)
                {
                    flg = true;
                }
            }
            return flg;
        }

        /// <summary>
        /// 文字列分割包含比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitContains(string s, string comparestr)
        {
            // Default separators are space and comma.
            return strSplitContains(s, " ", ",", comparestr);
        }

        /// <summary>
        /// 文字列分割包含比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitSontains(string s, string Sepalater1, string comparestr)
        {
            // Single-separator form that delegates to strSplitContains.
            return strSplitContains(s, Sepalater1, Sepalater1, comparestr);
        }

        /// <summary>
        /// 文字列分割包含比較
        /// </summary>
        /// <param name="s"></param>
        /// <param name="comparestr"></param>
        /// <returns></returns>
        public bool strSplitContains(string s, string Sepalater1, string Sepalater2, string comparestr)
        {
            // Splits comparestr, not s, into words and requires each word to appear somewhere in s
            // as a substring: s 'east station' with 'st sta' → true. Empty-input rules are the
            // same as in strSplitCompare.
            bool flg = false;
            if (s.Length > 0)
            {
                if (comparestr.Length > 0)
                {
                    flg = true;
                    string[] str = this.strSplit(comparestr, Sepalater1, Sepalater2);
                    foreach (string ss in str)
                    {
                        if (!s.Contains(ss))
                        {
                            flg = false;
                            break;
                        }
                    }
                }
                else
                {
                    flg = true;
                }
            }
            else
            {
                if (comparestr.Length <= 0)
                {
                    flg = true;
                }
            }
            return flg;
        }

        /// <summary>
        /// 改行を考慮した前処理
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string csv_file_beforeprocess(string filename)
        {
            // Uses Encoding.Default.
            return this.csv_file_beforeprocess(filename, Encoding.Default);
        }

        /// <summary>
        /// 改行を考慮した前処理
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string csv_file_beforeprocess(string filename, Encoding enc)
        {
            // Reads the whole file and removes the tabs, CRs, LFs and 0x1A end marks that sit
            // inside double-quoted fields, so each record fits on one physical line for
            // strSplitCSV. Line breaks inside quotes are removed, not turned into spaces. A
            // doubled quote flips the state twice and leaves it unchanged. A missing file gives
            // ''.
            StringBuilder sb = new StringBuilder();
            sb.Clear();
            string dat = readFile(filename, enc);
            Boolean flg = false;
            for (int i = 0; i < dat.Length; i++)
            {
                // 一文字取得
                string str = dat.Substring(i, 1);
                // The state flips before the test, so the opening quote is copied while already
                // 'inside'. Both quote marks are kept in the output.
                if (str.Equals("\""))
                {
                    flg = !flg;
                }

                if (flg)
                {
                    if (str.Equals("\t") || str.Equals("\n") || str.Equals("\r")
                        || str.Equals("\x1a"))
                    {

                    }
                    else
                    {
                        sb.Append(str);
                    }
                }
                else
                {
                    sb.Append(str);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// CSV形式文字列分割
        /// 改行を考慮する場合はあらかじめcsv_file_beforeprocessで前処理
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string[] strSplitCSV(string s)
        {
            // Allows up to 100000 columns.
            return this.strSplitCSV(s, 100000);
        }

        /// <summary>
        /// CSV形式文字列分割
        /// 改行を考慮する場合はあらかじめcsv_file_beforeprocessで前処理
        /// </summary>
        /// <param name="s"></param>
        /// <param name="maxColumn"></param>
        /// <returns></returns>
        public string[] strSplitCSV(string s, int maxColumn)
        {
            // Splits one record at ',', tab or '=' found outside double quotes. Quote marks are
            // removed and separators inside quotes are kept. CR, LF and 0x1A are stripped first.
            // Example: '"a,b",c=d' → {a,b | c | d}. A doubled quote inside a field flips twice and
            // disappears. Past maxColumn fields the array index throws inside the try, and only
            // the first maxColumn fields come back.
            StringBuilder[] A = new StringBuilder[maxColumn];
            int s1 = 0;
            int k = 0;
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            s = s.Replace("\r", "").Replace("\n", "").Replace("\x1a", "");
            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    string b = s.Substring(i, 1);
                    if (b.Equals("\""))
                    {
                        if (s1 == 0)
                        {
                            s1 = 1;
                        }
                        else
                        {
                            s1 = 0;
                        }
                    }
                    // Treating '=' as a separator is what lets _registryFromFile split
                    // '"name"="value"' lines.
                    if (b.Equals(",") || b.Equals("\t") || b.Equals("="))
                    {
                        if (s1 == 0)
                        {
                            A[k] = new StringBuilder();
                            A[k].Length = 0;
                            A[k].Append(sb.ToString());
                            sb.Length = 0;
                            k++;
                        }
                        else
                        {
                            sb.Append(b);
                        }
                    }
                    else
                    {
                        if (!b.Equals("\""))
                        {
                            sb.Append(b);
                        }
                    }
                }
                // The last field is always added, even when empty, so 'a,' → {a, ''} and '' →
                // {''}. null comes back only when maxColumn is 0.
                A[k] = new StringBuilder();
                A[k].Length = 0;
                A[k].Append(sb.ToString());
                k++;
            }
            catch (Exception) { }

            if (k > 0)
            {
                string[] result = new string[k];
                for (int i = 0; i < k; i++)
                {
                    result[i] = A[i].ToString();
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Adds ' AND ' only to a non-empty condition, so conditions chain without a leading AND:
        /// sqlAND('') + x → x, and sqlAND('a=1') + x → 'a=1 AND ' + x.
        /// </summary>
        public string sqlAND(string str)
        {
            string result = str;
            if (str.Length > 0)
            {
                result = result + " AND ";
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL string literal: it's → it''s.
        /// </summary>
        public string sqlDD(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// ワイルドカード対応　AND、OR、NOT、指定可能
        /// </summary>
        /// <param name="field"></param>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public string sqlSearchStr(string field, string sqlStr)
        {
            // Turns a free-text search into a LIKE condition on field. The input is cleaned, split
            // into words, and each word is classed as AND, NOT, '(', ')', OR or a search term. One
            // word gives a single LIKE. Several words are joined with OR by default and with AND
            // after an AND keyword, and NOT makes the next term NOT LIKE. The whole expression is
            // then OR-ed with a LIKE on the full cleaned text.
            string result = "";

            // Room for 10000 words, and n is not checked against it, so input must split into
            // fewer than 10000 words.
            string[] d = new string[10000];
            int[] fl = new int[10000];
            int n = 0;
            for (int k = 0; k < 10000; k++)
            {
                d[k] = "";
                fl[k] = 0;
            }
            if (sqlStr.Length > 0 && field.Length > 0)
            {
                //                  デリミタ調整
                field = "[" + field.Replace("[", "").Replace("]", "") + "]";
                // '?' becomes the AND keyword with spaces around it, so 'a?b' searches for both a
                // and b.
                sqlStr = sqlStr.Replace("?", " AND ");
                // After this line only full-width parentheses can form grouping tokens, and no
                // quote is left to suspend word splitting below.
                sqlStr = sqlStr.Replace("(", " ").Replace(")", " ").Replace("'", " ").Replace("\"", " ");

                // sql命令文字対策
                string wstr = sqlStr;
                sqlStr = "";
                // Cuts the text at the first '/', '*', '#' or control character: 'abc*def' keeps
                // 'abc'. A non-ASCII character encodes as '?' (63) in ASCII and is therefore kept.
                for (int i = 0; i < wstr.Length; i++)
                {
                    string str = wstr.Substring(i, 1);
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);
                    //記号・制御文字以降は切り捨て
                    if (str.Equals("/") || str.Equals("*") || str.Equals("#")
                        || (bytes.Length == 1 && bytes[0] < 32))
                    {
                        break;
                    }
                    else
                    {
                        sqlStr += str;
                    }
                }

                // Quotes were already replaced, so bf stays true and every space, full-width space
                // or ';' ends a word.
                Boolean bf = true;
                //語句に分解
                for (int i = 0; i < sqlStr.Length; i++)
                {
                    string x = sqlStr.Substring(i, 1);
                    if (x.Equals("'") || x.Equals("\""))
                    {
                        bf = !bf;
                    }
                    else if (bf)
                    {
                        // Repeated or leading separators leave empty slots. The builder skips
                        // those, but they still count in n, so ' a' takes the several-word path.
                        if (x.Equals(" ") || x.Equals("　") || x.Equals(";"))
                        {
                            n++;
                        }
                        else if (x.Equals("!"))
                        {
                            if (d[n].Length > 0)
                            {
                                n++;
                            }
                            d[n] += "not";
                            n++;
                        }
                        else if (x.Equals("(") || x.Equals("（"))
                        {
                            if (d[n].Length > 0)
                            {
                                n++;
                            }
                            d[n] += "(";
                            n++;
                        }
                        else if (x.Equals(")") || x.Equals("）"))
                        {
                            if (d[n].Length > 0)
                            {
                                n++;
                            }
                            d[n] += ")";
                            n++;
                        }
                        else
                        {
                            d[n] += x;
                        }
                    }
                    else
                    {
                        d[n] += x;
                    }
                }
                if (d[n].Length > 0)
                {
                    n++;
                }

                for (int i = 0; i < n; i++)
                {
                    // Narrowing and upper-casing make keywords case- and width-insensitive: 'ａｎｄ'
                    // and 'And' both count as AND.
                    string str = vbStrNarrow(d[i]).ToUpper();
                    fl[i] = 0;
                    if (str.Equals("AND"))
                    {
                        fl[i] = 1;
                    }
                    else if (str.Equals("NOT"))
                    {
                        fl[i] = 2;
                    }
                    else if (str.Equals("("))
                    {
                        fl[i] = 3;
                    }
                    else if (str.Equals(")"))
                    {
                        fl[i] = 4;
                    }
                    else if (str.Equals("OR"))
                    {
                        fl[i] = 5;
                    }
                }

                //結果
                result = "";

                // Single word: a leading or trailing '%', or a '?', is taken as wildcards the user
                // supplied and is used as typed. Otherwise the word is wrapped in '%'. With field
                // Name, 'abc' → "[Name] LIKE '%abc%'" and 'abc%' → "[Name] LIKE 'abc%'".
                if (n == 1)
                {
                    if (leftStr(d[0], 1).Equals("*") || rightStr(d[0], 1).Equals("*") || leftStr(d[0], 1).Equals("%") || rightStr(d[0], 1).Equals("%") || d[0].Contains("?"))
                    {
                        result = field + " LIKE '" + d[0].Replace("*", "%") + "'";
                    }
                    else
                    {
                        result = field + " LIKE '%" + d[0] + "%'";
                    }
                }
                else
                {
                    // bool1 false means the next term is negated. comeChr is the connector written
                    // before the next term and goes back to OR after every term.
                    Boolean bool1 = true;
                    string comeChr = "OR";
                    for (int i = 0; i < n; i++)
                    {
                        if (d[i].Length > 0)
                        {
                            switch (fl[i])
                            {
                                case 1:
                                    comeChr = "AND";
                                    bool1 = true;
                                    break;
                                case 2:
                                    bool1 = false;
                                    break;
                                // Parentheses are copied into the expression and clear the
                                // connector.
                                case 3:
                                    result += "(";
                                    comeChr = "";
                                    bool1 = true;
                                    break;
                                case 4:
                                    result += ")";
                                    comeChr = "";
                                    bool1 = true;
                                    break;
                                case 5:
                                    comeChr = "OR";
                                    bool1 = true;
                                    break;
                                default:
                                    // A connector is written only between terms, never before the
                                    // first.
                                    if (result.Length > 0 && comeChr.Length > 0)
                                    {
                                        result = result + " " + comeChr + " ";
                                    }
                                    if (bool1)
                                    {
                                        if (leftStr(d[i], 1).Equals("*") || rightStr(d[i], 1).Equals("*") || leftStr(d[i], 1).Equals("%") || rightStr(d[i], 1).Equals("%") || d[i].Contains("?"))
                                        {
                                            result = result + field + " LIKE '" + d[i].Replace("*", "%") + "'";
                                        }
                                        else
                                        {
                                            result = result + field + " LIKE '%" + d[i] + "%'";
                                        }
                                    }
                                    else
                                    {
                                        // Negated terms always use '%term%' and ignore any
                                        // wildcards the user typed.
                                        result = result + "(" + field + " NOT LIKE '%" + d[i] + "%')";
                                    }
                                    comeChr = "OR";
                                    bool1 = true;
                                    break;
                            }
                        }
                    }
                    // With field F and input 'a b', the result is "((([F] LIKE '%a%' OR [F] LIKE
                    // '%b%')) or [F] LIKE '%a b%' )", so the literal phrase also matches.
                    result = "(" + result + ")";
                    if (sqlStr.Length == 0)
                    {
                        sqlStr = " ";
                    }
                    if (result.Length > 0)
                    {
                        result = "((" + result + ") or " + field + " LIKE '%" + sqlStr + "%' )";
                    }
                    else
                    {
                        result = "([" + field + "] LIKE '%" + sqlStr + "%')";
                    }
                }
            }
            return result;
        }

        public string sqlSearchStr2(string field, string sqlStr)
        {
            // Simpler all-words search: splits on full-width space, space, full-width comma and
            // comma in turn and requires every piece to match '%piece%'. Quotes in the words are
            // doubled with sqlDD, while field is inserted as given. Empty pieces from repeated
            // separators still produce LIKE '%%', which matches any non-null value.
            string result = "";
            if (sqlStr.Length > 0 && field.Length > 0)
            {
                string[] strarr2 = sqlStr.Split('　');
                foreach (string strarr21 in strarr2)
                {
                    string[] strarr = strarr21.Split(' ');
                    foreach (string strarr1 in strarr)
                    {
                        string[] strarr0 = strarr1.Split('，');
                        foreach (string strarr00 in strarr0)
                        {
                            string[] strarrarr = strarr00.Split(',');
                            foreach (string word in strarrarr)
                            {
                                if (result.Length > 0)
                                {
                                    result += " AND ";
                                }
                                result += field + " LIKE '%" + sqlDD(word) + "%'";
                            }
                        }
                    }
                }
            }
            return result;
        }
       #endregion

       #region 日付系
        /// <summary>
        /// Turns a month-day entry into 'MM/dd' and ignores any year. With '/' or '.', the first
        /// two parts are read as month and day, so only month and day should come before the
        /// separators. Without separators the first four digits are used, left-padded with zeros:
        /// '315' → '0315' → '03/15', and '1225abc' → '12/25'. February allows 29. Invalid input
        /// gives ''.
        /// </summary>
        public string getMMDD(string value)
        {
            //											年は捨てて月、日を数値化
            string sStr = value.Replace(".", "/");
            string result = "";
            int mm = 0;
            int dd = 0;
            if (sStr.Contains("/"))
            {
                string[] dA = sStr.Split('/');
                if (dA.Length > 1)
                {
                    mm = this.intValue(dA[0]);
                    dd = this.intValue(dA[1]);
                }
            }
            else
            {
                sStr = this.getNumStr2(value);
                if (sStr.Length > 4)
                {
                    sStr = sStr.Substring(0, 4);
                }
                if (sStr.Length != 4)
                {
                    // prnLeftStr takes the first 4 - length bytes of '0000' as padding zeros.
                    sStr = prnLeftStr("0000", 4 - sStr.Length) + sStr;
                }
                mm = this.intValue(sStr.Substring(0, 2));
                dd = this.intValue(sStr.Substring(2, 2));
            }

            int ldom = 31;
            if (mm == 2)
            {
                ldom = 29;
            }
            else
            {
                switch (mm)
                {
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        ldom = 30;
                        break;
                    default:
                        break;
                }
            }
            if (1 <= mm && mm <= 12 && 1 <= dd && dd <= ldom)
            {
                result = mm.ToString("00") + "/" + dd.ToString("00");
            }

            // Checked after validation so that '99/99' passes through as a special value, although
            // 99 is no valid month.
            if (mm == 99 && dd == 99)
            {
                result = "99/99";
            }

            return result;
        }

        /// <summary>
        /// 年入力を西暦にする それ以外を排除
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getYY(string s)
        {
            // Accepts a year as digits or as an era-letter form, with era names in kanji first
            // reduced to M, T, S or H. Digits below 51 get 2000 added and 51 to 99 get 1900 ('5' →
            // 2005, '75' → 1975), and the year must then form a valid date. Letter forms are
            // accepted only when DateTime.Parse under the current culture reads them, and they are
            // returned as typed rather than as western years.
            string result = "";
            s = s.Replace("明治", "M").Replace("大正", "T").Replace("昭和", "S").Replace("平成", "H");
            if (s.Length > 0)
            {
                if ("0123456789".Contains(s.Substring(0, 1)))
                {
                    int i = this.intValue(s);
                    if (i < 51)
                    {
                        i += 2000;
                    }
                    else if (i < 100)
                    {
                        i += 1900;
                    }
                    s = i.ToString("0000");
                    // A year of 0 becomes 2000 by the below-51 rule. Years of 100 and above are
                    // used as they are.
                    if (this.isDate(s + "/01/01"))
                    {
                        result = s;
                    }
                }
                else
                {
                    try
                    {
                        // Whether an era-letter year parses depends entirely on the current
                        // culture's calendar settings.
                        string ss = DateTime.Parse(s + "/01/01").ToString(TIMESTR2);
                        if (this.isDate(ss))
                        {
                            result = s;
                        }
                    }
                    catch (Exception) { }
                }
            }
            return result;
        }

        public string getYYMMDD(string y, string m, string d)
        {
            // Joins the parts with '/' and applies the default AUTO mode.
            return getYYMMDD(y + "/" + m + "/" + d);
        }

        public string getYYMMDD(int year, int month, int day)
        {
            // Zero-padded into three parts, which makes getYYMMDD switch to NON. The AUTO passed
            // here therefore never shifts the year.
            return getYYMMDD(year.ToString("0000") + "/" + month.ToString("00") + "/" + day.ToString("00"), FUTUREMODE.AUTO);
        }

        /// <summary>
        /// Converts an era year using the fixed offsets for era numbers 1 to 4, for example era 4,
        /// year 10 → 1998. Any other era number treats year as a western year.
        /// </summary>
        public string getYYMMDD(int era, int year, int month, int day)
        {
            int y = year;

            // 1:明治 2:大正 3:昭和 4:平成
            if (era == 1)
            {
                y = 1867 + year;
            }
            else if (era == 2)
            {
                y = 1911 + year;
            }
            else if (era == 3)
            {
                y = 1925 + year;
            }
            else if (era == 4)
            {
                y = 1988 + year;
            }

            return getYYMMDD(y, month, day);
        }

        public string getYYMMDD(string s)
        {
            return getYYMMDD(s, FUTUREMODE.AUTO);
        }

        //                      入力されたyyyy/MM/ddを返す
        public string getYYMMDD(string s, int mode)
        {
            // The int is cast straight to FUTUREMODE. Values outside 0–3 fall to the switch
            // default and act like NON.
            return getYYMMDD(s, (FUTUREMODE)mode);
        }

        /// <summary>
        /// Parses loosely typed date entry into 'yyyy/MM/dd', or '' when it cannot. The input is
        /// trimmed, narrowed and upper-cased. 'T' means today, 'Y' yesterday, and '9999/99/99'
        /// passes through unchanged. '.' and '-' become '/', and the parts are read by count and
        /// length. getMMDD validates the month and day and getYY the year. When only a month and
        /// day were typed, the current year is assumed and futuremode may move the result a year
        /// forward or back.
        /// </summary>
        public string getYYMMDD(string str, FUTUREMODE futuremode)
        {
            string result = "";

            string st1 = vbStrNarrowUpper(srTrim(str));

            //                          入力がある場合のみ
            if (st1.Length > 0)
            {
                if (st1.Equals("9999/99/99"))
                {
                    result = st1;
                }
                else if (st1.Equals("T") || st1.Equals("t"))
                {
                    result = timeToDay();
                }
                else if (st1.Equals("Y") || st1.Equals("y"))
                {
                    result = dateSpan(timeToDay(), -1);
                }
                else
                {
                    //                      yyyy/MM/ddを基本とする
                    st1 = st1.Replace(".", "/").Replace("-", "/");

                    string y = DateTime.Now.ToString("yyyy");
                    string m = "";
                    string d = "";
                    //                      分解する
                    string[] A = strSplit(st1, '/');
                    // The char overload of strSplit is String.Split, so empty parts are kept:
                    // '3//15' has three parts with an empty middle one.
                    switch (A.Length)
                    {
                        case 0:
                            st1 = "";
                            break;
                        case 1:
                            // One part is read by its length: 4 digits as MMdd in the current
                            // year, 6 as yyMMdd, 7 as a three-digit year then MMdd, 8 as yyyyMMdd.
                            // Any other length leaves m and d empty and ends in ''. Example:
                            // '0315' → 03/15 of the current year, and '990315' → year 99, which
                            // getYY reads as 1999.
                            if (A[0].Length == 4)
                            {
                                m = A[0].Substring(0, 2);
                                d = A[0].Substring(2, 2);
                            }
                            else if (A[0].Length == 6)
                            {
                                y = A[0].Substring(0, 2);
                                m = A[0].Substring(2, 2);
                                d = A[0].Substring(4, 2);
                                futuremode = FUTUREMODE.NON;
                            }
                            else if (A[0].Length == 7)
                            {
                                y = A[0].Substring(0, 3);
                                m = A[0].Substring(3, 2);
                                d = A[0].Substring(5, 2);
                                futuremode = FUTUREMODE.NON;
                            }
                            else if (A[0].Length == 8)
                            {
                                y = A[0].Substring(0, 4);
                                m = A[0].Substring(4, 2);
                                d = A[0].Substring(6, 2);
                                futuremode = FUTUREMODE.NON;
                            }
                            break;
                        case 2:
                            // Two short parts are month and day in the current year ('3/15').
                            // Otherwise the first part is the year and the second is MMdd when it
                            // has four characters, or a month with day 1.
                            if (A[0].Length < 3 && A[1].Length < 3)
                            {
                                m = A[0];
                                d = A[1];
                            }
                            else
                            {
                                y = A[0];
                                futuremode = FUTUREMODE.NON;
                                if (A[1].Length == 4)
                                {
                                    m = A[1].Substring(0, 2);
                                    d = A[1].Substring(2, 2);
                                }
                                else
                                {
                                    m = A[1];
                                    d = "1";
                                }
                            }
                            break;
                        default:
                            y = A[0];
                            m = A[1];
                            d = A[2];
                            futuremode = FUTUREMODE.NON;
                            break;
                    }
                    //      yyyyで初期化しているので少なくとも月日を入れていればこちらに来る
                    try
                    {
                        // getMMDD validates the month and day. Its '99/99' value fails TryParse
                        // here and gives ''.
                        string tmpstr = getMMDD(m + "/" + d);
                        DateTime dt;
                        //                          nの方はチェック必須
                        if (tmpstr.Length > 0
                            && DateTime.TryParse(getYY(y) + "/" + tmpstr, out dt))
                        {
                            st1 = DateTime.Parse(getYY(y) + "/" + tmpstr).ToString(TIMESTR2);

                            if (this.isDate(st1))
                            {
                                result = st1;
                                // A year shift can happen only for the forms with an implied year
                                // (four digits, or two short parts), because every branch with an
                                // explicit year set futuremode to NON.
                                switch (futuremode)
                                {
                                    // FUTUREONLY: a date before today moves to next year, and
                                    // today counts as future.
                                    case FUTUREMODE.FUTUREONLY:
                                        if (timeToDay().CompareTo(st1) <= 0)
                                        {

                                        }
                                        else
                                        {
                                            int n = this.intValue(st1.Substring(0, 4)) + 1;
                                            result = n.ToString("0000") + st1.Substring(4, 6);
                                        }
                                        break;
                                    // PASSONLY: a date after today moves to last year.
                                    case FUTUREMODE.PASSONLY:
                                        if (timeToDay().CompareTo(st1) >= 0)
                                        {

                                        }
                                        else
                                        {
                                            int n = this.intValue(st1.Substring(0, 4)) - 1;
                                            result = n.ToString("0000") + st1.Substring(4, 6);
                                        }
                                        break;
                                    // AUTO: only a date more than 180 days before today moves to
                                    // next year, so recent past entries stay in this year. A
                                    // month-day that fell 200 days ago gives that day next year,
                                    // while one from 100 days ago stays.
                                    case FUTUREMODE.AUTO:
                                        {
                                            string s1 = dateSpan(timeToDay(), -180);
                                            if (s1.CompareTo(st1) > 0)
                                            {
                                                int n = this.intValue(st1.Substring(0, 4)) + 1;
                                                result = n.ToString("0000") + st1.Substring(4, 6);
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            return result;
        }

        /// <summary>
        /// Produces an eight-digit yyyyMMdd key. Empty input gives '00000000' when lot is true and
        /// '' otherwise. Parsable input is the getYYMMDD result without slashes. Four-digit input
        /// that does not parse is retried as year-month ('20' + str + '01') and six-digit input as
        /// yyyyMM + '01'; on success the day is set to '00' to stand for the whole month.
        /// Eight-character input that does not parse is returned unchanged.
        /// </summary>
        public string getYYMMDD_JDNET(string str, bool lot)
        {
            string res = "";
            if (str.Length == 0)
            {
                if (lot)
                {
                    res = indexKETA;
                }
            }
            else
            {
                if (this.getYYMMDD(str).Length>0)
                {
                    res = this.getYYMMDD(str).Replace("/", "");
                }
                else
                {
                    if (str.Length == 4)
                    {
                        string s2 = "20" + str + "01";
                        if (this.getYYMMDD(s2).Length > 0)
                        {
                            res = this.getYYMMDD(s2).Replace("/", "").Substring(0, 6) + "00";
                        }
                    }
                    else if (str.Length == 6)
                    {
                        string s2 = str + "01";
                        if (this.getYYMMDD(s2).Length > 0)
                        {
                            res = this.getYYMMDD(s2).Replace("/", "").Substring(0, 6) + "00";
                        }
                    }
                    else if (str.Length == 8)
                    {
                        res = str;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 年の補完方法
        /// </summary>
        public enum FUTUREMODE
        {
            /// <summary>
            /// NON keeps the year as typed or assumed. The other modes are applied in the switch in
            /// getYYMMDD.
            /// </summary>
            NON = 0,
            FUTUREONLY = 1,
            PASSONLY = 2,
            AUTO = 3,
        }

        public struct YMD
        {
            /// <summary>
            /// enabled stays false and every part stays 0 when the input could not be read.
            /// </summary>
            public int y, m, d;
            public bool enabled;
        }

        /// <summary>
        /// 日付文字列を分解
        /// </summary>
        /// <param name="datestr"></param>
        /// <returns></returns>
        public YMD GetYMD(string datestr)
        {
            // Passes the input through getYYMMDD in AUTO mode and slices the fixed positions of
            // 'yyyy/MM/dd'. The '9999/99/99' value fails isDate and comes back disabled.
            YMD ymd;
            ymd.y = 0;
            ymd.m = 0;
            ymd.d = 0;
            ymd.enabled = false;
            string d = this.getYYMMDD(datestr);
            if (this.isDate(d))
            {
                ymd.y = this.intValue(d.Substring(0, 4));
                ymd.m = this.intValue(d.Substring(5, 2));
                ymd.d = this.intValue(d.Substring(8, 2));
                ymd.enabled = true;
            }
            return ymd;
        }

        public string getYearsOld(int y, int m, int d)
        {
            return getYearsOld(y.ToString(), m.ToString(), d.ToString());
        }

        /// <summary>
        /// Expects 'yyyy/MM/dd', and anything else gives ''.
        /// </summary>
        public string getYearsOld(string date)
        {
            string res = "";
            if (this.isDate(date))
            {
                res = this.getYearsOld(date.Substring(0, 4), date.Substring(5, 2), date.Substring(8, 2));
            }
            return res;
        }

        /// <summary>
        /// Age in completed years. Both dates become yyyyMMdd integers, and the difference is
        /// divided by 10000 and floored. With birth month-day 0615, on 0614 thirty years later the
        /// difference is 299999 and gives 29, and a day later 300000 gives 30.
        /// </summary>
        public string getYearsOld(string y, string m, string d)
        {
            string res = "";
            if (y.Length > 0 || m.Length > 0 || d.Length > 0)
            {
                // Goes through getYYMMDD, so loosely typed parts are accepted and normalised
                // first.
                string mdd = this.getYYMMDD(y + "/" + m + "/" + d);
                DateTime dt;
                if (this.isDate(mdd) && DateTime.TryParse(mdd, out dt))
                {
                    // Comparing yyyyMMdd as numbers handles the not-yet-had-a-birthday case
                    // without any month or day logic.
                    long n1 = Convert.ToInt64(DateTime.Now.ToString("yyyyMMdd"));
                    long n2 = Convert.ToInt64(dt.ToString("yyyyMMdd"));
                    res = (Math.Floor((n1 - n2) / 10000d)).ToString();
                }
            }
            return res;
        }

        /// <summary>
        /// True when the day equals the month's length, leap years included.
        /// </summary>
        public bool chkLastDayForMonth(string date)
        {
            bool flg = false;
            if (this.isDate(date))
            {
                int d = this.intValue(date.Substring(8, 2));
                int l = this.LastDayForMonth(date);
                if (d == l)
                {
                    flg = true;
                }
            }
            return flg;
        }

        /// <summary>
        /// 0 for anything isDate rejects. DateTime.DaysInMonth takes leap years into account.
        /// </summary>
        public int LastDayForMonth(string date)
        {
            int res = 0;
            if (this.isDate(date))
            {
                int y = this.intValue(date.Substring(0, 4));
                int m = this.intValue(date.Substring(5, 2));

                if (DateTime.MinValue.Year <= y && y <= DateTime.MaxValue.Year
                    && DateTime.MinValue.Month <= m && m <= DateTime.MaxValue.Month)
                {
                    res = DateTime.DaysInMonth(y, m);
                }
            }
            return res;
        }

        /// <summary>
        /// 単位は全て「日付」
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public int dateDiff(string d1, string d2)
        {
            // Whole days from d1 to d2, negative when d2 is earlier. Invalid input gives -1, which
            // looks the same as d2 being one day before d1.
            int res = -1;
            DateTime dd1, dd2;
            if (this.isDate(d1) && this.isDate(d2) && DateTime.TryParse(d1, out dd1) && DateTime.TryParse(d2, out dd2))
            {
                res = (int)dd2.Subtract(dd1).TotalDays;
            }
            return res;
        }

        /// <summary>
        /// 締日から指定月の開始日と終了日を返す
        /// </summary>
        /// <param name="y">属する年</param>
        /// <param name="m">属する月</param>
        /// <param name="shimebi">締日</param>
        /// <param name="startDate">開始</param>
        /// <param name="endDate">終端</param>
        /// <returns></returns>
        public bool getMonthDay(int y, int m, string shimebi,
            ref string startDate, ref string endDate)
        {
            // Returns the billing period that ends in month m of year y for a closing day. A
            // closing day of 29 or more, or an invalid one (treated as 31), means the calendar
            // month. Otherwise the period runs from the day after the previous month's closing day
            // to month m's closing day: closing day 20, month 3 → the 21st of month 2 to the 20th
            // of month 3. Years up to 50 get 2000 added, 51–99 get 1900, and 0 means this year.
            bool flg = false;
            startDate = "";
            endDate = "";

            int nShimebi = this.intValue(shimebi);
            if (!(1 <= nShimebi && nShimebi <= 31))
            {
                nShimebi = 31;
            }

            if (y == 0)
            {
                y = this.intValue(DateTime.Now.ToString("yyyy"));
            }
            else if (y <= 50)
            {
                y += 2000;
            }
            else if (y < 100)
            {
                y += 1900;
            }

            // An invalid month becomes 0, so isDate fails, the method returns false and both dates
            // stay ''.
            if (m < 1 || m > 12)
            {
                m = 0;
            }

            if (this.isDate(y.ToString("0000") + "/" + m.ToString("00") + "/01"))
            {
                if (nShimebi >= 29)
                {
                    startDate = y.ToString("0000") + "/" + m.ToString("00") + "/01";
                    endDate = y.ToString("0000") + "/" + m.ToString("00") + "/" + DateTime.DaysInMonth(y, m).ToString("00");
                }
                else
                {
                    endDate = y.ToString("0000") + "/" + m.ToString("00") + "/" + (nShimebi).ToString("00");
                    m = m - 1;
                    if (m < 1)
                    {
                        m = 12;
                        y = y - 1;
                    }
                    // Built with DateTime, so the previous month must contain the closing day.
                    // With closing days up to 28, every month does.
                    startDate = new DateTime(y, m, nShimebi).AddDays(1).ToString(TIMESTR2);
                }
                flg = true;
            }
            return flg;
        }

        public string getMonthGatsudo(string date, string shimebi)
        {
            int refy = 0;
            int refm = 0;
            return getMonthGatsudo(date, shimebi, ref refy, ref refm);
        }

        /// <summary>
        /// Returns 'yyyyMM' of the billing month a date belongs to. With a closing day below 29,
        /// days after it belong to the next month, and December rolls into January of the next
        /// year. Otherwise it is the calendar month. Closing day 20: the 25th of month 3 → month 4,
        /// while the 20th stays in month 3. Invalid dates give '000000', and refy and refm are set
        /// to 0.
        /// </summary>
        public string getMonthGatsudo(string date, string shimebi, ref int refy, ref int refm)
        {
            int nShimebi = this.intValue(shimebi);
            if (!(1 <= nShimebi && nShimebi <= 31))
            {
                nShimebi = 31;
            }

            int y = 0, m = 0;
            refy = 0;
            refm = 0;

            if (this.isDate(date))
            {
                // The date already passed isDate, so getYYMMDD takes its three-part branch and
                // returns it unchanged.
                string d = this.getYYMMDD(date);

                int y1 = this.intValue(d.Substring(0, 4));
                int m1 = this.intValue(d.Substring(5, 2));
                int d1 = this.intValue(d.Substring(8, 2));

                if (nShimebi < 29 && nShimebi < d1)
                {
                    m1++;
                    if (m1 > 12)
                    {
                        m1 = 1;
                        y1++;
                    }
                }
                y = y1;
                m = m1;
            }
            refy = y;
            refm = m;
            return y.ToString("0000") + m.ToString("00");
        }

        /// <param name="currentDate"></param>
        /// <param name="sDay">毎週の始まりベースを１として何番目に設定するか</param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public bool getWeekDay(string currentDate, int sDay, ref string startDate, ref string endDate)
        {
            // Finds the 7-day span containing currentDate whose first weekday is chosen by sDay.
            // After the increment below, 1 means a Monday start, 6 Saturday and 7 Sunday, and 7 is
            // also the fallback for values outside 1–7. Example: sDay 1 on a Wednesday starts two
            // days earlier, on Monday, and ends six days after that. On a Sunday it starts six
            // days earlier.
            bool flg = false;
            startDate = "";
            endDate = "";
            if (!(1 <= sDay && sDay <= 7))
            {
                sDay = 7;
            }
            sDay++;
            if (sDay > 7)
            {
                sDay = 1;
            }

            if (this.isDate(currentDate))
            {
                // dy numbers the weekdays 1 (Sunday) to 7. A positive difference is moved back a
                // week, so the start is never after currentDate.
                int dy = this.getWeekDayNumber(currentDate) + 1;
                int ddy = sDay - dy;
                if (ddy > 0)
                {
                    ddy -= 7;
                }
                //                  切るべき日にちを定義
                startDate = this.dateSpan(currentDate, ddy);
                endDate = this.dateSpan(startDate, 6);
                flg = true;
            }
            return flg;
        }

        /// <summary>
        /// 日曜日が０で始まり、土曜日は６
        /// </summary>
        /// <param name="date1"></param>
        /// <returns></returns>
        public int getWeekDayNumber(string date1)
        {
            // Same numbering as getYoubi, but the input must first pass isDate as 'yyyy/MM/dd'.
            int n = -1;
            DateTime dt;
            if (this.isDate(date1) && DateTime.TryParse(date1, out dt))
            {
                switch (dt.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        n = 0;
                        break;
                    case DayOfWeek.Monday:
                        n = 1;
                        break;
                    case DayOfWeek.Tuesday:
                        n = 2;
                        break;
                    case DayOfWeek.Wednesday:
                        n = 3;
                        break;
                    case DayOfWeek.Thursday:
                        n = 4;
                        break;
                    case DayOfWeek.Friday:
                        n = 5;
                        break;
                    case DayOfWeek.Saturday:
                        n = 6;
                        break;
                    default:
                        break;
                }
            }
            return n;
        }

        public string getWeekDayStr(string date1, string addStr)
        {
            // Single-kanji weekday name followed by addStr. '' for invalid dates, and then addStr
            // is not added either.
            string res = "";
            switch (this.getWeekDayNumber(date1))
            {
                case 0:
                    res = "日" + addStr;
                    break;
                case 1:
                    res = "月" + addStr;
                    break;
                case 2:
                    res = "火" + addStr;
                    break;
                case 3:
                    res = "水" + addStr;
                    break;
                case 4:
                    res = "木" + addStr;
                    break;
                case 5:
                    res = "金" + addStr;
                    break;
                case 6:
                    res = "土" + addStr;
                    break;
                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// 月２回締めで処理する場合
        /// </summary>
        /// <param name="currentDate"></param>
        /// <param name="sDay1"></param>
        /// <param name="sDay2"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public int getDoubleDay(string currentDate, int sDay1, int sDay2, ref string startDate, ref string endDate)
        {
            // Splits each month into two closing periods, closing on days sDay1 and sDay2 with
            // sDay1 < sDay2 expected, and returns the period containing currentDate plus its
            // closing day. Days sDay1+1 to sDay2 form the second period of the month. Days up to
            // sDay1 start after the previous month's sDay2, or on the 1st when sDay2 exceeds 30.
            // Example: sDay1 15 and sDay2 31 give the 1st–15th (returns 15) and the 16th to month
            // end (returns 31).
            int nn = sDay1;
            startDate = "";
            endDate = "";
            if (this.isDate(currentDate))
            {
                int y = this.intValue(currentDate.Substring(0, 4));
                int m = this.intValue(currentDate.Substring(5, 2));
                int d = this.intValue(currentDate.Substring(8, 2));
                if (d >= sDay1 + 1 && d <= sDay2)
                {
                    startDate = this.getDoubleDayDateCompensation(y, m, sDay1 + 1);
                    endDate = this.getDoubleDayDateCompensation(y, m, sDay2);
                    nn = sDay2;
                }
                else if (d <= sDay1)
                {
                    if (sDay2 > 30)
                    {
                        startDate = this.getDoubleDayDateCompensation(y, m, 1);
                    }
                    else
                    {
                        m--;
                        if (m < 1)
                        {
                            y--;
                            m = 12;
                        }
                        startDate = this.getDoubleDayDateCompensation(y, m, sDay2 + 1);
                    }
                    endDate = this.getDoubleDayDateCompensation(y, m, sDay1);
                    // When the start is not before the end, the end moves to the following month.
                    // Example: sDay1 10, sDay2 25, day 5 → start on the previous month's 26th, and
                    // the end moves from the previous month's 10th to this month's 10th.
                    if (startDate.CompareTo(endDate) >= 0)
                    {
                        m++;
                        if (m > 12)
                        {
                            y++;
                            m = 1;
                        }
                        endDate = this.getDoubleDayDateCompensation(y, m, sDay1);
                    }
                    nn = sDay1;
                }
                else
                {
                    startDate = this.getDoubleDayDateCompensation(y, m, sDay2 + 1);
                    endDate = this.getDoubleDayDateCompensation(y, m, sDay1);
                    // Days after sDay2: sDay1 10, sDay2 25, day 28 → start on this month's 26th,
                    // end on next month's 10th.
                    if (startDate.CompareTo(endDate) >= 0)
                    {
                        m++;
                        if (m > 12)
                        {
                            y++;
                            m = 1;
                        }
                        endDate = this.getDoubleDayDateCompensation(y, m, sDay1);
                    }
                    nn = sDay1;
                }
            }
            return nn;
        }

        /// <summary>
        /// Builds 'yyyy/MM/dd' and clamps the day to the month's length: day 31 in a 30-day month
        /// gives the 30th, and day 30 in February gives the 28th or 29th. An invalid year or month
        /// gives ''.
        /// </summary>
        private string getDoubleDayDateCompensation(int y, int m, int d)
        {
            string res = "";
            try
            {
                int midd = DateTime.DaysInMonth(y, m);
                if (midd < d)
                {
                    d = midd;
                }
                res = y.ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00");
                if (!this.isDate(res))
                {
                    res = "";
                }
            }
            catch (Exception) { }
            return res;
        }

        /// <summary>
        /// 入力日付が国民の休日か？
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsHoliday(string date)
        {
            // Reports the flag from IsGetHoliday, which always returns an object.
            bool res = false;
            HOLIDAY h = IsGetHoliday(date);
            if (h != null)
            {
                res = h.isholiday;
            }
            return res;
        }

        /// <summary>
        /// 入力日付の祝日情報を返す
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public HOLIDAY IsGetHoliday(string date)
        {
            // Always returns an object. For a valid date it holds the parsed parts and, when the
            // date is in that month's computed list, the holiday name and true. Substitute and
            // in-between holidays made by GetHolidaysInYear count too.
            HOLIDAY h = new HOLIDAY() { y = 0, m = 0, d = 0, date = date, name = "", isholiday = false };
            if (this.isDate(date))
            {
                int y = this.intValue(date.Substring(0, 4));
                int m = this.intValue(date.Substring(5, 2));
                int d = this.intValue(date.Substring(8, 2));

                h = new HOLIDAY() { y = y, m = m, d = d, date = date, name = "", isholiday = false };
                List<HOLIDAY> hlist = GetHolidaysInMonth(y, m);
                foreach (HOLIDAY h1 in hlist)
                {
                    if (date.Equals(h1.date))
                    {
                        h = new HOLIDAY() { y = y, m = m, d = d, date = date, name = h1.name, isholiday = true };
                        break;
                    }
                }
            }
            return h;
        }

        /// <summary>
        /// HOLIDAY型
        /// </summary>
        public class HOLIDAY
        {
            public int y;
            public int m;
            public int d;
            /// <summary>
            /// 'yyyy/MM/dd', the key that every lookup compares against.
            /// </summary>
            public string date;
            public string name;
            public bool isholiday;
        }

        /// <summary>
        /// jp holiday list
        /// </summary>
        private class HOLIDAYJPLIST
        {
            /// <summary>
            /// y1 to y2 is the inclusive range of years a rule applies to. m is the month, and d is
            /// the fixed day used by mode 0.
            /// </summary>
            public int y1;
            public int y2;
            public int m;
            public int d;
            /// <summary>
            /// mode as listed on GetHolidaysJpList. For mode 1, md1 is the occurrence count and md2
            /// the weekday with Sunday as 0.
            /// </summary>
            public int mode;
            public int md1;
            public int md2;
            public string name;
        }

        /// <summary>
        /// 指定年月の祝日を返す
        /// </summary>
        /// <param name="y"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public List<HOLIDAY> GetHolidaysInMonth(int y, int m)
        {
            // An invalid month falls back to the current month. The whole year is computed on
            // every call and then filtered.
            List<HOLIDAY> res = new List<HOLIDAY>();
            if (m < 1 || m > 12)
            {
                m = this.intValue(DateTime.Now.ToString("MM"));
            }
            List<HOLIDAY> hlist = GetHolidaysInYear(y);
            foreach (HOLIDAY h1 in hlist)
            {
                if (h1.m == m)
                {
                    res.Add(h1);
                }
            }
            return res;
        }

        /// <summary>
        /// Builds one year's holidays in three passes. First, table rules covering the year become
        /// dated entries. Second, each Sunday holiday on or after the first cutoff date adds a
        /// substitute on the first later day that is not a holiday. Third, from a later cutoff, an
        /// ordinary day lying between two holidays becomes a holiday. Year 0 means the current
        /// year.
        /// </summary>
        public List<HOLIDAY> GetHolidaysInYear(int y)
        {
            if (y == 0)
            {
                DateTime dt = DateTime.Now;
                y = this.intValue(dt.ToString("yyyy"));
            }

            List<HOLIDAY> resUncomplete = new List<HOLIDAY>();
            foreach (HOLIDAYJPLIST h1 in GetHolidaysJpList())
            {
                // Inclusive year-range check, and rules outside it are skipped.
                if (h1.y1 <= y && y <= h1.y2)
                {
                    int m = h1.m;
                    int d = h1.d;

                    // mode 0 keeps the fixed day, mode 1 computes the n-th weekday of the month,
                    // and modes 2 and 3 look the day up in year-based tables.
                    if (h1.mode == 1)
                    {
                        //              第n週の指定曜日
                        d = GetHolidaysCountsInMonth(y, m, h1.md1, h1.md2);
                    }
                    else if (h1.mode == 2)
                    {
                        //              春分
                        d = GetHolidaysSyunbun(y);
                    }
                    else if (h1.mode == 3)
                    {
                        //              秋分
                        d = GetHolidaysSyuubun(y);
                    }

                    resUncomplete.Add(new HOLIDAY()
                    {
                        y = y,
                        m = m,
                        d = d,
                        date = y.ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00"),
                        name = h1.name,
                        isholiday = true,
                    });
                }
            }

            //                          振替休日
            List<HOLIDAY> resUncomplete2 = new List<HOLIDAY>();
            foreach (HOLIDAY h1 in resUncomplete)
            {
                resUncomplete2.Add(h1);
                // Starting the day after a Sunday holiday, the loop skips consecutive first-pass
                // holidays and uses the first free day. A Sunday holiday followed by holidays on
                // Monday and Tuesday gives a substitute on Wednesday.
                if (this.getWeekDayNumber(h1.date) == 0
                    && h1.date.CompareTo("1973/04/12") >= 0)
                {
                    bool tf = true;
                    string day2 = h1.date;
                    while (tf)
                    {
                        day2 = dateSpan(day2, 1);
                        tf = false;
                        foreach (HOLIDAY h2 in resUncomplete)
                        {
                            if (h2.date.Equals(day2))
                            {
                                tf = true;
                                break;
                            }
                        }
                        if(tf == false)
                        { 
                            resUncomplete2.Add(new HOLIDAY()
                            {
                                y = intValue(day2.Substring(0, 4)),
                                m = intValue(day2.Substring(5, 2)),
                                d = intValue(day2.Substring(8, 2)),
                                date = day2,
                                name = "振替休日",
                                isholiday = true,
                            });
                        }
                    }
                }
            }

            //                          国民の休日
            List<HOLIDAY> resComplete = new List<HOLIDAY>();
            foreach (HOLIDAY h1 in resUncomplete2)
            {
                resComplete.Add(h1);
                // If the day two days earlier is a holiday and the day between is not, that middle
                // day is added: holidays on the 3rd and 5th make the 4th a holiday. The check runs
                // against the list that already contains the substitute holidays.
                string day2 = dateSpan(h1.date, -2);
                bool tf = false;
                foreach (HOLIDAY h2 in resUncomplete2)
                {
                    if (h2.date.Equals(day2))
                    {
                        tf = true;
                        break;
                    }
                }
                // Zero-padded 'yyyy/MM/dd' strings compare correctly by string order.
                if (tf && h1.date.CompareTo("1985/12/27") >= 0)
                {
                    day2 = dateSpan(h1.date, -1);
                    tf = false;
                    foreach (HOLIDAY h2 in resUncomplete2)
                    {
                        if (h2.date.Equals(day2))
                        {
                            tf = true;
                            break;
                        }
                    }
                    if (tf == false)
                    {
                        resComplete.Add(new HOLIDAY()
                        {
                            y = intValue(day2.Substring(0, 4)),
                            m = intValue(day2.Substring(5, 2)),
                            d = intValue(day2.Substring(8, 2)),
                            date = day2,
                            name = "国民の休日",
                            isholiday = true,
                        });
                    }
                }
            }

            // Later passes append entries out of order, and sorting by the date string restores
            // calendar order.
            return resComplete.OrderBy(x => x.date).ToList();
        }

        /// <summary>
        /// HOLIDAYJPLIST型
        /// </summary>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <param name="m"></param>
        /// <param name="d"></param>
        /// <param name="mode"></param>
        /// <param name="md1"></param>
        /// <param name="md2"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private HOLIDAYJPLIST SetHolidaysJp(int y1, int y2, int m, int d, int mode, int md1, int md2, string name)
        {
            return new HOLIDAYJPLIST() { y1 = y1, y2 = y2, m = m, d = d, mode = mode, md1 = md1, md2 = md2, name = name };
        }

        /// <summary>
        /// 日本の祝日一覧
        /// mode 0:固定日 1:第md1週のmd2曜日 2:春分日 3:秋分日
        /// </summary>
        /// <returns></returns>
        private List<HOLIDAYJPLIST> GetHolidaysJpList()
        {
            // Rule table of fixed-day, n-th-weekday and computed-day entries, each valid within
            // its own inclusive year range. It is rebuilt on every call, and row order does not
            // matter because the final list is sorted.
            return new List<HOLIDAYJPLIST>()
            {
                SetHolidaysJp(1874,1948,1,1,0,0,0,"四方節"),
                SetHolidaysJp(1949,9999,1,1,0,0,0,"元日"),
                SetHolidaysJp(1874,1948,1,3,0,0,0,"元始祭"),
                SetHolidaysJp(1874,1948,1,5,0,0,0,"新年宴会"),
                SetHolidaysJp(1949,1999,1,15,0,0,0,"成人の日"),
                SetHolidaysJp(2000,9999,1,0,1,2,1,"成人の日"),
                SetHolidaysJp(1874,1912,1,30,0,0,0,"孝明天皇祭"),
                SetHolidaysJp(1874,1948,2,11,0,0,0,"紀元節"),
                SetHolidaysJp(1967,9999,2,11,0,0,0,"建国記念の日"),
                SetHolidaysJp(2020,9999,2,23,0,0,0,"天皇誕生日"),
                SetHolidaysJp(1989,1989,2,24,0,0,0,"昭和天皇の大喪の礼"),
                SetHolidaysJp(1879,1948,3,0,2,0,0,"春季皇霊祭"),
                SetHolidaysJp(1949,2199,3,0,2,0,0,"春分の日"),
                SetHolidaysJp(1874,1948,4,3,0,0,0,"神武天皇祭"),
                SetHolidaysJp(1959,1959,4,10,0,0,0,"皇太子・明仁親王の結婚の儀"),
                SetHolidaysJp(1927,1948,4,29,0,0,0,"天長節"),
                SetHolidaysJp(1949,1988,4,29,0,0,0,"天皇誕生日"),
                SetHolidaysJp(1989,2006,4,29,0,0,0,"みどりの日"),
                SetHolidaysJp(2007,9999,4,29,0,0,0,"昭和の日"),
                SetHolidaysJp(2019,2019,5,1,0,0,0,"即位の日"),
                SetHolidaysJp(1949,9999,5,3,0,0,0,"憲法記念日"),
                SetHolidaysJp(2007,9999,5,4,0,0,0,"みどりの日"),
                SetHolidaysJp(1949,9999,5,5,0,0,0,"こどもの日"),
                SetHolidaysJp(1993,1993,6,9,0,0,0,"皇太子・徳仁親王の結婚の儀"),        
                SetHolidaysJp(1996,2002,7,20,0,0,0,"海の日"),
                SetHolidaysJp(2003,2019,7,0,1,3,1,"海の日"),
                SetHolidaysJp(2020,2020,7,23,0,0,0,"海の日"),
                SetHolidaysJp(2021,2021,7,22,0,0,0,"海の日"),
                SetHolidaysJp(2022,9999,7,0,1,3,1,"海の日"),
                SetHolidaysJp(1913,1926,7,30,0,0,0,"明治天皇祭"),
                SetHolidaysJp(2016,2019,8,11,0,0,0,"山の日"),
                SetHolidaysJp(2020,2020,8,10,0,0,0,"山の日"),
                SetHolidaysJp(2021,2021,8,8,0,0,0,"山の日"),
                SetHolidaysJp(2022,9999,8,11,0,0,0,"山の日"),
                SetHolidaysJp(1913,1926,8,31,0,0,0,"天長節"),
                SetHolidaysJp(1966,2002,9,15,0,0,0,"敬老の日"),
                SetHolidaysJp(2003,9999,9,0,1,3,1,"敬老の日"),
                SetHolidaysJp(1874,1878,9,17,0,0,0,"神嘗祭"),
                SetHolidaysJp(1878,1947,9,0,3,0,0,"秋季皇霊祭"),
                SetHolidaysJp(1948,2199,9,0,3,0,0,"秋分の日"),
                SetHolidaysJp(1966,1999,10,10,0,0,0,"体育の日"),
                SetHolidaysJp(2000,2019,10,0,1,2,1,"体育の日"),
                SetHolidaysJp(2020,2020,7,24,0,0,0,"スポーツの日"),
                SetHolidaysJp(2021,2021,7,23,0,0,0,"スポーツの日"),
                SetHolidaysJp(2022,9999,10,0,1,2,1,"スポーツの日"),
                SetHolidaysJp(1873,1879,10,17,0,0,0,"神嘗祭"),
                SetHolidaysJp(1913,1926,10,31,0,0,0,"天長節祝日"),
                SetHolidaysJp(1873,1911,11,3,0,0,0,"天長節"),
                SetHolidaysJp(1927,1947,11,3,0,0,0,"明治節"),
                SetHolidaysJp(1948,9999,11,3,0,0,0,"文化の日"),
                SetHolidaysJp(1990,1990,11,12,0,0,0,"即位の礼正殿の儀"),
                SetHolidaysJp(2019,2019,10,22,0,0,0,"即位礼正殿の儀"),
                SetHolidaysJp(1873,1947,11,23,0,0,0,"新嘗祭"),
                SetHolidaysJp(1948,9999,11,23,0,0,0,"勤労感謝の日"),
                SetHolidaysJp(1915,1915,11,10,0,0,0,"即位の礼"),
                SetHolidaysJp(1915,1915,11,14,0,0,0,"大嘗祭"),
                SetHolidaysJp(1915,1915,11,16,0,0,0,"大饗第1日"),
                SetHolidaysJp(1928,1928,11,10,0,0,0,"即位の礼"),
                SetHolidaysJp(1928,1928,11,14,0,0,0,"大嘗祭"),
                SetHolidaysJp(1928,1928,11,16,0,0,0,"大饗第1日"),
                SetHolidaysJp(1989,2018,12,23,0,0,0,"天皇誕生日"),
                SetHolidaysJp(1927,1947,12,25,0,0,0,"大正天皇祭"),
            };

        }

        /// <summary>
        /// 指定年月の第count週のday曜日の日を返す
        /// </summary>
        /// <param name="y"></param>
        /// <param name="m"></param>
        /// <param name="count"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        private int GetHolidaysCountsInMonth(int y, int m, int count, int day)
        {
            // Day of the count-th occurrence of weekday day (Sunday 0) in month m. fr1 is that
            // weekday's day in the week of the 1st, which is 0 or negative when the weekday falls
            // before the 1st, so a whole extra week is added. Example: the 1st is a Wednesday (3)
            // and the second Monday is wanted: fr1 = 1 - 3 + 1 = -1, and -1 + 14 = 13.
            string ymd = y.ToString("0000") + "/" + m.ToString("00") + "/01";
            int fr1 = day - this.getWeekDayNumber(ymd) + 1;
            return fr1 + ((fr1 < 1) ? ((count) * 7) : ((count - 1) * 7));
        }

        /// <summary>
        /// 春分日を返す
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private int GetHolidaysSyunbun(int y)
        {
            // Looks up the day in March by year range and by the year's remainder mod 4. Years
            // outside the ranges keep 20. In a range coded (y2 < 2) ? 20 : 21, years with
            // remainder 0 or 1 get 20 and the others 21.
            int d = 20;
            int y2 = y % 4;
            if (1800 <= y && y <= 1827)
            {
                d = 21;
            }
            else if (1828 <= y && y <= 1859)
            {
                d = (y2 < 1) ? 20 : 21;
            }
            else if (1860 <= y && y <= 1891)
            {
                d = (y2 < 2) ? 20 : 21;
            }
            else if (1892 <= y && y <= 1899)
            {
                d = (y2 < 3) ? 20 : 21;
            }
            else if (1900 <= y && y <= 1923)
            {
                d = (y2 < 3) ? 21 : 22;
            }
            else if (1924 <= y && y <= 1959)
            {
                d = 21;
            }
            else if (1960 <= y && y <= 1991)
            {
                d = (y2 < 1) ? 20 : 21;
            }
            else if (1992 <= y && y <= 2023)
            {
                d = (y2 < 2) ? 20 : 21;
            }
            else if (2024 <= y && y <= 2055)
            {
                d = (y2 < 3) ? 20 : 21;
            }
            else if (2056 <= y && y <= 2091)
            {
                d = 20;
            }
            else if (2092 <= y && y <= 2099)
            {
                d = (y2 < 1) ? 19 : 20;
            }
            else if (2100 <= y && y <= 2123)
            {
                d = (y2 < 1) ? 20 : 21;
            }
            else if (2124 <= y && y <= 2155)
            {
                d = (y2 < 2) ? 20 : 21;
            }
            else if (2156 <= y && y <= 2187)
            {
                d = (y2 < 3) ? 20 : 21;
            }
            else if (2188 <= y && y <= 2199)
            {
                d = 20;
            }
            return d;
        }

        /// <summary>
        /// 秋分日を返す
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private int GetHolidaysSyuubun(int y)
        {
            // Same table scheme for the day in September, with 23 as the default.
            int d = 23;
            int y2 = y % 4;
            if (1800 <= y && y <= 1823)
            {
                d = (y2 < 2) ? 23 : 24;
            }
            else if (1824 <= y && y <= 1851)
            {
                d = (y2 < 3) ? 23 : 24;
            }
            else if (1852 <= y && y <= 1887)
            {
                d = 23;
            }
            else if (1888 <= y && y <= 1899)
            {
                d = (y2 < 1) ? 22 : 23;
            }
            else if (1900 <= y && y <= 1919)
            {
                d = (y2 < 1) ? 23 : 24;
            }
            else if (1920 <= y && y <= 1947)
            {
                d = (y2 < 2) ? 23 : 24;
            }
            else if (1948 <= y && y <= 1979)
            {
                d = (y2 < 3) ? 23 : 24;
            }
            else if (1980 <= y && y <= 2011)
            {
                d = 23;
            }
            else if (2012 <= y && y <= 2043)
            {
                d = (y2 < 1) ? 22 : 23;
            }
            else if (2044 <= y && y <= 2075)
            {
                d = (y2 < 2) ? 22 : 23;
            }
            else if (2076 <= y && y <= 2099)
            {
                d = (y2 < 3) ? 22 : 23;
            }
            else if (2100 <= y && y <= 2103)
            {
                d = (y2 < 3) ? 23 : 24;
            }
            else if (2104 <= y && y <= 2139)
            {
                d = 23;
            }
            else if (2140 <= y && y <= 2167)
            {
                d = (y2 < 1) ? 22 : 23;
            }
            else if (2168 <= y && y <= 2199)
            {
                d = (y2 < 2) ? 22 : 23;
            }
            return d;
        }

        //                      和暦対応モジュール

        /// <summary>
        /// 日付を和暦に変換
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string WarekiDate_w(string date)
        {
            // Formats a valid date with the era text written in the string, the year minus 1988,
            // and the month and day without padding. The era text and offset are the same for
            // every date.
            string res = "";
            if (this.isDate(date))
            {
                try
                {
                    int y = this.intValue(date.Substring(0, 4));
                    int m = this.intValue(date.Substring(5, 2));
                    int d = this.intValue(date.Substring(8, 2));
                    res = "平成 " + (y - 1988).ToString() + "年 "
                        + m.ToString() + "月 " + d.ToString() + "日";
                }
                catch
                {
                }
            }
            return res;
        }

        /// <summary>
        /// 日付を和暦に変換
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string WarekiDate6_w(string date)
        {
            // Two-digit era year plus MMdd with the same fixed offset: western year 1998 gives
            // '10'.
            string res = "";
            if (this.isDate(date))
            {
                try
                {
                    int y = this.intValue(date.Substring(0, 4));
                    int m = this.intValue(date.Substring(5, 2));
                    int d = this.intValue(date.Substring(8, 2));
                    res = (y - 1988).ToString("00")
                        + m.ToString("00") + d.ToString("00");
                }
                catch
                {
                }
            }
            return res;
        }


        /// <summary>
        /// 和暦YYMMDDを日付YYYY/MM/DDに変換
        /// </summary>
        /// <param name="wareki"></param>
        /// <returns></returns>
        public string WarekiToYYMMDD_w(string wareki)
        {
            // Reverse of WarekiDate6_w. The input must be six characters with a non-zero numeric
            // value, and 1988 is added to the first two digits. The output is not checked with
            // isDate.
            string res = "";
            try
            {
                if (wareki.Length == 6 && this.decimalValue(wareki) != 0)
                {
                    int y = this.intValue(wareki.Substring(0, 2));
                    int m = this.intValue(wareki.Substring(2, 2));
                    int d = this.intValue(wareki.Substring(4, 2));
                    res = (y + 1988).ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00");
                }
            }
            catch (Exception) { }

            return res;
        }

        /// <summary>
        /// The format depends on today's date, not on the input date. Before the cutoff in the
        /// comparison the fixed era form is used, and afterwards a western 'y年 m月 d日' form.
        /// </summary>
        public string WarekiDate_JDNET(string date)
        {
            string res = "";
            if (this.isDate(date))
            {
                try
                {
                    int y = this.intValue(date.Substring(0, 4));
                    int m = this.intValue(date.Substring(5, 2));
                    int d = this.intValue(date.Substring(8, 2));
                    if (this.timeToDay().CompareTo("2018/12/01") < 0)
                    {
                        res = "平成 " + (y - 1988).ToString() + "年 "
                            + m.ToString() + "月 " + d.ToString() + "日";
                    }
                    else
                    {
                        res = y.ToString() + "年 "
                            + m.ToString() + "月 " + d.ToString() + "日";
                    }
                }
                catch
                {
                }
            }
            return res;
        }

        /// <summary>
        /// Before the cutoff the result is the era year plus MMdd. Afterwards it is the western
        /// year minus 2000, formatted as two digits, plus MMdd.
        /// </summary>
        public string WarekiDate6_JDNET(string date)
        {
            string res = "";
            if (this.isDate(date))
            {
                try
                {
                    int y = this.intValue(date.Substring(0, 4));
                    int m = this.intValue(date.Substring(5, 2));
                    int d = this.intValue(date.Substring(8, 2));
                    if (this.timeToDay().CompareTo("2018/12/01") < 0)
                    {
                        res = (y - 1988).ToString("00")
                            + m.ToString("00") + d.ToString("00");
                    }
                    else
                    {
                        res = (y - 2000).ToString("00")
                            + m.ToString("00") + d.ToString("00");
                    }
                }
                catch
                {
                }
            }
            return res;
        }

        /// <summary>
        /// 和暦YYMMDDを日付YYYY/MM/DDに変換
        /// </summary>
        /// <param name="wareki"></param>
        /// <returns></returns>
        public string WarekiToYYMMDD_JDNET(string wareki)
        {
            // How the two-digit year is read depends on today's date and on the year value. Before
            // the cutoff, years above 25 take the +1988 offset. In every other case the year is
            // taken as 20yy.
            string res = "";
            try
            {
                if (wareki.Length == 6 && this.decimalValue(wareki) != 0)
                {
                    int y = this.intValue(wareki.Substring(0, 2));
                    int m = this.intValue(wareki.Substring(2, 2));
                    int d = this.intValue(wareki.Substring(4, 2));

                    if (this.timeToDay().CompareTo("2021/01/01") < 0 && y > 25)
                    {
                        res = (y + 1988).ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00");
                    }
                    else
                    {
                        res = (y + 2000).ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00");
                    }
                }
            }
            catch (Exception) { }

            return res;
        }
       #endregion

       #region 囲み数字
        public string KakomiNumber(int n)
        {
            // Circled-number characters for 1 to 20. Any other value, 0 and negatives included,
            // falls back to '(n)'.
            string rs = "(" + n.ToString() + ")";
            string[] K = { "①", "②", "③", "④", "⑤",
"⑥", "⑦", "⑧", "⑨", "⑩",
"⑪", "⑫", "⑬", "⑭", "⑮",
"⑯", "⑰", "⑱", "⑲", "⑳" };
            if (n > 0 && n < 21)
            {
                rs = K[n - 1];
            }
            return rs;
        }
       #endregion

       #region JDNet対策
        /// <summary>
        /// Limits text to a fixed character set. The text is narrowed and upper-cased, small
        /// half-width kana become their full-size half-width forms, the long-vowel mark becomes
        /// '-', and half-width punctuation maps to ASCII. Each character outside the allowed set
        /// becomes a space, so the output has one character for each character of the narrowed
        /// text.
        /// </summary>
        public string ToWEBEDIEbcdic(string str)
        {
            string res = "";
            string[] under = { "ｯ", "ｧ", "ｨ", "ｩ", "ｪ", "ｫ", "ｬ", "ｭ", "ｮ", "ｦ", "ｰ", "､", "｢", "｣" };
            string[] upper = { "ﾂ", "ｱ", "ｲ", "ｳ", "ｴ", "ｵ", "ﾔ", "ﾕ", "ﾖ", "ｵ", "-", ".", "[", "]" };
            string webEDIEbcdic = "#%&'()*+-./0123456789:;<>=?[\\]ABCDEFGHIJKLMNOPQRSTUVWXYZ_ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
            string upstr = this.vbStrNarrow(str).ToUpper();

            for (int i = 0; i < upstr.Length; i++)
            {
                // Narrowing runs on the whole string first, so a voiced kana such as 'ガ' has
                // already become two characters, 'ｶ' and 'ﾞ'.
                string str1 = this.ToWEBEDIEbcdic_ChangeString(this.vbStrNarrow(upstr.Substring(i, 1)), under, upper);
                // Contains with a one-character string works as a membership test. The voicing
                // marks split off by narrowing are in the set and are kept.
                if (webEDIEbcdic.Contains(str1))
                { 
                    res += str1;
                }
                else
                {
                    res += " ";
                }
            }
            return res;
        }

        /// <summary>
        /// Smaller allowed set: digits, ':', capitals and half-width katakana without the voicing
        /// marks. Characters outside it are dropped rather than replaced, so 'ｶﾞ' → 'ｶ' and the
        /// output can be shorter than the input.
        /// </summary>
        public string ToWEBEDIEbcdic_dakutennashi(string str)
        {
            string res = "";
            string[] under = { "ｯ", "ｧ", "ｨ", "ｩ", "ｪ", "ｫ", "ｬ", "ｭ", "ｮ", "ｦ", "ｰ", "､", "｢", "｣" };
            string[] upper = { "ﾂ", "ｱ", "ｲ", "ｳ", "ｴ", "ｵ", "ﾔ", "ﾕ", "ﾖ", "ｵ", "-", ".", "[", "]" };
            string webEDIEbcdic = "0123456789:ABCDEFGHIJKLMNOPQRSTUVWXYZｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
            string upstr = this.vbStrNarrow(str).ToUpper();

            for (int i = 0; i < upstr.Length; i++)
            {
                string str1 = this.ToWEBEDIEbcdic_ChangeString(this.vbStrNarrow(upstr.Substring(i, 1)), under, upper);
                if (webEDIEbcdic.Contains(str1))
                { 
                    res += str1;
                }
            }
            return res;
        }

        /// <summary>
        /// Applies the replacement pairs in array order, and both arrays must be the same length.
        /// None of the replacement values appears among the later keys, so the order does not
        /// change results for these tables.
        /// </summary>
        private string ToWEBEDIEbcdic_ChangeString(string str, string[] oldStrings, string[] newStrings)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(str);
            for (int i = 0; i < oldStrings.GetLength(0); i++)
            {
                sb = sb.Replace(oldStrings[i], newStrings[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Maps small half-width kana to full-size ones. Unlike the ToWEBEDIEbcdic tables, it
        /// deletes 'ｦ' and the long-vowel mark instead of mapping them.
        /// </summary>
        public string ToKanaUpper(string s)
        {
            return s.Replace("ｯ", "ﾂ").Replace("ｧ", "ｱ").Replace("ｨ", "ｲ").Replace("ｩ", "ｳ")
                .Replace("ｪ", "ｴ").Replace("ｫ", "ｵ").Replace("ｬ", "ﾔ").Replace("ｭ", "ﾕ")
                .Replace("ｮ", "ﾖ").Replace("ｦ", "").Replace("ｰ", "");
        }
       #endregion

       #region 文字分割判定＆整形
        /// <summary>
        /// Trims, then returns the longest prefix that fits in p Shift_JIS bytes without splitting
        /// a double-byte character. With p 5, 'abアイ' (6 bytes) → 'abア' (4 bytes).
        /// </summary>
        public string prnLeftStr(string str, int p)
        {
            string result = "";
            string trimstr = this.srTrim(str);
            if (trimstr.Length > 0)
            {
                if (this.lenB(trimstr) < p)
                {
                    result = trimstr;
                }
                else
                {
                    int n = 0;
                    for (int i = 0; i < trimstr.Length; i++)
                    {
                        string c = trimstr.Substring(i, 1);
                        // Stops at the first character that would overflow, so a double-byte
                        // character at the limit is left out, never cut in half.
                        if (n + (this.lenB(c)) > p)
                        {
                            break;
                        }
                        else
                        {
                            result += c;
                            n = this.lenB(result);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// prnLeftStr followed by right-padding with spaces to exactly p bytes: 'abアイ' with p 5 →
        /// 'abア ', a fixed-width column for printing.
        /// </summary>
        public string prnLeftStrX(string str, int p)
        {
            string result = "";
            string trimstr = this.srTrim(str);
            if (trimstr.Length > 0)
            {
                if (this.lenB(trimstr) < p)
                {
                    result = trimstr;
                }
                else
                {
                    int n = 0;
                    for (int i = 0; i < trimstr.Length; i++)
                    {
                        string c = trimstr.Substring(i, 1);
                        if (n + (this.lenB(c)) > p)
                        {
                            break;
                        }
                        else
                        {
                            result += c;
                            n = this.lenB(result);
                        }
                    }
                }
            }
            if (this.lenB(result) < p)
            {
                result += this.Space(p - this.lenB(result));
            }
            return result;
        }


        /// <summary>
        /// A count of 0 or less gives ''.
        /// </summary>
        public string Space(int p)
        {
            string result = "";
            for (int i = 0; i < p; i++)
            {
                result += " ";
            }
            return result;
        }

        /// <summary>
        /// 指定バイトから右寄せ
        /// </summary>
        /// <param name="str"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string prnRightStr(string str, int p)
        {
            // Right-aligns to p bytes. Shorter text is left-padded with spaces. Longer text keeps
            // the rightmost characters until at least p bytes are collected, so a double-byte
            // character at the cut gives p + 1 bytes.
            string result = "";
            int bsize = this.lenB(str);
            if (bsize < p)
            {
                // Padding is counted in bytes: 'ア' with p 4 → two spaces + 'ア'.
                result = "".PadLeft(p).Substring(0, p - bsize) + str;
            }
            else
            {
                bsize = 0;

                for (int i = str.Length - 1; i >= 0; i--)
                {
                    string c = str.Substring(i, 1);
                    result = c + result;
                    bsize += this.lenB(c);
                    if (bsize >= p)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 指定バイトから右寄せ　前ゼロ埋め
        /// </summary>
        /// <param name="str"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string prnRightStrZero(string str, int p)
        {
            // Same as prnRightStr but pads with '0' through PadLeft, which counts characters: '12'
            // with p 5 → '00012'.
            string result = "";
            int bsize = this.lenB(str);
            if (bsize < p)
            {
                result = str.PadLeft(p, '0');
            }
            else
            {
                bsize = 0;

                for (int i = str.Length - 1; i >= 0; i--)
                {
                    string c = str.Substring(i, 1);
                    result = c + result;
                    bsize += this.lenB(c);
                    if (bsize >= p)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 数値文字列の前ゼロ・前スペースを除去
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public string prnRightToString(string p)
        {
            // For text made only of digits and spaces, removes leading zeros and spaces and keeps
            // those after the first non-zero digit: ' 00120' → '120', '0 1 0' → '1 0'. All zeros
            // or all spaces give ''. Any other character makes it return the trimmed text instead.
            string result = p;
            bool flg = true;
            for (int i = 0; i < p.Length; i++)
            {
                string s = p.Substring(i, 1);
                if (!s.Equals(" ") && !s.Equals("0") && !s.Equals("1") && !s.Equals("2")
                    && !s.Equals("3") && !s.Equals("4")  && !s.Equals("5") && !s.Equals("6")
                    && !s.Equals("7") && !s.Equals("8") && !s.Equals("9"))
                {
                    flg = false;
                    break;
                }
            }
            if (flg)
            { 
                result = "";
                bool f = false;
                for (int i = 0; i < p.Length; i++)
                {
                    string s = p.Substring(i, 1);
                    if (s.Equals("1") || s.Equals("2") || s.Equals("3") || s.Equals("4")
                        || s.Equals("5") || s.Equals("6") || s.Equals("7")
                        || s.Equals("8") || s.Equals("9"))
                    {
                        f = true;
                    }
                    if (s.Equals("0") || s.Equals(" "))
                    {
                        if (f)
                        {
                            result += s;
                        }
                    }
                    else
                    {
                        result += s;
                    }
                }
            }
            else
            {
                result = this.srTrim(p);
            }
            return result;
        }
        #endregion

       #region 文字列編集
        /// <summary>
        /// 右から指定文字数を返す
        /// </summary>
        /// <param name="str"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string rightStr(string str, int p)
        {
            // Last p characters, or the whole string when it is shorter. p of 0 or less gives ''.
            string result = "";
            if (p > 0)
            {
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    result = str.Substring(i, 1) + result;
                    if (result.Length >= p)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 左から指定文字数を返す
        /// </summary>
        /// <param name="str"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string leftStr(string str, int p)
        {
            return midStr(str, 0, p);
        }

        /// <summary>
        /// 指定位置から指定文字数取得
        /// </summary>
        /// <param name="str"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string midStr(string str, int p1, int p)
        {
            // Up to p characters starting at zero-based p1. A start past the end gives ''.
            string result = "";
            for (int i = p1; i < str.Length; i++)
            {
                string d = str.Substring(i, 1);
                result += d;
                if (result.Length >= p)
                {
                    break;
                }
            }
            return result;
        }
        #endregion

       #region 色取得処理
        /// <summary>
        /// 16進文字列で指定された色を返す
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public System.Drawing.Color rgbFromStr(string s, ref int r, ref int g, ref int b, System.Drawing.Color def)
        {
            // Reads six hex digits after dropping other characters ('#FF8000' → 255, 128, 0),
            // stores them in r, g and b, and returns an opaque colour. Anything other than exactly
            // six digits returns def and leaves r, g and b alone. A '0x' prefix keeps its zero,
            // gives seven digits, and so returns def.
            System.Drawing.Color d = def;
            string tmpstr = getNumStrHex(s);
            if (tmpstr.Length == 6)
            {
                try
                {
                    r = int.Parse(tmpstr.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    g = int.Parse(tmpstr.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    b = int.Parse(tmpstr.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    d = System.Drawing.Color.FromArgb(255, r, g, b);
                }
                catch (Exception) { }
            }
            return d;
        }

        /// <summary>
        /// 16進文字列で指定された色を返す
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public System.Drawing.Color rgbFromStr(string s, System.Drawing.Color def)
        {
            int r = 0;
            int g = 0;
            int b = 0;
            return rgbFromStr(s, ref r, ref g, ref b, def);
        }

        /// <summary>
        /// 16進文字列で指定された色を返す
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public System.Drawing.Color rgbFromStr(string s)
        {
            int r = 0;
            int g = 0;
            int b = 0;
            return rgbFromStr(s, ref r, ref g, ref b, System.Drawing.Color.Black);
        }

        public string rgbToStr(System.Drawing.Color c, string def)
        {
            // Upper-case 'RRGGBB' from the colour's ARGB value, with alpha ignored:
            // Color.FromArgb(255, 128, 0) → 'FF8000'.
            string s = def;
            try
            {
                int unum = c.ToArgb();
                int iR = (unum & 0xFF0000) >> 16;
                int iG = (unum & 0x00FF00) >> 8;
                int iB = (unum & 0x0000FF);

                s = string.Format("{0,0:X2}", iR) + string.Format("{0,0:X2}", iG) + string.Format("{0,0:X2}", iB);
            }
            catch (Exception) { }
            return s;
        }
       #endregion

       #region ファイル制御部
        /// <summary>
        /// ディレクトリの有無をチェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool lenDirFolder(string path)
        {
            // True only for an existing directory. A file path, null or a malformed path gives
            // false.
            bool flg = false;
            try
            {
                if (Directory.Exists(path))
                {
                    flg = true;
                }
            }
            catch (Exception) { }
            return flg;
        }

        /// <summary>
        /// ファイル存在チェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool lenDir(string path)
        {
            // True only for an existing file. A directory path gives false.
            bool flg = false;
            try
            {
                if (File.Exists(path))
                {
                    flg = true;
                }
            }
            catch (Exception) { }
            return flg;
        }

        /// <summary>
        /// ファイル又はフォルダ削除
        /// </summary>
        /// <param name="path"></param>
        public bool DeleteFileOrFolder(string path)
        {
            // Deletes the path as a file if it is one, otherwise as a whole directory tree. True
            // only when something existed and was removed. A missing path gives false.
            bool flg = lenDir(path);
            if (flg)
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    flg = false;
                }
            }
            else
            {
                flg = lenDirFolder(path);
                if (flg)
                {
                    try
                    {
                        // Recursive, so every file and subfolder under path is removed.
                        Directory.Delete(path, true);
                    }
                    catch (Exception)
                    {
                        flg = false;
                    }
                }
            }
            return flg;
        }

        /// <summary>
        /// ディレクトリ作成
        /// </summary>
        /// <param name="path"></param>
        public bool mkFolder(string path)
        {
            // True when the folder exists afterwards. Directory.CreateDirectory also creates any
            // missing parent folders.
            bool flg = this.lenDirFolder(path);
            if (!flg)
            {
                try
                {
                    Directory.CreateDirectory(path);
                    flg = true;
                }
                catch (Exception) { }
            }
            return flg;
        }

        /// <summary>
        /// 途中に存在しないディレクトリが有った場合に作成する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool mkFolderX(string path)
        {
            // Creates each ancestor by calling mkFolder on every prefix that ends just before a
            // backslash, then the full path. A leading '\\\\' is kept as a UNC root. Only
            // backslashes count as separators.
            bool flg = this.lenDirFolder(path);
            if (!flg)
            {
                try
                {
                    if (path.Length > 0)
                    {
                        string folder = "";
                        int n = 0;
                        //                      \\がルートの読み込み制御
                        if (path.Substring(0, 2).Equals("\\\\"))
                        {
                            folder = "\\\\";
                            n = 2;
                        }
                        for (int i = n; i < path.Length; i++)
                        {
                            string s = path.Substring(i, 1);
                            if (s.Equals("\\"))
                            {
                                this.mkFolder(folder);
                            }
                            folder += s;
                        }
                        flg = this.mkFolder(folder);
                    }
                }
                catch (Exception)
                {
                    flg = false;
                }
            }
            return flg;
        }

        /// <summary>
        /// ファイル名だけ取得
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getShortFileName(string s)
        {
            // The file-name part of s with invalid file-name characters removed.
            return this.getValidFilename(Path.GetFileName(s));
        }

        /// <summary>
        /// Drops every character listed by Path.GetInvalidFileNameChars, path separators included
        /// on Windows: 'a/b:c' → 'abc'.
        /// </summary>
        public string getValidFilename(string s)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            string result = "";
            foreach (char c in s)
            {
                bool f = true;
                foreach (char vc in invalidChars)
                {
                    if (c.Equals(vc))
                    {
                        f = false;
                        break;
                    }
                }
                if (f)
                {
                    result += c.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 拡張子あり
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getFileExtention(string s)
        {
            // Extension including its dot, such as '.txt', or '' when there is none.
            return this.getValidFilename(Path.GetExtension(s));
        }

        /// <summary>
        /// 拡張子無し
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getFileNameWithoutExtention(string s)
        {
            return this.getValidFilename(Path.GetFileNameWithoutExtension(Path.GetFileName(s)));
        }

        /// <summary>
        /// ファイル名を除いたフォルダパスを返します。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getFolderName(string s)
        {
            // Everything before the last directory separator, without the separator. A name with
            // no separator comes back unchanged. Only Path.DirectorySeparatorChar counts, so '/'
            // does not on Windows.
            string result = s;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                if (s.Substring(i, 1).Equals(Path.DirectorySeparatorChar.ToString()))
                {
                    result = s.Substring(0, i);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// フォルダとファイル名をつなげたFullpath
        /// </summary>
        /// <param name="path"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getFullPathFileName(string path, string s)
        {
            // Adds a separator only when path is non-empty and does not already end with one. An
            // empty path gives just s.
            string result = path;
            if (result.Length > 0 && !result.Substring(result.Length - 1, 1).Equals(Path.DirectorySeparatorChar.ToString()))
            {
                result += Path.DirectorySeparatorChar;
            }
            result += s;
            return result;
        }

        /// <summary>
        /// テキストファイルに一行出力(改行付き)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool txtFileWrite(string path, string msgStr)
        {
            return this.txtFileWrite(path, msgStr, true);
        }

        /// <summary>
        /// テキストファイルに一行出力
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool txtFileWrite(string path, string msgStr, bool crlf)
        {
            // Appends using Encoding.Default and creates the file if it is missing. Returns false
            // on any error.
            bool flg = false;
            try
            {
                System.IO.File.AppendAllText(path, ((crlf) ? (msgStr + "\r\n") : msgStr), Encoding.Default);
                flg = true;
            }
            catch (Exception) { }
            return flg;
        }

        /// <summary>
        /// ファイルcopy
        /// </summary>
        /// <param name="path1">コピー元</param>
        /// <param name="path2">コピー先</param>
        public bool fileCopy(string path1, string path2)
        {
            // Does not overwrite, so an existing path2 makes the copy fail and return false.
            bool flg = false;
            try
            {
                System.IO.File.Copy(path1, path2);
                flg = true;
            }
            catch (Exception) { }
            return flg;
        }

        /// <summary>
        /// 引数のファイルを同じフォルダの日付・時刻フォルダ配下に退避
        /// </summary>
        /// <param name="filename"></param>
        public bool fileMoveProcessEnd(string filename)
        {
            // Archives a file into 'folder\\yyMMdd\\HHmm\\name' next to it, and deletes the
            // original only after the copy succeeded. A second call for the same name within the
            // same minute fails at the copy, because fileCopy does not overwrite, and the original
            // stays.
            bool flg = false;
            if (this.lenDir(filename))
            {
                string path = this.getFolderName(filename);
                string shortname = this.getShortFileName(filename);

                string pp = path + Path.DirectorySeparatorChar + DateTime.Now.ToString("yyMMdd")
                          + Path.DirectorySeparatorChar + DateTime.Now.ToString("HHmm");
                this.mkFolderX(pp);
                flg = this.fileCopy(filename, pp + Path.DirectorySeparatorChar + shortname);
                if (flg)
                {
                    this.DeleteFileOrFolder(filename);
                }

            }
            return flg;
        }

        /// <summary>
        /// リネーム
        /// </summary>
        /// <param name="path1">リネーム元ファイル名</param>
        /// <param name="path2">リネーム後ファイル名</param>
        public bool rename(string path1, string path2)
        {
            // File.Move, which fails and returns false when path2 already exists or path1 is
            // missing.
            bool flg = false;
            try
            {
                System.IO.File.Move(path1, path2);
                flg = true;
            }
            catch (Exception) { }
            return flg;
        }

        /// <summary>
        /// デスクトップの絶対パスを返します。
        /// </summary>
        /// <returns></returns>
        public string desktop()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// マイドキュメントの絶対パスを返します。
        /// </summary>
        /// <returns></returns>
        public string mydocuments()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// FDフォーマット
        /// </summary>
        /// <returns></returns>
        [DllImport("shell32.dll")]
        private static extern uint SHFormatDrive(IntPtr hwnd, uint drive, uint fmtID, uint options);
        /// <summary>
        /// Asks SHFormatDrive for the default format.
        /// </summary>
        private const uint SHFMT_ID_DEFAULT = 0xFFFF;
        /// <summary>
        /// This value and the two below are the return codes treated as failure. Any other value
        /// counts as success.
        /// </summary>
        private const uint SHFMT_ERROR = 0xFFFFFFFF;
        private const uint SHFMT_CANCEL = 0xFFFFFFFE;
        private const uint SHFMT_NOFORMAT = 0xFFFFFFFD;
        /// <summary>
        /// Returned when no removable drive was found. It has the same bit pattern as SHFMT_ERROR.
        /// </summary>
        public const uint FDNOTFOUND = 0xFFFFFFFF;

        /// <summary>
        /// FDフォーマット
        /// </summary>
        /// <returns></returns>
        public bool FDFormat(IntPtr hwnd)
        {
            // Formats the drive chosen by FDFormatGetFDDrive through the shell's format dialog,
            // owned by hwnd. False when no removable drive exists.
            bool flg = false;
            uint fd = FDFormatGetFDDrive();
            if (fd != FDNOTFOUND)
            {
                flg = FDFormat(hwnd, fd);
            }
            return flg;
        }

        /// <summary>
        /// FDフォーマット
        /// </summary>
        /// <param name="hwnd">フォームのハンドル</param>
        /// <returns>成功時:true/失敗時false</returns>
        public bool FDFormat(IntPtr hwnd, uint drive)
        {
            bool flg = false;
            uint options = 0;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) options = 0; else options = 0x01;
            // Shows the shell's modal format dialog and blocks until the user closes it.
            uint ret = SHFormatDrive(hwnd, drive, SHFMT_ID_DEFAULT, options);

            if (ret != SHFMT_ERROR && ret != SHFMT_CANCEL && ret != SHFMT_NOFORMAT)
            {
                flg = true;
            }
            return flg;
        }

        /// <summary>
        /// ＦＤのドライブ番号を返す(さもない場合は0xFFFFFFFFを返す)
        /// </summary>
        public uint FDFormatGetFDDrive()
        {
            // Zero-based drive index (A = 0, B = 1, ...) of a removable drive from
            // DriveInfo.GetDrives. The outer loop does not stop at a match, so the last removable
            // drive listed wins. FDNOTFOUND when there is none.
            uint res = FDNOTFOUND;
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            System.IO.DriveInfo[] dia = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo di in dia)
            {
                if (di.DriveType == System.IO.DriveType.Removable)
                {
                    string dname = di.Name.Substring(0, 1);
                    for (int i = 0; i < chars.Length; i++)
                    {
                        if (dname.Equals(chars.Substring(i, 1)))
                        {
                            res = (uint)i;
                            break;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// ファイル名を被らない用に修正
        /// </summary>
        /// <param name="f"></param>
        /// <param name="basef"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public string getWriteFileName(string f, string basef, string ext)
        {
            // Returns a path that does not exist yet: 'base.ext' when free, otherwise the first
            // free one of 'base(1).ext', 'base(2).ext' and so on.
            string path = f;
            if (path.Length > 1 && !path.Substring(path.Length - 1, 1).Equals(Path.DirectorySeparatorChar.ToString()))
            {
                path = path + Path.DirectorySeparatorChar;
            }
            string fn = basef;
            if (this.lenDir(path + fn + "." + ext))
            {
                int n = 1;
                while (this.lenDir(path + fn + "(" + n.ToString() + ")." + ext))
                {
                    n++;
                }
                fn = fn + "(" + n.ToString() + ")";
            }

            path = path + fn + "." + ext;
            return path;
        }
       #endregion

       #region 時刻・日付系取得
        public string timeSTR1()
        {
            return TIMESTR1;
        }

        public string timeSTR2()
        {
            return TIMESTR2;
        }

        public string timeNow()
        {
            return DateTime.Now.ToString(TIMESTR1);
        }

        /// <summary>
        /// Today in local time as 'yyyy/MM/dd'. This is the 'today' that the date helpers compare
        /// against.
        /// </summary>
        public string timeToDay()
        {
            return DateTime.Now.ToString(TIMESTR2);
        }

        public string timeWeekStart()
        {
            // Sunday of the current week, because DayOfWeek counts Sunday as 0. timeWeekEnd adds
            // six more days to reach Saturday.
            DateTime result = DateTime.Now;
            result = result.AddDays((int)DateTime.Now.DayOfWeek * -1);
            return result.ToString(TIMESTR2);
        }

        public string timeWeekEnd()
        {
            DateTime result = DateTime.Now;
            result = result.AddDays((int)DateTime.Now.DayOfWeek * -1 + 6);
            return result.ToString(TIMESTR2);
        }

        /// <summary>
        /// 日付確認
        /// </summary>
        /// <param name="date1"></param>
        /// <returns></returns>
        public bool isDate(string date1)
        {
            // Checks length 10 and the numbers at positions 0–3, 5–6 and 8–9 against real calendar
            // limits, leap years included. The characters at positions 4 and 7 are not examined,
            // so '-' separated dates also pass.
            bool res = false;
            if (date1 != null && date1.Length == TIMESTR2.Length)
            {
                int y = this.intValue(date1.Substring(0, 4));
                int m = this.intValue(date1.Substring(5, 2));
                int d = this.intValue(date1.Substring(8, 2));
                if (DateTime.MinValue.Year <= y && y <= DateTime.MaxValue.Year
                    && DateTime.MinValue.Month <= m && m <= DateTime.MaxValue.Month)
                {
                    int midd = DateTime.DaysInMonth(y, m);

                    // DateTime.MinValue.Day is 1, so day 0 fails.
                    if (DateTime.MinValue.Day <= d && d <= midd)
                    {
                        res = true;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 日付時刻確認
        /// </summary>
        /// <param name="date1"></param>
        /// <returns></returns>
        public bool isDateTime(string date1)
        {
            // Same check for 'yyyy/MM/dd HH:mm:ss': length 19, a calendar-valid date, then hours
            // 0–23 and minutes and seconds 0–59.
            bool res = false;
            /* 
             * yyyy/MM/dd HH:mm:ss
            */
            if (date1 != null && date1.Length == TIMESTR1.Length)
            {
                int y = this.intValue(date1.Substring(0, 4));
                int m = this.intValue(date1.Substring(5, 2));
                int d = this.intValue(date1.Substring(8, 2));
                if (DateTime.MinValue.Year <= y && y <= DateTime.MaxValue.Year
                    && DateTime.MinValue.Month <= m && m <= DateTime.MaxValue.Month)
                {
                    int midd = DateTime.DaysInMonth(y, m);

                    if (DateTime.MinValue.Day <= d && d <= midd)
                    {
                        int h = this.intValue(date1.Substring(11, 2));
                        int n = this.intValue(date1.Substring(14, 2));
                        int s = this.intValue(date1.Substring(17, 2));

                        if ((0 <= h && h <= 23)
                            && (0 <= n && n <= 59)
                            && (0 <= s && s <= 59))
                        {
                            res = true;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Anything DateTime.TryParse accepts under the current culture, rewritten as 'yyyy/MM/dd',
        /// and '' otherwise. Because of srTrim, DateTime, DBNull and null arguments are accepted
        /// too.
        /// </summary>
        public string getDate(object d)
        {
            string result = "";
            DateTime dt;
            if (DateTime.TryParse(this.srTrim(d), out dt))
            {
                result = dt.ToString(TIMESTR2);
            }
            else
            {
                result = "";
            }
            return result;
        }

        public string getDateTime(object d)
        {
            string result = "";
            DateTime dt;
            if (DateTime.TryParse(this.srTrim(d), out dt))
            {
                result = dt.ToString(TIMESTR1);
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Text that does not parse gives DateTime.MinValue, because TryParse sets its out value to
        /// default on failure.
        /// </summary>
        public DateTime toDateTime(string date)
        {
            DateTime dt;
            DateTime.TryParse(date, out dt);

            return dt;
        }

        /// <summary>
        /// 時刻文字列整形
        /// </summary>
        /// <param name="time1"></param>
        /// <returns></returns>
        public string getHHMMSS(string time1)
        {
            // Collects digit runs separated by ':' into hours, minutes and seconds and zero-pads
            // each: '9:5' → '09:05:00', '' → '00:00:00'. Other characters are skipped, the values
            // are not range-checked, and a third ':' ends the scan.
            string[] S = { "", "", "" };
            int i1 = 0;
            for (int i = 0; i < time1.Length; i++)
            {
                string s = time1.Substring(i, 1);
                if (s.CompareTo("0") >= 0 && s.CompareTo("9") <= 0)
                {
                    S[i1] += s;
                }
                else if (s.Equals(":"))
                {
                    i1++;
                    if (i1 > 2)
                    {
                        break;
                    }
                }
            }
            return this.intValue(S[0]).ToString("00") + ":" + this.intValue(S[1]).ToString("00") + ":" + this.intValue(S[2]).ToString("00");
        }

        /// <summary>
        /// Accepts 'Hmm' (3 digits), 'HHmm' (4 digits), or two digit runs separated by any
        /// non-digit. It checks 0–23 and 0–59 and returns 'HH:mm': '930' → '09:30', '9時5分' →
        /// '09:05'. Empty runs read as 0, so '' and 'abc' give '00:00'.
        /// </summary>
        public string getHHMM(string s)
        {
            string res = "";
            s = this.srTrim(s);
            if (s.Length == 3 && this.getNumStr2(s).Equals(s))
            {
                int h = this.intValue(s.Substring(0, 1));
                int n = this.intValue(s.Substring(1, 2));
                if (h >= 0 && h <= 23 && n >= 0 && n <= 59)
                {
                    res = h.ToString("00") + ":" + n.ToString("00");
                }
            }
            else if (s.Length == 4 && this.getNumStr2(s).Equals(s))
            {
                int h = this.intValue(s.Substring(0, 2));
                int n = this.intValue(s.Substring(2, 2));
                if (h >= 0 && h <= 23 && n >= 0 && n <= 59)
                {
                    res = h.ToString("00") + ":" + n.ToString("00");
                }
            }
            else
            {
                string s1 = "";
                string s2 = "";
                bool f = true;
                // 時と分を数字の並びから取得
                for (int j = 0; j < s.Length; j++)
                {
                    string str = s.Substring(j, 1);
                    if (str.CompareTo("0") >= 0 && str.CompareTo("9") <= 0)
                    {
                        if (f)
                        {
                            s1 += str;
                        }
                        else
                        {
                            s2 += str;
                        }
                    }
                    else
                    {
                        if (!f)
                        {
                            break;
                        }
                        f = false;
                    }
                }

                int h = this.intValue(s1);
                int n = this.intValue(s2);
                if (h >= 0 && h <= 23 && n >= 0 && n <= 59)
                {
                    res = h.ToString("00") + ":" + n.ToString("00");
                }
            }
            return res;
        }

        /// <summary>
        /// 時刻確認
        /// </summary>
        /// <param name="time1"></param>
        /// <returns></returns>
        public bool isTime(string time1)
        {
            // Normalises with getHHMMSS first, so non-digits are ignored and two-digit fields
            // above their limits fail. Non-empty text without digits becomes midnight and returns
            // true.
            bool res = false;
            if (time1 != null && time1.Length > 0)
            {
                // 時刻文字列整形
                string tstr = this.getHHMMSS(time1);
                /* 
                 * hh:mm:ss
                */

                int h = this.intValue(tstr.Substring(0, 2));
                int n = this.intValue(tstr.Substring(3, 2));
                int s = this.intValue(tstr.Substring(6, 2));

                if ((0 <= h && h <= 23)
                    && (0 <= n && n <= 59)
                    && (0 <= s && s <= 59))
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Drops the century: 'yyyy/MM/dd' → 'yy/MM/dd'. Any 10-character string is sliced the same
        /// way, whether valid or not.
        /// </summary>
        public string dateShort8(string date1)
        {
            string res = "";
            if (date1 != null)
            {
                if (this.isDate(date1) || date1.Length == TIMESTR2.Length)
                {
                    res = date1.Substring(2, 8);
                }
            }
            return res;
        }

        /// <summary>
        /// Removes the slashes from a 10-character date, giving 'yyyyMMdd'. Other lengths give
        /// '00000000'.
        /// </summary>
        public string dateShort8r(string date1)
        {
            string res = indexKETA;
            if (this.isDate(date1) || date1.Length == TIMESTR2.Length)
            {
                res = date1.Replace("/", "");
            }
            return res;
        }

        public string dateShort6(string date1)
        {
            return this.getNumStr2(dateShort8(date1));
        }

        /// <summary>
        /// Last six characters of the slash-free text, which is 'yyMMdd'. '000000' for other
        /// lengths.
        /// </summary>
        public string dateShort6r(string date1)
        {
            string res = "000000";
            if (this.isDate(date1) || date1.Length == TIMESTR2.Length)
            {
                res = this.prnRightStr(date1.Replace("/", ""), 6);
            }
            return res;
        }

        /// <summary>
        /// 'MM/dd', taken from the 'yy/MM/dd' form. Other inputs come back the way dateShort8
        /// returned them.
        /// </summary>
        public string dateShort5(string date1)
        {
            string res = this.dateShort8(date1);
            if (res.Length == 8)
            {
                res = res.Substring(3, 5);
            }
            return res;
        }

        /// <summary>
        /// 日付スパン
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="span"></param>
        /// <returns></returns>
        public string dateSpan(string date1, int span)
        {
            // Adds span days, negative to go back, to a 'yyyy/MM/dd' date. Invalid input, or a
            // result outside DateTime's range, returns date1 unchanged.
            string result = date1;
            try
            {
                DateTime dt;
                if (this.isDate(date1) && DateTime.TryParse(date1, out dt))
                {
                    result = dt.AddDays(span).ToString(TIMESTR2);
                }
            }
            catch (Exception) { }
            return result;
        }

        /// <summary>
        /// AddMonths clamps to the month's length, so the 31st plus one month into a 30-day month
        /// gives the 30th.
        /// </summary>
        public string dateSpanMonth(string date1, int spanmonth)
        {
            string result = date1;
            try
            {
                DateTime dt;
                if (this.isDate(date1) && DateTime.TryParse(date1, out dt))
                {
                    result = dt.AddMonths(spanmonth).ToString(TIMESTR2);
                }
            }
            catch (Exception) { }
            return result;
        }

        /// <summary>
        /// For 'yyyy/MM/dd HH:mm:ss', drops the century and the seconds, giving the 14 characters
        /// 'yy/MM/dd HH:mm'. Input of 15 characters or fewer gives ''.
        /// </summary>
        public string DateTimeShort14(string datetime)
        {
            string result = "";
            if (datetime.Length > 15)
            {
                result = datetime.Substring(2, 14);
            }
            return result;
        }
       #endregion

       #region ネットワーク
        /// <summary>
        /// マシン名取得
        /// </summary>
        /// <returns></returns>
        public string getMachinName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// ユーザー名取得 
        /// </summary>
        /// <returns></returns>
        public string getUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// ネットワークの使用可不可
        /// </summary>
        /// <returns></returns>
        public bool chkInterNet()
        {
            // True when any network interface is up and is not a loopback or tunnel interface.
            // That does not show that a particular remote host can be reached.
            bool res = false;
            try
            {
                if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {
                    res = true;
                }
            }
            catch (Exception) { }
            return res;
        }

        /// <summary>
        /// Mapfunを開き,入力されたアドレスを表示する。
        /// </summary>
        /// <param name="addr"></param>
        public void htmlMap_Mapfun(string addr)
        {
            //ｗｅｂページを開く
            System.Diagnostics.Process.Start(MAPFUNURLBASE + htmlEncodeEUC_JP(addr));
        }

        /// <summary>
        /// Googleを開き,入力されたアドレスを表示する。
        /// </summary>
        /// <param name="addr"></param>
        public void htmlMap_Google(string addr)
        {
            // Hands the URL to Process.Start, which opens it with the registered browser through
            // shell execution. The address is encoded as UTF-8.
            System.Diagnostics.Process.Start(GOOGLEMAPURLBASE + htmlEncodeUTP_8(addr) + GOOGLEMAPURLLASTStr);
        }
       #endregion

       #region IPアドレス取得
        public string getIpAddress()
        {
            // First IPv4 address resolved for this host name, in the order DNS returns them. ''
            // when only IPv6 addresses exist. A resolution failure is not caught here.
            string res = "";
            System.Net.IPAddress[] arrIp;

            arrIp = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in arrIp)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    res = ip.ToString();
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// IPアドレスの最終オクテット
        /// </summary>
        /// <returns></returns>
        public string getIpAddressClassC()
        {
            // Keeps the text after the last '.', which is the final octet: 'a.b.c.23' → '23'.
            string res = "";
            string tip = getIpAddress();
            if(tip.Length>0 && tip.Contains("."))
            {
                for (int i = 0; i < tip.Length; i++)
                {
                    string s = tip.Substring(i, 1);
                    if (s.Equals("."))
                    {
                        res = "";
                    }
                    else
                    {
                        res += s;
                    }
                }
            }
            return res;
        }
       #endregion

       #region メモリマップトファイル制御
        /// <summary>
        /// memoryMapFileプロセス間共有制御処置
        /// </summary>
        /// <param name="fName">プロセス間共有ファイル</param>
        /// <param name="str">プロセス間データ</param>
        public System.IO.MemoryMappedFiles.MemoryMappedFile MMFput(string fName, string str)
        {
            // Writes str into a named shared-memory block of 1000 bytes, creating it when no
            // process has it open. First it spins until the current content reads as an empty
            // string, meaning a reader has taken the previous message with MMFget or MMFclear. The
            // text is stored as BinaryWriter's length-prefixed UTF-8. Keep the returned object
            // alive, because a block created here vanishes once its last handle is disposed.
            System.IO.MemoryMappedFiles.MemoryMappedFile memoryMapFile = null;
            string co = "*";
            try
            {
                try
                {
                    // MMF取得
                    memoryMapFile =
                        System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(fName);
                }
                catch (System.IO.FileNotFoundException)
                {
                    //1kb確保しておく
                    memoryMapFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(fName, 1000);
                }
                //                      前のデータが読まれるまで待つ
                while (true)
                {
                    // A new block is all zeros, which BinaryReader reads as a zero-length string,
                    // so the first write does not wait. The loop has no timeout and keeps the UI
                    // responsive through Application.DoEvents.
                    using (System.IO.MemoryMappedFiles.MemoryMappedViewStream memViewStream = memoryMapFile.CreateViewStream())
                    {
                        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(memViewStream))
                        {
                            co = reader.ReadString();
                        }
                    }
                    Application.DoEvents();
                    if (co.Length == 0)
                    {
                        break;
                    }
                }
                // 共有メモリに書き込み
                using (System.IO.MemoryMappedFiles.MemoryMappedViewStream memViewStream = memoryMapFile.CreateViewStream())
                {
                    using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(memViewStream))
                    {
                        writer.Write(str);
                    }
                }
            }
            catch (Exception) { }
            return memoryMapFile;
        }

        /// <summary>
        /// Writes an empty string, which is the state MMFput waits for. Returns the handle for the
        /// caller to keep.
        /// </summary>
        public System.IO.MemoryMappedFiles.MemoryMappedFile MMFclear(string fName)
        {
            System.IO.MemoryMappedFiles.MemoryMappedFile memoryMapFile = null;
            try
            {
                try
                {
                    // MMF取得
                    memoryMapFile =
                        System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(fName);
                }
                catch (System.IO.FileNotFoundException)
                {
                    //1kb確保しておく
                    memoryMapFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(fName, 1000);
                }
                // 共有メモリをクリア
                using (System.IO.MemoryMappedFiles.MemoryMappedViewStream memViewStream = memoryMapFile.CreateViewStream())
                {
                    using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(memViewStream))
                    {
                        writer.Write("");
                    }
                }
            }
            catch (Exception) { }
            return memoryMapFile;
        }

        /// <summary>
        /// Reads the current message and then clears it, so each message is taken once. The handle
        /// is disposed before returning, so a block created by this call disappears again at once.
        /// </summary>
        public string MMFget(string fName)
        {
            System.IO.MemoryMappedFiles.MemoryMappedFile memoryMapFile = null;
            string co = "";
            try
            {
                try
                {
                    // 共有メモリ取得
                    memoryMapFile =
                        System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(fName);
                }
                catch (Exception)
                {
                    //1kb確保しておく
                    memoryMapFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(fName, 1000);
                }

                // 共有メモリから読み込み
                using (System.IO.MemoryMappedFiles.MemoryMappedViewStream memViewStream = memoryMapFile.CreateViewStream())
                {
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(memViewStream))
                    {
                        co = reader.ReadString();
                    }
                }
                using (System.IO.MemoryMappedFiles.MemoryMappedViewStream memViewStream = memoryMapFile.CreateViewStream())
                {
                    using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(memViewStream))
                    {
                        writer.Write("");
                    }
                }
            }
            catch (Exception) { }
            if (memoryMapFile != null)
            {
                memoryMapFile.Dispose();
            }
            return co;
        }
       #endregion

       #region 型変換
        /// <summary>
        /// フラグ値の数値変換
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int intBit(object s)
        {
            // Uses 2 when neither a flag digit nor TRUE is recognised.
            return this.intBit(s, 2);
        }

        public int intBit(object s, int def)
        {
            // '1' and '2' come back as numbers, and 'TRUE' in any case or width gives 1.
            // Everything else, '0' and 'FALSE' included, gives def.
            int res = def;
            string tmp = this.srTrim(s);
            if (tmp.Equals("1") || tmp.Equals("2"))
            {
                res = this.intValue(tmp);
            }
            else if (this.vbStrNarrowUpper(tmp).Equals("TRUE"))
            {
                res = 1;
            }
            return res;
        }

        /// <summary>
        /// 数値化
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int intValue(object s)
        {
            // Lenient integer conversion: trim, narrow full-width digits, keep only numeric
            // characters, then parse. Text with a dot is floored: '12.7' → 12, '-2.5' → -3, '.5' →
            // 0. Malformed text such as '1.2.3', text beyond the int range without a dot
            // ('99999999999'), null and DBNull all give 0. The appended '0' lets a bare '.' parse
            // as 0.
            int n = 0;
            string s2 = this.getNumStr(this.vbStrNarrow(this.srTrim(s)));
            if (s2.Length > 0)
            {
                int nn;
                if (int.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if(s2.Contains("."))
                {
                    try
                    {
                        n = (int)Math.Floor(double.Parse(s2 +"0"));
                    }catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// Stricter: the argument is cast to string, so a non-string value throws
        /// InvalidCastException. Only narrowing is applied before parsing, so any stray character
        /// makes int.TryParse fail and gives 0. Text with a dot is floored as in intValue.
        /// </summary>
        public int intValue2(object s)
        {
            int n = 0;
            string s2 = this.vbStrNarrow((string)s);
            if (s2.Length > 0)
            {
                int nn;
                if (int.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if (s2.Contains("."))
                {
                    try
                    {
                        n = (int)Math.Floor(double.Parse(s2 + "0"));
                    }
                    catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// 数値化
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public long longValue(object s)
        {
            // Same steps as intValue with a long result. Text with a dot is floored through
            // double, so very large values lose precision.
            long n = 0;
            string s2 = this.getNumStr(this.vbStrNarrow(this.srTrim(s)));
            if (s2.Length > 0)
            {
                long nn;
                if (long.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if (s2.Contains("."))
                {
                    try
                    {
                        n =(long)Math.Floor(double.Parse(s2 + "0"));
                    }
                    catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// 数値化
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public double doubleValue(object s)
        {
            // Same steps without flooring. Exponent letters are stripped by getNumStr, so '1e3'
            // becomes '13'.
            double n = 0;
            string s2 = this.getNumStr(this.vbStrNarrow(this.srTrim(s)));
            if (s2.Length > 0)
            {
                double nn;
                if (double.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if (s2.Contains("."))
                {
                    try
                    {
                        n = double.Parse(s2 + "0");
                    }
                    catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// 数値化
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public float floatValue(object s)
        {
            // Same steps as doubleValue with float precision.
            float n = 0;
            string s2 = this.getNumStr(this.vbStrNarrow(this.srTrim(s)));
            if (s2.Length > 0)
            {
                float nn;
                if (float.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if (s2.Contains("."))
                {
                    try
                    {
                        n = float.Parse(s2 + "0");
                    }
                    catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// 数値化
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public decimal decimalValue(object s)
        {
            // Same steps with decimal precision. The formatting and key helpers above use this
            // converter.
            decimal n = 0;
            string s2 = this.getNumStr(this.vbStrNarrow(this.srTrim(s)));
            if (s2.Length > 0)
            {
                decimal nn;
                if (decimal.TryParse(s2, out nn))
                {
                    n = nn;
                }
                else if (s2.Contains("."))
                {
                    try
                    {
                        n = decimal.Parse(s2 + "0");
                    }
                    catch
                    { }
                }
            }
            return n;
        }

        /// <summary>
        /// Blocks the calling thread for n milliseconds. -1 sleeps forever, and other negative
        /// values throw and are ignored.
        /// </summary>
        public void sleep(int n)
        {
            try
            {
                System.Threading.Thread.Sleep(n);
            }
            catch (Exception) { }
        }
        #endregion

       #region タイプドファイル制御
        /// <summary>
        /// iniファイル読込
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="def"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);
        /// <summary>
        /// Reads a key from a classic INI file through the Win32 profile API, returning def when
        /// the key is missing. Values longer than the 1024-character buffer are cut. A file name
        /// without a path is looked up in the Windows directory, not the current folder.
        /// </summary>
        public string getiniFile(string section, string key, string def, string filename)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder(1024);
            GetPrivateProfileString(section, key, def, buf, (uint)buf.Capacity, filename);
            return buf.ToString();
        }

        /// <summary>
        /// ini文字列書込
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="param"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static uint WritePrivateProfileString(
         string lpAppName,
         string lpKeyName,
         string lpString,
         string lpFileName);
        /// <summary>
        /// Writes or replaces one key, and the API creates the file and section when needed. The
        /// return value is discarded, so failures are silent.
        /// </summary>
        public void putiniFile(string section, string key, string param, string filename)
        {
            WritePrivateProfileString(section, key, param, filename);
        }
        /// <summary>
        /// ファイル読み込み
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string readFile(string path)
        {
            bool reslut = true;
            return this.readFile(path, ref reslut, Encoding.Default);
        }

        public string readFile(string path, Encoding type)
        {
            bool reslut = true;
            return this.readFile(path, ref reslut, type);
        }

        public string readFile(string path, ref bool reslut)
        {
            return this.readFile(path, ref reslut, Encoding.Default);
        }

        /// <summary>
        /// Whole file as text. '' with reslut false when the file is missing or cannot be read.
        /// Encoding.Default depends on the runtime and the system, so pass an explicit encoding for
        /// files in a known encoding. File.ReadAllText still honours a byte-order mark.
        /// </summary>
        public string readFile(string path, ref bool reslut, Encoding type)
        {
            string res = "";
            reslut = false;
            if (this.lenDir(path))
            {
                try
                {
                    res = System.IO.File.ReadAllText(path, type);
                    reslut = true;
                }
                catch (Exception) { }
            }
            return res;
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        /// <param name="path"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool writeFile(string path, string str)
        {
            return this.writeFile(path, true, str, Encoding.Default);
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        /// <param name="path"></param>
        /// <param name="defFileDelete"></param>
        /// <param name="str"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool writeFile(string path, bool defFileDelete, string str, Encoding type)
        {
            // Replaces the file by default. With defFileDelete false, the text is appended,
            // because the writer always opens in append mode. If path names a directory,
            // DeleteFileOrFolder removes that whole directory before the write is tried.
            bool flg = false;

            if (defFileDelete)
            {
                this.DeleteFileOrFolder(path);
            }
            try
            {
                using (StreamWriter writer = new StreamWriter(path, true, type))
                {
                    writer.Write(str);
                    writer.Flush();
                    writer.Close();
                    writer.Dispose();
                    flg = true;
                }
            }
            catch (Exception) { }
            return flg;
        }

        public void LogFileWrite(string path, string str)
        {
            // Default cap of 50 × 1024 bytes.
            LogFileWrite(path, str, 50 * 1024);
        }

        /// <summary>
        /// ログファイル出力
        /// </summary>
        /// <param name="path"></param>
        /// <param name="str"></param>
        /// <param name="maxbyte"></param>
        public void LogFileWrite(string path, string str, int maxbyte)
        {
            // Rewrites the whole log on every call: reads it, appends 'timestamp message' with
            // CRLF, and when the Shift_JIS byte size exceeds maxbyte drops the first 1024
            // characters, once, before writing everything back. The trim counts characters rather
            // than bytes and can cut through the middle of a line.
            string tt = readFile(path);
            tt += timeNow() + " " + str + "\r\n";
            if (lenB(tt) > maxbyte)
            {
                tt = tt.Substring(1 * 1024);
            }
            writeFile(path, tt);
        }
       #endregion

       #region 形式変換系
        /// <summary>
        /// md5変換 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string md5(string str)
        {
            string result = "";
            using (
                System.Security.Cryptography.MD5CryptoServiceProvider md5
                    = new System.Security.Cryptography.MD5CryptoServiceProvider())
            {
                // UTF-8のバイト型配列へ
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);

                byte[] hash_byte = md5.ComputeHash(bytes);
                System.Text.StringBuilder encoded = new System.Text.StringBuilder();

                foreach (byte single_byte in hash_byte)
                {
                    encoded.Append(single_byte.ToString("x2"));
                }

                result = encoded.ToString();
                md5.Clear();
            }
            return result;
        }

        /// <summary>
        /// 文字列圧縮
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public string Base64FromStringComp(string st)
        {
            return this.Base64FromBytesComp(System.Text.Encoding.UTF8.GetBytes(st));
        }

        /// <summary>
        /// バイトデータ圧縮
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string Base64FromBytesComp(byte[] source)
        {
            // Raw Deflate, with no zlib or gzip header, then Base64 with a line break every 76
            // characters. BytesFromBase64Comp reverses it, and Convert.FromBase64String skips
            // those line breaks.
            string result = "";
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.IO.Compression.DeflateStream ds
                    = new System.IO.Compression.DeflateStream(
                        ms, System.IO.Compression.CompressionMode.Compress, true);
                ds.Write(source, 0, source.Length);
                ds.Close();
                result = Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.InsertLineBreaks);
            }
            return result;
        }

        /// <summary>
        /// 文字列圧縮
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public string Base64FromStringCompNx(string st)
        {
            return this.Base64FromBytesCompNx(System.Text.Encoding.UTF8.GetBytes(st));
        }

        /// <summary>
        /// Same compression, with the Base64 text on a single line.
        /// </summary>
        public string Base64FromBytesCompNx(byte[] source)
        {
            string result = "";
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.IO.Compression.DeflateStream ds
                    = new System.IO.Compression.DeflateStream(
                        ms, System.IO.Compression.CompressionMode.Compress, true);
                ds.Write(source, 0, source.Length);
                ds.Close();
                result = Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.None);
            }
            return result;
        }

        /// <summary>
        /// 文字列展開
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public string StringFromBase64Comp(string base64)
        {
            return System.Text.Encoding.UTF8.GetString(this.BytesFromBase64Comp(base64));
        }

        public byte[] BytesFromBase64Comp(string base64)
        {
            // Inflates raw Deflate data taken from Base64. Invalid Base64 or corrupt data gives an
            // empty array.
            byte[] bytes = new byte[0];

            try
            {
                using (MemoryStream input = new MemoryStream(Convert.FromBase64String(base64)))
                using (MemoryStream output = new MemoryStream())
                using (System.IO.Compression.DeflateStream zipStream = new System.IO.Compression.DeflateStream(input, System.IO.Compression.CompressionMode.Decompress))
                {
                    while (true)
                    {
                        int result = zipStream.ReadByte();
                        if (result == -1) break;
                        output.WriteByte((byte)result);
                    }

                    bytes = output.ToArray();
                }
            }
            catch (Exception)
            { }
            return bytes;
        }

        /// <summary>
        /// 文字列をBase64変換
        /// </summary>
        /// <returns></returns>
        public string Encode_Base64(string s)
        {
            // Plain Base64 of the UTF-8 bytes, without compression. A null string gives ''.
            string res = "";
            try
            {
                res = Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(s));
            }catch(Exception)
            { }
            return res;
        }

        /// <summary>
        /// Base64文字列からもとに戻す
        /// </summary>
        /// <returns></returns>
        public string Decode_Base64(string s)
        {
            // Invalid Base64 gives ''.
            string res = "";
            try
            {
                res = System.Text.Encoding.GetEncoding("UTF-8").GetString(Convert.FromBase64String(s));
            }
            catch (Exception) { }
            return res;
        }
        #endregion

        /// <summary>
        /// メールアドレスが正当かどうか、判定します。
        /// </summary>
        /// <returns>正当ならtrue</returns>
        public bool IsValidMailAddress(string address)
        {
            // 入力チェック
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            // アドレスのチェック
            try
            {
                // Parsing with MailAddress decides validity, so a display-name form with the
                // address in angle brackets is accepted as well.
                new MailAddress(address);
            }
            catch (FormatException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 計算機
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public decimal MojiCalc(string txt)
        {
            // Evaluates typed arithmetic with DataTable.Compute. The text is narrowed and
            // upper-cased, 'X' and '÷' become '*' and '/', '=' is dropped, and every character
            // except digits, '.', parentheses and the four operators is removed. Example: '12X3='
            // → '12*3' → 36. Expressions that Compute rejects give 0.
            decimal res = 0;
            txt = this.vbStrNarrow(txt).ToUpper();
            string strr = "";
            for (int i = 0; i < txt.Length; i++)
            {
                string str = txt.Substring(i, 1);
                if (str.Equals("X") || str.Equals("x"))
                {
                    str = "*";
                }
                else if (str.Equals("÷"))
                {
                    str = "/";
                }
                else if (str.Equals("="))
                {
                    str = "";
                }
                else if (!str.Equals("(") && !str.Equals(")")
                    && !str.Equals("+") && !str.Equals("-")
                    && !str.Equals("*") && !str.Equals("/")
                    && !str.Equals("."))
                {
                    if(str.CompareTo("0")<0 || str.CompareTo("9") > 0)
                    {
                        str = "";
                    }
                }
                strr += str;
            }

            if (strr.Length > 0)
            {
                string s = strr.Substring(strr.Length - 1, 1);
                // Completes a trailing operator so Compute gets a full expression: '*' or '/' gets
                // '1', so '5*' → 5, and anything else gets '0', so '5+' → 5.
                if ((s.CompareTo("0") < 0 || s.CompareTo("9") > 0) && !s.Equals(")"))
                {
                    if (s.Equals("*") || s.Equals("/"))
                    {
                        strr = strr + "1";
                    }
                    else
                    {
                        strr = strr + "0";
                    }
                }
            }


            using (DataTable dt = new DataTable())
            {
                try
                {
                    // Compute returns an integer, decimal or double depending on the literals, and
                    // srTrim with decimalValue turns any of these into a decimal.
                    res = this.decimalValue(this.srTrim(dt.Compute(strr, "")));
                    return res;
                }
                catch (Exception) { }
            }

            return res;

        }
    }
}
