/*
 * Lets a non-null value through unchanged and maps null to DependencyProperty.UnsetValue, so the
 * binding uses its FallbackValue or the property default instead. ConvertBack returns
 * Binding.DoNothing, so the source is never written.
 */
namespace TeamTelemetry_F1
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class NullImageConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
