using Avalonia.Controls;
using Avalonia.Controls.Templates;

namespace Power_EvalXpress;

/// <summary>
/// Row templates of the ten register groups built by InitializeComponent: read/write groups give
/// the bit view the register address (RW_Map), read-only groups don't.
/// </summary>
public partial class EngineeringOBDEREN4162 : UserControl
{
    private TextBlock reg_details_textbox => this.FindControl<TextBlock>("reg_details_textbox");

    private IDataTemplate AlertsItemTemplate() => CreateRegisterRowTemplate(false);
    private IDataTemplate ChargerAlertEnablesItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate ChargerSettingsItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate ChargerStatusItemTemplate() => CreateRegisterRowTemplate(false);
    private IDataTemplate JeitaSettingsItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate SwitcherSettingsItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate SystemSettingsItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate UserAlertEnablesItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate UserAlertLimitItemTemplate() => CreateRegisterRowTemplate();
    private IDataTemplate UserStatusItemTemplate() => CreateRegisterRowTemplate(false);
}
