/*
 * Writes timestamped messages to the main window's debug output, but only while Enabled is false
 * and MainWindow.pDebugInfoAdvance is set.
 */
using System;
using TeamTelemetry_F1.Utilities;

namespace TeamTelemetry_F1
{
    static class Log
    {
        public static bool Enabled { get; set; }

        public static void Info(string message)
        {
            if (!Enabled)
            {
                if (MainWindow.pDebugInfoAdvance)
                    MainWindow.SimpleDebugText($"{DateTime.Now} {message}");
                return;
            }
        }
    }
}
