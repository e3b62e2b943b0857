// 替身：Silverlight 与 Windows Phone 的页面、导航和控件的一小部分，仅为在此处运行本应用，并非真实的手机运行时。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Page : FrameworkElement
    {
        /// <summary>
        /// 替身：LoadComponent 按 XAML 顺序建出的元素，供手机显示。
        /// </summary>
        public List<object> Elements { get; } = new List<object>();
        public NavigationService NavigationService { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }

        internal void NavigatedFrom(NavigationEventArgs e)
        {
            OnNavigatedFrom(e);
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class ListBox : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
        public object SelectedItem { get; set; }

        /// <summary>
        /// Does nothing in this stub, whereas on the phone it scrolls the list until the item is
        /// visible.
        /// </summary>
        public void ScrollIntoView(object item)
        {
        }
    }
}

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh, Reset }

    public class NavigationEventArgs : EventArgs
    {
        public object Content { get; internal set; }
        public Uri Uri { get; internal set; }
        public NavigationMode NavigationMode { get; internal set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Exception Exception { get; internal set; }
        public bool Handled { get; set; }
    }

    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        private readonly Stack<KeyValuePair<Uri, Page>> backStack = new Stack<KeyValuePair<Uri, Page>>();
        private bool navigating;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool CanGoBack { get { return backStack.Count > 0; } }

        /// <summary>
        /// 由页面所在的 XAML（按其 x:Class）建出页面并显示；导航进行中请求的导航经 Dispatcher 队列随后进行。
        /// </summary>
        public bool Navigate(Uri source)
        {
            // In this stub the navigation finishes within this call, whereas on the phone it
            // completes asynchronously after Navigate returns.
            if (navigating)
            {
                frame.Dispatcher.BeginInvoke(() => Navigate(source));
                return true;
            }
            navigating = true;
            try
            {
                Type type = Application.XamlClass(Application.Xaml(Application.Current.GetType().Assembly, source.OriginalString.TrimStart('/')));
                var page = (Page)Activator.CreateInstance(type);
                if (frame.Content is Page old)
                {
                    old.NavigatedFrom(new NavigationEventArgs { Content = page, Uri = source, NavigationMode = NavigationMode.New });
                    backStack.Push(new KeyValuePair<Uri, Page>(frame.Source, old));
                }
                Show(page, source, NavigationMode.New);
            }
            finally
            {
                navigating = false;
            }
            return true;
        }

        public void GoBack()
        {
            var entry = backStack.Pop();
            ((Page)frame.Content).NavigatedFrom(new NavigationEventArgs { Content = entry.Value, Uri = entry.Key, NavigationMode = NavigationMode.Back });
            Show(entry.Value, entry.Key, NavigationMode.Back);
        }

        /// <summary>
        /// Returns nothing in this stub, unlike the phone's RemoveBackEntry, which returns the
        /// removed JournalEntry.
        /// </summary>
        public void RemoveBackEntry()
        {
            if (backStack.Count == 0) throw new InvalidOperationException("后退堆栈为空，没有可删除的项。");
            backStack.Pop();
        }

        private void Show(Page page, Uri source, NavigationMode mode)
        {
            frame.Content = page;
            frame.Source = source;
            page.NavigationService = this;
            var e = new NavigationEventArgs { Content = page, Uri = source, NavigationMode = mode };
            page.NavigatedTo(e);
            frame.RaiseNavigated(e);
            page.RaiseLoaded();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        public PhoneApplicationFrame()
        {
            NavigationService = new NavigationService(this);
        }

        public object Content { get; internal set; }
        public Uri Source { get; internal set; }
        public NavigationService NavigationService { get; }
        public event EventHandler<NavigationEventArgs> Navigated;
        /// <summary>
        /// Never raised in this stub: a failing Navigate throws to its caller instead.
        /// </summary>
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            return NavigationService.Navigate(source);
        }

        internal void RaiseNavigated(NavigationEventArgs e)
        {
            Navigated?.Invoke(this, e);
        }
    }

    public class DateTimeValueChangedEventArgs : EventArgs
    {
        public DateTime? OldDateTime { get; internal set; }
        public DateTime? NewDateTime { get; internal set; }
    }

    public abstract class DateTimePickerBase : FrameworkElement
    {
        private DateTime? value = DateTime.Now;
        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;

        public DateTime? Value
        {
            get { return value; }
            set
            {
                var e = new DateTimeValueChangedEventArgs { OldDateTime = this.value, NewDateTime = value };
                this.value = value;
                if (e.OldDateTime != value) ValueChanged?.Invoke(this, e);
            }
        }

        public string ValueString { get { return value?.ToString(Format); } }

        protected abstract string Format { get; }
    }

    public class DatePicker : DateTimePickerBase
    {
        protected override string Format { get { return "d"; } }
    }

    public class TimePicker : DateTimePickerBase
    {
        protected override string Format { get { return "t"; } }
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        /// <summary>
        /// Activated and Deactivated have no raiser in this stub, so they never fire.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>
        /// 替身：应用启动时由手机调用
        /// </summary>
        public void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        /// <summary>
        /// 替身：应用关闭时由手机调用
        /// </summary>
        public void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class ApplicationBarIconButton
    {
        public string Text { get; set; }
        public event EventHandler Click;

        /// <summary>
        /// 替身：手机上按下此按钮
        /// </summary>
        public void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Phone.Info
{
    // 只为源文件中的 using 而设。
    public static class DeviceStatus
    {
    }
}

namespace Coding4Fun.Phone.Controls
{
    /// <summary>
    /// 弹出框：Show() 打开，直到返回键关闭。
    /// </summary>
    public abstract class PopUp
    {
        public static PopUp Opened { get; internal set; }
        public string Title { get; set; }

        /// <summary>
        /// Only records the prompt in Opened, and nothing is drawn on screen in this stub.
        /// </summary>
        public void Show()
        {
            Opened = this;
        }

        public void Hide()
        {
            Opened = null;
        }
    }

    public class AboutPrompt : PopUp
    {
        public string VersionNumber { get; set; }
        public object Body { get; set; }
        public string Footer { get; set; }

        public override string ToString()
        {
            return Title + "\n" + VersionNumber + "\n" + ((Body as TextBlock)?.Text ?? Body) + "\n" + Footer;
        }
    }

    public class MessagePrompt : PopUp
    {
        public string Message { get; set; }

        public override string ToString()
        {
            return Title + "\n" + Message;
        }
    }

    public class RoundButton : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        /// <summary>
        /// 替身：手机上按下此按钮
        /// </summary>
        public void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace Telerik.Windows.Controls
{
    public static class RadTileAnimation
    {
        public static readonly DependencyProperty ContainerToAnimateProperty = new DependencyProperty();
    }
}
