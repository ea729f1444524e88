/*
 * Passes the bound value through unchanged in both directions, so placing it in a binding leaves
 * the binding's behavior as it was.
 */
namespace TeamTelemetry_F1
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object? result = value;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object? result = value;
            return result;
        }
    }
}
