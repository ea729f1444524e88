// The namespaces and static classes that `using` directives of the TabWindow pieces and widgets
// name. Nothing in those files uses a member of them, so each one stays empty.

// TabWindow.PitstopScenario.cs: using static CSVFile; / using static HardwareInfoHelper;
public static class CSVFile
{
}

public static class HardwareInfoHelper
{
}

// TabWindow.ScatterDiagram.cs: using TeamTelemetry_F1_Util;
namespace TeamTelemetry_F1_Util
{
}

// TabWindow.PitstopScenario.cs: using UC = TeamTelemetry_F1.UserControls; / using UD = TeamTelemetry_F1.UserData;
namespace TeamTelemetry_F1.UserControls
{
}

namespace TeamTelemetry_F1.UserData
{
}

// widget4.xaml.cs, widget5.xaml.cs: using TeamTelemetry_F1.Resources;
namespace TeamTelemetry_F1.Resources
{
}

// TabWindow.CareerMenu.cs: using TeamTelemetry.Dialogs.Results;
namespace TeamTelemetry.Dialogs.Results
{
}

// TabWindow.StrategyInputs.cs: using static TeamTelemetry_F1.Data_Management_Methods.Pitstops.Update_Tyre_Wear_Values;
namespace TeamTelemetry_F1.Data_Management_Methods.Pitstops
{
    public static class Update_Tyre_Wear_Values
    {
    }
}

// TabWindow.SetupTrackMap.cs: using static TeamTelemetry_F1.HomeWindow;
namespace TeamTelemetry_F1
{
    public static class HomeWindow
    {
    }
}
