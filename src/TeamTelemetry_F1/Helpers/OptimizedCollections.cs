/*
 * Provides two helpers: an ObservableCollection subclass whose bulk operations raise a single
 * Reset instead of one event per item, and string formatters that reuse a per-thread
 * StringBuilder. SuspendNotifications returns a disposable that sets a suppression flag. While the
 * flag is set, collection events only mark that something changed and property events are dropped.
 * Disposing it clears the flag and, if anything changed, raises Reset plus Count and Item[]
 * notifications. Each formatter takes the builder from GetBuilder, appends its parts and returns a
 * new string, so the builder can be emptied and reused on the next call on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace TeamTelemetry_F1.Helpers
{
    /// <summary>
    /// Optimized ObservableCollection that supports batch notifications to prevent UI freezing during bulk updates
    /// </summary>
    public class OptimizedObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// While true, the two overrides hold back events; NotificationSuspender sets it and
        /// ResumeNotifications clears it.
        /// </summary>
        private bool _suppressNotification = false;
        /// <summary>
        /// Records whether any collection event was held back during a suspension, so resuming
        /// raises Reset only when something changed.
        /// </summary>
        private bool _hasChanges = false;

        /// <summary>
        /// Suspend notifications for batch operations
        /// </summary>
        public IDisposable SuspendNotifications()
        {
            // Suspension begins as soon as this object is built; it lasts until the object is
            // disposed, as the using blocks below do.
            return new NotificationSuspender(this);
        }

        /// <summary>
        /// Add multiple items without triggering individual notifications
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));

            // Each Add still reaches OnCollectionChanged, which only sets _hasChanges; one Reset
            // follows when the block ends, and an empty sequence raises nothing.
            using (SuspendNotifications())
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Remove items matching predicate without triggering individual notifications
        /// </summary>
        public void RemoveWhere(Predicate<T> match)
        {
            if (match == null) throw new ArgumentNullException(nameof(match));

            using (SuspendNotifications())
            {
                // Walks from the end so RemoveAt(i) only shifts items already checked; walking
                // forward would skip the item that slides into slot i.
                for (int i = Count - 1; i >= 0; i--)
                {
                    if (match(this[i]))
                    {
                        RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Replace all items with new collection (efficient for large datasets)
        /// </summary>
        public void ReplaceAll(IEnumerable<T> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));

            using (SuspendNotifications())
            {
                // Clear and all the Adds fall inside one suspension, so listeners see a single
                // Reset rather than a Reset followed by one Add event per item.
                Clear();
                foreach (var item in items)
                {
                    Add(item);
                }
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
            else
            {
                // The individual event args are thrown away and only the fact of a change is kept,
                // which is why resuming sends Reset instead of replaying them.
                _hasChanges = true;
            }
        }

        /// <summary>
        /// Property events such as Count are dropped outright during suspension and not flagged;
        /// ResumeNotifications raises Count and Item[] itself.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnPropertyChanged(e);
            }
        }

        private void ResumeNotifications()
        {
            // Cleared before raising, otherwise the overrides above would swallow the summary
            // events.
            _suppressNotification = false;
            if (_hasChanges)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                // "Item[]" is the property name bindings watch for indexer changes, so indexer
                // bindings refresh along with Count.
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                _hasChanges = false;
            }
        }

        private class NotificationSuspender : IDisposable
        {
            private readonly OptimizedObservableCollection<T> _collection;
            /// <summary>
            /// Stops a second Dispose from raising the summary events again.
            /// </summary>
            private bool _disposed = false;

            public NotificationSuspender(OptimizedObservableCollection<T> collection)
            {
                _collection = collection;
                _collection._suppressNotification = true;
                // Resets the marker so that only changes made under this suspension trigger the
                // Reset.
                _collection._hasChanges = false;
            }

            public void Dispose()
            {
                if (!_disposed)
                {
                    _collection.ResumeNotifications();
                    _disposed = true;
                }
            }
        }
    }

    /// <summary>
    /// Performance-optimized string operations for the telemetry application
    /// </summary>
    public static class StringOptimizations
    {
        // Thread-local StringBuilder for reuse
        [ThreadStatic]
        private static StringBuilder _threadLocalBuilder;

        /// <summary>
        /// ThreadStatic gives each thread its own builder; it is created on first use with capacity
        /// 64 and emptied on every later call.
        /// </summary>
        private static StringBuilder GetBuilder()
        {
            if (_threadLocalBuilder == null)
                _threadLocalBuilder = new StringBuilder(64);
            else
                _threadLocalBuilder.Clear();
            return _threadLocalBuilder;
        }

        /// <summary>
        /// Optimized delta time formatting (avoid string concatenation)
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatDeltaTime(double time)
        {
            // Values beyond plus or minus 800 seconds give an empty string.
            if (time > 800 || time < -800) return string.Empty;

            var sb = GetBuilder();
            double absTime = Math.Abs(time);
            double seconds = Math.Floor(absTime);
            // Despite its name this holds hundredths, truncated rather than rounded: -1.237 gives
            // abs 1.237, seconds 1, 0.237*100 = 23.7 → 23, result "-1.23".
            int milliseconds = (int)((absTime - seconds) * 100);

            sb.Append(time > 0 ? '+' : '-');
            sb.Append((int)seconds);
            sb.Append('.');
            // "00" pads a single digit, so 0.05 seconds after the whole part shows as ".05".
            sb.Append(milliseconds.ToString("00"));

            return sb.ToString();
        }

        /// <summary>
        /// Optimized delta time formatting with milliseconds
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatDeltaTimeMillis(double time)
        {
            if (time > 800 || time < -800) return string.Empty;

            var sb = GetBuilder();
            // Keeps the sign, because time is replaced by its rounded absolute value next.
            double originalTime = time;
            time = Math.Round(Math.Abs(time), 3);

            double minutes = Math.Floor(time / 60);
            double seconds = Math.Floor(time - minutes * 60);
            // Example: 75.4567 rounds to 75.457, giving minutes 1, seconds 15, milliseconds 457,
            // so the result is "+1:15.457"; below a minute the minutes and colon are left out, so
            // -8.2 gives "-8.200".
            int milliseconds = (int)Math.Round((time - minutes * 60 - seconds) * 1000);

            sb.Append(originalTime > 0 ? '+' : '-');

            if (minutes > 0)
            {
                sb.Append((int)minutes);
                sb.Append(':');
                // Seconds get two digits only after a minutes part, so 61.05 gives "1:01.050".
                sb.Append(((int)seconds).ToString("00"));
            }
            else
            {
                sb.Append((int)seconds);
            }

            sb.Append('.');
            sb.Append(milliseconds.ToString("000"));

            return sb.ToString();
        }

        /// <summary>
        /// Optimized lap time formatting
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatLapTime(double time)
        {
            // Zero, negative values, values up to 0.001 and values over 800 seconds give an empty
            // string.
            if (time <= 0.001 || time > 800) return string.Empty;

            var sb = GetBuilder();
            time = Math.Round(time, 3);
            double minutes = Math.Floor(time / 60);
            double seconds = Math.Floor(time - minutes * 60);
            // Same split as FormatDeltaTimeMillis but without a sign: 92.5 gives minutes 1,
            // seconds 32, milliseconds 500, so "1:32.500".
            int milliseconds = (int)Math.Round((time - minutes * 60 - seconds) * 1000);

            if (minutes > 0)
            {
                sb.Append((int)minutes);
                sb.Append(':');
                sb.Append(((int)seconds).ToString("00"));
            }
            else
            {
                sb.Append((int)seconds);
            }

            sb.Append('.');
            sb.Append(milliseconds.ToString("000"));

            return sb.ToString();
        }

        /// <summary>
        /// Optimized version/session formatting
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatVersionSession(string version, ulong sessionId)
        {
            var sb = GetBuilder();
            sb.Append("Version: ");
            sb.Append(version);
            sb.Append("  SessionId: ");
            sb.Append(sessionId);
            return sb.ToString();
        }

        /// <summary>
        /// Optimized track length formatting
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatTrackLength(string trackName, string langLabel, int lengthMeters)
        {
            var sb = GetBuilder();
            // Divides by 1609.34 metres per mile; 5793 m gives 3.5996, shown as "3.6" because
            // "#.###" drops trailing zeros, and 500 m shows as ".311" because the leading zero is
            // dropped too; the separator follows the current culture.
            double miles = lengthMeters / 1609.34;

            sb.Append(trackName);
            sb.Append(' ');
            sb.Append(langLabel);
            sb.Append(' ');
            sb.Append(lengthMeters);
            sb.Append(" m / ");
            sb.Append(miles.ToString("#.###"));
            sb.Append(" miles");

            return sb.ToString();
        }

        /// <summary>
        /// Optimized date string conversion
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ConvertDateString(ReadOnlySpan<char> datum)
        {
            // Needs at least eight characters, read as four-two-two groups with anything after the
            // eighth ignored, so "abcdefgh" becomes "abcd-ef-gh".
            if (datum.Length < 8) return string.Empty;

            var sb = GetBuilder();
            sb.Append(datum.Slice(0, 4));
            sb.Append('-');
            sb.Append(datum.Slice(4, 2));
            sb.Append('-');
            sb.Append(datum.Slice(6, 2));

            return sb.ToString();
        }

        /// <summary>
        /// Optimized font path creation
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatFontPath(string directory, string fontName)
        {
            var sb = GetBuilder();
            sb.Append("file:///");
            sb.Append(directory);
            sb.Append('#');
            sb.Append(fontName);
            return sb.ToString();
        }
    }
}
