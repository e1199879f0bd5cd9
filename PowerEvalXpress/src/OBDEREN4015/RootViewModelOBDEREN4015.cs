using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// Root of the OBDEREN4015 charger (driver shared with the OBDEREN4162: ChargerRootViewModel).
/// The order of Features matters: Qwizard2 selects [0] Dashboard and [2] Coulomb counter by index.
/// </summary>
public partial class RootViewModelOBDEREN4015 : ChargerRootViewModel
{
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
}
