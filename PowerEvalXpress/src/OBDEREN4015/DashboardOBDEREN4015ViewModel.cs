using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// Dashboard of the OBDEREN4015: the bridge and chip as on the OBDEREN4162, and the coulomb
/// counter's charge (CoulombDataFill, percent; CoulombData, its text) with the Q on/off switch.
/// </summary>
public partial class DashboardOBDEREN4015ViewModel : DashboardOBDEREN4162ViewModel
{
    [ObservableProperty] private double _coulombDataFill;
    [ObservableProperty] private string _coulombData = "";
    [ObservableProperty] private bool _qOnOffswitch;

    public bool CoulombCounterInitialized;

    /// <summary>
    /// While false, a change of QOnOffswitch is only shown (the wizard sets the switch so).
    /// </summary>
    public bool IsUILoaded;

    public DashboardOBDEREN4015ViewModel(RootViewModelOBDEREN4015 root) : base(root.driverInstance)
    {
    }

    /// <summary>
    /// Turned on by the user: opens the coulomb counter setup wizard (Qwizard, then Qwizard2).
    /// Turned off: stops the counter.
    /// </summary>
    partial void OnQOnOffswitchChanged(bool value)
    {
        if (!IsUILoaded)
            return;
        if (value)
        {
            var wizard = new Qwizard
            {
                Title = "Coulomb counter set up wizard for demo board DC2039A",
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Width = 600,
                Height = 400
            };
            wizard.Show();
        }
        else
        {
            var main = DataContextLocator.windows[0] as MainWindowViewModel;
            (main?.coulombCounterOBDEREN4015?.DataContext as CoulombCounterOBDEREN4015ViewModel)?.StopCoulombCounter();
        }
    }
}
