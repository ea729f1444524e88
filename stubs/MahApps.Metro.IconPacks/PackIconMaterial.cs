// Stand-in for the MahApps.Metro.IconPacks package (not served here): PackIconMaterial, reduced to a
// control that shows its Foreground as a small round mark (no icon artwork), plus the package's XAML
// namespace URI.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/iconpacks", "MahApps.Metro.IconPacks")]

namespace MahApps.Metro.IconPacks
{
    public class PackIconMaterial : Control
    {
        static PackIconMaterial()
        {
            ForegroundProperty.OverrideMetadata(typeof(PackIconMaterial),
                new FrameworkPropertyMetadata(SystemColors.ControlTextBrush, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect area = new Rect(0, 0, ActualWidth, ActualHeight);
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, null, area);
            double radius = Math.Min(ActualWidth, ActualHeight) / 4.0;
            drawingContext.DrawEllipse(Foreground, null, new Point(ActualWidth / 2.0, ActualHeight / 2.0), radius, radius);
        }
    }
}
