using System;
using System.Windows;

namespace ChineseCalendar
{
    public partial class App
    {
        /// <summary>
        /// 由 App.xaml 生成：加载 XAML。
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ChineseCalendar;component/App.xaml", UriKind.Relative));
        }
    }
}
