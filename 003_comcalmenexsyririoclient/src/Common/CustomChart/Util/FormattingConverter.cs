/*
 * WPF value converter that renders a bound value as text. When the ConverterParameter is a
 * composite format string, the value is formatted with the binding's culture; for example,
 * "{0:N2}" turns 1234.5 into "1,234.50" under en-US.
 */
using System;
using System.Windows.Data;

namespace com.calmenex.syririo.client.Common.CustomChart.Util
{
    #region FormattingConverter
    [ValueConversion(typeof(object), typeof(string))]
    public class FormattingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string format = parameter as string;
            if (format != null)
            {
                return String.Format(culture, format, value);
            }

            // With no string parameter, the value's own ToString is used, so a null value throws
            // here.
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only.
            throw new NotSupportedException();
        }
    }
    #endregion
}
