/*
 * Runs the local SQLite schema against a fresh file. CreateTables builds the lap table, Career and
 * CareerWeekendRaceWeather. Insert writes a row from name/value pairs after checking the table and
 * column names against the schema lists. PatchTables brings an older file up to
 * DatabasePatchLevel; it must leave a complete file unchanged and be safe to run twice.
 */
using System.Data.SQLite;
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Local database: a new file gets the tables, the lap and session writers insert through Insert,
// and the tab window reads most columns by position with typed getters (a wrong type throws there).
public sealed class LocalDatabaseSchemaTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test, so each test starts with an empty file of its own.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), "tt_" + Guid.NewGuid().ToString("N") + ".db");
    private readonly SQLiteConnection _conn;

    public LocalDatabaseSchemaTests()
    {
        // the connection string of MainWindow.EnsureLocalDatabaseOpen
        _conn = new SQLiteConnection("Data Source =" + _file + ";Version=3;New=True;Compress=True;");
        _conn.Open();
    }

    public void Dispose()
    {
        _conn.Dispose();
        // Pooled connections can keep the file open, so the pools are cleared first to let
        // File.Delete remove the file.
        SQLiteConnection.ClearAllPools();
        File.Delete(_file);
    }

    private SQLiteDataReader Select(string sql)
    {
        var cmd = _conn.CreateCommand();
        cmd.CommandText = sql;
        var reader = cmd.ExecuteReader();
        // Each query must return a row, and the reader is handed back already positioned on that
        // first row.
        Assert.True(reader.Read());
        return reader;
    }

    [Fact]
    public void A_saved_lap_and_session_read_back_at_the_positions_the_tab_window_uses()
    {
        LocalDatabaseSchema.CreateTables(_conn);
        // The values come in mixed CLR types: IDs above the int range as long, and wheel wear as
        // double, int and float. All of the wear values read back as double below.
        var lap = new List<KeyValuePair<string, object>>
        {
            new("Date", "20250307143005"), new("Session", "Race"), new("Track", "Monza"), new("SessionType", 15),
            new("LapTime", 81.234), new("file", "20250307_143005_Lap3_Race_Monza.csv"), new("Penalties", "0"),
            new("TyreVisual", 16), new("Comment", "low wing"), new("FuelUsed", 1.8), new("TyreWear", 2.5),
            new("FormulaType", 0), new("WeekendId", 5000000000L), new("SessionId", 5000000001L), new("PitstopSim1", "1"),
            new("WheelsWearRL", 1.0), new("WheelsWearRR", 2.0), new("WheelsWearFL", 3), new("WheelsWearFR", 4.5f),
            new("TimeDelta", 1234), new("LapNumber", 3),
        };
        var session = new List<KeyValuePair<string, object>>
        {
            new("Date", "20250307150000"), new("Track", "Monza"), new("FormulaType", 0), new("SessionType", 15),
            new("SeasonId", 7L), new("WeekendId", 5000000000L), new("SessionId", 5000000001L), new("SessionUID", "18446744073709551615"),
            new("TyreWearSoft", 2.5), new("TyreWearMedium", DBNull.Value), new("TyreWearHard", 1.25), new("TyreWearSuperSoft", DBNull.Value),
            new("FuelConsumption", 1.75), new("TyreWearInter", DBNull.Value), new("TyreWearWet", 0.5),
        };

        // Insert returns the number of affected rows.
        Assert.Equal(1, LocalDatabaseSchema.Insert(_conn, LocalDatabaseSchema.LapTable, lap));
        Assert.Equal(1, LocalDatabaseSchema.Insert(_conn, LocalDatabaseSchema.CareerTable, session));
        // Only four weather columns are given, so the rest, such as RainAt120, stay NULL.
        LocalDatabaseSchema.Insert(_conn, LocalDatabaseSchema.WeatherTable, new List<KeyValuePair<string, object>>
            { new("Date", "20250307150000"), new("SessionId", 5000000001L), new("RaceSessionType", 15), new("WeatherAt30", 3) });

        // This is the tab window's WHERE clause, with SessionType given as quoted text; the int
        // inserted above must still match it.
        using (var r = Select("SELECT * FROM database WHERE SessionId=5000000001 AND Track = 'Monza' AND SessionType='15';"))
        {
            // Ordinals follow the order of LapColumns, so a new column can only go at the end
            // without shifting these reads and the tab window's reads.
            Assert.Equal("20250307143005", r.GetString(1));
            Assert.Equal("Monza", r.GetString(3));
            Assert.Equal(15, r.GetInt16(5));
            Assert.Equal(81.234, r.GetDouble(6));
            Assert.Equal("20250307_143005_Lap3_Race_Monza.csv", r.GetString(10));
            Assert.Equal("0", r.GetString(11));
            Assert.Equal(16, r.GetInt32(13));
            Assert.Equal("low wing", r.GetString(21));
            Assert.Equal(new[] { 1.8, 2.5 }, new[] { r.GetDouble(26), r.GetDouble(27) });
            Assert.Equal(0, r.GetInt32(30));
            Assert.Equal(new[] { 5000000000L, 5000000001L }, new[] { r.GetInt64(32), r.GetInt64(33) });
            Assert.Equal("1", r.GetString(37));
            // Ordinals 38 to 41 are RL, RR, FL and FR; the int 3 and the float 4.5 come back as
            // the doubles 3.0 and 4.5.
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.5 }, Enumerable.Range(38, 4).Select(r.GetDouble));
            Assert.Equal(1234, r.GetInt32(43));
            // LapNumber is the last lap column, and the patch test relies on that.
            Assert.Equal(3, r.GetInt16(47));
        }
        using (var r = Select("SELECT * FROM Career WHERE Track = 'Monza' AND FormulaType = '0' AND (SessionType >= 15 AND SessionType < 18) ORDER BY Date DESC;"))
        {
            // Wear columns may be NULL, so Wear maps NULL to null instead of calling GetDouble on
            // it.
            double? Wear(int i) => r.IsDBNull(i) ? null : r.GetDouble(i);
            // Soft, Medium, Hard, SuperSoft and fuel sit at ordinals 21 to 25, while Inter and Wet
            // sit at 54 and 55.
            Assert.Equal(new double?[] { 2.5, null, 1.25, null, 1.75, null, 0.5 }, new[] { 21, 22, 23, 24, 25, 54, 55 }.Select(Wear));
            // SeasonId and Date are read by name and converted, so their stored type does not
            // matter here.
            Assert.Equal(7L, Convert.ToInt64(r["SeasonId"]));
            Assert.Equal("20250307150000", Convert.ToString(r["Date"]));
        }
        using (var r = Select("SELECT * FROM CareerWeekendRaceWeather WHERE SessionId = 5000000001 ORDER BY RaceSessionType ASC, Date DESC;"))
        {
            Assert.Equal(3, Convert.ToInt32(r["WeatherAt30"]));
            Assert.True(r.IsDBNull(r.GetOrdinal("RainAt120")));
        }
        // the writers check these so a session and its weather are stored once
        Assert.True(LocalDatabaseSchema.CareerSessionExists(_conn, "18446744073709551615", 15));
        // CareerSessionExists matches the SessionUID text together with the session type, so the
        // same UID with type 10 is not found. The UID is the largest ulong, which is past the
        // range of long, so it is stored as text.
        Assert.False(LocalDatabaseSchema.CareerSessionExists(_conn, "18446744073709551615", 10));
        // WeatherRowExists is keyed by SessionId and RaceSessionType.
        Assert.True(LocalDatabaseSchema.WeatherRowExists(_conn, 5000000001, 15));
        Assert.False(LocalDatabaseSchema.WeatherRowExists(_conn, 5000000001, 16));
        // CreateTables also records the current patch level.
        Assert.Equal(LocalDatabaseSchema.DatabasePatchLevel, LocalDatabaseSchema.GetPatchLevel(_conn));
    }

    [Fact]
    public void A_column_name_outside_the_schema_is_refused_before_any_SQL_runs()
    {
        LocalDatabaseSchema.CreateTables(_conn);
        var row = new List<KeyValuePair<string, object>> { new("Track", "Monza"), new("Track\" TEXT); DROP TABLE database; --", 1) };

        // The unknown column name is refused with an ArgumentException before any SQL runs, and so
        // is a table outside the schema. The lap table is still there afterwards.
        Assert.Throws<ArgumentException>(() => LocalDatabaseSchema.Insert(_conn, LocalDatabaseSchema.LapTable, row));
        Assert.Throws<ArgumentException>(() => LocalDatabaseSchema.Insert(_conn, "sqlite_master", row));
        Assert.True(LocalDatabaseSchema.TableExists(_conn, LocalDatabaseSchema.LapTable));
    }

    [Fact]
    public void Patching_a_complete_database_changes_nothing()
    {
        LocalDatabaseSchema.CreateTables(_conn);

        Assert.Empty(LocalDatabaseSchema.PatchTables(_conn));
        // The stored level stays at 701 when nothing is patched.
        Assert.Equal(701, LocalDatabaseSchema.GetPatchLevel(_conn));
    }

    [Fact]
    public void Patching_appends_missing_columns_at_their_positions_and_creates_missing_tables()
    {
        // Builds the lap table with every column except the last one, and leaves out the other two
        // tables.
        var older = LocalDatabaseSchema.LapColumns.Take(LocalDatabaseSchema.LapColumns.Length - 1).Select(c => "\"" + c.Name + "\" " + c.Type);
        using (var cmd = _conn.CreateCommand())
        {
            cmd.CommandText = "CREATE TABLE database (" + string.Join(", ", older) + ");";
            cmd.ExecuteNonQuery();
        }

        List<string> messages = LocalDatabaseSchema.PatchTables(_conn);

        Assert.Equal(4, messages.Count); // LapNumber, two tables, patch level
        // The missing column lands at the end, so the names match the schema list in order.
        Assert.Equal(LocalDatabaseSchema.LapColumns.Select(c => c.Name), LocalDatabaseSchema.GetColumnNames(_conn, LocalDatabaseSchema.LapTable));
        Assert.Equal(LocalDatabaseSchema.CareerColumns.Select(c => c.Name), LocalDatabaseSchema.GetColumnNames(_conn, LocalDatabaseSchema.CareerTable));
        Assert.True(LocalDatabaseSchema.TableExists(_conn, LocalDatabaseSchema.WeatherTable));
        Assert.Equal(LocalDatabaseSchema.DatabasePatchLevel, LocalDatabaseSchema.GetPatchLevel(_conn));
        // A second run finds nothing left to do.
        Assert.Empty(LocalDatabaseSchema.PatchTables(_conn));
    }
}
