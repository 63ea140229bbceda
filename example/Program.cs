// Does the browser page's part: starts FiveInARow in the Silverlight stand-in and passes it the
// lines typed on standard input. "X Y" clicks at that point of the page and prints the image that
// the element under it now shows; "close" closes the open dialog.
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace FiveInARow.Example
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Plugin plugin = Plugin.Start<App>();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                double x, y;
                if (words.Length == 1 && words[0] == "close")
                {
                    plugin.CloseDialog();
                }
                else if (words.Length == 2 && double.TryParse(words[0], out x) && double.TryParse(words[1], out y))
                {
                    Canvas cell = plugin.Click(x, y) as Canvas;
                    Console.WriteLine("{0} {1} {2}", words[0], words[1], cell == null ? "nothing" : ((BitmapImage)cell.Background.ImageSource).UriSource);
                    if (cell != null && plugin.Dialog != null)
                        Console.WriteLine("{0}: {1}", plugin.Dialog.Title, plugin.Dialog.Content);
                }
                else
                {
                    Console.WriteLine("type X Y to click at that point, or close");
                }
            }
            plugin.Unload();
        }
    }
}
