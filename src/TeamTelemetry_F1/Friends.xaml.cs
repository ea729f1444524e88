/*
 * Shows the current user's friend relationships from a MySQL Friends table in a WPF window and
 * lets the user accept requests, block users and pick a best friend. FriendsRefresh is the shared
 * path: it clears the static friendsData collection, reads every row where the user's ttId sits on
 * either side of a pair, and turns each row into a FriendData with a display status and a
 * highlight brush for the bound list. Selecting rows in lst_friends fills lstbox_friends, and the
 * accept, block and best-friend handlers act on every item there. Database work is skipped with a
 * message when MainWindow.pOffline is set, and connection errors are only written to the console.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MySqlConnector;
using TeamTelemetry_F1.Utilities;
using System.Collections.ObjectModel;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// One row of the friends list, filled by FriendsRefresh; FriendStatus holds display text
    /// rather than the numeric status, and Click_BestFriend compares against that text.
    /// </summary>
    public class FriendData
    {
        public string? FriendName { get; set; }
        public string? FriendId { get; set; }
        public string? FriendStatus { get; set; }
        public SolidColorBrush? BestFriendColor { get; set; }
    }

    /// <summary>
    /// Interaction logic for Friends.xaml
    /// </summary>
    public partial class Friends : Window
    {
        /// <summary>
        /// Static so the static FriendsRefresh can fill it, but it is only assigned in the
        /// constructor, so FriendsRefresh must not run before a Friends window has been created.
        /// </summary>
        public static ObservableCollection<FriendData> friendsData;
        /// <summary>
        /// One shared add-friend window, created once and reused by every Click_AddFriend.
        /// </summary>
        public static FriendsAdd windowFriendsAdd = new();

        public Friends()
        {
            InitializeComponent();

            // Define a collection
            // Solution for binding update
            friendsData = new()
            {
                new FriendData() { FriendName = "Alex", FriendId = "1234234", FriendStatus = "born" }
            };

            // The entry above is only a sample; the refresh on Window_Loaded clears it, even when
            // offline.
            lst_friends.ItemsSource = friendsData;
        }

        private void lst_friends_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Binds the second list to the live SelectedItems collection, so the action buttons
            // always work on whatever is selected at the moment of the click.
            lstbox_friends.ItemsSource = lst_friends.SelectedItems;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        private void Click_AddFriend(object sender, RoutedEventArgs e)
        {
            windowFriendsAdd.Show();
            windowFriendsAdd.Activate();
        }

        private void Click_AllowRequest(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            // Each selected item gets its own connection and try block, so a failure for one item
            // is logged and the loop goes on with the next.
            foreach (FriendData item in lstbox_friends.Items)
            {
                Console.WriteLine("Allow FriendData request, FriendData id: {0}", item.FriendId);

                string query = "SELECT * FROM Friends where userFirstId = '" + item.FriendId + "' AND userSecondId = '" + MainWindow.ttId.ToString() + "';";
                Console.WriteLine(query);

                try
                {
                    using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                    {
                        conn.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(query);

                        // Accept existing FriendData request
                        query = "UPDATE Friends SET friendStatus = @status where userFirstId = @firstId AND userSecondId = @secondId;";
                        Console.WriteLine(query);
                        MySqlCommand cmd = new(query, conn);
                        cmd.Parameters.AddWithValue("@status", ((int)friendsStatus.FRIENDS).ToString());
                        cmd.Parameters.AddWithValue("@firstId", item.FriendId);
                        cmd.Parameters.AddWithValue("@secondId", MainWindow.ttId.ToString());
                        cmd.ExecuteNonQuery();

                        conn.Close();

                        // The list is not reloaded here, so the shown status stays old until
                        // Refresh is pressed.
                        MessageBox.Show("You're now friends. Press Refreh to update list.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                }
            }
        }

        private void Click_BlockUser(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            foreach (FriendData item in lstbox_friends.Items)
            {
                Console.WriteLine("Block User, user id: {0}", item.FriendId);

                string query = "SELECT * FROM Friends where userFirstId = '" + item.FriendId.ToString() + "' AND userSecondId = '" + MainWindow.ttId.ToString() + "';";
                Console.WriteLine(query);

                try
                {
                    using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                    {
                        conn.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(query);

                        // Block   FriendData
                        query = "UPDATE Friends SET friendStatus = @status where userFirstId = @firstId AND userSecondId = @secondId;";
                        Console.WriteLine(query);
                        MySqlCommand cmd = new(query, conn);
                        cmd.Parameters.AddWithValue("@status", ((int)friendsStatus.YOU_BLOCKED).ToString());
                        cmd.Parameters.AddWithValue("@firstId", item.FriendId);
                        cmd.Parameters.AddWithValue("@secondId", MainWindow.ttId.ToString());
                        cmd.ExecuteNonQuery();

                        // Block friend request, user id first - this user second
                        query = "UPDATE Friends SET friendStatus = @status where userFirstId = @firstId AND userSecondId = @secondId;";
                        Console.WriteLine(query);
                        cmd = new(query, conn);
                        cmd.Parameters.AddWithValue("@status", ((int)friendsStatus.YOU_BLOCKED).ToString());
                        cmd.Parameters.AddWithValue("@firstId", MainWindow.ttId.ToString());
                        cmd.Parameters.AddWithValue("@secondId", item.FriendId);
                        cmd.ExecuteNonQuery();

                        conn.Close();

                        // Shown once per selected item, as with the accept message.
                        MessageBox.Show("You've blocked the user.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                }
            }
        }

        private void Click_Refresh(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        public static void FriendsRefresh()
        {
            // Display texts indexed by the numeric status from the database, so their order must
            // follow the friendsStatus values; a status outside this range throws inside the try,
            // and the catch leaves only the rows added so far.
            string[] computeFriendsStatus = new string[] {

                "No status",
                "Friend's answer is pending",
                "Allow FriendData request",
                "You are friends",
                "You have blocked FriendData request",
                "Your request has been blocked",
                "Both blocked"
            };

            // Cleared before the offline check, so in offline mode the list ends up empty.
            friendsData.Clear();

            // The single @ttId parameter serves both comparisons, returning rows where this user
            // is either sender or receiver.
            string query = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";


            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            try
            {
                Console.WriteLine("Connected.");
                Console.WriteLine(query);

                using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        using (MySqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // Columns are read by position: 2 is the first user id, 3 the
                                // second user id and 4 the status; all three go through strings
                                // before conversion.
                                string sfirstId = rdr[2].ToString();
                                ulong firstId = Convert.ToUInt64(sfirstId);
                                string ssecondId = rdr[3].ToString();
                                ulong secondId = Convert.ToUInt64(ssecondId);
                                int currentFriendsStatus = Convert.ToInt32(rdr[4].ToString());

                                // Statuses strictly between NOT_STATUS and ALLOW_FRIENDSHIP_OFFER
                                // are open requests and are rewritten by side: the user in the
                                // first column sees FRIENDSHIP_PENDING, the user in the second
                                // sees ALLOW_FRIENDSHIP_OFFER.
                                if (currentFriendsStatus > (int)friendsStatus.NOT_STATUS && currentFriendsStatus < (int)friendsStatus.ALLOW_FRIENDSHIP_OFFER)
                                {
                                    if (MainWindow.ttId == firstId)
                                    {
                                        currentFriendsStatus = (int)friendsStatus.FRIENDSHIP_PENDING;
                                    }
                                    if (MainWindow.ttId == secondId)
                                    {
                                        currentFriendsStatus = (int)friendsStatus.ALLOW_FRIENDSHIP_OFFER;
                                    }
    
                                }

                                // The other side of the pair becomes the shown friend; if ttId
                                // matches neither column both stay empty, and if it matches both
                                // the second check wins.
                                string friendsName = "";
                                string friendsID = "";
                                if (MainWindow.ttId == firstId)
                                {
                                    friendsName = OnlineHelper.getUserName(ssecondId);
                                    friendsID = secondId.ToString();
                                }

                                if (MainWindow.ttId == secondId)
                                {
                                    friendsName = OnlineHelper.getUserName(sfirstId);
                                    friendsID = firstId.ToString();
                                }

                                SolidColorBrush clr;
                                // The row turns yellow when the stored best friend id is on either
                                // side of the pair, and every other row is black.
                                if (MainWindow.ttBestFriend == firstId || MainWindow.ttBestFriend == secondId)
                                {
                                    clr = Brushes.Yellow;
                                }
                                else
                                {
                                    clr = Brushes.Black;
                                }


                                friendsData.Add(new() {
                                    FriendName = friendsName,
                                    FriendId = friendsID,
                                    FriendStatus = computeFriendsStatus[currentFriendsStatus],
                                    BestFriendColor =clr
                                });
                            }
                        }
                    }
                    conn.Close();
                }


            }
            catch
            {
                Console.WriteLine("Can't establish mysql connection.");
            }
        }

        /// <summary>
        /// Cancelling the close and hiding the window keeps this instance and its static collection
        /// for the next time it is shown; the main window's user list is reloaded on the way out.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;

            MainWindow.userIds = OnlineHelper.GetUserList();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Only reached when a close is not cancelled, and it reloads the same user list as
            // Window_Closing.
            this.Visibility = Visibility.Collapsed;

            MainWindow.userIds = OnlineHelper.GetUserList();
        }

        private void Click_BestFriend(object sender, RoutedEventArgs e)
        {
            foreach (FriendData item in lstbox_friends.Items)
            {
                // Matches the display text written by FriendsRefresh, so changing the "You are
                // friends" entry in computeFriendsStatus would make this check fail for every
                // friend.
                if (item.FriendStatus == "You are friends")
                {
                    // Every friend in the selection overwrites the value, so with several selected
                    // the last one wins.
                    MainWindow.ttBestFriend = Convert.ToUInt64(item.FriendId);
  
                }
                else
                {
                    MessageBox.Show("Not possible. You've to be friends first.");
                }
            }
            // Reloads the list so the yellow highlight follows the new best friend.
            FriendsRefresh();
        }
    }
}
