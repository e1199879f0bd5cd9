/*
 * Gives the OBDEREN4015 register list to the shared Engineering page model. That model turns each
 * entry into a RegisterRow, files it under the RegisterMap_ collection named by its group, and
 * makes alerts, charger_status and user_status rows read-only. It then reads every row from the
 * chip through the root's driver, so this page behaves like the OBDEREN4162 page over a different
 * address set.
 */
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress.OBDEREN4015;

/// <summary>
/// Register map of the OBDEREN4015 Engineering page: the OBDEREN4162 page's model over this chip's
/// registers (addresses and names from the page's help text).
/// </summary>
public partial class EngineeringOBDEREN4015ViewModel : EngineeringOBDEREN4162ViewModel
{
    /// <summary>
    /// Each group string must exactly match a RegisterMap_ property of the base class, or the base
    /// constructor's reflection lookup finds no property and throws. Rows appear in each group in
    /// the order listed here. Some addresses differ in meaning from the 4162 list: 0x10 and 0x11
    /// here are qcount limits in user_alert_limit, while on the 4162 they are charger settings.
    /// Import matches rows by their "0xNN" address text.
    /// </summary>
    private static readonly (string Group, byte Address, string Name)[] Registers =
    {
        ("alerts", 0x36, "limit_alerts"), ("alerts", 0x37, "charger_state_alerts"), ("alerts", 0x38, "charge_status_alerts"),
        ("charger_alert_enables", 0x0E, "en_charger_state_alerts"), ("charger_alert_enables", 0x0F, "en_charge_status_alerts"),
        ("charger_settings", 0x1A, "icharge_target"), ("charger_settings", 0x1B, "vcharge_setting"),
        ("charger_settings", 0x1C, "c_over_x_threshold"), ("charger_settings", 0x1D, "max_cv_time"),
        ("charger_settings", 0x1E, "max_charge_time"), ("charger_settings", 0x29, "charger_config_bits"),
        ("charger_status", 0x34, "charger_state"), ("charger_status", 0x35, "charge_status"), ("charger_status", 0x39, "system_status"),
        ("charger_status", 0x42, "jeita_region"), ("charger_status", 0x43, "chem_cells"), ("charger_status", 0x44, "icharge_dac"),
        ("charger_status", 0x45, "vcharge_dac"), ("charger_status", 0x46, "iin_limit_dac"), ("charger_status", 0x4A, "meas_sys_valid"),
        ("jeita_settings", 0x1F, "jeita_t1"), ("jeita_settings", 0x20, "jeita_t2"), ("jeita_settings", 0x21, "jeita_t3"),
        ("jeita_settings", 0x22, "jeita_t4"), ("jeita_settings", 0x23, "jeita_t5"), ("jeita_settings", 0x24, "jeita_t6"),
        ("jeita_settings", 0x25, "vcharge_jeita_6_5"), ("jeita_settings", 0x26, "vcharge_jeita_4_3_2"),
        ("jeita_settings", 0x27, "icharge_jeita_6_5"), ("jeita_settings", 0x28, "icharge_jeita_4_3_2"),
        ("switcher_settings", 0x15, "iin_limit_setting"), ("switcher_settings", 0x16, "vin_uvcl_setting"),
        ("system_settings", 0x14, "config_bits"), ("system_settings", 0x19, "arm_ship_mode"),
        ("user_alert_enables", 0x0D, "en_limit_alerts"),
        ("user_alert_limit", 0x01, "vbat_lo_alert_limit"), ("user_alert_limit", 0x02, "vbat_hi_alert_limit"),
        ("user_alert_limit", 0x03, "vin_lo_alert_limit"), ("user_alert_limit", 0x04, "vin_hi_alert_limit"),
        ("user_alert_limit", 0x05, "vsys_lo_alert_limit"), ("user_alert_limit", 0x06, "vsys_hi_alert_limit"),
        ("user_alert_limit", 0x07, "iin_hi_alert_limit"), ("user_alert_limit", 0x08, "ibat_lo_alert_limit"),
        ("user_alert_limit", 0x09, "die_temp_hi_alert_limit"), ("user_alert_limit", 0x0A, "bsr_hi_alert_limit"),
        ("user_alert_limit", 0x0B, "ntc_ratio_hi_alert_limit"), ("user_alert_limit", 0x0C, "ntc_ratio_lo_alert_limit"),
        ("user_alert_limit", 0x10, "qcount_lo_alert_limit"), ("user_alert_limit", 0x11, "qcount_hi_alert_limit"),
        ("user_status", 0x30, "max_charge_timer"), ("user_status", 0x31, "cv_timer"), ("user_status", 0x32, "absorb_timer"),
        ("user_status", 0x33, "equalize_timer"), ("user_status", 0x3A, "vbat"), ("user_status", 0x3B, "vin"),
        ("user_status", 0x3C, "vsys"), ("user_status", 0x3D, "ibat"), ("user_status", 0x3E, "iin"), ("user_status", 0x3F, "die_temp"),
        ("user_status", 0x40, "ntc_ratio"), ("user_status", 0x41, "bsr"), ("user_status", 0x47, "vbat_filt"),
        ("user_status", 0x48, "icharge_bsr"),
    };

    /// <summary>
    /// The driver is the one the root owns, so this page and the other OBDEREN4015 pages talk to
    /// the same bridge. The base constructor reads every register at once; rows whose read does not
    /// succeed stay at 0.
    /// </summary>
    public EngineeringOBDEREN4015ViewModel(RootViewModelOBDEREN4015 root) : base(root.driverInstance, Registers)
    {
    }
}
