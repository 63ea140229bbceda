// Stand-in for Silverlight's System.Windows.Input: only the members that FiveInARow calls.
namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}
