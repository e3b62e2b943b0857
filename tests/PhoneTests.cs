/*
 * Drives the console phone in PhoneHost.Program.Run with scripted input lines and checks the text
 * it prints. Type returns the whole transcript, and LastScreen cuts out the last command and the
 * screen drawn after it. The tests cover the start page, picking a date, double-tapping a row, the
 * app bar buttons, the About popup, the date page with its back navigation, and the app closing on
 * an out-of-range date.
 */
using System;
using System.IO;
using Xunit;

namespace ChineseCalendar.Tests
{
    public class PhoneTests
    {
        /// <summary>
        /// 像用户一样输入操作，返回手机显示的全部内容。
        /// </summary>
        private static string Type(string input)
        {
            var output = new StringWriter();
            PhoneHost.Program.Run(new StringReader(input), output);
            return output.ToString();
        }

        private static string LastScreen(string output)
        {
            // Run prints "> " before every read, including the final read that gets null. So end
            // is the last prompt, and the prompt before it starts the last command's echo and the
            // screen that follows. At least one input line is needed, or the second search gives
            // -1 and Substring throws.
            int end = output.LastIndexOf("> ");
            return output.Substring(output.LastIndexOf("> ", end - 1), end - output.LastIndexOf("> ", end - 1));
        }

        [Fact]
        public void Start_ShowsThisMonthWithTodayInOrangeRed()
        {
            // Empty input shows the start screen once and then closes the app.
            string output = Type("");
            Assert.Contains("== MetroPageTransitions.TileTransitionEndPage ==", output);
            Assert.Contains(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) + "     ", output);
            Assert.Matches("\n" + DateTime.Now.Day.ToString().PadLeft(2) + " .*" + new EcanChineseCalendar(DateTime.Now).ChineseDayString + ".*OrangeRed", output);
            // Only one screen is printed here, so exactly one OrangeRed means only today's row is
            // highlighted.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "OrangeRed"));
        }

        [Fact]
        public void DatePick_ShowsThatMonth()
        {
            // The picked date's row, 正月初一 on a Saturday, is the one highlighted.
            Assert.Matches("\n10     正月初一    星期六  OrangeRed", LastScreen(Type("date 2024-02-10")));
        }

        [Fact]
        public void DoubleTap_ShowsTheDaysDetails()
        {
            // tap 4 selects the row for 02-04 and double-taps it, which opens the details popup.
            // The "\r" characters are removed because StringWriter.WriteLine ends lines with
            // Environment.NewLine.
            string screen = LastScreen(Type("date 2024-02-10\ntap 4"));
            Assert.Contains("+-- 2024年2月4日  星期日\n| 农历：癸卯年腊月廿五\n| 属相：兔\n| 星座：水瓶座\n| 星宿：星日马\n| 干支：甲辰年丙寅月戊戌日\n"
                + "| 节气：立春\n| 前一个节气：大寒 2024-01-20\n| 下一个节气：雨水 2024-02-19\n+--", screen.Replace("\r", ""));
        }

        [Fact]
        public void Today_ReturnsToThisMonth()
        {
            string screen = LastScreen(Type("date 2024-02-10\nbar 今天"));
            Assert.DoesNotContain("正月初一    星期六", screen);
            Assert.Matches("\n" + DateTime.Now.Day.ToString().PadLeft(2) + " .*OrangeRed", screen);
        }

        [Fact]
        public void About_OpensUntilBack()
        {
            // While the About popup is open, bar 选择日期 is refused, so ShowDate never appears. back
            // then closes the popup.
            string output = Type("bar 关于\nbar 选择日期\nback");
            Assert.DoesNotContain("ShowDate", output);
            Assert.Contains("+-- 八卦农历\n| Version 1.0\n| 实现公历和农历的转换", output);
            Assert.Contains("| 作者：dallania QQ：10000001\n+--", output);
            Assert.DoesNotContain("+--", LastScreen(output));
        }

        [Fact]
        public void ChooseDate_ShowsTheDayAndHourThenGoesBack()
        {
            // 14:30 falls in the 未 hour. 后一天 moves the date to 02-10, 春节. The first back returns
            // to the month page, and the second closes the app because the back stack is empty, so
            // bar 关于 is never read.
            string output = Type("bar 选择日期\ndate 2024-02-09\ntime 14:30\nclick 后一天\nback\nback\nbar 关于");
            Assert.Contains("txtShiCheng：时辰：己未\n", output.Substring(output.IndexOf("> time")));
            string showDate = output.Substring(output.IndexOf("> click"), output.IndexOf("> back") - output.IndexOf("> click"));
            Assert.Contains("txtGLquan：2024年2月10日\n", showDate);
            Assert.Contains("txtNLquan：农历甲辰年正月初一\n", showDate);
            Assert.Contains("txtJIeRi：节日：春节", showDate);
            Assert.Matches("txtBaZi：八字：甲辰 丙寅 甲辰 +辛未\n", showDate);
            Assert.Contains("> back\n== MetroPageTransitions.TileTransitionEndPage ==", output);
            Assert.EndsWith("> back\n应用已关闭\n", output);
        }

        [Fact]
        public void DateOutsideTheRange_ClosesTheApp()
        {
            // The range exception reaches UnhandledException, and the app closes before bar 关于
            // runs.
            string output = Type("date 1900-01-01\nbar 关于");
            Assert.Contains("未处理的异常：日期超出范围", output);
            Assert.EndsWith("> date 1900-01-01\n未处理的异常：日期超出范围，只支持1901年2月19日至2101年1月28日。\n应用已关闭\n", output);
        }
    }
}
