/*
 * Draws a 620x120 two-driver ERS and power overlay with SkiaSharp. UpdateSnapshot stores the
 * latest snapshot under a lock and invalidates the canvas, and the paint handler copies the
 * snapshot out under the same lock. The handler then draws the panel, each driver's header,
 * battery icon and power bar, and finally the central battery readout. When either driver is
 * missing it draws only an empty-state label and a status line. Paints, paths and fonts are shared
 * fields reused by every helper, so each helper sets the colour and stroke it needs. Per-car bar
 * scales and per-team logo images are cached across repaints.
 */
using System;
using MahApps.Metro.IconPacks;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System.Globalization;

namespace TeamTelemetry_F1
{
    public partial class Widget6 : Window
    {
        /// <summary>
        /// Logical drawing size. The paint handler scales the canvas by pixel size divided by these
        /// values, so every coordinate below is in this 620x120 space whatever the window's pixel
        /// size.
        /// </summary>
        private const float CanvasWidth = 620f;
        private const float CanvasHeight = 120f;
        /// <summary>
        /// Side length, in pixels, of the square bitmap each SVG team logo is rasterised into; it
        /// is later drawn scaled into a 28x28 slot in the header.
        /// </summary>
        private const int TeamLogoRasterSize = 96;

        /// <summary>
        /// Palette in RGBA byte order, where the fourth argument is alpha. For example,
        /// ColorBatteryUnavailable has an alpha of 102 and is drawn partly transparent over the
        /// dark battery interior.
        /// </summary>
        private static readonly SKColor ColorBackground = new SKColor(6, 9, 15, 234);
        private static readonly SKColor ColorHeader = new SKColor(3, 5, 9, 242);
        private static readonly SKColor ColorTrack = new SKColor(59, 69, 81, 217);
        private static readonly SKColor ColorTrackDark = new SKColor(33, 40, 49, 232);
        private static readonly SKColor ColorText = SKColors.White;
        private static readonly SKColor ColorMuted = new SKColor(111, 120, 134, 255);
        private static readonly SKColor ColorCyan = new SKColor(47, 212, 232, 255);
        private static readonly SKColor ColorCyanBoost = new SKColor(124, 247, 255, 255);
        private static readonly SKColor ColorGreen = new SKColor(22, 224, 97, 255);
        private static readonly SKColor ColorBatteryValue = new SKColor(255, 209, 102, 255);
        private static readonly SKColor ColorBlueActive = new SKColor(47, 139, 255, 255);
        private static readonly SKColor ColorBatteryStore = new SKColor(65, 240, 180, 255);
        private static readonly SKColor ColorBatteryUnavailable = new SKColor(255, 92, 122, 102);
        private static readonly SKColor ColorBatteryCap = new SKColor(248, 252, 255, 255);
        private static readonly SKColor ColorBatteryOutline = new SKColor(47, 212, 232, 255);
        private static readonly SKColor ColorBatteryLightning = new SKColor(124, 247, 255, 255);
        private static readonly SKColor ColorPowerIce = new SKColor(240, 124, 43, 255);
        private static readonly SKColor ColorPowerTrack = new SKColor(43, 49, 59, 255);

        /// <summary>
        /// Guards _snapshot between UpdateSnapshot and its readers (the paint handler and the empty
        /// state). Each reader copies the nullable struct into a local under the lock and then
        /// draws from that copy.
        /// </summary>
        private readonly object _snapshotLock = new object();
        /// <summary>
        /// Shared paints whose Color and StrokeWidth are overwritten by each drawing helper. A
        /// setting left by one helper persists into the next, so any helper that relies on a value
        /// must assign it itself.
        /// </summary>
        private readonly SKPaint _fillPaint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill };
        private readonly SKPaint _strokePaint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke };
        private readonly SKPaint _textPaint = new SKPaint { IsAntialias = true };
        /// <summary>
        /// Reused paths, reset before each use so that no path is allocated per frame.
        /// </summary>
        private readonly SKPath _panelClipPath = new SKPath();
        private readonly SKPath _lightningPath = new SKPath();

        /// <summary>
        /// Stays null until the first UpdateSnapshot, which keeps the painter in the empty state.
        /// </summary>
        private MainWindow.DashboardOneUpdater.Widget6Snapshot? _snapshot;
        private SKTypeface _tfRegular = SKTypeface.Default;
        private SKTypeface _tfBold = SKTypeface.Default;

        /// <summary>
        /// Created once in InitSkiaResources, which the constructor calls before the window can
        /// paint.
        /// </summary>
        private SKFont _fontName;
        private SKFont _fontSmall;
        private SKFont _fontBar;
        private SKFont _fontBatteryLabel;
        private SKFont _fontBatteryPercent;
        private SKFont _fontPowerValue;
        private SKFont _fontPowerMax;
        /// <summary>
        /// Holds the rasterised logo per team id. Teams whose load failed go into
        /// _missingTeamLogos, so the SVG is not reloaded on every repaint.
        /// </summary>
        private readonly Dictionary<int, SKImage> _teamLogoImages = new Dictionary<int, SKImage>();
        private readonly HashSet<int> _missingTeamLogos = new HashSet<int>();
        /// <summary>
        /// Largest bar scale seen per car index. Entries only grow (see RememberPowerBarMax) and
        /// are never removed for the life of the window.
        /// </summary>
        private readonly Dictionary<int, double> _powerBarMaxByCar = new Dictionary<int, double>();

        public Widget6()
        {
            InitializeComponent();

            // Closing is intercepted by MainWindow_Closing, which cancels the close and shows the
            // window again later.
            this.Closing += MainWindow_Closing;

            // ProcessRenderMode is process-wide, so this applies to every WPF window in the
            // process, not only this one.
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
            InitSkiaResources();

            // The grid and canvas are held at 120 units to match CanvasHeight, which keeps
            // vertical scaling at one logical unit per device-independent unit.
            this.Height = 168;
            RootGrid.Height = 120;
            ErsCanvas.Height = 120;
        }

        private void InitSkiaResources()
        {
            // Fallback chain: the embedded regular font, else Consolas Bold by family name; the
            // bold face falls back to whatever the regular face resolved to. Any exception resets
            // both faces to the default typeface.
            try
            {
                _tfRegular = LoadTypeface("/Fonts/Formula1-Regular_web_0.ttf")
                             ?? SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold);

                _tfBold = LoadTypeface("/Fonts/Formula1-Bold_web_0.ttf") ?? _tfRegular;
            }
            catch
            {
                _tfRegular = SKTypeface.Default;
                _tfBold = SKTypeface.Default;
            }

            // Sizes are in canvas units; the third argument is horizontal scale (1) and the fourth
            // is skew (0).
            _fontName = new SKFont(_tfBold, 20f, 1f, 0f);
            _fontSmall = new SKFont(_tfRegular, 12f, 1f, 0f);
            _fontBar = new SKFont(_tfBold, 13f, 1f, 0f);
            _fontBatteryLabel = new SKFont(_tfBold, 16f, 1f, 0f);
            _fontBatteryPercent = new SKFont(_tfBold, 18f, 1f, 0f);
            _fontPowerValue = new SKFont(_tfBold, 11f, 1f, 0f);
            _fontPowerMax = new SKFont(_tfRegular, 9f, 1f, 0f);
        }

        /// <summary>
        /// Reads a typeface from an application content file. It returns null when the resource is
        /// absent or anything throws, so the caller's ?? fallback takes over; the content stream is
        /// disposed when the method returns.
        /// </summary>
        private static SKTypeface? LoadTypeface(string resourcePath)
        {
            try
            {
                var resource = Application.GetContentStream(new Uri(resourcePath, UriKind.Relative));
                if (resource == null)
                    return null;

                using var stream = resource.Stream;
                return SKTypeface.FromStream(stream, 0);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the snapshot and requests a repaint. Any exception from InvalidateVisual is
        /// swallowed, so the new snapshot is stored even when the repaint request fails.
        /// </summary>
        public void UpdateSnapshot(MainWindow.DashboardOneUpdater.Widget6Snapshot snapshot)
        {
            lock (_snapshotLock)
                _snapshot = snapshot;

            try
            {
                ErsCanvas.InvalidateVisual();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repaints with the snapshot already stored, without changing it.
        /// </summary>
        public void RefreshVisual()
        {
            try
            {
                ErsCanvas.InvalidateVisual();
            }
            catch
            {
            }
        }

        private void ErsCanvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            // Example: a 1240x240 pixel surface gives a scale of 2 on both axes; if the surface
            // aspect differs from 620:120, the two axes scale unequally.
            canvas.Scale(e.Info.Width / CanvasWidth, e.Info.Height / CanvasHeight);

            MainWindow.DashboardOneUpdater.Widget6Snapshot? snapshot;
            lock (_snapshotLock)
                snapshot = _snapshot;

            // The panel is drawn before the driver check, so the empty state also gets its
            // background.
            DrawPanel(canvas);

            if (!TrySelectDrivers(snapshot, out var left, out var right))
            {
                DrawEmptyState(canvas);
                return;
            }

            // Headers go first, then both energy modules; the centre battery block is drawn last,
            // on top.
            DrawDriverHeader(canvas, left, true);
            DrawDriverHeader(canvas, right, false);
            DrawLeftEnergy(canvas, left);
            DrawRightEnergy(canvas, right);
            DrawCenterBattery(canvas, left, right);
        }

        /// <summary>
        /// Returns true only when both drivers are flagged present. When HasDrivers is true the
        /// outs are filled even if one side is missing, but the paint handler ignores them whenever
        /// this returns false.
        /// </summary>
        private static bool TrySelectDrivers(
            MainWindow.DashboardOneUpdater.Widget6Snapshot? snapshot,
            out MainWindow.DashboardOneUpdater.Widget6DriverSnapshot left,
            out MainWindow.DashboardOneUpdater.Widget6DriverSnapshot right)
        {
            left = default;
            right = default;

            if (snapshot is null || !snapshot.Value.HasDrivers)
                return false;

            left = snapshot.Value.LeftDriver;
            right = snapshot.Value.RightDriver;
            return snapshot.Value.HasLeftDriver && snapshot.Value.HasRightDriver;
        }

        /// <summary>
        /// The panel behind everything: a rounded dark background over the whole 620x120 area and
        /// the darker header band with the two drivers' names, clipped to the panel's rounded
        /// corners (as Widget3 draws its panel).
        /// </summary>
        private void DrawPanel(SKCanvas canvas)
        {
            var rect = new SKRect(0, 0, CanvasWidth, CanvasHeight);
            _fillPaint.Color = ColorBackground;
            canvas.DrawRoundRect(rect, 8f, 8f, _fillPaint);

            // Save and Restore scope the rounded clip to the header fill, which is what rounds the
            // header band's top corners without the clip carrying over into later drawing.
            canvas.Save();
            _panelClipPath.Reset();
            _panelClipPath.AddRoundRect(rect, 8f, 8f);
            canvas.ClipPath(_panelClipPath, SKClipOperation.Intersect, true);
            _fillPaint.Color = ColorHeader;
            canvas.DrawRect(new SKRect(0, 0, CanvasWidth, 40f), _fillPaint);
            canvas.Restore();
        }

        /// <summary>
        /// A soft glow around the MGU-K part of the power bar, drawn before the bar itself. It
        /// takes the bar's colour and is stronger while overtake / boost is active; without
        /// overtake available there is no glow.
        /// </summary>
        private void DrawMgukGlow(SKCanvas canvas, SKRect rect, PowerVisualState power)
        {
            // The glow is skipped only when boost, overtake active, overtake available and deploy
            // mode 3 are all false. The colour priority (boost, then active, then deploy mode 3,
            // else cyan) is the same order DrawPowerModule uses for the MGU-K fill.
            bool strong = power.BoostMode || power.OvertakeActive;
            if (!strong && !power.OvertakeAvailable && !power.DeployMode3)
                return;

            var color = power.BoostMode
                ? ColorCyanBoost
                : power.OvertakeActive
                    ? ColorBlueActive
                    : power.DeployMode3
                        ? ColorCyanBoost
                        : ColorCyan;

            // Created and disposed per call because it carries a blur mask filter. The strong glow
            // uses alpha 150, blur sigma 5 and a 3-unit inflate; the weak glow uses 80, 3 and 2.
            using var glowPaint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
                Color = color.WithAlpha(strong ? (byte)150 : (byte)80),
                MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, strong ? 5f : 3f)
            };

            // SKRect is a struct, so inflating this copy leaves the caller's MGU-K rectangle
            // unchanged.
            var glow = rect;
            glow.Inflate(strong ? 3f : 2f, strong ? 3f : 2f);
            canvas.DrawRect(glow, glowPaint);
        }

        private void DrawEmptyState(SKCanvas canvas)
        {
            DrawText(canvas, "ERS", 310, 72, _fontBatteryLabel, ColorMuted, SKTextAlign.Center);

            // The snapshot is read again here, so the status reflects the latest stored value,
            // which may differ from the copy the paint handler tested.
            MainWindow.DashboardOneUpdater.Widget6Snapshot? snapshot;
            lock (_snapshotLock)
                snapshot = _snapshot;

            // "UPD ON" requires MainWindow.dashboardOneUpdater to exist and report IsAlive. "SNAP
            // YES" here normally means a snapshot exists but lacks one or both drivers.
            var updaterState = MainWindow.dashboardOneUpdater != null && MainWindow.dashboardOneUpdater.IsAlive ? "UPD ON" : "UPD OFF";
            var snapState = snapshot.HasValue ? "SNAP YES" : "SNAP NO";
            DrawText(canvas, updaterState + "  " + snapState, 310, 110, _fontSmall, SKColors.White, SKTextAlign.Center);
        }

        private void DrawDriverHeader(
            SKCanvas canvas,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row,
            bool leftSide)
        {
            // Position is clamped to at least 1, so a 0 or negative position is shown as "1".
            var position = Math.Max(1, row.Position).ToString(CultureInfo.InvariantCulture);
            var name = TrimName(row.Name);
            var teamColor = TeamColor(row);

            // The left layout has the position at x 18, the logo at 50 to 78, the name from 86,
            // and the underline from 86 to 242. The right side mirrors each of these about the 620
            // width: 602, 542 to 570, a name ending at 534, and an underline from 378 to 534.
            if (leftSide)
            {
                DrawText(canvas, position, 18f, 25f, _fontName, ColorText, SKTextAlign.Left);

                // Team logo sits directly to the right of the position, then the driver name.
                DrawTeamLogo(canvas, row.TeamId, new SKRect(50f, 6f, 78f, 34f));
                DrawText(canvas, name, 86f, 25f, _fontName, ColorText, SKTextAlign.Left);

                // Underline in the team colour.
                DrawTeamUnderline(canvas, 86f, 31f, 156f, teamColor);
            }
            else
            {
                DrawText(canvas, position, 602f, 25f, _fontName, ColorText, SKTextAlign.Right);

                // Mirrored: team logo sits directly to the left of the position.
                DrawTeamLogo(canvas, row.TeamId, new SKRect(542f, 6f, 570f, 34f));
                DrawText(canvas, name, 534f, 25f, _fontName, ColorText, SKTextAlign.Right);

                // Underline in the team colour.
                DrawTeamUnderline(canvas, 378f, 31f, 156f, teamColor);
            }
        }

        private void DrawTeamUnderline(SKCanvas canvas, float x, float y, float width, SKColor color)
        {
            _fillPaint.Color = color;
            // A 3-unit bar starting 6 units below the name baseline at y 25.
            canvas.DrawRect(new SKRect(x, y, x + width, y + 3f), _fillPaint);
        }

        private void DrawLeftEnergy(SKCanvas canvas, MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row)
        {
            // The battery icon slot sits just inside the power bar. Left: bar 15 to 191, battery
            // 198 to 232. Right: battery 388 to 422, bar 429 to 605, mirrored about the 620 width.
            DrawBatteryIcon(canvas, new SKRect(198f, 53f, 232f, 110f), GetBatteryVisualState(row));
            DrawPowerModule(canvas, new SKRect(15f, 50f, 191f, 105f), row, true);
        }

        private void DrawRightEnergy(SKCanvas canvas, MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row)
        {
            DrawBatteryIcon(canvas, new SKRect(388f, 53f, 422f, 110f), GetBatteryVisualState(row));
            DrawPowerModule(canvas, new SKRect(429f, 50f, 605f, 105f), row, false);
        }

        private void DrawCenterBattery(
            SKCanvas canvas,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot left,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot right)
        {
            // The two values sit on baseline 92 on either side of centre x 310. The left value is
            // right-aligned ending at 295 and the right value is left-aligned starting at 325,
            // leaving 15 units on each side for the lightning bolt.
            DrawText(canvas, "BATTERY", 310, 60, _fontBatteryLabel, ColorText, SKTextAlign.Center);
            DrawLightning(canvas, 310, 84, 10f, ColorBatteryLightning);
            DrawBatteryValue(canvas, 295, 92, FormatBattery(left.ErsBatteryPercent, left.TelemetryPublic), false);
            DrawBatteryValue(canvas, 325, 92, FormatBattery(right.ErsBatteryPercent, right.TelemetryPublic), true);
        }

        private void DrawDebugLine(
            SKCanvas canvas,
            MainWindow.DashboardOneUpdater.Widget6Snapshot? snapshot,
            bool hasDrivers,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot left,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot right)
        {
        }

        /// <summary>
        /// Prefers Application.Current.MainWindow, otherwise the first MainWindow found among the
        /// open windows. Returns null when there is no current application.
        /// </summary>
        private static MainWindow? ResolveMainWindow()
        {
            if (Application.Current == null)
                return null;

            if (Application.Current.MainWindow is MainWindow mw)
                return mw;

            foreach (Window w in Application.Current.Windows)
            {
                if (w is MainWindow main)
                    return main;
            }

            return null;
        }

        /// <summary>
        /// The fractions are multiplied by the inner battery height in DrawBatteryIcon, so 0.5
        /// fills half the interior.
        /// </summary>
        private readonly struct BatteryVisualState
        {
            public BatteryVisualState(
                bool hasData,
                double storePercent,
                double storeFraction,
                double reachableFraction)
            {
                HasData = hasData;
                StorePercent = storePercent;
                StoreFraction = storeFraction;
                ReachableFraction = reachableFraction;
            }

            public bool HasData { get; }
            public double StorePercent { get; }
            public double StoreFraction { get; }
            public double ReachableFraction { get; }
        }

        /// <summary>
        /// GetPowerVisualState fills MaxIcePower and MaxMgukPower with 0 and sets MaxTotalPower to
        /// the per-car bar scale. DrawPowerModule divides both segments by that one scale.
        /// </summary>
        private readonly struct PowerVisualState
        {
            public PowerVisualState(
                bool hasData,
                double icePower,
                double mgukPower,
                double maxIcePower,
                double maxMgukPower,
                double maxTotalPower,
                bool overtakeAvailable,
                bool overtakeActive,
                bool deployMode3,
                bool boostMode)
            {
                HasData = hasData;
                IcePower = icePower;
                MgukPower = mgukPower;
                MaxIcePower = maxIcePower;
                MaxMgukPower = maxMgukPower;
                MaxTotalPower = maxTotalPower;
                OvertakeAvailable = overtakeAvailable;
                OvertakeActive = overtakeActive;
                DeployMode3 = deployMode3;
                BoostMode = boostMode;
            }

            public bool HasData { get; }
            public double IcePower { get; }
            public double MgukPower { get; }
            public double MaxIcePower { get; }
            public double MaxMgukPower { get; }
            public double MaxTotalPower { get; }
            public bool OvertakeAvailable { get; }
            public bool OvertakeActive { get; }
            public bool DeployMode3 { get; }
            public bool BoostMode { get; }
        }

        private PowerVisualState GetPowerVisualState(
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row)
        {
            // HasData comes from TelemetryPublic, so a driver without public telemetry gets the NO
            // DATA badge instead of bars.
            var power = row.PowerState;

            // Keep one stable bar scale per driver. The scale may grow if larger
            // values appear later, but it never shrinks again.
            var liveMax = RememberPowerBarMax(
                row.CarIndex,
                Math.Max(
                    power.MaxTotalPower,
                    power.IcePower + power.MgukPower));

            // A floor of 1 keeps the divisions in DrawPowerModule away from zero when nothing
            // positive has been seen yet.
            liveMax = Math.Max(liveMax, 1.0);

            return new PowerVisualState(
                row.TelemetryPublic,
                power.IcePower,
                power.MgukPower,
                0.0,
                0.0,
                liveMax,
                power.OvertakeAvailable,
                power.OvertakeActive,
                power.DeployMode3,
                power.BoostMode);
        }

        /// <summary>
        /// Negative candidates count as 0. A negative car index is not cached and just returns the
        /// candidate. Otherwise the stored value is raised when the candidate is larger, and the
        /// larger of the two is returned.
        /// </summary>
        private double RememberPowerBarMax(int carIndex, double candidateMax)
        {
            candidateMax = Math.Max(0.0, candidateMax);

            if (carIndex < 0)
                return candidateMax;

            if (_powerBarMaxByCar.TryGetValue(carIndex, out var remembered))
            {
                if (candidateMax > remembered)
                    _powerBarMaxByCar[carIndex] = candidateMax;

                return Math.Max(remembered, candidateMax);
            }

            _powerBarMaxByCar[carIndex] = candidateMax;
            return candidateMax;
        }

        private void DrawPowerModule(
            SKCanvas canvas,
            SKRect rect,
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row,
            bool leftSide)
        {
            var power = GetPowerVisualState(row);

            // The header and value colour share one priority: boost, then overtake active, then
            // deploy mode 3 with overtake available, then overtake available, else muted.
            var valueColor = power.BoostMode
                ? ColorCyanBoost
                : power.OvertakeActive
                    ? ColorBlueActive
                    : power.DeployMode3 && power.OvertakeAvailable
                        ? ColorCyanBoost
                        : power.OvertakeAvailable
                            ? ColorCyan
                            : ColorMuted;

            var header = power.BoostMode
                ? "OVERTAKE BOOST"
                : power.OvertakeActive
                    ? "OVERTAKE ACTIVE"
                    : power.OvertakeAvailable
                        ? "OVERTAKE AVAILABLE"
                        : "OVERTAKE";

            // For the left rect with top 50, the header baseline is at 63, the track spans 78 to
            // 90, and the kW labels sit on baseline 102.
            var headerY = rect.Top + 13f;
            var trackTop = rect.Top + 28f;
            var trackHeight = 12f;
            var trackBottom = trackTop + trackHeight;
            var centerX = rect.MidX;

            DrawText(canvas, header, centerX, headerY, _fontPowerValue, valueColor, SKTextAlign.Center);

            var track = new SKRect(rect.Left, trackTop, rect.Right, trackBottom);

            _fillPaint.Color = ColorPowerTrack;
            // The empty track is drawn before the data check, so the grey track still shows behind
            // the NO DATA badge.
            canvas.DrawRect(track, _fillPaint);

            if (!power.HasData)
            {
                DrawNoDataBadgeCentered(canvas, centerX, trackBottom + 12f, "NO DATA", _fontPowerMax);
                return;
            }

            // Each share is clamped to 0..1 separately, so a negative power draws nothing while
            // its label still shows the signed number.
            var icePercent = Math.Clamp(power.IcePower / power.MaxTotalPower, 0, 1);
            var mgukPercent = Math.Clamp(power.MgukPower / power.MaxTotalPower, 0, 1);

            // ERS MGU-K is always drawn as continuation of ICE.
            var icePx = (float)(track.Width * icePercent);
            var mgukPx = (float)(track.Width * mgukPercent);

            // Segments of 0.5 units or less are skipped. The MGU-K segment still starts at
            // track.Left + icePx even when the ICE part was too small to draw.
            if (icePx > 0.5f)
            {
                _fillPaint.Color = ColorPowerIce;
                canvas.DrawRect(new SKRect(track.Left, track.Top, track.Left + icePx, track.Bottom), _fillPaint);
            }

            var mgukColor = power.BoostMode
                ? ColorCyanBoost
                : power.OvertakeActive
                    ? ColorBlueActive
                    : power.DeployMode3
                        ? ColorCyanBoost
                        : ColorCyan;

            if (mgukPx > 0.5f)
            {
                // The right edge is capped at the track end. Example: width 176, ICE share 0.6
                // (105.6) and MGU-K share 0.5 (88) would reach 208.6, so the MGU-K segment stops
                // at 191 and is 85.4 wide.
                var mgukRect = new SKRect(
                    track.Left + icePx,
                    track.Top,
                    Math.Min(track.Right, track.Left + icePx + mgukPx),
                    track.Bottom);

                // The glow is drawn first so that the solid fill covers its centre.
                DrawMgukGlow(canvas, mgukRect, power);

                _fillPaint.Color = mgukColor;
                canvas.DrawRect(mgukRect, _fillPaint);
            }

            // Power is divided by 1000 and rounded to a whole number, so 543210 becomes "543 kW".
            var iceLabel = (power.IcePower / 1000.0).ToString("0", CultureInfo.InvariantCulture) + " kW";
            var mgukLabel = (power.MgukPower / 1000.0).ToString("0", CultureInfo.InvariantCulture) + " kW";

            // Normal kW numbers are intentionally tiny: 9px, no visible rectangle.
            var valueY = trackBottom + 12f;
            DrawText(canvas, iceLabel, rect.Left, valueY, _fontPowerMax, ColorText, SKTextAlign.Left);
            DrawText(canvas, mgukLabel, rect.Right, valueY, _fontPowerMax, ColorText, SKTextAlign.Right);
        }

        /// <summary>
        /// The ratio is the total shrink split over both sides. Example: width 40 with ratio 0.1
        /// moves each side in by 2.
        /// </summary>
        private static SKRect InsetRect(SKRect rect, float ratio)
        {
            var inset = rect.Width * ratio * 0.5f;
            var vertical = rect.Height * ratio * 0.5f;
            return new SKRect(rect.Left + inset, rect.Top + vertical, rect.Right - inset, rect.Bottom - vertical);
        }

        private Widget6.BatteryVisualState GetBatteryVisualState(
            MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row)
        {
            // Copies the updater's battery fields into the local drawing struct unchanged.
            var battery = row.BatteryState;
            return new Widget6.BatteryVisualState(
                battery.HasData,
                battery.StorePercent,
                battery.StoreFraction,
                battery.ReachableFraction);
        }

        private void DrawBatteryIcon(SKCanvas canvas, SKRect rect, Widget6.BatteryVisualState state)
        {
            // The icon is drawn 10% smaller than its slot, 5% inset on each side.
            var inflateX = rect.Width * 0.05f;
            var inflateY = rect.Height * 0.05f;

            // For a 34x57 slot, the body is inset by 1.7 horizontally and 2.85 vertically.
            var body = new SKRect(
                rect.Left + inflateX,
                rect.Top + inflateY,
                rect.Right - inflateX,
                rect.Bottom - inflateY);

            // The cap is 8 units narrower on each side than the body. It runs from 7 units above
            // the body top to 1 unit below, so it overlaps the outline stroke.
            var cap = new SKRect(
                body.Left + 8f,
                body.Top - 7f,
                body.Right - 8f,
                body.Top + 1f);

            // The inner area sits 6 units inside the body on every side. Its height is what the
            // stored and reachable fractions are measured against.
            var inner = new SKRect(
                body.Left + 6f,
                body.Top + 6f,
                body.Right - 6f,
                body.Bottom - 6f);

            _strokePaint.Color = ColorBatteryOutline;
            _strokePaint.StrokeWidth = 3f;
            canvas.DrawRoundRect(body, 4f, 4f, _strokePaint);

            _fillPaint.Color = ColorBatteryOutline;
            canvas.DrawRoundRect(cap, 3f, 3f, _fillPaint);

            // Empty telemetry state keeps the red "nothing sent" look.
            // Normal case: inner height represents the current stored energy fraction,
            // and the band above it up to the reachable fraction is shown separately.
            _fillPaint.Color = ColorTrackDark;
            canvas.DrawRoundRect(inner, 3f, 3f, _fillPaint);

            if (state.HasData)
            {
                // Example: an inner height of about 39.3 and a StoreFraction of 0.4 put the fill
                // top about 15.7 above the inner bottom.
                var currentTopY = inner.Bottom - (float)(inner.Height * state.StoreFraction);
                var reachableTopY = inner.Bottom - (float)(inner.Height * state.ReachableFraction);

                if (state.ReachableFraction > state.StoreFraction)
                {
                    // This tints the region from the inner top down to the reachable line. It is
                    // drawn only when the reachable fraction exceeds the stored one.
                    var reachableRect = new SKRect(inner.Left, inner.Top, inner.Right, reachableTopY);
                    _fillPaint.Color = ColorBatteryUnavailable;
                    canvas.DrawRect(reachableRect, _fillPaint);
                }

                if (state.StoreFraction > 0.0)
                {
                    var fillRect = new SKRect(inner.Left, currentTopY, inner.Right, inner.Bottom);
                    _fillPaint.Color = ColorBatteryStore;
                    canvas.DrawRect(fillRect, _fillPaint);
                }

                // The separator marks the reachable level and extends 1 unit past the inner area
                // on each side.
                var separatorY = reachableTopY;

                _strokePaint.Color = ColorBatteryCap;
                _strokePaint.StrokeWidth = 1.5f;
                canvas.DrawLine(inner.Left - 1f, separatorY, inner.Right + 1f, separatorY, _strokePaint);
            }
            else
            {
                // Without data, a dark red overlay covers the dark interior instead of any fill.
                _fillPaint.Color = new SKColor(60, 18, 18, 204);
                canvas.DrawRoundRect(inner, 3f, 3f, _fillPaint);
            }

            // The bolt is drawn last, so it sits over the fill, the tint and the separator.
            DrawLightning(canvas, body.MidX, body.MidY + 2.0f, 5.4f, ColorBatteryLightning);
        }

        private void DrawLightning(SKCanvas canvas, float centerX, float centerY, float scale, SKColor color)
        {
            _lightningPath.Reset();
            // A six-point bolt spanning ±1.4×scale vertically and ±0.8×scale horizontally. Scale
            // 10 gives about 28 by 16 units; the 5.4 used in the battery gives about 15 by 9.
            _lightningPath.MoveTo(centerX + (scale * 0.2f), centerY - (scale * 1.4f));
            _lightningPath.LineTo(centerX - (scale * 0.8f), centerY + (scale * 0.1f));
            _lightningPath.LineTo(centerX - (scale * 0.1f), centerY + (scale * 0.1f));
            _lightningPath.LineTo(centerX - (scale * 0.3f), centerY + (scale * 1.4f));
            _lightningPath.LineTo(centerX + (scale * 0.8f), centerY - (scale * 0.2f));
            _lightningPath.LineTo(centerX + (scale * 0.1f), centerY - (scale * 0.2f));
            _lightningPath.Close();

            _fillPaint.Color = color;
            canvas.DrawPath(_lightningPath, _fillPaint);
        }

        private void DrawText(
            SKCanvas canvas,
            string text,
            float x,
            float y,
            SKFont font,
            SKColor color,
            SKTextAlign align)
        {
            _textPaint.Color = color;
            // Null text draws as empty. Alignment is relative to x, so Right ends the text at x
            // and Center centres it on x.
            canvas.DrawText(text ?? string.Empty, x, y, align, font, _textPaint);
        }


        private void DrawBatteryValue(SKCanvas canvas, float x, float y, string text, bool alignLeft)
        {
            // "NO DATA" is what FormatBattery returns when telemetry is not public, and that exact
            // string is what switches to the badge.
            if (text == "NO DATA")
            {
                DrawNoDataBadge(canvas, x, y, text, alignLeft);
                return;
            }

            DrawText(
                canvas,
                text,
                x,
                y,
                _fontBatteryPercent,
                ColorBatteryValue,
                alignLeft ? SKTextAlign.Left : SKTextAlign.Right);
        }

        private void DrawNoDataBadge(SKCanvas canvas, float x, float y, string text, bool alignLeft)
        {
            // The badge font is 2 units smaller than the percent font, with a floor of 1, so 18
            // becomes 16. It is disposed at the end of the call.
            using var badgeFont = new SKFont(
                _fontBatteryPercent.Typeface,
                Math.Max(1.0f, _fontBatteryPercent.Size - 2.0f),
                1f,
                0f);

            var textWidth = badgeFont.MeasureText(text);
            var paddingX = 7f;
            var paddingY = 4f;

            // At size 16, the height is 16 + 8 = 24 and the top is y − 19, so the box spans from
            // 19 above the baseline to 5 below it. The width is the text width plus 14.
            var width = textWidth + (paddingX * 2.0f);
            var height = badgeFont.Size + (paddingY * 2.0f);
            // The badge grows away from the centre. Left-aligned badges start at x and
            // right-aligned badges end at x, matching DrawBatteryValue's text alignment.
            var left = alignLeft ? x : x - width;
            var top = y - badgeFont.Size - paddingY + 1f;

            var badge = new SKRect(left, top, left + width, top + height);

            _fillPaint.Color = new SKColor(60, 18, 18, 242);
            canvas.DrawRoundRect(badge, 5f, 5f, _fillPaint);

            _strokePaint.Color = new SKColor(209, 2, 18, 255);
            _strokePaint.StrokeWidth = 1.5f;
            _strokePaint.IsAntialias = true;
            _strokePaint.Style = SKPaintStyle.Stroke;
            canvas.DrawRoundRect(badge, 5f, 5f, _strokePaint);
            _strokePaint.Style = SKPaintStyle.Fill;

            DrawText(canvas, text, badge.MidX, y, badgeFont, SKColors.White, SKTextAlign.Center);
        }

        /// <summary>
        /// A centred variant using the caller's font. With the 9-unit power font and 3 units of
        /// vertical padding, the box runs from y − 11 to y + 4, centred on x.
        /// </summary>
        private void DrawNoDataBadgeCentered(SKCanvas canvas, float x, float y, string text, SKFont font)
        {
            var textWidth = font.MeasureText(text);
            var paddingX = 7f;
            var paddingY = 3f;

            var width = textWidth + (paddingX * 2.0f);
            var height = font.Size + (paddingY * 2.0f);
            var left = x - (width * 0.5f);
            var top = y - font.Size - paddingY + 1f;

            var badge = new SKRect(left, top, left + width, top + height);

            _fillPaint.Color = new SKColor(60, 18, 18, 242);
            canvas.DrawRoundRect(badge, 5f, 5f, _fillPaint);

            _strokePaint.Color = new SKColor(209, 2, 18, 255);
            _strokePaint.StrokeWidth = 1.5f;
            _strokePaint.IsAntialias = true;
            _strokePaint.Style = SKPaintStyle.Stroke;
            canvas.DrawRoundRect(badge, 5f, 5f, _strokePaint);
            _strokePaint.Style = SKPaintStyle.Fill;

            DrawText(canvas, text, badge.MidX, y, font, SKColors.White, SKTextAlign.Center);
        }

        private static string FormatBattery(double percentage, bool telemetryPublic)
        {
            if (!telemetryPublic)
                return "NO DATA";

            // The value is clamped to 0..100 and rounded, so 87.6 becomes "88%" and −5 becomes
            // "0%".
            return Math.Clamp(percentage, 0, 100).ToString("0", CultureInfo.InvariantCulture) + "%";
        }

        /// <summary>
        /// Null, empty or whitespace names become "DRIVER". Otherwise the name is trimmed,
        /// upper-cased and cut to 12 characters, so "  abcdefghijklmnop" becomes "ABCDEFGHIJKL".
        /// </summary>
        private static string TrimName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return "DRIVER";

            var value = name.Trim().ToUpperInvariant();
            return value.Length > 12 ? value.Substring(0, 12) : value;
        }

        private static SKColor TeamColor(MainWindow.DashboardOneUpdater.Widget6DriverSnapshot row)
        {
            // The alpha is forced to 255, so the underline is always opaque.
            return new SKColor(row.TeamColorR, row.TeamColorG, row.TeamColorB, 255);
        }

        /// <summary>
        /// A missing logo leaves its slot blank; the position and name keep their fixed
        /// coordinates.
        /// </summary>
        private void DrawTeamLogo(SKCanvas canvas, int teamId, SKRect dest)
        {
            var image = GetSvgTeamLogoImage(teamId);
            if (image == null)
                return;

            // The SVG is converted once per team to a small Skia image and reused on repaints.
            canvas.DrawImage(image, dest, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
        }

        private SKImage GetSvgTeamLogoImage(int teamId)
        {
            // The range check runs against the current MainWindow.mTeamLogoSVG count on every
            // call. Ids out of range are not added to the missing set.
            if (teamId < 0 || teamId >= MainWindow.mTeamLogoSVG.Count)
                return null;

            // The lookup order is cached image, then known-missing, then load. A team therefore
            // loads at most once per window, whether the load succeeds or fails.
            if (_teamLogoImages.TryGetValue(teamId, out var cached))
                return cached;

            if (_missingTeamLogos.Contains(teamId))
                return null;

            try
            {
                var uri = MainWindow.mTeamLogoSVG[teamId];
                // Only URIs ending in ".svg" (any case) are rendered; any other entry is marked
                // missing.
                if (uri == null || !uri.OriginalString.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                var resource = Application.GetResourceStream(NormalizeResourceUri(uri));
                if (resource == null)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                using var stream = resource.Stream;
                var svg = new Svg.Skia.SKSvg();
                svg.Load(stream);
                var picture = svg.Picture;
                // An empty or zero-sized picture would make the fit scale in RenderPictureToImage
                // divide by zero, so it is marked missing instead.
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                var image = RenderPictureToImage(picture, TeamLogoRasterSize);
                if (image == null)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                _teamLogoImages[teamId] = image;
                return image;
            }
            catch (Exception)
            {
                _missingTeamLogos.Add(teamId);
                return null;
            }
        }

        /// <summary>
        /// Example: "Logos\\a.svg" becomes "/Logos/a.svg".
        /// </summary>
        private static Uri NormalizeResourceUri(Uri uri)
        {
            // Normalise path separators and force an application-relative URI.
            var value = uri.OriginalString.Replace('\\', '/');
            if (!value.StartsWith("/", StringComparison.Ordinal))
                value = "/" + value;

            return new Uri(value, UriKind.Relative);
        }

        private static SKImage RenderPictureToImage(SKPicture picture, int pixelSize)
        {
            var cull = picture.CullRect;
            // The picture is fitted uniformly and centred in a square. Example: a 200x100 cull at
            // 96 pixels gives scale min(0.48, 0.96) = 0.48, a 96x48 drawing and a 24-pixel
            // vertical margin; the translate also cancels the cull origin.
            var scale = Math.Min(pixelSize / cull.Width, pixelSize / cull.Height);

            using var surface = SKSurface.Create(new SKImageInfo(pixelSize, pixelSize, SKColorType.Rgba8888, SKAlphaType.Premul));
            var canvas = surface.Canvas;
            canvas.Clear(SKColors.Transparent);

            canvas.Translate(
                (pixelSize - (cull.Width * scale)) / 2f - (cull.Left * scale),
                (pixelSize - (cull.Height * scale)) / 2f - (cull.Top * scale));
            canvas.Scale(scale);
            canvas.DrawPicture(picture);
            canvas.Flush();

            // The snapshot is taken before the surface is disposed at the end of the using scope.
            return surface.Snapshot();
        }
        /// <summary>
        /// Cancelling the close and hiding means the user's close only hides the widget, and it
        /// reappears two seconds later.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, wnd => wnd.Show());
        }

        /// <summary>
        /// A one-shot timer: the tick stops it before invoking the action, so the action runs once
        /// on the dispatcher of the thread that created the timer.
        /// </summary>
        private static void Delay<T>(TimeSpan ts, T state, Action<T> action)
        {
            var timer = new DispatcherTimer
            {
                Interval = ts
            };
            timer.Tick += (s, _) =>
            {
                timer.Stop();
                action.Invoke(state);
            };
            timer.Start();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button drags. DragMove returns once the button is released, so the new
            // Left and Top are read after the move.
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left) return;
            this.DragMove();
            MainWindow.pWidget6X = this.Left;
            MainWindow.pWidget6Y = this.Top;
            // "#" rounds to a whole number, so a Left of 123.6 is shown as "124".
            MainWindow.windowPreferences.tb_pGameInX6.Text = MainWindow.pWidget6X.ToString("#", CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY6.Text = MainWindow.pWidget6Y.ToString("#", CultureInfo.InvariantCulture);
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Switching Topmost off and on again re-asserts the window above others after it loses
            // activation.
            this.Topmost = false;
            this.Topmost = true;
        }
    }
}
