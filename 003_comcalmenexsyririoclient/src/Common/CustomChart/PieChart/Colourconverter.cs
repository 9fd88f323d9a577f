/*
 * Converts a legend entry element into the brush it is painted with. From the element it climbs to
 * the enclosing ListBoxItem, then to that item's items control and the Legend around it. It finds
 * the element's Tag in the default collection view of the items control's DataContext. The
 * legend's colour selector then gives the brush for that position.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using com.calmenex.syririo.client.Common.CustomChart.BaseWPFHelpers;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
	/// <summary>
	/// colourconverter converts the radial gradient stops into colours (as defined by the
	/// colorstopcolorselector for determining palette colors)
	/// </summary>
	[ValueConversion(typeof(object), typeof(Brush))]
	public class ColourConverter : IValueConverter
	{
		#region IValueConverter Members
		/// <summary>
		/// based on index and 切片key，paint legends
		/// </summary>
		public object Convert(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			FrameworkElement fE = (FrameworkElement)value;

			object tag = fE.Tag;

			DependencyObject wanted = Helpers.FindElementOfTypeUp(
			   fE, typeof(ListBoxItem)) as DependencyObject;

			ItemsControl cL = ItemsControl.ItemsControlFromItemContainer(wanted);
			Legend l = (Legend)Helpers.FindElementOfTypeUp(
				cL, typeof(Legend));

			System.Windows.Data.CollectionView cList = (System.Windows.Data.CollectionView)CollectionViewSource.GetDefaultView(cL.DataContext);
			// IndexOf returns -1 when the tag is not in the view, and that value is passed on to
			// the selector as it is.
			int ix = cList.IndexOf(tag);

			if (l.ColorSelector != null)
				return l.ColorSelector.SelectBrush(tag, ix);


			//如果不存在，返回黑色
			return System.Windows.Media.Brushes.Black;
		}

		public object ConvertBack(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture)
		{
			// Only one-way conversion is supported, so converting back always throws.
			throw new NotImplementedException();
		}
		#endregion
	}
}
