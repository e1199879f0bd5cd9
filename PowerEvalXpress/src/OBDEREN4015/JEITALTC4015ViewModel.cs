using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// JEITA page of the OBDEREN4015: the same JEITA registers as the OBDEREN4162, with the
/// 4015's thermistor full scale (NTC_RATIO, 21845) and its board's 4 mΩ RSNSB (the coulomb
/// counter wizard's value).
/// </summary>
public partial class JEITALTC4015ViewModel : JEITALTC4162ViewModel
{
    public JEITALTC4015ViewModel(RootViewModelOBDEREN4015 root) : base(root.driverInstance, 21845, 0.004)
    {
    }

    public string TempLbl { get; } = "Temperature (°C)";
}
