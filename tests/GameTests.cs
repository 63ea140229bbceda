using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Xunit;

namespace FiveInARow.Tests
{
    /// <summary>
    /// Each test starts App as the stand-in's plug-in does and plays it with clicks at points of
    /// the page. The stand-in keeps the current app in static state, so these tests run one by one.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// The dialog's Content must equal one of these exactly.
        /// </summary>
        private const string BlackWins = "黑方获得比赛的胜利！";
        private const string WhiteWins = "白方获得比赛的胜利！";

        private readonly Plugin plugin = Plugin.Start<App>();

        private MainPage Page
        {
            get { return (MainPage)plugin.Application.RootVisual; }
        }

        /// <summary>
        /// Clicks the middle of each cell in turn; a move is "row,column".
        /// </summary>
        private void Play(string moves)
        {
            foreach (string move in moves.Split(' '))
            {
                string[] cell = move.Split(',');
                // Cells are 40 pixels square from the page's top-left, and the column gives x:
                // move 2,3 clicks x = 3*40+20 = 140, y = 2*40+20 = 100, the middle of that cell.
                plugin.Click(int.Parse(cell[1]) * 40 + 20, int.Parse(cell[0]) * 40 + 20);
            }
        }

        private string Shows(int row, int column)
        {
            // Throws if the cell's brush holds something other than a BitmapImage.
            return ((BitmapImage)Page.arrayChessChild[row, column].ImgContainer.Background.ImageSource).UriSource.OriginalString;
        }

        [Fact]
        public void StartLoadsTheBoardOfTilesByPosition()
        {
            Canvas layoutRoot = (Canvas)Page.Content;
            Assert.Equal(225, layoutRoot.Children.Count);
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    Canvas cell = (Canvas)layoutRoot.Children[i * 15 + j];
                    // Row i, column j is child i*15+j at Left j*40 and Top i*40; boxed values are
                    // compared, so Left and Top must have been set as doubles.
                    Assert.Equal(new object[] { j * 40.0, i * 40.0, 40.0, 40.0 }, new object[] { cell.GetValue(Canvas.LeftProperty), cell.GetValue(Canvas.TopProperty), cell.Width, cell.Height });
                }
            }
            Assert.Equal(
                new[] { "pngs/lefttop.png", "pngs/righttop.png", "pngs/leftbottom.png", "pngs/rightbottom.png", "pngs/left.png", "pngs/top.png", "pngs/bottom.png", "pngs/right.png", "pngs/center.png" },
                new[] { Shows(0, 0), Shows(0, 14), Shows(14, 0), Shows(14, 14), Shows(7, 0), Shows(0, 7), Shows(14, 7), Shows(7, 14), Shows(7, 7) });
        }

        [Fact]
        public void ClicksPlaceBlackThenWhiteAndAFilledCellIgnoresThem()
        {
            Play("2,3 2,3");
            Assert.Equal(2, Page.index);
            // After the repeated click on 2,3, this click must still show white.
            Play("2,4");
            Assert.Equal(new[] { "pngs/black.png", "pngs/white.png" }, new[] { Shows(2, 3), Shows(2, 4) });
        }

        /// <summary>
        /// The wins cover a column, a row and both diagonals. In the case that ends with 6,3, black
        /// has six stones in row 6 (columns 1 to 6), which also counts. The cases with no winner
        /// leave white four in row 3, and black's row 5 broken by white at 5,3.
        /// </summary>
        [Theory]
        [InlineData("0,0 0,5 1,0 1,5 2,0 2,5 3,0 3,5 4,0", BlackWins)]
        [InlineData("7,10 9,0 7,11 9,1 7,12 9,2 7,13 9,3 7,14", BlackWins)]
        [InlineData("10,10 0,0 11,11 0,1 12,12 0,2 13,13 0,3 14,14", BlackWins)]
        [InlineData("10,4 0,0 11,3 0,1 12,2 0,2 13,1 0,3 14,0", BlackWins)]
        [InlineData("6,1 0,0 6,2 0,2 6,4 0,4 6,5 0,6 6,6 0,8 6,3", BlackWins)]
        [InlineData("0,0 10,14 0,2 11,14 0,4 12,14 0,6 13,14 0,8 14,14", WhiteWins)]
        [InlineData("0,0 14,0 0,2 14,1 0,4 14,2 0,6 14,3 0,8 14,4", WhiteWins)]
        [InlineData("14,0 0,0 14,2 1,1 14,4 2,2 14,6 3,3 14,8 4,4", WhiteWins)]
        [InlineData("14,0 0,14 14,2 1,13 14,4 2,12 14,6 3,11 14,8 4,10", WhiteWins)]
        [InlineData("0,0 3,3 0,2 3,4 0,4 3,5 0,6 3,6", null)]
        [InlineData("5,0 0,0 5,1 5,3 5,2 0,2 5,4 0,4 5,5", null)]
        public void FiveInARowShowsTheWinnersDialog(string moves, string winner)
        {
            Play(moves);
            // With no winner, no dialog may be open.
            Assert.Equal(winner, plugin.Dialog == null ? null : plugin.Dialog.Content);
            if (winner != null)
                Assert.Equal("比赛结束", plugin.Dialog.Title);
        }

        [Fact]
        public void ClosingTheDialogStartsANewGameWithBlackToMove()
        {
            Play("0,0 0,5 1,0 1,5 2,0 2,5 3,0 3,5 4,0");
            // CloseDialog runs Close through the plug-in's Run, so the Closed handlers and what
            // they queue on the dispatcher finish before these checks.
            plugin.CloseDialog();
            Assert.Null(plugin.Dialog);
            Assert.DoesNotContain(Page.arrayChessChild.Cast<ChessObject>(), chess => chess.IsFill);
            // 0,5 was white's first cell in the game just played; now it must show black.
            Play("0,5");
            Assert.Equal("pngs/black.png", Shows(0, 5));
        }

        [Fact]
        public void AnErrorInAClickIsHandledAndReportedToThePage()
        {
            // The extra handler throws during the click; Run passes the exception to
            // UnhandledException, and Play throws unless App's handler sets Handled.
            Page.arrayChessChild[0, 0].ObjectClick += delegate { throw new InvalidOperationException("a \"bad\" move"); };
            StringWriter console = new StringWriter();
            TextWriter error = Console.Error;
            // HtmlWindow.Eval writes its script to standard error, so this captures what App
            // reports; the finally restores the writer even if a click throws.
            Console.SetError(console);
            try
            {
                Play("0,0 0,1");
            }
            finally
            {
                Console.SetError(error);
            }
            // The double quotes in the message must appear as single quotes in the script.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'bad' move", console.ToString());
            // White at 0,1 shows that the failed click still used black's turn.
            Assert.Equal("pngs/white.png", Shows(0, 1));
        }

        [Fact]
        public void EveryImageShownIsInTheBuildOutput()
        {
            // n runs from 0 to 224, with row n/15 and column n%15: n = 22 gives row 1, column 7.
            string[] start = Enumerable.Range(0, 225).Select(n => Shows(n / 15, n % 15)).ToArray();
            Play("7,7 7,8");
            // The URIs are relative, so each is resolved against the test's output directory.
            foreach (string uri in start.Concat(new[] { Shows(7, 7), Shows(7, 8) }))
                Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, uri)), uri);
        }
    }
}
