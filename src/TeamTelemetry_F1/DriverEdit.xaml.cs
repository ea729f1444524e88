using System;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// Edits the name, abbreviation, line colour and text colour of one driver of the final
    /// classification. MainWindow.ModuleMouseRightButtonDown opens it from a "Driver&lt;i&gt;" label,
    /// sets MainWindow.finishSelectDriver to i and loads the values from finalDriverName,
    /// finalDriverNameAbrv, driverColor and driverColorText; OK writes them back to the same slot.
    /// </summary>
    public partial class DriverEdit : Window
    {
        public DriverEdit()
        {
            InitializeComponent();
        }

        private void Click_Ok(object sender, RoutedEventArgs e)
        {
            int i = MainWindow.finishSelectDriver;
            if (i < 1 || i >= MainWindow.finalDriverName.Length)
            {
                Close();
                return;
            }

            MainWindow.finalDriverName[i] = lbFinishDriverName.Text;
            MainWindow.finalDriverNameAbrv[i] = lbFinishDriverNameAbrv.Text;
            MainWindow.driverColor[i] = new SolidColorBrush(cp_LineColor.Color);
            MainWindow.driverColorText[i] = new SolidColorBrush(cp_TextColor.Color);
            recLineColor.Fill = MainWindow.driverColor[i];
            recTextColor.Fill = MainWindow.driverColorText[i];

            // The result table shows the name as well; its row for this position takes the new one.
            if (MainWindow.finishListCollection != null)
            {
                foreach (FinalClass row in MainWindow.finishListCollection)
                {
                    if (row.DriverPos == i)
                    {
                        row.DriverName = MainWindow.finalDriverName[i];
                    }
                }
            }
            if (MainWindow.WindowFinish != null)
            {
                MainWindow.WindowFinish.FinishList.Items.Refresh();
            }

            MainWindow.prepareFinishLapHistory();
            Close();
        }

        private void Click_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
