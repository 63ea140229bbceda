// Stand-in for the Silverlight browser plug-in, which has no API of its own: it creates the app,
// raises Startup, brings each click to the element under the pointer, lets an open ChildWindow
// cover the page, and raises Exit when the page unloads. It draws nothing.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace System.Windows
{
    public class Plugin
    {
        private readonly Application application;

        private Plugin(Application application)
        {
            this.application = application;
        }

        public Application Application
        {
            get { return application; }
        }
        public ChildWindow Dialog
        {
            get { return application.Dialog; }
        }

        public static Plugin Start<T>() where T : Application, new()
        {
            T application = new T();
            application.Run(application.RaiseStartup);
            return new Plugin(application);
        }

        /// <summary>
        /// Clicks at a point of the page, in pixels from its top-left, and returns the element that
        /// the click reached: null on no element, or while a ChildWindow covers the page.
        /// </summary>
        public UIElement Click(double x, double y)
        {
            UIElement element = Dialog == null ? HitTest(application.RootVisual, x, y) : null;
            if (element != null)
                application.Run(element.RaiseMouseLeftButtonUp);
            return element;
        }

        public void CloseDialog()
        {
            if (Dialog != null)
                application.Run(Dialog.Close);
        }

        public void Unload()
        {
            application.Run(application.RaiseExit);
        }

        /// <summary>
        /// x and y are taken from the parent's top-left. Children are tried topmost first, then the
        /// element itself, which needs a Width and Height to be hit.
        /// </summary>
        private static UIElement HitTest(UIElement element, double x, double y)
        {
            x -= element.GetValue(Canvas.LeftProperty) as double? ?? 0;
            y -= element.GetValue(Canvas.TopProperty) as double? ?? 0;

            IEnumerable<UIElement> children = Enumerable.Empty<UIElement>();
            if (element is UserControl)
                children = new[] { ((UserControl)element).Content };
            else if (element is Canvas)
                children = ((Canvas)element).Children;

            foreach (UIElement child in children.Reverse())
            {
                UIElement hit = HitTest(child, x, y);
                if (hit != null)
                    return hit;
            }
            FrameworkElement framework = (FrameworkElement)element;
            return x >= 0 && y >= 0 && x < framework.Width && y < framework.Height ? element : null;
        }
    }
}
