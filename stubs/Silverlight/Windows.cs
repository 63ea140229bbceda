// Stand-in for Silverlight's System.Windows: only the members that FiveInARow and its example call.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static Application Current;
        /// <summary>
        /// The ChildWindow that is open over the page, or null.
        /// </summary>
        internal ChildWindow Dialog;

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Reads the XAML that resourceLocator names ("/Assembly;component/File.xaml") from that
        /// assembly's resources and builds the elements that it declares under component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                foreach (XElement declared in XElement.Load(stream).Elements())
                    Build(component, component as FrameworkElement, declared);
            }
        }

        /// <summary>
        /// A property element, such as App.xaml's empty Application.Resources, declares no element,
        /// so nothing is built for it. x:Name registers the element for FindName on the component.
        /// </summary>
        private static void Build(object parent, FrameworkElement component, XElement declared)
        {
            if (declared.Name.LocalName.Contains('.'))
                return;

            Type type = typeof(Application).Assembly.GetTypes().First(t => t.Name == declared.Name.LocalName);
            UIElement element = (UIElement)Activator.CreateInstance(type);
            XAttribute name = declared.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
            if (name != null)
                component.names[name.Value] = element;

            if (parent is UserControl)
                ((UserControl)parent).Content = element;
            else
                ((Canvas)parent).Children.Add(element);

            foreach (XElement child in declared.Elements())
                Build(element, component, child);
        }

        internal void RaiseStartup()
        {
            if (Startup != null)
                Startup(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            if (Exit != null)
                Exit(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs one input as the plug-in does: an exception that it throws goes to
        /// UnhandledException, and is thrown on only if no handler set Handled. What the input
        /// queued on the dispatcher runs after it.
        /// </summary>
        internal void Run(Action input)
        {
            try
            {
                input();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception);
                if (UnhandledException != null)
                    UnhandledException(this, args);
                if (!args.Handled)
                    throw;
            }
            Deployment.Current.Dispatcher.RunQueued();
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        private static readonly Deployment current = new Deployment();
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return current; }
        }
        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
    }

    public class DependencyProperty
    {
    }

    public class UIElement
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public event MouseButtonEventHandler MouseLeftButtonUp;

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }

        /// <summary>
        /// Null for a property that was never set.
        /// </summary>
        public object GetValue(DependencyProperty property)
        {
            object value;
            values.TryGetValue(property, out value);
            return value;
        }

        internal void RaiseMouseLeftButtonUp()
        {
            if (MouseLeftButtonUp != null)
                MouseLeftButtonUp(this, new MouseButtonEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;

        public object FindName(string name)
        {
            object found;
            names.TryGetValue(name, out found);
            return found;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queued = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            queued.Enqueue(action);
        }

        internal void RunQueued()
        {
            while (queued.Count > 0)
                queued.Dequeue()();
        }
    }
}
