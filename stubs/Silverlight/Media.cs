// Stand-in for Silverlight's System.Windows.Media namespaces: only the members that FiveInARow and
// its example call. Images are not loaded or drawn; a BitmapImage keeps its URI.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }

    public class ImageBrush
    {
        public ImageSource ImageSource { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// FiveInARow imports this namespace and uses nothing from it; this type only gives it.
    /// </summary>
    internal class Storyboard
    {
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// FiveInARow imports this namespace and uses nothing from it; this type only gives it.
    /// </summary>
    internal class Stroke
    {
    }
}
