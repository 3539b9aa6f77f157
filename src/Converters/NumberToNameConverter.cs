/*
 * Shows a contact name for a bound phone number, looked up through
 * ContactViewModel.GetNameFromNumber. It falls back to the number itself when the lookup gives an
 * empty string.
 */
using ZENROVIK.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    public class NumberToNameConverter : IValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = string.Empty;
            if (value != null)
            {
                string number = System.Convert.ToString(value);
                name = ContactViewModel.GetNameFromNumber(number);
                // Only an exact empty string triggers the fallback; a null result is returned as
                // is.
                name = name == string.Empty ? number : name;
            }
            return name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
