#region 使用する名前空間
// using 参照
using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Data.SqlClient;
using System.IO.Ports;
#endregion
namespace _570_CTIMODULES
{
    /// <summary>
    /// Holds the text choices for the serial-line settings, builds the default settings for a
    /// machine entry, opens and closes a SerialPort from those text choices, and finds or registers
    /// the resident program FENRINOR.
    /// </summary>
    public class CtiController
    {
        /// <summary>
        /// Compared with Process.ProcessName in processChk, which has no ".exe", and also used as
        /// the value name under the Run registry key.
        /// </summary>
        public static string CTIPROGNAME = "FENRINOR";
        /// <summary>
        /// Joined to Application.StartupPath in ctiprocessStartUp to build the path that must exist
        /// before auto-run is registered.
        /// </summary>
        public static string CTIPROGFILENAME = "FENRINOR.exe";

        // 対応機種一覧
        public static string[] CTI_MachineList = {
                                                     "NIKKO アロハ(USB,ND3,ND4,PC1)",
                                                     "その他"
                                                 };

        /// <summary>
        /// Kept as text for display; CTIMACHINEOpen takes the rate as an int, so the caller must
        /// parse the chosen entry first.
        /// </summary>
        public static string[] CTI_BaudLateList = {
                                                     "110",
                                                     "300",
                                                     "600",
                                                     "1200",
                                                     "2400",
                                                     "9600",
                                                     "14400",
                                                     "19200",
                                                     "28800",
                                                     "38400",
                                                     "56000",
                                                     "128000",
                                                     "256000",
                                                 };

        /// <summary>
        /// Each entry matches a case label in the parity switch of CTIMACHINEOpen, giving Even,
        /// Mark, None, Odd and Space in list order; any other text falls back to Even.
        /// </summary>
        public static string[] CTI_PrityBitList = {
                                                     "偶数",
                                                     "マーク",
                                                     "なし",
                                                     "奇数",
                                                     "スペース",
                                                 };

        /// <summary>
        /// CTIMACHINEOpen assigns the parsed value to SerialPort.DataBits, which accepts only 5 to
        /// 8, so choosing "4" makes that setter throw and the open returns false.
        /// </summary>
        public static string[] CTI_DataBitList = {
                                                     "4",
                                                     "5",
                                                     "6",
                                                     "7",
                                                     "8",
                                                 };

        /// <summary>
        /// CTIMACHINEOpen maps "なし" to StopBits.One, the same as unknown text, so no entry here
        /// turns stop bits off.
        /// </summary>
        public static string[] CTI_StopBitList = {
                                                     "1",
                                                     "1.5",
                                                     "2",
                                                     "なし",
                                                 };

        /// <summary>
        /// Matched exactly, case included, by the handshake switch in CTIMACHINEOpen; text that
        /// does not match becomes RTS/CTS.
        /// </summary>
        public static string[] CTI_HandShakeList = {
                                                     "XOn/Xoff",
                                                     "RTS/CTS",
                                                     "RTS/CTS-Xon/XOff",
                                                     "なし",
                                                 };

        // CTI製品情報
        public struct CTIMACHINESETTINGTYPE
        {
            public string NameStr;
            /// <summary>
            /// Set by CTIMACHINEInitSettingGet: 1 for the first CTI_MachineList entry, 99 for "その他"
            /// or for any name that is not listed.
            /// </summary>
            public int MachineNo;
            /// <summary>
            /// The line settings are kept as the list texts so they can be handed back to
            /// CTIMACHINEOpen; BaudRate and DataBit must be parsed to int first.
            /// </summary>
            public string BaudRate;
            public string ParityBit;
            public string DataBit;
            public string StopBit;
            public string HandShake;
        };

        /// <summary>
        /// Copied from the first list entry when each instance is created, and used by
        /// CTIMACHINEInitSettingGet as the name for machine number 1.
        /// </summary>
        public string CTI_DeFaultMachineName = CTI_MachineList[0];

        public CtiController()
        {
        }

        // NO初期
        public CTIMACHINESETTINGTYPE CTIMACHINEInitSettingGet(String str)
        {
            // Starts from the "その他" defaults (number 99, 9600 baud, even parity, 7 data bits, 1
            // stop bit, RTS/CTS) and replaces them only when CTI_GetNo returns 1. For example, the
            // NIKKO name yields number 1 with the same line settings, while "その他" or an unknown
            // name keeps 99.
            CTIMACHINESETTINGTYPE tmp = new CTIMACHINESETTINGTYPE();

            tmp.NameStr = "その他";
            tmp.MachineNo = 99;
            tmp.BaudRate = "9600";
            tmp.ParityBit = "偶数";
            tmp.DataBit = "7";
            tmp.StopBit = "1";
            tmp.HandShake = "RTS/CTS";
            // CTI_GetNo calls str.Equals, so a null name throws NullReferenceException here.
            int i = CTI_GetNo(str);
            if (i.Equals(1))
            {
                tmp.NameStr = CTI_DeFaultMachineName;
                tmp.MachineNo = 1;
                tmp.BaudRate = "9600";
                tmp.ParityBit = "偶数";
                tmp.DataBit = "7";
                tmp.StopBit = "1";
                tmp.HandShake = "RTS/CTS";
            }
            return tmp;
        }
        /// <summary>
        /// Returns the 1-based position of str in CTI_MachineList using an exact, case-sensitive
        /// match, or 99 when nothing matches; for example, the first entry gives 1.
        /// </summary>
        public int CTI_GetNo(String str)
        {
            int num = 99;
            // "その他" is skipped before the scan, so it returns 99 rather than its list position of
            // 2.
            if (!str.Equals("その他"))
            {
                int num1 = 1;
                foreach (String per in CTI_MachineList)
                {
                    if (per.Equals(str))
                    {
                        num = num1;
                        break;
                    }
                    num1++;
                }

            }
            return num;
        }

        // 接続・切断
        public bool CTIMACHINEOpen(SerialPort rsObj,int portNumber, int baudrate, 
                    String parityBit, int dataBit,String stopBit, String handShake)
        {
            // Starts true and is cleared by either catch, so the method returns false whenever a
            // property setter or Open throws.
            bool tmpFlg = true;
            try
            {
                // A portNumber of 3 gives "COM3"; setting PortName while the port is already open
                // throws and lands in the outer catch.
                rsObj.PortName = "COM" + portNumber.ToString();
                // A zero or negative rate makes the setter throw, so the remaining settings and
                // Open are skipped and false is returned.
                rsObj.BaudRate = baudrate;

                switch (parityBit)
                {
                    case "偶数":
                        {
                            rsObj.Parity = Parity.Even;
                            break;
                        }
                    case "マーク":
                        {
                            rsObj.Parity = Parity.Mark;
                            break;
                        }
                    case "なし":
                        {
                            rsObj.Parity = Parity.None;
                            break;
                        }
                    case "奇数":
                        {
                            rsObj.Parity = Parity.Odd;
                            break;
                        }
                    case "スペース":
                        {
                            rsObj.Parity = Parity.Space;
                            break;
                        }
                    default:
                        {
                            rsObj.Parity = Parity.Even;
                            break;
                        }
                };
                // A value outside 5 to 8 throws here, before stop bits, handshake and Open are
                // applied.
                rsObj.DataBits = dataBit;
                switch (stopBit)
                {
                    case "1":
                        {
                            rsObj.StopBits = StopBits.One;
                            break;
                        }
                    case "1.5":
                        {
                            rsObj.StopBits = StopBits.OnePointFive;
                            break;
                        }
                    case "2":
                        {
                            rsObj.StopBits = StopBits.Two;
                            break;
                        }
                    case "なし":
                        {
                            // Mapped to One because SerialPort rejects StopBits.None.
                            rsObj.StopBits = StopBits.One;
                            break;
                        }
                    default:
                        {
                            rsObj.StopBits = StopBits.One;
                            break;
                        }
                };
                switch (handShake)
                {
                    case "XOn/Xoff":
                        {
                            rsObj.Handshake = Handshake.XOnXOff;
                            break;
                        }
                    case "RTS/CTS":
                        {
                            rsObj.Handshake = Handshake.RequestToSend;
                            break;
                        }
                    case "RTS/CTS-Xon/XOff":
                        {
                            rsObj.Handshake = Handshake.RequestToSendXOnXOff;
                            break;
                        }
                    case "なし":
                        {
                            rsObj.Handshake = Handshake.None;
                            break;
                        }
                    default:
                        {
                            rsObj.Handshake = Handshake.RequestToSend;
                            break;
                        }
                };
                rsObj.Encoding = Encoding.GetEncoding(20127); // US-ASCII
                // Open failures, such as a missing or busy port, are caught here, leaving rsObj
                // configured but closed.
                try
                {
                    rsObj.Open();
                }
                catch(Exception )
                {
                    tmpFlg = false;
                };
            }
            catch (Exception)
            {
                tmpFlg = false;
            };
            return (tmpFlg);
        }
        /// <summary>
        /// Reports a failed Close as false; rsObj is not disposed here, so the caller still owns
        /// it.
        /// </summary>
        public bool CTIMACHINEClose(SerialPort rsObj)
        {
            bool tmpFlg = true;
            try
            {
                rsObj.Close();
            }
            catch (Exception)
            {
                tmpFlg = false;
            };
            return (tmpFlg);
        }

        /// <summary>
        /// 常駐プロセス存在チェック
        /// </summary>
        public bool processChk()
        {
            bool flg = false;

            // Scans the running processes and stops at the first one named FENRINOR, or
            // FENRINOR.vshost as it appears when hosted by Visual Studio.
            foreach (Process p in System.Diagnostics.Process.GetProcesses())
            {
                if (p.ProcessName.Equals(CTIPROGNAME)
                || p.ProcessName.Equals(CTIPROGNAME + ".vshost"))
                {
                    flg = true;
                    break;
                }
            }
            return (flg);
        }
        /// <summary>
        /// 自動起動設定
        /// </summary>
        public void _putiniAutoRun(string path)
        {
            // Writes the path under the current user's Run key, so Windows starts that program at
            // logon; a value with the same name is overwritten. Every failure is ignored,
            // including a null key when the Run subkey is missing.
            try
            {
                //レジストリキーを開く
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(
                                    @"Software\Microsoft\Windows\CurrentVersion\Run", true);

                //値の作成
                rk.SetValue(CTIPROGNAME, path);
                rk.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 常駐の自動起動設定
        /// </summary>
        public void ctiprocessStartUp()
        {
            // Points to FENRINOR.exe in the folder of the running executable; auto-run is
            // registered only when that file exists.
            string fullPath = Application.StartupPath + Path.DirectorySeparatorChar + CTIPROGFILENAME;
            if (lenDir(fullPath))
            {
                _putiniAutoRun(fullPath);
            }
        }

        // ファイル存在チェック
        private bool lenDir(string path)
        {
            bool flg = false;
            try
            {
                flg = File.Exists(path);
            }
            catch (Exception)
            {
            }
            return (flg);
        }

        // ファイルを削除
        private bool killFile(string path)
        {
            // Returns true only when the file existed and was deleted; for a missing file it
            // returns false without trying to delete.
            bool flg = lenDir(path);
            if (true == flg)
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
            return (flg);
        }

        // 低速ループ回避用
        private void sleep(int n)
        {
            try
            {
                // A negative value other than -1 makes Thread.Sleep throw; the exception is
                // swallowed, so the call returns at once.
                Thread.Sleep(n);
            }
            catch (Exception)
            {
            }
        }
        // ファイルコピー
        public bool fileCopy(string path1, string path2)
        {
            bool flg = false;
            try
            {
                // Without the overwrite flag, File.Copy fails when path2 already exists; that
                // failure and any other return false.
                File.Copy(path1, path2);
                flg = true;
            }
            catch (Exception)
            {
            }
            return (flg);
        }
    }
}
