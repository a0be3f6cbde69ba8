using System;

namespace _570_CTIMODULES
{
    /// <summary>
    /// サーバとクライアントの間で通信をおこなうクラス
    /// </summary>
    public class _571_CTI_NOTICE_IPC : MarshalByRefObject
    {

        public const string IPC_CHANNEL1 = "NJCCTICHANNEL1";
        public const string IPC_MESSAGE1 = "CTIMESSAGE1";
        // 接続コネクションの名前
        public const string IPC_CONNECTION_STRINGS1 = "ipc://" + IPC_CHANNEL1 + "/" + IPC_MESSAGE1;

        public const string IPC_CHANNEL2 = "NJCCTICHANNEL2";
        public const string IPC_MESSAGE2 = "CTIMESSAGE2";
        // 接続コネクションの名前
        public const string IPC_CONNECTION_STRINGS2 = "ipc://" + IPC_CHANNEL2 + "/" + IPC_MESSAGE2;

        // コマンド
        public const int CMD_NULL = 0;
        /// <summary>
        /// Commands are sequential integers from CMD_NULL (0) up to CMD_DIAL (6); the trailing
        /// comments give the word each one stands for.
        /// </summary>
        public const int CMD_QUIT = CMD_NULL + 1; //"QUIT";
        public const int CMD_TEST = CMD_NULL + 2; //"TEST"; 
        public const int CMD_START = CMD_NULL + 3; //"START";
        public const int CMD_SET = CMD_NULL + 4; //"SET";
        public const int CMD_CTI = CMD_NULL + 5; //"CTI";
        public const int CMD_DIAL = CMD_NULL + 6; //"DIAL";

        /// <summary>
        /// イベント引数クラス
        /// </summary>
        public class ClassFileInfoEventArg : System.EventArgs
        {
            /// <summary>
            /// コマンド
            /// </summary>
            private int _command;

            public int Command
            {
                get { return _command; }
                set { _command = value; }
            }

            // 文字列データ
            private string _str = "";
            public string GetStr
            {
                get { return _str; }
                set { _str = value; }
            }

            /// <summary>
            /// コンストラクタ 
            /// </summary>
            /// <param name="c">コマンド</param>
            /// <param name="s">文字列データ</param>
            public ClassFileInfoEventArg(int c,string s)
            {
                this._command = c;
                this._str = s; 
            }
        }

        /// <summary>
        /// データ通信した時に使われるイベントデリゲート
        /// </summary>
        public delegate void CallEventHandler(ClassFileInfoEventArg e);

        /// <summary>
        /// データ通信した時に発生するイベント
        /// </summary>
        public event CallEventHandler OnTrance;

        // データ
        public int Counter { get; set; }
        
        /// <summary>
        /// コマンドと文字列を通知する
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="message">通知する内容</param>
        public void DataTrance(int command,string message)
        {
            // Without subscribers the event is null and invoking it would throw, so the notice is
            // then silently dropped.
            if (OnTrance != null)
            {
                OnTrance(new ClassFileInfoEventArg(command, message));
            }
        }

        public override object InitializeLifetimeService()
        {
            // 無限に使用できるようにする
            return null;
        }
    }
}
