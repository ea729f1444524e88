using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MaterialDesignThemes.Wpf;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Formatters the displays share: times (all in seconds), deltas, temperatures, weather icons
    /// and value colours. The text rules live in TimeFormats.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>Lap time "m:ss.fff"; empty when there is none.</summary>
        public static string timeFormat(double seconds) => Helpers.StringOptimizations.FormatLapTime(seconds);

        /// <summary>Sector time "ss.fff".</summary>
        public static string timeFormatS(double seconds) => TimeFormats.SectorTime(seconds);

        /// <summary>Sector time of the lap-time database (hall of fame), empty when missing.</summary>
        public static string timeFormatS2(double seconds) => TimeFormats.SectorTimeShort(seconds);

        /// <summary>Gap / delta "+1.23" (hundredths cut off).</summary>
        public static string timeFormatDelta(double seconds) => Helpers.StringOptimizations.FormatDeltaTime(seconds);

        /// <summary>Compact delta for the overlay and tab tables ("+0.123", "+12.35").</summary>
        public static string timeFormatDeltaW1(double seconds) => TimeFormats.DeltaCompact(seconds);

        /// <summary>Delta of any size ("-1:02.345").</summary>
        public static string timeFormatDeltaComplex(double seconds) => Helpers.StringOptimizations.FormatDeltaTimeMillis(seconds);

        /// <summary>
        /// Shows own minus other on the label: green when own is faster, red when slower, empty when
        /// one of the two has no time yet.
        /// </summary>
        public static void timeFormatDeltaComplex2(Label label, double own, double other)
        {
            if (label == null)
            {
                return;
            }

            if (own <= 0 || other <= 0 || own >= TimeFormats.NoTimeMark || other >= TimeFormats.NoTimeMark)
            {
                label.Content = "";
                return;
            }

            double delta = own - other;
            label.Content = timeFormatDeltaComplex(delta);
            label.Foreground = delta < 0 ? Brushes.LimeGreen : delta > 0 ? Brushes.OrangeRed : Brushes.White;
        }

        /// <summary>Total race time "h:mm:ss.fff".</summary>
        public static string timeFormatFinish(double seconds) => TimeFormats.RaceTime(seconds);

        /// <summary>A formatted time ("1:23.456") back to seconds; 0 when there is none.</summary>
        public static double ConvertTime(string time) => TimeFormats.ParseTime(time);

        /// <summary>A database date as "dd.MM.yyyy".</summary>
        public static string convertDatum(string date) => Helpers.StringOptimizations.ConvertDateString(date);

        /// <summary>Temperature (°C from the game) with its unit in the chosen unit (pTemp).</summary>
        public static string TempVal(double celsius, int unit) => TimeFormats.TemperatureText(celsius, unit);

        /// <summary>Temperature (°C from the game) as a number in the chosen unit.</summary>
        public static double TempValOnly(double celsius, int unit) => TimeFormats.Temperature(celsius, unit);

        public static string TempUnit(int unit) => TimeFormats.TemperatureUnit(unit);

        public static double SafeDivide(double a, double b, double fallback) => TimeFormats.SafeDivide(a, b, fallback);

        /// <summary>Temperature trend of the forecast (0 = up, 1 = down, 2 = no change).</summary>
        public static PackIconKind TempDir(sbyte change)
        {
            switch (change)
            {
                case 0: return PackIconKind.ArrowUpBold;
                case 1: return PackIconKind.ArrowDownBold;
                case 2: return PackIconKind.ArrowRightBold;
                default: return PackIconKind.None;
            }
        }

        /// <summary>Icon of a weather id (0 clear ... 5 storm).</summary>
        public static PackIconKind weatherSelect(int weather)
        {
            switch (weather)
            {
                case 0: return PackIconKind.WeatherSunny;
                case 1: return PackIconKind.WeatherPartlyCloudy;
                case 2: return PackIconKind.WeatherCloudy;
                case 3: return PackIconKind.WeatherRainy;
                case 4: return PackIconKind.WeatherPouring;
                case 5: return PackIconKind.WeatherLightningRainy;
                default: return PackIconKind.None;
            }
        }

        /// <summary>
        /// Rain outlook of the running session, from the forecast samples of the current session
        /// type (weather, time offset, rain chance).
        /// </summary>
        public static string RainForeCast()
        {
            var weather = new List<byte>();
            var offsets = new List<int>();
            var rain = new List<byte>();
            int count = Math.Min(m_numWeatherForecastSamples, m_weatherForecastSample.Length);
            for (int i = 0; i < count; i++)
            {
                if (m_weatherForecastSample[i].m_sessionType != m_sessionType)
                {
                    continue;
                }
                weather.Add(m_weatherForecastSample[i].m_weather);
                offsets.Add(m_weatherForecastSample[i].m_timeOffset);
                rain.Add(m_weatherForecastSample[i].m_rainPercentage);
            }
            return TimeFormats.RainOutlook(weather.ToArray(), offsets.ToArray(), rain.ToArray());
        }

        /// <summary>Green (0) over yellow to red (max) for wear and damage values.</summary>
        public static Color GetColorForValue(double value, int max)
        {
            double f = max <= 0 ? 0 : Math.Clamp(value / max, 0, 1);
            return Blend(Colors.LimeGreen, Colors.Yellow, Colors.Red, f);
        }

        /// <summary>
        /// Temperature colour up to max (brakes 1100 °C, tyre surface 120 °C): blue when cold,
        /// green in the working range, red towards max.
        /// </summary>
        public static Color GetColorForTValue(double value, int max)
        {
            double f = max <= 0 ? 0 : Math.Clamp(value / max, 0, 1);
            if (f < 0.5)
            {
                return Blend(Colors.DeepSkyBlue, Colors.DeepSkyBlue, Colors.LimeGreen, f / 0.5);
            }
            return Blend(Colors.LimeGreen, Colors.Yellow, Colors.Red, (f - 0.5) / 0.5);
        }

        /// <summary>
        /// Tyre temperature against the window of its compound (mTyreCompoundThresMin/Max): blue
        /// below, green inside, red above.
        /// </summary>
        public static Color GetColorForValueTyreTemp(double value, int min, int max)
        {
            if (value < min)
            {
                return Colors.DeepSkyBlue;
            }
            if (value > max)
            {
                return Colors.Red;
            }
            return Colors.LimeGreen;
        }

        private static Color Blend(Color low, Color mid, Color high, double f)
        {
            f = Math.Clamp(f, 0, 1);
            Color a = f < 0.5 ? low : mid;
            Color b = f < 0.5 ? mid : high;
            double t = f < 0.5 ? f * 2 : (f - 0.5) * 2;
            return Color.FromArgb(255,
                (byte)(a.R + (b.R - a.R) * t),
                (byte)(a.G + (b.G - a.G) * t),
                (byte)(a.B + (b.B - a.B) * t));
        }

        /// <summary>
        /// The image behind a Uri, decoded once and kept in _imageCache (frozen, so any thread may
        /// use it). An image that cannot be loaded gives null, so the control stays empty.
        /// </summary>
        public ImageSource GetCachedImage(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            lock (_imageCache)
            {
                if (_imageCache.TryGetValue(uri, out BitmapImage cached))
                {
                    return cached;
                }

                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = uri;
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.EndInit();
                    image.Freeze();
                    _imageCache[uri] = image;
                    return image;
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is NotSupportedException || ex is InvalidOperationException || ex is UriFormatException)
                {
                    SimpleDebugText(DateTime.Now.ToString() + ": Can't load image " + uri + " (" + ex.Message + ")");
                    return null;
                }
            }
        }
    }

    /// <summary>String helpers the displays use.</summary>
    public static class StringExtensions
    {
        /// <summary>The text with its first character in upper case ("monaco" gives "Monaco").</summary>
        public static string FirstCharToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? "";
            }
            return char.ToUpper(text[0]) + text.Substring(1);
        }

        /// <summary>
        /// The news file (news.txt of the homepage) as one ticker line: its non-empty lines joined
        /// by "  +++  ".
        /// </summary>
        public static string TickerLine(string news)
        {
            if (string.IsNullOrWhiteSpace(news))
            {
                return "";
            }

            var lines = new List<string>();
            foreach (string line in news.Split('\n'))
            {
                string t = line.Trim();
                if (t.Length > 0)
                {
                    lines.Add(t);
                }
            }
            return string.Join("  +++  ", lines);
        }
    }
}
