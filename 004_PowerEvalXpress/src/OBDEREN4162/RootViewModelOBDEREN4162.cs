using Welrevex;

namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// Root of the OBDEREN4162 charger: owns the driver of the USB bridge and the chip behind it.
/// </summary>
public partial class RootViewModelOBDEREN4162 : RootViewModel
{
    public DriverOBDEREN4162 driverInstance { get; } = new DriverOBDEREN4162("{}");

    public RootViewModelOBDEREN4162()
    {
        AddFeature("Dashboard", FeatureList.OBDEREN4162Dashboard, () => Main.dashboardOBDEREN4162 = new DashboardOBDEREN4162());
        AddFeature("JEITA", FeatureList.OBDEREN4162JEITA, () => Main.jeitaOBDEREN4162 = new JEITALTC4162());
        AddFeature("Engineering", FeatureList.OBDEREN4162Engineering, () => Main.engineeringOBDEREN4162 = new EngineeringOBDEREN4162());
    }

    private static MainWindowViewModel Main => DataContextLocator.windows[0] as MainWindowViewModel;

    protected override void FeatureShown(FeatureList feature)
    {
        MainWindowViewModel.activeTab = feature.ToString();
    }

    /// <summary>
    /// Runs when this root becomes the main window's product: opens the dashboard, then connects
    /// the first bridge found and looks for the chip on its bus (setDeviceAddress refreshes the
    /// page shown). With no bridge the pages stay disconnected.
    /// </summary>
    public void ConnectDriver()
    {
        Features[0].Selected = true;
        if (driverInstance.ConnectDevice() == Bridge.ResponseStatus.SUCCESS)
        {
            byte address = driverInstance.searchAddress();
            if (address != 0)
            {
                driverInstance.SlaveAddress = address;
                driverInstance.setDeviceAddress(address.ToString("X2"));
            }
        }
        (Page?.DataContext as DashboardOBDEREN4162ViewModel)?.updateUI();
    }
}
