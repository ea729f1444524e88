// Stand-in for the SkiaSharp.Views.WPF package (not served here): SKElement, a WPF element whose
// PaintSurface handlers draw with SkiaSharp; the drawn pixels are shown as a bitmap.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SkiaSharp.Views.Desktop;

namespace SkiaSharp.Views.WPF
{
    public class SKElement : FrameworkElement
    {
        private WriteableBitmap bitmap;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        // Each render (InvalidateVisual) lets the handlers draw on a surface of the element's pixel
        // size and then draws the pixels over the element's layout area.
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            DpiScale dpi = VisualTreeHelper.GetDpi(this);
            int width = (int)(ActualWidth * dpi.DpiScaleX);
            int height = (int)(ActualHeight * dpi.DpiScaleY);
            if (width <= 0 || height <= 0)
                return;

            SKImageInfo info = new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
            using (SKSurface surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Flush();

                if (bitmap == null || bitmap.PixelWidth != width || bitmap.PixelHeight != height)
                    bitmap = new WriteableBitmap(width, height, 96.0 * dpi.DpiScaleX, 96.0 * dpi.DpiScaleY, PixelFormats.Pbgra32, null);
                bitmap.Lock();
                try
                {
                    // Copies the surface pixels straight into the bitmap's back buffer (same layout).
                    surface.ReadPixels(info, bitmap.BackBuffer, bitmap.BackBufferStride, 0, 0);
                    bitmap.AddDirtyRect(new Int32Rect(0, 0, width, height));
                }
                finally
                {
                    bitmap.Unlock();
                }
            }
            drawingContext.DrawImage(bitmap, new Rect(0, 0, ActualWidth, ActualHeight));
        }
    }
}

namespace SkiaSharp.Views.Desktop
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }
}
