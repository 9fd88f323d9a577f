/*
 * Plots a byte array as a red polyline with grid lines, axis labels and a mouse crosshair.
 * SetMyData and size changes both run SetGridSet, which derives the scale fields from the data and
 * canvas size, then Paint, which clears both panels and redraws data, labels and grid from those
 * fields. Xset doubles as a flag: it is zero when there are fewer than three samples, and the
 * painters and the mouse handler then skip the data-dependent parts. The mouse handlers share
 * isMouseDown and lastCur to swap the cursor panel between the crosshair and a drag rectangle.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace com.calmenex.syririo.client.UI.WaveForms
{
    /// <summary>
    /// Interaction logic for NumericChart.xaml
    /// </summary>
    public partial class NumericChart : UserControl
    {
        #region 数据定义

        /// <summary>
        /// Lower bounds in pixels for grid spacing; SetGridSet picks an x spacing just above
        /// minXgridset and always uses minYgridset for y.
        /// </summary>
        const double minXgridset = 60;
        const double minYgridset = 40;

        /// <summary>
        /// x方向上1个字节长度可显示的象素值
        /// </summary>
        private double Xset;

        /// <summary>
        /// y方向上１字节长度上显示的象素数
        /// </summary>
        private double Yset;

        /// <summary>
        /// x方向上两个网格线间的象素数
        /// </summary>
        private double Xgridset;

        /// <summary>
        /// y方向上两个网格线间的象素数
        /// </summary>
        private double Ygridset;

        /// <summary>
        /// 最小值
        /// </summary>
        private double min;

        /// <summary>
        /// 最大值
        /// </summary>
        private double max;

        /// <summary>
        /// x方向倍率
        /// </summary>
        private int Xmulti;

        /// <summary>
        /// Samples being plotted; null or fewer than three entries leaves the chart showing only
        /// the grid.
        /// </summary>
        private byte[] myData;
        #endregion

        public NumericChart()
        {
            InitializeComponent();

            ////x十字光标线
            Xcursor = new Path();
            Xcursor.Style = FindResource("Vertical") as Style;
            Xcursor.HorizontalAlignment = HorizontalAlignment.Left;
            Xcursor.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)21, (byte)140, (byte)183));
            Xcursor.StrokeThickness = 2;
            Xcursor.Margin = new Thickness(0, 0, 0, 0);

            ////y十字光标线
            Ycursor = new Path();
            Ycursor.Style = FindResource("Horizontal") as Style;
            Ycursor.VerticalAlignment = VerticalAlignment.Top;
            Ycursor.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)21, (byte)140, (byte)183));
            Ycursor.StrokeThickness = 2;
            Ycursor.Margin = new Thickness(0, 0, 0, 0);

            //选择区形状
            rect.StrokeThickness = 1;
            rect.HorizontalAlignment = HorizontalAlignment.Left;
            rect.VerticalAlignment = VerticalAlignment.Top;
            rect.Fill = System.Windows.Media.Brushes.Blue;



            // Runs the empty-data setup so the grid spacings hold their minimum values before any
            // data arrives.
            SetMyData(null);
        }
        /// <summary>
        /// Field initializers run before the constructor body, so rect already exists when the
        /// constructor configures it.
        /// </summary>
        Rectangle rect = new Rectangle();
        #region 画面生成

        private void myCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                SetGridSet();

                Paint();
            }
            catch { }
        }

        private void Paint()
        {
            // Both panels are cleared first so each repaint replaces the previous lines and labels
            // instead of adding to them.
            myCanvas.Children.Clear();
            myGrid.Children.Clear();

            PaintData();
            PaintLabel();
            PaintGrid();
        }

        private void PaintData()
        {
            //画数据线
            if (Xset == 0)
            {
                return;
            }

            PathFigure myPathFigure = new PathFigure();
            // Samples map to y as ActualHeight - (value - min) * Yset - 10; with height 220, min
            // 50, max 150 and Yset 2, the minimum lands at y 210 and the maximum at y 10, a
            // 10-pixel margin at each edge.
            myPathFigure.StartPoint = new System.Windows.Point(0, myCanvas.ActualHeight - (myData[0] - min) * Yset - 10);
            myPathFigure.IsClosed = false;

            for (int i = 1; i < myData.Length; i++)
            {
                LineSegment myLineSegment = new LineSegment();
                myLineSegment.Point = new System.Windows.Point(i * Xset, myCanvas.ActualHeight - (myData[i] - min) * Yset - 10);
                myPathFigure.Segments.Add(myLineSegment);
            }
            PathGeometry myPathGeometry = new PathGeometry();
            myPathGeometry.Figures.Add(myPathFigure);
            Path myPath = new Path();
            myPath.Stroke = Brushes.Red;
            myPath.Data = myPathGeometry;
            myCanvas.Children.Add(myPath);
        }

        private void PaintLabel()
        {
            //Yset为0时只写个min
            if (Xset == 0)
            {
                return;
            }

            // Flat data leaves Yset at zero, so the pixel-to-value conversion below can't be used
            // and only min is labeled.
            if (Yset == 0)
            {
                Label l0 = new Label();
                l0.Style = this.FindResource("TextVertical") as Style;
                l0.Content = min.ToString("F1");
                l0.Margin = new Thickness(0, 0, 0, 65);
                myGrid.Children.Add(l0);
            }
            else
            {
                for (double i = 0; i < myCanvas.ActualHeight; i += Ygridset)
                {
                    Label l0 = new Label();
                    l0.Style = this.FindResource("TextVertical") as Style;
                    // The label value inverts the plotting scale: with Yset 2 and min 50, the
                    // label 40 pixels up reads 70.0.
                    l0.Content = (i / Yset + min).ToString("F1");
                    l0.Margin = new Thickness(0, 0, 0, i + 65);
                    myGrid.Children.Add(l0);
                }
            }

            // One 1-based x label per grid column; with 61 samples and Xmulti 7 the loop runs 61 /
            // 7 + 1 = 9 times, labeling 1, 8, 15 ... 57.
            for (double i = 0; i < myData.Length / Xmulti + 1; i++)
            {
                Label l0 = new Label();
                l0.Style = this.FindResource("TextVertical") as Style;
                l0.Content = (i * Xmulti + 1).ToString();
                l0.HorizontalContentAlignment = HorizontalAlignment.Center;
                l0.Margin = new Thickness(i * Xgridset + 35, 0, 0, minYgridset);
                myGrid.Children.Add(l0);
            }
        }

        /// <summary>
        /// 画网格线
        /// </summary>
        private void PaintGrid()
        {
            //y方向
            for (double i = 0; i < myCanvas.ActualHeight; i += Ygridset)
            {
                Style mystyle = this.FindResource("Horizontal") as Style;
                Path yStub = new Path();
                yStub.Style = mystyle;
                yStub.Margin = new Thickness(0, 0, 0, i + 10);
                myCanvas.Children.Add(yStub);
            }

            //x方向
            for (double i = Xgridset; i < myCanvas.ActualWidth; i += Xgridset)
            {
                Style mystyle = this.FindResource("Vertical") as Style;
                Path xpath = new Path();
                xpath.Style = mystyle;
                xpath.Margin = new Thickness(i, 0, 0, 0);
                myCanvas.Children.Add(xpath);
            }
        }
        #endregion

        #region 变量设定

        /// <summary>
        /// 设定表示网格间距的值
        /// </summary>
        private void SetGridSet()
        {
            // Fewer than three samples zeroes the scale and uses the minimum spacings; Xset 0 then
            // makes PaintData, PaintLabel and the mouse handler skip the data.
            if (myData == null || myData.Length < 3)
            {
                Xset = 0;
                Yset = 0;
                min = 0;
                max = 0;

                Xgridset = minXgridset;
                Ygridset = minYgridset;

                return;
            }

            min = myData.Min();
            max = myData.Max();

            //象素数差为1的时候Xvale的差
            Xset = (myCanvas.ActualWidth - 10) / (myData.Length - 1);
            //象素数差为1的时候Yvale的差
            double Yval = max - min;
            // Pixels per value unit over the height less 20; flat data (max equals min) keeps Yset
            // at zero instead of dividing by zero.
            Yset = Yval == 0 ? Yval : (myCanvas.ActualHeight - 20) / Yval;

            // Samples per x grid column, the truncated ratio plus one so Xgridset always exceeds
            // minXgridset: Xset 10 gives 60 / 10 = 6, Xmulti 7 and Xgridset 70.
            Xmulti = (int)(minXgridset / Xset) + 1;

            Xgridset = Xmulti * Xset;
            Ygridset = minYgridset;
        }

        /// <summary>
        /// 传入的信号数据
        /// </summary>
        /// <param name="dat"></param>
        public void SetMyData(byte[] dat)
        {
            try
            {
                myData = dat;
                SetGridSet();
                Paint();
            }
            catch { }
        }
        #endregion

        #region 光标

        Path Xcursor;
        Path Ycursor;

        bool isMouseDown;
        Point lastCur;

        /// <summary>
        /// 鼠标移动事件，确定两条光标线的坐标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point pos = e.GetPosition(e.Source as FrameworkElement);

            // While the button is held only the rectangle is resized; its top-left stays at the
            // press point set in MouseLeftButtonDown.
            if (isMouseDown)
            {
                rect.Width = Math.Abs(lastCur.X - pos.X);
                rect.Height = Math.Abs(lastCur.Y - pos.Y);

            }
            else
            {
                Thickness myLabelMargin = myLabel.Margin;
                Thickness myXMargin = Xcursor.Margin;
                Thickness myYMargin = Ycursor.Margin;

                // Without data the crosshair just follows the pointer and no value label is shown.
                if (Xset == 0)
                {
                    myXMargin.Left = pos.X;
                    Xcursor.Margin = myXMargin;
                    myYMargin.Top = pos.Y;
                    Ycursor.Margin = myYMargin;
                    return;
                }

                try
                {
                    // Xmulti / Xgridset equals 1 / Xset, so pts is the fractional sample index
                    // under the pointer.
                    double pts = pos.X * Xmulti / Xgridset;
                    // Linear interpolation between neighboring samples: pts 2.5 with samples 100
                    // and 120 gives 110, shown as X=3.5 because the label is 1-based.
                    double Yvalue = (myData[(int)pts + 1] - myData[(int)pts]) * (pts - (int)pts) + myData[(int)pts];

                    // Places the label 70 pixels right of the pointer, but no further right than
                    // 100 pixels before the canvas edge, and clamps its top at 0.
                    myLabelMargin.Left = pos.X + 70 > myCanvas.ActualWidth - 100 ? myCanvas.ActualWidth - 100 : pos.X + 70;
                    myLabelMargin.Top = myCanvas.ActualHeight - (Yvalue - min) * Yset + 20 < 0 ? 0 : myCanvas.ActualHeight - (Yvalue - min) * Yset + 20;
                    myLabel.Margin = myLabelMargin;

                    myLabel.Content = string.Format("X={0:F1},Y={1:F1}", pts + 1, Yvalue);

                    myXMargin.Left = pos.X;
                    Xcursor.Margin = myXMargin;

                    // Uses the PaintData mapping, so the horizontal line sits on the plotted curve
                    // rather than at the pointer.
                    myYMargin.Top = myCanvas.ActualHeight - (Yvalue - min) * Yset - 10;
                    Ycursor.Margin = myYMargin;
                }
                catch { }
            }


        }

        /// <summary>
        /// 鼠标移动到panel上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            myLabel.Content = string.Empty;

            isMouseDown = false;

            try
            {
                // The catch absorbs the exception Add raises when a path is already attached to a
                // panel.
                cursor.Children.Add(Xcursor);
                cursor.Children.Add(Ycursor);
            }
            catch { }
        }

        /// <summary>
        /// 鼠标离开panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            myLabel.Content = string.Empty;

            isMouseDown = false;

            cursor.Children.Clear();
        }

        private void myCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Marking the event handled stops it from routing further up the element tree.
            e.Handled = true;

            Console.WriteLine("mouse donw");

            Point pos = e.GetPosition(e.Source as FrameworkElement);
            lastCur = pos;
            Thickness myMargin = rect.Margin;
            myMargin.Left = pos.X;
            myMargin.Top = pos.Y;
            isMouseDown = true;
            rect.Margin = myMargin;

            // The crosshair is swapped for the selection rectangle; MouseLeftButtonUp swaps them
            // back.
            cursor.Children.Clear();
            cursor.Children.Add(rect);

        }

        private void myCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            Console.WriteLine("mouse up");

            isMouseDown = false;

            cursor.Children.Clear();
            cursor.Children.Add(Xcursor);
            cursor.Children.Add(Ycursor);
        }
        #endregion

    }
}
