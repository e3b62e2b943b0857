/*
 * Checks EcanChineseCalendar against fixed dates. Each test builds calendars with At and joins
 * several properties into one string, so one Assert covers many values and a failure shows the
 * whole combined result. The tests cover lunar month and day names, lunar, Gregorian and weekday
 * holidays, year and month pillars that turn at solar terms, the hour pillar around 23:00,
 * neighbouring solar terms, zodiac signs, and the limits of the supported range.
 */
using System;
using ChineseCalendar;
using Xunit;

namespace ChineseCalendar.Tests
{
    public class CalendarTests
    {
        /// <summary>
        /// DateTime.Parse reads the string with the current culture; when the time is left out it
        /// is midnight.
        /// </summary>
        private static EcanChineseCalendar At(string date)
        {
            return new EcanChineseCalendar(DateTime.Parse(date));
        }

        [Fact]
        public void SpringFestival2024_GivesEveryValue()
        {
            var c = At("2024-02-10 14:30");
            Assert.Equal("2024年2月10日 星期六", c.DateString + " " + c.WeekDayStr);
            Assert.Equal("甲辰年正月初一 龙", c.GanZhiYearString + c.ChineseMonthString + c.ChineseDayString + " " + c.AnimalString);
            Assert.Equal("甲辰年丙寅月甲辰日 辛未", c.GanZhiDateString + " " + c.ChineseHour);
            Assert.Equal("水瓶座 氐土貉", c.Constellation + " " + c.ChineseConstellation);
            // ChineseTwentyFourDay is empty on a day that is not a solar term, which is why the
            // expected text begins with "|"; 02-10 lies between 立春 on 02-04 and 雨水 on 02-19.
            Assert.Equal("|立春 2024-02-04|雨水 2024-02-19", c.ChineseTwentyFourDay + "|" + c.ChineseTwentyFourPrevDay + "|" + c.ChineseTwentyFourNextDay);
            // Only the lunar holiday applies here, so the Gregorian and weekday holidays are both
            // empty.
            Assert.Equal("春节||", c.DateHoliday + "|" + c.newCalendarHoliday + "|" + c.WeekDayHoliday);
            Assert.Equal("2024年2月11日 2024年2月9日", c.NextDay().DateString + " " + c.PervDay().DateString);
            Assert.Equal("角木蛟", At("2026-12-10").ChineseConstellation);
        }

        [Fact]
        public void LunarMonthsAndDays_NameLeapMonthsAndTens()
        {
            // In 2023 the second lunar month is repeated, and 03-22 is the first day of the
            // repeat, named with 闰.
            Assert.Equal("闰二月初一", At("2023-03-22").ChineseMonthString + At("2023-03-22").ChineseDayString);
            // Days 10, 20, 21 and 30 are spelled 初十, 二十, 廿一 and 三十. Because 02-10 is 正月初一, 02-09
            // is the 30th day of the twelfth month.
            Assert.Equal("初十 二十 廿一 三十", string.Join(" ", At("2024-02-19").ChineseDayString, At("2024-02-29").ChineseDayString,
                At("2024-03-01").ChineseDayString, At("2024-02-09").ChineseDayString));
            Assert.Equal("冬月 腊月", At("2024-12-10").ChineseMonthString + " " + At("2025-01-10").ChineseMonthString);
        }

        [Fact]
        public void Holidays_FollowLunarGregorianAndWeekdayRules()
        {
            // The twelfth month of the 2024 lunar year has 29 days, so 除夕 falls on day 29, and day
            // 28 gets no holiday.
            Assert.Equal("除夕", At("2025-01-28").DateHoliday); //29日的腊月
            Assert.Equal("", At("2025-01-27").DateHoliday);
            // The fifth day of a leap fifth month is not 端午; only the ordinary fifth month on
            // 05-28 is.
            Assert.Equal("", At("2009-06-27").DateHoliday); //闰五月初五
            Assert.Equal("端午节", At("2009-05-28").DateHoliday);
            Assert.Equal("国庆节", At("2024-10-01").newCalendarHoliday);
            // Second Sunday of May 2024 = 05-12, while 05-05 is the first Sunday and gets nothing.
            // Third Sunday of June = 06-16, and fourth Thursday of November = 11-28.
            Assert.Equal("母亲节||父亲节|感恩节", At("2024-05-12").WeekDayHoliday + "|" + At("2024-05-05").WeekDayHoliday + "|"
                + At("2024-06-16").WeekDayHoliday + "|" + At("2024-11-28").WeekDayHoliday);
        }

        [Fact]
        public void Pillars_TurnAtLiChunAndEachJie()
        {
            // Substring(0, 6) keeps the year and month pillars, three characters each. The month
            // pillar turns on 01-06 and 03-05, and the year pillar on 02-04.
            Assert.Equal("癸卯年甲子月", At("2024-01-05").GanZhiDateString.Substring(0, 6));
            Assert.Equal("癸卯年乙丑月", At("2024-01-06").GanZhiDateString.Substring(0, 6));
            Assert.Equal("癸卯年乙丑月", At("2024-02-03").GanZhiDateString.Substring(0, 6));
            Assert.Equal("甲辰年丙寅月", At("2024-02-04").GanZhiDateString.Substring(0, 6));
            Assert.Equal("甲辰年丙寅月", At("2024-03-04").GanZhiDateString.Substring(0, 6));
            Assert.Equal("甲辰年丁卯月", At("2024-03-05").GanZhiDateString.Substring(0, 6));
            // GanZhiYearString follows the lunar year, which only begins on 02-10, so on 02-04 it
            // still gives 癸卯 while the pillar already gives 甲辰.
            Assert.Equal("癸卯年腊月", At("2024-02-04").GanZhiYearString + At("2024-02-04").ChineseMonthString);
        }

        [Fact]
        public void ZiHour_BelongsToNextDayFrom23()
        {
            // From 23:00 the hour is 子 with the next day's stem (丙), whereas 00:30 on the same
            // date gives 甲子.
            Assert.Equal("乙亥", At("2024-02-10 22:59").ChineseHour);
            Assert.Equal("丙子", At("2024-02-10 23:00").ChineseHour);
            Assert.Equal("甲子", At("2024-02-10 00:30").ChineseHour);
        }

        [Fact]
        public void SolarTerms_OnTheDayAndAroundIt()
        {
            Assert.Equal("|立春 2024-02-04", At("2024-02-03").ChineseTwentyFourDay + "|" + At("2024-02-03").ChineseTwentyFourNextDay);
            // On a solar term day, the previous term is the one before it (大寒), not the term
            // itself; from the next day on, 立春 becomes the previous term.
            Assert.Equal("立春|大寒 2024-01-20", At("2024-02-04").ChineseTwentyFourDay + "|" + At("2024-02-04").ChineseTwentyFourPrevDay);
            Assert.Equal("立春 2024-02-04", At("2024-02-05").ChineseTwentyFourPrevDay);
            Assert.Equal("清明 夏至 冬至", At("2024-04-04").ChineseTwentyFourDay + " " + At("2024-06-21").ChineseTwentyFourDay + " " + At("2024-12-21").ChineseTwentyFourDay);
            // The next and previous terms are found across the year boundary.
            Assert.Equal("小寒 2025-01-05", At("2024-12-25").ChineseTwentyFourNextDay);
            Assert.Equal("冬至 2024-12-21", At("2025-01-02").ChineseTwentyFourPrevDay);
        }

        [Fact]
        public void Constellation_ChangesOnItsFirstDay()
        {
            // The signs change on their first day: Aries on 03-21, Capricorn on 12-22, Aquarius on
            // 01-20.
            Assert.Equal("双鱼座 白羊座", At("2024-03-20").Constellation + " " + At("2024-03-21").Constellation);
            Assert.Equal("射手座 摩羯座 摩羯座 水瓶座", At("2024-12-21").Constellation + " " + At("2024-12-22").Constellation + " "
                + At("2025-01-19").Constellation + " " + At("2025-01-20").Constellation);
        }

        [Fact]
        public void DatesOutsideTheRange_Throw()
        {
            // The first supported day is 1901-02-19, and the exception message names it.
            // 2101-01-28 is still supported and gives 除夕, but its NextDay throws.
            Assert.Contains("1901年2月19日", Assert.Throws<newCalendarException>(() => At("1901-02-18")).Message);
            Assert.Throws<newCalendarException>(() => At("2101-01-28").NextDay());
            Assert.Equal("除夕", At("2101-01-28").DateHoliday);
        }
    }
}
