/*
 * Picks the pack URI of a call-direction icon for a bound value when the binding's parameter is
 * "Direction". Any other parameter, a null value or an unlisted direction gives an empty string.
 * Missed and outgoing picks are also written to the debug log.
 */
using ZENROVIK.Helpers;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    class CallDirectionToImageConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string image = string.Empty;
            if (value != null && parameter != null && System.Convert.ToString(parameter) == "Direction")
            {
                // Only the text after the last comma is read as the direction code, so "12, 3" and
                // "3" both give 3; text that is not a number throws, and nothing here catches it.
                switch (System.Convert.ToInt32(System.Convert.ToString(value).Trim().Split(',').Last()))
                {
                    case (int)CallDirection.Missed:
                        image = "pack://application:,,,/Images/ic_miss_call.png";
                        Logger.Log(LogLevel.Debug, "Image Missedcall");
                        break;
                    case (int)CallDirection.Incoming:
                        image = "pack://application:,,,/Images/ic_incoming.png";
                        break;
                    case (int)CallDirection.Outcoming:
                        image = "pack://application:,,,/Images/ic_outgoing.png";
                        Logger.Log(LogLevel.Debug, "Image Outgoing");
                        break;
                    // Completed calls reuse the outgoing icon.
                    case (int)CallDirection.Completed:
                         image = "pack://application:,,,/Images/ic_outgoing.png";
                        break;
                }
            }
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
