/*
 * Turns a color string into a solid brush for a WPF binding. A null value, any value that is not a
 * string, or a result that is not a Color falls back to a transparent brush; the conversion works
 * in one direction only.
 */
namespace TeamTelemetry_F1
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    public class BackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string s)
            {
                object? color = ColorConverter.ConvertFromString(s);
                if (color is Color c)
                {
                    return new SolidColorBrush(c);
                }
            }

            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no way back from a brush to a string, so any attempt to push a value back
            // to the source throws.
            throw new NotSupportedException();
        }
    }
}
