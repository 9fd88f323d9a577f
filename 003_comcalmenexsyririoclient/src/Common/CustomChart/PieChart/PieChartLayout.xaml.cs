/*
 * Draws a pie on plotCanvas from the collection in DataContext. Each item gets a slice sized by
 * its share of the sum of the values of the property the legend names. The whole pie is rebuilt
 * whenever the DataContext or the canvas size changes, so no slice survives between draws. Slices
 * run clockwise from the top in the order of the collection's default view. Each item's position
 * in that order goes to the legend's color selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
    /// <summary>
    /// 饼图：DataContext 的各数据项按图例的 PlottedProperty 分块，颜色取自图例的 ColorSelector
    /// </summary>
    public partial class PieChartLayout : UserControl
    {
        public PieChartLayout()
        {
            InitializeComponent();
            DataContextChanged += PieChartLayout_DataContextChanged;
        }

        private void PieChartLayout_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ConstructPiePieces();
        }

        /// <summary>
        /// Radius and centre come from the canvas's actual size, so the pie has to be redrawn after
        /// it changes.
        /// </summary>
        private void plotCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ConstructPiePieces();
        }

        /// <summary>
        /// 重画分隔块：从正上方顺时针，按数据项在默认视图中的顺序（与图例着色所用的序号一致）
        /// </summary>
        private void ConstructPiePieces()
        {
            // Clearing first means a null or non-enumerable DataContext leaves an empty canvas.
            plotCanvas.Children.Clear();
            IEnumerable items = DataContext as IEnumerable;
            if (items == null)
            {
                return;
            }

            List<object> dataItems = new List<object>();
            List<double> values = new List<double>();
            double total = 0;
            // The default view is read rather than items, so sorting or filtering that view
            // changes slice order and which items appear.
            foreach (object item in CollectionViewSource.GetDefaultView(items))
            {
                // Throws when PlottedProperty names no property of the item or its value can't
                // convert to double; a null value counts as 0.
                double value = Convert.ToDouble(TypeDescriptor.GetProperties(item)[legend.PlottedProperty].GetValue(item));
                dataItems.Add(item);
                values.Add(value);
                total += value;
            }

            double radius = Math.Min(plotCanvas.ActualWidth, plotCanvas.ActualHeight) / 2;
            // Nothing is drawn when the values sum to zero or less, or before layout has given the
            // canvas a size.
            if (total <= 0 || radius <= 0)
            {
                return;
            }
            Point center = new Point(plotCanvas.ActualWidth / 2, plotCanvas.ActualHeight / 2);

            double startAngle = 0;
            for (int i = 0; i < dataItems.Count; i++)
            {
                double sweep = values[i] / total * 360;
                Shape piece;
                // An item holding the whole total sweeps 360, where the arc's start and end points
                // coincide, so a full circle is drawn instead; e.g. values 5 and 0 give sweeps 360
                // and 0.
                if (sweep >= 360)
                {
                    piece = new Ellipse { Width = radius * 2, Height = radius * 2 };
                    Canvas.SetLeft(piece, center.X - radius);
                    Canvas.SetTop(piece, center.Y - radius);
                }
                else if (sweep > 0)
                {
                    PathFigure figure = new PathFigure { StartPoint = center, IsClosed = true };
                    figure.Segments.Add(new LineSegment(PointOnCircle(center, radius, startAngle), true));
                    // The large-arc flag makes sweeps over 180 take the long way round; e.g.
                    // values 3 and 1 give 270 and 90.
                    figure.Segments.Add(new ArcSegment(PointOnCircle(center, radius, startAngle + sweep), new Size(radius, radius),
                        0, sweep > 180, SweepDirection.Clockwise, true));
                    PathGeometry geometry = new PathGeometry();
                    geometry.Figures.Add(figure);
                    piece = new Path { Data = geometry };
                }
                else
                {
                    // A zero or negative value gets no slice and doesn't advance the start angle,
                    // but keeps its index for coloring.
                    continue;
                }
                piece.Fill = legend.ColorSelector.SelectBrush(dataItems[i], i);
                piece.Stroke = Brushes.White;
                piece.StrokeThickness = 1;
                plotCanvas.Children.Add(piece);
                startAngle += sweep;
            }
        }

        private static Point PointOnCircle(Point center, double radius, double angle)
        {
            double rad = angle * Math.PI / 180;
            // Angles run clockwise from straight up because screen y grows downward: 0 gives the
            // top point, 90 the right-hand one.
            return new Point(center.X + radius * Math.Sin(rad), center.Y - radius * Math.Cos(rad));
        }
    }
}
