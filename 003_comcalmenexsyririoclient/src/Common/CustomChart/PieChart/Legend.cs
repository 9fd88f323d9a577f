/*
 * Holds the two settings a pie chart legend shares with its chart, as dependency properties that
 * default to null: what picks each item's brush, and which property of the items is plotted.
 */
using System.Windows;
using System.Windows.Controls;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
    /// <summary>
    /// 饼图图例：内容中的列表项由 ColourConverter 按 ColorSelector 着色，
    /// 由 LegendConverter 显示 PlottedProperty 的值
    /// </summary>
    public class Legend : ContentControl
    {
        /// <summary>
        /// The pie chart calls SelectBrush on this for every slice it draws, so it must be set
        /// before any positive value is plotted.
        /// </summary>
        public static readonly DependencyProperty ColorSelectorProperty = DependencyProperty.Register("ColorSelector",
            typeof(IColorSelector), typeof(Legend), new PropertyMetadata(null));

        /// <summary>
        /// Names a property of each data item, looked up through TypeDescriptor, whose value the
        /// chart converts to double.
        /// </summary>
        public static readonly DependencyProperty PlottedPropertyProperty = DependencyProperty.Register("PlottedProperty",
            typeof(string), typeof(Legend), new PropertyMetadata(null));

        public IColorSelector ColorSelector
        {
            get { return (IColorSelector)GetValue(ColorSelectorProperty); }
            set { SetValue(ColorSelectorProperty, value); }
        }

        /// <summary>
        /// 绘图的数据项属性名
        /// </summary>
        public string PlottedProperty
        {
            get { return (string)GetValue(PlottedPropertyProperty); }
            set { SetValue(PlottedPropertyProperty, value); }
        }
    }
}
