// What Silverlight's build generates from MainPage.xaml: a field for each x:Name.
namespace FiveInARow
{
    public partial class MainPage : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Canvas LayoutRoot;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/FiveInARow;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Canvas)(this.FindName("LayoutRoot")));
        }
    }
}
