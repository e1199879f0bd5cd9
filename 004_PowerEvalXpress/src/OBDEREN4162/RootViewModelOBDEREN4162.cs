namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// Root of the OBDEREN4162 charger.
/// </summary>
public partial class RootViewModelOBDEREN4162 : RootViewModel
{
    public RootViewModelOBDEREN4162()
    {
        AddFeature("Dashboard", FeatureList.OBDEREN4162Dashboard, null);
        AddFeature("JEITA", FeatureList.OBDEREN4162JEITA, null);
        AddFeature("Engineering", FeatureList.OBDEREN4162Engineering, null);
    }
}
