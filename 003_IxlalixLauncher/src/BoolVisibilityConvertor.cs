/*
 * Maps bool to Visibility for WPF bindings: true becomes Visible and false becomes Collapsed.
 * Converting back, only Visible gives true, so Hidden also yields false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ixlalix.Launcher
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolVisibilityConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or any non-bool value.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility)value) == Visibility.Visible;
        }
    }
}
