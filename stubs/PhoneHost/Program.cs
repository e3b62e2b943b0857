// 替身：控制台“手机”。像手机一样启动八卦农历，每行读入一个操作，并显示操作后的屏幕。
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using ChineseCalendar;
using Coding4Fun.Phone.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Program
    {
        private const string Help = "操作：date 2024-02-10 | time 14:30 | tap 10 | bar 今天 | click 后一天 | back";

        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Run(Console.In, Console.Out);
        }

        /// <summary>
        /// 创建 App，引发 Launching，导航到清单的起始页，然后逐行执行操作并显示屏幕，直到应用关闭。
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            var app = new App();
            app.UnhandledException += (s, e) => output.WriteLine("未处理的异常：" + e.ExceptionObject.Message);
            XElement manifest = System.Windows.Application.Xaml(typeof(App).Assembly, "Properties/WMAppManifest.xml");
            string start = (string)manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage");
            bool open = app.Deliver(() =>
            {
                PhoneApplicationService.Current.RaiseLaunching();
                app.RootFrame.Navigate(new Uri("/" + start, UriKind.Relative));
            });
            output.WriteLine(Help);
            string line;
            while (open)
            {
                Show((Page)app.RootFrame.Content, output);
                output.Write("> ");
                if ((line = input.ReadLine()) == null)
                {
                    open = false;
                    app.Deliver(PhoneApplicationService.Current.RaiseClosing);
                }
                else
                {
                    output.WriteLine(line);
                    open = app.Deliver(() => open = Do(app, line.Trim(), output)) && open;
                }
            }
            output.WriteLine("应用已关闭");
        }

        /// <summary>
        /// 执行一个操作；返回 false 表示应用关闭。
        /// </summary>
        private static bool Do(App app, string line, TextWriter output)
        {
            var page = (Page)app.RootFrame.Content;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            if (PopUp.Opened != null && parts[0] != "back")
            {
                output.WriteLine("弹出框盖住了页面，先 back 关闭");
                return true;
            }
            switch (parts[0])
            {
                case "date":
                case "time":
                    var picker = page.Elements.OfType<DateTimePickerBase>().FirstOrDefault(p => (p is DatePicker) == (parts[0] == "date"));
                    if (picker == null) output.WriteLine("本页没有该选择器");
                    else if (!DateTime.TryParse(arg, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value)) output.WriteLine("无法识别：" + arg);
                    else picker.Value = value;
                    return true;
                case "tap":
                    var list = page.Elements.OfType<ListBox>().FirstOrDefault();
                    var items = list?.ItemsSource?.Cast<object>().ToList();
                    if (items == null || !int.TryParse(arg, out int row) || row < 1 || row > items.Count) output.WriteLine("没有第 " + arg + " 行");
                    else
                    {
                        list.SelectedItem = items[row - 1];
                        list.RaiseDoubleTap();
                    }
                    return true;
                case "bar":
                    var barButton = page.Elements.OfType<ApplicationBarIconButton>().FirstOrDefault(b => b.Text == arg);
                    if (barButton == null) output.WriteLine("应用栏没有按钮：" + arg);
                    else barButton.RaiseClick();
                    return true;
                case "click":
                    var button = page.Elements.OfType<RoundButton>().FirstOrDefault(b => (string)b.Content == arg);
                    if (button == null) output.WriteLine("本页没有按钮：" + arg);
                    else button.RaiseClick();
                    return true;
                case "back":
                    if (PopUp.Opened != null) PopUp.Opened.Hide();
                    else if (app.RootFrame.NavigationService.CanGoBack) app.RootFrame.NavigationService.GoBack();
                    else
                    {
                        PhoneApplicationService.Current.RaiseClosing();
                        return false;
                    }
                    return true;
                default:
                    output.WriteLine("未知操作：" + line + "\n" + Help);
                    return true;
            }
        }

        /// <summary>
        /// 显示屏幕：页面类、选择器的值、命名文本、列表各行、应用栏和打开的弹出框。
        /// </summary>
        private static void Show(Page page, TextWriter output)
        {
            output.WriteLine("== " + page.GetType().FullName + " ==");
            foreach (object element in page.Elements)
            {
                if (element is DateTimePickerBase picker) output.WriteLine(picker.Name + "：" + picker.ValueString);
                else if (element is TextBlock text && text.Name != null) output.WriteLine(text.Name + "：" + text.Text);
                else if (element is ListBox list && list.ItemsSource != null)
                {
                    int row = 0;
                    foreach (object item in list.ItemsSource)
                    {
                        var values = item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)).Select(p => p.GetValue(item));
                        output.WriteLine((++row).ToString().PadLeft(2) + " " + string.Join("  ", values));
                    }
                }
            }
            var bar = page.Elements.OfType<ApplicationBarIconButton>().Select(b => "[" + b.Text + "]");
            if (bar.Any()) output.WriteLine(string.Join(" ", bar));
            if (PopUp.Opened != null) output.WriteLine("+-- " + PopUp.Opened.ToString().TrimEnd().Replace("\n", "\n| ") + "\n+--");
        }
    }
}
