using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// Dashboard: what the driver knows about the bridge and the chip, and the battery's cell count
/// and chemistry code read by MainWindowViewModel.UpdateCellCntChem. The OBDEREN4015 dashboard
/// shows the same.
/// </summary>
public partial class DashboardOBDEREN4162ViewModel : BaseViewModel
{
    private readonly DriverOBDEREN4162 driver;

    [ObservableProperty] private string _connection = "";
    [ObservableProperty] private string _chipAddress = "";
    [ObservableProperty] private string _cellCount = "";
    [ObservableProperty] private string _chemistry = "";

    public DashboardOBDEREN4162ViewModel(RootViewModelOBDEREN4162 root) : this(root.driverInstance)
    {
    }

    protected DashboardOBDEREN4162ViewModel(DriverOBDEREN4162 driver)
    {
        this.driver = driver;
        updateUI();
    }

    public void updateUI()
    {
        Connection = driver.IsConnected == ConnectionStatus.Connected ? "Connected" : "Disconnected (no USB bridge found)";
        ChipAddress = driver.EvkitFound ? "0x" + driver.SlaveAddress.ToString("X2") : "-";
        MainWindowViewModel main = DataContextLocator.windows[0] as MainWindowViewModel;
        CellCount = string.IsNullOrEmpty(main?.CellCount) ? "-" : main.CellCount;
        Chemistry = string.IsNullOrEmpty(main?.Chemistry) ? "-" : main.Chemistry;
    }
}
