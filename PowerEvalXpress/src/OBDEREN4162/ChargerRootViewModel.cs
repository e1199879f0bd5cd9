using Welrevex;

namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// What the two charger roots share: the driver of the USB bridge and the chip behind it (the
/// OBDEREN4015 has the same bridge connection and SMBus word access), the active-tab name, and
/// connecting when the product is chosen.
/// </summary>
public partial class ChargerRootViewModel : RootViewModel
{
    public DriverOBDEREN4162 driverInstance { get; } = new DriverOBDEREN4162("{}");

    protected static MainWindowViewModel Main => DataContextLocator.windows[0] as MainWindowViewModel;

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
