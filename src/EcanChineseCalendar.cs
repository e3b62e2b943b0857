/*
 * Turns one Gregorian date and time into Chinese calendar text. The constructor reads the lunar
 * year, month, day, leap flag and month length once from the shared ChineseLunisolarCalendar, and
 * the properties format from those fields or from the stored date when read. Stem-branch pillars
 * and mansions count days from the fixed 1900-01-01 base, while solar terms are solved by TermDate
 * iterating on SunLongitude, with LastTerm walking back to the term in force. Holiday properties
 * build a four-character key for Holiday to find in a space-separated table.
 */
using System;
using System.Globalization;

namespace ChineseCalendar
{
    /// <summary>
    /// 中国农历：由公历日期计算农历、干支、属相、星座、星宿、节气与节日。
    /// </summary>
    public class EcanChineseCalendar
    {
        private static readonly ChineseLunisolarCalendar china = new ChineseLunisolarCalendar();
        private const string gan = "甲乙丙丁戊己庚辛壬癸";
        private const string zhi = "子丑寅卯辰巳午未申酉戌亥";
        private const string animals = "鼠牛虎兔龙蛇马羊猴鸡狗猪";
        private const string numbers = "一二三四五六七八九十";
        private const string constellations = "水瓶双鱼白羊金牛双子巨蟹狮子处女天秤天蝎射手摩羯";
        /// <summary>
        /// Indexed by month − 1, each value is the day on which the next sign in constellations
        /// begins.
        /// </summary>
        private static readonly int[] constellationStart = { 20, 19, 21, 20, 21, 22, 23, 23, 23, 24, 23, 22 };
        private const string mansions = "角木蛟亢金龙氐土貉房日兔心月狐尾火虎箕水豹斗木獬牛金牛女土蝠虚日鼠危月燕室火猪壁水貐" +
            "奎木狼娄金狗胃土雉昴日鸡毕月乌觜火猴参水猿井木犴鬼金羊柳土獐星日马张月鹿翼火蛇轸水蚓";
        /// <summary>
        /// Index 0 is 小寒, matching k % 24 in LastTerm and TermDate, and the even indexes are the
        /// terms that open a GanZhiDateString month.
        /// </summary>
        private static readonly string[] terms = { "小寒", "大寒", "立春", "雨水", "惊蛰", "春分", "清明", "谷雨", "立夏", "小满", "芒种", "夏至",
            "小暑", "大暑", "立秋", "处暑", "白露", "秋分", "寒露", "霜降", "立冬", "小雪", "大雪", "冬至" };
        /// <summary>
        /// Each entry is MMdd followed by a name, entries are split on single spaces, and Holiday
        /// matches only the first four characters.
        /// </summary>
        private const string lunarHolidays = "0101春节 0115元宵节 0505端午节 0707七夕 0715中元节 0815中秋节 0909重阳节 1208腊八节 1223小年";
        private const string solarHolidays = "0101元旦 0214情人节 0308妇女节 0312植树节 0401愚人节 0501劳动节 0504青年节 0601儿童节 " +
            "0701建党节 0801建军节 0910教师节 1001国庆节 1224平安夜 1225圣诞节";
        //月份、第几个、星期几
        private const string weekHolidays = "0520母亲节 0630父亲节 1144感恩节";
        //1900年1月1日为甲戌日、心月狐
        private static readonly DateTime baseDate = new DateTime(1900, 1, 1);

        private readonly DateTime date;
        private readonly int lunarYear, lunarMonth, lunarDay, lunarMonthDays;
        private readonly bool isLeapMonth;

        /// <summary>
        /// 构造函数：保留日期与时刻，超出范围时抛出 newCalendarException。
        /// </summary>
        /// <param name="dt"></param>
        public EcanChineseCalendar(DateTime dt)
        {
            if (dt < china.MinSupportedDateTime || dt > china.MaxSupportedDateTime)
            {
                throw new newCalendarException("日期超出范围，只支持1901年2月19日至2101年1月28日。");
            }
            date = dt;
            lunarYear = china.GetYear(dt);
            // GetMonth counts a leap month as a month of its own, giving 1–13, and GetLeapMonth
            // gives that month's position, or 0 when the year has none.
            int month = china.GetMonth(dt), leapMonth = china.GetLeapMonth(lunarYear);
            isLeapMonth = month == leapMonth;
            // For example, leap month 5, a second fourth month, gives lunarMonth 4 with
            // isLeapMonth true, month 6 becomes 5, and month 4 stays 4.
            lunarMonth = leapMonth > 0 && month >= leapMonth ? month - 1 : month;
            lunarDay = china.GetDayOfMonth(dt);
            lunarMonthDays = china.GetDaysInMonth(lunarYear, month);
        }

        /// <summary>
        /// 公历日期
        /// </summary>
        public DateTime Date { get { return date.Date; } }

        /// <summary>
        /// 公历年月日
        /// </summary>
        public string DateString { get { return date.Year + "年" + date.Month + "月" + date.Day + "日"; } }

        /// <summary>
        /// 星期
        /// </summary>
        public string WeekDayStr { get { return "星期" + "日一二三四五六"[(int)date.DayOfWeek]; } }

        /// <summary>
        /// 农历月份，闰月前加“闰”
        /// </summary>
        public string ChineseMonthString { get { return (isLeapMonth ? "闰" : "") + "正二三四五六七八九十冬腊"[lunarMonth - 1] + "月"; } }

        /// <summary>
        /// 农历日
        /// </summary>
        public string ChineseDayString
        {
            get
            {
                if (lunarDay == 10) return "初十";
                if (lunarDay % 10 == 0) return numbers[lunarDay / 10 - 1] + "十";
                // The tens digit picks the prefix: 5 gives 初五, 15 gives 十五 and 21 gives 廿一.
                return "初十廿"[lunarDay / 10].ToString() + numbers[lunarDay % 10 - 1];
            }
        }

        /// <summary>
        /// 农历年的干支
        /// </summary>
        public string GanZhiYearString { get { return GanZhi(lunarYear - 4) + "年"; } }

        /// <summary>
        /// 农历年的属相
        /// </summary>
        public string AnimalString { get { return animals[(lunarYear - 4) % 12].ToString(); } }

        /// <summary>
        /// 八字的年、月、日柱：年以立春为界，月以各节为界。
        /// </summary>
        public string GanZhiDateString
        {
            get
            {
                int k = LastTerm(date.Date);
                // Odd indexes are mid-month terms that start no month, so 大寒 (1) falls back to 小寒
                // (0).
                k -= k % 2; //最近的节
                int month = (k % 24 / 2 + 11) % 12; //寅月为0
                int year = k / 24 - (k % 24 == 0 ? 1 : 0); //小寒至立春仍属上一年
                // Adding 2 lines month 0 up with 寅 in zhi, and each year moves the month stem on
                // by 12. For example, k = 2024 × 24 + 2 gives year 2024, GanZhi(2020) = 甲辰 and
                // GanZhi(2020 × 12 + 2) = 丙寅.
                return GanZhi(year - 4) + "年" + GanZhi((year - 4) * 12 + month + 2) + "月" + GanZhi(DayIndex(date)) + "日";
            }
        }

        /// <summary>
        /// 时辰的干支：23点起为子时，并已属次日。
        /// </summary>
        public string ChineseHour { get { return GanZhi(DayIndex(date.AddHours(1)) * 12 + (date.Hour + 1) / 2 % 12); } }

        /// <summary>
        /// 星座
        /// </summary>
        public string Constellation
        {
            get
            {
                // Days before the start day step back one more sign, and adding 12 keeps the index
                // non-negative: January 25 gives 0 (水瓶), and January 10 gives (1 − 2 + 12) % 12 =
                // 11 (摩羯).
                int i = (date.Month - (date.Day < constellationStart[date.Month - 1] ? 2 : 1) + 12) % 12;
                return constellations.Substring(i * 2, 2) + "座";
            }
        }

        /// <summary>
        /// 二十八星宿，每日一宿。
        /// </summary>
        public string ChineseConstellation { get { return mansions.Substring(((date.Date - baseDate).Days + 4) % 28 * 3, 3); } }

        /// <summary>
        /// 当日的节气，没有时为空。
        /// </summary>
        public string ChineseTwentyFourDay
        {
            get
            {
                int k = LastTerm(date.Date);
                return TermDate(k) == date.Date ? terms[k % 24] : "";
            }
        }

        /// <summary>
        /// 前一个节气及其日期
        /// </summary>
        public string ChineseTwentyFourPrevDay { get { return TermString(LastTerm(date.Date.AddDays(-1))); } }

        /// <summary>
        /// 下一个节气及其日期
        /// </summary>
        public string ChineseTwentyFourNextDay { get { return TermString(LastTerm(date.Date) + 1); } }

        /// <summary>
        /// 农历节日
        /// </summary>
        public string DateHoliday
        {
            get
            {
                if (isLeapMonth) return "";
                // 除夕 is the last day of the twelfth month, whether that month has 29 or 30 days,
                // so it is tested before the table.
                if (lunarMonth == 12 && lunarDay == lunarMonthDays) return "除夕";
                return Holiday(lunarHolidays, lunarMonth.ToString("00") + lunarDay.ToString("00"));
            }
        }

        /// <summary>
        /// 公历节日
        /// </summary>
        public string newCalendarHoliday { get { return Holiday(solarHolidays, date.ToString("MMdd")); } }

        /// <summary>
        /// 按第几个星期几计的节日
        /// </summary>
        public string WeekDayHoliday
        {
            // The key is the month, then the week ordinal (days 1–7 give 1, days 8–14 give 2),
            // then DayOfWeek with Sunday as 0, so a Sunday on May 10 gives 0520, 母亲节.
            get { return Holiday(weekHolidays, date.ToString("MM") + ((date.Day - 1) / 7 + 1) + (int)date.DayOfWeek); }
        }

        /// <summary>
        /// 后一天
        /// </summary>
        public EcanChineseCalendar NextDay()
        {
            return new EcanChineseCalendar(date.AddDays(1));
        }

        /// <summary>
        /// 前一天
        /// </summary>
        public EcanChineseCalendar PervDay()
        {
            return new EcanChineseCalendar(date.AddDays(-1));
        }

        private static string GanZhi(int n)
        {
            // n must be non-negative because C# % keeps the sign of n; GanZhi(1980) gives 甲子 and
            // GanZhi(10) gives 甲戌.
            return gan[n % 10].ToString() + zhi[n % 12];
        }

        /// <summary>
        /// 日在六十甲子中的序号
        /// </summary>
        private static int DayIndex(DateTime dt)
        {
            // The offset adds 10 because baseDate is 甲戌. ChineseHour calls this with the time an
            // hour ahead, so from 23:00 the next day's index is used: the hour term (23 + 1) / 2 %
            // 12 is 0 (子), and day index 11 then gives GanZhi(132) = 丙子.
            return ((dt.Date - baseDate).Days + 10) % 60;
        }

        private static string Holiday(string table, string key)
        {
            foreach (string s in table.Split(' '))
            {
                if (s.Substring(0, 4) == key) return s.Substring(4);
            }
            return "";
        }

        private static string TermString(int k)
        {
            return terms[k % 24] + " " + TermDate(k).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 不晚于该日的最近一个节气，k = 年×24 + 序号（0为小寒）。
        /// </summary>
        private static int LastTerm(DateTime day)
        {
            // Starts at this year's index 23 and steps back, so a day before this year's 小寒
            // resolves to last year's 冬至. ChineseTwentyFourPrevDay passes yesterday so that a term
            // on today is skipped, and ChineseTwentyFourNextDay adds 1 to k, which rolls index 23
            // into next year's 0.
            int k = day.Year * 24 + 23;
            while (TermDate(k) > day) k--;
            return k;
        }

        /// <summary>
        /// 节气 k 的北京时间日期：太阳视黄经到达15度整倍数之时。
        /// </summary>
        private static DateTime TermDate(int k)
        {
            double longitude = 285 + 15 * (k % 24);
            DateTime t = new DateTime(k / 24, 1, 6).AddDays(k % 24 * 15.2184);
            // Four correction steps follow, and each turns the angular gap into days at 365.2422
            // days per 360°.
            for (int i = 0; i < 4; i++)
            {
                // C# % can be negative and SunLongitude is not reduced to 0–360, so adding 540 and
                // then subtracting 180 puts the gap in [−180, 180). For example, a target of 285
                // with the sun at 290 gives −5, which moves t back about 5.07 days.
                double diff = ((longitude - SunLongitude(t)) % 360 + 540) % 360 - 180;
                t = t.AddDays(diff * 365.2422 / 360);
            }
            // Takes the calendar day eight hours ahead of t's clock, which is the Beijing time
            // named in the summary.
            return t.AddHours(8).Date;
        }

        /// <summary>
        /// 太阳视黄经（度），精度约0.01度。
        /// </summary>
        private static double SunLongitude(DateTime t)
        {
            double c = (t - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays / 36525;
            double m = (357.52911 + 35999.05029 * c - 0.0001537 * c * c) * Math.PI / 180;
            double center = (1.914602 - 0.004817 * c - 0.000014 * c * c) * Math.Sin(m)
                + (0.019993 - 0.000101 * c) * Math.Sin(2 * m) + 0.000289 * Math.Sin(3 * m);
            double omega = (125.04 - 1934.136 * c) * Math.PI / 180;
            // The result is in degrees but is not reduced to 0–360, since it grows by about 36000
            // per century. The last two terms turn the true longitude into the apparent one.
            return 280.46646 + 36000.76983 * c + 0.0003032 * c * c + center - 0.00569 - 0.00478 * Math.Sin(omega);
        }
    }
}
