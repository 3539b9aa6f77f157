/*
 * Maps a bound lamp status code to a WPF Duration. Code 2 gives 256 ms, and 3, 5 and any other
 * nonzero code not listed give 1024 ms. Codes 0, 1 and 7 and a null value give zero. Conversion
 * errors are logged and also give zero.
 */
using ZENROVIK.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    class PKeyLampToDurationConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Duration duration = new Duration(new TimeSpan(0, 0, 0));
            try
            {
                // Lamp 2 - Red BlinkFast
                // Lamp 3,5 - Red Blink, Green Blink
                // Lamp 7,1 - Red On, Green On
                // Lamp 0 - Off
                if (value != null)
                {
                    int lampStatus = System.Convert.ToInt32(value);
                    if (lampStatus == 2)     // 2
                    {
                        // The arguments are days, hours, minutes, seconds and milliseconds, so
                        // this is 256 ms.
                        duration = new Duration(new TimeSpan(0, 0, 0, 0, 256));
                    }
                    else if (3 == lampStatus || 5 == lampStatus)    // 3, 5
                    {
                        // 1 second plus 24 milliseconds is 1024 ms, four times the code 2
                        // interval.
                        duration = new Duration(new TimeSpan(0, 0, 0, 1, 24));
                    }
                    else if (7 == lampStatus || 1 == lampStatus)    // 7, 1
                    {
                        duration = new Duration(new TimeSpan(0, 0, 0));
                    }
                    else if (lampStatus != 0)
                    {
                        // Unlisted codes, e.g. 4 or 9, share the 1024 ms interval of codes 3 and
                        // 5.
                        duration = new Duration(new TimeSpan(0, 0, 0, 1, 24));
                    }
                    else
                    {
                        duration = new Duration(new TimeSpan(0, 0, 0));
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.LogException("PKey Lamp To Duration Converter", ex, nameof(Convert));
            }
            return duration;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
