/*
 * Draws a borderless telemetry overlay with SkiaSharp: a strip of coloured status segments, brake,
 * throttle, ERS and fuel bars, a speed and gear readout with a rev-light glow, and a G-force plot
 * with a fading trail. Callers push data through UpdateDashboard (status text, colours and values)
 * and UpdateDiagram (oscilloscope samples and G-force points). Both store what they receive and
 * invalidate DashboardCanvas, and the paint handler then redraws everything from that stored state
 * in a fixed 580x140 design space. At paint time it also reads static fields on MainWindow for the
 * speed unit and rev-light level, and a drag writes the window position back to MainWindow.
 * Closing is cancelled, so the window hides and reappears two seconds later.
 */
using System;
using System.Windows;
using LiveCharts;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    public partial class DashboardOne : Window
    {
        /// <summary>
        /// Percent values on a 0-100 scale, drawn by DrawVerticalBar. They are stored exactly as
        /// given, and 100 fills the 99-unit track.
        /// </summary>
        public double ThrottlePercent { get; set; } = 0f;
        public double BrakePercent { get; set; } = 0f;
        public byte RevLightsPercent { get; set; } = 0;
        
        /// <summary>
        /// Opacity of the black rounded background, used as a 0-1 fraction of alpha 255, so the
        /// default 0.2 gives alpha 51. The setter repaints at once, so a change shows without
        /// waiting for the next telemetry update.
        /// </summary>
        public double BackgroundOpacity
        {
            get => _backgroundOpacity;
            set
            {
                _backgroundOpacity = value;
                DashboardCanvas?.InvalidateVisual();
            }
        }
    
        /// <summary>
        /// Each text and colour pair feeds one segment of the status strip. A null text is turned
        /// into an empty one by UpdateDashboard, and an empty text draws the coloured segment with
        /// no label.
        /// </summary>
        public string TrackStatus { get; set; } = "VSC";
        public SKColor TrackStatusColor { get; set; } = SKColors.Yellow;
        
        public string FuelMix { get; set; } = "Fuel";
        public SKColor FuelMixColor { get; set; } = SKColors.Red;
        
        public string PitStatus { get; set; } = "Pit";
        public SKColor PitStatusColor { get; set; } = SKColors.Blue;
        
        public string DRSStatus { get; set; } = "DRS";
        public SKColor DRSStatusColor { get; set; } = SKColors.Green;
        
        public string ERSStatus { get; set; } = "ERS";
        public SKColor ERSStatusColor { get; set; } = SKColors.DarkOrange;

        /// <summary>
        /// When true, the E or D segment blinks in its own colour; when false, it is drawn as a
        /// faint grey segment.
        /// </summary>
        public bool ShowERSBehind { get; set; } = true;
        public bool ShowDRSBehind { get; set; } = true;

        /// <summary>
        /// ERSPercent is on a 0-100 scale; FuelKg is in kilograms, and 110 kg fills the fuel bar.
        /// </summary>
        public float ERSPercent { get; set; } = 20f;
        public float FuelKg { get; set; } = 20f;

        /// <summary>
        /// When false, the ERS and fuel bars show "NO DATA" and the fuel bar gets no fill. The ERS
        /// bar still fills from ERSPercent.
        /// </summary>
        public bool TelemetryPublic { get; set; } = true;
        /// <summary>
        /// Speed and Gear are drawn as strings. Speed is zero-padded to three characters at paint
        /// time, and Gear is centred as given.
        /// </summary>
        public string Speed { get; set; } = "100";
        public string Gear { get; set; } = "R";
        public string GForcesText { get; set; } = "G forces";

        /// <summary>
        /// Recent G-force samples for the cyan trail, created with 60. The paint code treats any
        /// (0,0) item as an empty slot and skips it.
        /// </summary>
        private readonly CircularBuffer<System.Windows.Point> _gForceTrail = new CircularBuffer<System.Windows.Point>(60);

        private double _backgroundOpacity = 0.2;

        private readonly OscilloscopeVisualHost _oscilloscopeHost;
        /// <summary>
        /// Newest G-force sample, drawn as the solid white dot on top of the trail.
        /// </summary>
        private System.Windows.Point _lastGForce = new System.Windows.Point(0, 0);

        public DashboardOne()
        {
            // Must run first so that MainGrid exists before the oscilloscope host is added to it.
            InitializeComponent();
            this.Closing += MainWindow_Closing;
            // The oscilloscope is a separate visual added to MainGrid in code; it is fed only
            // through UpdateDiagram.
            _oscilloscopeHost = new OscilloscopeVisualHost();
            MainGrid.Children.Add(_oscilloscopeHost);
            // This is a process-wide WPF setting, so it affects every window in the process.
            // Default lets WPF use hardware rendering where available.
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
        }

        /// <summary>
        /// Repaints the whole overlay from the current properties in a fixed order, so later
        /// drawing covers earlier drawing: background, status strip, bars, speed and gear, then the
        /// G-force plot. All coordinates below are design units, before scaling.
        /// </summary>
        private void DashboardCanvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            SKImageInfo info = e.Info;

            canvas.Clear(SKColors.Transparent);

            // Uniform scale that fits the 580x140 design inside the surface without distortion.
            // For example, a 1160x280 surface gives scale 2, while 1160x140 gives min(2, 1) = 1,
            // leaving unused space on the right.
            float scaleX = info.Width / 580f;
            float scaleY = info.Height / 140f;
            float scale = Math.Min(scaleX, scaleY);
            canvas.Scale(scale);

            // For example, an opacity of 0.2 gives alpha 51.
            byte currentAlpha = (byte)(BackgroundOpacity * 255);
            using (SKPaint backgroundPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(currentAlpha),
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            })
            {
                // Fill and border use the same 577x140 rounded rectangle, so the grey outline
                // traces the edge of the translucent fill.
                canvas.DrawRoundRect(0, 0, 577, 140, 8, 8, backgroundPaint);
            }

            using (SKPaint borderPaint = new SKPaint
            {
                Color = SKColors.LightGray,
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 1
            })
            {
                canvas.DrawRoundRect(0, 0, 577, 140, 8, 8, borderPaint);
            }

            // The status strip runs from x=8 to x=386 and from y=4 to y=30; the segments drawn
            // below are laid out inside it.
            float barX = 8f;
            float barY = 4f;
            float barW = 378f; 
            float barH = 26f;
            float barRadius = 6f;

            // Vertical gradient from a lighter, slightly more transparent top to a darker bottom,
            // clamped at both ends of the strip.
            using (SKPaint barPaint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
                Shader = SKShader.CreateLinearGradient(
                    new SKPoint(barX, barY), 
                    new SKPoint(barX, barY + barH), 
                    new[] { new SKColor(45, 48, 55, 220), new SKColor(22, 24, 28, 230) }, 
                    new float[] { 0, 1 }, 
                    SKShaderTileMode.Clamp)
            })
            {
                canvas.DrawRoundRect(barX, barY, barW, barH, barRadius, barRadius, barPaint);
            }

            using (SKPaint outerHighlight = new SKPaint
            {
                Color = new SKColor(255, 255, 255, 25),
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 0.5f
            })
            {
                // The top highlight is inset by the corner radius at each end, so it stops before
                // the rounded corners.
                canvas.DrawLine(barX + barRadius, barY + 0.5f, barX + barW - barRadius, barY + 0.5f, outerHighlight);
            }

            using (SKPaint outerBorderPaint = new SKPaint
            {
                Color = new SKColor(80, 85, 95, 100),
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 0.7f
            })
            {
                canvas.DrawRoundRect(barX, barY, barW, barH, barRadius, barRadius, outerBorderPaint);
            }

            // Segments sit 2 units inside the strip at top and bottom, from y=6 to y=28.
            float segY = barY + 2f;
            float segH = barH - 4f;
            float segRadius = 4f;

            // Local function that captures canvas, segY, segH and segRadius, so every segment
            // shares the strip's vertical geometry and only x, width, colour and text vary.
            void DrawSegment(float x, float width, SKColor fillColor, string text, SKColor textColor)
            {
                // Lighter top colour: each channel plus 40, capped at 255. The darker bottom
                // colour is each channel times 0.55. Yellow (255,255,0) gives a top of
                // (255,255,40) and a bottom of (140,140,0).
                SKColor lightEdge = new SKColor(
                    (byte)Math.Min(fillColor.Red + 40, 255), 
                    (byte)Math.Min(fillColor.Green + 40, 255), 
                    (byte)Math.Min(fillColor.Blue + 40, 255), 
                    fillColor.Alpha
                );
                SKColor darkEdge = new SKColor(
                    (byte)(fillColor.Red * 0.55f), 
                    (byte)(fillColor.Green * 0.55f), 
                    (byte)(fillColor.Blue * 0.55f), 
                    fillColor.Alpha
                );

                // Top-to-bottom gradient from lightEdge to darkEdge over the segment height,
                // giving each segment a bevelled look.
                using (SKPaint segPaint = new SKPaint {
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill,
                    Shader = SKShader.CreateLinearGradient(
                        new SKPoint(x, segY), 
                        new SKPoint(x, segY + segH), 
                        new[] { lightEdge, darkEdge }, 
                        new float[] { 0, 1 }, 
                        SKShaderTileMode.Clamp)
                })
                {
                    canvas.DrawRoundRect(x, segY, width, segH, segRadius, segRadius, segPaint);
                }

                using (SKPaint innerHighlight = new SKPaint
                {
                    Color = new SKColor(255, 255, 255, 50),
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 0.5f
                })
                {
                    canvas.DrawLine(x + segRadius, segY + 0.5f, x + width - segRadius, segY + 0.5f, innerHighlight);
                }

                using (SKPaint innerBottomBorder = new SKPaint
                {
                    Color = new SKColor(0, 0, 0, 40),
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 0.5f
                })
                {
                    canvas.DrawLine(x + segRadius, segY + segH - 0.5f, x + width - segRadius, segY + segH - 0.5f, innerBottomBorder);
                }
                
                if (!string.IsNullOrEmpty(text))
                {
                    // The typeface and font are created and disposed on every call, once per
                    // labelled segment per frame.
                    using (SKTypeface labelTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.ExtraBold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
                    using (SKFont labelFont = new SKFont(labelTypeface, 12.5f))
                    {
                        labelFont.Edging = SKFontEdging.SubpixelAntialias;
                        SKFontMetrics metrics = labelFont.Metrics;
                        float textWidth = labelFont.MeasureText(text);
                        float tx = x + (width / 2) - (textWidth / 2);
                        // Skia's ascent is negative and its descent positive, so subtracting half
                        // their sum places the baseline so the glyphs are vertically centred in
                        // the segment.
                        float ty = segY + (segH / 2) - ((metrics.Ascent + metrics.Descent) / 2);

                        // Text colour is picked from the gradient's midpoint colour, ignoring
                        // alpha. For yellow the midpoint is (197.5,197.5,20), giving a luminance
                        // of about 0.72, so the text is dark.
                        float bgR = (lightEdge.Red + darkEdge.Red) / 2f;
                        float bgG = (lightEdge.Green + darkEdge.Green) / 2f;
                        float bgB = (lightEdge.Blue + darkEdge.Blue) / 2f;
                        
                        float luminance = (0.2126f * bgR / 255f) + (0.7152f * bgG / 255f) + (0.0722f * bgB / 255f);
                        // For blue (0,0,255) the midpoint is (20,20,197.5), giving a luminance of
                        // about 0.13; that is below 0.4, so the text is white. Text is dark on
                        // bright fills and light on dark fills.
                        bool isBgBright = luminance > 0.4f;

                        SKColor bodyColor = isBgBright ? new SKColor(15, 15, 15, 240) : new SKColor(255, 255, 255, 250);
                        SKColor outlineEdgeColor = isBgBright ? new SKColor(255, 255, 255, 60) : new SKColor(0, 0, 0, 160);

                        // Four copies drawn 0.7 units left, right, up and down form a thin halo in
                        // the contrasting colour; the body text is drawn over them afterwards.
                        using (SKPaint outlinePaint = new SKPaint {
                            Color = outlineEdgeColor,
                            IsAntialias = true
                        })
                        {
                            float offset = 0.7f;
                            canvas.DrawText(text, tx - offset, ty, labelFont, outlinePaint);
                            canvas.DrawText(text, tx + offset, ty, labelFont, outlinePaint);
                            canvas.DrawText(text, tx, ty - offset, labelFont, outlinePaint);
                            canvas.DrawText(text, tx, ty + offset, labelFont, outlinePaint);
                        }

                        using (SKPaint textPaint = new SKPaint {
                            Color = bodyColor,
                            IsAntialias = true
                        })
                        {
                            canvas.DrawText(text, tx, ty, labelFont, textPaint);
                        }
                    }
                }
            }

            // Local function that draws a faint vertical line inset 4 units from the strip's top
            // and bottom.
            void DrawDivider(float x)
            {
                using (SKPaint dividerPaint = new SKPaint
                {
                    Color = SKColors.Gray.WithAlpha(60),
                    IsAntialias = true,
                    StrokeWidth = 0.5f
                })
                {
                    canvas.DrawLine(x, barY + 4f, x, barY + barH - 4f, dividerPaint);
                }
            }

            // Layout trace from x=12: track 12-72, fuel 76-140, pit 144-195, DRS 199-250, ERS
            // 254-316, E 320-351, D 353-383. Each divider sits in the middle of its 4-unit gap,
            // and D ends 3 units inside the strip's right edge at 386.
            float currentX = barX + 4f;

            float trackW = 60f;
            DrawSegment(currentX, trackW, TrackStatusColor, TrackStatus, SKColors.Black);
            currentX += trackW;

            DrawDivider(currentX + 2);
            currentX += 4f;

            float fuelW = 64f;
            DrawSegment(currentX, fuelW, FuelMixColor, FuelMix, SKColors.White);
            currentX += fuelW;

            DrawDivider(currentX + 2);
            currentX += 4f;

            float pitW = 51f;
            DrawSegment(currentX, pitW, PitStatusColor, PitStatus, SKColors.White);
            currentX += pitW;

            DrawDivider(currentX + 2);
            currentX += 4f;

            float drsW = 51f;
            DrawSegment(currentX, drsW, DRSStatusColor, DRSStatus, SKColors.White);
            currentX += drsW;

            DrawDivider(currentX + 2);
            currentX += 4f;

            float ersW = 62f;
            DrawSegment(currentX, ersW, ERSStatusColor, ERSStatus, SKColors.White);
            currentX += ersW;

            DrawDivider(currentX + 2);
            currentX += 4f;

            // Blink phase: the first 400 ms of every 800 ms draws full colour, the rest alpha 100.
            // The phase is sampled only when a paint happens, so the blink advances only as often
            // as something triggers a repaint, such as the update methods.
            float flashStep = Environment.TickCount64 % 800;
            bool isPhase1 = flashStep < 400f;

            float eW = 31f;
            if (ShowERSBehind)
            {
                SKColor tealColor = isPhase1 
                    ? SKColors.Aquamarine 
                    : SKColors.Aquamarine.WithAlpha(100);
                DrawSegment(currentX, eW, tealColor, "E", SKColors.Black);
            }
            else
            {
                // Inactive segment: DarkGray at alpha 40. Its midpoint luminance is about 0.59
                // because alpha is ignored, so its "E" label is drawn dark.
                DrawSegment(currentX, eW, SKColors.DarkGray.WithAlpha(40), "E", SKColors.Gray.WithAlpha(80));
            }
            currentX += eW;

            // Only a 2-unit gap between E and D, with the divider 1 unit in, so D finishes inside
            // the strip.
            DrawDivider(currentX + 1);
            currentX += 2f;

            float dW = 30f;
            if (ShowDRSBehind)
            {
                SKColor blueColor = isPhase1
                    ? SKColors.Blue
                    : SKColors.Blue.WithAlpha(100);
                DrawSegment(currentX, dW, blueColor, "D", SKColors.White);
            }
            else
            {
                DrawSegment(currentX, dW, SKColors.DarkGray.WithAlpha(40), "D", SKColors.Gray.WithAlpha(80));
            }

            
            // Track backgrounds are 3 units larger than the bars drawn on them on every side:
            // 26x105 from y=32, against 20x99 bars from y=35.
            DrawBarBackground(canvas, 267f, 32f, 26f, 105f, 6f);
            DrawBarBackground(canvas, 297f, 32f, 26f, 105f, 6f);
            DrawBarBackground(canvas, 327f, 32f, 26f, 105f, 6f);
            DrawBarBackground(canvas, 357f, 32f, 26f, 105f, 6f);

            DrawVerticalBar(canvas, 270f, 35f, 20f, 99f, BrakePercent, SKColors.Red, $"{BrakePercent:F0}%", 5f);
            DrawVerticalBar(canvas, 300f, 35f, 20f, 99f, ThrottlePercent, SKColors.Green, $"{ThrottlePercent:F0}%", 5f);
            // When telemetry is not public, only the ERS label changes to "NO DATA"; the fill
            // still comes from ERSPercent.
            DrawVerticalBar(canvas, 330f, 35f, 20f, 99f, ERSPercent, SKColors.Blue, TelemetryPublic ? $"{ERSPercent:F0}%" : "NO DATA", 5f);
            DrawFuelBar(canvas, 360f, 35f, 20f, 99f, FuelKg, 5f, TelemetryPublic);

            using (SKPaint seamPaint = new SKPaint
            {
                Color = SKColors.White.WithAlpha(25),
                IsAntialias = true,
                StrokeWidth = 0.7f
            })
            {
                // Faint vertical seam at x=392 that separates the bar group from the speed and
                // gear area.
                canvas.DrawLine(392f, 34f, 392f, 134f, seamPaint);
            }

            using (SKTypeface speedTypeface = SKTypeface.FromFamilyName("Consolas", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
            using (SKFont speedFont = new SKFont(speedTypeface, 36f))
            {
                speedFont.Edging = SKFontEdging.SubpixelAntialias;

                // The advance of '0' in Consolas, a monospaced face, is used as a fixed cell
                // width, so each digit sits in its own cell and the readout does not shift as
                // digits change.
                ushort[] glyphIndices = speedFont.GetGlyphs("0");
                float[] digitAdvances = new float[1];
                digitAdvances = speedFont.GetGlyphWidths(glyphIndices);
                float digitAdvance = digitAdvances[0];

                string safeSpeed = Speed ?? string.Empty;
                string safeGear = Gear ?? string.Empty;

                // Speed is left-padded with zeros to three characters; for example, "85" becomes
                // "085" with one leading zero. Longer strings keep all their characters, but only
                // the first three are drawn.
                string s = safeSpeed.PadLeft(3, '0');
                int leadingZerosCount = s.Length - s.TrimStart('0').Length;
                // "000" trims to an empty string, which would make all three zeros dim. Forcing
                // the count to 2 keeps the final zero bright, so a stopped car shows a dim "00"
                // and a bright "0".
                if (s == "000") leadingZerosCount = 2;

                // The three-cell panel is centred on x=430, which is the same centre used by the
                // unit label, the gear and the rev glow.
                float speedPanelWidth = digitAdvance * 3f;
                float leftAlignedStartX = 430f - (speedPanelWidth / 2f);

                float digitBaselineY = 40f;

                for (int i = 0; i < 3; i++)
                {
                    char c = s[i];
                    byte alpha = (i < leadingZerosCount) ? (byte)40 : (byte)255;

                    using (SKPaint digitPaint = new SKPaint
                    {
                        Color = SKColors.White.WithAlpha(alpha),
                        IsAntialias = true
                    })
                    {
                        canvas.DrawText(c.ToString(), leftAlignedStartX + (i * digitAdvance), digitBaselineY, speedFont, digitPaint);
                    }
                }

                using (SKTypeface kmhTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
                using (SKFont kmhFont = new SKFont(kmhTypeface, 18f))
                {
                    using (SKPaint kmhPaint = new SKPaint
                    {
                        Color = SKColors.White,
                        IsAntialias = true
                    })
                    {
                        var pSpeedUnit = "km/h";
                        // pSpeed equal to 1 selects "km/h"; any other value selects "mph". The
                        // label is centred on (430, 58) using its measured bounds.
                        if (MainWindow.pSpeed == 1)
                        {
                            pSpeedUnit = "km/h";
                        }
                        else
                        {
                            pSpeedUnit = "mph";
                        }

                        var kmhBounds = new SKRect();
                        kmhFont.MeasureText(pSpeedUnit, out kmhBounds);
                        canvas.DrawText(pSpeedUnit, 430f - kmhBounds.MidX, 58f - kmhBounds.MidY, kmhFont, kmhPaint);
                    }
                }

                // Rev-light level for the player's car is read from MainWindow's static array at
                // paint time, not from RevLightsPercent.
                byte revLightsLevel = 0;
                try
                {
                    // Any exception during the lookup, such as an out-of-range car index, is
                    // swallowed and leaves the level at 0, so no glow is drawn for that frame.
                    revLightsLevel = MainWindow.m_revLightsPercentPlayers[MainWindow.m_playerCarIndex];
                }
                catch { }

                if (revLightsLevel > 50)
                {
                    // Above 50, intensity rises linearly to 1 at 100. A level of 75 gives
                    // intensity 0.5, alpha 60 and radius 23; a level of 100 gives alpha 120 and
                    // radius 28.
                    float upshiftIntensity = (revLightsLevel - 50) / 50f;
                    byte rlAlpha = (byte)(upshiftIntensity * 120);
                    
                    SKColor rlColor;
                    // Colour bands: 51-79 is amber (255,200,0), 80-89 is orange, and 90 and above
                    // is red.
                    if (revLightsLevel < 80)
                    {
                         rlColor = new SKColor(255, 200, 0, rlAlpha);
                    }
                    else if (revLightsLevel < 90)
                    {
                         rlColor = new SKColor(255, 120, 0, rlAlpha); 
                    }
                    else
                    {
                        rlColor = new SKColor(255, 30, 0, rlAlpha);
                    }

                    float rlRadius = 18f + (upshiftIntensity * 10f);
                    using (SKPaint glowPaint = new SKPaint 
                    { 
                        IsAntialias = true, 
                        Style = SKPaintStyle.Fill,
                        MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, 8f),
                        Color = rlColor 
                    })
                    {
                        // The blurred glow is drawn before the gear digit, so the gear sits on top
                        // of it.
                        canvas.DrawCircle(430f, 100f, rlRadius, glowPaint);
                    }
                }

                using (SKTypeface gearTypeface = SKTypeface.FromFamilyName("Consolas", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
                using (SKFont gearFont = new SKFont(gearTypeface, 46f))
                {
                    using (SKPaint gearPaint = new SKPaint
                    {
                        Color = SKColors.White,
                        IsAntialias = true
                    })
                    {
                        // The gear string is centred on (430, 99) using its measured bounds. An
                        // empty gear draws nothing.
                        var gearBounds = new SKRect();
                        gearFont.MeasureText(safeGear, out gearBounds);
                        canvas.DrawText(safeGear, 430f - gearBounds.MidX, 99f - gearBounds.MidY, gearFont, gearPaint);
                    }
                }
            }

            // The G-force plot is centred at (520, 85) with 12 units per g, so each ring below is
            // a whole g.
            float gCenterX = 520f;
            float gCenterY = 85f;
            float gScale = 12f;

            string safeGForcesText = GForcesText ?? string.Empty;

            using (SKTypeface gTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
            using (SKFont gFont = new SKFont(gTypeface, 16f))
            {
                using (SKPaint gTextPaint = new SKPaint
                {
                    Color = SKColors.White,
                    IsAntialias = true
                })
                {
                    var bounds = new SKRect();
                    gFont.MeasureText(safeGForcesText, out bounds);
                    // The caption is centred horizontally on the plot and vertically on y=18.
                    canvas.DrawText(safeGForcesText, gCenterX - bounds.MidX, 18f - bounds.MidY, gFont, gTextPaint);
                }

                using (SKPaint ringPaint = new SKPaint
                {
                    Color = SKColors.White.WithAlpha(100),
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 2f
                })
                {
                    // The outer ring at 4 g (radius 48) is thicker; the inner rings at 1, 2 and 3
                    // g are thinner and fainter.
                    canvas.DrawCircle(gCenterX, gCenterY, 4f * gScale, ringPaint);
                }

                 using (SKPaint circlePaint = new SKPaint
                {
                    Color = SKColors.White.WithAlpha(80),
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 0.7f
                })
                {
                    canvas.DrawCircle(gCenterX, gCenterY, 1f * gScale, circlePaint);
                    canvas.DrawCircle(gCenterX, gCenterY, 2f * gScale, circlePaint);
                    canvas.DrawCircle(gCenterX, gCenterY, 3f * gScale, circlePaint);
                }

                using (SKPaint crosshairPaint = new SKPaint
                {
                    Color = SKColors.White.WithAlpha(50),
                    IsAntialias = true,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 0.7f
                })
                {
                    // Crosshair lines span ±3 g, ending at the third ring.
                    canvas.DrawLine(gCenterX - (3f * gScale), gCenterY, gCenterX + (3f * gScale), gCenterY, crosshairPaint);
                    canvas.DrawLine(gCenterX, gCenterY - (3f * gScale), gCenterX, gCenterY + (3f * gScale), crosshairPaint);
                }

                // First pass: counts the non-(0,0) trail points, which normalise the fade in the
                // second pass.
                int validTrailCount = 0;

                foreach (var pt in _gForceTrail.GetItems())
                {
                    if (pt.X != 0 || pt.Y != 0)
                    {
                        validTrailCount++;
                    }
                }

                int trailIdx = 0;

                foreach (var pt in _gForceTrail.GetItems())
                {
                    if (pt.X == 0 && pt.Y == 0)
                    {
                        trailIdx++;
                        continue;
                    }

                    // Position in the buffer drives the fade, so items earlier in GetItems are
                    // fainter and smaller. With 60 non-zero points, index 30 gives a ratio of 0.5,
                    // alpha 70 and radius 3.25.
                    float ratio = (float)trailIdx / Math.Max(validTrailCount, 1); 
                    byte trailAlpha = (byte)(ratio * 140);
                    float trailRadius = 2.5f + (ratio * 1.5f);

                    float tx = gCenterX + (float)pt.X * gScale;
                    // Screen y grows downward, so positive g.Y is drawn above the centre. A sample
                    // of (1, -0.5) lands at (532, 91).
                    float ty = gCenterY - (float)pt.Y * gScale;

                    using (SKPaint trailPaint = new SKPaint
                    {
                        Color = SKColors.Cyan.WithAlpha(trailAlpha),
                        IsAntialias = true,
                        Style = SKPaintStyle.Fill
                    })
                    {
                        canvas.DrawCircle(tx, ty, trailRadius, trailPaint);
                    }
                    trailIdx++;
                }

                // The current sample is drawn last, as a 6-unit white dot over the rings and the
                // trail.
                float dx = gCenterX + (float)_lastGForce.X * gScale;
                float dy = gCenterY - (float)_lastGForce.Y * gScale;

                using (SKPaint dotPaint = new SKPaint
                {
                    Color = SKColors.White,
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill
                })
                {
                    canvas.DrawCircle(dx, dy, 6f, dotPaint);
                }
            }
        }

        /// <summary>
        /// Draws a translucent black rounded track with a grey outline, the slot that a vertical
        /// bar is painted into.
        /// </summary>
        private void DrawBarBackground(SKCanvas canvas, float x, float y, float width, float height, float radius)
        {
            using (SKPaint bgPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(102),
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, bgPaint);
            }

            using (SKPaint borderPaint = new SKPaint
            {
                Color = SKColors.Gray.WithAlpha(128),
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 1
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, borderPaint);
            }
        }

        /// <summary>
        /// Draws a flat filled rounded box with a black border and, if text is given, a 12pt bold
        /// label in textColor centred in the box.
        /// </summary>
        private void DrawStatusIndicator(SKCanvas canvas, float x, float y, float width, float height, SKColor fillColor, string text, SKColor textColor, float radius)
        {
            using (SKPaint fillPaint = new SKPaint
            {
                Color = fillColor,
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, fillPaint);
            }

            using (SKPaint borderPaint = new SKPaint
            {
                Color = SKColors.Black,
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 1
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, borderPaint);
            }

            if (!string.IsNullOrEmpty(text))
            {
                using (SKTypeface labelTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
                using (SKFont labelFont = new SKFont(labelTypeface, 12))
                using (SKPaint textPaint = new SKPaint
                {
                    Color = textColor,
                    IsAntialias = true
                })
                {
                    var bounds = new SKRect();
                    labelFont.MeasureText(text, out bounds);
                    // Subtracting the bounds' midpoint centres the ink itself, not the advance
                    // box, on the box centre.
                    float tx = x + (width / 2) - bounds.MidX;
                    float ty = y + (height / 2) - bounds.MidY;
                    canvas.DrawText(text, tx, ty, labelFont, textPaint);
                }
            }
        }

        /// <summary>
        /// Fills a vertical bar from the bottom in proportion to percentage and writes the label
        /// rotated to read bottom-to-top. Zero or negative values draw only the background.
        /// </summary>
        private void DrawVerticalBar(SKCanvas canvas, float x, float y, float width, float height, double percentage, SKColor color, string label, float radius)
        {
            using (SKPaint bgPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(76),
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, bgPaint);
            }

            // The fill height scales linearly: 50% of a 99-unit bar gives 49.5. Values are not
            // clamped, so 120% gives 118.8.
            float fillHeight = (float)(height * (percentage / 100.0));
            if (fillHeight > 0)
            {
                SKColor darkColor = new SKColor(
                    (byte)(color.Red * 0.4f), 
                    (byte)(color.Green * 0.4f), 
                    (byte)(color.Blue * 0.4f), 
                    178
                );
                SKColor brightColor = color.WithAlpha(220);

                // The gradient runs from a 40%-brightness shade at the bottom to the full colour
                // at the fill top, so it stretches with the fill.
                using (SKPaint fillPaint = new SKPaint
                {
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill,
                    Shader = SKShader.CreateLinearGradient(
                        new SKPoint(x, y + height), 
                        new SKPoint(x, y + height - fillHeight), 
                        new[] { darkColor, brightColor }, 
                        new float[] { 0, 1 }, 
                        SKShaderTileMode.Clamp)
                })
                {
                    canvas.DrawRoundRect(x, y + height - fillHeight, width, fillHeight, radius, radius, fillPaint);
                }
            }

            if (!string.IsNullOrEmpty(label))
            {
                // Save and Restore bracket the translate and rotate, so later drawing in the paint
                // handler is not left rotated.
                canvas.Save();
                canvas.Translate(x + width / 2, y + height / 2);
                canvas.RotateDegrees(-90);

                using (SKTypeface labelTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
                using (SKFont labelFont = new SKFont(labelTypeface, 14))
                using (SKPaint textPaint = new SKPaint
                {
                    Color = SKColors.White.WithAlpha(237),
                    IsAntialias = true
                })
                {
                    var bounds = new SKRect();
                    labelFont.MeasureText(label, out bounds);
                    // After translating to the bar centre and rotating by -90°, drawing at minus
                    // the bounds' midpoint centres the label on the bar.
                    canvas.DrawText(label, -bounds.MidX, -bounds.MidY, labelFont, textPaint);
                }
                canvas.Restore();
            }
        }

        /// <summary>
        /// Same layout as DrawVerticalBar, but with kilograms on a fixed 110 kg scale, a fixed
        /// yellow gradient and a label that is always drawn.
        /// </summary>
        private void DrawFuelBar(SKCanvas canvas, float x, float y, float width, float height, float fuelKg, float radius, bool telemetryPublic)
        {
            // For example, 55 kg in a 99-unit bar gives 49.5. Without public telemetry the fill is
            // forced to 0.
            float fillHeight = telemetryPublic ? (height * (fuelKg / 110.0f)) : 0f;

            using (SKPaint bgPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(76),
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            })
            {
                canvas.DrawRoundRect(x, y, width, height, radius, radius, bgPaint);
            }

            if (fillHeight > 0)
            {
                SKColor darkColor = new SKColor(102, 102, 0, 178);
                SKColor brightColor = new SKColor(255, 230, 50, 220);

                using (SKPaint fillPaint = new SKPaint
                {
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill,
                    Shader = SKShader.CreateLinearGradient(
                        new SKPoint(x, y + height), 
                        new SKPoint(x, y + height - fillHeight), 
                        new[] { darkColor, brightColor }, 
                        new float[] { 0, 1 }, 
                        SKShaderTileMode.Clamp)
                })
                {
                    canvas.DrawRoundRect(x, y + height - fillHeight, width, fillHeight, radius, radius, fillPaint);
                }
            }

            // Hidden fuel shows "NO DATA" at 12pt instead of 14pt, which helps the longer text fit
            // the narrow bar.
            string label = telemetryPublic ? $"{fuelKg:F0} kg" : "NO DATA";
            canvas.Save();
            canvas.Translate(x + width / 2, y + height / 2);
            canvas.RotateDegrees(-90);

            using (SKTypeface labelTypeface = SKTypeface.FromFamilyName("Segoe UI", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright))
            using (SKFont labelFont = new SKFont(labelTypeface, telemetryPublic ? 14 : 12))
            using (SKPaint textPaint = new SKPaint
            {
                Color = SKColors.White.WithAlpha(237),
                IsAntialias = true
            })
            {
                var bounds = new SKRect();
                labelFont.MeasureText(label, out bounds);
                canvas.DrawText(label, -bounds.MidX, -bounds.MidY, labelFont, textPaint);
            }
            canvas.Restore();
        }

        /// <summary>
        /// Receives one sample per call: it forwards the values to the oscilloscope, records the
        /// G-force point for the trail and dot, and requests a repaint.
        /// </summary>
        public void UpdateDiagram(int value1, int value2, int steer, int ers, System.Windows.Point g, double maxDeployRateJps = 0d, double maxRecoverRateJps = 0d)
        {
            // With both rates at their default of 0, the call leaves the oscilloscope's ERS rate
            // bounds unchanged; the bounds are sent only when at least one rate is positive.
            if (maxDeployRateJps > 0d || maxRecoverRateJps > 0d)
            {
                _oscilloscopeHost.SetErsRateBounds(maxDeployRateJps, maxRecoverRateJps);
            }

            _oscilloscopeHost.AddPoint(value1, value2, steer, ers, g);

            // g is stored both in the trail and as the current point, so the white dot and the
            // newest trail item mark the same sample.
            _gForceTrail.Add(g);
            _lastGForce = g;

            // The null-conditional guards calls made before DashboardCanvas exists.
            DashboardCanvas?.InvalidateVisual();
        }

        /// <summary>
        /// Replaces the whole dashboard state in one call and then requests a single repaint, so a
        /// frame never mixes old and new values from one update.
        /// </summary>
        public void UpdateDashboard(
            string trackStatus,
            SKColor trackStatusColor,
            string fuelMix,
            SKColor fuelMixColor,
            string pitStatus,
            SKColor pitStatusColor,
            string drsStatus,
            SKColor drsStatusColor,
            string ersStatus,
            SKColor ersStatusColor,
            double throttle,
            double brake,
            float ers,
            float fuel,
            string speed,
            string gear,
            string gForces,
            bool telemetryPublic = true,
            bool showERSBehind = true,
            bool showDRSBehind = true)
        {
            // Null strings become empty, so a null status text draws an unlabelled segment and a
            // null speed pads to "000".
            TrackStatus = trackStatus ?? string.Empty;
            TrackStatusColor = trackStatusColor;

            FuelMix = fuelMix ?? string.Empty;
            FuelMixColor = fuelMixColor;

            PitStatus = pitStatus ?? string.Empty;
            PitStatusColor = pitStatusColor;

            DRSStatus = drsStatus ?? string.Empty;
            DRSStatusColor = drsStatusColor;

            ERSStatus = ersStatus ?? string.Empty;
            ERSStatusColor = ersStatusColor;

            ThrottlePercent = throttle;
            BrakePercent = brake;

            ERSPercent = ers;
            FuelKg = fuel;
            TelemetryPublic = telemetryPublic;
            Speed = speed ?? string.Empty;
            Gear = gear ?? string.Empty;
            GForcesText = gForces ?? string.Empty;

            ShowERSBehind = showERSBehind;
            ShowDRSBehind = showDRSBehind;
            
            // A single invalidation after all properties are set.
            DashboardCanvas?.InvalidateVisual();
        }

        /// <summary>
        /// Closing is always cancelled: the window hides, then a one-shot timer shows it again
        /// after two seconds, so it cannot be closed through this event.
        /// </summary>
        private void MainWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
            Delay(TimeSpan.FromSeconds(2), this, (wnd) =>
            {
                wnd.Show();
            });
        }

        /// <summary>
        /// Runs the action once on this window's dispatcher after the timespan, passing state to
        /// it.
        /// </summary>
        void Delay<T>(TimeSpan ts, T state, Action<T> a)
        {
            var t = new System.Windows.Threading.DispatcherTimer();
            // The timer stops itself before running the action, so the action runs once.
            t.Tick += (_, _) => { t.Stop(); a(state); };
            t.Interval = ts;
            t.Start();
        }

        private void Window_Closed(object? sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Left-button presses drag the borderless window; other buttons are ignored.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left) return;
            // DragMove blocks until the button is released, so the position read after it is the
            // final dropped position, which is then stored as this window's own position.
            this.DragMove();
            MainWindow.pWidgetDashboardOneX = this.Left;
            MainWindow.pWidgetDashboardOneY = this.Top;
        }

        private void Window_Deactivated(object? sender, EventArgs e)
        {
            // Re-asserting Topmost on every deactivation keeps the overlay above
            // the game window.
            this.Topmost = false;
            // Assigning false just before makes this a real change of the Topmost property;
            // assigning true when it is already true would do nothing.
            this.Topmost = true;
        }
    }
}
