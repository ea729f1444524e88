/*
 * Forwards the main window's text-update notification, which carries an index, to TranslationM.
 */
using System.Data.SQLite;
using System.IO.Compression;
using System.Management;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ClosedXML.Excel;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.Statistics;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
namespace TeamTelemetry_F1
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// The handler has an (object, int) signature; the sender is ignored and only idx is passed
		/// on.
		/// </summary>
		private void UpdateMainWindowTextHandler(object sender, int idx)
		{
			TranslationM(idx);
		}
	}
}
