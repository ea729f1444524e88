/*
 * Draws a fixed-layout "race info" panel with SkiaSharp inside a WPF window. UpdateTimingTower and
 * UpdateClock store the latest snapshot under a lock and invalidate the canvas. The paint handler
 * copies the snapshot under the same lock, scales a 520x510 logical layout to the surface, and
 * draws the panel, header, weather row, highlight rows and personal rows, reusing shared paints,
 * paths and fonts built once in the constructor. Closing is cancelled: the window hides and
 * reappears two seconds later. Dragging copies the new position into MainWindow's static fields
 * and the preferences text boxes. Team logos are read from SVG resources, rasterised once, and
 * cached.
 */
namespace TeamTelemetry_F1
{
    using SkiaSharp;
    using SkiaSharp.Views.Desktop;
    using Svg.Skia;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Resources;
    using System.Windows.Threading;

    /// <summary>
    /// Logica di interazione per Widget3.xaml
    /// </summary>
    public partial class Widget3 : Window
    {
        /// <summary>
        /// All drawing coordinates are in this 520x510 logical space; the paint handler scales it
        /// to whatever pixel size the surface has.
        /// </summary>
        private const float CanvasWidth = 520f;
        private const float CanvasHeight = 510f;
        /// <summary>
        /// SVG team logos are rasterised into a square of this many pixels and then scaled again to
        /// their destination rect when drawn.
        /// </summary>
        private const int TeamLogoRasterSize = 96;
        /// <summary>
        /// The middle text column and the first weather icon share this x, so the icons line up
        /// with the driver names in the rows below.
        /// </summary>
        private const float MiddleColumnX = 210f;
        private const float WeatherForecastStartX = 210f;

        /// <summary>
        /// Colors are (red, green, blue, alpha); the panel colors use alpha below 255 so the window
        /// content is slightly see-through.
        /// </summary>
        private static readonly SKColor ColorBackground = new SKColor(6, 9, 15, 234);
        private static readonly SKColor ColorHeader = new SKColor(3, 5, 9, 242);
        private static readonly SKColor ColorRow = new SKColor(22, 29, 38, 216);
        private static readonly SKColor ColorRowAlt = new SKColor(16, 22, 30, 216);
        private static readonly SKColor ColorDivider = new SKColor(80, 92, 104, 122);
        private static readonly SKColor ColorText = SKColors.White;
        private static readonly SKColor ColorMuted = new SKColor(154, 166, 180, 255);
        private static readonly SKColor ColorCyan = new SKColor(76, 244, 255, 255);
        private static readonly SKColor ColorGreen = new SKColor(22, 224, 97, 255);
        private static readonly SKColor ColorRed = new SKColor(209, 2, 18, 255);

        /// <summary>
        /// Guards _snapshot; the update methods and the paint handler all take it, so a paint never
        /// sees a half-replaced snapshot.
        /// </summary>
        private readonly object _snapshotLock = new object();
        /// <summary>
        /// A nullable struct: null until the first UpdateTimingTower, which makes the paint handler
        /// draw only a placeholder.
        /// </summary>
        private MainWindow.TimingTowerSnapshot? _snapshot;
        /// <summary>
        /// The fonts stay null until InitSkiaResources runs in the constructor; the drawing code
        /// dereferences them with ! on that basis.
        /// </summary>
        private SKFont? _fontTitle;
        private SKFont? _fontClock;
        private SKFont? _fontLabel;
        private SKFont? _fontValue;
        private SKFont? _fontValueConsolas;
        private SKFont? _fontSmall;
        /// <summary>
        /// The paints are shared by every draw call and mutated in place, so each drawing method
        /// sets color and stroke width itself before use.
        /// </summary>
        private readonly SKPaint _fillPaint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill };
        private readonly SKPaint _strokePaint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke };
        private readonly SKPaint _textPaint = new SKPaint { IsAntialias = true };
        /// <summary>
        /// These paths are reset and rebuilt on every use, so they do not allocate a new path each
        /// frame.
        /// </summary>
        private readonly SKPath _panelClipPath = new SKPath();
        private readonly SKPath _lightningPath = new SKPath();
        private SKTypeface _tfRegular = SKTypeface.Default;
        private SKTypeface _tfBold = SKTypeface.Default;
        private SKTypeface _tfConsolas = SKTypeface.Default;
        /// <summary>
        /// A positive cache of rasterised logos and a negative cache of team ids that failed once,
        /// so a broken logo is not reloaded on every paint.
        /// </summary>
        private readonly Dictionary<int, SKImage> _teamLogoImages = new Dictionary<int, SKImage>();
        private readonly HashSet<int> _missingTeamLogos = new HashSet<int>();

        public Widget3()
        {
            this.InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(MainWindow_Closing);
            // This sets a process-wide value: it affects every WPF window in the application, not
            // just this one.
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
            this.InitSkiaResources();
        }

        private void InitSkiaResources()
        {
            try
            {
                // Fallback chain: the embedded regular face, else bold Consolas; the bold face
                // falls back to whatever regular ended up being.
                _tfRegular = LoadTypeface("/Fonts/Formula1-Regular_web_0.ttf") ?? SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold);
                _tfBold = LoadTypeface("/Fonts/Formula1-Bold_web_0.ttf") ?? _tfRegular;
                _tfConsolas = SKTypeface.FromFamilyName("Consolas", SKFontStyle.Bold) ?? SKTypeface.Default;
            }
            catch
            {
                // Any exception while loading resets all three typefaces together, so no typeface
                // is left half-initialised.
                _tfRegular = SKTypeface.Default;
                _tfBold = SKTypeface.Default;
                _tfConsolas = SKTypeface.Default;
            }

            // Sizes are in logical units, so text grows with the same scale as the rest of the
            // layout.
            _fontTitle = new SKFont(_tfBold, 22);
            _fontClock = new SKFont(_tfConsolas, 20);
            _fontLabel = new SKFont(_tfBold, 17);
            _fontValue = new SKFont(_tfBold, 19);
            _fontValueConsolas = new SKFont(_tfConsolas, 20);
            _fontSmall = new SKFont(_tfRegular, 13);
        }

        private static SKTypeface? LoadTypeface(string resourcePath)
        {
            try
            {
                var uri = new Uri(resourcePath, UriKind.Relative);
                // Reads a file shipped as application content; a null result means it was not
                // found, and the caller then uses its fallback typeface.
                var res = Application.GetContentStream(uri);
                if (res == null)
                {
                    return null;
                }

                using Stream stream = res.Stream;
                // Face index 0 is the first face in the font file; the stream is disposed when
                // this method returns.
                return SKTypeface.FromStream(stream, 0);
            }
            catch
            {
                return null;
            }
        }

        public void UpdateTimingTower(MainWindow.TimingTowerSnapshot snapshot)
        {
            lock (_snapshotLock)
            {
                _snapshot = snapshot;
            }

            // An exception from invalidating is swallowed; the snapshot is already stored and is
            // drawn on the next paint.
            try { RaceInfoCanvas.InvalidateVisual(); } catch (Exception) { }
        }

        public void UpdateClock(string clockText)
        {
            lock (_snapshotLock)
            {
                // Clock text that arrives before any snapshot is dropped, because there is no
                // struct to hold it.
                if (!_snapshot.HasValue)
                {
                    return;
                }

                // The struct is copied, changed and stored back, because the Value of a nullable
                // struct cannot be modified in place.
                MainWindow.TimingTowerSnapshot snap = _snapshot.Value;
                snap.Widget3ClockText = clockText;
                _snapshot = snap;
            }

            try { RaceInfoCanvas.InvalidateVisual(); } catch (Exception) { }
        }

        private void RaceInfoCanvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);

            // Independent x and y factors: a 1040x1020 surface gives scale 2 on both axes, so a
            // point at logical (260, 255) lands at pixel (520, 510).
            float scaleX = e.Info.Width / CanvasWidth;
            float scaleY = e.Info.Height / CanvasHeight;
            canvas.Scale(scaleX, scaleY);

            MainWindow.TimingTowerSnapshot? snap;
            // Only the struct copy is taken under the lock; the drawing itself runs outside it.
            lock (_snapshotLock) { snap = _snapshot; }

            DrawPanel(canvas);
            if (!snap.HasValue)
            {
                // With no data, only the panel and a centred muted title are shown.
                DrawText(canvas, "RACE INFO", 260, 255, _fontClock!, ColorMuted, SKTextAlign.Center);
                return;
            }

            DrawHeader(canvas, snap.Value);
            DrawSections(canvas, snap.Value);
        }

        private void DrawPanel(SKCanvas canvas)
        {
            SKRect rect = new SKRect(0, 0, CanvasWidth, CanvasHeight);
            _fillPaint.Color = ColorBackground;
            canvas.DrawRoundRect(rect, 8f, 8f, _fillPaint);

            // The clip is the panel's rounded rectangle, so the square header band takes the
            // 8-unit corner radius; Restore removes the clip before anything else is drawn.
            canvas.Save();
            _panelClipPath.Reset();
            _panelClipPath.AddRoundRect(rect, 8f, 8f);
            canvas.ClipPath(_panelClipPath, SKClipOperation.Intersect, true);
            _fillPaint.Color = ColorHeader;
            canvas.DrawRect(new SKRect(0, 0, CanvasWidth, 44f), _fillPaint);
            canvas.Restore();
        }

        private void DrawHeader(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap)
        {
            DrawText(canvas, "RACE INFO", 18, 30, _fontTitle!, ColorText, SKTextAlign.Left);
            DrawText(canvas, snap.Widget3ClockText, 502, 30, _fontClock!, ColorCyan, SKTextAlign.Right);
        }

        private void DrawSections(SKCanvas canvas, MainWindow.TimingTowerSnapshot snap)
        {
            // Layout pitch: a section title takes 25 units and each row 31 (a 27-unit row plus a
            // 4-unit gap). The title is drawn at 54, the weather row at 79, and the first
            // highlight row at 110.
            float y = 54f;
            DrawSectionTitle(canvas, "GENERAL", y);
            y += 25;
            DrawWeatherRow(canvas, y, snap);
            y += 31;

            // A null highlight array draws no rows, and the personal section moves up to fill the
            // space.
            MainWindow.Widget3HighlightRowData[] highlights = snap.Widget3Highlights ?? Array.Empty<MainWindow.Widget3HighlightRowData>();
            for (int i = 0; i < highlights.Length; i++)
            {
                // The row index starts at i+1 because the weather row already used the even color;
                // the highlight rows continue the alternation (alt, normal, alt, and so on).
                DrawInfoRow(canvas, y, highlights[i].Label, TrimName(highlights[i].DriverName), highlights[i].Value,
                    new SKColor(highlights[i].TeamColorR, highlights[i].TeamColorG, highlights[i].TeamColorB, 255), ColorText, i + 1);
                y += 31;
            }

            // An extra 8 units separate the two sections.
            y += 8;
            DrawSectionTitle(canvas, "PERSONAL " + TrimName(snap.Widget3PersonalDriverName), y);
            y += 25;
            // The index restarts at 0 here, so the personal rows alternate again starting with the
            // normal row color.
            DrawInfoRow(canvas, y, "POSITION", "", snap.Widget3PlayerPositionText, ColorCyan, ColorCyan, 0);
            y += 31;
            DrawInfoRow(canvas, y, "PERSONAL BEST", "", snap.Widget3PersonalBestLapText, ColorCyan, ColorText, 1);
            y += 31;
            DrawInfoRow(canvas, y, "LAST LAP", "", snap.Widget3LastLapText, ColorCyan, ColorText, 2);
            y += 31;
            DrawInfoRow(canvas, y, "DELTA", "", snap.Widget3LapDeltaText, ColorCyan, StateColor(snap.Widget3LapDeltaState), 3);
            y += 31;
            // The label is split in two: for "AHEAD [ABC]", the topic becomes "AHEAD" and the
            // middle column "ABC", colored by the state sign of the gap.
            DrawInfoRow(canvas, y, CleanDeltaLabel(snap.Widget3DeltaFrontLabel), ExtractBracketDriver(snap.Widget3DeltaFrontLabel), snap.Widget3DeltaFrontText, ColorMuted,
                StateColor(snap.Widget3DeltaFrontState), 4);
            y += 31;
            DrawInfoRow(canvas, y, CleanDeltaLabel(snap.Widget3DeltaBehindLabel), ExtractBracketDriver(snap.Widget3DeltaBehindLabel), snap.Widget3DeltaBehindText, ColorMuted,
                StateColor(snap.Widget3DeltaBehindState), 5);
        }

        private void DrawSectionTitle(SKCanvas canvas, string title, float y)
        {
            DrawText(canvas, title, 18, y + 16, _fontSmall!, ColorMuted, SKTextAlign.Left);
            _strokePaint.Color = ColorDivider;
            _strokePaint.StrokeWidth = 1f;
            // The divider starts to the right of the title text; "PERSONAL …" titles carry a
            // driver name and are longer, so their line starts further right.
            float lineStartX = title.StartsWith("PERSONAL", StringComparison.OrdinalIgnoreCase) ? 185f : 110f;
            // The line sits at y+11, about the vertical middle of the small title text drawn at
            // y+16.
            canvas.DrawLine(lineStartX, y + 11, 502f, y + 11, _strokePaint);
        }

        private void DrawInfoRow(SKCanvas canvas, float y, string topic, string context, string value, SKColor contextColor, SKColor valueColor, int index)
        {
            SKRect rect = new SKRect(14f, y, 506f, y + 27f);
            // Index parity picks between the two row shades, so adjacent rows are told apart.
            _fillPaint.Color = index % 2 == 0 ? ColorRow : ColorRowAlt;
            canvas.DrawRoundRect(rect, 4f, 4f, _fillPaint);
            DrawText(canvas, topic, 26f, y + 19, _fontLabel!, ColorText, SKTextAlign.Left);
            // The middle column color goes through EnsureDriverContrast, so dark team colors do
            // not vanish against the dark row.
            DrawText(canvas, context, MiddleColumnX, y + 19, _fontLabel!, EnsureDriverContrast(contextColor), SKTextAlign.Left);
            // The value is right-aligned at 494, 12 units inside the row's right edge at 506.
            DrawText(canvas, value, 494f, y + 20, _fontValueConsolas!, valueColor, SKTextAlign.Right);
        }

        private void DrawWeatherRow(SKCanvas canvas, float y, MainWindow.TimingTowerSnapshot snap)
        {
            SKRect rect = new SKRect(14f, y, 506f, y + 27f);
            _fillPaint.Color = ColorRow;
            canvas.DrawRoundRect(rect, 4f, 4f, _fillPaint);
            DrawText(canvas, "WEATHER", 26f, y + 19, _fontLabel!, ColorText, SKTextAlign.Left);
            // The icons are centred at y+13.5, the vertical middle of the 27-unit row.
            DrawWeatherForecastSymbols(canvas, snap.Widget3WeatherForecast, WeatherForecastStartX, y + 13.5f);
            DrawText(canvas, snap.Widget3WeatherText, 494f, y + 20, _fontValueConsolas!, ColorText, SKTextAlign.Right);
        }

        private void DrawWeatherForecastSymbols(SKCanvas canvas, int[] forecast, float startX, float centerY)
        {
            const float spacing = 30f;
            // There are always four icon slots, 30 units apart (x = 210, 240, 270, 300). A null
            // array or a short one passes -1 for the missing slots, which then stay empty.
            for (int i = 0; i < 4; i++)
            {
                int weather = forecast != null && i < forecast.Length ? forecast[i] : -1;
                DrawWeatherSymbol(canvas, weather, startX + (i * spacing), centerY);
            }
        }

        private void DrawWeatherSymbol(SKCanvas canvas, int weather, float x, float y)
        {
            // Negative codes draw nothing, so missing forecast slots leave a gap.
            if (weather < 0)
            {
                return;
            }

            // Codes 0 to 6 pick a combination of sun, cloud, rain and lightning shapes. Code 3
            // draws two drops and code 4 three, and codes 5 and 6 draw the same symbol. Any other
            // value draws a muted ring.
            switch (weather)
            {
                case 0:
                    DrawSunSymbol(canvas, x, y, new SKColor(255, 214, 50, 255));
                    break;
                case 1:
                    DrawCloudSymbol(canvas, x, y, new SKColor(230, 238, 246, 255));
                    DrawSunSymbol(canvas, x - 5f, y - 4f, new SKColor(255, 214, 50, 255), 4.8f);
                    break;
                case 2:
                    DrawCloudSymbol(canvas, x, y, new SKColor(182, 196, 210, 255));
                    break;
                case 3:
                    DrawCloudSymbol(canvas, x, y - 1f, new SKColor(143, 164, 184, 255));
                    DrawRainSymbol(canvas, x, y + 6f, 2, new SKColor(76, 244, 255, 255));
                    break;
                case 4:
                    DrawCloudSymbol(canvas, x, y - 1f, new SKColor(95, 114, 134, 255));
                    DrawRainSymbol(canvas, x, y + 6f, 3, new SKColor(22, 184, 255, 255));
                    break;
                case 5:
                case 6:
                    DrawCloudSymbol(canvas, x, y - 2f, new SKColor(109, 90, 168, 255));
                    DrawLightningSymbol(canvas, x, y + 4f);
                    break;
                default:
                    _strokePaint.Color = ColorMuted;
                    _strokePaint.StrokeWidth = 2f;
                    canvas.DrawCircle(x, y, 5f, _strokePaint);
                    break;
            }
        }

        /// <summary>
        /// A filled disc with eight rays at 45-degree steps. With the default radius 5.8, each ray
        /// runs from 8.0 to 10.8 units out from the centre.
        /// </summary>
        private void DrawSunSymbol(SKCanvas canvas, float x, float y, SKColor color, float radius = 5.8f)
        {
            _fillPaint.Color = color;
            canvas.DrawCircle(x, y, radius, _fillPaint);

            _strokePaint.Color = color;
            _strokePaint.StrokeWidth = 1.7f;
            for (int i = 0; i < 8; i++)
            {
                double ray = (Math.PI * i) / 4.0;
                float innerX = x + (float)Math.Cos(ray) * (radius + 2.2f);
                float innerY = y + (float)Math.Sin(ray) * (radius + 2.2f);
                float outerX = x + (float)Math.Cos(ray) * (radius + 5f);
                float outerY = y + (float)Math.Sin(ray) * (radius + 5f);
                canvas.DrawLine(innerX, innerY, outerX, outerY, _strokePaint);
            }
        }

        /// <summary>
        /// Three overlapping circles plus a rounded base bar make one filled cloud shape around (x,
        /// y).
        /// </summary>
        private void DrawCloudSymbol(SKCanvas canvas, float x, float y, SKColor color)
        {
            _fillPaint.Color = color;
            canvas.DrawCircle(x - 5.5f, y + 1.8f, 4.7f, _fillPaint);
            canvas.DrawCircle(x - 0.5f, y - 1.8f, 6.0f, _fillPaint);
            canvas.DrawCircle(x + 6.2f, y + 1.6f, 4.8f, _fillPaint);
            canvas.DrawRoundRect(new SKRect(x - 10f, y + 1.2f, x + 11.5f, y + 7.2f), 3f, 3f, _fillPaint);
        }

        private void DrawRainSymbol(SKCanvas canvas, float x, float y, int drops, SKColor color)
        {
            _strokePaint.Color = color;
            _strokePaint.StrokeWidth = 1.8f;
            // The drops are centred on x, 7 units apart: with 3 drops startX is x-7, giving x-7,
            // x, x+7; with 2 drops it gives x-3.5 and x+3.5.
            float startX = x - ((drops - 1) * 3.5f);
            for (int i = 0; i < drops; i++)
            {
                float dx = startX + (i * 7f);
                // Each drop is a short slanted stroke running down and to the left.
                canvas.DrawLine(dx + 1.5f, y - 1.5f, dx - 1.5f, y + 3.5f, _strokePaint);
            }
        }

        private void DrawLightningSymbol(SKCanvas canvas, float x, float y)
        {
            // Reset is needed because the path is shared; without it each call would add another
            // bolt to the previous ones.
            _lightningPath.Reset();
            _lightningPath.MoveTo(x - 1f, y - 7f);
            _lightningPath.LineTo(x - 6f, y + 1f);
            _lightningPath.LineTo(x - 1.5f, y + 1f);
            _lightningPath.LineTo(x - 4f, y + 8f);
            _lightningPath.LineTo(x + 5.5f, y - 2f);
            _lightningPath.LineTo(x + 1f, y - 2f);
            _lightningPath.Close();
            _fillPaint.Color = new SKColor(255, 229, 56, 255);
            canvas.DrawPath(_lightningPath, _fillPaint);
        }

        /// <summary>
        /// A negative state draws green, a positive state red, and zero plain white.
        /// </summary>
        private static SKColor StateColor(int state)
        {
            if (state < 0) return ColorGreen;
            if (state > 0) return ColorRed;
            return ColorText;
        }

        private static SKColor EnsureDriverContrast(SKColor color)
        {
            // The panel's own text colors are returned unchanged; only other colors, such as team
            // colors, are tested.
            if (color == ColorMuted || color == ColorCyan || color == ColorText) return color;
            // Relative luminance with the Rec. 709 weights on a 0–1 scale. (0, 0, 128) gives about
            // 0.036 and (255, 0, 0) about 0.213; both are below 0.35, so both are replaced with
            // WhiteSmoke.
            double lum = ((0.2126 * color.Red) + (0.7152 * color.Green) + (0.0722 * color.Blue)) / 255.0;
            return lum < 0.35 ? SKColors.WhiteSmoke : color;
        }

        private void DrawText(SKCanvas canvas, string text, float x, float y, SKFont font, SKColor color, SKTextAlign align)
        {
            _textPaint.Color = color;
            // Null text is drawn as an empty string instead of reaching SkiaSharp as null.
            canvas.DrawText(text ?? string.Empty, x, y, align, font, _textPaint);
        }

        private static string TrimName(string name)
        {
            // A blank name becomes "DRIVER"; any other name is trimmed, upper-cased and cut to 12
            // characters, so " abcdefghijklmn" becomes "ABCDEFGHIJKL".
            if (string.IsNullOrWhiteSpace(name)) return "DRIVER";
            string normalized = name.Trim().ToUpperInvariant();
            return normalized.Length > 12 ? normalized.Substring(0, 12) : normalized;
        }

        private static string ExtractBracketDriver(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return "";
            int start = text.IndexOf('[');
            int end = text.IndexOf(']');
            // Uses the first '[' and the first ']'. If either is missing, or ']' comes first, the
            // result is empty; "X [abc]" gives "ABC".
            return start >= 0 && end > start ? text.Substring(start + 1, end - start - 1).ToUpperInvariant() : "";
        }

        private static string CleanDeltaLabel(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return "";
            int start = text.IndexOf('[');
            // Everything before the first '[' is kept, trimmed and upper-cased; text without a
            // bracket is used whole.
            return (start >= 0 ? text.Substring(0, start) : text).Trim().ToUpperInvariant();
        }

        private void DrawTeamLogo(SKCanvas canvas, int teamId, SKRect dest)
        {
            SKImage? logo = GetSvgTeamLogoImage(teamId);
            if (logo == null)
            {
                return;
            }

            // Linear filtering with mipmaps smooths the downscale from the 96-pixel raster to the
            // destination rect.
            canvas.DrawImage(
                logo,
                dest,
                new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
        }

        private SKImage? GetSvgTeamLogoImage(int teamId)
        {
            // Ids outside MainWindow.mTeamLogoSVG return null without touching either cache.
            if (teamId < 0 || teamId >= MainWindow.mTeamLogoSVG.Count)
            {
                return null;
            }

            if (_teamLogoImages.TryGetValue(teamId, out SKImage? cached))
            {
                return cached;
            }

            if (_missingTeamLogos.Contains(teamId))
            {
                return null;
            }

            try
            {
                Uri? uri = MainWindow.mTeamLogoSVG[teamId];
                // Only URIs ending in ".svg" are loaded; any other URI marks the id as missing for
                // good.
                if (uri == null || !uri.OriginalString.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                // The URI is normalised to a rooted relative path first. A null stream or any
                // exception (caught below) puts the id in the negative cache.
                StreamResourceInfo? streamInfo = Application.GetResourceStream(NormalizeResourceUri(uri));
                if (streamInfo == null)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                using Stream stream = streamInfo.Stream;
                var svg = new SKSvg();
                svg.Load(stream);
                SKPicture? picture = svg.Picture;
                // A picture with an empty bounding box is rejected here. Letting it through would
                // make the fit scale in RenderPictureToImage divide by zero.
                if (picture == null || picture.CullRect.Width <= 0 || picture.CullRect.Height <= 0)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                // The logo is rasterised once and the image is cached, so later paints only blit
                // it.
                SKImage? rendered = RenderPictureToImage(picture, TeamLogoRasterSize);
                if (rendered == null)
                {
                    _missingTeamLogos.Add(teamId);
                    return null;
                }

                _teamLogoImages[teamId] = rendered;
                return rendered;
            }
            catch (Exception)
            {
                _missingTeamLogos.Add(teamId);
                return null;
            }
        }

        private static Uri NormalizeResourceUri(Uri uri)
        {
            // Backslashes become forward slashes and a leading '/' is added, so "Images\a.svg"
            // becomes "/Images/a.svg".
            string path = uri.OriginalString.Replace('\\', '/');
            if (!path.StartsWith("/", StringComparison.Ordinal))
            {
                path = "/" + path;
            }

            return new Uri(path, UriKind.Relative);
        }

        private static SKImage? RenderPictureToImage(SKPicture picture, int pixelSize)
        {
            SKRect cull = picture.CullRect;
            // The fit scale keeps the aspect ratio. A 200x100 picture in 96 pixels gets min(0.48,
            // 0.96) = 0.48 and renders at 96x48.
            float scale = Math.Min(pixelSize / cull.Width, pixelSize / cull.Height);

            using var surface = SKSurface.Create(new SKImageInfo(pixelSize, pixelSize, SKColorType.Bgra8888, SKAlphaType.Premul));
            SKCanvas canvas = surface.Canvas;
            canvas.Clear(SKColors.Transparent);

            // This centres the scaled picture and cancels its bounding-box origin. In the 200x100
            // example the offset is (0, 24) minus the scaled left/top.
            canvas.Translate((pixelSize - (cull.Width * scale)) / 2f - (cull.Left * scale), (pixelSize - (cull.Height * scale)) / 2f - (cull.Top * scale));
            canvas.Scale(scale);
            canvas.DrawPicture(picture);
            canvas.Flush();
            // The surface is disposed when the method returns; the returned snapshot image is what
            // gets cached.
            return surface.Snapshot();
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive. It is hidden, then shown again
            // two seconds later, so closing acts as a temporary hide.
            this.Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, (wnd) => { wnd.Show(); });
        }

        private static void Delay<T>(TimeSpan ts, T state, Action<T> action)
        {
            // A one-shot timer: Tick stops it before running the action, so the action runs
            // exactly once, on this dispatcher's thread.
            DispatcherTimer timer = new DispatcherTimer { Interval = ts };
            timer.Tick += delegate { timer.Stop(); action(state); };
            timer.Start();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button press starts a drag; other buttons are ignored.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            // DragMove returns once the button is released, so the Left and Top values read after
            // it are the final dropped position.
            this.DragMove();
            MainWindow.windowRace3Left = this.Left;
            MainWindow.windowRace3Top = this.Top;
            MainWindow.pWidget3X = this.Left;
            MainWindow.pWidget3Y = this.Top;
            // The "#" format rounds to a whole number and gives an empty string for 0, so a window
            // at x = 0 leaves the box blank.
            MainWindow.windowPreferences.tb_pGameInX3.Text = MainWindow.windowRace3Left.ToString("#", CultureInfo.InvariantCulture);
            MainWindow.windowPreferences.tb_pGameInY3.Text = MainWindow.windowRace3Top.ToString("#", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Forces the window back on top whenever it loses focus.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Setting Topmost to true while it is already true is no change, so it is cleared
            // first and set again to re-assert the window's place in the z-order.
            this.Topmost = false;
            this.Topmost = true;
        }
    }
}
