/*
 * Builds the helper object with three single-colour button images and four system icons as message
 * marks, normalises a date and a name taken from the first two arguments (or fixed samples when
 * they are missing), saves them under a header row to example.csv in the temp folder, then shows
 * the values and the saved path in an information box.
 */
using System;
using System.Drawing;
using System.IO;
using _900VB6LIKEMODULES;

namespace Example
{
    // 入力された日付と名前を整えて CSV に保存し、結果をメッセージボックスで表示する
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The order is the normal, hover and pressed button images, then four marks. FormTests
            // shows that the first mark is used by sxMsgBoxInfo and the second by
            // sxMsgBoxCritical, so Information and Error go to those boxes.
            _900_VB6Modules v6 = new _900_VB6Modules(
                Plain(Color.WhiteSmoke), Plain(Color.LightSkyBlue), Plain(Color.SteelBlue),
                SystemIcons.Information.ToBitmap(), SystemIcons.Error.ToBitmap(),
                SystemIcons.Question.ToBitmap(), SystemIcons.Exclamation.ToBitmap());

            // With no argument, the sample entry "2026.1.5" comes back as "2026/01/05", the same
            // result DateTests expects for it.
            string date = v6.getYYMMDD(args.Length > 0 ? args[0] : "2026.1.5");
            string name = v6.vbStrNarrow(args.Length > 1 ? args[1] : "ＡＢＣ商事　カブシキガイシャ");

            Csv csv = new Csv();
            csv.Add("日付", "名前");
            csv.Add(date, name);
            // Csv does not overwrite by default, so a second run saves to example(1).csv. That is
            // why the message shows csv.Path and not the requested name.
            csv.Save(Path.Combine(Path.GetTempPath(), "example.csv"));

            v6.sxMsgBoxInfo("日付: " + date + "\n名前: " + name + "\n保存先: " + csv.Path, "サンプル");
        }

        // ボタン用の単色画像
        static Image Plain(Color c)
        {
            // The image is 16x16 and filled with one colour. The Graphics is disposed, but the
            // bitmap goes back to the caller, who keeps it.
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(c);
            }
            return b;
        }
    }
}
