/*
 * Fills the strategy tab of a separate window with weather, session, speed, lap and tyre details,
 * using state shared across the partial MainWindow class. That state includes the forecast sample
 * array, the session start indices weatherArraySession2 to weatherArraySession6, the race indices
 * and weatherRaceTime values, and the language tables indexed as [entry, pLanguage]. The single
 * method works top to bottom. It draws the near-term forecast row, hides the trailing slots with
 * no data, then builds four per-session groups and a race group with multi-line tooltips. It then
 * refreshes the radio list and the tyre panel, and finally writes the info labels, whose content
 * depends on the session type.
 */
using System.Windows.Controls;
using System.Windows.Media;
using MahApps.Metro.IconPacks;

namespace TeamTelemetry_F1;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public partial class MainWindow
{
    /// <summary>
    /// Both out parameters double as scratch variables. On return, tempToolTip holds the race
    /// forecast text (the same text stored in weatherForecaseRace) and arrayElement holds
    /// weatherRaceIndex8. Both are assigned on every path, which C# requires for out parameters.
    /// tempPlayerIndex selects the player's car in the per-car arrays and is passed on to the tyre
    /// panel.
    /// </summary>
    private void TabWindowStatus(int tempPlayerIndex, out string tempToolTip, out int arrayElement)
    {
        // The group header is the strategy caption followed by an accuracy word in brackets. An
        // m_forecastAccuracy of 0 picks weather table entry 7, and any other value picks entry 8.
        string weatherHeader = langOptionsTabWindowRaceStrategy[0, pLanguage] + " (";
        if (m_forecastAccuracy == 0)
        {
            weatherHeader = weatherHeader + langOptionsGeneralmWeather[7, pLanguage] + ")";
        }
        else
        {
            weatherHeader = weatherHeader + langOptionsGeneralmWeather[8, pLanguage] + ")";
        }
        windowTab.gb_WeatherInfo.Header = weatherHeader;

        // Only slots 1 to 7 get a time label, and slot 0 has none. Each label is the sample's
        // m_timeOffset followed by unit text 1; an offset of 15 gives "15 " plus that unit word.
        windowTab.lb_WeatherTime1.Content = m_weatherForecastSample[1].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime2.Content = m_weatherForecastSample[2].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime3.Content = m_weatherForecastSample[3].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime4.Content = m_weatherForecastSample[4].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime5.Content = m_weatherForecastSample[5].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime6.Content = m_weatherForecastSample[6].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];
        windowTab.lb_WeatherTime7.Content = m_weatherForecastSample[7].m_timeOffset.ToString() + " " + langOptionsGameUnits[1, pLanguage];

        // Slots 3 to 7 are set back to white on every call so that a slot hidden on an earlier
        // call becomes visible again once its data arrives. The hiding checks below run afterwards
        // and may turn some of them transparent again. Slots 0 to 2 are never hidden here, so
        // their foreground is left alone.
        windowTab.iconWeather0.Kind = weatherSelect(m_weatherForecastSample[0].m_weather);
        windowTab.iconWeather1.Kind = weatherSelect(m_weatherForecastSample[1].m_weather);
        windowTab.iconWeather2.Kind = weatherSelect(m_weatherForecastSample[2].m_weather);
        windowTab.iconWeather3.Kind = weatherSelect(m_weatherForecastSample[3].m_weather);
        windowTab.iconWeather4.Kind = weatherSelect(m_weatherForecastSample[4].m_weather);
        windowTab.iconWeather5.Kind = weatherSelect(m_weatherForecastSample[5].m_weather);
        windowTab.iconWeather6.Kind = weatherSelect(m_weatherForecastSample[6].m_weather);
        windowTab.iconWeather7.Kind = weatherSelect(m_weatherForecastSample[7].m_weather);
        windowTab.iconWeather7.Foreground = Brushes.White;
        windowTab.iconWeather6.Foreground = Brushes.White;
        windowTab.iconWeather5.Foreground = Brushes.White;
        windowTab.iconWeather4.Foreground = Brushes.White;
        windowTab.iconWeather3.Foreground = Brushes.White;

        // Each slot shows its sample's rain percentage with a trailing "%".
        windowTab.lb_WeatherAcc0.Content = m_weatherForecastSample[0].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc1.Content = m_weatherForecastSample[1].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc2.Content = m_weatherForecastSample[2].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc3.Content = m_weatherForecastSample[3].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc4.Content = m_weatherForecastSample[4].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc5.Content = m_weatherForecastSample[5].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc6.Content = m_weatherForecastSample[6].m_rainPercentage.ToString() + "%";
        windowTab.lb_WeatherAcc7.Content = m_weatherForecastSample[7].m_rainPercentage.ToString() + "%";

        // Slot 0 takes the live m_trackTemperature and m_airTemperature rather than sample 0's
        // values. Every temperature goes through TempVal with the pTemp unit setting.
        windowTab.lb_temp0.Content = "T:" + TempVal(m_trackTemperature, pTemp) + " A:" + TempVal(m_airTemperature, pTemp);
        windowTab.lb_temp1.Content = "T:" + TempVal(m_weatherForecastSample[1].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[1].m_airTemperature, pTemp);
        windowTab.lb_temp2.Content = "T:" + TempVal(m_weatherForecastSample[2].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[2].m_airTemperature, pTemp);
        windowTab.lb_temp3.Content = "T:" + TempVal(m_weatherForecastSample[3].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[3].m_airTemperature, pTemp);
        windowTab.lb_temp4.Content = "T:" + TempVal(m_weatherForecastSample[4].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[4].m_airTemperature, pTemp);
        windowTab.lb_temp5.Content = "T:" + TempVal(m_weatherForecastSample[5].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[5].m_airTemperature, pTemp);
        windowTab.lb_temp6.Content = "T:" + TempVal(m_weatherForecastSample[6].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[6].m_airTemperature, pTemp);
        windowTab.lb_temp7.Content = "T:" + TempVal(m_weatherForecastSample[7].m_trackTemperature, pTemp) + " A:" + TempVal(m_weatherForecastSample[7].m_airTemperature, pTemp);

        // Each trailing slot is cleared when any of three tests holds: too few samples, a zero
        // time offset, or weatherArraySession2 lower than the slot number. For example,
        // weatherArraySession2 = 4 hides slots 5, 6 and 7 (4 < 5, 4 < 6, 4 < 7) but keeps slot 4.
        // Labels are emptied and the icon is made transparent rather than removed, so the layout
        // keeps its place.
        if (m_numWeatherForecastSamples < 7 || m_weatherForecastSample[7].m_timeOffset == 0 || weatherArraySession2 < 7)
        {
            windowTab.lb_WeatherTime7.Content = "";
            windowTab.lb_temp7.Content = "";
            windowTab.iconWeather7.Foreground = Brushes.Transparent;
            windowTab.lb_WeatherAcc7.Content = "";
        }
        // Same check for slot 6, using the limit 6.
        if (m_numWeatherForecastSamples < 6 || m_weatherForecastSample[6].m_timeOffset == 0 || weatherArraySession2 < 6)
        {
            windowTab.lb_WeatherTime6.Content = "";
            windowTab.lb_temp6.Content = "";
            windowTab.iconWeather6.Foreground = Brushes.Transparent;
            windowTab.lb_WeatherAcc6.Content = "";
        }
        // Same check for slot 5, using the limit 5.
        if (m_numWeatherForecastSamples < 5 || m_weatherForecastSample[5].m_timeOffset == 0 || weatherArraySession2 < 5)
        {
            windowTab.lb_WeatherTime5.Content = "";
            windowTab.lb_temp5.Content = "";
            windowTab.iconWeather5.Foreground = Brushes.Transparent;
            windowTab.lb_WeatherAcc5.Content = "";
        }
        // Same check for slot 4, using the limit 4.
        if (m_numWeatherForecastSamples < 4 || m_weatherForecastSample[4].m_timeOffset == 0 || weatherArraySession2 < 4)
        {
            windowTab.lb_WeatherTime4.Content = "";
            windowTab.lb_temp4.Content = "";
            windowTab.iconWeather4.Foreground = Brushes.Transparent;
            windowTab.lb_WeatherAcc4.Content = "";
        }
        // For slot 3, the sample-count test uses <= 3, while the session test keeps the < 3 form
        // of the other slots.
        if (m_numWeatherForecastSamples <= 3 || m_weatherForecastSample[3].m_timeOffset == 0 || weatherArraySession2 < 3)
        {
            windowTab.lb_WeatherTime3.Content = "";
            windowTab.lb_temp3.Content = "";
            windowTab.iconWeather3.Foreground = Brushes.Transparent;
            windowTab.lb_WeatherAcc3.Content = "";
        }

        // This is the first session group. It is shown only when weatherArraySession2 is positive,
        // differs from the sample count, and points at a sample whose m_sessionType is below 10.
        // m_sessionType indexes the name tables mSession3 and mSession2, so the name comes from
        // the sprint table when sprintRace is set and from the other table otherwise.
        if (weatherArraySession2 > 0 && weatherArraySession2 != m_numWeatherForecastSamples && m_weatherForecastSample[weatherArraySession2].m_sessionType < 10)
        {
            if (sprintRace)
            {
                windowTab.lb_WeatherSession.Content = mSession3[m_weatherForecastSample[weatherArraySession2].m_sessionType];
            }
            else
            {
                windowTab.lb_WeatherSession.Content = mSession2[m_weatherForecastSample[weatherArraySession2].m_sessionType];
            }
            // The three icons show the sample at the session start and the two after it. This
            // reads indices weatherArraySession2 + 1 and + 2 whatever the sample count is.
            windowTab.iconWeather8.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2].m_weather);
            windowTab.iconWeather9.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2 + 1].m_weather);
            windowTab.iconWeather10.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2 + 2].m_weather);
            windowTab.iconWeather8.Foreground = Brushes.White;
            windowTab.iconWeather9.Foreground = Brushes.White;
            windowTab.iconWeather10.Foreground = Brushes.White;
            // The tooltip starts with the same session name as the label, and one line is added
            // per sample below.
            if (sprintRace)
            {
                tempToolTip = mSession3[m_weatherForecastSample[weatherArraySession2].m_sessionType];
            }
            else
            {
                tempToolTip = mSession2[m_weatherForecastSample[weatherArraySession2].m_sessionType];
            }
            // The loop covers samples from weatherArraySession2 up to, but not including,
            // weatherArraySession3. With weatherArraySession2 = 4 and weatherArraySession3 = 7, it
            // adds lines for samples 4, 5 and 6. When weatherArraySession3 is not larger, the loop
            // runs zero times and the tooltip is just the session name.
            for (int x = 0; x < weatherArraySession3 - weatherArraySession2; x++)
            {
                arrayElement = weatherArraySession2 + x;
                // Each line reads "offset min : weather | Rain: n% | Air: t | Track: t". The
                // weather word comes from the weather table indexed by the sample's m_weather
                // code.
                tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
            }
            windowTab.lb_WeatherSession.ToolTip = tempToolTip;
        }
        else
        {
            // The hidden state empties both the text and the tooltip and makes the icons
            // transparent. Their Kind is left unchanged, so the icons are invisible but still set.
            windowTab.lb_WeatherSession.Content = "";
            windowTab.lb_WeatherSession.ToolTip = "";
            windowTab.iconWeather8.Foreground = Brushes.Transparent;
            windowTab.iconWeather9.Foreground = Brushes.Transparent;
            windowTab.iconWeather10.Foreground = Brushes.Transparent;
        }


        // The second session group follows the same pattern, starting at weatherArraySession3. Its
        // test has no comparison against the sample count, only a positive index and a session
        // type below 10.
        if (weatherArraySession3 > 0 && m_weatherForecastSample[weatherArraySession3].m_sessionType < 10)
        {
            if (sprintRace)
            {
                windowTab.lb_WeatherSession2.Content = mSession3[m_weatherForecastSample[weatherArraySession3].m_sessionType];
            }
            else
            {
                windowTab.lb_WeatherSession2.Content = mSession2[m_weatherForecastSample[weatherArraySession3].m_sessionType];
            }
            windowTab.iconWeather11.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3].m_weather);
            windowTab.iconWeather12.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3 + 1].m_weather);
            windowTab.iconWeather13.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3 + 2].m_weather);
            windowTab.iconWeather11.Foreground = Brushes.White;
            windowTab.iconWeather12.Foreground = Brushes.White;
            windowTab.iconWeather13.Foreground = Brushes.White;
            if (sprintRace)
            {
                tempToolTip = mSession3[m_weatherForecastSample[weatherArraySession3].m_sessionType];
            }
            else
            {
                tempToolTip = mSession2[m_weatherForecastSample[weatherArraySession3].m_sessionType];
            }
            // The tooltip lines for this group run from weatherArraySession3 up to, but not
            // including, weatherArraySession4.
            for (int x = 0; x < weatherArraySession4 - weatherArraySession3; x++)
            {
                arrayElement = weatherArraySession3 + x;
                tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
            }
            windowTab.lb_WeatherSession2.ToolTip = tempToolTip;
        }
        else
        {
            windowTab.lb_WeatherSession2.Content = "";
            windowTab.lb_WeatherSession2.ToolTip = "";
            windowTab.iconWeather11.Foreground = Brushes.Transparent;
            windowTab.iconWeather12.Foreground = Brushes.Transparent;
            windowTab.iconWeather13.Foreground = Brushes.Transparent;
        }


        // The third session group starts at weatherArraySession4 and uses icons 14 to 16.
        if (weatherArraySession4 > 0 && m_weatherForecastSample[weatherArraySession4].m_sessionType < 10)
        {
            if (sprintRace)
            {
                windowTab.lb_WeatherSession3.Content = mSession3[m_weatherForecastSample[weatherArraySession4].m_sessionType];
            }
            else
            {
                windowTab.lb_WeatherSession3.Content = mSession2[m_weatherForecastSample[weatherArraySession4].m_sessionType];
            }
            windowTab.iconWeather14.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4].m_weather);
            windowTab.iconWeather15.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4 + 1].m_weather);
            windowTab.iconWeather16.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4 + 2].m_weather);
            windowTab.iconWeather14.Foreground = Brushes.White;
            windowTab.iconWeather15.Foreground = Brushes.White;
            windowTab.iconWeather16.Foreground = Brushes.White;
            if (sprintRace)
            {
                tempToolTip = mSession3[m_weatherForecastSample[weatherArraySession4].m_sessionType];
            }
            else
            {
                tempToolTip = mSession2[m_weatherForecastSample[weatherArraySession4].m_sessionType];
            }
            // The tooltip lines for this group run from weatherArraySession4 up to, but not
            // including, weatherArraySession5.
            for (int x = 0; x < weatherArraySession5 - weatherArraySession4; x++)
            {
                arrayElement = weatherArraySession4 + x;
                tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
            }
            windowTab.lb_WeatherSession3.ToolTip = tempToolTip;
        }
        else
        {
            windowTab.lb_WeatherSession3.Content = "";
            windowTab.lb_WeatherSession3.ToolTip = "";
            windowTab.iconWeather14.Foreground = Brushes.Transparent;
            windowTab.iconWeather15.Foreground = Brushes.Transparent;
            windowTab.iconWeather16.Foreground = Brushes.Transparent;
        }

        // The fourth session group starts at weatherArraySession5. Its tooltip is bounded by
        // weatherArraySession6, which is read only as this upper limit.
        if (weatherArraySession5 > 0 && m_weatherForecastSample[weatherArraySession5].m_sessionType < 10)
        {
            if (sprintRace)
            {
                windowTab.lb_WeatherSession4.Content = mSession3[m_weatherForecastSample[weatherArraySession5].m_sessionType];
            }
            else
            {
                windowTab.lb_WeatherSession4.Content = mSession2[m_weatherForecastSample[weatherArraySession5].m_sessionType];
            }
            windowTab.iconWeather17.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5].m_weather);
            windowTab.iconWeather18.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5 + 1].m_weather);
            windowTab.iconWeather19.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5 + 2].m_weather);
            windowTab.iconWeather17.Foreground = Brushes.White;
            windowTab.iconWeather18.Foreground = Brushes.White;
            windowTab.iconWeather19.Foreground = Brushes.White;
            if (sprintRace)
            {
                tempToolTip = mSession3[m_weatherForecastSample[weatherArraySession5].m_sessionType];
            }
            else
            {
                tempToolTip = mSession2[m_weatherForecastSample[weatherArraySession5].m_sessionType];
            }
            // If weatherArraySession6 is 0 or below weatherArraySession5, the difference is zero
            // or negative and no sample lines are added.
            for (int x = 0; x < weatherArraySession6 - weatherArraySession5; x++)
            {
                arrayElement = weatherArraySession5 + x;
                tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
            }
            windowTab.lb_WeatherSession4.ToolTip = tempToolTip;
        }
        else
        {
            windowTab.lb_WeatherSession4.Content = "";
            windowTab.lb_WeatherSession4.ToolTip = "";
            windowTab.iconWeather17.Foreground = Brushes.Transparent;
            windowTab.iconWeather18.Foreground = Brushes.Transparent;
            windowTab.iconWeather19.Foreground = Brushes.Transparent;
        }

        // In the race row, only icons 20 to 22 are forced white; the foreground of icons 23 to 28
        // is not touched here. The icon kinds come from the precomputed weatherRaceTime0 to
        // weatherRaceTime8 values, not straight from the sample array.
        windowTab.iconWeather20.Foreground = Brushes.White;
        windowTab.iconWeather21.Foreground = Brushes.White;
        windowTab.iconWeather22.Foreground = Brushes.White;
        windowTab.iconWeather20.Kind = weatherSelect(weatherRaceTime0);
        windowTab.iconWeather21.Kind = weatherSelect(weatherRaceTime1);
        windowTab.iconWeather22.Kind = weatherSelect(weatherRaceTime2);
        windowTab.iconWeather23.Kind = weatherSelect(weatherRaceTime3);
        windowTab.iconWeather24.Kind = weatherSelect(weatherRaceTime4);
        windowTab.iconWeather25.Kind = weatherSelect(weatherRaceTime5);
        windowTab.iconWeather26.Kind = weatherSelect(weatherRaceTime6);
        windowTab.iconWeather27.Kind = weatherSelect(weatherRaceTime7);
        windowTab.iconWeather28.Kind = weatherSelect(weatherRaceTime8);

        // The race label and tooltip take their session name from the sample at weatherRaceIndex0,
        // choosing the sprint name table when sprintRace is set.
        if (sprintRace)
        {
            tempToolTip = mSession3[m_weatherForecastSample[weatherRaceIndex0].m_sessionType];
        }
        else
        {
            tempToolTip = mSession2[m_weatherForecastSample[weatherRaceIndex0].m_sessionType];
        }
        // The label shows only the session name, while the tooltip built next gets the per-sample
        // lines appended.
        windowTab.LbWeatherSessionRace.Content = tempToolTip;

        arrayElement = weatherRaceIndex0;
        // The first race sample is always added. Each later index is added only when its time
        // offset is above zero, so zero-offset entries drop out of the list. For example, if only
        // weatherRaceIndex1 and weatherRaceIndex2 have positive offsets, the tooltip has three
        // sample lines.
        tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        arrayElement = weatherRaceIndex1;
        // Same offset-above-zero test for weatherRaceIndex1.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex2;
        // Same offset-above-zero test for weatherRaceIndex2.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex3;
        // Same offset-above-zero test for weatherRaceIndex3.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex4;
        // Same offset-above-zero test for weatherRaceIndex4.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex5;
        // Same offset-above-zero test for weatherRaceIndex5.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex6;
        // Same offset-above-zero test for weatherRaceIndex6.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex7;
        // Same offset-above-zero test for weatherRaceIndex7.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        arrayElement = weatherRaceIndex8;
        // Same offset-above-zero test for weatherRaceIndex8, which is also the value arrayElement
        // keeps on return.
        if (m_weatherForecastSample[arrayElement].m_timeOffset > 0)
        {
            tempToolTip = tempToolTip + "\n" + m_weatherForecastSample[arrayElement].m_timeOffset.ToString() + " min : " + langOptionsGeneralmWeather[m_weatherForecastSample[arrayElement].m_weather, pLanguage] + " | Rain: " + m_weatherForecastSample[arrayElement].m_rainPercentage.ToString() + "% | Air: " + TempVal(m_weatherForecastSample[arrayElement].m_airTemperature, pTemp) + " | Track: " + TempVal(m_weatherForecastSample[arrayElement].m_trackTemperature, pTemp);
        }
        windowTab.LbWeatherSessionRace.ToolTip = tempToolTip;
        // The finished race text is kept in the weatherForecaseRace field, so other code in the
        // class can read it without rebuilding it.
        weatherForecaseRace = tempToolTip;
        // On each call, the last radio message is selected and scrolled into view, so the newest
        // entry stays visible as the list grows.
        windowTab.lb_radioMsg.SelectedIndex = windowTab.lb_radioMsg.Items.Count - 1;
        windowTab.lb_radioMsg.ScrollIntoView(windowTab.lb_radioMsg.SelectedItem);

        // The tyre panel is refreshed by the window's own method for the same player index.
        windowTab.UpdateTabTyre(tempPlayerIndex);

        // A topSpeed of 0 means no speed has been recorded, and the label then shows only its
        // caption.
        if (topSpeed != 0)
        {
            // When pSpeed is 1, the raw value is shown with unit text 0. Otherwise, the value is
            // multiplied by mph_factor and shown with unit text 3. Both are formatted with no
            // decimals, and the holder's name comes from driverName indexed by topSpeedDriverId.
            if (pSpeed == 1)
            {
                windowTab.lb_Tab0Info2.Content = langOptionsTabWindowRaceStrategy[5, pLanguage] + ": " + topSpeed.ToString("0") + " " + langOptionsGameUnits[0, pLanguage] + "  " + driverName[topSpeedDriverId];
            }
            else
            {
                windowTab.lb_Tab0Info2.Content = langOptionsTabWindowRaceStrategy[5, pLanguage] + ": " + (mph_factor * topSpeed).ToString("0") + " " + langOptionsGameUnits[3, pLanguage] + "  " + driverName[topSpeedDriverId];
            }
        }
        else
        {
            windowTab.lb_Tab0Info2.Content = langOptionsTabWindowRaceStrategy[5, pLanguage] + ": ";
        }

        // driverId here is the driver of the best-lap holder, used to index temp_bestLap. The
        // displayed name is looked up separately through m_bestLap_DriverID.
        int driverId = m_DriverId[m_bestLap_DriverIndex];
        // The best lap is shown only when both the rival's and the player's cars report a current
        // lap above 0 and the stored time lies strictly between 0 and 999. Otherwise, only the
        // caption is shown.
        if (m_car_data2[rivalPlayerIndex].m_currentLapNum > 0 && m_car_data2[tempPlayerIndex].m_currentLapNum > 0 && temp_bestLap[driverId] > 0 && temp_bestLap[driverId] < 999)
        {
            windowTab.lb_Tab0Info3.Content = langOptionsTabWindowRaceStrategy[6, pLanguage] + ": " + timeFormat(temp_bestLap[driverId]) + "  " + driverName[m_bestLap_DriverID];
        }
        else
        {
            windowTab.lb_Tab0Info3.Content = langOptionsTabWindowRaceStrategy[6, pLanguage] + ": ";
        }


        // This line combines the current weather word, sample 0's rain percentage and the text
        // returned by RainForeCast.
        windowTab.lb_Tab0Info4.Content = langOptionsTabWindowRaceStrategy[7, pLanguage] + ": " + langOptionsGeneralmWeather[m_weather, pLanguage] + " (" + m_weatherForecastSample[0].m_rainPercentage.ToString() + " %) - " + RainForeCast();

        // From here on, driverId is the player's driver id. It is used as the index into the
        // per-driver sector arrays and abbreviations.
        driverId = m_DriverId[tempPlayerIndex];
        // The session flags are tested in order, so the race branch wins if several flags are set.
        // Race sessions show air and track temperatures, the pit window from the ideal lap to the
        // latest lap, and the rejoin position. They also blank the last two labels that the other
        // branches use.
        if (m_sessionTypeR)
        {
            windowTab.lb_Tab0Info5.Content = langOptionsTabWindowRaceStrategy[8, pLanguage] + ": " + TempVal(m_airTemperature, pTemp);
            windowTab.lb_Tab0Info6.Content = langOptionsTabWindowRaceStrategy[9, pLanguage] + ": " + TempVal(m_trackTemperature, pTemp);
            windowTab.lb_Tab0Info7.Content = langOptionsTabWindowRaceStrategy[10, pLanguage] + ": " + m_pitStopWindowIdealLap.ToString() + " - " + m_pitStopWindowLatestLap.ToString() + " " + langOptionsTabWindowRaceStrategy[13, pLanguage] + ": " + m_pitStopRejoinPosition.ToString();
            windowTab.lb_Tab0Info8.Content = "";
            windowTab.lb_Tab0Info9.Content = "";
        }
        else if (m_sessionTypeQ)
        {
            windowTab.lb_Tab0Info5.Content = langOptionsTabWindowRaceStrategy[8, pLanguage] + ": " + TempVal(m_airTemperature, pTemp);
            windowTab.lb_Tab0Info6.Content = langOptionsTabWindowRaceStrategy[9, pLanguage] + ": " + TempVal(m_trackTemperature, pTemp);
            // Qualifying shows the player's best time in each sector next to its gap to the
            // overall best sector. For example, a best S1 of 30.250 against an overall best of
            // 30.100 passes 0.150 to timeFormatDelta.
            windowTab.lb_Tab0Info7.Content = driverAbr[driverId] + " best S1: " + timeFormatS(temp_bestS1R[driverId]) + "  " + timeFormatDelta(temp_bestS1R[driverId] - temp_verybestS1R);
            windowTab.lb_Tab0Info8.Content = driverAbr[driverId] + " best S2: " + timeFormatS(temp_bestS2R[driverId]) + "  " + timeFormatDelta(temp_bestS2R[driverId] - temp_verybestS2R);
            windowTab.lb_Tab0Info9.Content = driverAbr[driverId] + " best S3: " + timeFormatS(temp_bestS3R[driverId]) + "  " + timeFormatDelta(temp_bestS3R[driverId] - temp_verybestS3R);
        }
        else
        {
            windowTab.lb_Tab0Info5.Content = langOptionsTabWindowRaceStrategy[8, pLanguage] + ": " + TempVal(m_airTemperature, pTemp);
            windowTab.lb_Tab0Info6.Content = langOptionsTabWindowRaceStrategy[9, pLanguage] + ": " + TempVal(m_trackTemperature, pTemp);
            // All other sessions show tyre data. The visual compound's long name appears with the
            // actual compound in brackets, then that compound's temperature window from
            // mTyreCompoundThresMin to mTyreCompoundThresMax.
            windowTab.lb_Tab0Info7.Content = langOptionsTabWindowRaceStrategy[14, pLanguage] + ": " + mTyreLong[m_car_data7[tempPlayerIndex].m_tyreVisualCompound] + "  (" + mTyreCompound[m_car_data7[tempPlayerIndex].m_actualTyreCompound] + ")";
            windowTab.lb_Tab0Info8.Content = langOptionsTabWindowRaceStrategy[15, pLanguage] + ": " + TempVal(mTyreCompoundThresMin[m_car_data7[tempPlayerIndex].m_actualTyreCompound], pTemp) + " - " + TempVal(mTyreCompoundThresMax[m_car_data7[tempPlayerIndex].m_actualTyreCompound], pTemp);
            // Last-lap tyre wear is shown with two decimals and a "%" sign.
            windowTab.lb_Tab0Info9.Content = langOptionsTabWindowRaceStrategy[16, pLanguage] + ": " + m_car_data10[tempPlayerIndex].tyreWearLastLap.ToString("0.00") + "%";
        }
    }
}
