// What Silverlight's build generates from App.xaml.
namespace FiveInARow
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/FiveInARow;component/App.xaml", System.UriKind.Relative));
        }
    }
}
