using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FiveInARow
{
    /// <summary>
    /// One board cell. It wraps its canvas and raises ObjectClick with this ChessObject as sender,
    /// which MainPage's click handler depends on.
    /// </summary>
    public class ChessObject
    {
        public event RoutedEventHandler ObjectClick; 
        private Canvas imgContainer;
        private bool isBlack;
        private bool isFill;

        public Canvas ImgContainer
        {
            get { return imgContainer; }
            set { imgContainer = value; }
        }
        public bool IsBlack
        {
            get { return isBlack;  }
            set { isBlack = value; }
        }
        public bool IsFill
        {
            get { return isFill; }
            set { isFill = value; }
        }

        /// <summary>
        /// The canvas must not be null, because its event is subscribed here. IsBlack keeps its
        /// default false, so only IsFill tells an empty cell apart.
        /// </summary>
        public ChessObject(Canvas canvas)
        {
            IsFill = false;
            ImgContainer = canvas;
            ImgContainer.MouseLeftButtonUp += new MouseButtonEventHandler(ImgContainer_MouseLeftButtonUp);
        }

        void ImgContainer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ObjectClick != null)
                ObjectClick(this, e);
        }
    }
}
