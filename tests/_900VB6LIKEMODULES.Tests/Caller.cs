/*
 * Runs one job, chosen by the first argument, in a process of its own, so a test can watch the
 * job's effect and its exit code. The jobs are: JET compaction of one file into another, the CTI
 * start-up step, writing a string to a serial port opened with the first machine's default
 * settings, and sending a notice over the IPC client channel. Exit code 0 means success, 1 means a
 * failed compaction or open, 2 means a failed close, and 9 means an unknown verb.
 */
using System;
using System.IO.Ports;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using _570_CTIMODULES;
using _900VB6LIKEMODULES;

// テスト用の呼び出し側プログラム: テストホストの中では走らない仕事を、別プロセスとして実行する
public static class Caller
{
    public static int Main(string[] args)
    {
        switch (args[0])
        {
            case "jetcomp":
                return new _900_VB6Modules().jetCompExt(args[1], args[2]) ? 0 : 1;
            case "startup":
                new CtiController().ctiprocessStartUp();
                return 0;
            case "cti":
                {
                    CtiController cti = new CtiController();
                    CtiController.CTIMACHINESETTINGTYPE s = cti.CTIMACHINEInitSettingGet(CtiController.CTI_MachineList[0]);
                    SerialPort port = new SerialPort();
                    // args[1] is only the port number. The setting strings are handed over as they
                    // are, and CTIMACHINEOpen turns them into SerialPort values, as CtiTests
                    // checks.
                    if (!cti.CTIMACHINEOpen(port, int.Parse(args[1]), int.Parse(s.BaudRate), s.ParityBit, int.Parse(s.DataBit), s.StopBit, s.HandShake))
                    {
                        return 1;
                    }
                    // The text is written only after the open succeeded, and close decides between
                    // exit code 0 and 2.
                    port.Write(args[2]);
                    return cti.CTIMACHINEClose(port) ? 0 : 2;
                }
            case "ipc":
                {
                    ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                    _571_CTI_NOTICE_IPC ipc = (_571_CTI_NOTICE_IPC)Activator.GetObject(typeof(_571_CTI_NOTICE_IPC), _571_CTI_NOTICE_IPC.IPC_CONNECTION_STRINGS1);
                    ipc.DataTrance(int.Parse(args[1]), args[2]);
                    return 0;
                }
        }
        // Any verb not listed above ends here.
        return 9;
    }
}
