/*
 * Drives the WinForms parts of the module: centring and shrinking forms on the primary screen,
 * clearing tab stops, rounded image buttons that change with the mouse, the custom message box and
 * its keys, the password check before deleting, and the write-wait dialog built on lock files in a
 * shared folder. Modal dialogs are answered by DialogDriver, which runs the given actions in turn
 * against the dialogs that open. Each action finds controls by name through Helpers.Find, then
 * clicks or presses a key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using _900VB6LIKEMODULES;

public class FormTests
{
    private static Image Plain(Color c)
    {
        // The images are small single-colour bitmaps. Distinct colours let Assert.Same and the
        // pixel check tell them apart.
        Bitmap b = new Bitmap(4, 4);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(c);
        }
        return b;
    }

    /// <summary>
    /// The button images come first, then the four marks, in the order the constructor takes them.
    /// </summary>
    private readonly Image normal = Plain(Color.White), hover = Plain(Color.Blue), pressed = Plain(Color.Red);
    private readonly Image info1 = Plain(Color.Green), info2 = Plain(Color.Yellow), info3 = Plain(Color.Orange), info4 = Plain(Color.Black);

    private _900_VB6Modules V6()
    {
        // Each call builds a fresh instance, so no button or box state is shared between tests.
        return new _900_VB6Modules(this.normal, this.hover, this.pressed, this.info1, this.info2, this.info3, this.info4);
    }

    // 3: 画面中央への配置とタブ停止の解除
    [Fact]
    public void WindowPlacementCentresFormsAndClearsTabStops()
    {
        _900_VB6Modules v6 = V6();
        Rectangle screen = Screen.PrimaryScreen.Bounds;
        using (Form f = new Form())
        {
            f.FormBorderStyle = FormBorderStyle.FixedSingle;
            f.Size = new Size(400, 300);
            f.Location = new Point(0, 0);
            v6.windowChkCenter(f);
            // Integer division centres the form; for example, a 1920-wide screen and a 400-wide
            // form give x = 760.
            Assert.Equal(new Point((screen.Width - f.Width) / 2, (screen.Height - f.Height) / 2), f.Location);

            f.Location = new Point(screen.Width - 10, 5);
            // With AutoScaleMode.Font, a form hanging off the right edge is pulled back until its
            // right edge meets the screen edge, and its top stays at 5.
            v6.windowChkCenter(f, AutoScaleMode.Font);
            Assert.Equal(screen.Width - f.Width, f.Left);
            Assert.Equal(5, f.Top);

            f.Location = new Point(3, 3);
            v6.windowSetCenter(f);
            Assert.Equal(new Point((screen.Width - f.Width) / 2, (screen.Height - f.Height) / 2), f.Location);

            Panel panel = new Panel();
            TextBox inPanel = new TextBox();
            Button button = new Button();
            panel.Controls.Add(inPanel);
            f.Controls.Add(panel);
            f.Controls.Add(button);
            // Tab stops are cleared in nested containers too, as the text box inside the panel
            // shows.
            v6.windowSetTabs(f);
            Assert.False(button.TabStop);
            Assert.False(inPanel.TabStop);
        }
    }

    // 3: 画面より大きい可変枠のフォームは画面の割合に縮める
    [Fact]
    public void WindowChkCenterShrinksSizableFormsLargerThanTheScreen()
    {
        float wp = 0.5f;
        Rectangle screen = Screen.PrimaryScreen.Bounds;
        using (Form f = new Form())
        {
            f.FormBorderStyle = FormBorderStyle.Sizable;
            f.Size = new Size(screen.Width + 100, screen.Height + 100);
            f.Location = new Point(0, 0);
            // A sizable form larger than the screen is shrunk to the floor of screen size times
            // wp; for example, 1920x1080 becomes 960x540.
            V6().windowChkCenter(f, wp);
            Assert.Equal((int)Math.Floor(screen.Width * wp), f.Width);
            Assert.Equal((int)Math.Floor(screen.Height * wp), f.Height);
        }
    }

    // 4: 角丸の画像ボタン、通常・ホバー・押下の画像切替
    [Fact]
    public void ImageButtonsAreRoundedAndSwapImagesWithTheMouse()
    {
        _900_VB6Modules v6 = new _900_VB6Modules();
        using (Form f = new Form())
        {
            Panel panel = new Panel();
            Button b = new Button();
            b.Size = new Size(100, 30);
            panel.Controls.Add(b);
            f.Controls.Add(panel);
            // This call also reaches buttons inside panels and stores the images for later calls.
            // Each button gets the normal image, the given text colour and a rounded region: the
            // corner (0, 0) is outside it and the centre is inside.
            v6.windowButtonInitialize(f, this.normal, this.hover, this.pressed, Color.Green);

            Assert.Same(this.normal, b.BackgroundImage);
            Assert.Equal(Color.Green, b.ForeColor);
            Assert.NotNull(b.Region);
            using (Graphics g = f.CreateGraphics())
            {
                Assert.False(b.Region.IsVisible(0, 0, g));
                Assert.True(b.Region.IsVisible(50, 15, g));
            }

            // Helpers.Invoke calls the protected mouse handlers directly. Pressing turns the text
            // red even though green was given.
            Helpers.Invoke(b, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
            Assert.Same(this.hover, b.BackgroundImage);
            Helpers.Invoke(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Same(this.pressed, b.BackgroundImage);
            Assert.Equal(Color.Red, b.ForeColor);
            Helpers.Invoke(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Same(this.normal, b.BackgroundImage);

            Button added = new Button();
            f.Controls.Add(added);
            // A button added later gets the stored normal image. Resizing a button rebuilds its
            // region.
            v6.windowButtonInitializesub(f);
            Assert.Same(this.normal, added.BackgroundImage);
            v6.windowButtonInitializesub_button(added);
            Region before = added.Region;
            added.Size = new Size(60, 60);
            Assert.NotSame(before, added.Region);

            using (Bitmap bmp = new Bitmap(b.Width, b.Height))
            {
                b.DrawToBitmap(bmp, new Rectangle(0, 0, b.Width, b.Height));
                // A pixel near the top centre shows the white normal image drawn over the button's
                // face.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(b.Width / 2, 3).ToArgb());
            }
        }
    }

    // 5: メッセージボックス: 文言、マーク、ボタン
    [Fact]
    public void MessageBoxShowsTextMarkAndButtons()
    {
        _900_VB6Modules v6 = V6();
        string title = null, line2 = null;
        Image mark = null;
        bool ok1 = false, yes2 = false;
        // The title label holds the caption, and Lbl1 holds the second line of the CRLF-split
        // text. The info box uses the first mark and shows only Button1.
        using (new DialogDriver(f =>
        {
            title = Helpers.Find<Label>(f, "TitleHeaderLbl").Text;
            line2 = Helpers.Find<Label>(f, "Lbl1").Text;
            mark = Helpers.Find<PictureBox>(f, "MarkImg").Image;
            ok1 = Helpers.Find<Button>(f, "Button1").Visible && !Helpers.Find<Button>(f, "Button2").Visible;
            Helpers.Find<Button>(f, "Button1").PerformClick();
        }))
        {
            Assert.Equal(DialogResult.OK, v6.sxMsgBoxInfo("一行目\r\n二行目", "題名"));
        }
        Assert.Equal("題名", title);
        Assert.Equal("二行目", line2);
        Assert.Same(this.info1, mark);
        Assert.True(ok1);

        using (new DialogDriver(f =>
        {
            yes2 = Helpers.Find<Button>(f, "Button2").Visible;
            Helpers.Find<Button>(f, "Button2").PerformClick();
        }))
        {
            // With true, Button2 is visible, and clicking it returns Cancel.
            Assert.Equal(DialogResult.Cancel, v6.sxMsgBoxYesNo("消しますか", true, "確認"));
        }
        Assert.True(yes2);

        // The critical box uses the second mark, and Enter returns OK.
        using (new DialogDriver(f => { mark = Helpers.Find<PictureBox>(f, "MarkImg").Image; Helpers.Press(Keys.Return)(f); }))
        {
            Assert.Equal(DialogResult.OK, v6.sxMsgBoxCritical("失敗", "エラー"));
        }
        Assert.Same(this.info2, mark);

        using (new DialogDriver(f => Helpers.Find<Button>(f, "Button3").PerformClick()))
        {
            // The full overload takes the images per call. Button3 of YesNoCancel returns Cancel.
            Assert.Equal(DialogResult.Cancel, v6.sxMsgBox("保存しますか", _900_VB6Modules.YesNoCancel, "保存",
                this.normal, this.hover, this.pressed, this.info1, this.info2, this.info3, this.info4));
        }
    }

    // 5: F7/F9/Enter/Esc の結果をモードごとに(閉じないキーの後は別のキーで閉じる)
    [Theory]
    [InlineData(0, new[] { Keys.Return }, DialogResult.OK)]
    [InlineData(0, new[] { Keys.Escape, Keys.Return }, DialogResult.OK)]
    [InlineData(0, new[] { Keys.F9 }, DialogResult.Cancel)]
    [InlineData(_900_VB6Modules.YesNo, new[] { Keys.F7 }, DialogResult.OK)]
    [InlineData(_900_VB6Modules.YesNo, new[] { Keys.Return, Keys.Escape }, DialogResult.Cancel)]
    [InlineData(_900_VB6Modules.YesNoCancel, new[] { Keys.F7 }, DialogResult.Yes)]
    [InlineData(_900_VB6Modules.YesNoCancel, new[] { Keys.F9 }, DialogResult.No)]
    [InlineData(_900_VB6Modules.YesNoCancel | _900_VB6Modules.SecondButtonEnable, new[] { Keys.Escape }, DialogResult.Cancel)]
    public void MessageBoxKeysGiveTheModesResult(int mode, Keys[] keys, DialogResult expected)
    {
        // Each key is one action. In the two-key rows the first key leaves the box open: Escape in
        // mode 0 and Return in YesNo.
        using (new DialogDriver(keys.Select(Helpers.Press).ToArray()))
        {
            Assert.Equal(expected, V6().sxMsgBox("メッセージ", mode, true, "題名"));
        }
    }

    // 7: 削除前のパスワード確認: 違えば警告して入れ直し、合えば OK
    [Fact]
    public void DeleteCheckWarnsOnAWrongPasswordAndAcceptsTheRightOne()
    {
        string warning = null;
        // A wrong password opens a warning box, which Enter closes. The password box then comes
        // back, and the right password with F7 is accepted.
        using (new DialogDriver(
            f => { Helpers.Find<TextBox>(f, "textBox1").Text = "1111"; Helpers.Find<Button>(f, "button1").PerformClick(); },
            f => { warning = Helpers.Find<Label>(f, "Lbl0").Text; Helpers.Press(Keys.Return)(f); },
            f => { Helpers.Find<TextBox>(f, "textBox1").Text = "2468"; Helpers.Press(Keys.F7)(f); }))
        {
            Assert.True(V6().deleteCheck("2468", "削除"));
        }
        Assert.Equal("重要操作のパスワードが違います", warning);
    }

    // 7: 空のパスワードは 99999、F9 は取消
    [Fact]
    public void DeleteCheckFallsBackTo99999AndCancelsOnF9()
    {
        // An empty required password falls back to DEFAULTPASSWORD.
        using (new DialogDriver(f => { Helpers.Find<TextBox>(f, "textBox1").Text = wndDeleteChk.DEFAULTPASSWORD; Helpers.Find<Button>(f, "button1").PerformClick(); }))
        {
            Assert.True(V6().deleteCheck("", "削除"));
        }
        string typed = null;
        // Escape clears the typed text but leaves the box open; F9 then cancels, and deleteCheck
        // returns false.
        using (new DialogDriver(
            f => { Helpers.Find<TextBox>(f, "textBox1").Text = "1111"; Helpers.Press(Keys.Escape)(f); typed = Helpers.Find<TextBox>(f, "textBox1").Text; },
            Helpers.Press(Keys.F9)))
        {
            Assert.False(V6().deleteCheck("", "削除"));
        }
        Assert.Equal("", typed);
    }

    private static string LockFile(string dir, int client, string name)
    {
        // The lock file name is CLWHEADER, the client as three digits, a timestamp and .txt. The
        // body is one comma line with the time, the client number, an address and the name.
        string path = Path.Combine(dir, _900_VB6Modules.CLWHEADER + client.ToString("000") + "20260101000000.txt");
        File.WriteAllText(path, "2026/01/01 0:00:00," + client + ",127.0.0." + client + "," + name + "\r\n");
        return path;
    }

    // 6: 共有フォルダの書込ロック: 他のクライアントのロックが消えると待機ダイアログは自ら閉じる
    [Fact]
    public void WriteWaitShowsOtherClientsAndClosesWhenTheirLockIsGone()
    {
        _900_VB6Modules v6 = V6();
        // The folder is passed with a trailing separator, as every lock call here does.
        string dir = Helpers.NewTempDir() + Path.DirectorySeparatorChar;
        try
        {
            string other = LockFile(dir, 2, "client2");
            _900_VB6Modules.ClientLockRecord[] clw = new _900_VB6Modules.ClientLockRecord[_900_VB6Modules.CLWMAX];
            // Seen as client 1, one other lock is found and its fields are parsed. Seen as client
            // 2, its own lock is excluded and the count is 0.
            Assert.Equal(1, v6.clwGet(_900_VB6Modules.CLWHEADER, dir, 1, clw));
            Assert.Equal("2", clw[0].no);
            Assert.Equal("client2", clw[0].name);
            Assert.Equal("127.0.0.2", clw[0].ip);
            Assert.Equal(0, v6.clwGet(_900_VB6Modules.CLWHEADER, dir, 2, clw));
            Assert.Equal("", v6.clwSet(v6.clwInit()).no);

            string shown = null;
            DialogDriver driver;
            // The action records the first name shown, then deletes the other lock. The dialog
            // then closes by itself, so Forced stays false.
            using (driver = new DialogDriver(f => { shown = Helpers.Find<Label>(f, "CLbl1").Text; File.Delete(other); }))
            {
                v6._MDBWriteWait(dir, "1");
            }
            Assert.False(driver.Forced);
            Assert.Equal("client2", shown);
            // While waiting, the call wrote its own CLW001 lock with a timestamped line.
            // _MDBWriteWaitEnd removes it, leaving the folder empty.
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d,1,", File.ReadAllText(Assert.Single(Directory.GetFiles(dir, "CLW001*.txt"))));

            v6._MDBWriteWaitEnd(dir, "1");
            Assert.Empty(Directory.GetFiles(dir));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    // 6: 6 件目以降の待ちクライアントはスクロールで見える
    [Fact]
    public void WriteWaitScrollsToTheClientsPastTheFifth()
    {
        string dir = Helpers.NewTempDir() + Path.DirectorySeparatorChar;
        try
        {
            // Eight other clients, numbered 2 to 9, hold locks. Five labels show names, and
            // scrolling to 5 moves the rest into the first three.
            string[] others = Enumerable.Range(2, 8).Select(n => LockFile(dir, n, "c" + n)).ToArray();
            string[] first = null, scrolled = null;
            using (new DialogDriver(
                f =>
                {
                    first = Enumerable.Range(1, 5).Select(i => Helpers.Find<Label>(f, "NLbl" + i).Text).ToArray();
                    Helpers.Find<VScrollBar>(f, "VScroll1").Value = 5;
                    scrolled = Enumerable.Range(1, 3).Select(i => Helpers.Find<Label>(f, "NLbl" + i).Text).ToArray();
                },
                f => { foreach (string o in others) File.Delete(o); }))
            {
                V6()._MDBWriteWait("CLW", dir, "1", Color.White, Color.Blue, Color.White, Color.Black);
            }
            // Compared as sorted sets, because the listing order is not fixed.
            Assert.Equal(Enumerable.Range(2, 8).Select(n => n.ToString()).OrderBy(s => s), first.Concat(scrolled).OrderBy(s => s));
            V6()._MDBWriteWaitEnd("CLW", dir, "1");
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
