using System;
using System.IO;
using System.Windows;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The debug log: lines appended to debug.txt in the user folder (MainWindow.debugfile, set by
    /// the splash screen, which also writes the file's first line).
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly object s_debugFileLock = new();

        /// <summary>
        /// Appends one line to debug.txt while debug information is switched on (pDebugInfo, which
        /// the splash screen switches on at start). The callers put the time stamp into the text.
        /// </summary>
        public static void SimpleDebugText(string text)
        {
            if (!pDebugInfo)
            {
                return;
            }

            AppendDebugLine(text);
        }

        /// <summary>
        /// Appends one line to debug.txt whether debug information is switched on or not.
        /// </summary>
        public static void SimpleDebugTextIgnore(string text)
        {
            AppendDebugLine(text);
        }

        /// <summary>
        /// Detailed telemetry trace (e.g. every sector time): written only with the advanced debug
        /// option (pDebugInfoAdvance), as Log.Info does.
        /// </summary>
        public static void DebugText(string text)
        {
            if (!pDebugInfoAdvance)
            {
                return;
            }

            AppendDebugLine(text);
        }

        /// <summary>
        /// Writes one line to debugfile. The log never stops the program: without a path, or when the
        /// file cannot be written, the line is dropped.
        /// </summary>
        private static void AppendDebugLine(string text)
        {
            string path = debugfile;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            try
            {
                lock (s_debugFileLock)
                {
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    {
                        return;
                    }

                    File.AppendAllText(path, text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
