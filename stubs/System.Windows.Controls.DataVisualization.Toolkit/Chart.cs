// Stand-in for the WPF Toolkit's Chart (System.Windows.Controls.DataVisualization.Charting): draws its
// ColumnSeries as grouped columns, one group per category in order of first appearance, with a value
// axis from 0 to the largest value, category labels below and a legend of the series titles.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Chart.Series holds only ColumnSeries in this stub, whereas the WPF Toolkit's Chart.Series is
    /// a Collection&lt;ISeries&gt; that also takes other series kinds.
    /// </summary>
    public class Chart : Control
    {
        private static readonly Brush[] Palette =
        {
            Brushes.SteelBlue, Brushes.IndianRed, Brushes.SeaGreen, Brushes.Goldenrod, Brushes.MediumPurple
        };

        private const double AxisWidth = 40, LabelHeight = 20, LegendWidth = 90, Gap = 8;

        private readonly ObservableCollection<ColumnSeries> series = new ObservableCollection<ColumnSeries>();

        public Collection<ColumnSeries> Series
        {
            get { return series; }
        }

        public Chart()
        {
            // This stub redraws only when the Series collection itself changes, so a later change
            // to a series' ItemsSource or to its items is not drawn until something else
            // invalidates the chart; in the WPF Toolkit, a series follows changes to its
            // ItemsSource.
            series.CollectionChanged += (sender, e) => InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Background ?? Brushes.White, null, new Rect(RenderSize));

            // category -> value of each series at that category
            List<string> categories = new List<string>();
            Dictionary<string, double[]> values = new Dictionary<string, double[]>();
            double max = 0;
            for (int s = 0; s < series.Count; s++)
            {
                if (series[s].ItemsSource == null)
                {
                    continue;
                }
                foreach (object item in series[s].ItemsSource)
                {
                    string category = Convert.ToString(Evaluate(series[s].IndependentValueBinding, item), CultureInfo.CurrentCulture);
                    double value = Convert.ToDouble(Evaluate(series[s].DependentValueBinding, item), CultureInfo.CurrentCulture);
                    if (!values.ContainsKey(category))
                    {
                        categories.Add(category);
                        values[category] = new double[series.Count];
                    }
                    values[category][s] = value;
                    max = Math.Max(max, value);
                }
            }

            Rect plot = new Rect(AxisWidth, Gap, Math.Max(0, ActualWidth - AxisWidth - LegendWidth - Gap),
                Math.Max(0, ActualHeight - LabelHeight - Gap));
            Pen axisPen = new Pen(Brushes.Gray, 1);
            Pen gridPen = new Pen(Brushes.LightGray, 1);
            double top = max > 0 ? Math.Ceiling(max) : 1;

            // value axis: five ticks from 0 to top
            for (int i = 0; i <= 4; i++)
            {
                double y = plot.Bottom - plot.Height * i / 4;
                dc.DrawLine(i == 0 ? axisPen : gridPen, new Point(plot.Left, y), new Point(plot.Right, y));
                FormattedText tick = Text((top * i / 4).ToString("0.##", CultureInfo.CurrentCulture));
                dc.DrawText(tick, new Point(plot.Left - tick.Width - 4, y - tick.Height / 2));
            }
            dc.DrawLine(axisPen, plot.TopLeft, plot.BottomLeft);

            if (categories.Count > 0 && series.Count > 0)
            {
                double group = plot.Width / categories.Count;
                double column = group * 0.8 / series.Count;
                for (int c = 0; c < categories.Count; c++)
                {
                    double left = plot.Left + group * c + group * 0.1;
                    for (int s = 0; s < series.Count; s++)
                    {
                        double height = plot.Height * values[categories[c]][s] / top;
                        dc.DrawRectangle(Palette[s % Palette.Length], null,
                            new Rect(left + column * s, plot.Bottom - height, column, height));
                    }
                    FormattedText label = Text(categories[c]);
                    dc.DrawText(label, new Point(plot.Left + group * c + (group - label.Width) / 2, plot.Bottom + 2));
                }
            }

            // legend
            for (int s = 0; s < series.Count; s++)
            {
                double y = Gap + s * 18;
                dc.DrawRectangle(Palette[s % Palette.Length], null, new Rect(plot.Right + Gap, y + 3, 10, 10));
                dc.DrawText(Text(Convert.ToString(series[s].Title, CultureInfo.CurrentCulture)), new Point(plot.Right + Gap + 14, y));
            }
        }

        private FormattedText Text(string text)
        {
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Foreground ?? Brushes.Black,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        // Applies a binding to one item the way WPF would, through a throwaway element whose
        // DataContext is the item.
        private static object Evaluate(Binding binding, object item)
        {
            if (binding == null)
            {
                return item;
            }
            BindingReader reader = new BindingReader { DataContext = item };
            BindingOperations.SetBinding(reader, BindingReader.ValueProperty, binding);
            return reader.GetValue(BindingReader.ValueProperty);
        }

        private class BindingReader : FrameworkElement
        {
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(BindingReader));
        }
    }
}
