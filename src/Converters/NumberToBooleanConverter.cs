/*
 * Turns a bound number into true when it is greater than zero.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace ZENROVIK.Converters
{
    public class NumberToBooleanConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToInt32 maps null to 0, so null gives false, and negative values also give
            // false.
            return System.Convert.ToInt32(value) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
