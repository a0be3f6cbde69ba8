/*
 * Tests the file helpers in a temporary folder that Dispose deletes. It covers existence checks,
 * text writing, splitting paths, picking free file names, copying, renaming, creating and deleting
 * folders, moving finished files into dated folders, INI files, encoded text, a size-capped log,
 * JET compaction through a separate process, and the floppy format call.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using _900VB6LIKEMODULES;

public class FileTests : IDisposable
{
    private readonly _900_VB6Modules v6 = new _900_VB6Modules();
    private readonly string dir = Helpers.NewTempDir();

    public void Dispose()
    {
        Directory.Delete(this.dir, true);
    }

    private string P(string name)
    {
        // P places a file name inside the test folder.
        return Path.Combine(this.dir, name);
    }

    // 26: ファイルとフォルダ
    [Fact]
    public void FilesAndFolders()
    {
        string x = P("x.csv");
        Assert.True(v6.lenDirFolder(dir));
        Assert.False(v6.lenDir(x));
        Assert.True(v6.txtFileWrite(x, "a"));
        // Passing false adds the new text after a CRLF, giving "a\r\nb".
        Assert.True(v6.txtFileWrite(x, "b", false));
        Assert.Equal("a\r\nb", File.ReadAllText(x));
        Assert.True(v6.lenDir(x));
        Assert.False(v6.lenDirFolder(x));

        Assert.Equal("x.csv", v6.getShortFileName(x));
        // The slash is dropped, not replaced.
        Assert.Equal("ab", v6.getValidFilename("a/b"));
        Assert.Equal(".csv", v6.getFileExtention(x));
        Assert.Equal("x", v6.getFileNameWithoutExtention(x));
        Assert.Equal(dir, v6.getFolderName(x));
        Assert.Equal(x, v6.getFullPathFileName(dir, "x.csv"));
        // A trailing separator on the folder does not produce a doubled separator.
        Assert.Equal(x, v6.getFullPathFileName(dir + Path.DirectorySeparatorChar, "x.csv"));

        // getWriteFileName returns the first name not yet taken: x.csv exists, so x(1); y.csv is
        // free, so it is returned as is.
        Assert.Equal(P("x(1).csv"), v6.getWriteFileName(dir, "x", "csv"));
        Assert.Equal(P("y.csv"), v6.getWriteFileName(dir + Path.DirectorySeparatorChar, "y", "csv"));
        Assert.True(v6.fileCopy(x, P("x(1).csv")));
        Assert.False(v6.fileCopy(x, P("x(1).csv")));
        Assert.Equal(P("x(2).csv"), v6.getWriteFileName(dir, "x", "csv"));
        Assert.True(v6.rename(P("x(1).csv"), P("z.csv")));
        Assert.False(v6.rename(P("none"), P("z2.csv")));

        string deep = Path.Combine(dir, "a", "b", "c");
        Assert.True(v6.mkFolder(P("a")));
        Assert.True(v6.mkFolderX(deep));
        Assert.True(Directory.Exists(deep));
        Assert.True(v6.DeleteFileOrFolder(P("a")));
        Assert.False(Directory.Exists(P("a")));
        Assert.True(v6.DeleteFileOrFolder(P("z.csv")));
        Assert.False(v6.DeleteFileOrFolder(P("z.csv")));

        DateTime before = DateTime.Now;
        // The file is moved into dir/yyMMdd/HHmm/. If the second move finds a file already there,
        // the source stays in place, so the result must equal whether x has gone.
        Assert.True(v6.fileMoveProcessEnd(x));
        Assert.False(File.Exists(x));
        File.WriteAllText(x, "2");
        Assert.Equal(!v6.fileMoveProcessEnd(x), File.Exists(x));
        string moved = Path.Combine(dir, before.ToString("yyMMdd"), before.ToString("HHmm"), "x.csv");
        // Both minutes are checked because the clock may roll over between the two moves.
        string movedLater = Path.Combine(dir, DateTime.Now.ToString("yyMMdd"), DateTime.Now.ToString("HHmm"), "x.csv");
        Assert.True(File.Exists(moved) || File.Exists(movedLater));

        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), v6.desktop());
        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), v6.mydocuments());
    }

    // 33: INI ファイル
    [Fact]
    public void IniFiles()
    {
        string ini = P("app.ini");
        // A missing INI file is created with its section header, and lines end in CRLF.
        v6.putiniFile("DB", "PATH", "/data/会計", ini);
        Assert.Equal("/data/会計", v6.getiniFile("DB", "PATH", "", ini));
        Assert.Equal("[DB]\r\nPATH=/data/会計\r\n", File.ReadAllText(ini));
    }

    // 33: 書いて、書き換えて、無いキーは既定値。他の行はそのまま
    [Fact]
    public void IniKeysWrittenRewrittenAndMissing()
    {
        string ini = P("app.ini");
        // The file starts with LF line endings, a comment, spaces around = and a blank line.
        File.WriteAllText(ini, "; comment\n[A]\nx = 1\n\n[B]\ny=2");
        v6.putiniFile("A", "x", "10", ini);
        v6.putiniFile("A", "z", "3", ini);
        v6.putiniFile("b", "Y", "20", ini);
        v6.putiniFile("C", "w", "4", ini);
        Assert.Equal("10", v6.getiniFile("A", "X", "", ini));
        Assert.Equal("3", v6.getiniFile("A", "z", "", ini));
        Assert.Equal("20", v6.getiniFile("B", "y", "", ini));
        Assert.Equal("4", v6.getiniFile("C", "w", "", ini));
        Assert.Equal("def", v6.getiniFile("A", "y", "def", ini));
        Assert.Equal("def", v6.getiniFile("A", "x", "def", P("none.ini")));
        // Only the touched lines change. Rewritten keys lose their spaces, gain CRLF and take the
        // caller's spelling (Y). The new key z goes just before [B], and the missing section C is
        // appended at the end. Section and key matching ignores case.
        Assert.Equal("; comment\n[A]\nx=10\r\n\nz=3\r\n[B]\nY=20\r\n[C]\r\nw=4\r\n", File.ReadAllText(ini));
    }

    // 34: テキストファイルと、大きくなると先頭を捨てるログ
    [Fact]
    public void TextFilesAndRollingLog()
    {
        string f = P("t.txt");
        bool ok = false;
        // あいう is written with the default encoding, then え is appended as UTF-8. Reading with the
        // default or with UTF-8 gives the same text.
        Assert.True(v6.writeFile(f, "あいう"));
        Assert.True(v6.writeFile(f, false, "え", Encoding.UTF8));
        Assert.Equal("あいうえ", v6.readFile(f));
        Assert.Equal("あいうえ", v6.readFile(f, Encoding.UTF8));
        Assert.Equal("あいうえ", v6.readFile(f, ref ok));
        Assert.True(ok);
        // A missing file gives "" and sets the ref flag to false.
        Assert.Equal("", v6.readFile(P("none"), ref ok, Encoding.UTF8));
        Assert.False(ok);
        // Without the flag, writeFile replaces the content.
        Assert.True(v6.writeFile(f, "x"));
        Assert.Equal("x", v6.readFile(f));

        string log = P("app.log");
        v6.LogFileWrite(log, "開始");
        Assert.EndsWith(" 開始\r\n", v6.readFile(log));
        // Each log line starts with a 19-character date-time, then a space, the message and CRLF.
        Assert.True(v6.isDateTime(v6.readFile(log).Substring(0, 19)));
        for (int i = 0; i < 100; i++)
        {
            // With a 2048-byte limit measured by lenB, the oldest lines are dropped: after 100
            // writes the first entry is gone and the newest line is last.
            v6.LogFileWrite(log, "line" + i.ToString("00"), 2048);
        }
        string text = v6.readFile(log);
        Assert.True(v6.lenB(text) <= 2048);
        Assert.DoesNotContain(" 開始", text);
        Assert.EndsWith(" line99\r\n", text);
    }

    // 10: JET の圧縮: プログラムの横の jetcomp.exe (代役) を起動し、結果で元を置き換える
    [Fact]
    public void JetCompactionReplacesTheSourceWithTheResult()
    {
        File.WriteAllText(P("a.mdb"), "DB");
        File.WriteAllText(P("b.mdb"), "old");
        // a.mdb is kept and b.mdb is replaced with its content. A missing source makes the caller
        // exit with 1.
        Assert.Equal(0, Helpers.RunCaller(dir, null, "jetcomp", P("a.mdb"), P("b.mdb")));
        Assert.Equal("DB", File.ReadAllText(P("a.mdb")));
        Assert.Equal("DB", File.ReadAllText(P("b.mdb")));
        Assert.Equal(1, Helpers.RunCaller(dir, null, "jetcomp", P("none.mdb"), P("c.mdb")));
    }

    // 10: テストホストの横には jetcomp.exe が無い: 何もせず false
    [Fact]
    public void JetCompactionIsFalseWithoutJetcompBesideTheProgram()
    {
        File.WriteAllText(P("a.mdb"), "DB");
        // Run in this process, the call does nothing, and b.mdb is never created.
        Assert.False(v6.jetCompExt(P("a.mdb"), P("b.mdb")));
        Assert.False(File.Exists(P("b.mdb")));
    }

    // 27: フロッピーのフォーマット (代役: SHFormatDrive)
    [Fact]
    public void FloppyFormat()
    {
        // Drive 0 succeeds and drive 26 is refused. No floppy drive is found here, so FDFormat
        // without a drive returns false.
        Assert.True(v6.FDFormat(IntPtr.Zero, 0));
        Assert.False(v6.FDFormat(IntPtr.Zero, 26));
        Assert.Equal(_900_VB6Modules.FDNOTFOUND, v6.FDFormatGetFDDrive());
        Assert.False(v6.FDFormat(IntPtr.Zero));
    }
}
