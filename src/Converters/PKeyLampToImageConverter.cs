/*
 * Chooses an image pack URI for a bound numeric key value, with the binding parameter selecting
 * the mapping. With "Lamp" the value picks a red or green lamp icon, or none for 0. With "Icon"
 * the values 1 to 10 pick the matching numbered key icon. A null value, any other parameter, or an
 * icon value outside 1 to 10 gives an empty string, and conversion errors are logged and also give
 * an empty string.
 */
using ZENROVIK.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    class PKeyLampToImageConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string image = string.Empty;
            try
            {                 
                if (value != null)
                {
                    if (parameter != null && System.Convert.ToString(parameter) == "Lamp")
                    {
                        int lampValue = System.Convert.ToInt32(value);
                        // Code 0 shows no lamp.
                        if (lampValue == 0)
                        {
                            image = string.Empty;
                        }
                        else if (lampValue == 1
                            || lampValue == 2
                            || 3 == lampValue
                            || lampValue == 8
                            || lampValue == 9
                            || lampValue == 10
                            || lampValue == 11
                            )
                        {
                            // Codes 1, 2, 3 and 8 to 11 get the red lamp.
                            image = "pack://application:,,,/Images/caltetix_icon_lamp_red.png";
                        }
                        else
                        {
                            // Every other nonzero code gets the green lamp, e.g. 5, 7 or 12, and
                            // negative codes too.
                            image = "pack://application:,,,/Images/caltetix_icon_lamp_green.png";
                        }
                    }
                    else if (parameter != null && System.Convert.ToString(parameter) == "Icon")
                    {
                        // Values outside 0 to 10 match no case, so the image stays empty.
                        switch (System.Convert.ToInt32(value))
                        {
                            case 0: image = string.Empty; break;
                            case 1: image = "pack://application:,,,/Images/caltetix_pkey_icon1.png"; break;
                            case 2: image = "pack://application:,,,/Images/caltetix_pkey_icon2.png"; break;
                            case 3: image = "pack://application:,,,/Images/caltetix_pkey_icon3.png"; break;
                            case 4: image = "pack://application:,,,/Images/caltetix_pkey_icon4.png"; break;
                            case 5: image = "pack://application:,,,/Images/caltetix_pkey_icon5.png"; break;
                            case 6: image = "pack://application:,,,/Images/caltetix_pkey_icon6.png"; break;
                            case 7: image = "pack://application:,,,/Images/caltetix_pkey_icon7.png"; break;
                            case 8: image = "pack://application:,,,/Images/caltetix_pkey_icon8.png"; break;
                            case 9: image = "pack://application:,,,/Images/caltetix_pkey_icon9.png"; break;
                            case 10: image = "pack://application:,,,/Images/caltetix_pkey_icon10.png"; break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.LogException("PKey Lamp To Duration Converter", ex, nameof(Convert));
            }
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
