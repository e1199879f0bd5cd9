using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Power_EvalXpress.OBDEREN4162;
using Welrevex;

namespace Power_EvalXpress;

/// <summary>
/// What the charger products share through the main window: the page shown last (activeTab, a
/// FeatureList name), the built pages, and the battery's cell count and chemistry.
/// </summary>
public partial class MainWindowViewModel
{
    public static string activeTab;

    public Control dashboardOBDEREN4162;
    public Control jeitaOBDEREN4162;
    public Control engineeringOBDEREN4162;
    public Control dashboardOBDEREN4015;
    public Control coulombCounterOBDEREN4015;

    [ObservableProperty]
    private string _cellCount = "";

    [ObservableProperty]
    private string _chemistry = "";

    /// <summary>
    /// Reads the chip's cell count (bits 0-3) and chemistry code (bits 8-11) from register 0x43,
    /// the same on both chargers, through the root's driver.
    /// </summary>
    public void UpdateCellCntChem(ProductList product, RootViewModel root)
    {
        DriverOBDEREN4162 driver = (root as ChargerRootViewModel)?.driverInstance;
        if (driver != null && driver.ReadReg(0x43, out ushort chemCells) == Bridge.ResponseStatus.SUCCESS)
        {
            CellCount = (chemCells & 0x000F).ToString();
            Chemistry = ((chemCells >> 8) & 0x000F).ToString();
        }
    }

    partial void OnProductInstanceChanged(RootViewModel oldValue, RootViewModel newValue)
    {
        (oldValue as ChargerRootViewModel)?.driverInstance.DisconnectDevice();
        (newValue as ChargerRootViewModel)?.ConnectDriver();
    }
}
