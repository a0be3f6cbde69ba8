/*
 * Test support code: temporary directories, simulated key presses, a child-process runner and a
 * polling wait, plus a driver for modal dialogs. Key presses call a form's non-public OnKeyDown
 * through reflection, so no window focus or real keyboard input is involved. RunCaller starts this
 * test assembly again under mono, with an optional LD_PRELOAD library, and returns its exit code.
 * DialogDriver works while a modal call blocks the test: the modal loop still pumps messages, so
 * its WinForms timer keeps firing and applies one queued action per tick to the top visible form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// テスト補助: 開いたダイアログを順に操作する、別プロセスの呼び出し側を起動する
static class Helpers
{
    /// <summary>
    /// Folder of the built test assembly; RunCaller finds the executable and any preload library
    /// here.
    /// </summary>
    public static readonly string OutDir = Path.GetDirectoryName(typeof(Helpers).Assembly.Location);

    public static string NewTempDir()
    {
        // A GUID in "N" form has no dashes, so each call gets a new directory name.
        string dir = Path.Combine(Path.GetTempPath(), "vb6t" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // 手前のフォームにキーを送る (KeyPreview のフォームが受ける KeyDown)
    public static Action<Form> Press(Keys key)
    {
        // Passes the form to Invoke, so the call runs the form's own override and key preview
        // behaviour.
        return f => Invoke(f, "OnKeyDown", new KeyEventArgs(key));
    }

    public static void Invoke(Control c, string method, EventArgs e)
    {
        // Only a non-public instance method whose single parameter type exactly matches e's
        // runtime type is found; with no match GetMethod returns null and the call throws.
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
            .Invoke(c, new object[] { e });
    }

    public static T Find<T>(Form f, string name) where T : Control
    {
        // Searches nested child controls too; with no match, indexing [0] throws instead of
        // returning null.
        return (T)f.Controls.Find(name, true)[0];
    }

    // Caller.exe を別プロセスで走らせ、終了コードを返す
    public static int RunCaller(string workDir, string preload, params string[] args)
    {
        // Each argument is wrapped in double quotes so values with spaces stay one argument.
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "_900VB6LIKEMODULES.Tests.exe") + "\" "
            + string.Join(" ", args.Select(a => "\"" + a + "\"")));
        // UseShellExecute must be false for EnvironmentVariables to apply to the child.
        psi.UseShellExecute = false;
        psi.WorkingDirectory = workDir;
        if (preload != null)
        {
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(OutDir, preload);
        }
        using (Process p = Process.Start(psi))
        {
            // After 60 seconds the child is killed and -1 is returned.
            if (!p.WaitForExit(60000))
            {
                p.Kill();
                return -1;
            }
            return p.ExitCode;
        }
    }

    public static bool WaitFor(Func<bool> cond)
    {
        // Checks at most 100 times with 100 ms sleeps, about 10 seconds.
        for (int i = 0; i < 100 && !cond(); i++)
        {
            System.Threading.Thread.Sleep(100);
        }
        // Checked once more, so a condition that turns true during the last sleep is still
        // reported.
        return cond();
    }
}

// モーダルダイアログを開く呼び出しの間、手前のフォームに一手ずつ操作を加える。
// 手が尽きても 10 秒閉じないフォームは閉じて Forced を立てる(テストが止まらないように)。
sealed class DialogDriver : IDisposable
{
    private readonly Timer timer = new Timer();
    private readonly Queue<Action<Form>> steps;
    private int idle;
    public bool Forced { get; private set; }

    public DialogDriver(params Action<Form>[] actions)
    {
        this.steps = new Queue<Action<Form>>(actions);
        // 200 ms per tick; 50 idle ticks after the queue runs out give the 10 seconds.
        this.timer.Interval = 200;
        this.timer.Tick += this.Tick;
        this.timer.Start();
    }

    private void Tick(object sender, EventArgs e)
    {
        // OpenForms lists forms in opening order, so the last visible one is the newest dialog.
        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
        if (top == null)
        {
            return;
        }
        if (this.steps.Count > 0)
        {
            // 手の中で開く入れ子のダイアログにも次の手が届くよう、Tick から抜けてから実行する
            top.BeginInvoke(this.steps.Dequeue(), top);
        }
        else if (++this.idle > 50)
        {
            this.Forced = true;
            top.Close();
        }
    }

    public void Dispose()
    {
        this.timer.Dispose();
    }
}
