using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace MetroPageTransitions
{
    public partial class TileTransitionEndPage
    {
        internal DatePicker datePicker1;
        internal ListBox ListBox1;

        /// <summary>
        /// 由 CurrentDate.xaml 生成：加载 XAML；LoadComponent 按 x:Name 填入上面的字段。
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ChineseCalendar;component/CurrentDate.xaml", UriKind.Relative));
        }
    }
}
