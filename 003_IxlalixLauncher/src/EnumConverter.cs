/*
 * Converts between a value and a bool that is true when the value equals the converter parameter,
 * writing the parameter back when the bool becomes true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixlalix.Launcher
{
    public class EnumConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo? culture)
        {
            // A null value yields null rather than false.
            return value?.Equals(parameter);
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo? culture)
        {
            return value is true ? parameter : Binding.DoNothing;
        }

        #endregion
    }
}
