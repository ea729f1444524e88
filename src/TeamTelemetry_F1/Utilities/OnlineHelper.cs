using MySqlConnector;
using System;
using System.Collections.Generic;

namespace TeamTelemetry_F1.Utilities
{
    /// <summary>
    /// Status of a row in the Friends table (column friendStatus). The values index the status
    /// texts of Friends.FriendsRefresh: 0 "No status" ... 4 "You have blocked FriendData request";
    /// 5 "Your request has been blocked" and 6 "Both blocked" have no name here.
    /// A request is stored as FRIENDSHIP_PENDING with the asking user in userFirstId; the list
    /// shows it as pending to the first user and as ALLOW_FRIENDSHIP_OFFER to the second.
    /// </summary>
    public enum friendsStatus
    {
        NOT_STATUS = 0,
        FRIENDSHIP_PENDING = 1,
        ALLOW_FRIENDSHIP_OFFER = 2,
        FRIENDS = 3,
        YOU_BLOCKED = 4
    }

    /// <summary>
    /// Team services (TeamTelemetry user ID, key, names and friends) on the MySQL server behind
    /// MainWindow.connTeamOnlineServicesString. Tables: users, Friends
    /// (Database/teamtelemetry_mysql.sql).
    /// Each call has an overload that takes the connection string and touches no MainWindow field.
    /// </summary>
    public static class OnlineHelper
    {
        // Results of CheckUserPassword, as the splash screen reads them
        public const int LOGIN_ERROR = 0;        // no answer for another reason
        public const int LOGIN_OK = 1;
        public const int LOGIN_TIMEOUT = 2;      // host not reachable / timeout
        public const int LOGIN_INVALID = 3;      // user known, key wrong or not issued
        public const int LOGIN_UNKNOWN_USER = 4; // user ID not on the server

        /// <summary>
        /// Checks the user's TeamTelemetry ID and key against the users table.
        /// 1 = ID known and key equal to the key on the server, 2 = timeout / host not reachable,
        /// 3 = ID known but key wrong or no key on the server (the team admin issues it),
        /// 4 = ID not registered, 0 = other error.
        /// </summary>
        public static int CheckUserPassword(ulong userId, ulong userKey)
        {
            return CheckUserPassword(MainWindow.connTeamOnlineServicesString, userId, userKey);
        }

        public static int CheckUserPassword(string connString, ulong userId, ulong userKey)
        {
            try
            {
                using (var conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand("SELECT userKey FROM users WHERE userId = @userId;", conn))
                    {
                        cmd.Parameters.AddWithValue("@userId", userId);
                        object result = cmd.ExecuteScalar();

                        if (result == null)
                            return LOGIN_UNKNOWN_USER;

                        // A key that is not issued (NULL or 0) never matches.
                        if (result == DBNull.Value)
                            return LOGIN_INVALID;
                        ulong serverKey = Convert.ToUInt64(result);
                        if (serverKey == 0 || userKey == 0 || serverKey != userKey)
                            return LOGIN_INVALID;

                        return LOGIN_OK;
                    }
                }
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.UnableToConnectToHost || ex.ErrorCode == MySqlErrorCode.CommandTimeoutExpired)
            {
                Console.WriteLine("TeamTelemetry Services: timeout. " + ex.Message);
                return LOGIN_TIMEOUT;
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("TeamTelemetry Services: timeout. " + ex.Message);
                return LOGIN_TIMEOUT;
            }
            catch (Exception ex)
            {
                Console.WriteLine("TeamTelemetry Services: " + ex.Message);
                return LOGIN_ERROR;
            }
        }

        /// <summary>
        /// The IDs of the users who are friends of this user (friendStatus FRIENDS, in either
        /// direction). Empty in offline mode or without connection.
        /// </summary>
        public static List<ulong> GetUserList()
        {
            if (MainWindow.pOffline || MainWindow.ttId == 0)
                return new List<ulong>();

            return GetUserList(MainWindow.connTeamOnlineServicesString, MainWindow.ttId);
        }

        public static List<ulong> GetUserList(string connString, ulong userId)
        {
            List<ulong> friends = new List<ulong>();
            try
            {
                using (var conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand("SELECT userFirstId, userSecondId FROM Friends WHERE (userFirstId = @ttId OR userSecondId = @ttId) AND friendStatus = @status;", conn))
                    {
                        cmd.Parameters.AddWithValue("@ttId", userId);
                        cmd.Parameters.AddWithValue("@status", (int)friendsStatus.FRIENDS);
                        using (MySqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                ulong firstId = Convert.ToUInt64(rdr[0]);
                                ulong secondId = Convert.ToUInt64(rdr[1]);
                                ulong friendId = (firstId == userId) ? secondId : firstId;

                                if (friendId != userId && !friends.Contains(friendId))
                                    friends.Add(friendId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Can't read friends list: " + ex.Message);
            }
            return friends;
        }

        /// <summary>
        /// The name the users table holds for a TeamTelemetry ID; "" if unknown, offline or
        /// without connection.
        /// </summary>
        public static string getUserName(string userId)
        {
            if (MainWindow.pOffline)
                return "";

            return getUserName(MainWindow.connTeamOnlineServicesString, userId);
        }

        public static string getUserName(string connString, string userId)
        {
            if (!ulong.TryParse(userId, out ulong id) || id == 0)
                return "";

            try
            {
                using (var conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand("SELECT userName FROM users WHERE userId = @userId;", conn))
                    {
                        cmd.Parameters.AddWithValue("@userId", id);
                        object result = cmd.ExecuteScalar();
                        if (result == null || result == DBNull.Value)
                            return "";
                        return result.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Can't read user name: " + ex.Message);
                return "";
            }
        }
    }
}
