/*
 * Sets up the phone application's lifetime. The constructor hooks the global unhandled-exception
 * handler, loads the XAML, then builds the root frame. The frame exists from startup but becomes
 * the root visual only after its first navigation completes, through a one-shot Navigated handler
 * that removes itself. Navigation failures and unhandled exceptions break into the debugger when
 * one is attached, and the launching, activation, deactivation and closing handlers have empty
 * bodies.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Telerik.Windows.Controls;
using Microsoft.Phone.Info;

namespace ChineseCalendar
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对应用程序根框架的访问。
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 对未捕获的异常的全局处理程序。
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // Phone 特定的初始化
            InitializePhoneApplication();

            // 显示图形分析信息，
            // 在调试时可显示每帧速率计数器。
            if (Debugger.IsAttached)
            {
                // This runs only when a debugger is attached, and it sets the host's frame-rate
                // counter setting to false, so no counter overlay appears during debug sessions.
                Application.Current.Host.Settings.EnableFrameRateCounter = false;
            }
        }

        // 程序启动时执行的代码(例如从“开始”)
        // 仅当设备已启动且程序启动时发生
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 激活程序时执行的代码(已进入前台)
        // 当应用程序第一次启动时未调用
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 程序停用时执行的代码(已进入后台)
        // 当应用程序第一次启动时未调用
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 关闭应用程序时执行的代码(例如用户单击“后退”)
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            // Neither branch sets e.Handled, so without a debugger this method does nothing at
            // all.
            if (Debugger.IsAttached)
            {
                // 导航失败时导致中断
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled stays false here, so after the break, or at once when no debugger is
            // attached, the exception continues on the runtime's unhandled path.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常后引发中断
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 请勿向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // This makes a second call harmless; otherwise it would create a second frame and
            // replace RootFrame, leaving the handlers attached to the first one.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual; 这允许启动屏幕保持活动状态，直至
            // 准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            // The handler fires on the first completed navigation only and then unsubscribes
            // itself, so later navigations never touch RootVisual.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航失败
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们并未重复初始化
            phoneApplicationInitialized = true;
        }

        // 请勿向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将 RootVisual 设置为 PhoneApplicationFrame 可允许呈现应用程序
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 删除此处理程序，因为已经不再需要它
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
