using Power_EvalXpress.OBDEREN4162;
using Welrevex;

namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// Root of the OBDEREN4015 charger: owns the driver of the USB bridge and the chip behind it (the
/// same bridge connection and SMBus word access as the OBDEREN4162). The order of Features
/// matters: Qwizard2 selects [0] Dashboard and [2] Coulomb counter by index.
/// </summary>
public partial class RootViewModelOBDEREN4015 : RootViewModel
{
    public DriverOBDEREN4162 driverInstance { get; } = new DriverOBDEREN4162("{}");

    public RootViewModelOBDEREN4015()
    {
        // The coulomb counter page is made with the dashboard (the first page shown): the
        // dashboard's Q switch opens the wizard, which fills that page's view model.
        AddFeature("Dashboard", FeatureList.OBDEREN4015Dashboard, () =>
        {
            Main.dashboardOBDEREN4015 = new DashboardOBDEREN4015(this);
            Main.coulombCounterOBDEREN4015 = new CoulombCounterOBDEREN4015(this);
            return Main.dashboardOBDEREN4015;
        });
        AddFeature("Engineering", FeatureList.OBDEREN4015Engineering, () => new EngineeringOBDEREN4015());
        AddFeature("Coulomb Counter", FeatureList.OBDEREN4015CoulombCounter, () => Main.coulombCounterOBDEREN4015);
        AddFeature("JEITA", FeatureList.OBDEREN4015JEITA, () => new JEITALTC4015());
    }

    private static MainWindowViewModel Main => DataContextLocator.windows[0] as MainWindowViewModel;

    protected override void FeatureShown(FeatureList feature)
    {
        MainWindowViewModel.activeTab = feature.ToString();
    }

    /// <summary>
    /// Runs when this root becomes the main window's product: opens the dashboard, then connects
    /// the first bridge found and looks for the chip on its bus. With no bridge the pages stay
    /// disconnected.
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
        (Page?.DataContext as DashboardOBDEREN4015ViewModel)?.updateUI();
    }
}
