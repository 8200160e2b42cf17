/*
 * Maps a bool to Visibility in reverse, so true collapses the element and false shows it.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ixlalix.Launcher;

[ValueConversion(typeof(bool), typeof(Visibility))]
public class InverseBoolVisibilityConvertor : IValueConverter
{
    public object? Convert(object value, Type targetType, object? param, System.Globalization.CultureInfo culture)
    {
        return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object? param, System.Globalization.CultureInfo culture)
    {
        // Only Collapsed converts back to true, so both Hidden and Visible give false.
        return ((Visibility)value == Visibility.Collapsed);
    }
}
