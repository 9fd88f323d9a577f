/*
 * Binding converter that turns a legend TextBlock into the label shown for its data item. It reads
 * the item from the TextBlock's Tag and walks up the visual tree to the ListBoxItem, its
 * ItemsControl and the enclosing Legend. It then returns the item's property named by
 * Legend.PlottedProperty.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using com.calmenex.syririo.client.Common.CustomChart.BaseWPFHelpers;
using System.Windows.Controls;
using System.Globalization;

namespace com.calmenex.syririo.client.Common.CustomChart.PieChart
{
    [ValueConversion(typeof(object), typeof(string))]
    public class LegendConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TextBlock textblock = ((TextBlock)value);

            object dataitem = textblock.Tag;
            DependencyObject container = Helpers.FindElementOfTypeUp((Visual)value, typeof(ListBoxItem));

            ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(container);
            Legend legend = (Legend)Helpers.FindElementOfTypeUp(itemsControl, typeof(Legend));


            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(dataitem);



            // If no property has that name, the collection indexer returns null and GetValue
            // throws.
            object labelobj = properties[legend.PlottedProperty].GetValue(dataitem);
            return labelobj;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back always throws.
            throw new NotImplementedException();
        }
    }

}
