namespace TeamTelemetry_F1
{
    /// <summary>
    /// The caption tables TranslationM and the displays read as [entry, language]. pLanguage is
    /// never set to anything but 0, so there is one language column (English). Entries no code
    /// reads are empty.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Each text becomes row i of a table with a single column 0, so a text's argument position
        /// is the entry number TranslationM reads. For example, Captions("a", "b") gives a 2 by 1
        /// table where [1, 0] is "b" and [1, 1] throws IndexOutOfRangeException. With no arguments
        /// the table has zero rows and every read throws.
        /// </summary>
        private static string[,] Captions(params string[] texts)
        {
            var table = new string[texts.Length, 1];
            for (int i = 0; i < texts.Length; i++)
            {
                table[i, 0] = texts[i];
            }
            return table;
        }

        /// <summary>
        /// TranslationM reads all of these tables, so this has to run before it. Each call builds
        /// new arrays and replaces the previous ones.
        /// </summary>
        private static void InitLanguageTables()
        {
            langMainWindowMenu = Captions(
                "Race Track", "Best Lap Timings", "Race Timing Table", "Vehicle Status", "Tab Window", "Stream Window",
                "Options", "Save Layout", "Load Layout", "Reset", "Final Classification", "Database",
                "Hall of Fame");
            // Entry 13 already ends in a colon. TranslationM appends two spaces and the user
            // directory after it.
            langOptions = Captions(
                "Game Overlay", "Tab Window", "Details", "Database", "UDP", "Multiplayer",
                "Update", "About", "Debug", "Save & Exit", "Cancel", "Save Settings",
                "Load Settings", "User directory:");
            // Entry 17 is empty. Entries 23 and 24 sit at the end of the list but caption controls
            // in the middle of the overlay page.
            langOptionsGameOverlay = Captions(
                "Game overlay (in-game window)", "Race widget", "Debug info", "Clock", "Time remaining", "Size",
                "Cycle button", "Position only", "Interval", "Last lap times", "Tyre wear", "Tyre wear in %",
                "Tyre wear in % (estimated)", "Tyre wear in laps", "Penalties", "Position change", "Team logo", "",
                "Opacity", "Benchmark", "Widget button", "Update frequency", "Widget layout", "Pit stops",
                "Real time");
            langOptionsTabWindow = Captions(
                "Tab cycle button", "Available sessions", "Strategy", "Track map", "Q-Best", "Race live timing",
                "Vehicle", "Rival", "Setup", "Career", "Statistics", "Race prep",
                "Rival Cycle Button", "Next Driver", "Prev Driver", "Cycle Button Driver", "Cycle Button Engineer");
            langOptionsDetails = Captions(
                "Take Over", "Drivers Name", "Drivers Name Long", "Drivers Name Short", "Overwrite Team Color", "Team Color Hex",
                "Team Logo", "Team Car Name", "Team Name", "Take Color", "Take Color Teammate", "Select Font",
                "", "Font Size", "Reset Font", "Language");
            langOptionsDatabase = Captions(
                "Database", "New Database", "Load Database", "Database Location", "Measurement", "Measurement Disk Usage",
                "Measurement Location", "Online Database Hall", "Create Id", "Create Friends", "Your ID", "Hall Upload",
                "Online Database", "Update Time Period", "Server", "Port", "Database", "Login",
                "Password", "Test Connection");
            langOptionsUDP = Captions(
                "This IP", "Copy UDP", "UDP port", "Data Reduction Factor", "Copy UDP (Fanalab)", "StreamLabs output",
                "StreamLabs cycles", "Auto-save result", "User directory");
            langOptionsMultiplayer = Captions(
                "Rename", "Multi Update", "Multi Rename", "Multi Reset", "Multi Load", "Multi Save",
                "Multi Name Filter", "Multi Name Creator", "Duplicate Drivers", "Multi Example", "Multi Upload CSV", "Fetch Automatic",
                "Own Session Id", "Save Session Id", "Multi Upload");
            langOptionsUpdate = Captions(
                "Version", "Version on web", "Update");
            langOptionsAbout = Captions(
                "Donate");
            langOptionsTabWindowStructure = Captions(
                "Strategy", "Track", "Q-Best", "Live Timing", "Vehicle", "Rival",
                "Setup", "Career", "Statistics", "RacePrep");
            // Entries 5 and 7 to 9 are read by the vehicle status window, not by the tab. Entries
            // 11 and 12 are empty.
            langOptionsTabWindowRaceStrategy = Captions(
                "Weather Info", "Rain Prediction", "Tyres", "Radio Messages", "Session Info", "Top Speed",
                "Fastest lap", "Weather", "Air Temp", "Track Temp", "Pit stop window", "",
                "", "laps", "Tyre", "Tyre temperature window", "Tyre wear last lap");
            // Entry 4 captions the day clock option in the preferences. Entries 5 and 6 head
            // columns 1 and 2 of the race stats list.
            langOptionsTabWindowMisc = Captions(
                "Track Length", "Session Time Left", "", "Cars On Track", "Clock On Time Day", "Driver",
                "Top Speed");
            // Entries run from 0 to 114, six per line starting with "ERS". TranslationM reads up
            // to entry 114, so this table needs all 115 rows. Entries 68 and 103 are empty but
            // still hold their numbers.
            langOptionsTabWindowVehicleStatus = Captions(
                "ERS", "Fuel Mix", "Pit", "DRS", "Track Status", "Weather Vehicle Status",
                "Rain", "Air Temp", "Track Temp", "Vehicle Status", "Engine Wear", "ERS Status",
                "Key Performance", "Driver Info", "Session Best", "Tyre Wear Temp", "Tyre Info", "Fuel Status",
                "Sidepod damage", "Floor damage", "Gearbox", "Engine", "Diffuser damage", "ICE Wear",
                "MGUK Wear", "MGUH Wear", "ES Wear", "TC Wear", "CE Wear", "Power ICE",
                "Power MGUK", "Distance Driven", "ERS deployed", "ERS stored", "Full Load", "Coasting",
                "KPI steer", "Top Speed", "Full Load", "Coasting", "KPI Steer", "Driver Team",
                "Driver Race Number", "Driver AI", "Driver Status", "Driver Stops", "Driver Warnings", "Driver Penalty",
                "Driver Public", "Inner Tyre Avg Temp", "Tyre Temp Reset", "Avrg Soft", "Avrg Medium", "Avrg Hard",
                "Avrg Inter", "Avrg Wet", "Avrg Super Soft", "Weekend Fuel Cons Calc", "Avg Tyre Wear Soft", "Fuel",
                "Extra Fuel", "Fuel Last Lap", "Fuel Avg", "Avrg Fuel Cons Track", "Tyre Wear Last Lap", "Tyre Laps To Go",
                "Tyre Wear Input Thres", "Pit Stop Window", "", "lap", "laps", "Current Setup",
                "Meas Setup Comment", "Setup Front Wing Aero", "Setup Rear Wing Aero", "Setup Diff Adj On Throttle", "Setup Diff Adj Off Throttle", "Setup Front Camber",
                "Setup Rear Camber", "Setup Front Toe", "Setup Rear Toe", "Setup Front Susp", "Setup Rear Susp", "Setup Front Roll",
                "Setup Rear Roll", "Setup Front Ride Height", "Setup Rear Ride Height", "Setup Brake Pressure", "Setup Brake Bias", "Setup Front Left Tyre Pressure",
                "Setup Front Right Tyre Pressure", "Setup Rear Left Tyre Pressur", "Setup Rear Right Tyre Pressure", "Setup Fuel Load", "Setup Name", "Setup Comment",
                "Setup Export", "Setup Comment", "Setup Name", "Setup Path", "Load Measurement", "Selection",
                "Track Name", "", "Weather", "Airtemp", "Tracktemp", "Car",
                "Tyre", "Date", "Lap Time", "S1", "S2", "S3",
                "Top Speed Meas");
            // Entries 10, 18 to 20 and 26 are empty but keep the later rival entries at their
            // numbers. Removing one shifts every rival label after it.
            langOptionsTabWindowRival = Captions(
                "Rival Info", "Lap Info", "Rival Comp", "Setup Compare", "Misc Info", "Driver Pos",
                "Rival Vehicle Speed", "Rival ERS Storage", "Rival Warnings", "Rival Corner Warnings", "", "Rival Penalty Time",
                "Rival Num Unserved Drive Through Pens", "Rival Num Unserved Stop Go Pens", "Rival Telemetry", "Rival Online Name", "Rival Platform", "Rival Status",
                "", "", "", "Rival Floor Damage", "Rival Diffuser Damage", "Rival Sidepod Damage",
                "Rival ERS Fault", "Rival DRS Fault", "", "Rival Comp Name", "Personal Comp Name", "Best Lap Time",
                "Last Laptimes", "Last KPIFL", "Last KPI Coast", "Last KPI Steer", "Rival Stops", "Rival ERS",
                "Rival Top Speed", "Rival Current Lap", "Rival Overtakes", "Rival Fuel", "Rival Setup", "Personal Setup");
            // Entries 28 to 47 are the career history column headers, with column n taking entry n
            // + 28, so "Date" heads column 0. The vehicle status window joins entry 2 with part
            // names, which gives "Engine wear ICE Wear".
            langOptionsTabWindowCareer = Captions(
                "Session info", "Session history", "Engine wear", "Update", "Season Id", "Weekend Id",
                "Session Id", "Ai Diff", "Km Driven", "Pole", "Avg Qual Pos", "Q Achieved",
                "Start Reaction", "Wins", "Podiums", "Avg Race Pos", "Best Result", "Fastest Laps",
                "Overtakes", "Starts", "DNF", "Retirements", "Disqualifications", "Pen Sum",
                "Leadership Distance", "Leadership Laps", "Points", "Laps Driven", "Date", "Track",
                "Session", "Position", "Grid position", "Points", "Laps", "Best lap time",
                "Race time", "Pit stops", "Penalties", "Result", "Fuel consumption", "Tyre wear soft",
                "Tyre wear medium", "Tyre wear hard", "AI difficulty", "Season id", "Weekend id", "Session id");
            langOptionsTabWindowStatistics = Captions(
                "Top Speed Rank", "Stat Session", "Stat History", "Stat Best Lap Time", "Best S1", "Best S2",
                "Best S3", "Stat Session Personal Best", "History Friend Best");
            // TranslationM does not read entries 4 to 13 or entry 21. Entry 21 repeats the text of
            // entry 0 in a separate row.
            langOptionsTabWindowRacePrep = Captions(
                "Weather info", "Weather info race 2", "Race Preparation", "Race Start Control", "", "Session Length",
                "Avg Fuel Cons", "kg per lap from", "laps", "Avg Fuel Cons", "Weekend Avg Fuel Cons", "Weekend Avg Fuel Cons",
                "Avg Fuel Cons", "Fuel Cons Calc", "Race Prep Reaction Time", "Race Control Rpm Min", "Race Control Rpm Max", "Race Control Throttle Min",
                "Race Control Throttle Max", "Race Control Engine Speed", "Race Control Throttle", "Weather info");
            langOptionsGeneralmWeather = Captions(
                "Clear", "Light cloud", "Overcast", "Light rain", "Heavy rain", "Storm",
                "", "perfect", "approximate", "Temperature");
            langOptionsGameMechanics = Captions(
                "", "", "", "", "", "Current weather time",
                "", "", "", "Tyre laps to go", "Tyre laps to go", "Tyre wear");
            langOptionsGameUnits = Captions(
                "km/h", "min", "", "mph");
            langOptionsRaceTrack = Captions(
                "Pit Stop", "Rotate", "Scale", "Add Info", "None", "Penalties",
                "Speed", "Track description", "Qualifying", "Personal Best Q", "Friend Best Q", "Race",
                "seconds");
            // Entries 3 to 11 are empty. The vehicle status window reads entries 0 to 2 and 12 to
            // 17.
            langOptionsVehicleStatus = Captions(
                "General", "Setup", "Analysis", "", "", "",
                "", "", "", "", "", "",
                "Fl Avg", "Fr Avg", "Rl Avg", "Rr Avg", "Setup Ballast", "Setup Number");
        }
    }
}
