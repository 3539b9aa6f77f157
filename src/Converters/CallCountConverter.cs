/*
 * Converts a bound call count to the number shown, raising zero to one and mapping a null value to
 * zero.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    class CallCountConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                short count = System.Convert.ToInt16(value);
                // For example 0 gives 1 and 5 gives 5.
                return count == 0 ? 1 : count;
            }
            else
            {
                return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
