using Avalonia.Controls;

namespace Power_EvalXpress;

/// <summary>
/// What BuildLayout (EngineeringOBDEREN4015.Layout.cs) and the constructor need: the page is built in
/// code, the details pane is found by name, and the ten register groups use the two row builders
/// (read-only groups the plain row, read/write groups the row that gives the bit view its address
/// for RW_Map).
/// </summary>
public partial class EngineeringOBDEREN4015 : UserControl
{
    private void InitializeComponent(bool loadXaml = true)
    {
        BuildLayout();
    }

    private TextBlock reg_details_textbox => this.FindControl<TextBlock>("reg_details_textbox");

    private Control BuildAlertsRow() => BuildRegisterRow();
    private Control BuildChargerAlertEnablesRow() => BuildAddressedRegisterRow();
    private Control BuildChargerSettingsRow() => BuildAddressedRegisterRow();
    private Control BuildChargerStatusRow() => BuildRegisterRow();
    private Control BuildJeitaSettingsRow() => BuildAddressedRegisterRow();
    private Control BuildSwitcherSettingsRow() => BuildAddressedRegisterRow();
    private Control BuildSystemSettingsRow() => BuildAddressedRegisterRow();
    private Control BuildUserAlertEnablesRow() => BuildAddressedRegisterRow();
    private Control BuildUserAlertLimitRow() => BuildAddressedRegisterRow();
    private Control BuildUserStatusRow() => BuildRegisterRow();
}
