using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace ChineseCalendar
{
    public partial class ShowDate
    {
        internal DatePicker datePicker1;
        internal TimePicker timePicker1;
        internal TextBlock txtGLquan, txtRI, txtNLquan, txtWeek, txtShuXiang, txtXingZuo, txtXingXiu, txtGanZhi;
        internal TextBlock txtShiCheng, txtBaZi, txtJieQi, txtJIeRi, txtJinRiJieQi, txtJieQi2;

        /// <summary>
        /// 由 ShowDate.xaml 生成：加载 XAML；LoadComponent 按 x:Name 填入上面的字段。
        /// </summary>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ChineseCalendar;component/ShowDate.xaml", UriKind.Relative));
        }
    }
}
