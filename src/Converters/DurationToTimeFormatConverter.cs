/*
 * Formats a bound number of seconds as hh:mm:ss text, or an empty string for null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    public class DurationToTimeFormatConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string time = string.Empty;
            if (value != null)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(System.Convert.ToDouble(value));
                // Only the hour, minute and second parts are shown, so whole days and fractions
                // are dropped: 90061 seconds (1 day, 1 h, 1 min, 1 s) gives 01:01:01.
                time = $"{timeSpan.Hours:D2}:{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2}";
            }
            return time;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
