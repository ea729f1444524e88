/*
 * Exercises the online helpers against a live MySQL server. Each test inserts its own rows with
 * random high IDs through Sql, calls OnlineHelper or RemoteDatabaseHelper, and deletes those rows
 * in a finally block. Login checks run on TT_Data_Stats and the racing profile on TT_OnlineRacing.
 * A copy of either connection string pointed at port 1 stands for a host that does not answer.
 */
using MySqlConnector;
using TeamTelemetry_F1.Helpers;
using TeamTelemetry_F1.Utilities;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Online services on the team's MySQL server (schema Database/teamtelemetry_mysql.sql): the splash
// checks the racing database and the user's ID and key, then loads friends and the racing profile.
// TT_TEST_MYSQL is the server part of the connection string ("Server=127.0.0.1;Port=3306;User
// ID=sqlUser;Password="); without it these tests are skipped. Each test deletes the rows it adds.
public class OnlineServicesTests
{
    /// <summary>
    /// The variable is read once. An empty value skips every test, because each test builds its
    /// connection string through Conn first.
    /// </summary>
    private static readonly string Server = Environment.GetEnvironmentVariable("TT_TEST_MYSQL");

    private static string Conn(string database, uint? port = null)
    {
        // Skip.If throws the exception that SkippableFact reports as a skip, so when the variable
        // is unset no test reaches a server.
        Skip.If(string.IsNullOrEmpty(Server), "TT_TEST_MYSQL is not set");
        // The 3-second timeout keeps the unreachable-host test short, and SSL is off for the test
        // server.
        var b = new MySqlConnectionStringBuilder(Server) { Database = database, SslMode = MySqlSslMode.None, ConnectionTimeout = 3 };
        if (port != null) b.Port = port.Value;
        return b.ConnectionString;
    }

    private static string Services => Conn("TT_Data_Stats");
    private static string Racing => Conn("TT_OnlineRacing");
    private static string Unreachable(string database) => Conn(database, 1); // nothing listens on port 1

    /// <summary>
    /// Returns a random ID from 900,000,000,000 to 999,999,999,999. The tests add up to 3 to it for
    /// their related rows.
    /// </summary>
    private static ulong NewId() => 900_000_000_000UL + (ulong)Random.Shared.NextInt64(100_000_000_000L);

    /// <summary>
    /// Opens a new connection for each call, binds null as DBNull, and returns the first column of
    /// the first row. That is how the INSERT ... SELECT LAST_INSERT_ID() batches below get the new
    /// auto ID on the same connection.
    /// </summary>
    private static object Sql(string conn, string sql, params (string Name, object Value)[] args)
    {
        using var c = new MySqlConnection(conn);
        c.Open();
        using var cmd = new MySqlCommand(sql, c);
        foreach (var a in args) cmd.Parameters.AddWithValue(a.Name, a.Value ?? DBNull.Value);
        return cmd.ExecuteScalar();
    }

    [SkippableFact]
    public void A_registered_user_logs_in_with_the_key_the_admin_issued()
    {
        ulong id = NewId();
        Sql(Services, "INSERT INTO users (userId, userKey, userName) VALUES (@id, 4711, 'Tester');", ("@id", id));
        try
        {
            // The key stored as 4711 logs in, and the name is found by the ID given as text.
            Assert.Equal(OnlineHelper.LOGIN_OK, OnlineHelper.CheckUserPassword(Services, id, 4711));
            Assert.Equal("Tester", OnlineHelper.getUserName(Services, id.ToString()));
        }
        finally
        {
            Sql(Services, "DELETE FROM users WHERE userId = @id;", ("@id", id));
        }
    }

    [SkippableFact]
    public void Wrong_missing_or_unissued_keys_and_unknown_ids_are_refused()
    {
        ulong id = NewId(), noKey = id + 1, zeroKey = id + 2, unknown = id + 3;
        Sql(Services, "INSERT INTO users (userId, userKey) VALUES (@id, 4711), (@noKey, NULL), (@zeroKey, 0);", ("@id", id), ("@noKey", noKey), ("@zeroKey", zeroKey));
        try
        {
            // A wrong key is refused, and so is a user whose key is NULL or 0, even when 0 is
            // offered. An unknown ID gets its own code and an empty name.
            Assert.Equal(OnlineHelper.LOGIN_INVALID, OnlineHelper.CheckUserPassword(Services, id, 4712));
            Assert.Equal(OnlineHelper.LOGIN_INVALID, OnlineHelper.CheckUserPassword(Services, noKey, 0));
            Assert.Equal(OnlineHelper.LOGIN_INVALID, OnlineHelper.CheckUserPassword(Services, zeroKey, 0));
            Assert.Equal(OnlineHelper.LOGIN_UNKNOWN_USER, OnlineHelper.CheckUserPassword(Services, unknown, 4711));
            Assert.Equal("", OnlineHelper.getUserName(Services, unknown.ToString()));
        }
        finally
        {
            Sql(Services, "DELETE FROM users WHERE userId IN (@id, @noKey, @zeroKey);", ("@id", id), ("@noKey", noKey), ("@zeroKey", zeroKey));
        }
    }

    [SkippableFact]
    public void An_unreachable_server_is_reported_so_the_splash_tries_the_other_host()
    {
        // An unreachable host gives LOGIN_TIMEOUT rather than an exception, the friends list comes
        // back empty, and the racing check returns false. The reachable host must still return
        // true.
        Assert.Equal(OnlineHelper.LOGIN_TIMEOUT, OnlineHelper.CheckUserPassword(Unreachable("TT_Data_Stats"), NewId(), 4711));
        Assert.Empty(OnlineHelper.GetUserList(Unreachable("TT_Data_Stats"), NewId()));
        Assert.False(RemoteDatabaseHelper.DatabaseOnlineRacingCheck(Unreachable("TT_OnlineRacing")));
        Assert.True(RemoteDatabaseHelper.DatabaseOnlineRacingCheck(Racing));
    }

    [SkippableFact]
    public void The_friends_list_holds_accepted_friends_from_either_side_only()
    {
        ulong me = NewId(), asked = me + 1, askedMe = me + 2, pending = me + 3;
        // Rows with status 3 count whichever side the user is on, and the status 1 row must not be
        // listed.
        Sql(Services, "INSERT INTO Friends (userFirstId, userSecondId, friendStatus) VALUES (@me, @a, 3), (@b, @me, 3), (@me, @p, 1);",
            ("@me", me), ("@a", asked), ("@b", askedMe), ("@p", pending));
        try
        {
            // The order of the returned IDs is not part of the check, so they are sorted first.
            Assert.Equal(new[] { asked, askedMe }, OnlineHelper.GetUserList(Services, me).OrderBy(x => x));
        }
        finally
        {
            Sql(Services, "DELETE FROM Friends WHERE userFirstId = @me OR userSecondId = @me;", ("@me", me));
        }
    }

    [SkippableFact]
    public void The_online_racing_profile_lists_roles_teams_and_leagues_of_the_driver()
    {
        ulong ttId = NewId();
        string tag = ttId.ToString();
        // Each insert and its LAST_INSERT_ID run in one batch, so the ID returned is the one from
        // this connection's insert.
        long driver = Convert.ToInt64(Sql(Racing, "INSERT INTO Drivers (TeamTelemetryId, DriverName) VALUES (@t, 'Tester'); SELECT LAST_INSERT_ID();", ("@t", ttId)));
        long team = Convert.ToInt64(Sql(Racing, "INSERT INTO Teams (TeamName) VALUES (@n); SELECT LAST_INSERT_ID();", ("@n", "Team " + tag)));
        long role = Convert.ToInt64(Sql(Racing, "INSERT INTO Roles (RoleName) VALUES (@n); SELECT LAST_INSERT_ID();", ("@n", "Role " + tag)));
        long league = Convert.ToInt64(Sql(Racing, "INSERT INTO Leagues (LeagueName, Season, RacePoints, OwnerDriverId) VALUES (@n, 2025, '[25,18,15]', @d); SELECT LAST_INSERT_ID();",
            ("@n", "League " + tag), ("@d", driver)));
        try
        {
            // The link rows take their values by column position: a role, a team membership at
            // level 1, and a league entry with car number 33.
            Sql(Racing, "INSERT INTO DriverRoles VALUES (@d, @r); INSERT INTO TeamMembers VALUES (@tm, @d, 1); INSERT INTO LeagueEntries VALUES (@l, @d, @tm, 33);",
                ("@d", driver), ("@r", role), ("@tm", team), ("@l", league));

            DriverSummary s = RemoteDatabaseHelper.GetDriverSummary(Racing, ttId);

            Assert.Equal(("Tester", (int)driver), (s.DriverName, s.DriverId));
            Assert.Equal(new[] { "Role " + tag }, s.Roles);
            // Membership level 1 shows as the name Team Principal.
            Assert.Equal(("Team " + tag, "Team Principal"), (s.Teams.Single().TeamName, s.Teams.Single().LevelName));
            LeagueEntry entry = s.Leagues.Single();
            Assert.Equal(("League " + tag, 2025, "Team " + tag, (int?)33), (entry.LeagueName, entry.Season, entry.TeamName, entry.CarNumber));
            // RacePoints is parsed from the stored text list, and the sprint points, which were
            // never set, come back as 24 zeros.
            Assert.Equal(new[] { 25, 18, 15 }, entry.RacePoints);
            Assert.Equal(new int[24], entry.SprintPoints);
            // The league counts as managed because the driver is its OwnerDriverId.
            Assert.Equal("League " + tag, s.ManagedLeagues.Single().LeagueName);
            Assert.True(RemoteDatabaseHelper.IsDriverRegistered(Racing, ttId));
            Assert.False(RemoteDatabaseHelper.IsDriverRegistered(Racing, ttId + 1));
        }
        finally
        {
            // The league is deleted before the driver it names as owner.
            Sql(Racing, "DELETE FROM Leagues WHERE LeagueId = @l; DELETE FROM Drivers WHERE DriverId = @d; DELETE FROM Teams WHERE TeamId = @t; DELETE FROM Roles WHERE RoleId = @r;",
                ("@l", league), ("@d", driver), ("@t", team), ("@r", role));
        }
    }
}
