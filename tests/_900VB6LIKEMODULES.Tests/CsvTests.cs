/*
 * Checks Csv writing and reading against files in a per-test temporary folder, which Dispose
 * deletes with its contents. It covers quoting, the = prefix on values such as 0012, numbered
 * names instead of overwriting, appending, encodings, and how lines are split back into fields in
 * each mode.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using _900VB6LIKEMODULES;

public class CsvTests : IDisposable
{
    private readonly string dir = Helpers.NewTempDir();

    public void Dispose()
    {
        Directory.Delete(this.dir, true);
    }

    // 38: CSV の書き出し: 囲み、Excel の = 前置、上書きせず番号付きの名前、追記、文字コード
    [Fact]
    public void CsvWriting()
    {
        string x = Path.Combine(dir, "x.csv");
        Csv csv = new Csv();
        // Traced against the expected line: the true is not written as a field, null becomes an
        // empty quoted field, the number 5 is quoted like text, and the inner quote is doubled.
        csv.Add("日付", true, "0012", null, 5, "a\"b");
        Assert.Equal("\"日付\",=\"0012\",\"\",\"5\",\"a\"\"b\"\r\n", csv.GetSaveData());
        Assert.True(csv.Save(x));
        Assert.Equal(x, csv.Path);
        // OverWrite is off, so saving to an existing name writes x(1).csv, and Path reports the
        // name actually used.
        Assert.True(csv.Save(x));
        Assert.Equal(Path.Combine(dir, "x(1).csv"), csv.Path);

        csv.Clear();
        csv.Add("b");
        // Passing true appends to x itself instead of numbering, so Path stays x. The file read
        // back as Shift_JIS holds both rows.
        Assert.True(csv.Save(x, true));
        Assert.Equal(x, csv.Path);
        Assert.Equal("\"日付\",=\"0012\",\"\",\"5\",\"a\"\"b\"\r\n\"b\"\r\n", File.ReadAllText(x, Encoding.GetEncoding("Shift_JIS")));
        string cwd = Environment.CurrentDirectory;
        // A relative name is resolved against the current directory, and Path then holds it as
        // given. So the second save is reported as 売上(1).csv.
        Environment.CurrentDirectory = dir;
        Assert.True(csv.Save("売上.csv") && csv.Save("売上.csv"));
        Environment.CurrentDirectory = cwd;
        Assert.Equal("売上(1).csv", csv.Path);
        // With OverWrite on, a plain save replaces x: after the UTF-8 save only one "b" row is
        // left. The four-argument save appends again.
        csv.OverWrite = true;
        Assert.True(csv.Save(x, true));
        Assert.True(csv.Save(x, Encoding.UTF8));
        Assert.Equal("\"b\"\r\n", File.ReadAllText(x, Encoding.UTF8));
        Assert.True(csv.Save(x, true, true, Encoding.UTF8));
        Assert.Equal("\"b\"\r\n\"b\"\r\n", File.ReadAllText(x));
        // A missing folder makes Save return false instead of throwing.
        Assert.False(csv.Save(Path.Combine(dir, "none", "y.csv")));

        Csv plain = new Csv(Csv.MODE.STANDARD);
        // STANDARD mode with a tab delimiter writes no = prefix, even though true comes before the
        // fields.
        plain.Delimitter = "\t";
        plain.Add(true, "a", "b");
        Assert.Equal("\"a\"\t\"b\"\r\n", plain.GetSaveData());
    }

    // 38: 番号の付け方
    [Theory]
    [InlineData(Csv.SUFFIX.STANDARD, "x(1).csv", "x(2).csv")]
    [InlineData(Csv.SUFFIX.DOUBLE_DIGITS, "x01.csv", "x02.csv")]
    [InlineData(Csv.SUFFIX.TRIPLE_DIGITS, "x001.csv", "x002.csv")]
    [InlineData(Csv.SUFFIX.DOUBLE_DIGITS_WITH_PARENTHESES, "x(01).csv", "x(02).csv")]
    [InlineData(Csv.SUFFIX.TRIPLE_DIGITS_WITH_PARENTHESES, "x(001).csv", "x(002).csv")]
    public void CsvSaveNumbersNamesInsteadOfOverwriting(Csv.SUFFIX suffix, string first, string second)
    {
        // Three saves to the same name give three files. Suffix only chooses how the number is
        // formatted: (1), 01, 001, (01) or (001).
        Csv csv = new Csv();
        csv.Suffix = suffix;
        csv.Add("a");
        string x = Path.Combine(dir, "x.csv");
        csv.Save(x);
        csv.Save(x);
        Assert.Equal(Path.Combine(dir, first), csv.Path);
        csv.Save(x);
        Assert.Equal(Path.Combine(dir, second), csv.Path);
        Assert.Equal(3, Directory.GetFiles(dir).Length);
    }

    // 39: CSV の読み込み
    [Fact]
    public void CsvReading()
    {
        string x = Path.Combine(dir, "x.csv");
        // The second line has a tab between 1 and 2 and still gives two fields. The first line
        // loses its quotes and the = prefix, and its doubled quote becomes one.
        File.WriteAllText(x, "\"日付\",=\"0012\",\"a\"\"b\"\r\n1\t2\r\n", Encoding.GetEncoding("Shift_JIS"));
        Csv csv = new Csv();
        Assert.True(csv.Load(x));
        Assert.Equal(2, csv.LoadData.Count);
        Assert.Equal(new[] { "日付", "0012", "a\"b" }, csv.LoadData[0]);
        Assert.Equal(new[] { "1", "2" }, csv.LoadData[1]);
        // Reading the Shift_JIS file as UTF-8 still returns true; only the result is checked.
        Assert.True(csv.Load(x, Encoding.UTF8));
        Assert.False(csv.Load(Path.Combine(dir, "none.csv")));
    }

    // 39: 囲みの中のカンマ、空の項目、= 前置はモード次第
    [Theory]
    [InlineData(Csv.MODE.EXCELCSV, "\"a,b\",,=\"c\"", new[] { "a,b", "", "c" })]
    [InlineData(Csv.MODE.EXCELCSV, "\"a,\",\"\",\"x,y,z\"\u001A", new[] { "a,", "", "x,y,z" })]
    [InlineData(Csv.MODE.STANDARD, "=\"c\",d", new[] { "=\"c", "d" })]
    public void CsvLoadAnalyzeSplitsFields(Csv.MODE mode, string line, string[] expected)
    {
        Csv csv = new Csv(mode);
        Assert.Equal(expected, csv.LoadAnalyze(line + "\r\n")[0]);
        Assert.Single(csv.LoadData);
    }
}
