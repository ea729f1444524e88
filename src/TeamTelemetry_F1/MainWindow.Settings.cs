using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// TeamTelemetry.ini (account, start counters and the hosts of the online services) and the
    /// *.ttSettings files (the p* options, the udp_* settings and the window positions), both in
    /// the key=value format of KeyValueFile.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>TCP port of the MySQL servers behind TThost and TThostOnlineRacing.</summary>
        public static int mysqlPort = 3306;

        /// <summary>The two homepages (changelog.txt, news.txt) TThomepage chooses from.</summary>
        public static string pHomepageUrl = "http://127.0.0.1:8080";
        public static string pHomepageUrlAlternative = "http://127.0.0.1:8080";

        /// <summary>
        /// The ini entries, each the name of a static MainWindow field. They are read between
        /// ReadIniFile and LoadSettingsFromFile by the splash screen (account, offline mode,
        /// homepage, hosts) or counted over the program's life (TT_*).
        /// </summary>
        private static readonly string[] s_iniFields =
        {
            "ttId", "ttKey", "ttPW", "ttBestFriend", "userLicense",
            "pOffline", "pStreamLabs",
            "TThomepage", "pHomepageUrl", "pHomepageUrlAlternative",
            "TThost", "TThostAbout", "TThostOnlineRacing", "mysqlPort",
            "database", "databaseOnlineRacing",
            "username", "mysql_password", "usernameOnlineRacing", "mysqlPasswordOnlineRacing",
            "TT_AppStarted", "TT_Crashes", "TT_DistanceDriven", "TT_SycPostFinished",
            "TT_TrackDescriptionImport", "TT_SurveyDone", "TT_Understood",
        };

        /// <summary>Settings that are not options but runtime state, or that the ini holds.</summary>
        private static readonly HashSet<string> s_settingsExcluded = new(StringComparer.Ordinal)
        {
            "pOffline", "pOfflineOnlineRacingDatabase", "pImportPrevVersion", "pStreamLabs",
            "pGIWactive", "pGIWTrigger", "pRaceTrackTask", "pVehicleStatusTask",
            "pHomepageUrl", "pHomepageUrlAlternative",
        };

        /// <summary>Settings-file entries whose names do not follow the p*/udp_* pattern.</summary>
        private static readonly string[] s_settingsExtra =
        {
            "pathDatabaseFile", "careerPatchLevel", "databasePatchLevel", "tyredataPatchLevel",
            "setupsPatchLevel", "careerWeekendRaceWeatherPatchLevel",
        };

        private static FieldInfo StaticField(string name)
        {
            return typeof(MainWindow).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Reads TeamTelemetry.ini. Entries that are missing or unreadable keep their current
        /// value; a file that cannot be opened throws to the caller (the splash screen tells the
        /// user).
        /// </summary>
        public static void ReadIniFile(string path)
        {
            Dictionary<string, string> values = KeyValueFile.Read(path);
            foreach (string name in s_iniFields)
            {
                FieldInfo field = StaticField(name);
                if (field != null && values.TryGetValue(name, out string text)
                    && KeyValueFile.TryConvert(text, field.FieldType, out object value))
                {
                    field.SetValue(null, value);
                }
            }

            UpdateHomepageSelection();
        }

        /// <summary>Writes TeamTelemetry.ini (telemetryIni) from the current values.</summary>
        public static void WriteIniFile()
        {
            UpdateHomepageSelection();
            if (string.IsNullOrEmpty(telemetryIni))
            {
                return;
            }

            var entries = new List<KeyValuePair<string, string>>
            {
                new("Version", teamtelemetry_version ?? versionDeploy),
            };
            foreach (string name in s_iniFields)
            {
                FieldInfo field = StaticField(name);
                if (field != null)
                {
                    entries.Add(new(name, KeyValueFile.Format(field.GetValue(null))));
                }
            }

            try
            {
                KeyValueFile.Write(telemetryIni, "TeamTelemetry.ini - written " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), entries);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                SimpleDebugTextIgnore(DateTime.Now.ToString() + ": Can't write " + telemetryIni + " (" + ex.Message + ")");
            }
        }

        private static void UpdateHomepageSelection()
        {
            homepageSelection = new[] { (pHomepageUrl ?? "").TrimEnd('/'), (pHomepageUrlAlternative ?? "").TrimEnd('/') };
            if (TThomepage < 0 || TThomepage >= homepageSelection.Length)
            {
                TThomepage = 0;
            }
        }

        /// <summary>The static fields a settings file holds, in declaration order.</summary>
        private static List<FieldInfo> SettingsFields()
        {
            var list = new List<FieldInfo>();
            foreach (FieldInfo field in typeof(MainWindow).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                if (field.IsLiteral || field.IsInitOnly || !KeyValueFile.IsSimpleType(field.FieldType)
                    || s_settingsExcluded.Contains(field.Name))
                {
                    continue;
                }

                string n = field.Name;
                bool option = (n.Length > 1 && n[0] == 'p' && (char.IsUpper(n[1]) || char.IsDigit(n[1])))
                    || n.StartsWith("pref_", StringComparison.Ordinal)
                    || n.StartsWith("udp_", StringComparison.Ordinal)
                    || (n.StartsWith("windowRace", StringComparison.Ordinal) && field.FieldType == typeof(double))
                    || (n.StartsWith("mainWindow", StringComparison.Ordinal) && field.FieldType == typeof(double))
                    || s_settingsExtra.Contains(n);
                if (option)
                {
                    list.Add(field);
                }
            }
            return list;
        }

        /// <summary>
        /// Values a new installation starts with, before its settings file is read: the telemetry
        /// port of the game, full-size widgets and opaque overlays, and a StreamLabs output every
        /// 100 packets (the receive loop divides by pStreamLabsCycle).
        /// </summary>
        private static void ApplySettingDefaults()
        {
            int gamePort = int.Parse(port);
            if (udp_listening_port <= 0) udp_listening_port = gamePort;
            if (udp_listening_port_final <= 0) udp_listening_port_final = udp_listening_port;
            if (pStreamLabsCycle <= 0) pStreamLabsCycle = 100;
            if (pWidget0Size <= 0) pWidget0Size = 100;
            if (pWidget1Size <= 0) pWidget1Size = 100;
            if (pWidget2Size <= 0) pWidget2Size = 100;
            if (pWidget3Size <= 0) pWidget3Size = 100;
            if (pWidget4Size <= 0) pWidget4Size = 100;
            if (pWidget5Size <= 0) pWidget5Size = 100;
            if (pWidget6Size <= 0) pWidget6Size = 100;
            if (pW2Opacity <= 0) pW2Opacity = 100;
            if (pW4Opacity <= 0) pW4Opacity = 100;
            if (pW6Opacity <= 0) pW6Opacity = 100;
            if (pStatFontSize <= 0) pStatFontSize = 12; // the stats window's list (WPF refuses a font size of 0)
        }

        /// <summary>
        /// Loads a settings file. defaultFile is true for the program's own settings file
        /// (pathSettings): it is read quietly and created from the defaults when it does not exist
        /// yet. A file the user chose (Load Layout) reports its result in a message box.
        /// </summary>
        public static void LoadSettingsFromFile(string path, bool defaultFile)
        {
            if (defaultFile)
            {
                ApplySettingDefaults();
            }

            if (!File.Exists(path))
            {
                if (defaultFile)
                {
                    SaveSettingsToFile(path, true);
                }
                else
                {
                    MessageBox.Show("Can't find settings file\n" + path, "TeamTelemetry");
                }
                return;
            }

            int loaded = 0;
            try
            {
                Dictionary<string, string> values = KeyValueFile.Read(path);
                foreach (FieldInfo field in SettingsFields())
                {
                    if (values.TryGetValue(field.Name, out string text)
                        && KeyValueFile.TryConvert(text, field.FieldType, out object value))
                    {
                        field.SetValue(null, value);
                        loaded++;
                    }
                }

                if (udp_listening_port_final <= 0)
                {
                    udp_listening_port_final = udp_listening_port;
                }
                if (pStreamLabsCycle <= 0)
                {
                    pStreamLabsCycle = 100;
                }
                if (pLanguage < 0 || pLanguage >= langMainWindowMenu.GetLength(1))
                {
                    pLanguage = 0; // TranslationM reads this language column of the lang tables
                }
                UpdateMultiFilter();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't read settings " + path + " (" + ex.Message + ")");
                if (!defaultFile)
                {
                    MessageBox.Show("Can't read settings file\n" + path + "\n" + ex.Message, "TeamTelemetry");
                }
                return;
            }

            SimpleDebugText(DateTime.Now.ToString() + ": Settings loaded from " + path + " (" + loaded + " entries)");
            if (!defaultFile)
            {
                MessageBox.Show("Settings loaded from\n" + path, "TeamTelemetry");
            }
        }

        /// <summary>
        /// Writes every option (see SettingsFields) to a settings file. defaultFile as in
        /// LoadSettingsFromFile: only a file the user chose reports its result.
        /// </summary>
        public static void SaveSettingsToFile(string path, bool defaultFile)
        {
            var entries = new List<KeyValuePair<string, string>>();
            foreach (FieldInfo field in SettingsFields())
            {
                entries.Add(new(field.Name, KeyValueFile.Format(field.GetValue(null))));
            }

            try
            {
                KeyValueFile.Write(path, "TeamTelemetry settings " + versionDeploy + " - written " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), entries);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't write settings " + path + " (" + ex.Message + ")");
                if (!defaultFile)
                {
                    MessageBox.Show("Can't write settings file\n" + path + "\n" + ex.Message, "TeamTelemetry");
                }
                return;
            }

            SimpleDebugText(DateTime.Now.ToString() + ": Settings saved to " + path);
            if (!defaultFile)
            {
                MessageBox.Show("Settings saved to\n" + path, "TeamTelemetry");
            }
        }

        /// <summary>
        /// Sets the entry "id;name" in an id table file (the own session ids, the career season
        /// ids), creating its folder when needed; returns the name as the table holds it.
        /// </summary>
        public static string WriteIdTableEntry(string path, string id, string name)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string[] lines = File.Exists(path) ? File.ReadAllLines(path, System.Text.Encoding.Default) : Array.Empty<string>();
            File.WriteAllLines(path, OptionValues.SetSeasonIdLine(lines, id, name), System.Text.Encoding.Default);
            return name.Replace(';', ',');
        }
    }
}
