/*
 * Turns four recorded suspension-travel arrays (FL, FR, RL, RR) into velocity histograms and shows
 * them. Each corner runs the same steps: it takes the difference between neighbouring samples as a
 * velocity, writes it back into the matching mR_susVel array, and counts it into one of ten
 * velocity bins. From the two bins next to zero it sets the Rebound and Bump percentage labels,
 * then adds a ColumnSeries of the counts to that corner's series collection. The travel arrays and
 * laengeMessung1 are shared window state and must be filled before updateDiagram runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Rebuilds all four histograms in one pass and returns nothing; its results are the filled
        /// velocity arrays, the label texts and one new ColumnSeries per corner. Every corner uses
        /// laengeMessung1 as its sample count, so all four travel arrays need at least
        /// laengeMessung1 + 1 entries and all four velocity arrays at least laengeMessung1, or the
        /// indexing throws.
        /// </summary>
        public void updateDiagram()
        {
            // update die Diagramme fr sus-velocity
            if (myHistogrammFL.Series.Count > 0) myHistogrammFL.Series.Clear();
            // The Series of each chart control is cleared only when it holds something, before the
            // new counts are worked out.
            if (myHistogrammFR.Series.Count > 0) myHistogrammFR.Series.Clear();
            if (myHistogrammRL.Series.Count > 0) myHistogrammRL.Series.Clear();
            if (myHistogrammRR.Series.Count > 0) myHistogrammRR.Series.Clear();

            // ----- FL -----
            // Zhler der Histogramm-Balkendiagramm erstellen und auf 0 zurcksetzen
            int histo100FL_1 = 0;
            int histo75FL_1 = 0;
            int histo50FL_1 = 0;
            int histo25FL_1 = 0;
            int histo0FL_1 = 0;
            int histo25FL_2 = 0;
            int histo50FL_2 = 0;
            int histo75FL_2 = 0;
            int histo100FL_2 = 0;
            int histo150FL_2 = 0;
            // These two only take copies of the bins [-25, 0) and [0, 25) after the loop and are
            // used for the percentage labels.
            int velminFL_to25 = 0;
            int velplusFL_to25 = 0;
            // die Prozentwerte berechnen
            double proc1Rebound = 0;
            double proc1Bump = 0;

            // One velocity per step between neighbouring samples, so the front-left loop runs up
            // to laengeMessung1.
            for (int i = 0; i < laengeMessung1; i++)
            {
                // Reading i + 1 is why the loop stops at laengeMessung1 - 1: the last velocity
                // uses the final travel sample, and N velocities need N + 1 travel values.
                double travelNext = mR_susFL[i + 1];
                double travel = mR_susFL[i];
                double positionNext = i + 1;
                double position = i;
                double velocity = 0;
                if (positionNext > position)
                {
                    // The position gap is always exactly 1, so the velocity is the travel change
                    // times 100; for example, travel going from 0.20 to 0.45 gives 0.25 * 100 =
                    // 25.
                    velocity = (travelNext - travel) / (positionNext - position) * 100;
                }
                else
                {
                    velocity = 0;
                }
                mR_susVelFL[i] = velocity;// DIe Änderung im Durckschnitt und einzelnen Schritten (geteilt aktuelle Distanz)
                // The chain of strict "less than" tests puts each value in the first bin it fits,
                // so a value on a boundary goes to the bin above it: -25 counts in [-25, 0), 0 in
                // [0, 25), and 25 (as in the example above) in [25, 50). Values of 100 or more all
                // go into the last bin, and those below -100 into the first.
                if (mR_susVelFL[i] < -100) histo100FL_1 = histo100FL_1 + 1;
                else if (mR_susVelFL[i] < -75) histo75FL_1 = histo75FL_1 + 1;
                else if (mR_susVelFL[i] < -50) histo50FL_1 = histo50FL_1 + 1;
                else if (mR_susVelFL[i] < -25) histo25FL_1 = histo25FL_1 + 1;
                else if (mR_susVelFL[i] < 0) histo0FL_1 = histo0FL_1 + 1;
                else if (mR_susVelFL[i] < 25) histo25FL_2 = histo25FL_2 + 1;
                else if (mR_susVelFL[i] < 50) histo50FL_2 = histo50FL_2 + 1;
                else if (mR_susVelFL[i] < 75) histo75FL_2 = histo75FL_2 + 1;
                else if (mR_susVelFL[i] < 100) histo100FL_2 = histo100FL_2 + 1;
                else histo150FL_2 = histo150FL_2 + 1;
            }
            // Rebound takes only the small negative velocities [-25, 0) and Bump only the small
            // positive ones [0, 25); the other eight bins do not affect the labels.
            velminFL_to25 = histo0FL_1;
            velplusFL_to25 = histo25FL_2;
            // Prozentwerte fr Rebound und Bump berechnen
            proc1Rebound = (double)(velminFL_to25) / (double)(laengeMessung1) * 100;
            // Each count is divided by the number of velocities, for example 50 of 200 in [-25, 0)
            // gives 25%; the "0" format rounds, so 24.6 shows as "25%". With laengeMessung1 at 0
            // the loop does not run and 0.0 / 0.0 gives NaN in double arithmetic, with no
            // exception.
            proc1Bump = (double)(velplusFL_to25) / (double)(laengeMessung1) * 100;
            lb_hist_lo_Rebound_FL.Content = proc1Rebound.ToString("0") + "%";
            // The series values put a leading 0 first and then the ten counts in order, from the
            // most negative bin to the most positive.
            lb_hist_lo_Bump_FL.Content = proc1Bump.ToString("0") + "%";

            // Das Histogramm-Diagramm erstellen FL
            SeriesCollectionHistogramFL.Add(new ColumnSeries
            {
                Title = "Suspension Velocity FL",
                Values = new ChartValues<double> { 0, histo100FL_1, histo75FL_1, histo50FL_1, histo25FL_1, histo0FL_1, histo25FL_2, histo50FL_2, histo75FL_2, histo100FL_2, histo150FL_2 },
                Fill = Brushes.CornflowerBlue
            });

            // ----- FR -----
            // Zhler der Histogramm-Balkendiagramm erstellen und auf 0 zurcksetzen
            int histo100FR_1 = 0;
            int histo75FR_1 = 0;
            int histo50FR_1 = 0;
            int histo25FR_1 = 0;
            int histo0FR_1 = 0;
            int histo25FR_2 = 0;
            int histo50FR_2 = 0;
            int histo75FR_2 = 0;
            int histo100FR_2 = 0;
            int histo150FR_2 = 0;
            int velminFR_to25 = 0;
            int velplusFR_to25 = 0;
            // die Prozentwerte berechnen
            double proc2Rebound = 0;
            double proc2Bump = 0;

            // The front-right pass repeats the front-left steps on mR_susFR with the same sample
            // count; only the arrays, labels, chart collection and fill colour differ.
            for (int i = 0; i < laengeMessung1; i++)
            {
                double travelNext = mR_susFR[i + 1];
                double travel = mR_susFR[i];
                double positionNext = i + 1;
                double position = i;
                double velocity = 0;
                // Like in the FL pass, the gap here is always 1, so the FR velocity is also 100
                // times the step-to-step travel change.
                if (positionNext > position)
                {
                    velocity = (travelNext - travel) / (positionNext - position) * 100;
                }
                else
                {
                    velocity = 0;
                }
                // Writing into mR_susVelFR replaces any velocities left from an earlier call,
                // index by index up to laengeMessung1 - 1.
                mR_susVelFR[i] = velocity;
                if (mR_susVelFR[i] < -100) histo100FR_1 = histo100FR_1 + 1;
                else if (mR_susVelFR[i] < -75) histo75FR_1 = histo75FR_1 + 1;
                else if (mR_susVelFR[i] < -50) histo50FR_1 = histo50FR_1 + 1;
                else if (mR_susVelFR[i] < -25) histo25FR_1 = histo25FR_1 + 1;
                else if (mR_susVelFR[i] < 0) histo0FR_1 = histo0FR_1 + 1;
                else if (mR_susVelFR[i] < 25) histo25FR_2 = histo25FR_2 + 1;
                else if (mR_susVelFR[i] < 50) histo50FR_2 = histo50FR_2 + 1;
                else if (mR_susVelFR[i] < 75) histo75FR_2 = histo75FR_2 + 1;
                else if (mR_susVelFR[i] < 100) histo100FR_2 = histo100FR_2 + 1;
                else histo150FR_2 = histo150FR_2 + 1;
            }
            velminFR_to25 = histo0FR_1;
            velplusFR_to25 = histo25FR_2;
            // Prozentwerte fr Rebound und Bump berechnen
            proc2Rebound = (double)(velminFR_to25) / (double)(laengeMessung1) * 100;
            proc2Bump = (double)(velplusFR_to25) / (double)(laengeMessung1) * 100;
            // The FR labels get the same rounded percentage texts, built from the FR bins [-25, 0)
            // and [0, 25).
            lb_hist_lo_Rebound_FR.Content = proc2Rebound.ToString("0") + "%";
            // A second call adds a further series to SeriesCollectionHistogramFR; this method does
            // not clear that collection itself.
            lb_hist_lo_Bump_FR.Content = proc2Bump.ToString("0") + "%";

            // Das Histogramm-Diagramm erstellen FR
            SeriesCollectionHistogramFR.Add(new ColumnSeries
            {
                Title = "Suspension Velocity FR",
                Values = new ChartValues<double> { 0, histo100FR_1, histo75FR_1, histo50FR_1, histo25FR_1, histo0FR_1, histo25FR_2, histo50FR_2, histo75FR_2, histo100FR_2, histo150FR_2 },
                Fill = Brushes.LightBlue
            });

            // ----- RL -----
            // Zhler der Histogramm-Balkendiagramm erstellen und auf 0 zurcksetzen
            int histo100RL_1 = 0;
            int histo75RL_1 = 0;
            int histo50RL_1 = 0;
            int histo25RL_1 = 0;
            int histo0RL_1 = 0;
            int histo25RL_2 = 0;
            int histo50RL_2 = 0;
            int histo75RL_2 = 0;
            int histo100RL_2 = 0;
            int histo150RL_2 = 0;
            int velminRL_to25 = 0;
            int velplusRL_to25 = 0;
            // die Prozentwerte berechnen
            double proc3Rebound = 0;
            double proc3Bump = 0;

            // The rear-left pass reads mR_susRL and writes mR_susVelRL, with the same bin limits
            // and the same laengeMessung1 as the front wheels.
            for (int i = 0; i < laengeMessung1; i++)
            {
                double travelNext = mR_susRL[i + 1];
                double travel = mR_susRL[i];
                double positionNext = i + 1;
                double position = i;
                double velocity = 0;
                if (positionNext > position)
                {
                    velocity = (travelNext - travel) / (positionNext - position) * 100;
                }
                else
                {
                    velocity = 0;
                }
                // The RL velocities are kept in mR_susVelRL, which other code can read after this
                // method returns.
                mR_susVelRL[i] = velocity;
                if (mR_susVelRL[i] < -100) histo100RL_1 = histo100RL_1 + 1;
                else if (mR_susVelRL[i] < -75) histo75RL_1 = histo75RL_1 + 1;
                else if (mR_susVelRL[i] < -50) histo50RL_1 = histo50RL_1 + 1;
                else if (mR_susVelRL[i] < -25) histo25RL_1 = histo25RL_1 + 1;
                else if (mR_susVelRL[i] < 0) histo0RL_1 = histo0RL_1 + 1;
                else if (mR_susVelRL[i] < 25) histo25RL_2 = histo25RL_2 + 1;
                else if (mR_susVelRL[i] < 50) histo50RL_2 = histo50RL_2 + 1;
                else if (mR_susVelRL[i] < 75) histo75RL_2 = histo75RL_2 + 1;
                else if (mR_susVelRL[i] < 100) histo100RL_2 = histo100RL_2 + 1;
                else histo150RL_2 = histo150RL_2 + 1;
            }
            velminRL_to25 = histo0RL_1;
            velplusRL_to25 = histo25RL_2;
            // Prozentwerte fr Rebound und Bump berechnen
            proc3Rebound = (double)(velminRL_to25) / (double)(laengeMessung1) * 100;
            proc3Bump = (double)(velplusRL_to25) / (double)(laengeMessung1) * 100;
            // The RL percentages are rounded to whole numbers and given a percent sign before they
            // go into the labels.
            lb_hist_lo_Rebound_RL.Content = proc3Rebound.ToString("0") + "%";
            // This shows the Bump share for the rear left, from the bin [0, 25).
            lb_hist_lo_Bump_RL.Content = proc3Bump.ToString("0") + "%";

            // Das Histogramm-Diagramm erstellen RL
            SeriesCollectionHistogramRL.Add(new ColumnSeries
            {
                Title = "Suspension Velocity RL",
                Values = new ChartValues<double> { 0, histo100RL_1, histo75RL_1, histo50RL_1, histo25RL_1, histo0RL_1, histo25RL_2, histo50RL_2, histo75RL_2, histo100RL_2, histo150RL_2 },
                Fill = Brushes.Green
            });

            // ----- RR -----
            // Zhler der Histogramm-Balkendiagramm erstellen und auf 0 zurcksetzen
            int histo100RR_1 = 0;
            int histo75RR_1 = 0;
            int histo50RR_1 = 0;
            int histo25RR_1 = 0;
            int histo0RR_1 = 0;
            int histo25RR_2 = 0;
            int histo50RR_2 = 0;
            int histo75RR_2 = 0;
            int histo100RR_2 = 0;
            int histo150RR_2 = 0;
            int velminRR_to25 = 0;
            int velplusRR_to25 = 0;
            // die Prozentwerte berechnen
            double proc4Rebound = 0;
            double proc4Bump = 0;

            // The rear-right pass is the last of the four and reads mR_susRR, so that array must
            // also hold laengeMessung1 + 1 samples.
            for (int i = 0; i < laengeMessung1; i++)
            {
                double travelNext = mR_susRR[i + 1];
                double travel = mR_susRR[i];
                double positionNext = i + 1;
                double position = i;
                double velocity = 0;
                if (positionNext > position)
                {
                    velocity = (travelNext - travel) / (positionNext - position) * 100;
                }
                else
                {
                    velocity = 0;
                }
                // The RR velocity is stored first, and the bin tests below read it back from the
                // array.
                mR_susVelRR[i] = velocity;
                if (mR_susVelRR[i] < -100) histo100RR_1 = histo100RR_1 + 1;
                else if (mR_susVelRR[i] < -75) histo75RR_1 = histo75RR_1 + 1;
                else if (mR_susVelRR[i] < -50) histo50RR_1 = histo50RR_1 + 1;
                else if (mR_susVelRR[i] < -25) histo25RR_1 = histo25RR_1 + 1;
                else if (mR_susVelRR[i] < 0) histo0RR_1 = histo0RR_1 + 1;
                else if (mR_susVelRR[i] < 25) histo25RR_2 = histo25RR_2 + 1;
                else if (mR_susVelRR[i] < 50) histo50RR_2 = histo50RR_2 + 1;
                else if (mR_susVelRR[i] < 75) histo75RR_2 = histo75RR_2 + 1;
                else if (mR_susVelRR[i] < 100) histo100RR_2 = histo100RR_2 + 1;
                else histo150RR_2 = histo150RR_2 + 1;
            }
            velminRR_to25 = histo0RR_1;
            velplusRR_to25 = histo25RR_2;
            // Prozentwerte fr Rebound und Bump berechnen
            proc4Rebound = (double)(velminRR_to25) / (double)(laengeMessung1) * 100;
            proc4Bump = (double)(velplusRR_to25) / (double)(laengeMessung1) * 100;
            // The RR labels follow the same rule: rebound from [-25, 0) and bump from [0, 25),
            // each as a share of laengeMessung1.
            lb_hist_lo_Rebound_RR.Content = proc4Rebound.ToString("0") + "%";
            // The RR series that follows uses the same eleven-value layout as the other corners,
            // so the bins line up across all four charts; only the fill colour marks the corner.
            lb_hist_lo_Bump_RR.Content = proc4Bump.ToString("0") + "%";

            // Das Histogramm-Diagramm erstellen RR
            SeriesCollectionHistogramRR.Add(new ColumnSeries
            {
                Title = "Suspension Velocity RR",
                Values = new ChartValues<double> { 0, histo100RR_1, histo75RR_1, histo50RR_1, histo25RR_1, histo0RR_1, histo25RR_2, histo50RR_2, histo75RR_2, histo100RR_2, histo150RR_2 },
                Fill = Brushes.LightGreen
            });
        }
    }
}
