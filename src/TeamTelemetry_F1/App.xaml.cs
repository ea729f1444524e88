using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Counts the crashes in TeamTelemetry.ini (TT_Crashes) and notes them in debug.txt;
            // the exception itself is left to end the program as before.
            DispatcherUnhandledException += (s, e) =>
            {
                TeamTelemetry_F1.MainWindow.TT_Crashes++;
                TeamTelemetry_F1.MainWindow.SimpleDebugTextIgnore(System.DateTime.Now.ToString() + ": Crash: " + e.Exception);
                TeamTelemetry_F1.MainWindow.WriteIniFile();
            };
        }
    }

}
