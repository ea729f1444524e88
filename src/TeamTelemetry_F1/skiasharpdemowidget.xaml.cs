/*
 * A borderless, transparent overlay window that SkiaSharp repaints about every 16 ms, drawing in
 * an 800 by 600 design space scaled to fit the canvas. Dragging the window stores its position in
 * static fields on MainWindow and copies that position into the preferences window's text boxes.
 */
using SkiaSharp;
using System.Windows;
using SkiaSharp.Views.Desktop;
using System.Windows.Threading;

namespace TeamTelemetry_F1;

public partial class SkiaSharpDemoWidget : Window
{
    private readonly DispatcherTimer _timer;
    public SkiaSharpDemoWidget()
    {
        InitializeComponent();

        this.AllowsTransparency = true;
        this.WindowStyle = WindowStyle.None;
        this.Background = null;
        // A 16 ms interval gives roughly 60 repaints per second, and each tick calls
        // InvalidateVisual, which triggers PaintSurface.
        _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(16) };
        _timer.Tick += (s, e) => OverlayCanvas.InvalidateVisual();
        _timer.Start();
    }
    private void OverlayCanvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
    {
        SKCanvas canvas = e.Surface.Canvas;
        SKImageInfo info = e.Info;
        canvas.Clear(SKColors.Transparent); 

        float scaleX = info.Width / 800f;
        float scaleY = info.Height / 600f;
        float contentScale = Math.Min(scaleX, scaleY);

        // This centres the scaled content. For a 1600 by 900 canvas, scaleX is 2 and scaleY is
        // 1.5, so contentScale is 1.5, offsetX is (1600 - 1200) / 2 = 200 and offsetY is 0.
        float offsetX = (info.Width - 800 * contentScale) / 2;
        float offsetY = (info.Height - 600 * contentScale) / 2;
        canvas.Translate(offsetX, offsetY);
        canvas.Scale(contentScale);

        using (var paint = new SKPaint
        {
            Color = SKColors.Lime,
            StrokeWidth = 3,
            IsAntialias = true,
            Style = SKPaintStyle.Stroke
        })
        //All drawings within this block MUST stay inside the block.
        {
            // The left edge shifts right by the player's brakeBias value in design units, while
            // the right edge stays fixed at 200.
            canvas.DrawRect(new SKRect(50 + MainWindow.brakeBias[MainWindow.m_playerCarIndexReal], 50, 200 , 150), paint);
        }
    }
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        this.DragMove();

        // The position is read after DragMove so that the stored values reflect where the drag
        // ended.
        MainWindow.windowRace4Left = this.Left;
        MainWindow.windowRace4Top = this.Top;

        MainWindow.windowPreferences.tb_pGameInX4.Text = MainWindow.windowRace4Left.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
        MainWindow.windowPreferences.tb_pGameInY4.Text = MainWindow.windowRace4Top.ToString("#", System.Globalization.CultureInfo.InvariantCulture);
    }
}
