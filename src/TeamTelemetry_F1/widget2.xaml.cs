/*
 * Draws a live timing tower into a topmost WPF window with SkiaSharp: a header with a logo and
 * lap, safety-car or cycle text, then one row per driver or, on cycle 4, a table of the player's
 * own lap times. Another caller passes a snapshot through UpdateTimingTower, which stores it under
 * a lock and invalidates the canvas; TimingCanvas_PaintSurface then reads it back and runs
 * DrawTimingTower, which hands each row to DrawDriverRow and its column helpers. Fonts, paints and
 * rasterized SVG images are created once or on first use and reused on every frame. SVG loads that
 * fail are recorded so they are not retried each paint. Closing the window only hides it for two
 * seconds, and dragging it stores the new position in shared settings.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;

namespace TeamTelemetry_F1
{
    public partial class Widget2 : Window
    {
        // Logical canvas size
        private const float CanvasWidth = 420f;
        /// <summary>
        /// Bottom limit for the lap-times table and vertical scale of the placeholder; the tower
        /// rows themselves are not clipped against it.
        /// </summary>
        private const float CanvasHeight = 1100;

        // Row dimensions
        private const float DriverRowWidth = 345f;
        /// <summary>
        /// Both widths equal 345, so the lap-times table lines up with the driver rows when
        /// tyre-wear mode narrows them.
        /// </summary>
        private const float LapTimesTableWidth = 345f;
        /// <summary>
        /// Base header height; GetHeaderHeight adds 45 for the virtual safety car banner and for
        /// cycles with a second header line, giving 185.
        /// </summary>
        private const float HeaderHeight = 140f;
        /// <summary>
        /// Every driver and lap-time row advances y by this amount, so 20 drivers under a 140
        /// header end at 140 + 20 * 38 = 900.
        /// </summary>
        private const float RowHeight = 38f;

        // Column positions (matching OverlayRenderer)
        private const float ColGapLeft = 4f;
        private const float ColPosWidth = 32f;
        private const float ColTeamBarW = 4f;
        private const float ColNameLeft = 42f;
        private const float ColNameWidth = 120f;
        private const float ColInfoLeft = 162f;
        private const float ColInfoWidth = 110f;
        private const float ColTyreLeft = 272f;
        private const float ColTyreWidth = 16f;
        private const float TeamLogoSize = 24f;
        /// <summary>
        /// Logos are rasterized at 96 px and drawn at 24 logical px, four pixels per logical pixel,
        /// so they stay sharp when scaled.
        /// </summary>
        private const int TeamLogoRasterSize = 96;
        private const float TeamLogoNameGap = 8f;

        // Position box rounded corner radius
        private const float PosBoxRadius = 3f;

        // Position change animation duration in seconds
        private const float AnimDuration = 3f;
        /// <summary>
        /// Stopwatch timestamps are in Stopwatch.Frequency ticks, so dividing a tick difference by
        /// this yields seconds for the fade animation.
        /// </summary>
        private static readonly double TicksPerSecond = Stopwatch.Frequency;

        // ==========================================
        // F1 2024 DEFAULT COLORS (matching OverlayRenderer)
        // ==========================================
        private static readonly SKColor ColorBackground = new SKColor(17, 17, 17, 230);
        private static readonly SKColor ColorRowBackground = new SKColor(26, 26, 26, 217);
        private static readonly SKColor ColorRowP1 = new SKColor(42, 42, 42, 234);

        // Position badge colors
        private static readonly SKColor ColorPosP1 = new SKColor(255, 215, 0, 255);  // P1 - Gold
        private static readonly SKColor ColorPosP2 = new SKColor(192, 192, 192, 255);  // P2 - Silver
        private static readonly SKColor ColorPosP3 = new SKColor(205, 127, 50, 255);  // P3 - Bronze
        private static readonly SKColor ColorPosDark = new SKColor(51, 51, 51, 255);   // P4-P10
        private static readonly SKColor ColorPosCyan = new SKColor(0, 204, 204, 255);  // P11-P20
        private static readonly SKColor ColorPosMuted = new SKColor(40, 40, 40, 255);  // DNF
        private static readonly SKColor ColorPosLeader = new SKColor(209, 2, 18, 255);  // Race leader
        private static readonly SKColor ColorPosKnockout = new SKColor(107, 24, 24, 255);  // Q1/Q2 knockout
        private static readonly SKColor ColorPosTextBlack = new SKColor(17, 17, 17, 255);
        private static readonly SKColor ColorPosTextWhite = SKColors.White;

        // Text colors
        private static readonly SKColor ColorTextWhite = SKColors.White;
        private static readonly SKColor ColorTextYellow = new SKColor(255, 224, 0, 255);
        private static readonly SKColor ColorTextCyan = new SKColor(0, 255, 255, 255);
        private static readonly SKColor ColorTextMuted = new SKColor(136, 136, 136, 255);

        // Fastest lap background
        private static readonly SKColor ColorFastestLapPurple = new SKColor(128, 0, 128, 200);

        // Position change colors
        private static readonly SKColor ColorGainGreen = new SKColor(0, 204, 68, 255);
        private static readonly SKColor ColorLossRed = new SKColor(204, 34, 34, 255);

        // Safety car colors
        private static readonly SKColor ColorSafetyCarBg = new SKColor(255, 201, 6, 255);
        private static readonly SKColor ColorSafetyCarText = SKColors.Black;
        private static readonly SKColor ColorDeltaPositive = new SKColor(255, 170, 170, 255);
        private static readonly SKColor ColorDeltaNegative = new SKColor(170, 255, 170, 255);

        /// <summary>
        /// Paints are shared and recoloured before each draw call, so every draw must set Color
        /// first or it inherits the previous caller's colour.
        /// </summary>
        private readonly SKPaint _paintBackground = new SKPaint { IsAntialias = false };
        private readonly SKPaint _paintRowBg = new SKPaint { IsAntialias = false };
        private readonly SKPaint _paintPosBg = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintTeamBar = new SKPaint { IsAntialias = false };
        private readonly SKPaint _paintText = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintTextSmall = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintTextHeader = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintFastestBg = new SKPaint { IsAntialias = false };
        private readonly SKPaint _paintTriangle = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintTyreLetter = new SKPaint { IsAntialias = true };
        private readonly SKPaint _paintPlaceholderBg = new SKPaint { IsAntialias = true };
        /// <summary>
        /// Only paint with a fixed colour; it draws the grey 3 px separator under the header logo.
        /// </summary>
        private readonly SKPaint _paintHeaderLine = new SKPaint { Color = new SKColor(128, 128, 128), StrokeWidth = 3f, IsAntialias = true, StrokeCap = SKStrokeCap.Round };
        private readonly SKPaint _paintFadeIcon = new SKPaint { IsAntialias = true };

        /// <summary>
        /// Reused by DrawBottomRoundedRect, which resets it each call instead of allocating a new
        /// path per row.
        /// </summary>
        private readonly SKPath _bottomRoundedPath = new SKPath();
        /// <summary>
        /// Guards _snapshot, which UpdateTimingTower writes and the paint handler reads.
        /// </summary>
        private readonly object _snapshotLock = new object();
        private readonly SKTextAlign _alignLeft = SKTextAlign.Left;
        private readonly SKTextAlign _alignRight = SKTextAlign.Right;
        private readonly SKTextAlign _alignCenter = SKTextAlign.Center;

        // Persistent SKFonts (created once, reused every render)
        private SKFont _fontHeader;
        /// <summary>
        /// Header logo rasters keyed by quantized pixel width; TrimHeaderSvgImageCache holds it to
        /// four entries.
        /// </summary>
        private readonly Dictionary<int, SKImage> _headerSvgImages = new Dictionary<int, SKImage>();
        private SKFont _fontHeaderBold;
        private SKFont _fontHeaderLeaderLap;
        private SKFont _fontSubHeader;
        private SKFont _fontPos;
        private SKFont _fontGap;
        private SKFont _fontInfo;
        private SKFont _fontTyreInfo;
        private SKFont _fontTyre;
        private SKFont _fontFormula1Font;
        private SKTypeface _tfFormula1Font;
        private SKTypeface _tfFormula1FontBold;

        // State
        private MainWindow.TimingTowerSnapshot? _snapshot = null;

        // F1 tyre compound colors
        private static SKColor TyreCompoundColor(int compound)
        {
            // Any compound code other than the five listed falls to grey here and to "?" in
            // TyreCompoundLetter, so unknown codes still draw a letter.
            switch (compound)
            {
                case 16: return new SKColor(232, 0, 0, 255);    // C5 / Soft
                case 17: return new SKColor(255, 204, 0, 255);  // C4 / Medium
                case 18: return new SKColor(240, 240, 240, 255);// C3 / Hard
                case 7: return new SKColor(57, 181, 74, 255);   // Intermediate
                case 8: return new SKColor(0, 90, 232, 255);    // Wet
                default: return new SKColor(128, 128, 128, 255);
            }
        }

        private static string TyreCompoundLetter(int compound)
        {
            switch (compound)
            {
                case 16: return "S";
                case 17: return "M";
                case 18: return "H";
                case 7: return "I";
                case 8: return "W";
                default: return "?";
            }
        }

        /// <summary>
        /// Order matters: InitializeComponent creates TimingCanvas, LoadHeaderImage warms the logo
        /// cache at 300 logical px (a 640 px raster), and the Closing handler turns close into
        /// hide-and-reshow.
        /// </summary>
        public Widget2()
        {
            InitializeComponent();
            LoadHeaderImage();
            Closing += MainWindow_Closing;

            // Use the default WPF render mode
            RenderOptions.ProcessRenderMode = RenderMode.Default;

            // Initialize SKFonts once (reused every frame)
            InitSkiaResources();
        }

        private SKBitmap _logoBitmap;

        /// <summary>
        /// Builds every SKFont once; the draw code reads these fields on each paint and relies on
        /// them being set here.
        /// </summary>
        private void InitSkiaResources()
        {
            SKTypeface tfSergio, tfConsolas, tfConsolasBold;
            // FromFamilyName may substitute another face for a missing family; the catch only
            // covers a thrown exception, after which all three faces use the default typeface.
            try
            {
                tfSergio = SKTypeface.FromFamilyName("Sergio", SKFontStyle.Bold);
                tfConsolas = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Normal);
                tfConsolasBold = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold);
            }
            catch
            {
                tfSergio = SKTypeface.Default;
                tfConsolas = SKTypeface.Default;
                tfConsolasBold = SKTypeface.Default;
            }
            // Consolas faces drive the sub-header, position, gap and info fonts; _fontInfo and
            // _fontTyre are 24 pt, the same value as TeamLogoSize.
            _fontSubHeader = new SKFont(tfConsolas, 12f, 1f, 0f);
            _fontPos = new SKFont(tfConsolasBold, 26f, 1f, 0f);
            _fontGap = new SKFont(tfConsolas, 10f, 1f, 0f);
            _fontInfo = new SKFont(tfConsolas, TeamLogoSize, 1f, 0f);
            _fontTyreInfo = new SKFont(tfConsolas, 22f, 1f, 0f);
            _fontTyre = new SKFont(tfSergio, TeamLogoSize, 1f, 0f);

            // Formula1 Font Initialization
            LoadFormula1Font();
            // The Formula1 regular font drives the name and header fonts; without it (not shipped)
            // they use the system font, as widget 3 does. The bold weights fall back to the regular
            // face if the bold file is missing.
            _tfFormula1Font ??= tfConsolasBold ?? SKTypeface.Default;
            // Header, name and leader-lap fonts are built from the Formula1 face or its fallback;
            // each bold variant falls back to the regular face, and _fontTyre is replaced by the
            // bold one.
            if (_tfFormula1Font != null)
            {
                _fontFormula1Font = new SKFont(_tfFormula1Font, 20f, 1f, 0f);
                _fontHeader = new SKFont(_tfFormula1Font, 28f, 1f, 0f);
                _fontHeaderBold = new SKFont(_tfFormula1FontBold ?? _tfFormula1Font, 28f, 1f, 0f);
                _fontHeaderLeaderLap = new SKFont(_tfFormula1FontBold ?? _tfFormula1Font, 34f, 1f, 0f);
                _fontTyre = new SKFont(_tfFormula1FontBold ?? _tfFormula1Font, TeamLogoSize, 1f, 0f);
            }

        }

        /// <summary>
        /// Reads the two font files as application content streams rather than embedded resources;
        /// each typeface stays null if its file is absent.
        /// </summary>
        private void LoadFormula1Font()
        {
            // Failures are swallowed and leave the typeface fields null.
            try
            {
                var resource = System.Windows.Application.GetContentStream(new Uri("/Fonts/Formula1-Regular_web_0.ttf", UriKind.Relative));
                if (resource != null)
                {
                    using (var stream = resource.Stream)
                    {
                        _tfFormula1Font = SKTypeface.FromStream(stream);
                    }
                }

                var resourceBold = System.Windows.Application.GetContentStream(new Uri("/Fonts/Formula1-Bold_web_0.ttf", UriKind.Relative));
                if (resourceBold != null)
                {
                    using (var stream = resourceBold.Stream)
                    {
                        _tfFormula1FontBold = SKTypeface.FromStream(stream);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the snapshot is stored here; drawing happens later in TimingCanvas_PaintSurface.
        /// Exceptions from InvalidateVisual are swallowed, and the stored snapshot is then shown on
        /// the next paint that occurs.
        /// </summary>
        public void UpdateTimingTower(MainWindow.TimingTowerSnapshot snapshot)
        {
            lock (_snapshotLock)
            {
                _snapshot = snapshot;
            }
            // Trigger redraw
            try
            {
                TimingCanvas.InvalidateVisual();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rasterizes the header logo early so the first paint finds it cached; any failure is
        /// ignored and GetHeaderImage retries on use.
        /// </summary>
        private void LoadHeaderImage()
        {
            try
            {
                GetHeaderImage(300f);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Scales only the alpha by the user opacity percentage, clamped to 0..100. Example:
        /// ColorRowBackground alpha 217 at 50 percent gives (byte)(217 * 0.5) = 108; at 0 the
        /// background is fully transparent while text stays opaque.
        /// </summary>
        private static SKColor ApplyBackgroundOpacity(SKColor color)
        {
            float opacity = (float)Math.Clamp(MainWindow.pW2Opacity, 0, 100) / 100f;
            byte alpha = (byte)(color.Alpha * opacity);
            return new SKColor(color.Red, color.Green, color.Blue, alpha);
        }

        // team logo SVGs are cached as images the same way the header logo is
        private readonly Dictionary<int, SKImage> _svgTeamLogoImages = new Dictionary<int, SKImage>();
        private readonly HashSet<int> _svgTeamLogoMissing = new HashSet<int>();

        /// <summary>
        /// Returns a cached 96 px raster of a team logo, or null. The id is checked against the
        /// mTeamLogoSVG list, then the image cache, then the missing set; a first miss parses the
        /// SVG and rasterizes it, and any failure adds the id to the missing set so it is never
        /// tried again.
        /// </summary>
        private SKImage GetSvgTeamLogoImage(int teamId)
        {
            if (teamId < 0 || teamId >= MainWindow.mTeamLogoSVG.Count)
                return null;

            if (_svgTeamLogoImages.TryGetValue(teamId, out var cached))
                return cached;

            if (_svgTeamLogoMissing.Contains(teamId))
                return null;

            try
            {
                Uri uri = MainWindow.mTeamLogoSVG[teamId];
                // Only URIs ending in .svg (any case) are loaded; a null or other URI marks the
                // team as missing.
                if (uri == null || !uri.OriginalString.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
                {
                    _svgTeamLogoMissing.Add(teamId);
                    return null;
                }

                var resource = System.Windows.Application.GetResourceStream(NormalizeResourceUri(uri));
                if (resource == null)
                {
                    _svgTeamLogoMissing.Add(teamId);
                    return null;
                }

                var svg = new Svg.Skia.SKSvg();
                using (resource.Stream)
                    svg.Load(resource.Stream);

                var picture = svg.Picture;
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                {
                    _svgTeamLogoMissing.Add(teamId);
                    return null;
                }

                // Square raster: RenderPictureToImage fits the picture inside 96x96 and centres
                // it, so non-square logos get transparent margins.
                var image = RenderPictureToImage(picture, TeamLogoRasterSize);
                if (image == null)
                {
                    _svgTeamLogoMissing.Add(teamId);
                    return null;
                }

                _svgTeamLogoImages[teamId] = image;
                return image;
            }
            catch
            {
                _svgTeamLogoMissing.Add(teamId);
                return null;
            }
        }

        /// <summary>
        /// Renders an SKPicture into a square transparent raster, scaled to fit and centred.
        /// Example: a 500x125 cull rect at 96 px gives scale min(0.192, 0.768) = 0.192, dx 0, dy
        /// (96 - 24) / 2 = 36.
        /// </summary>
        private static SKImage RenderPictureToImage(SKPicture picture, int pixelSize)
        {
            if (picture == null || pixelSize <= 0)
                return null;

            if (picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                return null;

            // The surface is disposed after Snapshot, so the returned image must not depend on it
            // staying alive.
            using (var surface = SKSurface.Create(new SKImageInfo(pixelSize, pixelSize, SKColorType.Rgba8888, SKAlphaType.Premul)))
            {
                if (surface == null)
                    return null;

                var canvas = surface.Canvas;
                canvas.Clear(SKColors.Transparent);

                float scale = Math.Min(pixelSize / picture.CullRect.Width, pixelSize / picture.CullRect.Height);
                float dx = (pixelSize - picture.CullRect.Width * scale) / 2f;
                float dy = (pixelSize - picture.CullRect.Height * scale) / 2f;

                canvas.Save();
                canvas.Translate(dx, dy);
                canvas.Scale(scale);
                canvas.DrawPicture(picture);
                canvas.Restore();
                canvas.Flush();

                return surface.Snapshot();
            }
        }

        /// <summary>
        /// Same fit-and-centre render for a non-square target; the header passes a height already
        /// matching the picture's aspect, so dx and dy come out near zero.
        /// </summary>
        private static SKImage RenderPictureToImage(SKPicture picture, int pixelWidth, int pixelHeight)
        {
            if (picture == null || pixelWidth <= 0 || pixelHeight <= 0)
                return null;

            if (picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                return null;

            using (var surface = SKSurface.Create(new SKImageInfo(pixelWidth, pixelHeight, SKColorType.Rgba8888, SKAlphaType.Premul)))
            {
                if (surface == null)
                    return null;

                var canvas = surface.Canvas;
                canvas.Clear(SKColors.Transparent);

                float scale = Math.Min(pixelWidth / picture.CullRect.Width, pixelHeight / picture.CullRect.Height);
                float dx = (pixelWidth - picture.CullRect.Width * scale) / 2f;
                float dy = (pixelHeight - picture.CullRect.Height * scale) / 2f;

                canvas.Save();
                canvas.Translate(dx, dy);
                canvas.Scale(scale);
                canvas.DrawPicture(picture);
                canvas.Restore();
                canvas.Flush();

                return surface.Snapshot();
            }
        }

        /// <summary>
        /// Turns a resource path into a rooted relative URI for GetResourceStream. Example:
        /// "Images\Logos\team.svg" becomes "/Images/Logos/team.svg"; a path already starting with
        /// "/" only has its backslashes replaced.
        /// </summary>
        private static Uri NormalizeResourceUri(Uri uri)
        {
            string value = uri.OriginalString.Replace('\\', '/');
            if (!value.StartsWith("/", StringComparison.Ordinal))
                value = "/" + value;

            return new Uri(value, UriKind.Relative);
        }

        // Draws a fully-filled shape which is rounded on the bottom corners only (top edge stays square). Used for the bottom row and header backgrounds
        private void DrawBottomRoundedRect(SKCanvas canvas, SKRect rect, float radius, SKPaint paint)
        {
            // The path runs clockwise from the top-left corner; each QuadTo uses the real corner
            // as its control point, so the bottom corners bend over radius pixels while the top
            // corners stay square.
            _bottomRoundedPath.Reset();
            _bottomRoundedPath.MoveTo(rect.Left, rect.Top);
            _bottomRoundedPath.LineTo(rect.Right, rect.Top);
            _bottomRoundedPath.LineTo(rect.Right, rect.Bottom - radius);
            _bottomRoundedPath.QuadTo(rect.Right, rect.Bottom, rect.Right - radius, rect.Bottom);
            _bottomRoundedPath.LineTo(rect.Left + radius, rect.Bottom);
            _bottomRoundedPath.QuadTo(rect.Left, rect.Bottom, rect.Left, rect.Bottom - radius);
            _bottomRoundedPath.LineTo(rect.Left, rect.Top);
            _bottomRoundedPath.Close();
            canvas.DrawPath(_bottomRoundedPath, paint);
        }

        // Draws a driver row background, so that the bottom row of the tower has bottom corners that are fully rounded, for visual separation from the rest of the overlay below
        private void DrawRowBackground(SKCanvas canvas, SKRect rect, bool isLastRow, SKPaint paint)
        {
            // Only the final tower row gets the 8 px bottom rounding; every other row is a plain
            // rectangle so rows butt together without gaps.
            if (isLastRow) { DrawBottomRoundedRect(canvas, rect, 8f, paint); return; }

            canvas.DrawRect(rect, paint);
        }

        /// <summary>
        /// Lazily rasterized stopwatch icon; the missing flag stops repeated load attempts after
        /// one failure.
        /// </summary>
        private SKImage _svgFastestLapIconImage;
        private bool _svgFastestLapIconMissing;

        // Displayed to the right of the driver row, same as the OverlayRenderer
        private SKImage GetFastestLapIconImage()
        {
            if (_svgFastestLapIconImage != null)
                return _svgFastestLapIconImage;

            if (_svgFastestLapIconMissing)
                return null;

            try
            {
                var resource = System.Windows.Application.GetResourceStream(
                    new Uri("/Images/Misc/fastest_lap_stopwatch.svg", UriKind.Relative));
                if (resource == null)
                {
                    _svgFastestLapIconMissing = true;
                    return null;
                }

                var svg = new Svg.Skia.SKSvg();
                using (resource.Stream)
                    svg.Load(resource.Stream);

                var picture = svg.Picture;
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                {
                    _svgFastestLapIconMissing = true;
                    return null;
                }

                // 26 logical px icon -> rasterized at 52px for retina sharpness
                _svgFastestLapIconImage = RenderPictureToImage(picture, 52);
                if (_svgFastestLapIconImage == null)
                {
                    _svgFastestLapIconMissing = true;
                    return null;
                }

                return _svgFastestLapIconImage;
            }
            catch
            {
                _svgFastestLapIconMissing = true;
                return null;
            }
        }

        /// <summary>
        /// Draws the 26 px icon 6 px below the row top, leaving 6 px below it in a 38 px row;
        /// nothing is drawn if the icon could not be loaded.
        /// </summary>
        private void DrawFastestLapIcon(SKCanvas canvas, float iconX, float y)
        {
            SKImage svgImg = GetFastestLapIconImage();
            if (svgImg == null) return;

            float iconY = y + 6;
            float iconSize = 26;
            var dst = new SKRect(iconX, iconY, iconX + iconSize, iconY + iconSize);
            canvas.DrawImage(svgImg, dst);
        }

        /// <summary>
        /// Example: with tyre-wear mode (row width 345) and a 26 px icon this returns 345 - 26 - 36
        /// = 283; with a 420 px row it returns 358.
        /// </summary>
        private static float GetFastestLapIconLeft(float iconSize)
        {
            return GetDriverRowWidth() - iconSize - 36;
        }

        /// <summary>
        /// A red rounded square with a white "!" centred in it. Vertical centring subtracts half of
        /// ascent plus descent; ascent is negative, so the baseline ends below the box midpoint.
        /// </summary>
        private void DrawUnservedPenaltyIcon(SKCanvas canvas, float iconX, float y)
        {
            float iconY = y + 6;
            float iconSize = 26;
            var rect = new SKRect(iconX, iconY, iconX + iconSize, iconY + iconSize);

            _paintPosBg.Color = ColorPosLeader;
            canvas.DrawRoundRect(rect, 4, 4, _paintPosBg);

            _paintText.Color = ColorPosTextWhite;
            SKFont font = _fontPos ?? _fontInfo;
            const string text = "!";
            float textWidth = font.MeasureText(text, _paintText);
            SKFontMetrics metrics = font.Metrics;
            float textX = rect.MidX - textWidth / 2;
            float textY = rect.MidY - ((metrics.Ascent + metrics.Descent) / 2);
            canvas.DrawText(text, textX, textY, font, _paintText);
        }

        /// <summary>
        /// Same 26 px layout as the penalty icon, with a white box and a dark "P".
        /// </summary>
        private void DrawPitIcon(SKCanvas canvas, float iconX, float y)
        {
            float iconY = y + 6;
            float iconSize = 26;
            var rect = new SKRect(iconX, iconY, iconX + iconSize, iconY + iconSize);

            _paintPosBg.Color = SKColors.White;
            canvas.DrawRoundRect(rect, 4, 4, _paintPosBg);

            _paintText.Color = ColorPosTextBlack;

            SKFont font = _fontPos ?? _fontInfo;
            const string text = "P";
            float textWidth = font.MeasureText(text, _paintText);
            SKFontMetrics metrics = font.Metrics;
            float textX = rect.MidX - textWidth / 2;
            float textY = rect.MidY - ((metrics.Ascent + metrics.Descent) / 2);
            canvas.DrawText(text, textX, textY, font, _paintText);
        }

        /// <summary>
        /// Only stop-go and drive-through counts make a penalty unserved; time penalties in
        /// row.Penalties are ignored here.
        /// </summary>
        private static bool HasUnservedPenalty(MainWindow.DriverRowData row)
        {
            return row.NumStopGoPens > 0 || row.NumDriveThroughPens > 0;
        }

        private static float GetStatusIconSpacing()
        {
            return 4f;
        }

        /// <summary>
        /// Mirrors the icon rules in DrawDriverRow: a pit or stationary car that has not retired,
        /// an unserved penalty, or the race fastest lap. Unlike the inPit used for colours there,
        /// the pit test here does not require a race session.
        /// </summary>
        private static bool HasRightSideStatusIcon(MainWindow.TimingTowerSnapshot snap, MainWindow.DriverRowData row)
        {
            bool inPit = (row.PitStatus != 0 || row.DriverStatus == 0) && row.ResultStatus <= 3;
            return inPit || HasUnservedPenalty(row) || (snap.IsRace && row.IsFastestLap);
        }


        /// <summary>
        /// The snapshot is copied out under the lock and then drawn outside it, so a new snapshot
        /// can arrive mid-paint without tearing this frame.
        /// </summary>
        private void TimingCanvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);

            MainWindow.TimingTowerSnapshot? snap;
            lock (_snapshotLock)
            {
                snap = _snapshot;
            }

            // Before any snapshot arrives, a placeholder panel is drawn in a 300x1100 logical
            // space stretched to the real surface size, then the header logo at the full 420 width
            // without that scaling.
            if (!snap.HasValue)
            {
                float scaleX = e.Info.Width / 300f;
                float scaleY = e.Info.Height / CanvasHeight;
                canvas.Save();
                canvas.Scale(scaleX, scaleY);
                _paintPlaceholderBg.Color = ColorBackground;
                canvas.DrawRoundRect(4, 0, 280, CanvasHeight, 6, 6, _paintPlaceholderBg);
                canvas.Restore();

                DrawHeaderImage(canvas, CanvasWidth);
                return;
            }

            // Any exception while drawing the tower is swallowed, leaving whatever was drawn so
            // far for this frame.
            try
            {
                DrawTimingTower(canvas, snap.Value);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The header is drawn even when there are no drivers. numRows is the smaller of NumCars
        /// and the array length, so a NumCars larger than the array cannot index past its end.
        /// </summary>
        private void DrawTimingTower(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap)
        {
            float y = 0f;

            // Header row
            DrawHeader(canvas, snap, y);
            y += GetHeaderHeight(snap);

            int numRows = snap.Drivers != null ? Math.Min(snap.NumCars, snap.Drivers.Length) : 0;
            if (snap.Drivers == null || numRows == 0) return;

            // Lap times cycle
            if (snap.DisplayCycle == 4) // LapTimes cycle
            {
                DrawOwnLapTimes(canvas, snap, y);
                return;
            }

            for (int i = 0; i < numRows; i++)
            {
                // A failing row is skipped but y still advances, so the rows after it keep their
                // slots.
                try
                {
                    DrawDriverRow(canvas, snap, snap.Drivers[i], y, i == numRows - 1);
                }
                catch (Exception)
                {

                }
                y += RowHeight;
            }
        }

        /// <summary>
        /// Fills a bottom-rounded background, draws the logo, then from nameY = y + 85 draws either
        /// a safety-car banner (and returns) or a separator line, the lap or time text at nameY +
        /// 40 and an optional second line at nameY + 80.
        /// </summary>
        private void DrawHeader(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap, float y)
        {
            float headerWidth = GetHeaderWidth(snap.DisplayCycle);
            float headerHeight = GetHeaderHeight(snap);

            _paintBackground.Color = ApplyBackgroundOpacity(ColorBackground);
            DrawBottomRoundedRect(canvas, new SKRect(0, 0, headerWidth, headerHeight), 8f, _paintBackground);

            DrawHeaderImage(canvas, headerWidth);

            var y_offset = y + 80f;
            float nameY = y_offset + 5;

            float centerX = headerWidth / 2;

            // Status 1 fills the band from nameY down to the base 140 height and prints one line;
            // status 2 fills down to the 185 height GetHeaderHeight gives it and prints two lines.
            // Both return before the lap text is drawn.
            if (snap.SafetyCarStatus == 1) // SAFETY CAR
            {
                _paintBackground.Color = ColorSafetyCarBg;
                canvas.DrawRect(new SKRect(0, nameY, headerWidth, HeaderHeight), _paintBackground);

                _paintTextSmall.Color = ColorSafetyCarText;
                canvas.DrawText("SAFETY CAR", centerX, nameY + 40, _alignCenter, _fontHeaderBold ?? _fontHeader, _paintTextSmall);
                return;
            }
            else if (snap.SafetyCarStatus == 2) // VSC
            {
                _paintBackground.Color = ColorSafetyCarBg;
                canvas.DrawRect(new SKRect(0, nameY, headerWidth, headerHeight), _paintBackground);

                _paintTextSmall.Color = ColorSafetyCarText;
                canvas.DrawText("VIRTUAL", centerX, nameY + 40, _alignCenter, _fontHeaderBold ?? _fontHeader, _paintTextSmall);
                canvas.DrawText("SAFETY CAR", centerX, nameY + 80, _alignCenter, _fontHeaderBold ?? _fontHeader, _paintTextSmall);
                return;
            }

            canvas.DrawLine(0, nameY, headerWidth, nameY, _paintHeaderLine);

            _paintTextSmall.Color = ColorTextWhite;
            DrawLapOrTimeHeader(canvas, snap.LapOrTimeText ?? "", centerX, nameY + 40);

            string label = GetSecondaryHeaderText(snap.DisplayCycle);
            if (!string.IsNullOrEmpty(label))
            {
                _paintTextSmall.Color = ColorTextWhite;
                canvas.DrawText(label, centerX, nameY + 80, _alignCenter, _fontHeader, _paintTextSmall);
            }
        }

        /// <summary>
        /// Centres the whole string as one line of mixed fonts: the three parts are measured, x
        /// starts half their total width left of centre, and each part is drawn left-aligned after
        /// the last, with the lap number in the larger 34 pt font.
        /// </summary>
        private void DrawLapOrTimeHeader(SKCanvas canvas, string text, float centerX, float y)
        {
            if (!TrySplitLapHeader(text, out string prefix, out string leaderLap, out string suffix))
            {
                canvas.DrawText(text, centerX, y, _alignCenter, _fontHeader, _paintTextSmall);
                return;
            }

            float prefixWidth = _fontHeader.MeasureText(prefix);
            float leaderLapWidth = _fontHeaderLeaderLap.MeasureText(leaderLap);
            float suffixWidth = _fontHeader.MeasureText(suffix);
            float x = centerX - (prefixWidth + leaderLapWidth + suffixWidth) / 2;

            canvas.DrawText(prefix, x, y, _alignLeft, _fontHeader, _paintTextSmall);
            x += prefixWidth;
            canvas.DrawText(leaderLap, x, y, _alignLeft, _fontHeaderLeaderLap, _paintTextSmall);
            x += leaderLapWidth;
            canvas.DrawText(suffix, x, y, _alignLeft, _fontHeader, _paintTextSmall);
        }

        /// <summary>
        /// Splits "LAP " followed by digits into three parts. Example: "LAP 12/57" gives prefix
        /// "LAP ", leaderLap "12" and suffix "/57". Text without the exact upper-case prefix, or
        /// with no digit right after it, returns false and is drawn as one string.
        /// </summary>
        private static bool TrySplitLapHeader(string text, out string prefix, out string leaderLap, out string suffix)
        {
            prefix = "";
            leaderLap = "";
            suffix = "";

            if (string.IsNullOrWhiteSpace(text) || !text.StartsWith("LAP ", StringComparison.Ordinal))
                return false;

            int digitsStart = "LAP ".Length;
            int digitsEnd = digitsStart;
            // char.IsDigit also accepts non-ASCII Unicode digits, so those count as part of the
            // lap number too.
            while (digitsEnd < text.Length && char.IsDigit(text[digitsEnd]))
                digitsEnd++;

            if (digitsEnd == digitsStart)
                return false;

            prefix = text.Substring(0, digitsStart);
            leaderLap = text.Substring(digitsStart, digitsEnd - digitsStart);
            suffix = text.Substring(digitsEnd);
            return true;
        }

        /// <summary>
        /// Tyre-wear mode uses the 345 px row width; otherwise rows span the full 420 px canvas.
        /// </summary>
        private static float GetDriverRowWidth()
        {
            return MainWindow.pW2TyreWear ? DriverRowWidth : CanvasWidth;
        }

        /// <summary>
        /// The lap-times cycle always uses 345 so the header matches LapTimesTableWidth.
        /// </summary>
        private static float GetHeaderWidth(int cycle)
        {
            if (cycle == 4)
                return DriverRowWidth;

            return GetDriverRowWidth();
        }

        /// <summary>
        /// Header rasters are made at twice the logical width, rounded up to multiples of 64 px, so
        /// small width changes reuse one image.
        /// </summary>
        private const int HeaderSvgRasterBucketPx = 64;
        private const int HeaderSvgRasterCacheLimit = 4;
        private SKPicture _headerSvgPicture;
        private bool _headerSvgPictureMissing;

        // Header SVG is loaded once as an SKPicture from the application resources
        // Then rasterized per quantized pixel width and cached
        private SKImage GetHeaderImage(float rowWidth)
        {
            // Example: a 345 px row doubles to 690 and quantizes to 704 px; 420 gives 840 and then
            // 896; the constructor's 300 gives 600 and then 640.
            int rasterWidth = QuantizeRasterSize(Math.Max(1, (int)Math.Round(rowWidth * 2f)), HeaderSvgRasterBucketPx);
            if (_headerSvgImages.TryGetValue(rasterWidth, out var cached))
                return cached;

            try
            {
                SKPicture picture = GetHeaderSvgPicture();
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                    return null;

                // The raster height follows the picture's own aspect ratio, so a 500x125 picture
                // at 704 px wide gives a height of 176.
                float svgAspect = picture.CullRect.Height / picture.CullRect.Width;
                int rasterHeight = Math.Max(1, (int)Math.Round(rasterWidth * svgAspect));

                SKImage image = RenderPictureToImage(picture, rasterWidth, rasterHeight);
                if (image == null)
                    return null;

                // Trimming runs before the insert, so the cache never holds more than
                // HeaderSvgRasterCacheLimit images.
                TrimHeaderSvgImageCache();
                _headerSvgImages[rasterWidth] = image;
                return image;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the header SVG once and keeps the SKPicture so that each new width only needs a
        /// fresh raster, not a fresh parse.
        /// </summary>
        private SKPicture GetHeaderSvgPicture()
        {
            if (_headerSvgPicture != null)
                return _headerSvgPicture;

            if (_headerSvgPictureMissing)
                return null;

            try
            {
                var resource = System.Windows.Application.GetResourceStream(new Uri("/Images/Logos/F1_26/svg/26_Logo_F1.svg", UriKind.Relative));
                if (resource == null)
                {
                    _headerSvgPictureMissing = true;
                    return null;
                }

                var svg = new Svg.Skia.SKSvg();
                using (resource.Stream)
                    svg.Load(resource.Stream);

                _headerSvgPicture = svg.Picture;
                if (_headerSvgPicture == null)
                    _headerSvgPictureMissing = true;

                return _headerSvgPicture;
            }
            catch
            {
                _headerSvgPictureMissing = true;
                return null;
            }
        }

        /// <summary>
        /// Despite its name, oldestKey holds the smallest cached width: removal goes by width, not
        /// by time of use. The loop runs until fewer than four entries remain and disposes each
        /// removed image.
        /// </summary>
        private void TrimHeaderSvgImageCache()
        {
            while (_headerSvgImages.Count >= HeaderSvgRasterCacheLimit)
            {
                int oldestKey = int.MaxValue;
                foreach (int key in _headerSvgImages.Keys)
                {
                    if (key < oldestKey)
                        oldestKey = key;
                }

                if (oldestKey == int.MaxValue)
                    return;

                _headerSvgImages[oldestKey]?.Dispose();
                _headerSvgImages.Remove(oldestKey);
            }
        }

        /// <summary>
        /// Rounds up to a multiple of bucket, at least one bucket. Example: size 600, bucket 64:
        /// ceil(9.375) = 10, giving 640; size 10 gives 64. A bucket of 1 or less returns size
        /// clamped to at least 1.
        /// </summary>
        private static int QuantizeRasterSize(int size, int bucket)
        {
            if (bucket <= 1)
                return Math.Max(1, size);

            return Math.Max(bucket, (int)Math.Ceiling(size / (double)bucket) * bucket);
        }

        private SKImage _positionArrowUpImage;
        private SKImage _positionArrowDownImage;
        private bool _positionArrowUpMissing;
        private bool _positionArrowDownMissing;

        /// <summary>
        /// Gain and loss arrows each have their own cached image and missing flag, so failure to
        /// load one direction does not block the other.
        /// </summary>
        private SKImage GetPositionArrowImage(bool gained)
        {
            if (gained)
            {
                if (_positionArrowUpImage != null)
                    return _positionArrowUpImage;
                if (_positionArrowUpMissing)
                    return null;
            }
            else
            {
                if (_positionArrowDownImage != null)
                    return _positionArrowDownImage;
                if (_positionArrowDownMissing)
                    return null;
            }

            try
            {
                var resource = System.Windows.Application.GetResourceStream(
                    gained ? new Uri("/Images/Misc/position_arrow_up_green.svg", UriKind.Relative)
                           : new Uri("/Images/Misc/position_arrow_down_red.svg", UriKind.Relative));
                if (resource == null)
                {
                    if (gained) _positionArrowUpMissing = true;
                    else _positionArrowDownMissing = true;
                    return null;
                }

                var svg = new Svg.Skia.SKSvg();
                using (resource.Stream)
                    svg.Load(resource.Stream);

                var picture = svg.Picture;
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                {
                    if (gained) _positionArrowUpMissing = true;
                    else _positionArrowDownMissing = true;
                    return null;
                }

                // Rasterized at 48 px, twice the 24 px logo size, and drawn at 24 px or smaller.
                var image = RenderPictureToImage(picture, (int)TeamLogoSize * 2);
                if (image == null)
                {
                    if (gained) _positionArrowUpMissing = true;
                    else _positionArrowDownMissing = true;
                    return null;
                }

                if (gained) _positionArrowUpImage = image;
                else _positionArrowDownImage = image;
                return image;
            }
            catch
            {
                if (gained) _positionArrowUpMissing = true;
                else _positionArrowDownMissing = true;
                return null;
            }
        }

        /// <summary>
        /// The displayed height uses a fixed 4:1 ratio rather than the raster's own aspect, and
        /// because displayW equals rowWidth, headerX is always 0. Example: 345 wide draws 86.25
        /// tall.
        /// </summary>
        private void DrawHeaderImage(SKCanvas canvas, float rowWidth)
        {
            SKImage img = GetHeaderImage(rowWidth);
            if (img == null)
                return;

            // SVG viewBox is 500x125 (4:1) - work out displayed size 
            float displayW = rowWidth;
            float displayH = displayW * 125f / 500f;

            // Header is centered
            float headerX = (rowWidth - displayW) / 2f;
            var dst = new SKRect(headerX, 0, headerX + displayW, displayH);
            canvas.DrawImage(img, dst, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
        }

        /// <summary>
        /// Maps each display cycle to a short label; unknown cycles give an empty string.
        /// </summary>
        private static string GetCycleLabel(int cycle)
        {
            switch (cycle)
            {
                case 0: return "GAP";
                case 1: return "PENALTY";
                case 2: return "STOPS";
                case 3: return "INTERVAL";
                case 4: return "LAP TIMES";
                case 5: return "POSITION"; // POS CHANGED
                case 6: return "POS ONLY";
                case 7: return "LAST LAP DELTA";
                default: return "";
            }
        }


        /// <summary>
        /// Only cycles 1, 2, 4 and 7 have a second header line; an empty result both suppresses
        /// that line in DrawHeader and keeps the header at the base height in GetHeaderHeight.
        /// </summary>
        private static string GetSecondaryHeaderText(int cycle)
        {
            switch (cycle)
            {
                case 1: return "PENALTIES";
                case 2: return "STOPS";
                case 4: return "LAP TIMES";
                case 7: return "LAST LAP DELTA";
                default: return "";
            }
        }

        private static float GetHeaderHeight(MainWindow.TimingTowerSnapshot snap)
        {
            // Taller header for:
            // - VSC banner
            // - cycles with a secondary header line
            return snap.SafetyCarStatus == 2 || !string.IsNullOrEmpty(GetSecondaryHeaderText(snap.DisplayCycle)) ? HeaderHeight + 45 : HeaderHeight;
        }

        /// <summary>
        /// Draws one 38 px driver row: background, coloured position box (or fading arrow),
        /// optional team logo, name, info column, tyre letter, tyre wear text and right-hand status
        /// icons. isRetired means ResultStatus above 3, and inPit also requires a race session.
        /// </summary>
        private void DrawDriverRow(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap, MainWindow.DriverRowData row, float y, bool isLastRow)
        {
            bool isRetired = row.ResultStatus > 3;
            bool inPit = (row.PitStatus != 0 || row.DriverStatus == 0) && row.ResultStatus <= 3 && snap.IsRace;

            // Row background (full-bleed; bottom row is bottom-rounded)
            _paintRowBg.Color = ApplyBackgroundOpacity(ColorRowBackground);
            DrawRowBackground(canvas, new SKRect(0, y, GetDriverRowWidth(), y + RowHeight), isLastRow, _paintRowBg);


            // Determine knockout zone threshold for session
            // Q1 in 20-car: P16-P20 knocked out
            // Q1 in 22-car: P17-P22 knocked out
            // Q2: P11 and below knocked out
            int q1_cutoff = (snap.IsQ1 && snap.NumCars >= 21) ? 17 :
                            (snap.IsQ1 && snap.NumCars < 21) ? 16 : int.MaxValue;
            int q2_cutoff = snap.IsQ2 ? 11 : int.MaxValue;

            bool inKnockoutZone = !isRetired &&
                ((snap.IsQ1 && row.Position >= q1_cutoff) ||
                 (snap.IsQ2 && row.Position >= q2_cutoff));

            SKColor posBg;
            SKColor textBlack = ColorPosTextBlack;

            // Order decides overlaps: P1 keeps the leader red even if retired, retired beats
            // knockout, and knockout beats pit.
            if (row.Position == 1)
            {
                posBg = ColorPosLeader;
                textBlack = ColorPosTextWhite;
            }
            else if (isRetired)
            {
                posBg = ColorPosMuted;
                textBlack = ColorTextMuted;
            }
            else if (inKnockoutZone)
            {
                posBg = ColorPosKnockout;
                textBlack = ColorPosTextWhite;
            }
            else if (inPit)
            {
                posBg = ColorPosTextBlack;
                textBlack = ColorPosTextWhite;
            }
            else
            {
                posBg = ColorPosTextBlack;
                textBlack = ColorPosTextWhite;
            }

            // Position box - left aligned with slight inset
            float posLeft = ColGapLeft;
            float posTop = y + 3;
            float posRight = posLeft + ColPosWidth;
            float posBot = y + RowHeight - 3;

            _paintPosBg.Color = posBg;
            canvas.DrawRoundRect(new SKRoundRect(new SKRect(posLeft, posTop, posRight, posBot), PosBoxRadius), _paintPosBg);

            // Position change animation overrides the position number for 3s
            if (!DrawPositionChangeArrow(canvas, row, posLeft, posTop, posRight, posBot))
            {
                // Position number draw
                _paintText.Color = textBlack;
                // Centred at posLeft + 16, which is the middle of the 32 px box running from 4 to
                // 36; the baseline sits 12 px above the row bottom.
                canvas.DrawText(row.Position.ToString(), posLeft + ColTyreWidth, y + RowHeight - 12, _alignCenter, _fontPos, _paintText);
            }

            // pTeamLogo reserves 24 px plus an 8 px gap for the logo even when the logo image
            // fails to load, so names stay aligned across rows.
            bool drawLogo = MainWindow.pTeamLogo;
            if (drawLogo)
            {
                SKImage mask = GetSvgTeamLogoImage(row.TeamId);

                if (mask != null)
                {
                    float logoSize = TeamLogoSize;
                    float logoLeft = posRight + 5;
                    float logoTop = y + (RowHeight - logoSize) / 2;
                    var dst = new SKRect(logoLeft, logoTop, logoLeft + logoSize, logoTop + logoSize);

                    canvas.DrawImage(mask, dst);
                }
            }

            // Driver name
            SKColor nameColor;
            if (isRetired) nameColor = ColorTextMuted;
            else if (row.IsPlayer) nameColor = ColorTextYellow;
            else if (row.IsTeammate) nameColor = ColorTextYellow;
            else nameColor = ColorTextWhite;

            _paintText.Color = nameColor;
            // Example: the box ends at 36, so the name starts at 41 without logos and at 41 + 24 +
            // 8 = 73 with them.
            float nameX = drawLogo ? posRight + 5 + TeamLogoSize + TeamLogoNameGap : posRight + 5;
            float nameY = y + RowHeight - 11;

            string nameText = GetDriverNameText(row, snap.DisplayCycle);

            canvas.DrawText(nameText, nameX, nameY, _fontFormula1Font, _paintText);

            // Info column - gap / pits / penalties / position change
            DrawInfoColumn(canvas, snap, row, y, inPit, isRetired);

            // Tyre compound indicator
            DrawTyreLetter(canvas, row, y, isRetired);

            // Tyre info drawer (tyre HUD)
            DrawTyreInfo(canvas, row, y, isRetired);

            // Right-side icons
            bool drawRightSideIcon = (row.PitStatus != 0 || row.DriverStatus == 0) && row.ResultStatus <= 3;
            float iconX = GetDriverRowWidth() + 4;

            if (!isRetired && drawRightSideIcon)
            {
                DrawPitIcon(canvas, iconX, y);
                iconX += 30;
            }

            if (HasUnservedPenalty(row))
            {
                DrawUnservedPenaltyIcon(canvas, iconX, y);
                iconX += 30;
            }

            if (snap.IsRace && row.IsFastestLap)
                DrawFastestLapIcon(canvas, iconX, y);
        }

        /// <summary>
        /// Cycle 6 shows the full name up to 10 characters; other cycles use the abbreviation, cut
        /// to 4 characters when logos take space or 6 otherwise. Example: a 12-letter full name on
        /// cycle 6 keeps its first 10 letters. An empty name falls back to the abbreviation, then
        /// to "???".
        /// </summary>
        private static string GetDriverNameText(MainWindow.DriverRowData row, int displayCycle)
        {
            string rowName = displayCycle == 6 ? row.Name : row.NameAbbr;
            int maxChars = displayCycle == 6 ? 10 : (MainWindow.pTeamLogo ? 4 : 6);

            if (string.IsNullOrEmpty(rowName))
                rowName = string.IsNullOrEmpty(row.NameAbbr) ? "???" : row.NameAbbr;

            if (rowName.Length <= maxChars)
                return rowName;

            return rowName.Substring(0, maxChars);
        }

        /// <summary>
        /// Picks one right-aligned text for the info column, ending at x 257 unless cycle 5 moves
        /// it. Retired rows always show "OUT" whatever the cycle.
        /// </summary>
        private void DrawInfoColumn(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap, MainWindow.DriverRowData row, float y, bool inPit, bool isRetired)
        {
            float textY = y + RowHeight - 11;
            float infoRight = 257f;
            string infoText = "";
            SKColor infoColor = ColorTextWhite;

            if (isRetired)
            {
                infoText = "OUT";
                infoColor = ColorTextMuted;
            }
            else
            {
                switch (snap.DisplayCycle)
                {
                    case 0: // Gap
                    case 4:
                    default:
                        // Pit rows show "IN PIT" in the team colour instead of the gap; only race
                        // sessions can set inPit.
                        if (inPit)
                        {
                            infoText = "IN PIT";
                            infoColor = new SKColor(row.TeamColorR, row.TeamColorG, row.TeamColorB, 255);
                        }
                        else
                        {
                            infoText = row.GapText ?? "";
                            infoColor = ColorTextWhite;
                        }
                        break;

                    case 1: // Penalties
                        string penText = "";
                        if (row.NumStopGoPens > 0) penText += "SG ";
                        if (row.NumDriveThroughPens > 0) penText += "DT ";
                        // The "#" format prints nothing for zero. Example: one stop-go and 5
                        // penalty seconds give "SG 5"; no penalties at all give an empty string
                        // after Trim.
                        penText += row.Penalties.ToString("#");
                        infoText = penText.Trim();
                        infoColor = row.Penalties > 0 || row.NumStopGoPens > 0 || row.NumDriveThroughPens > 0 ? new SKColor(255, 136, 0, 255) : ColorTextWhite;
                        break;

                    case 2: // Pit stops
                        infoText = row.NumPitStops.ToString("0");
                        infoColor = ColorTextWhite;
                        break;

                    case 3: // Interval
                        if (inPit)
                        {
                            infoText = "IN PIT";
                            infoColor = new SKColor(row.TeamColorR, row.TeamColorG, row.TeamColorB, 255);
                        }
                        else
                        {
                            infoText = row.IntervalText ?? "";
                            infoColor = ColorTextWhite;
                        }
                        break;

                    // The text is right-aligned 6 px left of the arrow, whose left edge is 266 -
                    // 24 - 20 = 222, so it ends at 216. With no change, "=" ends at 257 - 20 =
                    // 237.
                    case 5: // Position change from grid, right-aligned next to the arrow icon
                        int posChange = row.PosChangeFromGrid;
                        if (posChange > 0)
                        {
                            infoText = $"+{posChange}";
                            infoColor = ColorGainGreen;
                            infoRight = DrawCyclePositionArrow(canvas, y, gained: true) - 6f;
                        }
                        else if (posChange < 0)
                        {
                            infoText = $"{posChange}";
                            infoColor = ColorLossRed;
                            infoRight = DrawCyclePositionArrow(canvas, y, gained: false) - 6f;
                        }
                        else
                        {
                            infoText = "=";
                            infoColor = ColorTextWhite;
                            infoRight -= 20f;
                        }
                        break;

                    case 6: // Pos only
                        infoText = "";
                        infoColor = ColorTextWhite;
                        break;

                    case 7: // Last Lap Delta
                        // The player's own row and rows without a delta show a placeholder. The
                        // invariant culture keeps the decimal point a dot. Example: 0.3472 prints
                        // "+0.347" in the pink colour; -1.2 prints "-1.200" in the green one.
                        if (!row.HasLastLapDelta || row.IsPlayer)
                        {
                            infoText = "-.---";
                            infoColor = ColorTextWhite;
                        }
                        else
                        {
                            double delta = row.LastLapDeltaToPlayer;
                            if (delta == 0.0)
                            {
                                infoText = "-.---";
                                infoColor = ColorTextWhite;
                            }
                            else if (delta > 0.0)
                            {
                                infoText = "+" + delta.ToString("#0.000", System.Globalization.CultureInfo.InvariantCulture);
                                infoColor = ColorDeltaPositive;
                            }
                            else
                            {
                                infoText = delta.ToString("#0.000", System.Globalization.CultureInfo.InvariantCulture);
                                infoColor = ColorDeltaNegative;
                            }
                        }
                        break;
                }
            }

            _paintText.Color = infoColor;
            canvas.DrawText(infoText, infoRight, textY, SKTextAlign.Right, _fontInfo, _paintText);
        }

        // Draws the gained/lost arrow icon for the position cycle and returns its left edge
        private float DrawCyclePositionArrow(SKCanvas canvas, float y, bool gained)
        {
            float iconSize = Math.Min(TeamLogoSize, 30f);
            float iconX = 266f - iconSize - 20f;
            SKImage arrow = GetPositionArrowImage(gained);
            if (arrow == null)
                return iconX;

            float iconY = y + (RowHeight - iconSize) / 2f;
            var dst = new SKRect(iconX, iconY, iconX + iconSize, iconY + iconSize);
            canvas.DrawImage(arrow, dst);
            return iconX;
        }

        /// <summary>
        /// Only the compound letter is drawn, in the compound colour and centred in a 24 px box
        /// from x 268 to 292; the box itself is not filled. Retired rows draw nothing.
        /// </summary>
        private void DrawTyreLetter(SKCanvas canvas, MainWindow.DriverRowData row, float y, bool isRetired)
        {
            if (isRetired) return;

            int compound = row.TyreCompound;
            SKColor bgColor = TyreCompoundColor(compound);
            string letter = TyreCompoundLetter(compound);
            float letterX = 268f;
            float boxW = TeamLogoSize;
            float boxH = TeamLogoSize;
            float letterY = y + 7;

            var rect = new SKRect(letterX, letterY, letterX + boxW, letterY + boxH);

            _paintTyreLetter.Color = bgColor;
            float textWidth = _fontTyre.MeasureText(letter, _paintTyreLetter);
            SKFontMetrics metrics = _fontTyre.Metrics;
            float textX = rect.MidX - textWidth / 2;
            float textY = rect.MidY - ((metrics.Ascent + metrics.Descent) / 2);
            canvas.DrawText(letter, textX, textY, _fontTyre, _paintTyreLetter);
        }

        /// <summary>
        /// Right-aligned 8 px inside the row width, so tyre-wear mode (which narrows rows to 345)
        /// puts the text ending at 337.
        /// </summary>
        private void DrawTyreInfo(SKCanvas canvas, MainWindow.DriverRowData row, float y, bool isRetired)
        {
            if (!ShouldDrawTyreInfo(row, isRetired))
                return;

            float infoRight = GetTyreInfoRightX();
            float textY = y + RowHeight - 11;
            string text = row.TyreInfoText;

            _paintTextSmall.Color = GetTyreInfoColor(text);
            canvas.DrawText(text, infoRight, textY, SKTextAlign.Right, _fontTyreInfo, _paintTextSmall);
        }

        private static bool ShouldDrawTyreInfo(MainWindow.DriverRowData row, bool isRetired)
        {
            return !isRetired && MainWindow.pW2TyreWear && !string.IsNullOrEmpty(row.TyreInfoText);
        }

        private static float GetTyreInfoRightX()
        {
            return GetDriverRowWidth() - 8f;
        }

        /// <summary>
        /// "-", text starting with "*" and text ending in "L" are greyed out. Otherwise a trailing
        /// "%" is stripped and the number parsed with the current culture: 85% gives red, 65% gives
        /// the pink delta colour, anything lower or unparsable stays white.
        /// </summary>
        private static SKColor GetTyreInfoColor(string text)
        {
            if (string.IsNullOrEmpty(text) || text == "-" || text.StartsWith("*", StringComparison.Ordinal) || text.EndsWith("L", StringComparison.Ordinal))
                return ColorTextMuted;

            if (double.TryParse(text.TrimEnd('%'), out double percent))
            {
                if (percent >= 80) return ColorLossRed;
                if (percent >= 60) return ColorDeltaPositive;
            }

            return ColorTextWhite;
        }

        // After a position change, an arrow icon replaces the position number
        // and fades out over AnimDuration seconds
        private bool DrawPositionChangeArrow(
            SKCanvas canvas,
            MainWindow.DriverRowData row,
            float posLeft, float posTop, float posRight, float posBot)
        {
            long ts = row.PosChangeTimestamp;
            if (ts == 0)
                return false;

            // Expired
            double elapsed = (Stopwatch.GetTimestamp() - ts) / TicksPerSecond;
            if (elapsed >= AnimDuration)
                return false;

            bool gained = row.PosChangeGained;
            SKImage arrow = GetPositionArrowImage(gained);
            if (arrow == null)
                return false;
            // alpha: 1 = just changed, 0 = fully faded/expired
            float alpha = (float)(1 - elapsed / AnimDuration);

            // Arrow centred in the position box
            float iconSize = Math.Min(posRight - posLeft - 8f, posBot - posTop - 8f);
            float iconX = posLeft + (posRight - posLeft - iconSize) / 2;
            float iconY = posTop + (posBot - posTop - iconSize) / 2;

            _paintFadeIcon.Color = SKColors.White.WithAlpha((byte)(alpha * 255));
            var dst = new SKRect(iconX, iconY, iconX + iconSize, iconY + iconSize);
            canvas.DrawImage(arrow, dst, _paintFadeIcon);
            return true;
        }


        /// <summary>
        /// Fills from y down to the canvas bottom, draws column titles 14 px below y, then one 38
        /// px row per lap from y + 18. Text columns start at 8, 54 and 174; wear and top speed are
        /// right-aligned at 242 and 333.
        /// </summary>
        private void DrawOwnLapTimes(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap, float y)
        {
            // Table background
            _paintBackground.Color = ApplyBackgroundOpacity(ColorBackground);
            canvas.DrawRect(new SKRect(0, y, LapTimesTableWidth, CanvasHeight), _paintBackground);

            // Draw Header text
            _paintTextSmall.Color = ColorTextMuted;

            float row1Y = y + 14;

            canvas.DrawText("LAP", 8, row1Y, _fontSubHeader, _paintTextSmall);
            canvas.DrawText("TIME", 54, row1Y, _fontSubHeader, _paintTextSmall);
            canvas.DrawText("TYRE", 174, row1Y, _fontSubHeader, _paintTextSmall);
            canvas.DrawText("WEAR", 242, row1Y, _alignRight, _fontSubHeader, _paintTextSmall);
            canvas.DrawText("TOP SPD", 333, row1Y, _alignRight, _fontSubHeader, _paintTextSmall);

            y += 18;

            // Content area
            var rows = snap.LapTimesRows;
            int count = snap.LapTimesCount;

            // A null row array or a zero count leaves only the background and column titles.
            if (rows == null || count == 0) return;

            float curY = y;
            for (int i = 0; i < count; i++)
            {
                // An index beyond the array or any other failure is swallowed for that row; curY
                // then does not advance, so the next row is drawn in the same slot.
                try
                {
                    var r = rows[i];

                    _paintRowBg.Color = ApplyBackgroundOpacity(ColorRowBackground);
                    canvas.DrawRect(new SKRect(0, curY, LapTimesTableWidth, curY + RowHeight), _paintRowBg);

                    _paintText.Color = ColorTextWhite;

                    canvas.DrawText(r.LapText ?? "", 8, curY + RowHeight - 11, _fontInfo, _paintText);

                    _paintText.Color = r.Invalid ? new SKColor(255, 68, 68, 255) : ColorTextWhite;
                    canvas.DrawText(r.TimeText ?? "", 54, curY + RowHeight - 11, _fontInfo, _paintText);

                    // The tyre colour is copied channel by channel, alpha included, so a
                    // transparent TyreColor hides the tyre text.
                    _paintText.Color = new SKColor(r.TyreColor.Red, r.TyreColor.Green, r.TyreColor.Blue, r.TyreColor.Alpha);
                    canvas.DrawText(r.TyreText ?? "", 174, curY + RowHeight - 11, _fontInfo, _paintText);

                    _paintText.Color = ColorTextWhite;
                    canvas.DrawText(r.WearText ?? "", 242, curY + RowHeight - 11, _alignRight, _fontInfo, _paintText);

                    _paintText.Color = ColorTextWhite;
                    canvas.DrawText(r.SpeedText ?? "", 333, curY + RowHeight - 11, _alignRight, _fontInfo, _paintText);

                    curY += RowHeight;

                    // Clip rows at canvas bottom
                    if (curY + RowHeight > CanvasHeight) break;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Cancels the close and hides the window instead, then shows it again two seconds later,
        /// so this handler alone never lets the window close.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, (wnd) =>
            {
                wnd.Show();
            });
        }

        /// <summary>
        /// One-shot timer on the current thread's dispatcher; stopping it before running the action
        /// means the action runs once. The timer itself is referenced only by its own Tick handler.
        /// </summary>
        private void Delay<T>(TimeSpan ts, T state, Action<T> a)
        {
            var dt = new System.Windows.Threading.DispatcherTimer();
            dt.Tick += (_, _) =>
            {
                dt.Stop();
                a(state);
            };
            dt.Interval = ts;
            dt.Start();
        }

        private static readonly object _bitmapLock = new object();

        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Whenever focus moves away, the window re-asserts topmost without taking focus back.
            this.Topmost = false;
            this.Topmost = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only the left button drags. DragMove returns when the drag ends, so the stored
        /// coordinates are the final ones.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left) return;
            DragMove();

            MainWindow.windowRace2Left = Left;
            MainWindow.windowRace2Top = Top;

            // The "#" format drops decimals and prints an empty string for a coordinate of exactly
            // 0.
            MainWindow.windowPreferences.tb_pGameInX2.Text = MainWindow.windowRace2Left.ToString("#");
            MainWindow.windowPreferences.tb_pGameInY2.Text = MainWindow.windowRace2Top.ToString("#");
        }
    }
}
