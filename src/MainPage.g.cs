using System;
using System.Windows;

namespace ChineseCalendar
{
    public partial class MainPage
    {
        /// <summary>
        /// 由 MainPage.xaml 生成：加载 XAML。
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ChineseCalendar;component/MainPage.xaml", UriKind.Relative));
        }
    }
}
