using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using System.Windows.Resources;
using Microsoft.Phone.Controls;
using Coding4Fun.Phone.Controls;
using System.Text;
using ChineseCalendar;

namespace MetroPageTransitions
{
    public partial class TileTransitionEndPage : PhoneApplicationPage
    {
        public TileTransitionEndPage()
        {
            InitializeComponent();
            // Marks ListBox1 as the container whose items the Telerik tile animation animates for
            // this page.
            this.SetValue(RadTileAnimation.ContainerToAnimateProperty, this.ListBox1);
            datePicker1.Value = DateTime.Now;
            // The current month is loaded in the constructor, so currentSelectDate is already set
            // when the Loaded handler scrolls to it.
            loadDate(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            ListBox1.DoubleTap += new EventHandler<System.Windows.Input.GestureEventArgs>(ListBox1_DoubleTap);
        }

        /// <summary>
        /// Holds the highlighted item of the most recently loaded month; it is null until the first
        /// loadDate call.
        /// </summary>
        ToDoItem currentSelectDate;

        private void loadDate(int year, int month, int selectedDay)
        {
            List<ToDoItem> todoItems = new List<ToDoItem>();
            // DaysInMonth gives the real length of the month, for example 30 for April, so the
            // loop creates items for days 1 through 30 and nothing past the month's end.
            int Days = DateTime.DaysInMonth(year, month);
            for (var Day = 1; Day <= Days; Day++)
            {
                // Each item carries its own calendar instance, so a later double tap can show that
                // day's details without recomputing them.
                var calendar1 = new ChineseCalendar.EcanChineseCalendar(new DateTime(year, month, Day));
                // Name puts four spaces before and after the lunar month and day text. Icon points
                // to a per-day image, for example Images/7.png for day 7, and Foreground is a
                // color name string.
                var todo = new ToDoItem()
                {
                    Name = "    " + calendar1.ChineseMonthString + calendar1.ChineseDayString + "    " + calendar1.WeekDayStr,
                    Foreground = "White",
                    Icon = new Uri("Images/" + Day + ".png", UriKind.RelativeOrAbsolute),
                    calendar = calendar1,
                };
                todoItems.Add(todo);
                if (Day == selectedDay)
                {
                    todo.Foreground = "OrangeRed";
                    currentSelectDate = todo;
                }
            }
            // Each call assigns a brand-new list, so the previous month's items and highlight are
            // dropped entirely.
            ListBox1.ItemsSource = todoItems;
        }

        void ListBox1_DoubleTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            EcanChineseCalendar calendar = ((ToDoItem)((ListBox)sender).SelectedItem).calendar;
            MessagePrompt prompt = new MessagePrompt()
            {
                Title = calendar.DateString + "  " + calendar.WeekDayStr,
                Message = loadCalendar(calendar),
            };
            prompt.Show();
        }

        /// <summary>
        /// 加载农历信息。
        /// </summary>
        /// <param name="calendar"></param>
        private string loadCalendar(EcanChineseCalendar calendar)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("农历：" + calendar.GanZhiYearString + calendar.ChineseMonthString + calendar.ChineseDayString);//农历年月日
            sb.AppendLine("属相：" + calendar.AnimalString);//属相
            sb.AppendLine("星座：" + calendar.Constellation); //星座
            sb.AppendLine("星宿：" + calendar.ChineseConstellation); //星宿
            sb.AppendLine("干支：" + calendar.GanZhiDateString); //干支
            // The solar-term line appears only when ChineseTwentyFourDay is not blank, while the
            // previous and next term lines below are always added.
            if (!string.IsNullOrWhiteSpace(calendar.ChineseTwentyFourDay))
            { sb.AppendLine("节气：" + calendar.ChineseTwentyFourDay); } //节气
            sb.AppendLine("前一个节气：" + calendar.ChineseTwentyFourPrevDay); //前一个节气
            sb.AppendLine("下一个节气：" + calendar.ChineseTwentyFourNextDay); //下一个节气
            // The holiday line uses the same lunar, Gregorian, weekday order as on the ShowDate
            // page, and it is omitted entirely when all three are blank.
            if (!string.IsNullOrWhiteSpace(calendar.DateHoliday) || !string.IsNullOrWhiteSpace(calendar.newCalendarHoliday) || !string.IsNullOrWhiteSpace(calendar.WeekDayHoliday))//节日
            {
                string holiDay = "节日：";
                if (!string.IsNullOrWhiteSpace(calendar.DateHoliday))  //农历节日
                {
                    holiDay += calendar.DateHoliday + "  ";
                }
                if (!string.IsNullOrWhiteSpace(calendar.newCalendarHoliday)) //公历节日
                {
                    holiDay += calendar.newCalendarHoliday + "  ";
                }
                if (!string.IsNullOrWhiteSpace(calendar.WeekDayHoliday))  //星期节日
                {
                    holiDay += calendar.WeekDayHoliday;
                }
                sb.AppendLine(holiDay);
            }
            // Every AppendLine ends its line, so the returned text has one field per line and ends
            // with a line break.
            return sb.ToString();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the page has loaded and brings the day highlighted by the constructor's
            // loadDate call into view.
            ListBox1.ScrollIntoView(currentSelectDate);
        }

        /// <summary>
        /// 今天
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // Setting the picker can also raise datePicker1_ValueChanged, which reloads the same
            // month before the explicit reloadDate call below.
            datePicker1.Value = DateTime.Now;
            reloadDate(DateTime.Now);
        }

        private void reloadDate(DateTime dt)
        {
            loadDate(dt.Year, dt.Month, dt.Day);
            // The order matters here: loadDate must run first, because it sets the
            // currentSelectDate that this scroll targets.
            ListBox1.ScrollIntoView(currentSelectDate);
        }

        /// <summary>
        /// 关于Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            AboutPrompt prompt = new AboutPrompt();
            prompt.Title = "八卦农历";
            prompt.Footer = "作者：dallania QQ：10000001";
            prompt.VersionNumber = "Version 1.0";
            var textblock = new TextBlock();
            textblock.Text = "实现公历和农历的转换，显示信息包括星期、时辰、属相、节气、最近节气、节日、干支、星宿、星座以及生辰八字。";
            textblock.TextWrapping = TextWrapping.Wrap;
            prompt.Body = textblock;

            prompt.Show();
        }

        /// <summary>
        /// 选择日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Click_2(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/ShowDate.xaml", UriKind.Relative));
        }

        private void datePicker1_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            // Value is nullable, so ?? falls back to the current moment when the picker holds no
            // date.
            reloadDate(datePicker1.Value??DateTime.Now);
        }
    }

    /// <summary>
    /// Plain data for one row of the month list: its display text, per-day image, color name, and
    /// the day's calendar used by the double-tap prompt.
    /// </summary>
    public class ToDoItem
    {
        public string Name { get; set; }
        public Uri Icon { get; set; }
        public string Foreground { get; set; }
        public EcanChineseCalendar calendar { get; set; }
    }
}
