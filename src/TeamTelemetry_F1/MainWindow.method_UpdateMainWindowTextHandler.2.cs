/*
 * Declares the main window as implementing IComponentConnector and routes the text-update
 * handler's index to TranslationM.
 */
using ClosedXML.Excel;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.Statistics;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuestPDF.Helpers;
using SkiaSharp;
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
using System.Windows.Media.Effects;

#nullable disable
namespace TeamTelemetry_F1;

public partial class MainWindow : Window, IComponentConnector
{
  /// <summary>
  /// An expression-bodied forwarder that drops the sender and passes idx straight to TranslationM.
  /// </summary>
  private void UpdateMainWindowTextHandler(object sender, int idx) => this.TranslationM(idx);
}
