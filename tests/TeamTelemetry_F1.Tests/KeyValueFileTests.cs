/*
 * Settings are stored as key=value text. Format turns each value into text, Write stores the pairs
 * under a heading, and Read or Parse turns the lines back into a dictionary. TryConvert then
 * rebuilds a value of the wanted type, or returns false when the text does not fit that type.
 */
using System.Globalization;
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Settings: WriteIniFile / the .ttSettings writer store each static field as Format(value) with
// KeyValueFile.Write; ReadIniFile reads them back with Read and TryConvert to the field's type.
public class KeyValueFileTests
{
    [Fact]
    public void Settings_written_under_a_comma_culture_read_back_to_the_same_values()
    {
        // There is one value per kind of field: double, float, bool, the largest ulong, int, and a
        // path. The path carries '=', CR and LF, which must not split the line or the pair.
        var fields = new (string Name, object Value)[]
        {
            ("pTrackRotate", 0.1),
            ("pScale", 1.25f),
            ("pDatabase", true),
            ("ttId", ulong.MaxValue),
            ("pPort", 20777),
            ("pDatabasePath", "C:\\Users\\me\\TT=DB\r\nline2"),
        };
        string path = Path.Combine(Path.GetTempPath(), "tt_" + Guid.NewGuid().ToString("N"), "TeamTelemetry.ini");
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            // Under de-DE, 0.1 is written as 0,1, so the round trip only holds if Format and
            // TryConvert use the same culture-free form.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            KeyValueFile.Write(path, "TeamTelemetry.ini\nsecond line", fields.Select(f => new KeyValuePair<string, string>(f.Name, KeyValueFile.Format(f.Value))));

            Dictionary<string, string> read = KeyValueFile.Read(path);

            // The two-line heading must add no keys.
            Assert.Equal(fields.Length, read.Count);
            foreach (var f in fields)
            {
                // The lookup uses the upper-cased name, and it must still find each key.
                Assert.True(KeyValueFile.TryConvert(read[f.Name.ToUpperInvariant()], f.Value.GetType(), out object value), f.Name);
                Assert.Equal(f.Value, value);
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }

    [Fact]
    public void Comments_sections_and_lines_without_a_key_are_skipped()
    {
        // Each line tests one rule: '#' and ';' comments, a [section], an empty key, a line with
        // no '=', a null entry, spaces trimmed around key and value, and a repeated key whose last
        // value wins.
        var read = KeyValueFile.Parse(new[] { "# a=1", "; b=2", "[Main]", "=3", "no value", null, "  c = 4 ", "c=5" });

        Assert.Equal(new[] { "c" }, read.Keys);
        Assert.Equal("5", read["c"]);
    }

    [Fact]
    public void Text_that_does_not_fit_the_field_type_is_refused()
    {
        Assert.False(KeyValueFile.TryConvert("abc", typeof(int), out _));
        Assert.False(KeyValueFile.TryConvert("", typeof(double), out _));
        // 300 overflows byte, whose range ends at 255.
        Assert.False(KeyValueFile.TryConvert("300", typeof(byte), out _));
        Assert.False(KeyValueFile.TryConvert("yes", typeof(bool), out _));
        Assert.False(KeyValueFile.TryConvert("1", typeof(DateTime), out _));
    }

    [Fact]
    public void Older_files_with_1_and_0_for_switches_still_load()
    {
        Assert.True(KeyValueFile.TryConvert("1", typeof(bool), out object on));
        Assert.True(KeyValueFile.TryConvert("0", typeof(bool), out object off));
        Assert.Equal(new object[] { true, false }, new[] { on, off });
    }
}
