/*
 * Acts as a redirect start page. On a fresh navigation it forwards straight to the CurrentDate
 * page, and whenever it is left it removes the newest back-stack entry, so pressing Back on the
 * next page does not return here.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace ChineseCalendar
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }

        // 加载 MainPage 时执行代码
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 重写的主页是导航 function.Loading而且会转到页面当前日期。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Limiting the redirect to NavigationMode.New keeps any other kind of arrival from
            // starting another forward navigation.
            if (e.NavigationMode == NavigationMode.New)
            {
                base.NavigationService.Navigate(new Uri("/CurrentDate.xaml", UriKind.Relative));
            }
            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// 离开页面时将历史记录清除。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // The removal is queued on the dispatcher, so it runs after the current navigation has
            // finished updating the back stack.
            base.Dispatcher.BeginInvoke(() => this.NavigationService.RemoveBackEntry());
        }

        private void reloadDate()
        {

        }
    }
}
