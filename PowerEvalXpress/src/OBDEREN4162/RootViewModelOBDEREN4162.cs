/*
 * Lists the OBDEREN4162 charger's Dashboard, JEITA and Engineering pages, each with a lambda that
 * builds the page, keeps it in a Main field and returns it.
 */
namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// Root of the OBDEREN4162 charger.
/// </summary>
public partial class RootViewModelOBDEREN4162 : ChargerRootViewModel
{
    public RootViewModelOBDEREN4162()
    {
        AddFeature("Dashboard", FeatureList.OBDEREN4162Dashboard, () => Main.dashboardOBDEREN4162 = new DashboardOBDEREN4162());
        // JEITALTC4162ViewModel, built on this root, reaches the chip through its driverInstance.
        AddFeature("JEITA", FeatureList.OBDEREN4162JEITA, () => Main.jeitaOBDEREN4162 = new JEITALTC4162());
        AddFeature("Engineering", FeatureList.OBDEREN4162Engineering, () => Main.engineeringOBDEREN4162 = new EngineeringOBDEREN4162());
    }
}
