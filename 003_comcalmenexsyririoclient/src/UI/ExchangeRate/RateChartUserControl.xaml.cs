/*
 * Draws a single line chart of float values keyed by date strings onto a canvas, with value labels
 * down one side, date labels along the bottom and a background grid. Assigning myDictionary drives
 * everything: the keys are copied into an array, and SetGridSet works out the scale and spacing
 * fields from the canvas size and the value range. The canvas and label grid are then cleared, and
 * PaintData, PaintLabel and PaintGrid redraw in that order, all reading those shared fields. A
 * dictionary with fewer than two entries drops the stored data but does not clear the canvas.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

namespace com.calmenex.syririo.client.UI.ExchangeRate
{
    /// <summary>
    /// RateChartUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class RateChartUserControl : UserControl
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
        private TextBlock txtBlock = new TextBlock();

        /// <summary>
        /// Smallest pixel spacing between vertical grid lines (and so between date labels) and
        /// between horizontal grid lines.
        /// </summary>
        private const double minXgridset = 100;
        private const double minYgridset = 40;

        private string[] myDate;
        private Dictionary<string, float> myDic;
        /// <summary>
        /// Xset is the horizontal pixel step between consecutive points; Yset is pixels per unit of
        /// value, or 0 when every value is equal.
        /// </summary>
        private double Xset;
        private double Yset;

        /// <summary>
        /// Xgridset is always Xmulti times Xset, so vertical grid lines fall on data points.
        /// </summary>
        private double Xgridset;
        private double Ygridset;

        private double min;
        private double max;
        /// <summary>
        /// Number of data points per vertical grid step; only every Xmulti-th date gets a label.
        /// </summary>
        private int Xmulti;

        public RateChartUserControl()
        {
            InitializeComponent();
        }

        public Dictionary<string, float> myDictionary
        {
            get { return myDic; }
            set
            {
                myDic = value;

                if (value != null && value.Count > 1)
                {
                    // Keys are copied in the dictionary's enumeration order, which becomes the
                    // left-to-right order of the points, index i being drawn at x = i * Xset.
                    myDate = new string[myDic.Keys.Count];

                    int i = 0;

                    foreach (string s in myDic.Keys)
                    {
                        myDate[i] = s;
                        i++;
                    }

                    // SetGridSet must run first because all three paint methods read the scale
                    // fields it sets.
                    SetGridSet();
                    myCanvas.Children.Clear();
                    myGrid.Children.Clear();
                    lastDate.Text = string.Empty;

                    PaintData();
                    PaintLabel();
                    PaintGrid();
                }
                else
                {
                    myDic = null;
                    myDate = null;
                }
            }
        }

        private void Paint()
        {
            myCanvas.Children.Clear();
            myGrid.Children.Clear();
            lastDate.Text = string.Empty;

            PaintData();
            PaintLabel();
            PaintGrid();
        }

        private void PaintData()
        {
            if (Xset == 0)
            {
                return;
            }

            PathFigure myFigure = new PathFigure();
            // Maps min to CanvasHeight - 10 and max to 10, since Yset = (CanvasHeight - 20) / (max
            // - min), leaving a 10-pixel margin top and bottom; with Yset 0 every point sits on
            // the bottom line.
            myFigure.StartPoint = new Point(0, CanvasHeight - (myDic[myDate[0]] - min) * Yset - 10);
            myFigure.IsClosed = false;

            for (int i = 1; i < myDate.Length; i++)
            {
                LineSegment lineSegment = new LineSegment();
                // The last point lands at (n - 1) * Xset = CanvasWidth - 10.
                lineSegment.Point = new Point((i) * Xset, CanvasHeight - (myDic[myDate[i]] - min) * Yset - 10);
                myFigure.Segments.Add(lineSegment);
            }

            PathGeometry myPathGeometry = new PathGeometry();
            myPathGeometry.Figures.Add(myFigure);

            Path myPath = new Path();

            myPath.Stroke = Brushes.Red;
            myPath.Data = myPathGeometry;

            myCanvas.Children.Add(myPath);
        }

        private void PaintLabel()
        {
            if (Xset == 0)
            {
                return;
            }

            // A flat series has no value range, so only its single value is labelled, at the
            // bottom.
            if (Yset == 0)
            {
                Label minLable = new Label();
                minLable.Style = this.FindResource("TextVertical") as Style;
                minLable.Content = min.ToString("F4");
                minLable.Margin = new Thickness(790, 0, 0, 17.5);
                myGrid.Children.Add(minLable);
            }
            else
            {
                for (double i = 0; i < CanvasHeight; i = i + Ygridset)
                {
                    Label label = new Label();
                    label.Style = this.FindResource("TextVertical") as Style;
                    // Inverts the y mapping: with height 138.888888, min 6.5, max 6.6 and i = 40,
                    // the label reads 6.5 + 40 * 0.1 / 118.888888, shown as 6.5336.
                    label.Content = (min + i * (max - min) / (CanvasHeight - 20)).ToString("F4");
                    label.Margin = new Thickness(790, 0, 0, i + 17.5);
                    myGrid.Children.Add(label);
                }
            }

            // One date per Xmulti points; when the count divides evenly the loop stops at iDate -
            // 1 to stay in range, otherwise one extra label covers the remainder. Example: 30
            // dates with Xmulti 5 label indices 0 to 25, while 31 dates label 0 to 30.
            int iDate = myDate.Length / Xmulti;
            int iMod = myDate.Length % Xmulti;


            for (double i = 0; i <= (iMod == 0 ? iDate - 1.0 : iDate); i++)
            {
                Label label = new Label();
                label.Style = this.FindResource("TextVertical") as Style;
                label.Content = myDate[(int)(i * Xmulti)];
                label.HorizontalContentAlignment = HorizontalAlignment.Center;
                label.Margin = new Thickness(i * Xgridset + 15, 0, 0, 0);
                myGrid.Children.Add(label);
            }

            // The final date is shown separately, since it usually falls between label steps.
            lastDate.Text = myDate.Last();
        }

        private void PaintGrid()
        {
            // Horizontal lines start 10 pixels up, matching the bottom margin used in PaintData.
            for (double i = 0; i < CanvasHeight; i = i + Ygridset)
            {
                Style style = this.FindResource("Horizontal") as Style;
                Path path = new Path();
                path.Style = style;
                path.Margin = new Thickness(0, 0, 0, i + 10);
                myCanvas.Children.Add(path);
            }

            // Starts one step in, so no vertical line is drawn at the left edge.
            for (double i = Xgridset; i < CanvasWidth; i = i + Xgridset)
            {
                Style style = this.FindResource("Vertical") as Style;
                Path path = new Path();
                path.Style = style;
                path.Margin = new Thickness(i, 0, 0, 0);
                myCanvas.Children.Add(path);
            }
        }

        private void SetGridSet()
        {
            if (myDate == null || myDate.Length < 2)
            {
                Xset = 0;
                Yset = 0;

                min = 0;
                max = 0;

                Xgridset = minXgridset;
                Ygridset = minYgridset;
                return;
            }

            min = myDic.Values.Min();
            max = myDic.Values.Max();

            // Example: width 730 and 30 dates give Xset = 720 / 29 ≈ 24.83.
            Xset = (CanvasWidth - 10) / (myDate.Length - 1);

            double temp = max - min;
            Yset = temp == 0 ? temp : (CanvasHeight - 20) / temp;

            // Continuing the example, Xmulti = (int)(100 / 24.83) + 1 = 5 and Xgridset ≈ 124.1,
            // the smallest whole number of point steps strictly wider than 100 pixels; when Xset
            // exceeds 100, Xmulti is 1.
            Xmulti = (int)(minXgridset / Xset) + 1;
            Xgridset = Xmulti * Xset;
            Ygridset = minYgridset;
        }

        private double CanvasHeight
        {
            // Fixed fallbacks apply before layout, while the actual size is still 0.
            get { return myCanvas.ActualHeight > 0 ? myCanvas.ActualHeight : 138.888888; }
        }

        private double CanvasWidth
        {
            get { return myCanvas.ActualWidth > 0 ? myCanvas.ActualWidth : 730; }
        }
    }
}
