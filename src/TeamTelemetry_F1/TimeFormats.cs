using System;
using System.Globalization;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Text forms of times (all in seconds), deltas, temperatures and weather forecasts used by the
    /// MainWindow formatters (timeFormat*, ConvertTime, TempVal, RainForeCast...). Touches no WPF
    /// type, so it can be checked on its own.
    /// </summary>
    public static class TimeFormats
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Times at or above this value are the "no time yet" marks (999.9) of the parser.</summary>
        public const double NoTimeMark = 999.0;

        private static bool Invalid(double t) => double.IsNaN(t) || double.IsInfinity(t);

        /// <summary>Sector form "ss.fff", "m:ss.fff" from one minute on; no time is "--.---".</summary>
        public static string SectorTime(double seconds)
        {
            if (Invalid(seconds) || seconds <= 0 || seconds >= NoTimeMark)
            {
                return "--.---";
            }
            return Math.Round(seconds, 3) < 60 ? seconds.ToString("0.000", Inv) : Clock(seconds, false);
        }

        /// <summary>Sector time as stored in the lap-time database: "ss.fff", empty when there is none.</summary>
        public static string SectorTimeShort(double seconds)
        {
            if (Invalid(seconds) || seconds <= 0)
            {
                return "";
            }
            return seconds.ToString("0.000", Inv);
        }

        /// <summary>
        /// Compact signed delta for overlays and the small tables: three decimals below 10 s, two
        /// below 100 s, one above ("+0.123", "+12.35", "+123.5"); empty when one side had no time.
        /// </summary>
        public static string DeltaCompact(double seconds)
        {
            if (Invalid(seconds) || Math.Abs(seconds) >= NoTimeMark)
            {
                return "";
            }
            double a = Math.Abs(seconds);
            string format = a < 10 ? "0.000" : a < 100 ? "0.00" : "0.0";
            return Sign(seconds) + a.ToString(format, Inv);
        }

        /// <summary>Total race time, always with hours: "1:32:15.123", "0:45:00.000".</summary>
        public static string RaceTime(double seconds)
        {
            if (Invalid(seconds) || seconds <= 0)
            {
                return "-:--:--.---";
            }
            return Clock(seconds, true);
        }

        private static string Sign(double value) => value < 0 ? "-" : "+";

        internal static string Clock(double seconds, bool alwaysHours)
        {
            long ms = (long)Math.Round(seconds * 1000.0, MidpointRounding.AwayFromZero);
            long h = ms / 3600000;
            long m = ms / 60000 % 60;
            long s = ms / 1000 % 60;
            long f = ms % 1000;
            if (h > 0 || alwaysHours)
            {
                return string.Format(Inv, "{0}:{1:00}:{2:00}.{3:000}", h, m, s, f);
            }
            return string.Format(Inv, "{0}:{1:00}.{2:000}", m, s, f);
        }

        /// <summary>
        /// Reads a time written by the formatters ("1:23.456", "1:02:03.456", "23.456", with an
        /// optional sign; '.' or ',' as decimal mark) back into seconds. Anything else, "-:--.---"
        /// and empty text included, gives 0 ("no time").
        /// </summary>
        public static double ParseTime(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return 0;
            }

            string t = text.Trim().Replace(',', '.');
            double sign = 1;
            if (t.StartsWith("+", StringComparison.Ordinal))
            {
                t = t.Substring(1);
            }
            else if (t.StartsWith("-", StringComparison.Ordinal))
            {
                sign = -1;
                t = t.Substring(1);
            }

            string[] parts = t.Split(':');
            if (parts.Length > 3)
            {
                return 0;
            }

            double total = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                if (!double.TryParse(parts[i], last ? NumberStyles.AllowDecimalPoint : NumberStyles.None, Inv, out double v))
                {
                    return 0;
                }
                total = total * 60 + v;
            }
            return sign * total;
        }

        /// <summary>A temperature in °C in the chosen unit (0 = Celsius, 1 = Fahrenheit), rounded.</summary>
        public static double Temperature(double celsius, int unit)
        {
            return unit == 1 ? Math.Round(celsius * 9.0 / 5.0 + 32.0) : Math.Round(celsius);
        }

        public static string TemperatureUnit(int unit) => unit == 1 ? "°F" : "°C";

        public static string TemperatureText(double celsius, int unit)
        {
            return Temperature(celsius, unit).ToString("0", Inv) + " " + TemperatureUnit(unit);
        }

        /// <summary>a / b, or fallback when b is zero (or the result is not a number).</summary>
        public static double SafeDivide(double a, double b, double fallback)
        {
            if (b == 0 || double.IsNaN(b))
            {
                return fallback;
            }
            double r = a / b;
            return double.IsNaN(r) || double.IsInfinity(r) ? fallback : r;
        }

        /// <summary>
        /// Rain outlook of the running session from its forecast samples (weather ids 0 clear,
        /// 1 light cloud, 2 overcast, 3 light rain, 4 heavy rain, 5 storm): when the weather turns
        /// from dry to wet or back, and the rain chance then.
        /// </summary>
        public static string RainOutlook(byte[] weather, int[] timeOffsetMinutes, byte[] rainPercent)
        {
            int n = Math.Min(weather?.Length ?? 0, Math.Min(timeOffsetMinutes?.Length ?? 0, rainPercent?.Length ?? 0));
            if (n == 0)
            {
                return "no forecast";
            }

            bool wetNow = weather[0] >= 3;
            for (int i = 1; i < n; i++)
            {
                bool wet = weather[i] >= 3;
                if (wet != wetNow)
                {
                    return (wet ? "rain" : "dry") + " in " + timeOffsetMinutes[i].ToString(Inv) + " min (" + rainPercent[i].ToString(Inv) + " %)";
                }
            }

            int maxRain = 0;
            for (int i = 0; i < n; i++)
            {
                maxRain = Math.Max(maxRain, rainPercent[i]);
            }
            return (wetNow ? "wet" : "dry") + " until " + timeOffsetMinutes[n - 1].ToString(Inv) + " min (max " + maxRain.ToString(Inv) + " %)";
        }
    }
}
