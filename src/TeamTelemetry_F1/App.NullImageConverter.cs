/*
 * Passes bound values through to WPF unchanged, except that null becomes
 * DependencyProperty.UnsetValue, so the target property falls back to its default or FallbackValue
 * instead of receiving null.
 */
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    public class NullImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Falls der Wert null ist, verwenden Sie DependencyProperty.UnsetValue
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: DoNothing tells the binding to leave the source value as it is.
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
