// 替身：Silverlight for Windows Phone 运行时的一小部分，仅为在此处运行本应用，并非真实的手机运行时。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using System.Xml.Linq;
using Coding4Fun.Phone.Controls;

namespace System.Windows
{
    public class Application
    {
        private static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static Application Current { get; private set; }
        public Interop.SilverlightHost Host { get; } = new Interop.SilverlightHost();
        public UIElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
            Dispatcher.Current = new Dispatcher();
            PopUp.Opened = null;
        }

        /// <summary>
        /// 替身：像手机一样送达一次输入，随后执行 Dispatcher 队列；未处理的异常引发 UnhandledException，返回 false 表示应用就此结束。
        /// </summary>
        public bool Deliver(Action input)
        {
            try
            {
                input();
                Dispatcher.Current.Run();
                return true;
            }
            catch (Exception ex)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = ex is TargetInvocationException ? ex.InnerException : ex };
                UnhandledException?.Invoke(this, e);
                return e.Handled;
            }
        }

        /// <summary>
        /// 读取嵌入的 XAML：为有替身类型的元素建对象，填入同名字段，设置文本属性，连接事件。
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Substring(resourceLocator.OriginalString.IndexOf("component/") + 10);
            var elements = (component as Controls.Page)?.Elements ?? new List<object>();
            Build(component, Xaml(component.GetType().Assembly, path), component, elements);
        }

        internal static XElement Xaml(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path) ?? throw new InvalidOperationException("没有资源 " + path))
            {
                return XDocument.Load(stream).Root;
            }
        }

        internal static Type XamlClass(XElement root)
        {
            return Current.GetType().Assembly.GetType((string)root.Attribute(x + "Class"));
        }

        private static void Build(object component, XElement element, object target, List<object> elements)
        {
            foreach (XAttribute a in target == null ? Enumerable.Empty<XAttribute>() : element.Attributes())
            {
                string name = a.Name.LocalName;
                // Markup extensions such as {Binding} are skipped in this stub, whereas
                // Silverlight would evaluate them.
                if (a.IsNamespaceDeclaration || a.Value.StartsWith("{")) continue;
                if (a.Name == x + "Name")
                {
                    component.GetType().GetField(a.Value, members)?.SetValue(component, target);
                    target.GetType().GetProperty("Name")?.SetValue(target, a.Value);
                }
                else if (target.GetType().GetEvent(name) is EventInfo e)
                {
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, component.GetType().GetMethod(a.Value, members)));
                }
                else if (a.Name.Namespace == XNamespace.None && target.GetType().GetProperty(name) is PropertyInfo p
                    && p.CanWrite && (p.PropertyType == typeof(string) || p.PropertyType == typeof(object)))
                {
                    // Only string and object properties are set, and other attribute values are
                    // ignored, whereas Silverlight converts them to the property's type.
                    p.SetValue(target, a.Value);
                }
            }
            // Template elements and everything inside them are never built.
            foreach (XElement child in element.Elements().Where(c => !c.Name.LocalName.EndsWith("Template")))
            {
                object created = null;
                if (!child.Name.LocalName.Contains('.'))
                {
                    string ns = child.Name.NamespaceName.StartsWith("clr-namespace:")
                        ? child.Name.NamespaceName.Substring(14).Split(';')[0] : "System.Windows.Controls";
                    Type type = typeof(Application).Assembly.GetType(ns + "." + child.Name.LocalName);
                    if (type != null) elements.Add(created = Activator.CreateInstance(type));
                }
                Build(component, child, created, elements);
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }

        public void SetValue(DependencyProperty property, object value)
        {
            // Only stores the value: no property-changed callbacks run, and no GetValue reads it
            // back, unlike Silverlight.
            values[property] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        public event EventHandler<Input.GestureEventArgs> DoubleTap;

        /// <summary>
        /// 替身：手机上的一次双击
        /// </summary>
        public void RaiseDoubleTap()
        {
            DoubleTap?.Invoke(this, new Input.GestureEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum TextWrapping { NoWrap, Wrap }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal static Dispatcher Current;
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            // Actions wait until Application.Deliver calls Run, rather than running on a UI thread
            // message loop as on the phone.
            queue.Enqueue(action);
        }

        internal void Run()
        {
            while (queue.Count > 0) queue.Dequeue()();
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

// 以下类型只为源文件中的 using 而设。
namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
    }
}
