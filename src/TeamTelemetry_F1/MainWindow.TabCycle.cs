namespace TeamTelemetry_F1
{
    public partial class MainWindow
    {
        /// <summary>
        /// After F2 or the wheel's tab button (triggerButton2) the tab window shows the tab
        /// displayTabCycle stands for: the tab order that the tab headers' own handlers number
        /// (0 strategy .. 9 race prep).
        /// </summary>
        public static void SelectTabCycle()
        {
            if (!triggerButton2 || windowTab == null)
            {
                return;
            }

            triggerButton2 = false;
            if (displayTabCycle >= 0 && displayTabCycle < windowTab.tab_info.Items.Count)
            {
                windowTab.tab_info.SelectedIndex = displayTabCycle;
            }
        }
    }
}
