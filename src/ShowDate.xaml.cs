/*
 * Shows every calendar detail for one chosen moment. A single EcanChineseCalendar field, starting
 * at DateTime.Now, is the shared state. The date and time pickers rebuild it from their displayed
 * strings, the Today button resets the pickers and the field to now, and the two round buttons
 * step it one day at a time. After each change, loadCalendar copies the field's properties into
 * the page's text blocks, while the about button only shows a prompt.
 */
using Coding4Fun.Phone.Controls;
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using ChineseCalendar;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChineseCalendar
{
    public partial class ShowDate : PhoneApplicationPage
    {
        //默认当前时间
        EcanChineseCalendar calendar = new EcanChineseCalendar(DateTime.Now);
        public ShowDate()
        {
            InitializeComponent();
        }
        public void MainPage()
        {
            InitializeComponent();
        }
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            loadCalendar();
        }
        private void datePicker1_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            reloadDate();
        }
        private void timePicker1_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            reloadDate();
        }
        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            datePicker1.Value = DateTime.Now;
            timePicker1.Value = DateTime.Now;
            // The field is rebuilt from DateTime.Now after the picker assignments. It therefore
            // holds the exact current time even if the pickers' change handlers have already
            // rebuilt it from their display strings.
            calendar = new EcanChineseCalendar(DateTime.Now);
            loadCalendar();
        }

        /// <summary>
        /// 关于Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            AboutPrompt prompt = new AboutPrompt();
            prompt.Title = "炎黄农历";
            prompt.Footer = "作者：dallania QQ：10000001";  
            prompt.VersionNumber = "Version 1.0";
            var textblock = new TextBlock();
            textblock.Text = "实现公历和农历的转换，显示信息包括星期、时辰、属相、节气、最近节气、节日、干支、星宿、星座以及生辰八字。";
            textblock.TextWrapping = TextWrapping.Wrap;
            prompt.Body = textblock;
            
            prompt.Show();
        }

        private void roundButton1_Click(object sender, RoutedEventArgs e)
        {
            // Assigning datePicker1.Value next can raise datePicker1_ValueChanged, which calls
            // reloadDate and replaces calendar with one parsed from both pickers; loadCalendar
            // then renders whatever calendar holds at that point.
            calendar = calendar.NextDay();
            datePicker1.Value = calendar.Date;
            loadCalendar();
        }

        private void roundButton2_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as the handler above, using calendar.PervDay instead of NextDay.
            calendar = calendar.PervDay();
            datePicker1.Value = calendar.Date;
            loadCalendar();
        }

        /// <summary>
        /// 加载农历信息。
        /// </summary>
        private void loadCalendar()
        {
            txtGLquan.Text = calendar.DateString; //国历年月份日
            // PadLeft(2, ' ') keeps single-digit days two characters wide; for example, day 5
            // becomes " 5" while day 15 stays "15".
            txtRI.Text = calendar.Date.Day.ToString().PadLeft(2, ' '); //国历日
            txtNLquan.Text = "农历" + calendar.GanZhiYearString + calendar.ChineseMonthString + calendar.ChineseDayString; //农历年月日
            txtWeek.Text = calendar.WeekDayStr;//星期
            txtShuXiang.Text = "属相：" + calendar.AnimalString;//属相
            txtXingZuo.Text = "星座：" + calendar.Constellation; //星座
            txtXingXiu.Text = "星宿：" + calendar.ChineseConstellation; //星宿
            txtGanZhi.Text = "干支：" + calendar.GanZhiDateString; //干支
            txtShiCheng.Text = "时辰：" + calendar.ChineseHour; //时辰
            // The 年, 月 and 日 markers in GanZhiDateString are replaced with spaces, and the hour is
            // appended. For example, "X年Y月Z日" becomes "X Y Z " and then "X Y Z  " followed by
            // ChineseHour, with two spaces before the hour.
            txtBaZi.Text = "八字：" + calendar.GanZhiDateString.Replace("年", " ").Replace("月", " ").Replace("日", " ") + " " + calendar.ChineseHour; //八字
            txtJinRiJieQi.Text = calendar.ChineseTwentyFourDay; //节气
            txtJieQi.Text = "前一个节气：" + calendar.ChineseTwentyFourPrevDay; //前一个节气
            txtJieQi2.Text = "下一个节气：" + calendar.ChineseTwentyFourNextDay; //下一个节气
            // The label appears only if at least one of the three holiday strings is not blank.
            // Present ones are appended in lunar, Gregorian, then weekday order, and the first two
            // are each followed by two spaces.
            if (!string.IsNullOrWhiteSpace(calendar.DateHoliday) || !string.IsNullOrWhiteSpace(calendar.newCalendarHoliday) || !string.IsNullOrWhiteSpace(calendar.WeekDayHoliday))//节日
            {
                txtJIeRi.Text = "节日：";
                if (!string.IsNullOrWhiteSpace(calendar.DateHoliday))  //农历节日
                {
                    txtJIeRi.Text += calendar.DateHoliday + "  ";
                }
                if (!string.IsNullOrWhiteSpace(calendar.newCalendarHoliday)) //公历节日
                {
                    txtJIeRi.Text += calendar.newCalendarHoliday + "  ";
                }
                if (!string.IsNullOrWhiteSpace(calendar.WeekDayHoliday))  //星期节日
                {
                    txtJIeRi.Text += calendar.WeekDayHoliday;
                }
            }
            else
            {
                // The text is cleared explicitly because the same text block is reused for every
                // date; without this, a previous day's holidays would stay on screen.
                txtJIeRi.Text = "";
            }
        }

        /// <summary>
        /// 计算并重新加载数据信息。
        /// </summary>
        private void reloadDate()
        {
            DateTime date = DateTime.Now;
            try
            {
                // Joins the two pickers' display strings with a space and parses the result with
                // Convert.ToDateTime under the current culture. If parsing throws, the empty catch
                // leaves date at DateTime.Now.
                date = Convert.ToDateTime(datePicker1.ValueString + " " + timePicker1.ValueString);//设置个人时间
            }
            catch { }
            calendar = new EcanChineseCalendar(date);
            loadCalendar();
        }
    }
}
