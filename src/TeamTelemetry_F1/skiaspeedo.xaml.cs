/*
 * Draws a resizable dashboard overlay window with SkiaSharp: speed, RPM, throttle and brake arcs
 * around a gauge, the gear with a rev-light glow, an energy panel with fuel and ERS battery bars,
 * and weather, car, tyre and aero damage cards. UpdateSpeedo stores the latest snapshot, reads the
 * player's ERS fractions from MainWindow and invalidates the canvas. The paint handler then clears
 * the surface, scales a fixed 650 by 310 layout to fit it, and calls the section drawers in a
 * fixed order, each later one painting over the earlier ones. The section drawers read the shared
 * _snapshot and build on small static primitives, each of which creates and disposes its own paint
 * for a single call. Close requests only hide the window for two seconds, and dragging it records
 * its position in MainWindow.
 */
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1;

/// <summary>
/// Interaction logic for SkiaSpeedo.xaml
/// </summary>
public partial class SkiaSpeedo : Window
{
    /// <summary>
    /// Colours shared by several drawers; where a fourth component is given it is the alpha, so
    /// panels, borders and the unavailable battery tint are translucent.
    /// </summary>
    private static readonly SKColor ColorPanel = new SKColor(14, 20, 28, 210);
    private static readonly SKColor ColorPanelBorder = new SKColor(120, 136, 155, 95);
    private static readonly SKColor ColorMuted = new SKColor(185, 193, 204);
    private static readonly SKColor ColorBatteryStore = new SKColor(65, 240, 180);
    private static readonly SKColor ColorBatteryUnavailable = new SKColor(255, 92, 122, 102);
    private static readonly SKColor ColorBatteryCap = new SKColor(248, 252, 255);

    private static readonly SKColor ColorTrackDark = new SKColor(22, 32, 42);
    /// <summary>
    /// Built once per process: the embedded font resource is tried first, then Consolas bold, then
    /// the Skia default, so text always has some typeface.
    /// </summary>
    private static readonly SKTypeface TypefaceRegular = LoadTypeface("/Fonts/Formula1-Regular_web_0.ttf") ?? SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold) ?? SKTypeface.Default;
    /// <summary>
    /// Falls back to the regular chain, so bold text still renders when only the bold resource
    /// cannot be loaded.
    /// </summary>
    private static readonly SKTypeface TypefaceBold = LoadTypeface("/Fonts/Formula1-Bold_web_0.ttf") ?? TypefaceRegular;

    /// <summary>
    /// Stays null until the first UpdateSpeedo call; the paint handler returns early on null, which
    /// is what lets every section drawer read it without its own check.
    /// </summary>
    private MainWindow.DashboardOneUpdater.SpeedoSnapshot? _snapshot = null;

    /// <summary>
    /// Used as the alpha of the outer background in DrawBackground, e.g. the default 0.2 becomes
    /// alpha 51 of 255.
    /// </summary>
    public double BackgroundOpacity
    {
        get => _backgroundOpacity;
        // Out-of-range values are clamped to 0..1 rather than rejected, and the canvas is
        // repainted at once; the null-conditional covers a set before the canvas exists.
        set { _backgroundOpacity = Math.Clamp(value, 0d, 1d); SpeedoCanvas?.InvalidateVisual(); }
    }
    private double _backgroundOpacity = 0.2;

    /// <summary>
    /// Hooks Closing so that a close request hides the window instead of destroying it.
    /// ProcessRenderMode is a process-wide WPF setting, so this line affects every window in the
    /// application, not only this one.
    /// </summary>
    public SkiaSpeedo()
    {
        InitializeComponent();

        Closing += MainWindow_Closing;
        RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
    }

    // The battery bar's levels, as fractions of a full store: the stored energy, and the part of
    // it that may still be deployed this lap. Taken with each snapshot, for the same car.
    private double _ersStoreFraction;
    private double _ersReachableFraction;

    /// <summary>
    /// Entry point for new data. The snapshot is stored first, the battery fractions are refreshed,
    /// and only then is a repaint requested, so a paint sees both together.
    /// </summary>
    public void UpdateSpeedo(MainWindow.DashboardOneUpdater.SpeedoSnapshot snapshot)
    {
        _snapshot = snapshot;
        // The updater builds the snapshot for the player's car on this thread just before.
        int car = MainWindow.m_playerCarIndex;
        // When the player index is outside m_car_data7, or the array is missing, the ERS fractions
        // keep their previous values (zero before the first success) while the rest of the
        // snapshot still updates.
        if (MainWindow.m_car_data7 != null && car >= 0 && car < MainWindow.m_car_data7.Length)
            MainWindow.DashboardOneUpdater.ErsFractions(car, out _ersStoreFraction, out _ersReachableFraction);
        SpeedoCanvas?.InvalidateVisual();
    }

    /// <summary>
    /// Raised by the Skia canvas after InvalidateVisual. The surface is cleared to transparent
    /// every time, so a window with no snapshot shows nothing at all.
    /// </summary>
    private void SpeedoCanvas_PaintSurface(object? sender, SkiaSharp.Views.Desktop.SKPaintSurfaceEventArgs e)
    {
        var canvas = e.Surface.Canvas;
        var info = e.Info;
        canvas.Clear(SKColors.Transparent);
        // Nothing to show until the dashboard updater has sent the first snapshot.
        if (_snapshot == null) return;

        // Uniform scale into the 650 by 310 design space, keeping the aspect ratio. For example, a
        // 1300 by 400 surface gives min(2, 1.29) = 1.29, leaving unused width on the right.
        float scale = Math.Min(info.Width / 650f, info.Height / 310f);
        canvas.Scale(scale);

        // Order matters: the background and gauge glass go first, and panels drawn later lie on
        // top of anything they overlap.
        DrawBackground(canvas);
        DrawGauge(canvas);
        DrawStatus(canvas);
        DrawFuelAndErs(canvas);
        DrawTemperaturesAndDamage(canvas);
        DrawAeroDamage(canvas);
        DrawBottomTelemetry(canvas);
    }

    private void DrawBackground(SKCanvas canvas)
    {
        // Cast truncates, e.g. 0.5 gives 127. The green tint replaces black while ERS boost is
        // active, with the same alpha.
        byte bgAlpha = (byte)(BackgroundOpacity * 255);
        SKColor bgColor = _snapshot.ErsBoostActive
            ? new SKColor(9, 54, 47, bgAlpha)
            : SKColors.Black.WithAlpha(bgAlpha);
        // A 644 by 304 rectangle at (3,3) leaves a 3-unit margin inside the 650 by 310 layout, so
        // the 1-unit stroke is not clipped.
        DrawRoundRect(canvas, 3, 3, 644, 304, 8, bgColor);
        DrawRoundRectStroke(canvas, 3, 3, 644, 304, 8, new SKColor(255, 255, 255, 70), 1);

        // Radial shade centred on the gauge at (144,122). The circle's radius of 105 is slightly
        // inside the gradient's radius of 108, so the rim stays just short of the outer colour.
        using var glassGradient = SKShader.CreateRadialGradient(
            new SKPoint(144, 122),
            108,
            new[] { new SKColor(225, 210, 210, 180), new SKColor(0, 0, 0, 190) },
            new[] { 0f, 1f },
            SKShaderTileMode.Clamp);
        using var glassPaint = new SKPaint { Shader = glassGradient, IsAntialias = true };
        canvas.DrawCircle(144, 122, 105, glassPaint);
    }

    private void DrawGauge(SKCanvas canvas)
    {
        // These values are end angles, not sweeps: DrawArc starts the speed arc at -210 degrees,
        // so 0 kph draws nothing and 350 kph reaches the 30-degree cap (240 degrees in all). For
        // example, 175 kph gives -210 + 120 = -90.
        float speedSweep = (float)Math.Clamp(-210 + _snapshot.SpeedRawKph / 350.0 * 240, -210, 30);
        // RPM end angle is rpm/100 - 180, capped at -30, so the arc grows from -180 and stops at
        // 15000 rpm; 12000 rpm gives -60.
        float rpmSweep = (float)Math.Clamp(_snapshot.Rpm * 0.01f - 180f, -180, -30);
        // Throttle and brake both grow from 90 degrees (the bottom of the gauge, since Skia angles
        // run clockwise from the right with y pointing down) by 0.4 degree per unit. A value of 50
        // gives 110, and 100 reaches the 130 cap.
        float throttleSweep = (float)Math.Clamp(90 + _snapshot.Throttle * 0.4, 90, 130);
        float brakeSweep = (float)Math.Clamp(90 + _snapshot.Brake * 0.4, 90, 130);

        DrawArc(canvas, 144, 122, 100, 13, -210, speedSweep, new SKColor(205, 28, 28));
        DrawArc(canvas, 144, 122, 85, 10, -180, rpmSweep, new SKColor(236, 217, 29));
        // Throttle and brake share a start angle but use different radii (100 and 86), so they sit
        // side by side instead of overlapping.
        DrawArc(canvas, 144, 122, 100, 12, 90, throttleSweep, SKColors.LawnGreen);
        DrawArc(canvas, 144, 122, 86, 12, 90, brakeSweep, SKColors.Red);

        using var speedPaint = new SKPaint { Color = new SKColor(205, 28, 28), IsAntialias = true };
        using var rpmPaint = new SKPaint { Color = new SKColor(236, 217, 29), IsAntialias = true };
        using var textPaint = new SKPaint { Color = SKColors.WhiteSmoke, IsAntialias = true };
        DrawConsolasText(canvas, _snapshot.SpeedText, 144, 132, 48, speedPaint.Color, SKTextAlign.Center);
        DrawConsolasText(canvas, _snapshot.RpmText, 144, 75, 21, rpmPaint.Color, SKTextAlign.Center);
        DrawText(canvas, "RPM", 144, 92, 14, SKColors.White, SKTextAlign.Center, true);
        DrawText(canvas, _snapshot.SpeedUnit, 144, 150, 14, SKColors.White, SKTextAlign.Center, true);
        DrawGear(canvas);
        // The pit limiter dot is always drawn: fully opaque when the limiter is active, and dimmed
        // to alpha 60 otherwise.
        DrawCircle(canvas, 51, 199, 7.5f, SKColors.LightSkyBlue.WithAlpha(_snapshot.PitLimiterActive ? (byte)255 : (byte)60));
        DrawText(canvas, _snapshot.OdometerText, 250, 235, 12, ColorMuted, SKTextAlign.Right, false);
    }

    private void DrawStatus(SKCanvas canvas)
    {
        // The DRS box is drawn only when the snapshot asks for it. Text longer than three
        // characters uses size 12 so it fits the 55-unit box; a null text compares as false and
        // gets size 16 but draws as empty.
        if (_snapshot.ShowDrs)
        {
            DrawRect(canvas, 11, 8, 55, 30, _snapshot.DrsColor);
            DrawText(canvas, _snapshot.DrsText, 38.5f, 29, _snapshot.DrsText?.Length > 3 ? 12 : 16, SKColors.Black, SKTextAlign.Center, false);
        }

        DrawText(canvas, _snapshot.TopSpeedText, 355, 21, 13, new SKColor(255, 255, 255, 220), SKTextAlign.Right, false);
        DrawText(canvas, _snapshot.LapText, 638, 21, 14, new SKColor(255, 255, 255, 220), SKTextAlign.Right, true);
        DrawText(canvas, _snapshot.DebugText, 10, 298, 10, new SKColor(255, 255, 255, 220), SKTextAlign.Left, false);
    }

    private void DrawFuelAndErs(SKCanvas canvas)
    {
        // Energy panel spanning x 265 to 635; every element below is placed in absolute layout
        // units inside it.
        DrawPanel(canvas, 265, 34, 370, 116, "ENERGY");

        DrawText(canvas, "FUEL", 278, 65, 12, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, "MIX " + _snapshot.FuelMixText, 337, 65, 12, ColorMuted, SKTextAlign.Left, false);
        // The fraction is clamped by DrawPillBar, so out-of-range fuel values fill either none or
        // all of the 163-unit bar.
        DrawPillBar(canvas, 383, 52, 163, 16, _snapshot.FuelFraction, new SKColor(236, 217, 29), new SKColor(236, 217, 29, 55));
        DrawText(canvas, _snapshot.FuelInTankText, 623, 66, 15, SKColors.White, SKTextAlign.Right, true);
        DrawText(canvas, _snapshot.ExtraFuelText, 623, 83, 11, ColorMuted, SKTextAlign.Right, false);

        DrawText(canvas, "ERS", 278, 104, 12, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, "MODE " + _snapshot.ErsModeText, 337, 104, 12, ColorMuted, SKTextAlign.Left, false);
        DrawText(canvas, _snapshot.ErsStorePercentText, 563, 106, 24, ColorBatteryStore, SKTextAlign.Right, true);
        DrawText(canvas, "(" + _snapshot.ErsStoreMjText + ")", 623, 104, 11, ColorMuted, SKTextAlign.Right, false);
        // Unlike the rest of this panel, the battery reads the ERS fields set in UpdateSpeedo, not
        // the snapshot.
        DrawBatteryBar(canvas, 278, 111, 344, 23);
        DrawText(canvas, _snapshot.ErsDeployedText, 278, 146, 11, SKColors.White, SKTextAlign.Left, false);
        DrawText(canvas, _snapshot.ErsHarvestText, 623, 146, 11, SKColors.White, SKTextAlign.Right, false);
        DrawText(canvas, _snapshot.ErsDeployRateText, 278, 128, 9, ColorMuted, SKTextAlign.Left, false);
        DrawText(canvas, _snapshot.ErsRecoverRateText, 623, 128, 9, ColorMuted, SKTextAlign.Right, false);
    }

    private void DrawTemperaturesAndDamage(SKCanvas canvas)
    {
        // Up to four forecast symbols, centred 22 units apart at x 360, 382, 404 and 426.
        DrawPanel(canvas, 265, 230, 178, 70, "WEATHER");
        DrawWeatherForecastSymbols(canvas, _snapshot.WeatherForecast, 360, 242);
        // The rain value is shown with any "R: " removed, because the card already carries its own
        // RAIN label.
        DrawMetricCard(canvas, 275, 255, 48, 34, "RAIN", CleanRainText(_snapshot.RainText), new SKColor(101, 209, 255));
        DrawMetricCard(canvas, 331, 255, 48, 34, "TRACK", _snapshot.TrackTempText, new SKColor(255, 196, 87));
        DrawMetricCard(canvas, 387, 255, 48, 34, "AIR", _snapshot.AirTempText, new SKColor(122, 213, 255));


        DrawPanel(canvas, 449, 158, 186, 142, "TYRES");
        DrawTyreCard(canvas, 457, 180, 85, 54, "FL", _snapshot.TyreFlText, _snapshot.TyreFlWear, _snapshot.TyreFlWearText, TyreTempColor(_snapshot.TyreFlTemp));
        DrawTyreCard(canvas, 457, 238, 85, 54, "RL", _snapshot.TyreRlText, _snapshot.TyreRlWear, _snapshot.TyreRlWearText, TyreTempColor(_snapshot.TyreRlTemp));
        DrawTyreCard(canvas, 545, 180, 85, 54, "FR", _snapshot.TyreFrText, _snapshot.TyreFrWear, _snapshot.TyreFrWearText, TyreTempColor(_snapshot.TyreFrTemp));
        DrawTyreCard(canvas, 545, 238, 85, 54, "RR", _snapshot.TyreRrText, _snapshot.TyreRrWear, _snapshot.TyreRrWearText, TyreTempColor(_snapshot.TyreRrTemp));
    }

    private void DrawBottomTelemetry(SKCanvas canvas)
    {
        // Oil colour bands: above 135 red, above 124 up to 135 yellow, and everything else white.
        SKColor oilColor = _snapshot.EngineTemperature > 135 ? SKColors.Red
            : _snapshot.EngineTemperature > 124 ? SKColors.Yellow
            : SKColors.White;
        DrawPanel(canvas, 265, 158, 178, 70, "CAR");
        DrawMetricCard(canvas, 275, 181, 58, 34, "OIL", _snapshot.EngineTempText, oilColor);
        DrawMetricCard(canvas, 337, 181, 40, 34, "DIFF", _snapshot.DiffText, SKColors.White);
        DrawMetricCard(canvas, 381, 181, 46, 34, "BRAKE", _snapshot.BrakeBiasText, SKColors.White);
    }

    private void DrawAeroDamage(SKCanvas canvas)
    {
        DrawPanel(canvas, 18, 242, 236, 58, "AERO DAMAGE");
        DrawDamageCard(canvas, 30, 264, 64, 25, "FL", _snapshot.FrontLeftWingDamage, _snapshot.FrontLeftWingText);
        DrawDamageCard(canvas, 104, 264, 64, 25, "FR", _snapshot.FrontRightWingDamage, _snapshot.FrontRightWingText);
        DrawDamageCard(canvas, 178, 264, 64, 25, "RW", _snapshot.RearWingDamage, _snapshot.RearWingText);
    }

    /// <summary>
    /// Rounded panel with a translucent fill and border; the title sits 10 units in and 16 down in
    /// cyan, so contents should start below y + 16.
    /// </summary>
    private static void DrawPanel(SKCanvas canvas, float x, float y, float width, float height, string title)
    {
        DrawRoundRect(canvas, x, y, width, height, 7, ColorPanel);
        DrawRoundRectStroke(canvas, x, y, width, height, 7, ColorPanelBorder, 1);
        DrawText(canvas, title, x + 10, y + 16, 11, new SKColor(74, 226, 255), SKTextAlign.Left, true);
    }

    /// <summary>
    /// Small label at the top left and a larger value right-aligned 6 units from the right edge,
    /// near the bottom of the card.
    /// </summary>
    private static void DrawMetricCard(SKCanvas canvas, float x, float y, float width, float height, string label, string value, SKColor valueColor)
    {
        DrawRoundRect(canvas, x, y, width, height, 5, new SKColor(24, 34, 45, 230));
        DrawText(canvas, label, x + 6, y + 12, 8, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, value, x + width - 6, y + 27, 14, valueColor, SKTextAlign.Right, true);
    }

    private static void DrawMiniValue(SKCanvas canvas, float x, float y, string label, string value)
    {
        DrawMiniValue(canvas, x, y, label, value, SKColors.White);
    }

    /// <summary>
    /// Label at y with the value 17 units below it, both left-aligned at x.
    /// </summary>
    private static void DrawMiniValue(SKCanvas canvas, float x, float y, string label, string value, SKColor valueColor)
    {
        DrawText(canvas, label, x, y, 9, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, value, x, y + 17, 14, valueColor, SKTextAlign.Left, true);
    }

    /// <summary>
    /// Track first, then a blurred glow and the solid fill at the same width, and the border last
    /// so it stays visible over the fill.
    /// </summary>
    private static void DrawPillBar(SKCanvas canvas, float x, float y, float width, float height, double fraction, SKColor fill, SKColor glowColor)
    {
        DrawRoundRect(canvas, x, y, width, height, height / 2f, ColorTrackDark);
        // For example, a 163-wide bar at fraction 0.5 fills 81.5 units. Fills narrower than half a
        // unit are skipped, so an empty value shows only the track.
        float fillWidth = (float)(width * Math.Clamp(fraction, 0d, 1d));
        if (fillWidth > 0.5f)
        {
            using var glowPaint = new SKPaint
            {
                Color = glowColor,
                IsAntialias = true,
                ImageFilter = SKImageFilter.CreateBlur(3, 3)
            };
            canvas.DrawRoundRect(x, y, fillWidth, height, height / 2f, height / 2f, glowPaint);
            DrawRoundRect(canvas, x, y, fillWidth, height, height / 2f, fill);
        }
        DrawRoundRectStroke(canvas, x, y, width, height, height / 2f, new SKColor(255, 255, 255, 55), 1);
    }

    /// <summary>
    /// The ERS store as a horizontal battery: a dark body with a light terminal cap on the right,
    /// filled with the stored energy (as a fraction of a full store) in the store colour with a
    /// soft glow. The part of the store that can no longer be deployed this lap is tinted red,
    /// with a light separator line where it begins.
    /// </summary>
    private void DrawBatteryBar(SKCanvas canvas, float x, float y, float width, float height)
    {
        // The cap is 5 units wide after a 1-unit gap and covers the middle 40% of the height. With
        // width 344 the body is 338 wide and the cap starts at x + 339.
        float capWidth = 5;
        float bodyWidth = width - capWidth - 1;
        DrawRoundRect(canvas, x + bodyWidth + 1, y + height * 0.3f, capWidth, height * 0.4f, 1.5f, ColorBatteryCap);
        DrawRoundRect(canvas, x, y, bodyWidth, height, 4, ColorTrackDark);

        // The fill is inset 3 units on every side: for a 338 by 23 body this is 332 by 17.
        float innerX = x + 3;
        float innerY = y + 3;
        float innerWidth = bodyWidth - 6;
        float innerHeight = height - 6;
        double store = Math.Clamp(_ersStoreFraction, 0d, 1d);
        // Reachable is clamped to the stored amount, so the red segment never has a negative
        // width. Example: store 0.6 and reachable 0.4 on 332 units give widths 199.2 and 132.8,
        // and the tint covers the last 66.4 of the fill.
        double reachable = Math.Clamp(_ersReachableFraction, 0d, store);
        float storeWidth = (float)(innerWidth * store);
        float reachableWidth = (float)(innerWidth * reachable);

        if (storeWidth > 0.5f)
        {
            using var glowPaint = new SKPaint
            {
                Color = ColorBatteryStore.WithAlpha(70),
                IsAntialias = true,
                ImageFilter = SKImageFilter.CreateBlur(3, 3)
            };
            canvas.DrawRoundRect(innerX, innerY, storeWidth, innerHeight, 2, 2, glowPaint);
            DrawRoundRect(canvas, innerX, innerY, storeWidth, innerHeight, 2, ColorBatteryStore);

            // The tint and separator appear only when the undeployable part is wider than half a
            // unit.
            if (storeWidth - reachableWidth > 0.5f)
            {
                DrawRect(canvas, innerX + reachableWidth, innerY, storeWidth - reachableWidth, innerHeight, ColorBatteryUnavailable);
                using var separatorPaint = new SKPaint { Color = ColorBatteryCap, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 1.5f };
                // The separator runs almost the full body height (y + 1 to y + height - 1), not
                // just the inset fill, so it stands out against the tint.
                canvas.DrawLine(innerX + reachableWidth, y + 1, innerX + reachableWidth, y + height - 1, separatorPaint);
            }
        }

        DrawRoundRectStroke(canvas, x, y, bodyWidth, height, 4, new SKColor(255, 255, 255, 55), 1);
    }

    /// <summary>
    /// Wear is read as a percentage. For example, wear 35 on an 85-wide card fills 35% of the
    /// 69-unit bar (24.15 units) in the yellow DamageColor band.
    /// </summary>
    private static void DrawTyreCard(SKCanvas canvas, float x, float y, float width, float height, string corner, string temp, int wear, string wearText, SKColor tempColor)
    {
        DrawRoundRect(canvas, x, y, width, height, 5, new SKColor(24, 34, 45, 232));
        DrawText(canvas, corner, x + 8, y + 15, 12, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, temp, x + width - 8, y + 17, 15, tempColor, SKTextAlign.Right, true);
        float barX = x + 8;
        float barY = y + 29;
        float barWidth = width - 16;
        float barHeight = 6;
        DrawRoundRect(canvas, barX, barY, barWidth, barHeight, 3, new SKColor(9, 12, 16, 220));
        DrawRoundRect(canvas, barX, barY, (float)(barWidth * Math.Clamp(wear / 100d, 0d, 1d)), barHeight, 3, DamageColor(wear));
        DrawText(canvas, "wear", barX, y + 47, 8, ColorMuted, SKTextAlign.Left, false);
        DrawText(canvas, wearText, x + width - 8, y + 49, 12, SKColors.White, SKTextAlign.Right, true);
    }

    /// <summary>
    /// Damage is clamped to 0..100 before the colour and the bar are chosen. For example, 40 fills
    /// 20 of the 50-unit bar in yellow, and 0 leaves only the dark track.
    /// </summary>
    private static void DrawDamageCard(SKCanvas canvas, float x, float y, float width, float height, string label, int damage, string text)
    {
        damage = Math.Clamp(damage, 0, 100);
        SKColor color = DamageColor(damage);
        DrawRoundRect(canvas, x, y, width, height, 5, new SKColor(24, 34, 45, 232));
        DrawText(canvas, label, x + 7, y + 15, 10, ColorMuted, SKTextAlign.Left, true);
        DrawText(canvas, text, x + width - 7, y + 15, 12, color, SKTextAlign.Right, true);
        float barX = x + 7;
        float barY = y + height - 8;
        float barWidth = width - 14;
        DrawRoundRect(canvas, barX, barY, barWidth, 4, 2, new SKColor(9, 12, 16, 220));
        if (damage > 0)
        {
            using var glowPaint = new SKPaint { Color = color.WithAlpha(90), IsAntialias = true, ImageFilter = SKImageFilter.CreateBlur(2, 2) };
            canvas.DrawRoundRect(barX, barY, barWidth * damage / 100f, 4, 2, 2, glowPaint);
            DrawRoundRect(canvas, barX, barY, barWidth * damage / 100f, 4, 2, color);
        }
    }

    /// <summary>
    /// With no gear text, neither the glow nor the gear is drawn. The glow starts above 50% rev
    /// lights. For example, 75 gives intensity 0.5, alpha 60 and radius 23 in amber; it turns
    /// orange from 80 and red from 90.
    /// </summary>
    private void DrawGear(SKCanvas canvas)
    {
        string gear = _snapshot.Gear ?? string.Empty;
        if (gear.Length == 0) return;

        byte lights = _snapshot.RevLightsPercent;

        if (lights > 50)
        {
            float intensity = (lights - 50) / 50f;
            byte alpha = (byte)(intensity * 120);

            SKColor glowColor;
            if (lights < 80)
                glowColor = new SKColor(255, 200, 0, alpha);
            else if (lights < 90)
                glowColor = new SKColor(255, 120, 0, alpha);
            else
                glowColor = new SKColor(255, 30, 0, alpha);

            float radius = 18 + intensity * 10;

            using var glowPaint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
                MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, 8),
                Color = glowColor
            };
            canvas.DrawCircle(144, 185, radius, glowPaint);
        }

        using var gearTypeface = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold);
        using var gearFont = new SKFont(gearTypeface, 48, 1f, 0);
        using var gearPaint = new SKPaint
        {
            Color = SKColors.White,
            IsAntialias = true
        };

        // MeasureText returns the glyph bounds relative to the drawing origin, so subtracting
        // their midpoints centres the glyphs on (144,185), the same point as the glow.
        var bounds = new SKRect();
        gearFont.MeasureText(gear, out bounds);

        canvas.DrawText(
            gear,
            144 - bounds.MidX,
            185 - bounds.MidY,
            gearFont,
            gearPaint);
    }

    /// <summary>
    /// Builds a Consolas typeface and font on every call and disposes them afterwards; null text is
    /// drawn as empty.
    /// </summary>
    private static void DrawConsolasText(SKCanvas canvas, string text, float x, float y, float size, SKColor color, SKTextAlign align)
    {
        using var typeface = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold);
        using var font = new SKFont(typeface, size, 1, 0) { Edging = SKFontEdging.SubpixelAntialias };
        using var paint = new SKPaint { Color = color, IsAntialias = true };
        canvas.DrawText(text ?? string.Empty, x, y, align, font, paint);
    }

    /// <summary>
    /// Takes start and end angles and converts them to a sweep. An end at or before the start draws
    /// nothing, which is how zero speed, RPM, throttle or brake disappear. The round caps extend
    /// slightly past both ends.
    /// </summary>
    private static void DrawArc(SKCanvas canvas, float cx, float cy, float radius, float strokeWidth, float startDeg, float endDeg, SKColor color)
    {
        if (endDeg <= startDeg) return;

        using var paint = new SKPaint
        {
            Color = color,
            IsAntialias = true,
            Style = SKPaintStyle.Stroke,
            StrokeWidth = strokeWidth,
            StrokeCap = SKStrokeCap.Round
        };
        using var path = new SKPath();
        path.AddArc(new SKRect(cx - radius, cy - radius, cx + radius, cy + radius), startDeg, endDeg - startDeg);
        canvas.DrawPath(path, paint);
    }

    /// <summary>
    /// Chooses between the two shared static typefaces. Only the per-call font and paint are
    /// disposed, never the shared typefaces.
    /// </summary>
    private static void DrawText(SKCanvas canvas, string text, float x, float y, float size, SKColor color, SKTextAlign align, bool bold)
    {
        using var font = new SKFont(bold ? TypefaceBold : TypefaceRegular, size, 1, 0) { Edging = SKFontEdging.SubpixelAntialias };
        using var paint = new SKPaint { Color = color, IsAntialias = true };
        canvas.DrawText(text ?? string.Empty, x, y, align, font, paint);
    }

    /// <summary>
    /// Resolves a relative URI through WPF's content stream lookup. A missing resource or any
    /// exception yields null, so the static fields can fall through to the next typeface.
    /// </summary>
    private static SKTypeface LoadTypeface(string resourcePath)
    {
        try
        {
            var info = Application.GetContentStream(new Uri(resourcePath, UriKind.Relative));
            if (info == null) return null;
            using var stream = info.Stream;
            return SKTypeface.FromStream(stream);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Flat grey track with a square fill; the border is drawn only when its colour has nonzero
    /// alpha, so a transparent colour means no border.
    /// </summary>
    private static void DrawBar(SKCanvas canvas, float x, float y, float width, float height, double fraction, SKColor fill, SKColor border)
    {
        DrawRect(canvas, x, y, width, height, new SKColor(51, 51, 51));
        DrawRect(canvas, x, y, (float)(width * Math.Clamp(fraction, 0, 1)), height, fill);
        if (border.Alpha > 0) DrawRectStroke(canvas, x, y, width, height, border, 1);
    }

    /// <summary>
    /// Font size is 58% of the box height, clamped to 10..16, and the baseline is lowered by 0.36
    /// of the size to centre the text vertically. For example, height 20 gives size 11.6 and a
    /// baseline about 14.2 below y.
    /// </summary>
    private static void DrawLabelBox(SKCanvas canvas, float x, float y, float width, float height, string text, SKColor fill, SKColor textColor)
    {
        DrawRect(canvas, x, y, width, height, fill);
        float fontSize = Math.Clamp(height * 0.58f, 10, 16);
        DrawText(canvas, text, x + width / 2, y + height / 2 + fontSize * 0.36f, fontSize, textColor, SKTextAlign.Center, true);
    }

    /// <summary>
    /// The primitives below each create an antialiased paint for a single call and dispose it when
    /// the call returns.
    /// </summary>
    private static void DrawRect(SKCanvas canvas, float x, float y, float width, float height, SKColor color)
    {
        using var paint = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Fill };
        canvas.DrawRect(x, y, width, height, paint);
    }

    private static void DrawRoundRect(SKCanvas canvas, float x, float y, float width, float height, float radius, SKColor color)
    {
        using var paint = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Fill };
        canvas.DrawRoundRect(x, y, width, height, radius, radius, paint);
    }

    private static void DrawRectStroke(SKCanvas canvas, float x, float y, float width, float height, SKColor color, float strokeWidth)
    {
        using var paint = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = strokeWidth };
        canvas.DrawRect(x, y, width, height, paint);
    }

    private static void DrawRoundRectStroke(SKCanvas canvas, float x, float y, float width, float height, float radius, SKColor color, float strokeWidth)
    {
        using var paint = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = strokeWidth };
        canvas.DrawRoundRect(x, y, width, height, radius, radius, paint);
    }

    private static void DrawCircle(SKCanvas canvas, float x, float y, float radius, SKColor color)
    {
        using var paint = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Fill };
        canvas.DrawCircle(x, y, radius, paint);
    }

    /// <summary>
    /// Always four slots: a null or short forecast array yields -1 for the missing entries, and
    /// DrawWeatherSymbol leaves those slots blank.
    /// </summary>
    private static void DrawWeatherForecastSymbols(SKCanvas canvas, int[] forecast, float startX, float centerY)
    {
        for (int i = 0; i < 4; i++)
        {
            int weather = forecast != null && i < forecast.Length ? forecast[i] : -1;
            DrawWeatherSymbol(canvas, weather, startX + 22f * i, centerY);
        }
    }

    /// <summary>
    /// 0 draws a sun, 1 a cloud with a small sun, 2 a cloud, 3 and 4 a cloud with two or three rain
    /// strokes, 5 and 6 a cloud with a bolt, and any other non-negative value a hollow ring.
    /// </summary>
    private static void DrawWeatherSymbol(SKCanvas canvas, int weather, float x, float y)
    {
        if (weather < 0) return;

        switch (weather)
        {
            case 0:
                DrawSunSymbol(canvas, x, y, new SKColor(255, 214, 50), 4.6f);
                break;
            case 1:
                DrawCloudSymbol(canvas, x, y, new SKColor(230, 238, 246), 0.82f);
                DrawSunSymbol(canvas, x - 4, y - 3, new SKColor(255, 214, 50), 3.6f);
                break;
            case 2:
                DrawCloudSymbol(canvas, x, y, new SKColor(182, 196, 210), 0.82f);
                break;
            case 3:
                DrawCloudSymbol(canvas, x, y - 1, new SKColor(143, 164, 184), 0.82f);
                DrawRainSymbol(canvas, x, y + 5, 2, new SKColor(76, 244, 255), 0.82f);
                break;
            case 4:
                DrawCloudSymbol(canvas, x, y - 1, new SKColor(95, 114, 134), 0.82f);
                DrawRainSymbol(canvas, x, y + 5, 3, new SKColor(22, 184, 255), 0.82f);
                break;
            case 5:
            case 6:
                DrawCloudSymbol(canvas, x, y - 2, new SKColor(109, 90, 168), 0.82f);
                DrawLightningSymbol(canvas, x, y + 3, 0.82f);
                break;
            default:
                using (var p = new SKPaint { Color = ColorMuted, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 1.5f })
                    canvas.DrawCircle(x, y, 4, p);
                break;
        }
    }

    /// <summary>
    /// Eight rays every 45 degrees, each running from 1.8 to 3.8 units beyond the disc's edge.
    /// </summary>
    private static void DrawSunSymbol(SKCanvas canvas, float x, float y, SKColor color, float radius)
    {
        DrawCircle(canvas, x, y, radius, color);
        using var p = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 1.3f };
        for (int i = 0; i < 8; i++)
        {
            double a = i * Math.PI / 4;
            float x1 = x + (float)Math.Cos(a) * (radius + 1.8f);
            float y1 = y + (float)Math.Sin(a) * (radius + 1.8f);
            float x2 = x + (float)Math.Cos(a) * (radius + 3.8f);
            float y2 = y + (float)Math.Sin(a) * (radius + 3.8f);
            canvas.DrawLine(x1, y1, x2, y2, p);
        }
    }

    /// <summary>
    /// Three overlapping circles on a rounded base, all offsets multiplied by scale around (x,y).
    /// </summary>
    private static void DrawCloudSymbol(SKCanvas canvas, float x, float y, SKColor color, float scale)
    {
        using var p = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Fill };
        canvas.DrawCircle(x - 5.5f * scale, y + 1.8f * scale, 4.7f * scale, p);
        canvas.DrawCircle(x - 0.5f * scale, y - 1.8f * scale, 6f * scale, p);
        canvas.DrawCircle(x + 6.2f * scale, y + 1.6f * scale, 4.8f * scale, p);
        canvas.DrawRoundRect(new SKRect(x - 10f * scale, y + 1.2f * scale, x + 11.5f * scale, y + 7.2f * scale), 3f * scale, 3f * scale, p);
    }

    private static void DrawRainSymbol(SKCanvas canvas, float x, float y, int drops, SKColor color, float scale)
    {
        using var p = new SKPaint { Color = color, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 1.5f };
        // Strokes are 7 * scale apart and centred on x. With 3 drops at scale 0.82 the first is
        // 5.74 left of x, giving strokes at x - 5.74, x and x + 5.74.
        float first = x - (drops - 1) * 3.5f * scale;
        for (int i = 0; i < drops; i++)
        {
            float sx = first + i * 7f * scale;
            canvas.DrawLine(sx + 1.5f * scale, y - 1.5f * scale, sx - 1.5f * scale, y + 3.5f * scale, p);
        }
    }

    /// <summary>
    /// A six-point closed bolt outline filled yellow, with every offset multiplied by scale.
    /// </summary>
    private static void DrawLightningSymbol(SKCanvas canvas, float x, float y, float scale)
    {
        using var path = new SKPath();
        path.MoveTo(x - 1f * scale, y - 7f * scale);
        path.LineTo(x - 6f * scale, y + 1f * scale);
        path.LineTo(x - 1.5f * scale, y + 1f * scale);
        path.LineTo(x - 4f * scale, y + 8f * scale);
        path.LineTo(x + 5.5f * scale, y - 2f * scale);
        path.LineTo(x + 1f * scale, y - 2f * scale);
        path.Close();
        using var p = new SKPaint { Color = new SKColor(255, 229, 56), IsAntialias = true, Style = SKPaintStyle.Fill };
        canvas.DrawPath(path, p);
    }

    /// <summary>
    /// Clamped to 0..100: below 20 is green, 20 to 59 is yellow, and 60 or more is red.
    /// </summary>
    private static SKColor DamageColor(int value)
    {
        value = Math.Clamp(value, 0, 100);
        if (value < 20) return new SKColor(70, 220, 120);
        if (value < 60) return new SKColor(236, 217, 29);
        return new SKColor(220, 50, 45);
    }

    /// <summary>
    /// Below 75 is blue, 75 to 105 is green, 106 to 115 is yellow, and above 115 is red.
    /// </summary>
    private static SKColor TyreTempColor(int value)
    {
        if (value < 75) return new SKColor(80, 145, 255);
        if (value <= 105) return new SKColor(70, 220, 120);
        if (value <= 115) return new SKColor(236, 217, 29);
        return new SKColor(220, 50, 45);
    }

    private static string CleanRainText(string text)
    {
        return (text ?? string.Empty).Replace("R: ", string.Empty);
    }

    #region Closing and Dragging Events
    /// <summary>
    /// Cancelling the close and hiding the window means a close request only takes the overlay off
    /// screen for two seconds before Delay shows it again.
    /// </summary>
    private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        Hide();
        e.Cancel = true;

        // wait 2 seconds then show again
        Delay(TimeSpan.FromSeconds(2), this, wnd => wnd.Show());
    }
    /// <summary>
    /// One-shot timer on the dispatcher: the tick stops the timer before running the action, so the
    /// action runs once, on the UI thread.
    /// </summary>
    private static void Delay<T>(TimeSpan ts, T state, Action<T> action)
    {
        var timer = new System.Windows.Threading.DispatcherTimer();
        timer.Tick += (s, _) => { timer.Stop(); action(state); };
        timer.Interval = ts;
        timer.Start();
    }
    private void Window_Closed(object sender, EventArgs e)
    {
        Close();
    }
    /// <summary>
    /// DragMove returns only after the mouse button is released, so Left and Top read afterwards
    /// are the final position that MainWindow stores.
    /// </summary>
    private void Window_MouseDown(object sender, MouseButtonEventArgs e)
    {
        if (e.LeftButton != MouseButtonState.Pressed) return;
        DragMove();

        MainWindow.pWidgetSkiaSpeedoX = Left;
        MainWindow.pWidgetSkiaSpeedoY = Top;
    }
    private void Window_Deactivated(object sender, EventArgs e)
    {
        // Regaining Topmost whenever the window loses activation keeps the overlay above
        // the game window.
        Topmost = false;
        Topmost = true;
    }
    #endregion
}
