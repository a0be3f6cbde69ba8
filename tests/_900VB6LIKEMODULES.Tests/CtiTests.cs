/*
 * Exercises the CTI controller: its table of machine settings, opening a serial port from setting
 * strings, the check for the resident program and its autorun value under the Run key, and notices
 * passed between processes over IPC. Work that needs a separate process goes through
 * Helpers.RunCaller, using the verbs that Caller.Main handles, and the tests check its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using _570_CTIMODULES;

public class CtiTests
{
    /// <summary>
    /// This is the current user's Run key. The value named CTIPROGNAME under it is deleted before
    /// the autorun test and again afterwards.
    /// </summary>
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private readonly CtiController cti = new CtiController();

    // 40: CTI 機器の設定
    [Fact]
    public void CtiMachineSettings()
    {
        Assert.Equal("NIKKO アロハ(USB,ND3,ND4,PC1)", cti.CTI_DeFaultMachineName);
        Assert.Contains("9600", CtiController.CTI_BaudLateList);
        Assert.Equal(5, CtiController.CTI_PrityBitList.Length);
        Assert.Equal(5, CtiController.CTI_DataBitList.Length);
        Assert.Equal(4, CtiController.CTI_StopBitList.Length);
        Assert.Equal(4, CtiController.CTI_HandShakeList.Length);
        // The first listed machine is number 1. Both "その他" and any unknown name map to 99.
        Assert.Equal(1, cti.CTI_GetNo(CtiController.CTI_MachineList[0]));
        Assert.Equal(99, cti.CTI_GetNo("その他"));
        Assert.Equal(99, cti.CTI_GetNo("未知"));

        CtiController.CTIMACHINESETTINGTYPE s = cti.CTIMACHINEInitSettingGet(CtiController.CTI_MachineList[0]);
        Assert.Equal(1, s.MachineNo);
        Assert.Equal(cti.CTI_DeFaultMachineName, s.NameStr);
        Assert.Equal(new[] { "9600", "偶数", "7", "1", "RTS/CTS" }, new[] { s.BaudRate, s.ParityBit, s.DataBit, s.StopBit, s.HandShake });
        // An unknown name falls back to the settings numbered 99, named "その他".
        s = cti.CTIMACHINEInitSettingGet("未知");
        Assert.Equal(99, s.MachineNo);
        Assert.Equal("その他", s.NameStr);
    }

    // 41: CTI アダプタのシリアル回線 (代役: socat の擬似端末と stubs/ttymodem.c)。書いた行が向こう端に届く
    [Fact]
    public void CtiSerialLineCarriesWhatIsWritten()
    {
        string dir = Helpers.NewTempDir();
        // socat makes a pseudo-terminal, links it as COM7 in the working folder, and copies one
        // way everything that reaches it into received.txt.
        ProcessStartInfo psi = new ProcessStartInfo("socat", "-u PTY,link=COM7,raw,echo=0 CREATE:received.txt");
        psi.UseShellExecute = false;
        psi.WorkingDirectory = dir;
        Process socat = Process.Start(psi);
        try
        {
            // The link has to exist before the caller opens port 7, or the open would fail and the
            // caller would exit with 1.
            Assert.True(Helpers.WaitFor(() => File.Exists(Path.Combine(dir, "COM7"))));
            // The verb cti opens port number 7, which becomes COM7. Exit code 0 means the open,
            // the write and the close all succeeded.
            Assert.Equal(0, Helpers.RunCaller(dir, "libttymodem.so", "cti", "7", "ATD0312345678\r"));
            string received = Path.Combine(dir, "received.txt");
            // WaitFor polls because socat writes the file on its own schedule.
            Assert.True(Helpers.WaitFor(() => File.Exists(received) && File.ReadAllText(received) == "ATD0312345678\r"));
        }
        finally
        {
            // socat is killed if it is still running, and its exit is awaited before the folder it
            // writes into is deleted.
            if (!socat.HasExited)
            {
                socat.Kill();
            }
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }
    }

    // 41: 無いポートは開けず false。設定の文字列は SerialPort の値へ、知らない文字列は既定値へ
    [Theory]
    [InlineData("マーク", "1.5", "XOn/Xoff", Parity.Mark, StopBits.OnePointFive, Handshake.XOnXOff)]
    [InlineData("奇数", "2", "RTS/CTS-Xon/XOff", Parity.Odd, StopBits.Two, Handshake.RequestToSendXOnXOff)]
    [InlineData("スペース", "1", "なし", Parity.Space, StopBits.One, Handshake.None)]
    [InlineData("?", "?", "?", Parity.Even, StopBits.One, Handshake.RequestToSend)]
    public void CtiMachineOpenIsFalseForAPortThatDoesNotExist(string parity, string stop, string handshake,
        Parity p, StopBits sb, Handshake hs)
    {
        using (SerialPort port = new SerialPort())
        {
            // COM97 does not exist, so the open fails. The port still keeps the name, speed and
            // mapped values that were set. The last data row shows that unknown strings become
            // Even, One and RequestToSend.
            Assert.False(cti.CTIMACHINEOpen(port, 97, 4800, parity, 7, stop, handshake));
            Assert.Equal("COM97", port.PortName);
            Assert.Equal(4800, port.BaudRate);
            Assert.Equal(new object[] { p, sb, hs }, new object[] { port.Parity, port.StopBits, port.Handshake });
            Assert.False(port.IsOpen);
        }
        // Closing a port that was never opened returns true.
        Assert.True(cti.CTIMACHINEClose(new SerialPort()));
    }

    // 42: 常駐プログラムの起動確認と自動起動の登録 (代役: FENRINOR という名の sleep)
    [Fact]
    public void CtiResidentProgramRunningCheckAndAutorun()
    {
        string dir = Helpers.NewTempDir();
        string exe = Path.Combine(dir, CtiController.CTIPROGNAME);
        // fileCopy refuses an existing destination, so the second copy returns false.
        Assert.True(cti.fileCopy("/bin/sleep", exe));
        Assert.False(cti.fileCopy("/bin/sleep", exe));
        // The copy runs under the resident program's name for 60 seconds, so processChk can find
        // it by name.
        Process p = Process.Start(exe, "60");
        try
        {
            Assert.True(Helpers.WaitFor(() => cti.processChk()));
            p.Kill();
            p.WaitForExit();
            // After the kill, processChk becomes false; WaitFor allows for the process list to
            // lag.
            Assert.True(Helpers.WaitFor(() => !cti.processChk()));
        }
        finally
        {
            if (!p.HasExited)
            {
                p.Kill();
            }
            Directory.Delete(dir, true);
        }

        // Windows なら必ずある Run キーを、README のとおり先に作る
        bool hadRunKey;
        // Whether the Run key existed is recorded first, so the finally block can restore it: it
        // removes only the value if the key was there, and otherwise removes the whole key.
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey))
        {
            hadRunKey = k != null;
        }
        // The value is removed so that start-up begins with no autorun entry.
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            k.DeleteValue(CtiController.CTIPROGNAME, false);
        }
        string beside = Path.Combine(Helpers.OutDir, CtiController.CTIPROGFILENAME);
        try
        {
            // Without a file named CTIPROGFILENAME beside the output folder, start-up writes no
            // value. With an empty file there, it registers that file's full path.
            Assert.Equal(0, Helpers.RunCaller(Helpers.OutDir, null, "startup"));
            Assert.Null(RunValue());
            File.WriteAllText(beside, "");
            Assert.Equal(0, Helpers.RunCaller(Helpers.OutDir, null, "startup"));
            Assert.Equal(beside, RunValue());
            // _putiniAutoRun writes the given path as the value directly.
            cti._putiniAutoRun("/opt/FENRINOR.exe");
            Assert.Equal("/opt/FENRINOR.exe", RunValue());
        }
        finally
        {
            File.Delete(beside);
            if (hadRunKey)
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey, true))
                {
                    k.DeleteValue(CtiController.CTIPROGNAME, false);
                }
            }
            else
            {
                Registry.CurrentUser.DeleteSubKeyTree(RunKey, false);
            }
        }
    }

    // 閉じたキーは Mono がファイルから読み直す(別プロセスの書込みが見える)
    private static object RunValue()
    {
        // GetValue returns null when the value is missing, which the first start-up check relies
        // on.
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey))
        {
            return k.GetValue(CtiController.CTIPROGNAME);
        }
    }

    // 43: プロセス間の IPC チャネルで CTI の通知を渡す (別プロセスから DataTrance、こちらで OnTrance)
    [Fact]
    public void CtiNoticesCrossProcessesOverIpc()
    {
        // The object is published under IPC_MESSAGE1 on channel IPC_CHANNEL1, which is the address
        // that IPC_CONNECTION_STRINGS1 names for the caller's client.
        _571_CTI_NOTICE_IPC ipc = new _571_CTI_NOTICE_IPC();
        IpcServerChannel channel = new IpcServerChannel(_571_CTI_NOTICE_IPC.IPC_CHANNEL1);
        ChannelServices.RegisterChannel(channel, false);
        RemotingServices.Marshal(ipc, _571_CTI_NOTICE_IPC.IPC_MESSAGE1, typeof(_571_CTI_NOTICE_IPC));
        int command = _571_CTI_NOTICE_IPC.CMD_NULL;
        string text = null;
        ManualResetEvent got = new ManualResetEvent(false);
        // The handler runs on a remoting thread. It copies the command and the text, then sets the
        // event that the test thread waits on.
        ipc.OnTrance += e => { command = e.Command; text = e.GetStr; got.Set(); };
        try
        {
            // A null lease makes the published object live until it is disconnected, instead of
            // expiring.
            Assert.Null(ipc.InitializeLifetimeService());
            Assert.Equal("ipc://NJCCTICHANNEL1/CTIMESSAGE1", _571_CTI_NOTICE_IPC.IPC_CONNECTION_STRINGS1);
            Assert.Equal("ipc://NJCCTICHANNEL2/CTIMESSAGE2", _571_CTI_NOTICE_IPC.IPC_CONNECTION_STRINGS2);
            Assert.Equal(0, Helpers.RunCaller(Helpers.OutDir, null, "ipc", _571_CTI_NOTICE_IPC.CMD_DIAL.ToString(), "0312345678"));
            // The wait is at most 10 seconds for the other process's DataTrance to arrive.
            Assert.True(got.WaitOne(10000));
            Assert.Equal(_571_CTI_NOTICE_IPC.CMD_DIAL, command);
            Assert.Equal("0312345678", text);
        }
        finally
        {
            // Disconnecting and unregistering free the channel name, so another registration under
            // that name can succeed.
            RemotingServices.Disconnect(ipc);
            ChannelServices.UnregisterChannel(channel);
        }
        // Calling DataTrance on an instance with no OnTrance handler must not throw.
        new _571_CTI_NOTICE_IPC().DataTrance(_571_CTI_NOTICE_IPC.CMD_QUIT, "誰も聞いていない");
    }
}
