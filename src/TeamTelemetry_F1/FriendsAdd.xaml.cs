/*
 * Checks a typed ID step by step before storing a request: it stops in offline mode, rejects an ID
 * that parses to 0, asks OnlineHelper whether the ID has a user name, and only then opens a MySQL
 * connection, counts existing rows for the pair and inserts one if there are none. Every outcome
 * ends as text in lb_FriendsAddStatus.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MySqlConnector;
using TeamTelemetry_F1.Utilities;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Sends a friendship request to another TeamTelemetry-ID (opened from Friends, "Add").
    /// The request is a Friends row with this user in userFirstId, the friend in userSecondId and
    /// friendStatus FRIENDSHIP_PENDING; the friend sees it as ALLOW_FRIENDSHIP_OFFER and allows
    /// it in his Friends window.
    /// </summary>
    public partial class FriendsAdd : Window
    {
        public FriendsAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Friends keeps one instance of this window, so closing only hides it.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        private void Click_SendRequest(object sender, RoutedEventArgs e)
        {
            // Returns before any parsing or network call.
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            ulong friendId = OptionValues.ParseFriendId(tb_FriendId.Text, MainWindow.ttId);
            // A parsed 0 means the text was not accepted; the same message appears while
            // MainWindow.ttId is 0.
            if (friendId == 0 || MainWindow.ttId == 0)
            {
                lb_FriendsAddStatus.Content = "Please enter a valid TeamTelemetry-ID.";
                return;
            }

            // An empty user name is taken as "not registered"; this runs before the database is
            // opened.
            if (OnlineHelper.getUserName(friendId.ToString()) == "")
            {
                lb_FriendsAddStatus.Content = "TeamTelemetry-ID " + friendId + " is not registered.";
                return;
            }

            try
            {
                using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                {
                    conn.Open();
                    // Both directions are counted, so a row the friend created for this user also
                    // blocks a new request.
                    using (MySqlCommand cmd = new("SELECT COUNT(*) FROM Friends WHERE (userFirstId = @firstId AND userSecondId = @secondId) OR (userFirstId = @secondId AND userSecondId = @firstId);", conn))
                    {
                        cmd.Parameters.AddWithValue("@firstId", MainWindow.ttId);
                        cmd.Parameters.AddWithValue("@secondId", friendId);
                        // Convert.ToInt64 takes whatever numeric type the server returns for
                        // COUNT(*).
                        if (Convert.ToInt64(cmd.ExecuteScalar()) > 0)
                        {
                            lb_FriendsAddStatus.Content = "There is already an entry for this TeamTelemetry-ID.";
                            return;
                        }
                    }

                    using (MySqlCommand cmd = new("INSERT INTO Friends (userFirstId, userSecondId, friendStatus) VALUES (@firstId, @secondId, @status);", conn))
                    {
                        cmd.Parameters.AddWithValue("@firstId", MainWindow.ttId);
                        cmd.Parameters.AddWithValue("@secondId", friendId);
                        cmd.Parameters.AddWithValue("@status", (int)friendsStatus.FRIENDSHIP_PENDING);
                        cmd.ExecuteNonQuery();
                    }
                }
                // Reached only after the insert ran; clearing the box readies the next request.
                lb_FriendsAddStatus.Content = "Friendship request sent to " + friendId + ".";
                tb_FriendId.Text = "";
            }
            catch (Exception ex)
            {
                // Any failure while opening, counting or inserting shows this one message; the
                // exception text goes to the console.
                lb_FriendsAddStatus.Content = "Can't establish mysql connection.";
                Console.WriteLine("FriendsAdd: " + ex.Message);
            }
        }
    }
}
