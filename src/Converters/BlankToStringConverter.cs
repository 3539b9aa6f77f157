/*
 * WPF binding converter that turns possibly blank name values into display text, with the
 * binding's ConverterParameter choosing the rule. The single-value form gives a one-space
 * placeholder for a non-empty "Contact" value and a fallback label for an empty "Account" value.
 * The multi-value form picks between two bound strings for "Contact". Any other parameter, or a
 * null value, yields an empty string, and neither direction converts back.
 */
using ZENROVIK.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZENROVIK.Converters
{
    public class BlankToStringConverter : IValueConverter, IMultiValueConverter
    {
        #region IValue Converter
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = string.Empty;
            if (value != null)
            {
                // A "Contact" value gives a single space when non-empty and an empty string
                // otherwise, so the name itself is never shown here; the cast requires the value
                // to be a string.
                if (parameter != null && System.Convert.ToString(parameter) == "Contact")
                {
                    text = ((string)value).Length > 0 ? " " : string.Empty;
                }
                else if (parameter != null && System.Convert.ToString(parameter) == "Account")
                {
                    if (value == null)
                    {
                        text = "Unnamed Account";
                    }
                    else if (System.Convert.ToString(value) == string.Empty)
                    {
                        // An empty account name is shown as the fallback label, while any other
                        // value, e.g. "Sales", is shown as its own string form.
                        text = "Unnamed Account";
                    }
                    else
                    {
                        text = System.Convert.ToString(value);
                    }
                }
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string text = string.Empty;
            try
            {
                // Runs only for the "Contact" parameter with exactly two bound values. A non-empty
                // values[0] wins, a non-empty values[1] gives an empty string, and an empty
                // values[1] gives the fallback label; if both are null the text stays empty.
                if (parameter != null && System.Convert.ToString(parameter) == "Contact" && values != null && values.Length == 2)
                {
                    if (values[0] != null && (string)values[0] != string.Empty)
                    {
                        text = System.Convert.ToString(values[0]);
                    }
                    else if (values[1] != null && (string)values[1] != string.Empty)
                    {
                        text = string.Empty;
                    }
                    else if (values[1] != null && (string)values[1] == string.Empty)
                    {
                        text = "Unnamed Contact";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a non-string bound value are logged, and the method still
                // returns the text as it stood, usually empty.
                Logger.LogException("BLANK TO STRING CONVERTER", ex, nameof(Convert));
            }
            return text;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
