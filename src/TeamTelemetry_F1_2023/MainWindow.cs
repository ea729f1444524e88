/*
 * Builds the end-of-session results view and saves it. It fills the finish window's header labels
 * and rebuilds one result row per finishing position. It then copies each car's per-lap data into
 * finish arrays ordered by finishing position. Finally it exports a temporary CSV to an AutoSave
 * folder, and optionally a named result CSV. It calls prepareFinishCheckBest, reads the temporary
 * CSV back through importFinish and deletes it.
 */
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using SkiaSharp;               
using SkiaSharp.Views.Desktop; 
using MahApps.Metro.IconPacks;
using LiveCharts;              
using LiveCharts.Wpf;          
using LiveCharts.Helpers;      
using System.Windows.Threading;
using System.Runtime.InteropServices;

using System.Net.Http;
using System;
using RestSharp;
using Newtonsoft;
using System.Management;
using System.Diagnostics.Eventing.Reader;
using System.CodeDom;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Media.Effects;
using System.Text.Json;
using Path = System.IO.Path;
using MySqlConnector;

using ClosedXML.Excel;
using Microsoft.VisualBasic;
using LiveCharts.Definitions.Series;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// All final* and finish_* arrays are read 1-based by finishing position, from 1 to
        /// finishNumDrivers, so index 0 is never used for drivers.
        /// </summary>
        private void prepareFinish()
        {
            string mSessionResultCat = "Classification";

            // Only the current year is used, and it is appended to the Grand Prix title.
            string mCurDate = DateTime.Now.Year.ToString();

            windowRaceTimingTable.LbMSessionTimeLeft.Content = "The Session is over.";

            WindowFinish.LbFinishTrack.Content = "FORMULA 1 " + mTrack[finish_trackId] + " GRAND PRIX " + mCurDate;
            WindowFinish.LbFinishDate.Content = "";
            // Session types below 15 are labelled with their session name plus "Classification".
            // Values of 15 and above get the race label with the lap count.
            if (finish_session_type < 15)
            {
                WindowFinish.LbFinishClassification.Content = mSession2[finish_session_type] + " " + mSessionResultCat;
            }
            else
            {
                WindowFinish.LbFinishClassification.Content = "Race Classification after " + finish_laps.ToString() + " laps";
            }

            // The top speed line is left blank unless a top speed above zero was recorded.
            if (bestTopSpeed > 0)
            {
                WindowFinish.LbFinishTopSpeed.Content = "Best Topspeed:  " + finalDriverName[finalBestTopSpeedDriverOverAll] + "  " + finalBestTopSpeedOverAll.ToString("0") + " " + langOptionsGameUnits[0, pLanguage];

            }
            else
            {
                WindowFinish.LbFinishTopSpeed.Content = "";
            }

            WindowFinish.LbFinishFastestLap.Content = "Fastest Lap:    " + finishFastLapDriver + "   " + timeFormat(finish_fastest_laptime) + "      Lap " + finish_fastest_laptimeLap.ToString();

            // Uses 1609 m per mile. For example, 5412 m gives 3.3635, which is shown as "3.364
            // miles". The metre value is shown with no decimals.
            float track_length_miles = m_trackLength / 1609f;
            WindowFinish.LbFinishTrackLength.Content = "Track length: " + m_trackLength.ToString("####") + " m" + "  (" + track_length_miles.ToString("#.###") + " miles)";

            // Clearing first keeps a repeated call from appending a second set of rows.
            if (finishListCollection.Count > 0) { finishListCollection.Clear(); }

            // Columns 10 and 11 are shown only for the race-type sessions.
            if (finish_session_type < 15)
            {
                WindowFinish.FinishList.Columns[10].Visibility = Visibility.Collapsed;
                WindowFinish.FinishList.Columns[11].Visibility = Visibility.Collapsed;
            }
            else
            {
                WindowFinish.FinishList.Columns[10].Visibility = Visibility.Visible;
                WindowFinish.FinishList.Columns[11].Visibility = Visibility.Visible;
            }


            for (int i = 1; i <= finishNumDrivers; i++)
            {
                
                String mTimeD = "";

                // For rows behind the leader in non-race sessions, the gap is the best-lap
                // difference to P1. In races, a driver with fewer laps shows the lap deficit:
                // leader 50 and driver 48 gives "+ 2 Laps". Otherwise the gap is the total race
                // time difference.
                if (i > 1)
                {
                    if (finish_session_type < 15)
                    {
                     mTimeD = timeFormatDelta(finalBestLapTime[i] - finalBestLapTime[1]); 
                    }
                    else if (finalDriverLaps[i] < finalDriverLaps[1])
                    {
                        mTimeD = "+ " + (finalDriverLaps[1] - finalDriverLaps[i]).ToString() + " Laps";
                    }
                    else
                    {
                        mTimeD = timeFormatDelta(finalTotalRaceTime[i] - finalTotalRaceTime[1]);
                    }
                }
                else
                {
                    // The leader's row shows its own total race time instead of a gap.
                    mTimeD = timeFormatFinish(finalTotalRaceTime[1]);
                }

                // When m_sessionTypePQ is set, this replaces the leader's total time with its best
                // lap time.
                if (i == 1 && m_sessionTypePQ == true)
                {
                    mTimeD = timeFormat(finalBestLapTime[i]);
                }

                // Stint k's tyre history gets a flag that is true when the driver made at least k
                // pit stops. With 2 stops, histories 1 and 2 are flagged true and 3 to 8 false.
                finishListCollection.Add(new FinalClass
                {
                    DriverPos = i,
                    DriverName = finalDriverName[i],
                    DriverTeam = mTeam[finalDriverTeam[i], 0],
                    DriverGap = mTimeD,
                    DriverNation = mFlag[m_driverNation[finalDriverId[i]]],
                    DriverPoints = finalNumPoints[i],
                    DriverRaceNumber = finalDriverRaceNumber[i],
                    DriverBestLapTime = timeFormat(finalBestLapTime[i]),
                    DriverPenaltyTime = finalPenaltyTime[i],
                    DriverNumPenalty = finalNumPenalty[i],
                    DriverNumPitStops = finalNumPitstops[i],
                    DriverGridPos = finalDriverGridPos[i],
                    DriverTyres1 = mTyreImg[finish_tyres1Typ[i]],
                    DriverTyresHist1 = prepareFinishTyreHist(finish_tyresHist1[i], finalNumPitstops[i] > 0),
                    DriverTyres2 = mTyreImg[finish_tyres2Typ[i]],
                    DriverTyresHist2 = prepareFinishTyreHist(finish_tyresHist2[i], finalNumPitstops[i] > 1),
                    DriverTyres3 = mTyreImg[finish_tyres3Typ[i]],
                    DriverTyresHist3 = prepareFinishTyreHist(finish_tyresHist3[i], finalNumPitstops[i] > 2),
                    DriverTyres4 = mTyreImg[finish_tyres4Typ[i]],
                    DriverTyresHist4 = prepareFinishTyreHist(finish_tyresHist4[i], finalNumPitstops[i] > 3),
                    DriverTyres5 = mTyreImg[finish_tyres5Typ[i]],
                    DriverTyresHist5 = prepareFinishTyreHist(finish_tyresHist5[i], finalNumPitstops[i] > 4),
                    DriverTyres6 = mTyreImg[finish_tyres6Typ[i]],
                    DriverTyresHist6 = prepareFinishTyreHist(finish_tyresHist6[i], finalNumPitstops[i] > 5),
                    DriverTyres7 = mTyreImg[finish_tyres7Typ[i]],
                    DriverTyresHist7 = prepareFinishTyreHist(finish_tyresHist7[i], finalNumPitstops[i] > 6),
                    DriverTyres8 = mTyreImg[finish_tyres8Typ[i]],
                    DriverTyresHist8 = prepareFinishTyreHist(finish_tyresHist8[i], finalNumPitstops[i] > 7),
                    DriverStatus = finalDriverResult[i]
                });

                // These are set only inside the loop. With zero drivers, showFinish keeps its
                // previous value, and that value gates the named save below.
                WindowFinish.FinishList.ItemsSource = finishListCollection;
                showFinish = true;
            }

            // Row j of the finish arrays takes its data from car index m_Platz_finish[j]. This
            // turns data indexed by car into data indexed by finishing position, for every lap up
            // to finishMaxLaps.
            for (int i = 1; i <= finishMaxLaps; i++)
            {
                for (int j = 1; j <= finishNumDrivers; j++)
                {
                    int jj = m_Platz_finish[j];

                    finishDataS1[j, i] = data_s1[jj, i];
                    finishDataS2[j, i] = data_s2[jj, i];
                    finishDataS3[j, i] = data_s3[jj, i];
                    finishDataLapTime[j, i] = data_lapTime[jj, i];
                    // Pit stop times are rounded to two decimals.
                    finishDataStopsTime[j, i] = Math.Round(data_pitStop[jj, i], 2);
                    finishDataInvalidLap[j, i] = data_invalid[jj, i];
                    finishDataCoasting[j, i] = data_coasting[jj, i];
                    finishDataFullLoad[j, i] = data_fullLoad[jj, i];
                    finishDataKPIsteer[j, i] = data_KPIsteer[jj, i];
                    finishERSDeployed[j, i] = data_ersDeployed[jj, i];
                    finishDataTopSpeed[j, i] = data_topSpeed[jj, i];
                    finishDataFuel[j, i] = data_fuel[jj, i];
                    // On the final lap of a race session, ERS deployed is replaced by the car's
                    // previous-lap value. Stored ERS energy is filled only here, from the live car
                    // data.
                    if (i == finishMaxLaps)
                    {
                        if (m_sessionTypeR == true)
                        {
                            finishERSDeployed[j, i] = m_car_data7[jj].m_ersDeployedThisLap_old;
                            finishERSStored[j, i] = m_car_data7[jj].m_ersStoreEnergy;
                        }
                    }
                }
            }

            //Save Results

            string autoSavePath = pathResultString + "\\" + "AutoSave";
            // The name uses yyyyMMdd and HHmm, so two calls in the same minute produce the same
            // temporary file name.
            string dd = DateTime.Now.ToString("yyyyMMdd");
            string hh = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
            String tempFileName = dd + "_" + hh + "__" + "TempResult" + ".csv";
            string tempResultPath = System.IO.Path.Combine(autoSavePath, tempFileName);

            // The folder must exist before exportResults writes into it.
            if (!Directory.Exists(autoSavePath))
            {
                Directory.CreateDirectory(autoSavePath);
            }

            //Save result in Autosave
            WindowFinish.exportResults(tempResultPath);


            //Save result when auto save is enabled

            if (pAutoSaveResult)
            {
                // A named save requires laps above zero, at least one built row and prepFinish
                // set. prepFinish is cleared below, so a later call saves again only if prepFinish
                // is set true elsewhere.
                if (m_totalLaps > 0 && showFinish == true && prepFinish == true)
                {
                    if (!Directory.Exists(pathResultString))
                    {
                        Directory.CreateDirectory(pathResultString);
                    }

                    // The timestamp is taken again, so it can fall in a later minute than the
                    // temporary file's name.
                    dd = DateTime.Now.ToString("yyyyMMdd");
                    hh = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
                    // The name adds the finish lap count, the session label and the track label to
                    // the timestamp. The file is written into autoSavePath.
                    string fileName = dd + "_" + hh + "__" + "Result" + "_" + finish_laps

                        + "_" + mSession4[m_sessionType] + "_" + mTrack[m_trackId] + ".csv";
                    string resultPath = System.IO.Path.Combine(autoSavePath, fileName);

                    WindowFinish.exportResults(resultPath);

                    // The finish window keeps the last named file so that it can refer to it
                    // later.
                    WindowFinish.lastResultFileName = fileName;
                }
            }

            prepFinish = false;

            // This runs after the rows and finish arrays are filled, because it works on the
            // completed results.
            prepareFinishCheckBest();

            // importFinish reads the CSV written above. That is why it must run after the export
            // and before the delete.
            importFinish(tempResultPath);

            // Only the temporary file is removed. A named result file stays on disk.
            if (File.Exists(tempResultPath)) { File.Delete(tempResultPath); }
        }

    }
}
