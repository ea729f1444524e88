/*
 * Converts between settings held as typed fields and "key=value" lines. Parse and Read build a
 * case-insensitive dictionary from the lines, and Write produces them, with Escape and Unescape as
 * an exact pair around each value. Format, IsSimpleType and TryConvert cover the value side: the
 * same twelve types are recognised, formatted and parsed back, all with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The plain "key=value" text format of TeamTelemetry.ini and the *.ttSettings files: one
    /// entry per line, lines starting with '#' or ';' and "[section]" lines are comments, values
    /// are written with the invariant culture, and backslash, CR and LF in values are escaped as
    /// \\, \r and \n. Touches no WPF type, so it can be checked on its own.
    /// </summary>
    public static class KeyValueFile
    {
        public static Dictionary<string, string> Parse(IEnumerable<string> lines)
        {
            // Keys differing only in case are one entry, and a later line overwrites an earlier
            // one.
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string raw in lines)
            {
                if (raw == null)
                {
                    continue;
                }

                // Trimming first lets indented comment and section lines be recognised.
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#' || line[0] == ';' || line[0] == '[')
                {
                    continue;
                }

                int eq = line.IndexOf('=');
                // Skips lines without '=' and lines starting with it; only the first '=' splits,
                // so "Path=a=b" gives key "Path" and value "a=b".
                if (eq <= 0)
                {
                    continue;
                }

                string key = line.Substring(0, eq).Trim();
                // The value is trimmed before unescaping, so outer spaces are lost but an escaped
                // newline at the end survives.
                result[key] = Unescape(line.Substring(eq + 1).Trim());
            }
            return result;
        }

        public static Dictionary<string, string> Read(string path)
        {
            return Parse(File.ReadAllLines(path, Encoding.UTF8));
        }

        public static void Write(string path, string header, IEnumerable<KeyValuePair<string, string>> entries)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(header))
            {
                // Every header line gets "# ", so Parse skips it; TrimEnd drops the CR of CRLF
                // text.
                foreach (string h in header.Split('\n'))
                {
                    sb.Append("# ").Append(h.TrimEnd('\r')).Append('\n');
                }
            }
            foreach (var entry in entries)
            {
                // Only the value is escaped; the key is written as given.
                sb.Append(entry.Key).Append('=').Append(Escape(entry.Value)).Append('\n');
            }

            // GetFullPath gives a bare file name the current directory; CreateDirectory does
            // nothing for an existing folder.
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // UTF-8 without byte order mark; an existing file is overwritten.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        public static string Escape(string value)
        {
            if (value == null)
            {
                return "";
            }
            // Backslashes are doubled first; otherwise the backslash just added for a newline
            // would be doubled too and read back as a literal "\n".
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        public static string Unescape(string value)
        {
            // Text without a backslash is returned as it is.
            if (string.IsNullOrEmpty(value) || value.IndexOf('\\') < 0)
            {
                return value ?? "";
            }

            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                // A lone backslash at the very end is copied unchanged.
                if (c == '\\' && i + 1 < value.Length)
                {
                    char n = value[++i];
                    // "\n" and "\r" become LF and CR; any other escaped character, including a
                    // backslash, stands for itself.
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>A value of a simple type as it is written to the file.</summary>
        public static string Format(object value)
        {
            switch (value)
            {
                case null: return "";
                case bool b: return b ? "true" : "false";
                // "R" round-trips, so the parsed value equals the one written.
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                // Integer types land here and are written without culture-specific signs.
                case IFormattable fmt: return fmt.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        /// <summary>True for the field types the files hold.</summary>
        public static bool IsSimpleType(Type type)
        {
            // Exactly the types TryConvert parses; decimal or enums fail both.
            return type == typeof(string) || type == typeof(bool) || type == typeof(int) || type == typeof(long)
                || type == typeof(double) || type == typeof(float) || type == typeof(byte) || type == typeof(sbyte)
                || type == typeof(short) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong);
        }

        /// <summary>
        /// Converts a text from the file to the given simple type. A text that does not fit (e.g.
        /// "abc" for an int) gives false, and the caller keeps its current value.
        /// </summary>
        public static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            // null is handled like empty text.
            text ??= "";
            var inv = CultureInfo.InvariantCulture;
            try
            {
                if (type == typeof(string)) { value = text; return true; }
                if (type == typeof(bool))
                {
                    if (bool.TryParse(text, out bool b)) { value = b; return true; }
                    // Besides "true"/"false" in any case, "1" and "0" are accepted.
                    if (text == "1" || text == "0") { value = text == "1"; return true; }
                    return false;
                }
                // Empty text fails for every number type, so the caller keeps its value.
                if (text.Length == 0)
                {
                    return false;
                }
                // Float style also allows exponents such as "1e3"; for an integer type "1.5"
                // throws FormatException and "300" for a byte OverflowException, both ending in
                // false.
                if (type == typeof(double)) { value = double.Parse(text, NumberStyles.Float, inv); return true; }
                if (type == typeof(float)) { value = float.Parse(text, NumberStyles.Float, inv); return true; }
                if (type == typeof(int)) { value = int.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(long)) { value = long.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(byte)) { value = byte.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(sbyte)) { value = sbyte.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(short)) { value = short.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(ushort)) { value = ushort.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(uint)) { value = uint.Parse(text, NumberStyles.Integer, inv); return true; }
                if (type == typeof(ulong)) { value = ulong.Parse(text, NumberStyles.Integer, inv); return true; }
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            // Also reached for a type outside the list.
            return false;
        }
    }
}
