/*
 * Renders a bound date value as text. The value is parsed with the binding's culture, then
 * formatted by the parameterless ToString, which uses the thread's current culture.
 */
using ZENROVIK.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    public class CultureWiseDateTimeConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string dateString = string.Empty;
            try
            {
                if (value != null)
                {
                    dateString = System.Convert.ToDateTime(value, culture).ToString();
                }
            }
            catch(Exception ex)
            {
                // Values that cannot be read as a date are logged and yield an empty string, as
                // does a null value.
                Logger.LogException("CULTURE WISE DATE CONVERSION", ex, nameof(Convert));
            }
            return dateString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
