/*
 * Supplies pie-slice brushes from a palette array held in a dependency property, which lets it be
 * set from XAML or a binding. Cycling through the array by index colours any number of slices from
 * a short palette.
 */
using System.Windows;
using System.Windows.Media;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
	/// <summary>
	/// 指定pie分隔块的颜色
	/// </summary>
    public class IndexedColourSelector : DependencyObject, IColorSelector
    {

        public static readonly DependencyProperty BrushesProperty = DependencyProperty.Register("BrushesProperty", typeof(Brush[]), typeof(IndexedColourSelector),
            new UIPropertyMetadata(null));
		/// <summary>
		/// 存储分隔颜色集合
		/// </summary>
        public Brush[] Brushes
        {
            get { return (Brush[])GetValue(BrushesProperty); }
            set { SetValue(BrushesProperty, value); }
        }

        #region IColorSelector Members
		/// <summary>
		/// 取得分隔颜色
		/// </summary>
		/// <param name="item">keyname</param>
		/// <param name="index">颜色colorIndex</param>
        public Brush SelectBrush(object item, int index)
        {
            // An unset or empty palette falls back to black, which also avoids a modulo by zero
            // below.
            if (Brushes == null || Brushes.Length == 0)
            {
                return System.Windows.Media.Brushes.Black;
            }
            // The index wraps around the palette: with three brushes, index 4 picks Brushes[1].
            return Brushes[index % Brushes.Length];
        }

        #endregion
    }
}
