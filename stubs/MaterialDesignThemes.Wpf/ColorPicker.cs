// Stand-in for the MaterialDesignThemes.Wpf package (not served here): ColorPicker, reduced to a control
// that holds a Color, shows it in a strip at its bottom and lets the user pick a new one from a plain
// palette above it (hue from left to right, white at the top through the full hue to black at the bottom).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            nameof(Color), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private static readonly Brush HueBrush = Frozen(new LinearGradientBrush(new GradientStopCollection
        {
            new GradientStop(Color.FromRgb(255, 0, 0), 0.0),
            new GradientStop(Color.FromRgb(255, 255, 0), 1.0 / 6.0),
            new GradientStop(Color.FromRgb(0, 255, 0), 2.0 / 6.0),
            new GradientStop(Color.FromRgb(0, 255, 255), 3.0 / 6.0),
            new GradientStop(Color.FromRgb(0, 0, 255), 4.0 / 6.0),
            new GradientStop(Color.FromRgb(255, 0, 255), 5.0 / 6.0),
            new GradientStop(Color.FromRgb(255, 0, 0), 1.0)
        }, new Point(0, 0), new Point(1, 0)));

        private static readonly Brush ShadeBrush = Frozen(new LinearGradientBrush(new GradientStopCollection
        {
            new GradientStop(Colors.White, 0.0),
            new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.5),
            new GradientStop(Color.FromArgb(0, 0, 0, 0), 0.5),
            new GradientStop(Colors.Black, 1.0)
        }, new Point(0, 0), new Point(0, 1)));

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        private Rect PaletteArea => new Rect(0, 0, ActualWidth, Math.Max(0, ActualHeight - SwatchHeight));

        private double SwatchHeight => Math.Min(24.0, ActualHeight / 4.0);

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect palette = PaletteArea;
            drawingContext.DrawRectangle(HueBrush, null, palette);
            drawingContext.DrawRectangle(ShadeBrush, null, palette);
            drawingContext.DrawRectangle(new SolidColorBrush(Color), new Pen(Brushes.Gray, 1.0),
                new Rect(0, palette.Bottom, ActualWidth, SwatchHeight));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (Pick(e.GetPosition(this)))
            {
                CaptureMouse();
                e.Handled = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
                Pick(e.GetPosition(this));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsMouseCaptured)
                ReleaseMouseCapture();
        }

        /// <summary>
        /// The pick comes from a single hue-by-shade plane, so no grey other than white and black
        /// can be picked, unlike the MaterialDesign picker, which pairs a hue slider with a
        /// saturation and brightness area.
        /// </summary>
        private bool Pick(Point position)
        {
            Rect palette = PaletteArea;
            if (palette.Width <= 0 || palette.Height <= 0 || position.Y > palette.Bottom)
                return false;
            double fx = Math.Clamp(position.X / palette.Width, 0.0, 1.0);
            double fy = Math.Clamp(position.Y / palette.Height, 0.0, 1.0);
            Color = ColorAt(fx, fy);
            return true;
        }

        // The palette colour at (fx, fy) in 0..1, the same blend the two gradients above draw.
        private static Color ColorAt(double fx, double fy)
        {
            double sector = fx * 6.0;
            int index = Math.Min((int)sector, 5);
            double f = sector - index;
            double[][] corners =
            {
                new[] { 1.0, 0.0, 0.0 }, new[] { 1.0, 1.0, 0.0 }, new[] { 0.0, 1.0, 0.0 },
                new[] { 0.0, 1.0, 1.0 }, new[] { 0.0, 0.0, 1.0 }, new[] { 1.0, 0.0, 1.0 }, new[] { 1.0, 0.0, 0.0 }
            };
            byte[] rgb = new byte[3];
            for (int c = 0; c < 3; c++)
            {
                double hue = corners[index][c] + (corners[index + 1][c] - corners[index][c]) * f;
                double value = fy < 0.5
                    ? 1.0 + (hue - 1.0) * (fy / 0.5)
                    : hue * (1.0 - (fy - 0.5) / 0.5);
                rgb[c] = (byte)Math.Round(value * 255.0);
            }
            return Color.FromRgb(rgb[0], rgb[1], rgb[2]);
        }

        private static Brush Frozen(Brush brush)
        {
            brush.Freeze();
            return brush;
        }
    }
}
