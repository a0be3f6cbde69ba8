/*
 * Checks the date helpers: turning free-form entries into yyyy/MM/dd, completing a missing year,
 * periods built from closing days and weeks, Japanese holidays, era dates, and small time and date
 * string conversions. Results that depend on today are computed from DateTime.Today through Ymd,
 * so the expectations move with the current date.
 */
using System;
using System.Linq;
using Xunit;
using _900VB6LIKEMODULES;

public class DateTests
{
    private readonly _900_VB6Modules v6 = new _900_VB6Modules();

    private static string Ymd(DateTime d)
    {
        // The quoted slashes force a literal "/" whatever date separator the current culture uses.
        return d.ToString("yyyy'/'MM'/'dd");
    }

    // 18: 入力された日付の正規化
    [Fact]
    public void DateEntryNormalisation()
    {
        // "1.5" and "0229" are read as month and day, and "0230" gives an empty string. "99/99" is
        // passed through unchanged.
        Assert.Equal("01/05", v6.getMMDD("1.5"));
        Assert.Equal("02/29", v6.getMMDD("0229"));
        Assert.Equal("", v6.getMMDD("0230"));
        Assert.Equal("99/99", v6.getMMDD("99/99"));
        // Two-digit years are widened: 26 becomes 2026 and 99 becomes 1999.
        Assert.Equal("2026", v6.getYY("26"));
        Assert.Equal("1999", v6.getYY("99"));
        Assert.Equal("2026/01/05", v6.getYYMMDD("2026.1.5"));
        Assert.Equal("2026/01/05", v6.getYYMMDD("2026", "1", "5"));
        Assert.Equal("2026/01/05", v6.getYYMMDD(2026, 1, 5));
        // The first argument picks the era. With 4, year 30 gives 2018; with 3, year 64 gives
        // 1989.
        Assert.Equal("2018/01/05", v6.getYYMMDD(4, 30, 1, 5));
        Assert.Equal("1989/01/07", v6.getYYMMDD(3, 64, 1, 7));
        // With 0 as the second argument, a month and day entry gets the current year.
        Assert.Equal(DateTime.Today.Year + "/01/05", v6.getYYMMDD("0105", 0));
        // The JDNET form is compact yyyyMMdd, and a missing day becomes 00. An empty entry gives
        // eight zeros when the flag is true and an empty string when it is false.
        Assert.Equal("20260105", v6.getYYMMDD_JDNET("26/1/5", false));
        Assert.Equal("20260100", v6.getYYMMDD_JDNET("2601", false));
        Assert.Equal("00000000", v6.getYYMMDD_JDNET("", true));
        Assert.Equal("", v6.getYYMMDD_JDNET("", false));
        // GetYMD returns the three numbers plus an enabled flag, which is false for input it
        // cannot read.
        _900_VB6Modules.YMD ymd = v6.GetYMD("2026-1-5");
        Assert.True(ymd.enabled);
        Assert.Equal(new[] { 2026, 1, 5 }, new[] { ymd.y, ymd.m, ymd.d });
        Assert.False(v6.GetYMD("x").enabled);
    }

    // 18: 4・6・8 桁、全角、年月だけ、T と Y、無い日付
    [Theory]
    [InlineData("260105", "2026/01/05")]
    [InlineData("20260105", "2026/01/05")]
    [InlineData("990105", "1999/01/05")]
    [InlineData("２０２６／０１／０５", "2026/01/05")]
    [InlineData("2020/3", "2020/03/01")]
    [InlineData("2024/0229", "2024/02/29")]
    [InlineData("9999/99/99", "9999/99/99")]
    [InlineData("2026/2/30", "")]
    [InlineData("abc", "")]
    [InlineData("", "")]
    public void GetYYMMDDReadsEntries(string input, string expected)
    {
        // Traced rows: six digits read as yyMMdd and eight as yyyyMMdd. Full-width digits and
        // slashes are accepted, and "2020/3" becomes the first of the month. 9999/99/99 passes
        // through, while an impossible date or text gives "".
        Assert.Equal(expected, v6.getYYMMDD(input));
    }

    [Fact]
    public void GetYYMMDDTodayAndYesterday()
    {
        // "t" gives today and "Y" gives yesterday.
        Assert.Equal(Ymd(DateTime.Today), v6.getYYMMDD("t"));
        Assert.Equal(Ymd(DateTime.Today.AddDays(-1)), v6.getYYMMDD("Y"));
    }

    // 18: 年の補完: 月日だけの入力を、モードに従って翌年・前年へ
    [Theory]
    [InlineData(-1, _900_VB6Modules.FUTUREMODE.FUTUREONLY, 1)]
    [InlineData(1, _900_VB6Modules.FUTUREMODE.FUTUREONLY, 0)]
    [InlineData(1, _900_VB6Modules.FUTUREMODE.PASSONLY, -1)]
    [InlineData(-200, _900_VB6Modules.FUTUREMODE.AUTO, 1)]
    public void GetYYMMDDCompletesTheYear(int days, _900_VB6Modules.FUTUREMODE mode, int years)
    {
        // Only MM/dd of a date some days from today is passed in. For example, days = -1 with
        // FUTUREONLY expects yesterday's date one year ahead. Tomorrow stays in this year under
        // FUTUREONLY but moves back a year under PASSONLY, and 200 days ago moves forward a year
        // under AUTO.
        DateTime d = DateTime.Today.AddDays(days);
        Assert.Equal(Ymd(d.AddYears(years)), v6.getYYMMDD(d.ToString("MM'/'dd"), mode));
    }

    // 19: 期間と日付計算
    [Fact]
    public void CalendarPeriodsAndDateArithmetic()
    {
        // January 1st has always passed by today, so the age is simply this year minus 2000.
        string age = (DateTime.Today.Year - 2000).ToString();
        Assert.Equal(age, v6.getYearsOld(2000, 1, 1));
        Assert.Equal(age, v6.getYearsOld("2000/01/01"));
        Assert.Equal(age, v6.getYearsOld("2000", "1", "1"));
        Assert.Equal("", v6.getYearsOld("", "", ""));
        Assert.True(v6.chkLastDayForMonth("2024/02/29"));
        Assert.False(v6.chkLastDayForMonth("2026/02/27"));
        Assert.Equal(29, v6.LastDayForMonth("2024/02/01"));
        // 2026/01/01 to 2026/03/01 is 31 + 28 = 59 days. An unreadable date gives -1.
        Assert.Equal(59, v6.dateDiff("2026/01/01", "2026/03/01"));
        Assert.Equal(-1, v6.dateDiff("x", "2026/03/01"));

        string s = "", e = "";
        // Closing day 20 in March 2026 gives 02/21 to 03/20. Year 26 is read as 2026, and January
        // wraps back to December 2025. "末" gives the whole calendar month, and month 13 returns
        // false.
        Assert.True(v6.getMonthDay(2026, 3, "20", ref s, ref e));
        Assert.Equal(new[] { "2026/02/21", "2026/03/20" }, new[] { s, e });
        Assert.True(v6.getMonthDay(26, 1, "10", ref s, ref e));
        Assert.Equal(new[] { "2025/12/11", "2026/01/10" }, new[] { s, e });
        Assert.True(v6.getMonthDay(26, 2, "末", ref s, ref e));
        Assert.Equal(new[] { "2026/02/01", "2026/02/28" }, new[] { s, e });
        Assert.False(v6.getMonthDay(2026, 13, "20", ref s, ref e));

        int y = 0, m = 0;
        // A date after closing day 20 belongs to the next month: 03/25 gives 202604, and 12/25
        // gives 202701 with y and m set to match. With closing day 31, December stays December.
        Assert.Equal("202604", v6.getMonthGatsudo("2026/03/25", "20"));
        Assert.Equal("202701", v6.getMonthGatsudo("2026/12/25", "20", ref y, ref m));
        Assert.Equal(new[] { 2027, 1 }, new[] { y, m });
        Assert.Equal("202612", v6.getMonthGatsudo("2026/12/25", "31"));

        // With 1 the week runs Monday to Sunday: Thursday 12/10 and Sunday 12/13 both fall in
        // 12/07 to 12/13. Thursday's weekday number is 4.
        Assert.True(v6.getWeekDay("2026/12/10", 1, ref s, ref e));
        Assert.Equal(new[] { "2026/12/07", "2026/12/13" }, new[] { s, e });
        Assert.True(v6.getWeekDay("2026/12/13", 1, ref s, ref e));
        Assert.Equal(new[] { "2026/12/07", "2026/12/13" }, new[] { s, e });
        Assert.Equal(4, v6.getWeekDayNumber("2026/12/10"));
        Assert.Equal("木曜", v6.getWeekDayStr("2026/12/10", "曜"));
        Assert.Equal("", v6.getWeekDayStr("x", "曜"));
        Assert.Equal(4, v6.getYoubi("2026/12/10"));
        Assert.Equal(-1, v6.getYoubi("x"));

        // There are two closing days, 15 and 31. 12/10 falls in 12/01 to 12/15 and returns 15.
        // 02/20 falls in 02/16 to month end and returns 31. With 10 and 25, 01/05 falls in
        // 2025/12/26 to 01/10 and returns 10.
        Assert.Equal(15, v6.getDoubleDay("2026/12/10", 15, 31, ref s, ref e));
        Assert.Equal(new[] { "2026/12/01", "2026/12/15" }, new[] { s, e });
        Assert.Equal(31, v6.getDoubleDay("2026/02/20", 15, 31, ref s, ref e));
        Assert.Equal(new[] { "2026/02/16", "2026/02/28" }, new[] { s, e });
        Assert.Equal(10, v6.getDoubleDay("2026/01/05", 10, 25, ref s, ref e));
        Assert.Equal(new[] { "2025/12/26", "2026/01/10" }, new[] { s, e });

        // dateSpan crosses the year end and returns an unreadable input unchanged. dateSpanMonth
        // clamps 01/31 plus one month to 02/28.
        Assert.Equal("2027/01/01", v6.dateSpan("2026/12/31", 1));
        Assert.Equal("x", v6.dateSpan("x", 1));
        Assert.Equal("2026/02/28", v6.dateSpanMonth("2026/01/31", 1));
    }

    // 20: 日本の祝日
    [Fact]
    public void JapaneseHolidays()
    {
        Assert.True(v6.IsHoliday("2026/01/01"));
        Assert.False(v6.IsHoliday("2026/12/10"));
        Assert.Equal("元日", v6.IsGetHoliday("2026/01/01").name);
        Assert.False(v6.IsGetHoliday("x").isholiday);
        // The May 2026 list holds four dates; 05/06 is the substitute holiday confirmed in the
        // rows below.
        Assert.Equal(new[] { "2026/05/03", "2026/05/04", "2026/05/05", "2026/05/06" },
            v6.GetHolidaysInMonth(2026, 5).Select(h => h.date));
        Assert.Equal(18, v6.GetHolidaysInYear(2026).Count);
    }

    // 20: 固定日、第 n 月曜、春分・秋分、振替休日、国民の休日
    [Theory]
    [InlineData("2026/01/12", "成人の日")]
    [InlineData("1999/01/15", "成人の日")]
    [InlineData("2026/03/20", "春分の日")]
    [InlineData("2026/09/23", "秋分の日")]
    [InlineData("2012/09/22", "秋分の日")]
    [InlineData("2026/09/21", "敬老の日")]
    [InlineData("2026/09/22", "国民の休日")]
    [InlineData("2026/05/06", "振替休日")]
    [InlineData("2019/05/06", "振替休日")]
    [InlineData("1973/02/12", "")]
    [InlineData("2015/08/11", "")]
    [InlineData("2023/10/09", "スポーツの日")]
    [InlineData("2019/12/23", "")]
    [InlineData("2026/02/23", "天皇誕生日")]
    [InlineData("2019/04/30", "国民の休日")]
    [InlineData("2021/08/09", "振替休日")]
    public void HolidayRules(string date, string name)
    {
        // The rows cover fixed dates, Monday rules, equinoxes, substitute holidays and a day
        // between two holidays. An empty name means the date is not a holiday.
        Assert.Equal(name, v6.IsGetHoliday(date).name);
    }

    // 21: 和暦
    [Fact]
    public void JapaneseEraDates()
    {
        // The _w forms use the era year: 2018/04/01 becomes 平成 30 and 300401, and back again.
        // 000000 gives "". The JDNET forms keep the western year, so 2026 becomes 26 in six
        // digits. Month 13 gives "".
        Assert.Equal("平成 30年 4月 1日", v6.WarekiDate_w("2018/04/01"));
        Assert.Equal("300401", v6.WarekiDate6_w("2018/04/01"));
        Assert.Equal("2018/04/01", v6.WarekiToYYMMDD_w("300401"));
        Assert.Equal("", v6.WarekiToYYMMDD_w("000000"));
        Assert.Equal("2026年 12月 10日", v6.WarekiDate_JDNET("2026/12/10"));
        Assert.Equal("261210", v6.WarekiDate6_JDNET("2026/12/10"));
        Assert.Equal("2026/12/10", v6.WarekiToYYMMDD_JDNET("261210"));
        Assert.Equal("", v6.WarekiDate_JDNET("2026/13/01"));
    }

    // 28: 時刻と日付の文字列
    [Fact]
    public void TimeAndDateStrings()
    {
        // timeSTR1 and timeSTR2 return format strings, not the current time.
        Assert.Equal("yyyy/MM/dd HH:mm:ss", v6.timeSTR1());
        Assert.Equal("yyyy/MM/dd", v6.timeSTR2());
        Assert.True(v6.isDateTime(v6.timeNow()));
        Assert.Equal(Ymd(DateTime.Today), v6.timeToDay());
        // timeWeekStart falls on weekday number 0, and timeWeekEnd is six days after it.
        Assert.Equal(0, v6.getWeekDayNumber(v6.timeWeekStart()));
        Assert.Equal(v6.dateSpan(v6.timeWeekStart(), 6), v6.timeWeekEnd());
        // isDate needs a real, zero-padded yyyy/MM/dd, so 2026/02/29 and 2026/2/1 fail. getDate is
        // lenient and pads "2026-1-5".
        Assert.True(v6.isDate("2024/02/29"));
        Assert.False(v6.isDate("2026/02/29"));
        Assert.False(v6.isDate("2026/2/1"));
        Assert.False(v6.isDateTime("2026/01/01 24:00:00"));
        Assert.Equal("2026/01/05", v6.getDate("2026-1-5"));
        Assert.Equal("", v6.getDate("x"));
        Assert.Equal("2026/01/05 03:04:05", v6.getDateTime("2026/1/5 3:04:05"));
        Assert.Equal(new DateTime(2026, 1, 5), v6.toDateTime("2026/01/05"));
        Assert.Equal("01:02:03", v6.getHHMMSS("1:2:3"));
        // Three digits are read as H and MM, and "9時5分" is accepted. 2460 is out of range and
        // gives "".
        Assert.Equal("09:30", v6.getHHMM("930"));
        Assert.Equal("12:30", v6.getHHMM("1230"));
        Assert.Equal("09:05", v6.getHHMM("9時5分"));
        Assert.Equal("", v6.getHHMM("2460"));
        Assert.True(v6.isTime("12:34"));
        Assert.False(v6.isTime("25:00"));
        Assert.Equal("26/01/05", v6.dateShort8("2026/01/05"));
        Assert.Equal("20260105", v6.dateShort8r("2026/01/05"));
        // dateShort8r gives eight zeros for an unreadable date.
        Assert.Equal("00000000", v6.dateShort8r("x"));
        Assert.Equal("260105", v6.dateShort6("2026/01/05"));
        Assert.Equal("260105", v6.dateShort6r("2026/01/05"));
        Assert.Equal("01/05", v6.dateShort5("2026/01/05"));
        Assert.Equal("26/01/05 12:34", v6.DateTimeShort14("2026/01/05 12:34:56"));
    }
}
