/*
 * Builds, once per run, the static lookup tables and image lists that the displays index by game
 * ids. The static constructor calls InitLookupTables and then InitLanguageTables. InitLookupTables
 * copies literal rows into arrays and dictionaries whose index or key is the id the packets carry,
 * such as track id, team id, tyre id or driver id. It also allocates the track and best-lap trace
 * buffers and builds frozen brushes and pack URIs. Every member is static and shared by all
 * windows, so an edit to a table changes what every display shows for that id.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The reference tables the displays read (tracks, teams, sessions, tyres, weather, flags,
    /// status texts, drivers, image lists) and the track and best-lap trace arrays. They are
    /// filled once, when MainWindow is first used (the splash screen's first access), in the
    /// numbering of the game's UDP format 2020 that Udp2020 parses; session types are the modern
    /// numbers ConvertSessionType2020ToModern gives.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The runtime runs this once, before the first use of any static member or the first
        /// instance. If it throws, later uses of MainWindow fail with a TypeInitializationException
        /// instead of the original error.
        /// </summary>
        static MainWindow()
        {
            InitLookupTables();
            InitLanguageTables();
        }

        /// <summary>Pack URI of an image resource of this program.</summary>
        private static Uri ResourceImage(string path)
        {
            // Touching PackUriHelper registers the pack:// scheme before the first pack URI is built.
            _ = System.IO.Packaging.PackUriHelper.UriSchemePack;
            return new Uri("pack://application:,,,/" + path, UriKind.Absolute);
        }

        /// <summary>
        /// Every table here is created with new or cleared before it is filled, so a second call
        /// would replace the contents rather than append to them.
        /// </summary>
        private static void InitLookupTables()
        {
            UpdateHomepageSelection();

            // Tracks --------------------------------------------------------------------------
            trackInformation = new string[_maxTracks, 9];
            // columns: 0 laps of a full race, 1 circuit, 2 location, 3 corners left/right, 4 flag (index into
            // mFlag / NationalityCode, 76 = no flag of its own), 5 "1" = in the track lists, 6 short name,
            // 7 length in m, 8 pit-stop time loss in s
            string[][] tracks =
            {
                new[] { "58", "Albert Park Circuit", "Melbourne", "6/10", "7", "1", "Melbourne", "5303", "22" }, // 0
                new[] { "53", "Circuit Paul Ricard", "Le Castellet", "8/7", "76", "1", "Paul Ricard", "5842", "24" }, // 1
                new[] { "56", "Shanghai International Circuit", "Shanghai", "7/9", "37", "1", "Shanghai", "5451", "23" }, // 2
                new[] { "57", "Bahrain International Circuit", "Sakhir", "6/9", "76", "1", "Sakhir", "5412", "23" }, // 3
                new[] { "66", "Circuit de Barcelona-Catalunya", "Montmelo", "8/8", "5", "1", "Catalunya", "4675", "22" }, // 4
                new[] { "78", "Circuit de Monaco", "Monte Carlo", "7/12", "12", "1", "Monaco", "3337", "20" }, // 5
                new[] { "70", "Circuit Gilles Villeneuve", "Montreal", "6/8", "67", "1", "Montreal", "4361", "19" }, // 6
                new[] { "52", "Silverstone Circuit", "Silverstone", "8/10", "11", "1", "Silverstone", "5891", "21" }, // 7
                new[] { "67", "Hockenheimring", "Hockenheim", "7/10", "2", "1", "Hockenheim", "4574", "19" }, // 8
                new[] { "70", "Hungaroring", "Budapest", "6/8", "20", "1", "Hungaroring", "4381", "20" }, // 9
                new[] { "44", "Circuit de Spa-Francorchamps", "Spa", "9/10", "21", "1", "Spa", "7004", "21" }, // 10
                new[] { "53", "Autodromo Nazionale Monza", "Monza", "4/7", "4", "1", "Monza", "5793", "24" }, // 11
                new[] { "61", "Marina Bay Street Circuit", "Singapore", "10/13", "13", "1", "Singapore", "5063", "29" }, // 12
                new[] { "53", "Suzuka International Racing Course", "Suzuka", "8/10", "17", "1", "Suzuka", "5807", "22" }, // 13
                new[] { "55", "Yas Marina Circuit", "Abu Dhabi", "9/12", "76", "1", "Abu Dhabi", "5554", "22" }, // 14
                new[] { "56", "Circuit of the Americas", "Austin", "11/9", "25", "1", "Texas", "5513", "21" }, // 15
                new[] { "71", "Autodromo Jose Carlos Pace", "Sao Paulo", "10/5", "14", "1", "Brazil", "4309", "21" }, // 16
                new[] { "71", "Red Bull Ring", "Spielberg", "3/7", "73", "1", "Austria", "4318", "20" }, // 17
                new[] { "53", "Sochi Autodrom", "Sochi", "6/12", "28", "1", "Sochi", "5848", "25" }, // 18
                new[] { "71", "Autodromo Hermanos Rodriguez", "Mexico City", "7/10", "26", "1", "Mexico", "4304", "22" }, // 19
                new[] { "51", "Baku City Circuit", "Baku", "12/8", "76", "1", "Baku", "6003", "20" }, // 20
                new[] { "57", "Bahrain International Circuit (Short)", "Sakhir", "5/6", "76", "0", "Sakhir Short", "3543", "23" }, // 21
                new[] { "52", "Silverstone Circuit (Short)", "Silverstone", "4/6", "11", "0", "Silverstone Short", "2964", "21" }, // 22
                new[] { "56", "Circuit of the Americas (Short)", "Austin", "5/6", "25", "0", "Texas Short", "3700", "21" }, // 23
                new[] { "53", "Suzuka International Racing Course (Short)", "Suzuka", "4/6", "17", "0", "Suzuka Short", "2243", "22" }, // 24
                new[] { "55", "Hanoi Circuit", "Hanoi", "10/13", "76", "1", "Hanoi", "5607", "22" }, // 25
                new[] { "72", "Circuit Zandvoort", "Zandvoort", "4/10", "3", "1", "Zandvoort", "4259", "22" }, // 26
                new[] { "63", "Autodromo Enzo e Dino Ferrari", "Imola", "9/10", "4", "1", "Imola", "4909", "28" }, // 27
                new[] { "66", "Autodromo Internacional do Algarve", "Portimao", "6/9", "18", "1", "Portimao", "4653", "22" }, // 28
                new[] { "50", "Jeddah Corniche Circuit", "Jeddah", "16/11", "34", "1", "Jeddah", "6174", "21" }, // 29
                new[] { "57", "Miami International Autodrome", "Miami", "8/11", "25", "1", "Miami", "5412", "22" }, // 30
                new[] { "50", "Las Vegas Strip Circuit", "Las Vegas", "10/7", "25", "1", "Las Vegas", "6201", "21" }, // 31
                new[] { "57", "Lusail International Circuit", "Lusail", "6/10", "76", "1", "Losail", "5419", "25" }, // 32
            };

            // The row index is the track id. The loop is bounded by both the row count and
            // _maxTracks, so rows beyond _maxTracks are silently dropped and never reach mTrack or
            // the dictionaries.
            for (int id = 0; id < tracks.Length && id < _maxTracks; id++)
            {
                // All nine columns are kept as strings, including the numeric ones such as laps,
                // length and pit loss.
                for (int c = 0; c < 9; c++)
                {
                    trackInformation[id, c] = tracks[id][c];
                }

                // mTrack gets the short name for every row, whatever column 5 says.
                mTrack[id] = tracks[id][6];
                // Column 5 puts each id in exactly one of the two dictionaries. For example, row
                // 21 has "0", so trackDictOld[21] = "Sakhir Short" and trackDict has no key 21.
                if (tracks[id][5] == "1")
                {
                    trackDict[id] = tracks[id][6];
                }
                else
                {
                    trackDictOld[id] = tracks[id][6];
                }
            }

            // Track outline and best-lap traces (filled by LoadTrack and the lap-data packets).
            dist1 = new double[maxSample];
            // All the trace buffers have maxSample entries, so a lap can hold at most maxSample
            // samples.
            trackX1 = new double[maxSample];
            trackZ1 = new double[maxSample];
            trackX1d = new double[maxSample];
            trackZ1d = new double[maxSample];
            sector1 = new double[maxSample];
            distBox = new double[maxSample];
            trackBoxX = new double[maxSample];
            trackBoxY = new double[maxSample];
            trackBoxXd = new double[maxSample];
            trackBoxYd = new double[maxSample];
            // The per-driver best-lap buffers have _cntRaceDriverSession rows, one per car slot.
            // The two 2D arrays are indexed [driver, sample] with maxSample samples per driver.
            m_s_zaehlerBestLapTime = new int[_cntRaceDriverSession];
            m_s_BestLapNum = new int[_cntRaceDriverSession];
            m_s_BestLapAvailable = new bool[_cntRaceDriverSession];
            m_s_lapBestTime = new double[_cntRaceDriverSession, maxSample];
            m_s_BestLapDistance = new double[_cntRaceDriverSession, maxSample];

            // Teams (team id of the participants packet): 0 team name, 1 car ---------------------
            mTeam = new string[256, 2];
            // The position in this table is the team id. Counting row by row, the empty pair sits
            // at id 52 and the last entry is id 56, so the table has 57 rows.
            string[,] teams =
            {
                { "Mercedes", "W11" }, { "Ferrari", "SF1000" }, { "Red Bull Racing", "RB16" }, { "Williams", "FW43" },
                { "Racing Point", "RP20" }, { "Renault", "R.S.20" }, { "AlphaTauri", "AT01" }, { "Haas", "VF-20" },
                { "McLaren", "MCL35" }, { "Alfa Romeo", "C39" }, { "McLaren 1988", "MP4/4" }, { "McLaren 1991", "MP4/6" },
                { "Williams 1992", "FW14B" }, { "Ferrari 1995", "412 T2" }, { "Williams 1996", "FW18" }, { "McLaren 1998", "MP4/13" },
                { "Ferrari 2002", "F2002" }, { "Ferrari 2004", "F2004" }, { "Renault 2006", "R26" }, { "Ferrari 2007", "F2007" },
                { "McLaren 2008", "MP4-23" }, { "Red Bull 2010", "RB6" }, { "Ferrari 1976", "312 T2" }, { "ART Grand Prix", "F2 2019" },
                { "Campos Vexatec Racing", "F2 2019" }, { "Carlin", "F2 2019" }, { "Charouz Racing System", "F2 2019" }, { "DAMS", "F2 2019" },
                { "Russian Time", "F2 2019" }, { "MP Motorsport", "F2 2019" }, { "Pertamina", "F2 2019" }, { "McLaren 1990", "MP4/5B" },
                { "Trident", "F2 2019" }, { "BWT Arden", "F2 2019" }, { "McLaren 1976", "M23" }, { "Lotus 1972", "72D" },
                { "Ferrari 1979", "312 T4" }, { "McLaren 1982", "MP4/1B" }, { "Williams 2003", "FW25" }, { "Brawn 2009", "BGP 001" },
                { "Lotus 1978", "79" }, { "F1 Generic", "F1 Generic" }, { "ART Grand Prix '19", "F2 2019" }, { "Campos '19", "F2 2019" },
                { "Carlin '19", "F2 2019" }, { "Sauber Junior Charouz '19", "F2 2019" }, { "DAMS '19", "F2 2019" }, { "UNI-Virtuosi '19", "F2 2019" },
                { "MP Motorsport '19", "F2 2019" }, { "Prema '19", "F2 2019" }, { "Trident '19", "F2 2019" }, { "Arden '19", "F2 2019" },
                { "", "" }, { "Benetton 1994", "B194" }, { "Benetton 1995", "B195" }, { "Ferrari 2000", "F1-2000" },
                { "Jordan 1991", "191" },
            };
            // An id is known only if it is inside the table and its name is not empty. Otherwise
            // it gets "Team " + id with an empty car, so id 52 shows as "Team 52" and every id
            // from 57 up starts out as "Team N".
            for (int id = 0; id < mTeam.GetLength(0); id++)
            {
                bool known = id < teams.GetLength(0) && teams[id, 0].Length > 0;
                mTeam[id, 0] = known ? teams[id, 0] : "Team " + id;
                mTeam[id, 1] = known ? teams[id, 1] : "";
            }
            // These assignments run after the loop, so they replace the "Team 63", "Team 64" and
            // "Team 65" fallbacks.
            mTeam[63, 0] = "Ferrari 1990"; mTeam[63, 1] = "641";
            mTeam[64, 0] = "McLaren 2010"; mTeam[64, 1] = "MP4-25";
            mTeam[65, 0] = "Ferrari 2010"; mTeam[65, 1] = "F10";
            // _maxTracks must be below 256 here, since mTeam has 256 rows.
            mTeam[_maxTracks, 0] = "My Team"; mTeam[_maxTracks, 1] = "My Team"; // team id 255 is stored as _maxTracks by the parser
            mTeam[255, 0] = "My Team"; mTeam[255, 1] = "My Team";

            // Team colours (line / background) and the text colour on them, per team id; frozen,
            // since the refresh threads read them too.
            teamColorsArray = new SolidColorBrush[256];
            teamColorsArrayText = new SolidColorBrush[256];
            // Only ids 0 to 9 get their own colour. Every other id gets DimGray.
            string[] teamColors = { "#00D2BE", "#DC0000", "#0600EF", "#0082FA", "#F596C8", "#FFF500", "#2B4562", "#787878", "#FF8700", "#960000" };
            for (int id = 0; id < teamColorsArray.Length; id++)
            {
                Color c = id < teamColors.Length ? (Color)ColorConverter.ConvertFromString(teamColors[id]) : Colors.DimGray;
                // The perceived brightness uses the 0.299/0.587/0.114 weights with a threshold of
                // 150. "#FFF500" gives 255·0.299 + 245·0.587 ≈ 220, so its text is Black.
                // "#0600EF" gives about 29, and DimGray (105,105,105) gives 105, so both get White
                // text.
                bool light = c.R * 0.299 + c.G * 0.587 + c.B * 0.114 > 150;
                teamColorsArray[id] = new SolidColorBrush(c);
                // Brushes.Black and Brushes.White are already frozen WPF brushes, so only the
                // newly created line brush needs Freeze.
                teamColorsArray[id].Freeze();
                teamColorsArrayText[id] = light ? Brushes.Black : Brushes.White;
            }

            // Sessions (modern session type numbers) --------------------------------------------
            mSession = new[] { "Unknown", "Practice 1", "Practice 2", "Practice 3", "Short Practice", "Qualifying 1", "Qualifying 2",
                "Qualifying 3", "Short Qualifying", "One-Shot Qualifying", "Sprint Shootout 1", "Sprint Shootout 2", "Sprint Shootout 3",
                "Short Sprint Shootout", "One-Shot Sprint Shootout", "Race", "Race 2", "Race 3", "Time Trial" };
            // mSession, mSession2, mSession3 and mSession4 are parallel tables of 19 entries,
            // indexed 0 to 18 by the same session number. Only the texts differ, and index 0 is
            // "Unknown", "UNK", "Unknown" or "-" respectively. A new session type must be added at
            // the same index in all four.
            mSession2 = new[] { "UNK", "P1", "P2", "P3", "SP", "Q1", "Q2", "Q3", "SQ", "OSQ", "SQ1", "SQ2", "SQ3", "SSQ", "OSSQ", "R", "R2", "R3", "TT" };
            mSession3 = new[] { "Unknown", "P1", "P2", "P3", "Short P", "Q1", "Q2", "Q3", "Short Q", "OSQ", "SQ1", "SQ2", "SQ3",
                "Short SQ", "OSSQ", "Race", "R2", "R3", "Time Trial" };
            mSession4 = new[] { "-", "Practice 1", "Practice 2", "Practice 3", "Short Practice", "Qualifying 1", "Qualifying 2",
                "Qualifying 3", "Short Qualifying", "One-Shot Qualifying", "Sprint Shootout 1", "Sprint Shootout 2", "Sprint Shootout 3",
                "Short Sprint Shootout", "One-Shot Sprint Shootout", "Race", "Race 2", "Race 3", "Time Trial" };
            mSessionLength = new[] { "None", "-", "Very Short", "Short", "Medium", "Medium Long", "Long", "Full" };
            mFormula = new[] { "F1 Modern", "F1 Classic", "F2", "F1 Generic" };
            // Both names refer to the same array instance, so changing an element through either
            // one changes what both show.
            mSessionEra = mFormula;

            // Tyres: visual compound ids (mTyre, mTyreLong, mTyreImg, colorTyreBrushes) and actual
            // compound ids (mTyreCompound and the temperature windows) ------------------------------
            mTyre = new string[23];
            mTyreLong = new string[23];
            mTyreCompound = new string[23];
            mTyreCompoundThresMin = new int[23];
            mTyreCompoundThresMax = new int[23];
            colorTyre = new Color[23];
            // These are the defaults for every id that neither Visual nor Actual sets: empty
            // names, a window of 80 to 105 and gray. Ids 0 to 6 keep all of them.
            for (int i = 0; i < 23; i++)
            {
                mTyre[i] = ""; mTyreLong[i] = ""; mTyreCompound[i] = "";
                mTyreCompoundThresMin[i] = 80; mTyreCompoundThresMax[i] = 105;
                colorTyre[i] = Colors.Gray;
            }
            // Visual writes only the short name, the long name and the colour. Actual, further
            // down, writes only the compound name and the temperature window. An id can therefore
            // get both sets of values, as id 16 does: "S"/"Soft" in red, and C5 at 85 to 105. Ids
            // 19 to 22 get only the Actual values, so they have no short name and stay gray.
            void Visual(int id, string shortName, string longName, Color color)
            {
                mTyre[id] = shortName; mTyreLong[id] = longName; colorTyre[id] = color;
            }
            Visual(16, "S", "Soft", Colors.Red); Visual(17, "M", "Medium", Colors.Gold); Visual(18, "H", "Hard", Colors.WhiteSmoke);
            Visual(7, "I", "Inter", Colors.LimeGreen); Visual(8, "W", "Wet", Colors.DodgerBlue);
            Visual(9, "D", "Dry", Colors.WhiteSmoke); Visual(10, "W", "Wet", Colors.DodgerBlue);
            Visual(11, "SS", "Super Soft", Colors.MediumPurple); Visual(12, "S", "Soft", Colors.Red); Visual(13, "M", "Medium", Colors.Gold);
            Visual(14, "H", "Hard", Colors.WhiteSmoke); Visual(15, "W", "Wet", Colors.DodgerBlue);
            void Actual(int id, string name, int min, int max)
            {
                mTyreCompound[id] = name; mTyreCompoundThresMin[id] = min; mTyreCompoundThresMax[id] = max;
            }
            Actual(16, "C5", 85, 105); Actual(17, "C4", 85, 105); Actual(18, "C3", 90, 110); Actual(19, "C2", 90, 110);
            Actual(20, "C1", 95, 115); Actual(21, "C0", 95, 115); Actual(22, "C6", 85, 105);
            Actual(7, "Inter", 60, 80); Actual(8, "Wet", 45, 65); Actual(9, "Dry", 90, 110); Actual(10, "Wet Classic", 45, 65);
            Actual(11, "Super Soft", 85, 105); Actual(12, "Soft F2", 85, 105); Actual(13, "Medium F2", 90, 110);
            Actual(14, "Hard F2", 95, 115); Actual(15, "Wet F2", 45, 65);
            // The brushes are built after all Visual calls, so they take the final colours. A
            // later change to colorTyre does not reach these frozen brushes.
            colorTyreBrushes = new SolidColorBrush[23];
            for (int i = 0; i < 23; i++)
            {
                colorTyreBrushes[i] = new SolidColorBrush(colorTyre[i]);
                colorTyreBrushes[i].Freeze();
            }

            // Car status: FIA flag (0 none, 1 green, 2 blue, 3 yellow, 4 red), fuel mix, ERS mode
            colorFiaFlags = new[] { Colors.DimGray, Colors.LimeGreen, Colors.DodgerBlue, Colors.Yellow, Colors.Red, Colors.DimGray };
            colorFuelMix = new[] { Colors.DodgerBlue, Colors.LimeGreen, Colors.Orange, Colors.Red };
            colorERS = new[] { Colors.DimGray, Colors.LimeGreen, Colors.Gold, Colors.OrangeRed, Colors.Red };
            // mResultStatus has eight entries, 0 to 7, and indexes 6 and 7 both read "Retired".
            mResultStatus = new[] { "Invalid", "Inactive", "Active", "Finished", "DSQ", "NC", "Retired", "Retired" };
            mDriverStatus = new[] { "In garage", "Flying lap", "In lap", "Out lap", "On track" };
            mPitStatus = new[] { "None", "Pitting", "In pit area" };
            // Numbered keys each text by its position, 0 upwards, so the order of the list is the
            // code mapping. In mSurfaceType, 4 is "Gravel". Inserting an entry shifts the code of
            // every later text by one.
            mSurfaceType = Numbered("Tarmac", "Rumble strip", "Concrete", "Rock", "Gravel", "Mud", "Sand", "Grass", "Water",
                "Cobblestone", "Metal", "Ridged");
            mPenaltyType = Numbered("Drive through", "Stop Go", "Grid penalty", "Penalty reminder", "Time penalty", "Warning",
                "Disqualified", "Removed from formation lap", "Parked too long timer", "Tyre regulations", "This lap invalidated",
                "This and next lap invalidated", "This lap invalidated without reason", "This and next lap invalidated without reason",
                "This and previous lap invalidated", "This and previous lap invalidated without reason", "Retired", "Black flag timer");
            mInfringementType = Numbered("Blocking by slow driving", "Blocking by wrong way driving", "Reversing off the start line",
                "Big collision", "Small collision", "Collision failed to hand back position (single)",
                "Collision failed to hand back position (multiple)", "Corner cutting gained time", "Corner cutting overtake (single)",
                "Corner cutting overtake (multiple)", "Crossed pit exit lane", "Ignoring blue flags", "Ignoring yellow flags",
                "Ignoring drive through", "Too many drive throughs", "Drive through reminder: serve within n laps",
                "Drive through reminder: serve this lap", "Pit lane speeding", "Parked for too long", "Ignoring tyre regulations",
                "Too many penalties", "Multiple warnings", "Approaching disqualification", "Tyre regulations: select single",
                "Tyre regulations: select multiple", "Lap invalidated: corner cutting", "Lap invalidated: running wide",
                "Corner cutting ran wide, gained time (minor)", "Corner cutting ran wide, gained time (significant)",
                "Corner cutting ran wide, gained time (extreme)", "Lap invalidated: wall riding", "Lap invalidated: flashback used",
                "Lap invalidated: reset to track", "Blocking the pitlane", "Jump start", "Safety car to car collision",
                "Safety car illegal overtake", "Safety car exceeding allowed pace", "Virtual safety car exceeding allowed pace",
                "Formation lap below allowed speed", "Retired: mechanical failure", "Retired: terminally damaged",
                "Safety car falling too far back", "Black flag timer", "Unserved stop go penalty", "Unserved drive through penalty",
                "Engine component change", "Gearbox change", "League grid penalty", "Retry penalty", "Illegal time gain",
                "Mandatory pitstop");

            // Drivers of the game (driver id of the participants packet) ----------------------------
            mDriversNameModern = new Dictionary<int, string>();
            // mDriversNameModern and mDriversNameModernMulti get the same content, and so do the
            // two long-name dictionaries. Driver ids that are not listed, such as 3 or 8, have no
            // key in any of them.
            mDriversNameModernLong = new Dictionary<int, string>();
            mDriversNameModernMulti = new Dictionary<int, string>();
            mDriversNameModernLongMulti = new Dictionary<int, string>();
            driverAbrModern = new Dictionary<int, string>();
            void Driver(int id, string first, string last, string abr)
            {
                // ToUpperInvariant keeps the capitals the same whatever the culture of the
                // machine.
                mDriversNameModern[id] = last.ToUpperInvariant();
                mDriversNameModernLong[id] = first + " " + last;
                mDriversNameModernMulti[id] = last.ToUpperInvariant();
                mDriversNameModernLongMulti[id] = first + " " + last;
                driverAbrModern[id] = abr;
            }
            Driver(0, "Carlos", "Sainz", "SAI"); Driver(1, "Daniil", "Kvyat", "KVY"); Driver(2, "Daniel", "Ricciardo", "RIC");
            Driver(6, "Kimi", "Raikkonen", "RAI"); Driver(7, "Lewis", "Hamilton", "HAM"); Driver(9, "Max", "Verstappen", "VER");
            Driver(10, "Nico", "Hulkenberg", "HUL"); Driver(11, "Kevin", "Magnussen", "MAG"); Driver(12, "Romain", "Grosjean", "GRO");
            Driver(13, "Sebastian", "Vettel", "VET"); Driver(14, "Sergio", "Perez", "PER"); Driver(15, "Valtteri", "Bottas", "BOT");
            Driver(17, "Esteban", "Ocon", "OCO"); Driver(19, "Lance", "Stroll", "STR"); Driver(50, "George", "Russell", "RUS");
            Driver(54, "Lando", "Norris", "NOR"); Driver(58, "Charles", "Leclerc", "LEC"); Driver(59, "Pierre", "Gasly", "GAS");
            Driver(62, "Alexander", "Albon", "ALB"); Driver(63, "Nicholas", "Latifi", "LAT"); Driver(74, "Antonio", "Giovinazzi", "GIO");
            Driver(75, "Robert", "Kubica", "KUB");

            // This reads pMultiFilter as it stands at type initialization. It has to be called
            // again whenever the setting changes, or multiFilter keeps the old names.
            UpdateMultiFilter();

            // Images (blank placeholders until the art is added) -------------------------------------
            mFlag.Clear();
            for (int i = 0; i < 256; i++)
            {
                // An index past the end of NationalityCode uses "Unknown" as its file name.
                string code = i < NationalityCode.Length ? NationalityCode[i] : "Unknown";
                mFlag.Add(ResourceImage("Images/Flags/" + code + ".png"));
            }
            mTyreImg.Clear();
            for (int i = 0; i < 23; i++)
            {
                // This gives one URI per tyre id, 0 to 22, matching the 23-slot tyre tables.
                mTyreImg.Add(ResourceImage("Images/Tyres/tyre_" + i + ".png"));
            }
            mTeamLogo.Clear();
            mTeamLogoSVG.Clear();
            for (int i = 0; i < 256; i++)
            {
                // Ids 0 to 9 get their own logo file and every other id uses team_generic. The PNG
                // is a pack URI, but the SVG URI is relative, not a pack URI.
                string file = i < 10 ? "team_" + i : "team_generic";
                mTeamLogo.Add(ResourceImage("Images/Logos/Teams/" + file + ".png"));
                mTeamLogoSVG.Add(new Uri("Images/Logos/Teams/svg/" + file + ".svg", UriKind.Relative));
            }
            mPosImg.Clear();
            // The condition is <= 22, so the list has 23 entries, pos_0 to pos_22, and it is
            // indexed by position number.
            for (int i = 0; i <= 22; i++)
            {
                mPosImg.Add(ResourceImage("Images/Positions/pos_" + i + ".png"));
            }
        }

        /// <summary>
        /// multiFilter holds the names of the pMultiFilter setting (separated by ';'); it is taken
        /// again whenever the setting changes (settings file loaded, Options edited).
        /// </summary>
        public static void UpdateMultiFilter()
        {
            // A null or empty setting gives an empty array. Empty pieces are dropped but spaces
            // are not trimmed, so ";Hamilton; Norris;" gives "Hamilton" and " Norris", and the
            // second keeps its leading space.
            multiFilter = string.IsNullOrEmpty(pMultiFilter) ? Array.Empty<string>() : pMultiFilter.Split(';', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Keys are contiguous from 0 to texts.Length - 1. Duplicate texts are allowed, since only
        /// the keys must be unique.
        /// </summary>
        private static Dictionary<int, string> Numbered(params string[] texts)
        {
            var d = new Dictionary<int, string>();
            for (int i = 0; i < texts.Length; i++)
            {
                // The indexer is used rather than Add. It would overwrite on a repeated key, which
                // cannot happen because i is unique.
                d[i] = texts[i];
            }
            return d;
        }
    }
}
