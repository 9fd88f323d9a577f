using System.Windows.Media;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
    /// <summary>
    /// 选择pie分隔块（及其图例）的颜色
    /// </summary>
    public interface IColorSelector
    {
        /// <summary>
        /// item: the plotted data item; index: its position in the chart's data
        /// </summary>
        Brush SelectBrush(object item, int index);
    }
}
