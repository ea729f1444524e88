/*
 * Shows a per-track hall of fame of fastest laps in a WPF window, comparing the local driver's
 * best time trial, qualifying and race laps with other users' laps read from a MySQL Laptimes
 * table. Picking a track in the combo box maps its display name back to a row index of
 * MainWindow.trackInformation and calls FriendsLapTimesRefresh. That method fills three shared
 * static collections, then sorts copies of them, blanks or keeps the deltas and colours the best
 * lap and sector values before binding the copies to the lists. The compare button toggles a
 * second view that lists every enabled track, showing the driver's trial time beside one chosen
 * friend's, a delta and a coloured ratio. Double-clicking a row there returns to the single-track
 * view by selecting that track in the combo box. Closing only hides the window, so the static
 * collections and the instance reached through MainWindow.windowHallOfFame stay in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MySqlConnector;
using TeamTelemetry_F1.Utilities;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaktionslogik für HallOfFame.xaml
    /// </summary>
    public partial class HallOfFame : Window
    {
        /// <summary>
        /// Unsorted trial rows for the current track: the local driver's row is added first, then
        /// one row per matching record of each other user.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrial;
        /// <summary>
        /// Sorted copy rebuilt on every online load. It, not FriendsLapTimesTrial, is what the
        /// trial list shows afterwards, until the next refresh rebinds the unsorted collection.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrialSorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualy;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualySorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRace;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRaceSorted;
        /// <summary>
        /// Rows of the all-tracks comparison. Toggle_Button_Click repoints this field at the sorted
        /// collection, so after a build it is the same object as sortedTracks.
        /// </summary>
        public static ObservableCollection<TrackList> OverviewTracks;
        public static ObservableCollection<TrackList> sortedTracks;

        /// <summary>
        /// Maps a trackInformation row index to its display name from column 6, for tracks whose
        /// column 5 is "1". cmb_track_Loaded fills it, and cmb_track_SelectionChanged searches it
        /// by value.
        /// </summary>
        Dictionary<int, string> trackDict = new Dictionary<int, string>();


        readonly Action _emptyDelegate = delegate { };
        /// <summary>
        /// False while the single-track view is shown and true while the overview is shown. Every
        /// path back to the single view sets it to false, so the next toggle opens the overview.
        /// </summary>
        private bool toggleStatus = false;

        public HallOfFame()
        {

            InitializeComponent();
            // Each list starts bound to a collection holding one blank row, so the lists have a
            // source before any track is chosen.
            FriendsLapTimesTrial = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };

            lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;

            FriendsLapTimesQualy = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };

            lst_friendsQual.ItemsSource = FriendsLapTimesQualy;

            FriendsLapTimesRace = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };

            lst_friendsRace.ItemsSource = FriendsLapTimesRace;

            // The overview grid starts with a single placeholder entry and stays hidden until the
            // toggle builds the real rows.
            OverviewTracks = new ObservableCollection<TrackList>
            {
                new TrackList()
                {
                    TrackName = "Melbourne",
                }
            };

            TrackList.ItemsSource = OverviewTracks;

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close and hiding instead keeps this instance alive.
        /// FriendsLapTimesRefresh and the toggle reach its controls through
        /// MainWindow.windowHallOfFame.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Builds the track choices from MainWindow.trackInformation, offering a row only when its
        /// column 5 equals "1". For example, with only rows 0 and 3 enabled, trackDict holds keys 0
        /// and 3 with their column-6 names. The names are then sorted alphabetically, so combo
        /// positions no longer match row indexes; that is why selection looks the key up by name.
        /// </summary>
        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            int trackcount = MainWindow.trackInformation.GetLength(0);
            List<string> mList = new List<string>();

            for(int i = 0; i < trackcount; i++)
            {
                if(MainWindow.trackInformation[i, 5] == "1")
                {
                    trackDict.Add(i, MainWindow.trackInformation[i, 6]);
                }
            }

            // Walks the indexes in order so each enabled name is collected once before sorting.
            for (int i = 0; i < trackcount; i++)
            {
                if (trackDict.ContainsKey(i))
                {
                    mList.Add(trackDict[i]);
                }
            }
            mList.Sort(); // To sort alphabetically

            if (sender is ComboBox cmb)
            {
                cmb.ItemsSource = mList;
                // Selecting the first item raises SelectionChanged, which loads that track's times
                // straight away.
                cmb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reverse-looks up the row index of the chosen name in trackDict, reloads the lap lists
        /// and switches the window back to the single-track view.
        /// </summary>
        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selectedKey = 0;

            if (sender is ComboBox cmb)
            {
                var selectedValue = cmb.SelectedItem as string;
                // If no value matches, for instance a null selection, FirstOrDefault yields a
                // default pair and the key becomes 0.
                selectedKey = trackDict.FirstOrDefault(x => x.Value == selectedValue).Key;


                FriendsLapTimesRefresh(selectedKey);

                // Column 4 holds an index into MainWindow.mFlag for the track's flag image.
                int showcountryFlag = Convert.ToInt16(MainWindow.trackInformation[selectedKey, 4]);

                imgNation.Source = new BitmapImage(MainWindow.mFlag[showcountryFlag]);
                // This runs after FriendsLapTimesRefresh, so this column-1 text replaces the
                // mTrack label that the refresh wrote.
                lb_HallTrack.Content = MainWindow.trackInformation[selectedKey, 1];

                lb_HallTrack.Visibility = Visibility.Visible;
                lb_QualFast.Visibility = Visibility.Visible;
                lb_RaceFast.Visibility = Visibility.Visible;
                lb_TrialFast.Visibility = Visibility.Visible;
                imgNation.Visibility = Visibility.Visible;
                lst_friendsTrial.Visibility = Visibility.Visible;
                lst_friendsQual.Visibility = Visibility.Visible;
                lst_friendsRace.Visibility = Visibility.Visible;
                TrackList.Visibility = Visibility.Hidden;
                pgr_UploadFastestLaps.Visibility = Visibility.Hidden;
                btn_compare.Content = "Complete Comparison";
                // Choosing a track always ends in the single view, so the flag is reset to match.
                toggleStatus = false;
            }
        }

        /// <summary>
        /// Reorders a day.month.year string into year-month-day; for example, "07.03.2024" becomes
        /// "2024-03-07". Input with fewer than three dot-separated parts throws
        /// IndexOutOfRangeException, and any parts beyond the third are ignored.
        /// </summary>
        public static string DateConvert(string inputDate)
        {
            string[] tempDate = inputDate.Split('.');
            string day = tempDate[0];
            string month = tempDate[1];
            string year = tempDate[2];
            return  year + "-" + month + "-" + day;
        }


        /// <summary>
        /// Reloads all three lap lists for track key myKey. Because it is static, it works on the
        /// window held in MainWindow.windowHallOfFame. The local driver's fastest lap per session
        /// kind comes first from LookupFastLap, and its converted time is the baseline for every
        /// friend's delta. When online, friends' rows are read per user and per session group over
        /// one connection, then each group is sorted, styled and bound.
        /// </summary>
        public static void FriendsLapTimesRefresh(int myKey)
        {
            // Clearing the shared collections removes whatever the previous track left behind.
            if (FriendsLapTimesTrial.Count > 0)
            {
                FriendsLapTimesTrial.Clear();
            }

            if (FriendsLapTimesQualy.Count > 0)
            {
                FriendsLapTimesQualy.Clear();
            }
            if (FriendsLapTimesRace.Count > 0)
            {
                FriendsLapTimesRace.Clear();
            }

            MainWindow.windowHallOfFame.lb_HallTrack.Content = MainWindow.mTrack[myKey].ToString();
            // Rebinding to the unsorted collections matters because an earlier load may have left
            // the sorted copies bound. Without it, the lists would keep showing the old track.
            MainWindow.windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;
            MainWindow.windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualy;
            MainWindow.windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRace;

            MainWindow.windowHallOfFame.lb_TrialFast.Content = "Time Trial ";
            MainWindow.windowHallOfFame.lb_QualFast.Content = "Qualification ";
            MainWindow.windowHallOfFame.lb_RaceFast.Content = "Race ";

            // With a ttId of 0 the method stops here, leaving empty lists and bare session labels.
            if (MainWindow.ttId == 0)
            {
                return;
            }

            try
            {
                MainWindow.Datenbank_Laden();
                // The second argument selects the session kind: this method passes 3 for the trial
                // list, 1 for qualifying and 2 for race.
                var fastTimettTrial = MainWindow.LookupFastLap(myKey, 3);
                // The label shows the date exactly as LookupFastLap returned it, before
                // DateConvert reorders it for the list row.
                MainWindow.windowHallOfFame.lb_TrialFast.Content = "Time Trial " + fastTimettTrial.sessionDate + "   " + (fastTimettTrial.lapTime) + "   " + fastTimettTrial.userCar;

                // Only non-empty dates are converted, since DateConvert throws on a string without
                // dots; an empty date stays empty.
                if (fastTimettTrial.sessionDate != "")
                {
                    fastTimettTrial.sessionDate = DateConvert(fastTimettTrial.sessionDate);
                }
                else
                {
                    fastTimettTrial.sessionDate = "";
                }

                FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = fastTimettTrial.sessionDate,
                    friendLapTime = fastTimettTrial.lapTime,
                    friendS1 = fastTimettTrial.S1,
                    friendS2 = fastTimettTrial.S2,
                    friendS3 = fastTimettTrial.S3,
                    friendSession = MainWindow.mSession3[fastTimettTrial.SessionType],
                    friendCar = fastTimettTrial.userCar,
                });

                // Baseline for trial deltas. Each friend's delta is the friend's converted time
                // minus this value, so a positive difference means the friend's time is larger.
                double usertimettTrial = MainWindow.ConvertTime(fastTimettTrial.lapTime);

                var fastTimettQualy = MainWindow.LookupFastLap(myKey, 1);
                MainWindow.windowHallOfFame.lb_QualFast.Content = "Qualifying " + fastTimettQualy.sessionDate + "   " + (fastTimettQualy.lapTime) + "   " + fastTimettQualy.userCar;
                double usertimettQualy = 0f;

                if (fastTimettQualy.sessionDate != "")
                {
                    fastTimettQualy.sessionDate = DateConvert(fastTimettQualy.sessionDate);
                }
                else
                {
                    fastTimettQualy.sessionDate = "";
                }

                FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = fastTimettQualy.sessionDate,
                    friendLapTime = fastTimettQualy.lapTime,
                    friendS1 = fastTimettQualy.S1,
                    friendS2 = fastTimettQualy.S2,
                    friendS3 = fastTimettQualy.S3,
                    friendSession = MainWindow.mSession3[fastTimettQualy.SessionType],
                    friendCar = fastTimettQualy.userCar
                });
                usertimettQualy = MainWindow.ConvertTime(fastTimettQualy.lapTime);

                // The race label is built the same way as the two above, still using the
                // unconverted date.
                var fastTimettRace = MainWindow.LookupFastLap(myKey, 2);
                MainWindow.windowHallOfFame.lb_RaceFast.Content = "Race " + fastTimettRace.sessionDate + "   " + (fastTimettRace.lapTime) + "   " + fastTimettRace.userCar;

                if (fastTimettRace.sessionDate != "")
                {
                    fastTimettRace.sessionDate = DateConvert(fastTimettRace.sessionDate);
                }
                else
                {
                    fastTimettRace.sessionDate = "";
                }

                FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = fastTimettRace.sessionDate,
                    friendLapTime = fastTimettRace.lapTime,
                    friendS1 = fastTimettRace.S1,
                    friendS2 = fastTimettRace.S2,
                    friendS3 = fastTimettRace.S3,
                    friendSession = MainWindow.mSession3[fastTimettRace.SessionType],
                    friendCar = fastTimettRace.userCar
                });

                double usertimettRace = MainWindow.ConvertTime(fastTimettRace.lapTime);

                // Friends' rows are read only when online. Offline, each list holds just the
                // driver's row and stays bound unsorted, with no delta blanking or best-time
                // colouring.
                if (!MainWindow.pOffline)
                {
                    // One connection serves all three passes. Each command's reader is disposed
                    // before the next command runs, because a connection allows only one open
                    // reader at a time.
                    using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                    {
                        conn.Open();
                        for (int user = 0; user < MainWindow.userIds.Count; user++)
                        {
                            // The friend's display name is looked up again for every user on each
                            // of the three passes.
                            string userName = OnlineHelper.getUserName( MainWindow.userIds[user].ToString());

                            // Rows are filtered by user, by the track name from mTrack and by the
                            // current game year. The reads below take columns by position, so they
                            // depend on the Laptimes column order: 1 date, 5 session, 6 car, 7 lap
                            // seconds, 8 to 10 sector seconds.
                            var query = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Time Trial') AND gameYear=@gameYear;";

                            // These using declarations dispose the command and reader at the end
                            // of each loop iteration.
                            using var cmd = new MySqlCommand(query, conn);
                            cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[user].ToString());
                            cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                            cmd.Parameters.AddWithValue("@gameYear", MainWindow.m_gameYear.ToString());

                            using MySqlDataReader rdr = cmd.ExecuteReader();
                            Console.WriteLine("3: Reading_Execution");
                            while (rdr.Read())
                            {
                                
                                string convertDate = MainWindow.convertDatum(rdr[1].ToString());
                                double lapSeconds = Convert.ToDouble(rdr[7]);
                                // The lap seconds are formatted here and later converted back with
                                // ConvertTime to compute the delta against usertimettTrial.
                                string lapTime = MainWindow.timeFormat(lapSeconds);

                                double s1Seconds = Convert.ToDouble(rdr[8]);
                                string S1Time = MainWindow.timeFormatS2(s1Seconds); // Sektor1 Time
                                double s2Seconds = Convert.ToDouble(rdr[9]);
                                string S2Time = MainWindow.timeFormatS2(s2Seconds); // Sektor2 time
                                double s3Seconds = Convert.ToDouble(rdr[10]);
                                string S3Time = MainWindow.timeFormatS2(s3Seconds); // Sektor3 time


                                string sSession = rdr[5].ToString();
                                string sCar = rdr[6].ToString();

                 

                                FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                                {
                                    friendName = userName,
                                    friendDate = convertDate,
                                    friendLapTime = lapTime,
    
                                    friendS1 = S1Time,
                                    friendS2 = S2Time,
                                    friendS3 = S3Time,
                                    friendSession = sSession,
                                    friendCar = sCar,
                                    friendDelta = MainWindow.timeFormatDeltaComplex(MainWindow.ConvertTime(lapTime) - usertimettTrial)
                                });
                            }
                            Console.WriteLine("4: Time Trial times " + userName + " done.");

                        }

                            // Sorting compares the formatted lap-time strings as text, not as
                            // parsed numbers, and the driver's own row is sorted in with the
                            // friends.
                            FriendsLapTimesTrialSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesTrial.OrderBy(x => x.friendLapTime));
                            ApplyDeltaVisibility(FriendsLapTimesTrialSorted);
                            // Trial laps get their own default lap colour and grey sectors;
                            // MarkBestTimes then turns the best value in each column purple.
                            MarkBestTimes(
                                FriendsLapTimesTrialSorted,
                                new SolidColorBrush((Color)ColorConverter.ConvertFromString("#44DD44")),
                                new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BBBBBB")));
                            // After this, rows added to FriendsLapTimesTrial no longer reach the
                            // list until the next refresh rebinds it.
                            MainWindow.windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrialSorted;

                        for (int user = 0; user < MainWindow.userIds.Count; user++)
                        {
                            string userName = OnlineHelper.getUserName(MainWindow.userIds[user].ToString());

                            // Qualifying groups several session names under one query; the same
                            // column positions as the trial pass are read.
                            var query = "SELECT * FROM Laptimes where userId = @userId AND track = @track " +
                                        "AND (Session='Short Q' OR Session='Q1' OR Session='Q2' OR Session='Q3' OR Session='Short Q' OR Session='QSQ') AND gameYear=@gameYear;";

                            using (var cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[user].ToString());
                                cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                                cmd.Parameters.AddWithValue("@gameYear", MainWindow.m_gameYear.ToString());

                                using (MySqlDataReader rdr = cmd.ExecuteReader())
                                {

                                    while (rdr.Read())
                                    {
                                        string convertDate = MainWindow.convertDatum(rdr[1].ToString());
                                        double lapSeconds = Convert.ToDouble(rdr[7]);
                                        string lapTime = MainWindow.timeFormat(lapSeconds);

                                        double s1Seconds = Convert.ToDouble(rdr[8]);
                                        string S1Time = MainWindow.timeFormatS2(s1Seconds); // Sektor1 Time
                                        double s2Seconds = Convert.ToDouble(rdr[9]);
                                        string S2Time = MainWindow.timeFormatS2(s2Seconds); // Sektor2 time
                                        double s3Seconds = Convert.ToDouble(rdr[10]);
                                        string S3Time = MainWindow.timeFormatS2(s3Seconds); // Sektor3 time



                                        string sSession = rdr[5].ToString();
                                        string sCar = rdr[6].ToString();

                                        // timeFriend is only logged; the delta below repeats the
                                        // same conversion.
                                        double timeFriend = MainWindow.ConvertTime(lapTime);
                                        Console.WriteLine("Friend: " + timeFriend + " myTime: " + usertimettQualy);


                                        FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                                        {
                                            friendName = userName,
                                            friendDate = convertDate,
                                            friendLapTime = lapTime,
                                            friendS1 = S1Time,
                                            friendS2 = S2Time,
                                            friendS3 = S3Time,
                                            friendSession = sSession,
                                            friendCar = sCar,
                                            friendDelta = MainWindow.timeFormatDeltaComplex(MainWindow.ConvertTime(lapTime) - usertimettQualy)
                                        });

                                    }

                                }
                            }
                        }

                        // Same sort, delta and colour steps as the trial pass, with a different
                        // default lap colour.
                        FriendsLapTimesQualySorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesQualy.OrderBy(x => x.friendLapTime));
                        ApplyDeltaVisibility(FriendsLapTimesQualySorted);
                        MarkBestTimes(
                            FriendsLapTimesQualySorted,
                            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00AAFF")),
                            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BBBBBB")));
                        MainWindow.windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualySorted;

                        for (int user = 0; user < MainWindow.userIds.Count; user++)
                        {
                            string userName = OnlineHelper.getUserName(MainWindow.userIds[user].ToString());

                            // Race covers three session names.
                            var query = "SELECT * FROM Laptimes where userId = @userId AND track = @track " +
                                        "AND (Session = 'Race' OR Session = 'R2' OR Session = 'R3') AND gameYear=@gameYear;";

                            using (var cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[user].ToString());
                                cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                                cmd.Parameters.AddWithValue("@gameYear", MainWindow.m_gameYear.ToString());

                                using (MySqlDataReader rdr = cmd.ExecuteReader())
                                {

                                    while (rdr.Read())
                                    {
                                        string convertDate = MainWindow.convertDatum(rdr[1].ToString());
                                        double lapSeconds = Convert.ToDouble(rdr[7]);
                                        string lapTime = MainWindow.timeFormat(lapSeconds);

                                        double s1Seconds = Convert.ToDouble(rdr[8]);
                                        // Race sectors are formatted with timeFormatS, while trial
                                        // and qualifying use timeFormatS2.
                                        string S1Time = MainWindow.timeFormatS(s1Seconds); // Sektor1 Time
                                        double s2Seconds = Convert.ToDouble(rdr[9]);
                                        string S2Time = MainWindow.timeFormatS(s2Seconds); // Sektor2 time
                                        double s3Seconds = Convert.ToDouble(rdr[10]);
                                        string S3Time = MainWindow.timeFormatS(s3Seconds); // Sektor3 time

                                        string sSession = rdr[5].ToString();
                                        string sCar = rdr[6].ToString();

                                        FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                                        {
                                            friendName = userName,
                                            friendDate = convertDate,
                                            friendLapTime = lapTime,
    
                                            friendS1 = S1Time,
                                            friendS2 = S2Time,
                                            friendS3 = S3Time,
                                            friendSession = sSession,
                                            friendCar = sCar,
                                            friendDelta = MainWindow.timeFormatDeltaComplex( MainWindow.ConvertTime(lapTime) - usertimettRace)
                            
                                        });
                                    }

                                }
                            }

                        }

                        // Same sort, delta and colour steps as the other passes, with the race's
                        // own lap colour.
                        FriendsLapTimesRaceSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesRace.OrderBy(x => x.friendLapTime));
                        ApplyDeltaVisibility(FriendsLapTimesRaceSorted);
                        MarkBestTimes(
                            FriendsLapTimesRaceSorted,
                            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E19800")),
                            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BBBBBB")));
                        MainWindow.windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRaceSorted;

                    }
                }
            }

            catch
            {
                // Any exception, from the database or from parsing, ends the load here. Rows
                // already added stay, and groups not yet processed remain in the unsorted,
                // uncoloured collections bound at the start.
                Console.WriteLine("Can't establish mysql for Hall of Fame connection.");
            }
        }

        /// <summary>
        /// First gives every row the default lap and sector brushes. Then, only when more than one
        /// row has a non-blank friendName, it turns the fastest lap and each fastest sector purple
        /// through MarkBestForField. With a single driver the defaults are all that is applied.
        /// </summary>
        private static void MarkBestTimes(
            ObservableCollection<RaceLapTimeFriends> lapTimes,
            Brush defaultLapBrush,
            Brush defaultSectorBrush)
        {
            if (lapTimes == null || lapTimes.Count == 0)
            {
                return;
            }

            foreach (var item in lapTimes)
            {
                item.friendLapTimeBrush = defaultLapBrush;
                item.friendS1Brush = defaultSectorBrush;
                item.friendS2Brush = defaultSectorBrush;
                item.friendS3Brush = defaultSectorBrush;
            }

            // Rows are counted by name, not by valid time, so two named rows with only one
            // readable time still go on to highlighting.
            int driverRows = lapTimes.Count(x => !string.IsNullOrWhiteSpace(x.friendName));
            if (driverRows <= 1)
            {
                return;
            }

            MarkBestForField(
                lapTimes,
                x => x.friendLapTime,
                (x, brush) => x.friendLapTimeBrush = brush,
                defaultLapBrush);

            MarkBestForField(
                lapTimes,
                x => x.friendS1,
                (x, brush) => x.friendS1Brush = brush,
                defaultSectorBrush);

            MarkBestForField(
                lapTimes,
                x => x.friendS2,
                (x, brush) => x.friendS2Brush = brush,
                defaultSectorBrush);

            MarkBestForField(
                lapTimes,
                x => x.friendS3,
                (x, brush) => x.friendS3Brush = brush,
                defaultSectorBrush);
        }

        /// <summary>
        /// Keeps the deltas only when at least two rows have a comparable lap time; otherwise it
        /// blanks every delta. For example, a list where only the driver's row has a time shows no
        /// deltas.
        /// </summary>
        private static void ApplyDeltaVisibility(ObservableCollection<RaceLapTimeFriends> lapTimes)
        {
            if (lapTimes == null || lapTimes.Count == 0)
            {
                return;
            }

            // ParseTimeToSeconds returns double.MaxValue for blank or unreadable text, so only
            // parseable lap times are counted.
            int validLapRows = lapTimes.Count(x => ParseTimeToSeconds(x.friendLapTime) < double.MaxValue);
            if (validLapRows > 1)
            {
                return;
            }

            foreach (var item in lapTimes)
            {
                item.friendDelta = "";
            }
        }

        /// <summary>
        /// Parses the chosen field of each row and drops rows that do not parse; those rows keep
        /// whatever brush they had. Every remaining row within 0.0005 s of the minimum turns
        /// purple, and the rest get defaultBrush. Example: 28.101, 28.1012 and 28.300 give a
        /// minimum of 28.101; the first two differ by 0.0002 and turn purple, while the third gets
        /// the default.
        /// </summary>
        private static void MarkBestForField(
            IEnumerable<RaceLapTimeFriends> lapTimes,
            Func<RaceLapTimeFriends, string> selector,
            Action<RaceLapTimeFriends, Brush> setBrush,
            Brush defaultBrush)
        {
            var parsedValues = lapTimes
                .Select(item => new
                {
                    Item = item,
                    Time = ParseTimeToSeconds(selector(item))
                })
                .Where(x => x.Time < double.MaxValue)
                .ToList();

            // With no parseable value there is no best to mark.
            if (parsedValues.Count == 0)
            {
                return;
            }

            double bestTime = parsedValues.Min(x => x.Time);
            foreach (var parsedValue in parsedValues)
            {
                // The tolerance lets times that differ only by rounding share the highlight, so
                // ties are all marked.
                Brush brush = Math.Abs(parsedValue.Time - bestTime) <= 0.0005
                    ? Brushes.MediumPurple
                    : defaultBrush;
                setBrush(parsedValue.Item, brush);
            }
        }

        /// <summary>
        /// Converts "m:ss.fff" or plain seconds to seconds, accepting a comma as the decimal
        /// separator. For example, "1:23,456" becomes "1:23.456", splits into 1 and 23.456, and
        /// gives 83.456; "45.2" gives 45.2. Blank or unreadable text returns double.MaxValue, which
        /// callers treat as no value.
        /// </summary>
        private static double ParseTimeToSeconds(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return double.MaxValue;
            }

            string normalized = value.Trim().Replace(',', '.');
            if (normalized.Contains(':'))
            {
                string[] parts = normalized.Split(':');
                // A colon form that does not split into exactly two parseable parts falls through
                // to the plain parse, which fails for text still holding a colon.
                if (parts.Length == 2
                    && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int minutes)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                {
                    return minutes * 60 + seconds;
                }
            }

            if (double.TryParse(normalized, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed))
            {
                return parsed;
            }

            return double.MaxValue;
        }

        /// <summary>
        /// Flips between the single-track view and the all-tracks overview. Opening the overview
        /// rebuilds its rows from scratch each time; leaving it resizes the window and reloads the
        /// track selected in the combo box.
        /// </summary>
        private void Toggle_Button_Click(object sender, RoutedEventArgs e)
        {
            if (toggleStatus == false)
            {
                toggleStatus = true;
            }
            else
            {
                toggleStatus = false;
            }

            if (toggleStatus)
            {
                lb_HallTrack.Content = "Time Trial";
                lb_QualFast.Visibility = Visibility.Hidden;
                lb_RaceFast.Visibility = Visibility.Hidden;
                lb_TrialFast.Visibility = Visibility.Visible;

                // The overview has no single track, so the flag shows the first entry of mFlag.
                imgNation.Source = new BitmapImage(MainWindow.mFlag[0]);
                lst_friendsTrial.Visibility = Visibility.Hidden;
                lst_friendsQual.Visibility = Visibility.Hidden;
                lst_friendsRace.Visibility = Visibility.Hidden;
                TrackList.Visibility = Visibility.Visible;

                btn_compare.Content = "Single Comparison";

                if (OverviewTracks.Count > 0)
                {
                    OverviewTracks.Clear();
                }
                lb_TrialFast.Content = "Overview Lap Times Best Friend";
                pgr_UploadFastestLaps.Value = 0;

                // The headers of grid columns 3 and 4 are set to the local driver's name and the
                // best friend's display name.
                TrackList.Columns[3].Header = MainWindow.pDriversName;
                TrackList.Columns[4].Header = OnlineHelper.getUserName(MainWindow.ttBestFriend.ToString());

                int resultPos = 0;
                int resultNeg = 0;

                // One query fetches the friend's trial times for all tracks, indexed by track key;
                // tracks with no record hold null.
                string[] trials = LookUpAllTrialTimes(MainWindow.ttBestFriend.ToString());

                // Runs over 33 rows of trackInformation, the same size as the array
                // LookUpAllTrialTimes returns. Only rows whose column 5 is "1" produce an entry.
                for (int i = 0; i < 33; i++)
                {
                    if (MainWindow.trackInformation[i, 5] == "1")
                    {
                        int showcountryFlag = Convert.ToInt16(MainWindow.trackInformation[i, 4]);

                        // Session kind 3 gives the driver's own trial lap for this row index.
                        var fastLap = MainWindow.LookupFastLap(i, 3);
                        string dbLaptime = trials[i];

                        string deltaResult = "";

                        double trialMS = MainWindow.ConvertTime(fastLap.lapTime);
                        double compMS = MainWindow.ConvertTime(dbLaptime);
                        // A converted value of 0 on either side leaves the delta blank.
                        if (trialMS == 0 || compMS == 0)
                        {
                            deltaResult = "";
                        }
                        else
                        {
                            deltaResult = MainWindow.timeFormatDeltaComplex(compMS - trialMS);
                        }


                        SolidColorBrush myBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00D2BE"));
                        double recordRatio = 0;
                        // When the friend's time is larger, the row keeps the initial brush and
                        // counts in resultPos; when it is smaller, the row turns red-brushed and
                        // counts in resultNeg. In both cases the ratio is the gap divided by the
                        // smaller time, times 1000, clamped to 1..100.
                        if (trialMS > 0 && compMS > 0)
                        {
                            if (trialMS - compMS < 0)
                            {
                                myBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00D2BE"));
                                // Worked example: trialMS 80.000 and compMS 80.400 give 0.4 / 80 *
                                // 1000 = 5. A gap of 0.001 gives 0.0125, which the clamp raises to
                                // 1.
                                recordRatio = Math.Max(Math.Min((compMS - trialMS) / trialMS * 1000, 100), 1);
                                resultPos++;
                            }
                            else if (trialMS - compMS > 0)
                            {
                                myBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFDC0000"));
                                recordRatio = Math.Max(Math.Min((trialMS - compMS) / compMS * 1000, 100), 1);
                                resultNeg++;
                            }
                            else
                            {
                                // Identical times get ratio 0 and the same brush used when a time
                                // is missing.
                                recordRatio = 0;
                                myBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B1E2D"));
                            }
                        }
                        else
                        {
                            myBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B1E2D"));
                        }



                        // TrackTime2 takes the raw array entry, which is null when the friend has
                        // no time for this track.
                        OverviewTracks.Add(new TrackList()
                        {
                            TrackName = MainWindow.trackInformation[i, 6],
                            TrackNameToolTip = MainWindow.trackInformation[i, 1],
                            TrackNation = MainWindow.mFlag[showcountryFlag],
                            TrackLocation = MainWindow.trackInformation[i, 2],
                            TrackTime1 = fastLap.lapTime,
                            TrackTime2 = trials[i],
                            TrackDelta = deltaResult,
                            TrackRecDelta = recordRatio,
                            TrackRecDeltaColor = myBrush

                        });

                    }
                }

                // Rows are sorted by display name, and the static OverviewTracks is repointed at
                // the sorted collection before rebinding.
                sortedTracks = new ObservableCollection<TrackList>(OverviewTracks.OrderBy(p => p.TrackName));
                OverviewTracks = sortedTracks;

                TrackList.ItemsSource = OverviewTracks;

                // The tooltip shows how many tracks counted in resultPos against how many counted
                // in resultNeg.
                lb_TrialFast.ToolTip = "Result " + resultPos + " : " + resultNeg;
            }
            else
            {
                // Toggle to single track key Analysis
                MainWindow.windowHallOfFame.Width = 700;
                MainWindow.windowHallOfFame.Height = 880;
                lb_QualFast.Visibility = Visibility.Visible;
                lb_RaceFast.Visibility = Visibility.Visible;
                lb_TrialFast.Visibility = Visibility.Visible;
                lst_friendsTrial.Visibility = Visibility.Visible;
                lst_friendsQual.Visibility = Visibility.Visible;
                lst_friendsRace.Visibility = Visibility.Visible;
                TrackList.Visibility = Visibility.Hidden;
                pgr_UploadFastestLaps.Visibility = Visibility.Hidden;


                btn_compare.Content = "Complete Comparison";
                lb_TrialFast.ToolTip = "";

                if (cmb_track != null)
                {
                    var selectedValue = cmb_track.SelectedItem as string;
                    // Here the key comes from matching the combo text against MainWindow.mTrack
                    // values, not trackDict; with no match, the key defaults to 0.
                    int selectedKey = MainWindow.mTrack.FirstOrDefault(x => x.Value == selectedValue).Key;


                    FriendsLapTimesRefresh(selectedKey);

                    int showcountryFlag = Convert.ToInt16(MainWindow.trackInformation[selectedKey, 4]);

                    imgNation.Source = new BitmapImage(MainWindow.mFlag[showcountryFlag]);
                }
            }
        }

        /// <summary>
        /// Returns the given user's formatted time trial lap per track key for one fixed game year,
        /// in an array of 33 entries. When a user has several rows for a track, the last row the
        /// reader returns overwrites the earlier ones. Offline, or after a failure reported in a
        /// message box, the entries stay null.
        /// </summary>
        string[] LookUpAllTrialTimes(string userId)
        {
            string[] trials = new string[33];
            Console.WriteLine("Getting ALL Trial times for " + userId);
            // Only the user is a parameter; the game year is a literal in the SQL text.
            var queryTrial = "SELECT * FROM Laptimes where userId = @userId AND (Session='Time Trial') AND gameYear ='24';";
            Console.WriteLine(queryTrial);
            string convertDate = "";
            string strTrackName = "";
            if (!MainWindow.pOffline)
            {
                try
                {
                    using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                    {
                        conn.Open();


                        using (var cmd = new MySqlCommand(queryTrial, conn))
                        {
                            cmd.Parameters.AddWithValue("@userId", userId);
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader rdr = cmd.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (rdr.Read())
                                {
                                    convertDate = MainWindow.convertDatum(rdr[1].ToString());
                                    double lapSeconds = Convert.ToDouble(rdr[7]);

                                    // convertDate is overwritten with the formatted lap time, so
                                    // the array stores lap times, not dates.
                                    convertDate = MainWindow.timeFormat(lapSeconds);
                                    strTrackName = Convert.ToString(rdr[4]);
                                    // Each row's track name is matched against MainWindow.mTrack
                                    // values to find its index; a name with no match lands at
                                    // index 0.
                                    int myKey = MainWindow.mTrack.FirstOrDefault(x => x.Value == strTrackName).Key;
                                    trials[myKey] = convertDate;


                                }

                            }
                        }
                    }



                }

                catch (Exception e)
                {
                    MessageBox.Show("Can't get User trial time. Reason: " + e.Message, "Team Telemetry");
                }
            }

            return trials;
        }

        /// <summary>
        /// Returns the formatted lap time of the last time trial row the reader yields for this
        /// user and track, across all game years. It returns an empty string when offline, when
        /// there is no row, or after a failure shown in a message box.
        /// </summary>
        public static string LookUpFriendTrialTime(string userId, int myKey)
        {
            Console.WriteLine("Getting Time Trial data for " + userId);
            var queryTrial = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Time Trial');";
            Console.WriteLine(queryTrial);
            string convertDate = "";
            if (!MainWindow.pOffline)
            {
                try
                {
                    using (var conn = new MySqlConnection(MainWindow.connTeamOnlineServicesString))
                    {
                        conn.Open();


                        using (var cmd = new MySqlCommand(queryTrial, conn))
                        {
                            cmd.Parameters.AddWithValue("@userId", userId);
                            cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader rdr = cmd.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (rdr.Read())
                                {
                                    convertDate = MainWindow.convertDatum(rdr[1].ToString());
                                    double lapSeconds = Convert.ToDouble(rdr[7]);

                                    // Each row overwrites convertDate with its lap time, so only
                                    // the last row's value is returned.
                                    convertDate = MainWindow.timeFormat(lapSeconds);

                                    double s1Seconds = Convert.ToDouble(rdr[8]);
                                    string S1Time = MainWindow.timeFormatS2(s1Seconds); // Sektor1 Time
                                    double s2Seconds = Convert.ToDouble(rdr[9]);
                                    string S2Time = MainWindow.timeFormatS2(s2Seconds); // Sektor2 time
                                    double s3Seconds = Convert.ToDouble(rdr[10]);
                                    string S3Time = MainWindow.timeFormatS2(s3Seconds); // Sektor3 time



                                    string sSession = rdr[5].ToString();
                                    string sCar = rdr[6].ToString();
                                }

                            }
                        }
                    }



                }

                catch (Exception e)
                {
                    MessageBox.Show("Can't get User trial time. Reason: " + e.Message, "Team Telemetry");
                }
            }

            return convertDate;
        }

        /// <summary>
        /// Opens the single-track view for the double-clicked overview row. It switches the layout
        /// directly, then selects the combo item whose text equals the row's TrackName, and that
        /// selection raises SelectionChanged to reload the lists and flag.
        /// </summary>
        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            TrackList myRow = null;
            // Without a selected row, only the layout changes and the previous track's data stays
            // on screen.
            if (this.TrackList.SelectedItem != null)
            {
                myRow = this.TrackList.SelectedItem as TrackList;

            }

            // Resetting the flag here makes the next toggle open the overview again.
            toggleStatus = false;

            MainWindow.windowHallOfFame.Width = 700;
            MainWindow.windowHallOfFame.Height = 880;
            lb_HallTrack.Visibility = Visibility.Visible;
            lb_QualFast.Visibility = Visibility.Visible;
            lb_RaceFast.Visibility = Visibility.Visible;
            lb_TrialFast.Visibility = Visibility.Visible;
            imgNation.Visibility = Visibility.Visible;
            lst_friendsTrial.Visibility = Visibility.Visible;
            lst_friendsQual.Visibility = Visibility.Visible;
            lst_friendsRace.Visibility = Visibility.Visible;
            TrackList.Visibility = Visibility.Hidden;
            pgr_UploadFastestLaps.Visibility = Visibility.Hidden;


            lb_TrialFast.ToolTip = "";

            if (myRow != null)
            {


                // Items are compared by their text. Selecting the item that is already selected
                // raises no SelectionChanged, so the lists are then not reloaded.
                foreach (object item in cmb_track.Items)
                    if (item.ToString() == myRow.TrackName)
                    {
                        cmb_track.SelectedItem = item;
                        break;
                    }

            }

        }
    }
}
