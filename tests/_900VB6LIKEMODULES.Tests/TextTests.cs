/*
 * Tests for the string, number, encoding and parsing helpers of _900_VB6Modules. Each assertion
 * fixes one expected input and output pair. Many of them cover full-width and half-width Japanese
 * text, byte-width padding for printing, and building SQL search conditions.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using _900VB6LIKEMODULES;

public class TextTests
{
    private readonly _900_VB6Modules v6 = new _900_VB6Modules();

    // 8: ゼロ詰めのインデックスキー
    [Fact]
    public void IndexKeysAreZeroPadded()
    {
        Assert.Equal("00000000", v6.INDEXKETA());
        // Full-width digits count as digits: "１２" becomes 12, then it is padded to eight places.
        Assert.Equal("00000012", v6.getINDEXKETA("１２"));
        Assert.Equal("00000345", v6.getINDEXKETA(345));
        // The _D variant pads to 16 digits instead of 8.
        Assert.Equal("0000000000000012", v6.getINDEXKETA_D("12"));
    }

    // 11: 空白の除去と数字の抜き出し
    [Fact]
    public void TrimmingAndDigitExtraction()
    {
        Assert.Equal("ab", v6.srTrim("  ab  "));
        Assert.Equal("", v6.srTrim(DBNull.Value));
        Assert.Equal("12", v6.srTrim(12));
        // Line breaks are removed anywhere, but the trailing space stays.
        Assert.Equal("ab ", v6.sxSrTrim("a\r\nb "));
        Assert.Equal("ab ", v6.srLTrim("  ab "));
        Assert.Equal("-12.5", v6.getNumStr("-12.5円"));
        // A minus is kept only at the start, so "1-25" loses it; getNumStr2 drops both the sign
        // and the point.
        Assert.Equal("125", v6.getNumStr("1-25"));
        Assert.Equal("125", v6.getNumStr2("T-12.5"));
        // Only hex digits are kept, upper-cased; '#' and 'g' are dropped.
        Assert.Equal("FF00A", v6.getNumStrHex("#ff00gA"));
        Assert.True(v6.chkNumOnly(" 123 "));
        Assert.False(v6.chkNumOnly("12a"));
        Assert.Equal("abc", v6.cutSpace("a b　c"));
        // Half-width and full-width spaces are both removed, but only at the head; the inner space
        // stays.
        Assert.Equal("ab c", v6.cutSpaceHead(" 　ab c"));
        // A run of spaces shrinks to its first space, so the full-width one stays full-width.
        Assert.Equal("a b　c", v6.cutSirialSpace("a  b　　c"));
        Assert.Equal("   ", v6.spc(3));
        Assert.Equal("abab", v6.repStr("ab", 2));
        Assert.Equal(65, v6.AsciiCode("AB"));
        Assert.Equal(0, v6.AsciiCode(""));
    }

    // 12: 数値の表示形式
    [Fact]
    public void NumberDisplayFormats()
    {
        Assert.Equal("1,234,567", v6.setNumStringTxt("1234567"));
        Assert.Equal("-1,234.5", v6.setNumStringTxt(-1234.5));
        // Zero gives an empty string here, while setNumStringTxt2 shows "0".
        Assert.Equal("", v6.setNumStringTxt(0m));
        Assert.Equal("0", v6.setNumStringTxt2("0"));
        Assert.Equal("1,000", v6.setNumStringTxt2(1000m));
        Assert.Equal("0.5", v6.setNumStringTxt2(0.5));
        Assert.Equal("1,234.50", v6.setNumStringTxt3("1234.5"));
        Assert.Equal("-0.25", v6.setNumStringTxt3(-0.25));
        Assert.Equal("3.00", v6.setNumStringTxt3(3m));
        // 12.7 rounds to 13, and zero again gives an empty string.
        Assert.Equal("13", v6.setMNum("12.7"));
        Assert.Equal("", v6.setMNum("0"));
        // Trailing zeros of three decimal places become spaces so columns line up: "1.5" shows as
        // "1.5" plus two spaces, and "12" as "12" plus four spaces.
        Assert.Equal("1.5  ", v6.setMNum3("1.5"));
        Assert.Equal("12    ", v6.setMNum3("12"));
        Assert.Equal("1.5  ", v6.reduceZeroStr("1.500"));
        // 2.0 keeps its point and blanks all three decimals; 0.125 needs no padding.
        Assert.Equal("2.   ", v6.reduceZeroStr(2.0));
        Assert.Equal("0.125", v6.reduceZeroStr(0.125m));
    }

    // 13: URL エンコード
    [Fact]
    public void UrlEncodingInUtf8AndShiftJis()
    {
        // The UTF-8 form uses upper-case hex and %20 for a space.
        Assert.Equal("%E6%9D%B1%E4%BA%AC%201", v6.htmlEncodeUTP_8("東京 1"));
        // This form gives '+' for a space and lower-case hex, and percent-encodes the ASCII letter
        // as well.
        Assert.Equal("%93%8c+%61", v6.htmlEncodeEUC_JP("東 a"));
    }

    // 14: 全角半角・大文字小文字・かな変換
    [Fact]
    public void WidthCaseAndKanaConversion()
    {
        // Full-width letters, digits and the ideographic space narrow, and ガ splits into ｶ plus a
        // separate voiced mark.
        Assert.Equal("ABC123 ｶﾞ", v6.vbStrNarrow("ＡＢＣ１２３　ガ"));
        Assert.Equal("ガＡＢＣ", v6.vbStrWide("ｶﾞABC"));
        Assert.Equal("ヒラガナ", v6.vbStrKana("ひらがな"));
        Assert.Equal("かたかな", v6.vbStrHira("ｶﾀｶﾅ"));
        Assert.Equal("ABC", v6.vbStrUpperCase("abC"));
        // Only the case changes; width is kept, so full-width Ａ becomes full-width ａ.
        Assert.Equal("ａb", v6.vbStrLowerCase("ＡB"));
        Assert.Equal("AB1", v6.vbStrNarrowUpper("ａｂ１"));
        Assert.Equal("ＡＢカ", v6.vbStrWideUpper("abｶ"));
        Assert.Equal("ABC", _900_VB6Modules.strConv("abc", _900_VB6Modules.dwMapFlags.LCMAP_UPPERCASE));
    }

    // 14: 濁点・半濁点は両方向で分けて・つなげる。～ は既定で全角に戻す
    [Theory]
    [InlineData("パピプペポ", "ﾊﾟﾋﾟﾌﾟﾍﾟﾎﾟ")]
    [InlineData("ヴァ", "ｳﾞｧ")]
    [InlineData("ドッグ", "ﾄﾞｯｸﾞ")]
    [InlineData("「ー」、。・", "｢ｰ｣､｡･")]
    [InlineData("かな漢字", "かな漢字")]
    public void VoicedKanaSplitAndJoin(string wide, string narrow)
    {
        // Each row must round-trip; the last row checks that hiragana and kanji are left alone.
        Assert.Equal(narrow, v6.vbStrNarrow(wide));
        Assert.Equal(wide, v6.vbStrWide(narrow));
    }

    [Fact]
    public void UnvoicedKanaKeepsTheMarkAndTildeStaysWide()
    {
        // ｱ has no voiced form, so the mark becomes a separate full-width ゛.
        Assert.Equal("ア゛", v6.vbStrWide("ｱﾞ"));
        Assert.Equal("a～b", v6.vbStrNarrow("ａ～ｂ"));
        // Passing false narrows the wave dash to an ASCII tilde.
        Assert.Equal("a~b", v6.vbStrNarrow("ａ～ｂ", false));
    }

    // 15: 語の分割と照合
    [Fact]
    public void SplittingAndMatchingWords()
    {
        Assert.Equal(new[] { "a", "b", "c" }, v6.strSplit("a,b  c", " ", ","));
        Assert.Equal(new[] { "a", "b" }, v6.strSplit(";a;;b;", ";"));
        Assert.Equal(new[] { "a", "", "b" }, v6.strSplit("a,,b", ','));
        Assert.True(v6.strSplitCompare("a b,c", "b"));
        // Matching is on whole pieces, so "b" inside "abc" does not count.
        Assert.False(v6.strSplitCompare("abc", "b"));
        Assert.True(v6.strSplitCompare("a;b", ";", "b"));
        Assert.True(v6.strSplitCompare("a/b", "/", "-", "b"));
        Assert.True(v6.strSplitCompare("", ""));
        // Every space-separated term must appear in the text as a substring; one missing term
        // gives false.
        Assert.True(v6.strSplitContains("abcdef", "bc ef"));
        Assert.False(v6.strSplitContains("abcdef", "bc x"));
        Assert.True(v6.strSplitSontains("abc", "/", "a/c"));
        // No terms gives true, but terms against empty text give false.
        Assert.True(v6.strSplitContains("abc", "|", "-", ""));
        Assert.False(v6.strSplitContains("", "-", "|", "a"));
    }

    // 16: CSV の行: 引用符の中の改行を除き、カンマ・タブ・= で分ける
    [Fact]
    public void CsvTextLines()
    {
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllText(path, "1,\"a\r\nb\",c\r\n2,\"d\te\",f\r\n");
            // CR, LF and tab inside quotes are removed, while line ends outside quotes stay;
            // passing an explicit encoding gives the same result.
            Assert.Equal("1,\"ab\",c\r\n2,\"de\",f\r\n", v6.csv_file_beforeprocess(path));
            Assert.Equal("1,\"ab\",c\r\n2,\"de\",f\r\n", v6.csv_file_beforeprocess(path, System.Text.Encoding.UTF8));
        }
        finally
        {
            File.Delete(path);
        }
        Assert.Equal(new[] { "a", "b,c", "d" }, v6.strSplitCSV("a,\"b,c\",d\r\n"));
        // Besides commas, '=' and tabs also split fields, and quotes are removed.
        Assert.Equal(new[] { "key", "value" }, v6.strSplitCSV("\"key\"=\"value\""));
        Assert.Equal(new[] { "x", "y" }, v6.strSplitCSV("x\ty"));
        // The count limits how many fields are returned.
        Assert.Equal(new[] { "a", "b" }, v6.strSplitCSV("a,b,c", 2));
    }

    // 17: SQL の検索条件
    [Fact]
    public void SqlSearchConditions()
    {
        // An empty condition gets no trailing " AND ".
        Assert.Equal("a AND ", v6.sqlAND("a"));
        Assert.Equal("", v6.sqlAND(""));
        Assert.Equal("O''Neil", v6.sqlDD("O'Neil"));
        Assert.Equal("[NAME] LIKE '%abc%'", v6.sqlSearchStr("NAME", "abc"));
        // Terms split on spaces, full-width spaces and full-width commas, quotes inside them are
        // doubled, and the field is not bracketed.
        Assert.Equal("NAME LIKE '%a%' AND NAME LIKE '%b%' AND NAME LIKE '%c%' AND NAME LIKE '%d''s%'", v6.sqlSearchStr2("NAME", "a b，c　d's"));
        Assert.Equal("", v6.sqlSearchStr2("NAME", ""));
    }

    // 17: AND・OR・NOT・括弧・ワイルドカード、記号以降の切り捨て
    [Theory]
    [InlineData("[N]", "ab%", "[N] LIKE 'ab%'")]
    [InlineData("N", "ab/cd", "[N] LIKE '%ab%'")]
    [InlineData("N", "a b", "((([N] LIKE '%a%' OR [N] LIKE '%b%')) or [N] LIKE '%a b%' )")]
    [InlineData("N", "a ａｎｄ b", "((([N] LIKE '%a%' AND [N] LIKE '%b%')) or [N] LIKE '%a ａｎｄ b%' )")]
    [InlineData("N", "a !b", "((([N] LIKE '%a%' OR ([N] NOT LIKE '%b%'))) or [N] LIKE '%a !b%' )")]
    [InlineData("N", "（a OR b） AND c", "(((([N] LIKE '%a%' OR [N] LIKE '%b%') AND [N] LIKE '%c%')) or [N] LIKE '%（a OR b） AND c%' )")]
    [InlineData("N", "", "")]
    public void SqlSearchStrBuildsConditions(string field, string input, string expected)
    {
        Assert.Equal(expected, v6.sqlSearchStr(field, input));
    }

    // 22: 丸数字
    [Fact]
    public void CircledNumbers()
    {
        Assert.Equal("①", v6.KakomiNumber(1));
        Assert.Equal("⑳", v6.KakomiNumber(20));
        // Only 1 to 20 have circled forms; 0 and 21 fall back to parentheses.
        Assert.Equal("(21)", v6.KakomiNumber(21));
        Assert.Equal("(0)", v6.KakomiNumber(0));
    }

    // 23: JD-NET / WebEDI の文字集合
    [Fact]
    public void WebEdiCharacterSet()
    {
        // Small ッ becomes ﾂ, the voiced mark stays, the space narrows and letters are upper-cased;
        // the _dakutennashi variant also drops the marks and the space.
        Assert.Equal("ｶﾞﾂｺｳ ABC", v6.ToWEBEDIEbcdic("ガッコウ　abc"));
        Assert.Equal("ｶﾂｺｳABC", v6.ToWEBEDIEbcdic_dakutennashi("ガッコウ　abc"));
        // Small kana become large and the long mark ｰ is dropped.
        Assert.Equal("ｷﾔﾂｼﾕ", v6.ToKanaUpper("ｷｬｯｼｭｰ"));
    }

    // 24: Shift_JIS のバイト幅で揃える印字項目
    [Fact]
    public void ByteWidthPrintFields()
    {
        // 'a' is one byte and あ two, giving 3.
        Assert.Equal(3, v6.lenB("aあ"));
        Assert.True(v6.FuriganaIsNarrow("ｱｲ1"));
        Assert.False(v6.FuriganaIsNarrow("アイ"));
        // Cutting at 5 bytes keeps あい (4 bytes), because adding う would make 6; the X variant pads
        // the result to 5 with a space.
        Assert.Equal("あい", v6.prnLeftStr("あいう", 5));
        Assert.Equal("ab", v6.prnLeftStr(" ab ", 5));
        Assert.Equal("あい ", v6.prnLeftStrX("あいう", 5));
        Assert.Equal("  ", v6.Space(2));
        Assert.Equal("   12", v6.prnRightStr("12", 5));
        // Padding goes on the left; text that is too long keeps its right end.
        Assert.Equal("def", v6.prnRightStr("abcdef", 3));
        Assert.Equal("00012", v6.prnRightStrZero("12", 5));
        Assert.Equal("34", v6.prnRightStrZero("1234", 2));
        Assert.Equal("120", v6.prnRightToString(" 00120"));
        Assert.Equal("0a1", v6.prnRightToString(" 0a1 "));
        Assert.Equal("ef", v6.rightStr("abcdef", 2));
        Assert.Equal("ab", v6.leftStr("abcdef", 2));
        // The start is zero-based: index 2 of "abcdef" is 'c'.
        Assert.Equal("cde", v6.midStr("abcdef", 2, 3));
    }

    // 25: 色の文字列
    [Fact]
    public void ColourStrings()
    {
        int r = 0, g = 0, b = 0;
        // The ref arguments receive each channel; the last argument is the colour returned when
        // parsing fails.
        Assert.Equal(Color.FromArgb(255, 255, 128, 0), v6.rgbFromStr("#FF8000", ref r, ref g, ref b, Color.Black));
        Assert.Equal(128, g);
        Assert.Equal(Color.Red, v6.rgbFromStr("xyz", Color.Red));
        // A missing '#' and lower-case hex are both accepted.
        Assert.Equal(Color.FromArgb(255, 0x12, 0xAB, 0xEF), v6.rgbFromStr("12abef"));
        // With an empty second argument the colour is written as upper-case hex with no prefix.
        Assert.Equal("0102FF", v6.rgbToStr(Color.FromArgb(1, 2, 255), ""));
    }

    // 32: 数値の読み取り
    [Fact]
    public void NumberParsing()
    {
        Assert.Equal(1, v6.intBit("1"));
        Assert.Equal(1, v6.intBit("ｔｒｕｅ"));
        // Unrecognised text gives 2, and empty text gives the supplied default.
        Assert.Equal(2, v6.intBit("x"));
        Assert.Equal(0, v6.intBit("", 0));
        Assert.Equal(12, v6.intValue("１２"));
        // The fraction is truncated, and text after the number is ignored, as on the next line.
        Assert.Equal(12, v6.intValue("12.9"));
        Assert.Equal(-3, v6.intValue("-3個"));
        Assert.Equal(0, v6.intValue(null));
        Assert.Equal(12, v6.intValue2("１２"));
        // intValue2 gives 0 as soon as any non-digit appears.
        Assert.Equal(0, v6.intValue2("1a"));
        Assert.Equal(12345678901L, v6.longValue("12,345,678,901"));
        Assert.Equal(1234.5, v6.doubleValue("1,234.5"));
        Assert.Equal(2.5f, v6.floatValue("２.５"));
        Assert.Equal(1.5m, v6.decimalValue("１.５"));
        Assert.Equal(0m, v6.decimalValue("abc"));
        v6.sleep(1);
    }

    // 35: ハッシュ・圧縮・Base64
    [Fact]
    public void HashCompressionAndBase64()
    {
        // This is the standard MD5 digest of "abc" in lower-case hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", v6.md5("abc"));
        string text = new string('あ', 200);
        byte[] noise = new byte[3000];
        new Random(1).NextBytes(noise);
        string packed = v6.Base64FromStringComp(text);
        // For 3000 random bytes the plain variant inserts line breaks and the Nx variant does not;
        // the decoder reads both.
        Assert.Contains("\n", v6.Base64FromBytesComp(noise));
        Assert.Equal(text, v6.StringFromBase64Comp(packed));
        string packedNx = v6.Base64FromStringCompNx(text);
        Assert.DoesNotContain("\n", v6.Base64FromBytesCompNx(noise));
        Assert.Equal(text, v6.StringFromBase64Comp(packedNx));
        Assert.Equal(new byte[] { 1, 2, 3 }, v6.BytesFromBase64Comp(v6.Base64FromBytesCompNx(new byte[] { 1, 2, 3 })));
        Assert.Empty(v6.BytesFromBase64Comp("!!"));
        Assert.Equal("44GC", v6.Encode_Base64("あ"));
        Assert.Equal("あ", v6.Decode_Base64("44GC"));
        Assert.Equal("", v6.Decode_Base64("!!"));
    }

    // 36: メールアドレスの確認
    [Fact]
    public void MailAddressCheck()
    {
        Assert.True(v6.IsValidMailAddress("taro@example.com"));
        Assert.False(v6.IsValidMailAddress("taro"));
        Assert.False(v6.IsValidMailAddress(""));
    }

    // 37: 入力された式の計算
    [Theory]
    [InlineData("１２Ｘ３", 36)]
    [InlineData("(1+2)*3=", 9)]
    [InlineData("2*(3+4)", 14)]
    [InlineData("10÷4", 2.5)]
    [InlineData("12*", 12)]
    [InlineData("12+", 12)]
    [InlineData("1/0", 0)]
    public void TypedArithmetic(string txt, double expected)
    {
        // Rows cover full-width digits with Ｘ as times, ÷ and parentheses. A trailing '=' or
        // trailing operator is ignored, and division by zero gives 0.
        Assert.Equal((decimal)expected, v6.MojiCalc(txt));
    }
}
