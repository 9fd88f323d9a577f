// Stand-in for the WPF Toolkit's ColumnSeries (System.Windows.Controls.DataVisualization.Charting):
// one series of columns, read from ItemsSource through the two value bindings.
using System.Collections;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class ColumnSeries
    {
        /// <summary>The items, one column each. Set before the series is added to a Chart.</summary>
        public IEnumerable ItemsSource { get; set; }

        /// <summary>Shown in the chart's legend.</summary>
        public object Title { get; set; }

        /// <summary>Reads the category (x) of an item; without it the item itself.</summary>
        public Binding IndependentValueBinding { get; set; }

        /// <summary>Reads the height (y, a number) of an item; without it the item itself.</summary>
        public Binding DependentValueBinding { get; set; }
    }
}
