using System;
using System.Collections.Generic;
using System.Globalization;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Text checks and conversions of the option and dialog windows (Preferences, FriendsAdd,
    /// FinishSeasonDialog). Plain functions without WPF, so they can be tested on their own.
    /// </summary>
    public static class OptionValues
    {
        /// <summary>
        /// A number as the option boxes take it: invariant ("1234.5") or the user's culture;
        /// empty text is 0.
        /// </summary>
        public static bool TryParseNumber(string text, out double value)
        {
            text = (text ?? "").Trim();
            if (text == "")
            {
                value = 0;
                return true;
            }
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// An ARGB colour written as hex ("FF1E41FF", optionally with "#" or "0x"); six digits
        /// mean an opaque colour.
        /// </summary>
        public static bool TryParseArgbHex(string text, out int argb)
        {
            argb = 0;
            string t = (text ?? "").Trim();
            if (t.StartsWith("#")) t = t.Substring(1);
            else if (t.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) t = t.Substring(2);
            if (t.Length == 6) t = "FF" + t;
            if (t.Length != 8) return false;
            if (!uint.TryParse(t, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint u)) return false;
            argb = unchecked((int)u);
            return true;
        }

        /// <summary>A UDP / TCP port number: 1 to 65535.</summary>
        public static bool IsPort(int port)
        {
            return port >= 1 && port <= 65535;
        }

        /// <summary>The version after "Version " at the start of the changelog; "" if there is none.</summary>
        public static string VersionFromChangelog(string changelog)
        {
            if (string.IsNullOrEmpty(changelog) || !changelog.StartsWith("Version ") || changelog.Length < 9)
            {
                return "";
            }
            string rest = changelog.Substring(8);
            int end = 0;
            while (end < rest.Length && (char.IsDigit(rest[end]) || rest[end] == '.'))
            {
                end++;
            }
            string version = rest.Substring(0, end).TrimEnd('.');
            return Version.TryParse(version, out _) ? version : "";
        }

        /// <summary>True when web is a valid version above deployed.</summary>
        public static bool IsNewerVersion(string web, string deployed)
        {
            if (!Version.TryParse(web ?? "", out Version w))
            {
                return false;
            }
            if (!Version.TryParse(deployed ?? "", out Version d))
            {
                return true;
            }
            return w > d;
        }

        /// <summary>
        /// The friend's ID typed in the box: a positive whole number other than the own ID;
        /// 0 when the text is no such ID.
        /// </summary>
        public static ulong ParseFriendId(string text, ulong ownId)
        {
            if (!ulong.TryParse((text ?? "").Trim(), out ulong id))
            {
                return 0;
            }
            if (id == ownId)
            {
                return 0;
            }
            return id;
        }

        /// <summary>
        /// The lines of the table with the entry of id set to name: the first line of that id is
        /// replaced (later ones are dropped, as only the first counts), or the entry is appended.
        /// A ';' in the name would split the line, so it becomes ','.
        /// </summary>
        public static List<string> SetSeasonIdLine(IEnumerable<string> lines, string id, string name)
        {
            string entry = id + ";" + (name ?? "").Replace(';', ',');
            List<string> result = new List<string>();
            bool done = false;
            foreach (string line in lines)
            {
                string[] items = line.Split(';');
                if (items.Length >= 2 && items[0] == id)
                {
                    if (!done)
                    {
                        result.Add(entry);
                        done = true;
                    }
                    continue;
                }
                result.Add(line);
            }
            if (!done)
            {
                result.Add(entry);
            }
            return result;
        }
    }
}
