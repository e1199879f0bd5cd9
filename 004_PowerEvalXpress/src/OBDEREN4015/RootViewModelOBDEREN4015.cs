namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// Root of the OBDEREN4015 charger. The order of Features matters: Qwizard2 selects [0] Dashboard
/// and [2] Coulomb counter by index.
/// </summary>
public partial class RootViewModelOBDEREN4015 : RootViewModel
{
    public RootViewModelOBDEREN4015()
    {
        AddFeature("Dashboard", FeatureList.OBDEREN4015Dashboard, null);
        AddFeature("Engineering", FeatureList.OBDEREN4015Engineering, null);
        AddFeature("Coulomb Counter", FeatureList.OBDEREN4015CoulombCounter, null);
        AddFeature("JEITA", FeatureList.OBDEREN4015JEITA, null);
    }
}
