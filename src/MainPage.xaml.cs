/*
 * Runs a two-player five-in-a-row game on a 15 by 15 grid of 40-pixel canvases, each wrapped in a
 * ChessObject that passes its clicks on. InitContainer builds or rebuilds the grid, picks each
 * cell's board-line picture through FindImg, and resets the move counter so black moves first. A
 * click on an empty cell paints the current player's stone, marks the cell filled, then asks
 * IsOver whether either color has five in a line. A win opens a dialog whose closing rebuilds the
 * board; otherwise the counter passes the turn to the other player. The arrayChessChild grid and
 * index are the state these methods share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace FiveInARow
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Move counter whose parity picks the stone color. The constructor's call to InitContainer
        /// overwrites this -1 with 1 before any click can arrive.
        /// </summary>
        public int index = -1;
        /// <summary>
        /// Indexed [row, column]: the first index sets the canvas Top and the second sets Left.
        /// </summary>
        public ChessObject[,] arrayChessChild = new ChessObject[15, 15];

        public MainPage()
        {
            InitializeComponent();
            InitContainer(); 
        }

        private void InitContainer()
        {
            // Starting at 1 makes the first move of every game black, because odd values mean
            // black in chess_ObjectClick.
            index = 1; 
            // Removes the previous game's canvases so that a rebuild after a win shows only the
            // fresh grid.
            LayoutRoot.Children.Clear();

            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    ChessObject chess = null;
                    Canvas canvas = new Canvas();

                    ImageBrush brush = new ImageBrush();
                    brush.ImageSource = new BitmapImage(FindImg(i, j));
                    canvas.Background = brush ;

                    canvas.Width = 40;
                    canvas.Height = 40;

                    // Each cell is 40 pixels, so cell (2, 3) lands at Left 120 and Top 80, and the
                    // whole board covers 600 by 600 pixels.
                    canvas.SetValue(Canvas.LeftProperty, Convert.ToDouble(j * 40));
                    canvas.SetValue(Canvas.TopProperty, Convert.ToDouble(i * 40));

                    chess = new ChessObject(canvas);

                    // All 225 cells share this one handler. The ChessObject arrives as the sender,
                    // which tells the handler which cell was clicked.
                    chess.ObjectClick += new RoutedEventHandler(chess_ObjectClick);

                    arrayChessChild[i, j] = chess;
                    LayoutRoot.Children.Add(arrayChessChild[i, j].ImgContainer);
                }
            }
        }

        private void chess_ObjectClick(object sender, RoutedEventArgs e)
        {
            // ChessObject raises ObjectClick with itself as the sender, so this check only drops
            // senders of any other type.
            if (!(sender is ChessObject))
                return;

            ChessObject currentChess = sender as ChessObject;

            // 棋子不能下了，跳出返回
            if (currentChess.IsFill)
                return;

            // 单数是黑棋，双数是白棋
            if (index % 2 == 1)
            {
                // A new brush replaces the grid-line picture with the stone picture. The cell
                // keeps no record of its old background, and only a rebuild brings it back.
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = new BitmapImage(new Uri("pngs/black.png", UriKind.Relative));
                currentChess.ImgContainer.Background = brush;
                // IsBlack only means something when IsFill is true, because an empty cell also
                // reads false.
                currentChess.IsBlack = true;
            }
            else
            {
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = new BitmapImage(new Uri("pngs/white.png", UriKind.Relative));
                currentChess.ImgContainer.Background = brush;
                currentChess.IsBlack = false;
            }
            // The cell must be marked filled before IsOver runs, because IsOver skips unfilled
            // cells and would not count the new stone.
            currentChess.IsFill = true;

            #region 比赛分出胜负了
            // IsOver rescans the whole board after each move. The white test calls it again on the
            // same unchanged board, so it gets the same answer. On a win index is left unchanged;
            // it only advances when IsOver returns -1.
            if (IsOver() == 1)
            {
                ChildWindow win = new ChildWindow();
                win.Content = "黑方获得比赛的胜利！";
                win.Title = "比赛结束";

                // Closing the result dialog is what starts a new game, through InitContainer.
                win.Closed += new EventHandler(childwindow_Closed);

                win.Show();
            }
            else if (IsOver() == 0)
            {

                ChildWindow win = new ChildWindow();
                win.Content = "白方获得比赛的胜利！";
                win.Title = "比赛结束";

                win.Closed += new EventHandler(childwindow_Closed);

                win.Show();
            }
            else index++;
            #endregion
        }

        private void childwindow_Closed(object sender, EventArgs e)
        {
            InitContainer(); 
        }

        /// <summary>
        /// Returns 1 if black has five in a row, 0 if white does, and -1 if neither. Every filled
        /// cell is treated as the start of a run, and only four directions are checked: down,
        /// down-right, right and down-left. Any line of five is found from its first stone in one
        /// of these directions, so the opposite directions are not needed. A run of six or more
        /// also wins, because it holds a run of five starting at its first stone.
        /// </summary>
        private int IsOver()
        {
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    // Empty cells cannot start a run. Skipping them also matters because IsBlack
                    // reads false on them.
                    if (arrayChessChild[i, j].IsFill)
                    {
                        int count;
                        int loop;

                        // The start cell's color picks which branch runs, so a run is only ever
                        // compared against its own first stone.
                        if (arrayChessChild[i, j].IsBlack)
                        {
                            // count already includes the start cell, so four more matching cells
                            // (loop 1 to 4) bring it to 5.
                            count = 1;
                            loop = 1;
                            #region 纵向判断
                            for (; loop < 5; loop++)
                            {
                                // Running off the board ends this direction without a win. For
                                // example, a vertical run starting at row 11 can reach at most row
                                // 14, so count stops at 4.
                                if (i + loop > 14)
                                {
                                    break;
                                }
                                // An empty cell or a stone of the other color ends the run in this
                                // direction. The scan then moves on to the next direction from the
                                // same start cell.
                                if (arrayChessChild[i + loop, j].IsBlack != true || arrayChessChild[i + loop, j].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j].IsFill == true && arrayChessChild[i + loop, j].IsBlack == true)
                                    count++;
                                // Example: black stones at rows 3 to 7 in column 2. Starting at
                                // (3, 2), count goes 2, 3, 4, 5 as loop goes 1 to 4, and the
                                // method returns 1 at loop 4.
                                if (count == 5)
                                    return 1;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 斜向判断
                            // Down-right diagonal. Both the row and the column must stay at or
                            // below 14.
                            for (; loop < 5; loop++)
                            {
                                if (i + loop > 14 || j + loop > 14)
                                {
                                    break;
                                }
                                if (arrayChessChild[i + loop, j + loop].IsBlack != true || arrayChessChild[i + loop, j + loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j + loop].IsFill == true && arrayChessChild[i + loop, j + loop].IsBlack == true)
                                    count++;
                                if (count == 5)
                                    return 1;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 横向判断
                            // Horizontal run toward higher column numbers. Only the column bound
                            // matters here.
                            for (; loop < 5; loop++)
                            {
                                if (j + loop > 14)
                                {
                                    break;
                                }
                                if (arrayChessChild[i, j + loop].IsBlack != true || arrayChessChild[i, j + loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i, j + loop].IsFill == true && arrayChessChild[i, j + loop].IsBlack == true)//横向判断
                                    count++;
                                if (count == 5)
                                    return 1;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 另一个斜向判断
                            // Down-left diagonal. The column shrinks, so the lower bound 0 is
                            // checked along with the row's upper bound.
                            for (; loop < 5; loop++)
                            {
                                if (i + loop > 14 || j - loop < 0)
                                {
                                    break;
                                }
                                if (arrayChessChild[i + loop, j - loop].IsBlack != true || arrayChessChild[i + loop, j - loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j - loop].IsFill == true && arrayChessChild[i + loop, j - loop].IsBlack == true)
                                    count++;
                                if (count == 5)
                                    return 1;
                            }
                            #endregion
                        }
                        else
                        {
                            // Mirrors the black branch with IsBlack false. The IsFill test is
                            // what keeps empty cells, which also read false, out of the count.
                            count = 1;
                            // From here on the four loops repeat the black checks in the same
                            // order, but they return 0 when a white run reaches five.
                            loop = 1;
                            #region 纵向判断
                            for (; loop < 5; loop++)
                            {
                                if (i + loop > 14)
                                {
                                    break;
                                }
                                if (arrayChessChild[i + loop, j].IsBlack != false || arrayChessChild[i + loop, j].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j].IsFill == true && arrayChessChild[i + loop, j].IsBlack == false)
                                    count++;
                                if (count == 5)
                                    return 0;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 斜向判断
                            for (; loop < 5; loop++)
                            {
                                if (i + loop > 14 || j + loop > 14)
                                {
                                    break;
                                }
                                if (arrayChessChild[i + loop, j + loop].IsBlack != false || arrayChessChild[i + loop, j + loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j + loop].IsFill == true && arrayChessChild[i + loop, j + loop].IsBlack == false)
                                    count++;
                                if (count == 5)
                                    return 0;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 横向判断
                            for (; loop < 5; loop++)
                            {
                                if (j + loop > 14)
                                {
                                    break;
                                }
                                if (arrayChessChild[i, j + loop].IsBlack != false || arrayChessChild[i, j + loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i, j + loop].IsFill == true && arrayChessChild[i, j + loop].IsBlack == false)//横向判断
                                    count++;
                                if (count == 5)
                                    return 0;
                            }
                            #endregion

                            count = 1;
                            loop = 1;
                            #region 另一个斜向判断
                            for (; loop < 5; loop++)
                            {
                                if (i + loop > 14 || j - loop < 0)
                                {
                                    break;
                                }
                                if (arrayChessChild[i + loop, j - loop].IsBlack != false || arrayChessChild[i + loop, j - loop].IsFill != true)
                                {
                                    count = 1;
                                    break;
                                }
                                if (arrayChessChild[i + loop, j - loop].IsFill == true && arrayChessChild[i + loop, j - loop].IsBlack == false)
                                    count++;
                                if (count == 5)
                                    return 0;
                            }
                            #endregion
                        }
                    }
                }
            }
            // No filled cell starts a run of five in any direction, including when the board is
            // empty.
            return -1;
        }

        public Uri FindImg(int i, int j)
        {
            Uri uri = null;
            // Corners are tested first because each corner also fits two edge conditions. For
            // example, (0, 0) would otherwise fall to the j == 0 test and get the left-edge
            // picture.
            if (i == 0 && j == 0)
                uri = new Uri("pngs/lefttop.png", UriKind.Relative);
            else if (i == 0 && j == 14)
                uri = new Uri("pngs/righttop.png", UriKind.Relative);
            else if (i == 14 && j == 0)
                uri = new Uri("pngs/leftbottom.png", UriKind.Relative);
            else if (i == 14 && j == 14)
                uri = new Uri("pngs/rightbottom.png", UriKind.Relative);

            else if (j == 0)
                uri = new Uri("pngs/left.png", UriKind.Relative);
            else if (i == 0)
                uri = new Uri("pngs/top.png", UriKind.Relative);
            else if (i == 14)
                uri = new Uri("pngs/bottom.png", UriKind.Relative);
            else if (j == 14)
                uri = new Uri("pngs/right.png", UriKind.Relative);
            else uri = new Uri("pngs/center.png", UriKind.Relative);

            // Every position falls into one branch, so the result is never null for indices 0 to
            // 14. Any other interior position gets center.png.
            return uri; 
        }
    }
}
