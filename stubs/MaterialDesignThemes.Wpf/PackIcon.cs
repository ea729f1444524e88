// Stand-in for the MaterialDesignThemes.Wpf package (not served here): PackIcon and its PackIconKind
// values, plus the XAML namespace URI the project's XAML uses for the package. The icon holds its Kind
// and shows its Foreground as a small round mark (no icon artwork).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        None,
        ChevronLeft,
        ChevronRight,
        GasStation,
        Flash,
        Thermometer,
        WeatherSunny,
        WeatherPartlyCloudy,
        WeatherCloudy,
        WeatherRainy,
        WeatherPouring,
        WeatherLightningRainy,
        ArrowUpBold,
        ArrowDownBold,
        ArrowRightBold,
        Close,
        Alert,
        Information,
        Refresh,
        ContentSave,
        FolderOpen,
        Cog
    }

    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(PackIconKind.None, FrameworkPropertyMetadataOptions.AffectsRender));

        static PackIcon()
        {
            ForegroundProperty.OverrideMetadata(typeof(PackIcon),
                new FrameworkPropertyMetadata(SystemColors.ControlTextBrush, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }

        public PackIconKind Kind
        {
            get { return (PackIconKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The transparent area takes the mouse input over the whole icon.
            Rect area = new Rect(0, 0, ActualWidth, ActualHeight);
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, null, area);
            if (Kind == PackIconKind.None)
                return;
            double radius = Math.Min(ActualWidth, ActualHeight) / 4.0;
            drawingContext.DrawEllipse(Foreground, null, new Point(ActualWidth / 2.0, ActualHeight / 2.0), radius, radius);
        }
    }
}
