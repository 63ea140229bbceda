// Stand-in for Silverlight's System.Windows.Controls: only the members that FiveInARow and its
// example call.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Canvas : FrameworkElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();

        public List<UIElement> Children { get; } = new List<UIElement>();
        public ImageBrush Background { get; set; }
    }

    /// <summary>
    /// Open, it covers the page until it is closed.
    /// </summary>
    public class ChildWindow
    {
        public event EventHandler Closed;

        public object Content { get; set; }
        public object Title { get; set; }

        public void Show()
        {
            Application.Current.Dialog = this;
        }

        public void Close()
        {
            Application.Current.Dialog = null;
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }
    }
}
