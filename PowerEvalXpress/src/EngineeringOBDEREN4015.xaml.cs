/*
 * Builds an Avalonia user control for the engineering view of the OBDEREN4015 part and holds a
 * table of register help texts. The table maps register addresses, written as hexadecimal strings,
 * to text describing each bit field. It is filled when the control is created, before the
 * constructor body runs. The constructor then loads the XAML layout, reads the main window view
 * model from DataContextLocator.windows[0], and takes its current product as an OBDEREN4015 root
 * view model. It wraps that product in a new EngineeringOBDEREN4015ViewModel and makes it the
 * control's DataContext, so XAML bindings resolve against it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Power_EvalXpress.OBDEREN4015;
using System;
using System.Collections.Generic;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        /// <summary>
        /// Keys are "0x" followed by two uppercase hex digits, such as "0x0A", and the default
        /// string comparer is case-sensitive, so a lookup with "0x0a" or "0xA" finds nothing. The
        /// keys are not contiguous: 0x12, 0x13, 0x17, 0x18, 0x2A to 0x2F and 0x49 have no entry.
        /// The indexer throws KeyNotFoundException for such keys, while TryGetValue returns false.
        /// The collection initializer calls Add for each pair, so a repeated key would throw
        /// ArgumentException while the control is being constructed. Some paired limit registers,
        /// such as 0x01 and 0x02, deliberately share identical text.
        /// </summary>
        Dictionary<string, string> reg_details_dictionary = new Dictionary<string, string>()
        {
            {
                "0x01",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on the BATSENS pin voltage out of range. The values use the same two’s complement format as VBAT. For lithium chemistries, BATSENS/cellcount voltage HI/LO alert limit = [VBAT_xx_ALERT_LIMIT] • 192.264µV. For lead-acid batteries, BATSENS/cellcount voltage HI/LO alert limit = [VBAT_xx_ALERT_LIMIT] • 128.176µV"
            },
            {
                "0x02",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on the BATSENS pin voltage out of range. The values use the same two’s complement format as VBAT. For lithium chemistries, BATSENS/cellcount voltage HI/LO alert limit = [VBAT_xx_ALERT_LIMIT] • 192.264µV. For lead-acid batteries, BATSENS/cellcount voltage HI/LO alert limit = [VBAT_xx_ALERT_LIMIT] • 128.176µV"
            },
            {
                "0x03",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on input voltage at the VIN pin out of range. The values use the same two’s complement format as VIN. Input voltage HI/LO alert limit = [VIN_xx_ALERT_LIMIT] • 1.648mV."
            },
            {
                "0x04",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on input voltage at the VIN pin out of range. The values use the same two’s complement format as VIN. Input voltage HI/LO alert limit = [VIN_xx_ALERT_LIMIT] • 1.648mV."
            },
            {
                "0x05",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on system voltage at the SYS pin out of range. The values use the same two’s complement format as VSYS. System voltage HI/LO alert limit = [VSYS_xx_ALERT_LIMIT] • 1.648mV."
            },
            {
                "0x06",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on system voltage at the SYS pin out of range. The values use the same two’s complement format as VSYS. System voltage HI/LO alert limit = [VSYS_xx_ALERT_LIMIT] • 1.648mV."
            },
            {
                "0x07",
                "B[0:15] - This 16-bit word sets an upper limit that can be used to trigger an SMBALERT based on input current above a certain value. IIN_HI_ALERT_LIMIT uses the same two’s complement format as IIN. Input current high alert limit = [IIN_HI_ALERT_LIMIT] • 1.46487µV/RSNSI."
            },
            {
                "0x08",
                "B[0:15] - This 16-bit word sets an upper limit that can be used to trigger an SMBALERT based on charge current below a certain value. IBAT_LO_ALERT_LIMIT uses the same two’s complement format as IBAT with battery discharge current being negative. Battery current low alert limit = [IBAT_LO_ALERT_LIMIT] • 1.46487µV/RSNSB."
            },
            {
                "0x09",
                "B[0:15] - This 16-bit word sets an upper limit that can be used to trigger an SMBALERT based on high die temperature. DIE_TEMP_HI_ALERT_LIMIT uses the same two’s complement format as DIE_TEMP. OBDEREN4015 temperature = (DIE_TEMP – 12010)/45.6°C"
            },
            {
                "0x0A",
                "B[0:15] - This 16-bit word sets an upper limit that can be used to trigger an SMBALERT based on high battery series resistance. BSR_HI_ALERT_LIMIT uses the same format as BSR. The battery series resistance is a function of RSNSB, and can be computed as Ω/cellcount = [BSR/500] • RSNSB (lithium chemistries), or Ω/cellcount = [BSR/750] • RSNSB (lead-acid)."
            },
            {
                "0x0B",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on thermistor value out of range. The values use the same two’s complement format as NTC_RATIO. The thermistor value can be determined by the expression RNTC = RNTCBIAS • NTC_RATIO/(21,845 – NTC_RATIO). Recall that the thermistor has a negative temperature coefficient so higher temperatures correspond to lower NTC_RATIO readings and vice-versa. Thus, NTC_RATIO_HI_ALERT_LIMIT sets an upper alert limit for the value of NTC_RATIO which corresponds to a low (cold) temperature for the thermistor, and NTC_RATIO_LO_ALERT_LIMIT sets a lower alert limit for the value of NTC_RATIO which corresponds to a high (hot) temperature for the thermistor."
            },
            {
                "0x0C",
                "B[0:15] - These 16-bit words set upper and lower limits that can be used to trigger an SMBALERT based on thermistor value out of range. The values use the same two’s complement format as NTC_RATIO. The thermistor value can be determined by the expression RNTC = RNTCBIAS • NTC_RATIO/(21,845 – NTC_RATIO). Recall that the thermistor has a negative temperature coefficient so higher temperatures correspond to lower NTC_RATIO readings and vice-versa. Thus, NTC_RATIO_HI_ALERT_LIMIT sets an upper alert limit for the value of NTC_RATIO which corresponds to a low (cold) temperature for the thermistor, and NTC_RATIO_LO_ALERT_LIMIT sets a lower alert limit for the value of NTC_RATIO which corresponds to a high (hot) temperature for the thermistor."
            },
            {
                "0x0D",
                "B[0] - Setting this enable bit causes an SMBALERT when NTC_RATIO has fallen below NTC_RATIO_LO_ALERT_LIMIT (hot battery). Recall that the thermistor has a negative temperature coefficient so higher temperatures correspond to lower NTC_RATIO readings and vice-versa. ntc_ratio_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - Setting this enable bit causes an SMBALERT when NTC_RATIO has exceeded NTC_RATIO_HI_ALERT_LIMIT (cold battery). Recall that the thermistor has a negative temperature coefficient so higher temperatures correspond to lower NTC_RATIO readings and vice-versa. ntc_ratio_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - Setting this enable bit causes an SMBALERT when BSR has exceeded BSR_HI_ALERT_LIMIT. bsr_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - Setting this enable bit causes an SMBALERT when DIE_TEMP has exceeded DIE_TEMP_HI_ALERT_LIMIT. die_temp_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - Setting this enable bit causes an SMBALERT when IBAT has fallen below IBAT_LO_ALERT_LIMIT. ibat_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[5] - Setting this enable bit causes an SMBALERT when IIN has exceeded IIN_HI_ALERT_LIMIT. iin_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[6] - Setting this enable bit causes an SMBALERT when VSYS has exceeded VSYS_HI_ALERT_LIMIT. vsys_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[7] - Setting this enable bit causes an SMBALERT when VSYS has fallen below VSYS_LO_ALERT_LIMIT. vsys_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - Setting this enable bit causes an SMBALERT when VIN has exceeded VIN_HI_ALERT_LIMIT. vin_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[9] - Setting this enable bit causes an SMBALERT when VIN has fallen below VIN_LO_ALERT_LIMIT. vin_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[10] - Setting this enable bit causes an SMBALERT when VBAT has exceeded VBAT_HI_ALERT_LIMIT. vbat_hi_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[11] - Setting this enable bit causes an SMBALERT when VBAT has fallen below VBAT_LO_ALERT_LIMIT. vbat_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[12] - SettingthisenablebitcausesanSMBALERTwhenQCOUNThasexceededQCOUNT_HI_ALERT_LIMIT. qcount_hi_alertis set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[13] - Setting this enable bit causes an SMBALERT when QCOUNT has fallen below QCOUNT_LO_ALERT_LIMIT. qcount_lo_alert is set to 1 by the OBDEREN4015 if the alert occurs." +
                Environment.NewLine + Environment.NewLine +
                "B[15] - To achieve high measurement accuracy, the measurement system in the OBDEREN4015 has a nominal warm up time of approximately 12ms. Setting this alert enable bit causes an SMBALERT when the measurement system indicates its results are valid. Note that the OBDEREN4015 switching charger will not operate until the measurement system warm up period has passed, regardless of the state of en_meas_sys_valid_alert."
            },
            {
                "0x0E",
                "B[0] - Setting this enable bit causes an SMBALERT if the OBDEREN4015 is in shorted battery fault state (bat_short_fault=1) because the battery was determined to be shorted during the battery detection phase at the beginning of a charge cycle." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - Setting this enable bit causes an SMBALERT if the OBDEREN4015 is in battery missing fault state (bat_missing_fault=1) due to no battery detected." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in max charge time fault (max_charge_time_fault = 1) due to MAX_CHARGE_TIMER exceeding MAX_CHARGE_TIME during a charge cycle (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in C/x termination state (c_over_x_term=1) due to IBAT dropping below C_OVER_X_THRESHOLD (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in timer termination state (timer_term=1) due to battery being at VCHARGE for more than MAX_CHARGE_TIME (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[5] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in thermistor pause state (ntc_pause=1) due to NTC_RATIO out of range as set by the JEITA_T1 and JEITA_T6 values. See the section J.E.I.T.A. Temperature Qualified Charging (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[6] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in the CC-CV phase of a battery charge cycle (cc_cv_charge=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[7] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in precondition charge phase of a battery charge cycle (precharge=1) due to the battery being below the low battery threshold of 2.9V/cell (applies to Li-Ion chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 charger is suspended (charger_suspended=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[9] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in the absorb phase of a battery charge cycle (absorb_charge=1, applies to LiFePO4 and lead-acid chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[10] - Setting this enable bit causes an SMBALERT when the OBDEREN4015 is in the equalize phase of a battery charge cycle (equalize_charge=1, applies to lead-acid chemistries only)."
            },
            {
                "0x0F",
                "B[0] - Setting this enable bit causes an SMBALERT when the battery voltage regulation loop of the OBDEREN4015 is in control of the switching CHARGER current delivery (constant_voltage=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - Setting this enable bit causes an SMBALERT when the battery charge current regulation loop of the OBDEREN4015 is in control of the switching CHARGER current delivery (constant_current=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - Setting this enable bit causes an SMBALERT when the input current regulation loop of the OBDEREN4015 is in control of the switching CHARGER current delivery (iin_limit_active=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - Setting this enable bit causes an SMBALERT when the UVCL undervoltage current limit regulation loop of the OBDEREN4015 is in control of the switching CHARGER current delivery (vin_uvcl_active=1)."
            },
            {
                "0x10",
                "B[0:15] - These 16-bit words set and lower and upper limits on QCOUNT that can be used to trigger an SMBALERT when QCOUNT falls below QCOUNT_LO_ALERT_LIMIT, or QCOUNT exceeds QCOUNT_HI_ALERT_LIMIT. The values use the same format as QCOUNT."
            },
            {
                "0x11",
                "B[0:15] - These 16-bit words set and lower and upper limits on QCOUNT that can be used to trigger an SMBALERT when QCOUNT falls below QCOUNT_LO_ALERT_LIMIT, or QCOUNT exceeds QCOUNT_HI_ALERT_LIMIT. The values use the same format as QCOUNT."
            },
            {
                "0x14",
                "B[2] - Setting this bit enables the OBDEREN4015 Coulomb counter. This feature is disabled by default to reduce quiescent current." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - Setting this bit causes the maximum power point tracking algorithm to run when the switching charger is active. The maximum power point algorithm uses the UVCL regulation loop to seek the optimum power point for resistive sources such as a solar panel. See the section maximum power point tracking for more information. The maximum power point algorithm can also be enabled by connecting the MPPT pin to the 2P5VCC pin. The mppt_en_i2c bit is logically ORed with the MPPT pin. To disable MPPT both the mppt_en_i2c bit and the MPPT pin must be low." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - Setting this bit causes the A/D measurement system to operate at all times, including when input power is unavailable (vin_gt_vbat=0). This feature is disabled by default in order to reduce battery-only load current. Setting this bit has the advantage of maintaining up-to-date system data, but will increase battery drain. " +
                Environment.NewLine + Environment.NewLine +
                "B[5] - Setting this bit causes a single battery series resistance (BSR) measurement to be made by the OBDEREN4015. Once the series resistance measurement is complete, the OBDEREN4015 resets the run_bsr bit to 0, and the result is reported as BSR. ICHARGE_BSR is the value of IBAT that was used in the BSR calculation. See the section Battery Series Resistance Measurement." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - Setting this bit causes battery charging to be suspended, and forces charger_suspended=1. A new battery charge cycle can be forced by setting and then resetting suspend_charger."
            },
            {
                "0x15",
                "B[0:5] - These 6 bits control the target input current limit setting. The input current will be regulated to a maximum value given by (IIN_LIMIT_SETTING + 1) • 500µV/RSNSI."
            },
            {
                "0x16",
                "B[0:7] - These 8 bits control the UVCLFB regulation loop servo voltage. The UVCLFB regulation voltage is given by (VIN_UVCL_SETTING + 1) • 4.6875mV. By default, this register is set to full-scale (0xFF), corresponding to 1.2V at UVCLFB pin. If enabled, the maximum power point tracking (MPPT) algorithm directly manipulates VIN_UVCL_SETTING."
            },
            {
                "0x19",
                "B[0:15] - Setting this register to 0x534D (ASCII for SM) arms OBDEREN4015’s low power ship mode. The only allowed values for this register are 0x0000 and 0x534D, and once armed, ship mode cannot be disarmed (writing ARM_SHIP_MODE=0 does not disarm ship mode). Ship mode does not take effect until VIN drops below approximately 1V. See the section Low Power Ship Mode."
            },
            {
                "0x1A",
                "B[0:4] - This register controls the target charge current regulation servo level for lead-acid batteries or if en_jeita=0 for lithium chemistries. For lithium chemistries, if en_jeita=1 (default) ICHARGE_TARGET is controlled by ICHARGE_JEITA_n (see the section JEITA Temperature Controlled Charging). The charge current regulation servo level is generally given by (ICHARGE_TARGET + 1) × 1mV/RSNSB, except during Li-Ion precondition charge phase when the charge current regulation servo level is reduced by approximately a factor of 10 (rounded down to an increment of 1mV/RSNSB)."
            },
            {
                "0x1B",
                "B[0:5] - This register controls the charge voltage regulation servo level. The OBDEREN4015 does not monitor or balance individual cells – the full battery stack voltage is divided by number of cells (V/cell) for simplicity only. The 4015 is not a substitute for pack protection!" +
                Environment.NewLine + Environment.NewLine +
                "For Li-Ion batteries, only the lower five bits (4:0) are active, and the charge voltage level is given by (VCHARGE_SETTING/80.0 + 3.8125)V/cell. If en_jeita=1, VCHARGE_SETTING is controlled by vcharge_jeita_n (see the section JEITA Temperature Qualified Charging). To maintain inherent over charge protection, the maximum Li-Ion charge voltage level is 4.2V/cell." +
                Environment.NewLine + Environment.NewLine +
                "For LiFePO4 batteries, only the lower five bits (4:0) are active, and the charge voltage level is given by (VCHARGE_SETTING/80.0 + 3.4125)V/cell. If en_jeita=1, VCHARGE_SETTING is controlled by vcharge_jeita_n (see the section JEITA Temperature Qualified Charging). To maintain inherent over-charge protection, the maximum LiFePO4 charge voltage level is 3.8V/cell." +
                Environment.NewLine + Environment.NewLine +
                "For lead-acid batteries, if en_lead_acid_temp_comp=1, the charge voltage level is given by (VCHARGE_SETTING/105.0 + 2.0)V/cell at 25°C when a thermistor with a  value of 3490k is used. See the section Lead-Acid TemperatureCompensated Charging for more information. If en_lead_acid_temp_comp=1, the value of VCHARGE_SETTING is limited to a maximum setting of 35, which corresponds to 2.333V/cell. If en_lead_acid_temp_comp=0, the charge voltage level is given by (VCHARGE_SETTING/105.0 + 2.0)V/cell, regardless of temperature. To maintain inherent over charge protection, the maximum lead-acid charge voltage level is 2.6 V/cell."
            },
            {
                "0x1C",
                "B[0:15] - This 16-bit word sets the IBAT value used to qualify C/x detection for charge phase termination/transition. C_OVER_X_ THRESHOLD uses the same format as IBAT, and the C/x current level is given by C_OVER_X_THRESHOLD/(RSNSB • 21845.0/0.032V). The default value for C_OVER_X_THRESHOLD is 2184, which corresponds to 10% (3.2mV) of a 32mV/ RSNSB full-scale charge current. C/x detection is disabled if C_OVER_X_THRESHOLD is set to zero. For Li-Ion batteries, if en_c_over_x_term=1 (0 by default), C/x charge termination occurs after the battery reaches the charge voltage level and IBAT drops below C_OVER_X_THRESHOLD. See the section C/x Termination. For LiFePO4 batteries, if en_c_over_x_term=1 (0 by default), C/x charge termination occurs after the battery reaches vcharge level and IBAT drops below C_OVER_X_THRESHOLD during CC-CV charge phase. See the section C/x Termination. If the optional LiFePO4 absorb charge phase is employed and if C_OVER_X_THRESHOLD is set to a non-zero value, the absorb phase ends if the battery voltage reaches absorb level and IBAT drops below C_OVER_X_THRESHOLD, and CC-CV phase begins. See the section LiFePO4 Absorb Charge. For lead-acid batteries, if C_OVER_X_THRESHOLD is non-zero, absorb charge phase ends after the battery voltage reaches absorb level and IBAT drops below C_OVER_X_THRESHOLD, and the CC-CV charge phase continues indefinitely."
            },
            {
                "0x1D",
                "B[0:15] - For lithium chemistries, this 16-bit word sets the termination time limit at one second per count. If the charger is in the CV state for MAX_CV_TIME seconds, timer termination occurs. The actual timer value is reported in CV_TIMER. See the section Timer Termination for more information. The default setting is four hours (14,400) for Li- Ion batteries and one hour (3,600) for LiFePO4 batteries. For lead-acid batteries, MAX_CV_TIME is ignored."
            },
            {
                "0x1E",
                "B[0:15] - For lithium chemistries, this 16-bit word sets the max_charge_time fault detection time at one second per count. The default setting is 18.2 hours (65535). If the MAX_CHARGE_TIMER exceeds MAX_CHARGE_TIME during charging, a max charge time fault occurs. See  the  section Max Charge Time Fault for more information. For lead-acid batteries, MAX_CHARGE_TIME is ignored."
            },
            {
                "0x1F",
                "B[0:15] - For lithium chemistries, these six 16-bit words set the JEITA temperature region break points T1 – T6, and have the same format as NTC_RATIO. The temperatures are based on the thermistor reading from the measurement system. Recall that the thermistor has a negative temperature coefficient so JEITA_T1, representing colder temperatures, will have the highest value and JEITA_T6, representing warmer temperatures, will have the lowest value. See the section JEITA Temperature Qualified Charging. JEITA_Tn are ignored for lead-acid batteries or if en_jeita=0."
            },
            {
                "0x20",
                "B[0:15] - Value of NTC_RATIO for transition between JEITA regions 3 and 2"
            },
            {
                "0x21",
                "B[0:15] - Value of NTC_RATIO for transition between JEITA regions 4 and 3"
            },
            {
                "0x22",
                "B[0:15] - Value of NTC_RATIO for transition between JEITA regions 5 and 4"
            },
            {
                "0x23",
                "B[0:15] - Value of NTC_RATIO for transition between JEITA regions 6 and 5"
            },
            {
                "0x24",
                "B[0:15] - Value of NTC_RATIO for transition between JEITA regions 7 (off) and 6"
            },
            {
                "0x25",
                "B[0:15] - For lithium chemistries, this register contain the charge voltage settings to be used in the JEITA voltage vs temperatureprofile. VCHARGE_JEITA_6_5 contains twobitpackedvalues, vcharge_jeita_6 (bits 9:5) andvcharge_jeita_5 (bits 4:0)."
            },
            {
                "0x26",
                "B[0:15] - For lithium chemistries, this register contain the charge voltage settings to be used in the JEITA voltage vs temperatureprofile.  VCHARGE_JEITA_4_3_2 contains three bit packed values, vcharge_jeita_4 (bits 14:10), vcharge_jeita_3 (bits 9:5), and vcharge_jeita_2 (bits 4:0). These registers are ignored for lead-acid batteries or if en_jeita=0."
            },
            {
                "0x27",
                "B[0:15] - For lithium chemistries, this register contain the charge current settings to be used in the JEITA current vs temperature profile. ICHARGE_JEITA_6_5 contains two bit packed values, icharge_jeita_6 (bits 9:5) and icharge_jeita_5 (bits 4:0)"
            },
            {
                "0x28",
                "B[0:15] - For lithium chemistries, this register contain the charge current settings to be used in the JEITA current vs temperature profile. ICHARGE_JEITA_4_3_2 contains three bit packed values, icharge_jeita_4 (bits 14:10), icharge_jeita_3 (bits 9:5), and icharge_jeita_2 (bits 4:0). These registers are ignored for lead-acid batteries or if en_jeita=0."
            },
            {
                "0x29",
                "B[0] - For lithium chemistries, setting this bit enables the JEITA temperature qualified algorithm as detailed in the JEITA Temperature Qualified Charging section. The charging parameters are set by JEITA_Tn, vcharge_jeita_n, and icharge_jeita _n. Default is 1 for lithium chemistries. For lead-acid batteries, en_jeita is ignored" +
                Environment.NewLine + Environment.NewLine +
                "B[1] - For lead-acid batteries, setting this bit enables temperature compensated charge voltage levels as detailed in the Lead-Acid Temperature Compensated Charging section. Default is 1 for lead-acid batteries. For lithium chemistries, en_lead_acid_temp_comp is ignored." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - For lithium chemistries, setting this bit enables C/x charge termination, in conjunction with C_OVER_X_THRESHOLD. For lead-acid batteries, en_c_over_x_term is ignored. Default is 0."
            },
            {
                "0x30",
                "B[0:15] - For lithium chemistries, this 16-bit word indicates the time (in seconds) that the battery has been charging. See the MAX_CHARGE_TIME register description and the section Maximum Charge Time for more information. For lead-acid batteries, MAX_CHARGE_TIMER is not used"
            },
            {
                "0x31",
                "B[0:15] - For lithium chemistries, this 16-bit word indicates the time (in seconds) that the battery has been in constant-voltage regulation. See the MAX_CV_TIME register description and the section Timer Termination for more information. For lead-acid batteries, CV_TIMER is not used."
            },
            {
                "0x32",
                "B[0:15] - For LiFePO4 and lead-acid batteries, this 16-bit word indicates the time (in seconds) that the battery has been in absorb phase. See the MAX_ABSORB_TIME register description and the sections LiFePO4 Absorb Charge and Lead-Acid Absorb Charge for more information. For Li-Ion batteries, ABSORB_TIMER is not used."
            },
            {
                "0x33",
                "B[0:15] - For lead-acid batteries, this 16-bit word indicates the time (in seconds) that the battery has been in equalization charge phase. See the EQUALIZE_TIME register description and the section Lead-Acid Equalization Charge. For lithium chemistries, EQUALIZE_TIMER is not used."
            },
            {
                "0x34",
                "B[0] - This bit indicates that the OBDEREN4015 is in battery short fault state due to a shorted battery detected" +
                Environment.NewLine + Environment.NewLine +
                "B[1] - This bit indicates that the OBDEREN4015 is in battery missing fault state due to no battery detected." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - This bit indicates that the OBDEREN4015 is in max charge time fault state due to MAX_CHARGE_TIMER exceeding MAX_CHARGE_TIME during a charge cycle (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - This bit indicates that the OBDEREN4015 is in C/x termination state due to IBAT dropping below C_OVER_X_THRESHOLD (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - This bit indicates that the OBDEREN4015 is in timer termination state due to battery being at the vcharge voltage for more than MAX_CV_TIME (applies to lithium chemistries only)" +
                Environment.NewLine + Environment.NewLine +
                "B[5] - This bit indicates that the OBDEREN4015 is in thermistor pause state due to NTC_RATIO out of range as set by the JEITA_Tn values. See the section JEITA Temperature Qualified Charging (applies to lithium chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[6] - This bit indicates that the OBDEREN4015 is in the CC-CV phase of a battery charge cycle." +
                Environment.NewLine + Environment.NewLine +
                "B[7] - This bit indicates that the OBDEREN4015 is in the precondition charge phase of a battery charge cycle due to the battery being below the low battery threshold of 2.9V/cell (applies to Li-Ion chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - This bit indicates that the OBDEREN4015 charger is suspended, due to any of the following conditions occurring: (a) the input voltage on the VIN pin falls below or within 100mV of the BATSENS pin voltage, (b) suspend_charger is written to 1 via the serial port, or (c) a system fault condition occurs (VIN overvoltage, 2P5VCC undervoltage, INTVCCundervoltage, DRVCC undervoltage, thermal shutdown, missing RT resistor, or invalid combination of CELLS pins)." +
                Environment.NewLine + Environment.NewLine +
                "B[9] - This bit indicates that the OBDEREN4015 is in the absorb phase of a battery charge cycle (applies to LiFePO4 and lead acid chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[10] - This bit indicates that the OBDEREN4015 is in the equalize phase of a battery charge cycle (applies to lead-acid chemistries only)"
            },
            {
                "0x35",
                "B[0] - This bit indicates that the battery voltage regulation loop of the OBDEREN4015 is in control of the switching charger current delivery based on VCHARGE_DAC." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - This bit indicates that the battery charge current regulation loop of the OBDEREN4015 is in control of the switching charger current delivery based on ICHARGE_DAC." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - This bit indicates that the input current regulation loop of the OBDEREN4015 is in control of the switching charger current delivery based on IIN_LIMIT_SETTING." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - This bit indicates that the UVCLFB pin of the undervoltage current limit loop of the OBDEREN4015 is in control of the switching charger current delivery based on VIN_UVCL_SETTING."
            },
            {
                "0x36",
                "B[0] - If en_ntc_ratio_hi_alert =1, this bit indicates that an SMBALERT has occurred because NTC_RATIO has fallen below NTC_RATIO_LO_ALERT_LIMIT (hot battery)." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - If en_ntc_ratio_hi_alert =1, this bit indicates that an SMBALERT has occurred because NTC_RATIO has exceeded NTC_RATIO_HI_ALERT_LIMIT (cold battery)." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - If en_bsr_hi_alert =1, this bit indicates that an SMBALERT has occurred because BSR has exceeded BSR_HI_ALERT_LIMIT." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - If en_die_temp_hi_alert =1, this bit indicates that an SMBALERT has occurred because DIE_TEMP has exceeded DIE_TEMP_HI_ALERT_LIMIT." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - If en_ibat_lo_alert =1, this bit indicates that an SMBALERT has occurred because IBAT has fallen below IBAT_LO_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[5] - Ifen_iin_hi_alert =1, thisbitindicates thatanSMBALERThasoccurredbecause IINhas exceededIIN_HI_ALERT_LIMIT" +
                Environment.NewLine + Environment.NewLine +
                "B[6] - If en_vsys_hi_alert =1, this bit indicates that an SMBALERT has occurred because VSYS has exceeded VSYS_HI_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[7] - If en_vsys_lo_alert =1, this bit indicates that an SMBALERT has occurred because VSYS has fallen below VSYS_LO_ALERT_LIMIT." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - If en_vin_hi_alert =1, this bit indicates that an SMBALERT has occurred because VIN has exceeded VIN_HI_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[9] - If en_vin_lo_alert =1, this bit indicates that an SMBALERT has occurred because VIN has fallen below VIN_LO_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[10] - If en_vbat_hi_alert =1, this bit indicates that an SMBALERT has occurred because VBAT has exceeded VBAT_HI_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[11] - If en_vbat_lo_alert =1, this bit indicates that an SMBALERT has occurred because VBAT has fallen below VBAT_LO_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[12] - If en_qcount_hi_alert=1, this bit indicates that an SMBALERT has occurred because QCOUNT has exceeded QCOUNT_HI_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[13] - If en_qcount_lo_alert=1, this bit indicates that an SMBALERT has occurred because QCOUNT has fallen below QCOUNT_LO_ALERT_LIMIT. " +
                Environment.NewLine + Environment.NewLine +
                "B[15] - To achieve high measurement accuracy, the measurement system in the OBDEREN4015 has a typical warm up time of approximately 12ms. If en_meas_sys_valid_alert=1, the meas_sys_valid_alert bit indicates that an SMBALERT has occurred because the warm-up period has passed and the A/D measurement system results are valid. This can be particularly useful in battery only mode for periodic sampling of the measurement system; see force_meas_sys_on for more information"
            },
            {
                "0x37",
                "B[0] - If en_bat_short_fault_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of bat_short_fault." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - If en_bat_missing_fault_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of bat_missing_fault." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - If en_max_charge_time_fault_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of a max_charge_time_fault." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - Ifen_c_over_x_term_alert=1, thisbitindicatesthatanSMBALERThasoccurredduetotheoccurrenceof c_over_x_term" +
                Environment.NewLine + Environment.NewLine +
                "B[4] - If en_timer_term_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of timer_term" +
                Environment.NewLine + Environment.NewLine +
                "B[5] - If en_ntc_pause_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of ntc_pause." +
                Environment.NewLine + Environment.NewLine +
                "B[6] - If en_cc_cv_charge _alert=1, thisbitindicates that anSMBALERThasoccurreddue totheoccurrenceof cc_cv_charge." +
                Environment.NewLine + Environment.NewLine +
                "B[7] - If en_precharge _alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of precharge." +
                Environment.NewLine + Environment.NewLine +
                "B[8] - If en_charger_suspended_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of charger_suspended" +
                Environment.NewLine + Environment.NewLine +
                "B[9] - If en_absorb_charge_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of absorb_charge (applies to LiFePO4 and lead-acid chemistries only)." +
                Environment.NewLine + Environment.NewLine +
                "B[10] - If en_equalize_charge_alert=1, this bit indicates that an SMBALERT has occurred due to the occurrence of equalize_charge (applies to lead-acid chemistries only)."
            },
            {
                "0x38",
                "B[0] - If en_constant_voltage_alert=1, this bit indicates that an SMBALERT has occurred because the battery voltage regulation loop of the OBDEREN4015 has taken control of the switching charger current delivery (constant_voltage=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - If en_constant_current_alert=1, this bit indicates that an SMBALERT has occurred because the battery charge current regulation loop of the OBDEREN4015 has taken control of the switching charger current delivery (constant_current=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - If en_iin_limit_active_alert=1, this bit indicates that an SMBALERT has occurred because the input current regulation loop of the OBDEREN4015 has taken control of the switching regulator charger delivery (iin_limit_active=1)." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - If en_vin_uvcl_active_alert=1, this bit indicates that an SMBALERT has occurred because the UVCL undervoltage current limit regulation loop of the OBDEREN4015 has taken control of the switching regulator charger delivery (vin_uvcl_active=1)."
            },
            {
                "0x39",
                "B[0] - This bit indicates that the INTVCC pin voltage is above the measurement system undervoltage lockout threshold value of 2.8V (typical)." +
                Environment.NewLine + Environment.NewLine +
                "B[1] - This bit indicates that the INTVCC voltage is above the switching charger undervoltage lockout threshold value of 4.3V (typical)." +
                Environment.NewLine + Environment.NewLine +
                "B[2] - This bit indicates that the VIN pin input voltage is sufficiently above the BATSENS battery voltage to allow charging operation (typically +200mV)." +
                Environment.NewLine + Environment.NewLine +
                "B[3] - This bit indicates that the OBDEREN4015 is in input voltage shutdown protection due to an input voltage above its protection shutdown threshold of approximately 38.6V (typical)." +
                Environment.NewLine + Environment.NewLine +
                "B[4] - This bit indicates that the OBDEREN4015 is in thermal shutdown protection due to an excessively high die temperature (typically 160°C and above)." +
                Environment.NewLine + Environment.NewLine +
                "B[5] - This bit indicates that no frequency setting resistor is detected on the RT pin. The RT pin impedance detection circuit will typically indicate a missing RT resistor for values above 1.4MΩ." +
                Environment.NewLine + Environment.NewLine +
                "B[6] - This bit indicates that all system conditions are met to allow battery charging operation" +
                Environment.NewLine + Environment.NewLine +
                "B[8] - This bit indicates that an invalid combination of CELLS pin settings have been detected." +
                Environment.NewLine + Environment.NewLine +
                "B[9] - This bit indicates that the DRVCC pin voltage is above the DRVCC undervoltage lockout level (4.3V typical)." +
                Environment.NewLine + Environment.NewLine +
                "B[10] - This bit indicates that a rising edge has been detected at the EQ pin and a lead-acid equalization charge is running or is queued to run. See Lead-Acid Equalization Charge" +
                Environment.NewLine + Environment.NewLine +
                "B[11] - This bit indicates that the external MPPT pin is detected as being high and maximum power point tracking is enabled." +
                Environment.NewLine + Environment.NewLine +
                "B[13] - This bit indicates that the OBDEREN4015 is actively charging a battery"
            },
            {
                "0x3A",
                "B[0:15] - This 16-bit two’s complement word indicates the A/D measurement result for the BATSENS pin.VBATSENS/cellcount = [VBAT] • 192.264µV for lithium chemistries. VBATSENS/cellcount = [VBAT] • 128.176µV for lead-acid."
            },
            {
                "0x3B",
                "B[0:15] - This 16-bit two’s complement word indicates the A/D measurement result for the VIN pin voltage divided by 30. Input voltage, VVIN = [VIN] • 1.648mV"
            },
            {
                "0x3C",
                "B[0:15] - This 16-bit two’s complement word indicates the A/D measurement result for the SYS pin voltage divided by 30. System voltage, VSYS = [VSYS] • 1.648mV"
            },
            {
                "0x3D",
                "B[0:15] - This 16-bit word indicates the A/D measurement of 37.5 • (VCSP – VCSN) at the CSP, CSN pins. Negative values are represented in two’s complement notation and indicate current flowing out of (discharging) the battery. Battery current = [IBAT] • 1.46487µV/RSNSB"
            },
            {
                "0x3E",
                "B[0:15] - This 16-bit word indicates the A/D measurement of 37.5 • (VCLP – VCLN) at the CLP, CLN pins. Input current = [IIN] • 1.46487µV/RSNSI"
            },
            {
                "0x3F",
                "B[0:15] - This 16-bit two’s complement word indicates the A/D measurement result for OBDEREN4015 die temperature. OBDEREN4015 temperature = (DIE_TEMP – 12010)/45.6°C"
            },
            {
                "0x40",
                "B[0:15] - This 16-bit two’s complement word indicates the A/D measurement result for RNTC/(RNTC + RNTCBIAS). The thermistor value can be determined by the expression RNTC = RNTCBIAS • NTC_RATIO/(21,845.0 – NTC_RATIO). Recall that the thermistor has a negative temperature coefficient so higher temperatures correspond to lower NTC_RATIO readings and vice-versa. "
            },
            {
                "0x41",
                "B[0:15] - This 16-bit word indicates the calculated per cell battery series resistance. The battery series resistance is proportional to the battery charge current setting resistor, RSNSB, and can be computed in Ω from [BSR/500] • RSNSB for lithium chemistries, or [BSR/750] • RSNSB for lead-acid chemistries. Multiply this value by the total number of cells to calculate total battery series resistance. ICHARGE_BSR is the value of IBAT used in the BSR calculation."
            },
            {
                "0x42",
                "B[0:2] - For lithium chemistries, this register indicates the JEITA battery temperature region as determined by the A/D measurement result NTC_RATIO and the values of the JEITA_Tn registers. Recall that the thermistor has a negative temperature coefficient so higher temperatures make lower NTC_RATIO readings and vice-versa. See the section JEITA Temperature Qualified Charging for a diagram of the temperature regions."
            },
            {
                "0x43",
                "B[0:3] - These four bits indicate the battery cell count set by the CELLSn pins. For additional safety, these bits can be checkedduring test and/or by the application software to ensure that OBDEREN4015 is connected properly on the circuit board." +   
                Environment.NewLine + Environment.NewLine +
                "B[8:11] - These four bits indicate the chemistry algorithm set by the CHEMn pins, as shown in the following table. For additional safety, these bits can be checked during test and/or by the application software to ensure that OBDEREN4015 is connected properly on the circuit board."
            },
            {
                "0x44",
                "B[0:4] - This register represents the actual charge current setting applied to the charge current reference DAC. ICHARGE_DAC is ramped up/down to implement digital soft-start/stop. The OBDEREN4015 sets the value of ICHARGE_DAC based on battery chemistry, charger state (CHARGER_STATE), thermistor reading (NTC_RATIO), and charger settings including ICHARGE_TARGET, ijeita_n, and TJEITA_n. Recall that the charge current is regulated by controlling the voltage across an external current sense resistor RSNSB. The servo voltage is given by (ICHARGE_DAC + 1) • 1mV. The charge current servo level is thus given by (ICHARGE_DAC + 1) • 1mV/RSNSB."
            },
            {
                "0x45",
                "B[0:5] - This register represents the actual target battery voltage setting applied to the charge voltage reference DAC. The OBDEREN4015 sets the value of VCHARGE_DAC based on battery chemistry, charger state (CHARGER_STATE), thermistor reading (NTC_RATIO), and charger settings including VCHARGE_SETTING, vjeita_n, TJEITA_n, VABSORB_DELTA, VEQUALIZE_DELTA,en_jeita, and en_lead_acid_temp_comp. See also JEITA Temperature Qualified Charging and Lead-Acid Temperature Compensated Charging"
            },
            {
                "0x46",
                "B[0:5] - This register represents the actual input current limit setting applied to the input current limit reference DAC. This register follows IIN_LIMIT_SETTING."
            },
            {
                "0x47",
                "B[0:15] - Digitally filtered two’s complement ADC measurement result for battery voltage."
            },
            {
                "0x48",
                "B[0:15] - This 16-bit two's complement word is the value of IBAT (0x3D) used in calculating BSR."
            },
            {
                "0x4A",
                "B[0] -This bit being set to 1 indicates the output of the OBDEREN4015's telemetry system is valid."
            }
        };
        /// <summary>
        /// Builds the control in a fixed order: XAML first, then view model lookup, then
        /// DataContext. Each step depends on the one before it. Any exception in the lookup, such
        /// as an empty windows collection or a main view model of the wrong type, surfaces from
        /// this constructor, so the control is never created. The dictionary field is already
        /// filled when this body starts, because field initializers run before the constructor
        /// body.
        /// </summary>
        public EngineeringOBDEREN4015()
        {
            // Loads the XAML-defined child controls before anything else. A DataContext assigned
            // later then applies to an already built visual tree.
            this.InitializeComponent(true);
            // Takes the first entry of DataContextLocator.windows, so at least one entry must
            // exist or the indexing throws. If that entry is not a MainWindowViewModel, the "as"
            // cast gives null, and the ProductInstance access on the next line then throws
            // NullReferenceException.
            var viewModel = DataContextLocator.windows[0] as MainWindowViewModel;
            // The "as" cast yields null when the current product is not an OBDEREN4015 root view
            // model. In that case the null is passed on to the view model constructor unchanged.
            var product = viewModel.ProductInstance as RootViewModelOBDEREN4015;
            // Each control instance gets its own view model, built from the product found above.
            // That product may be null, as the existing comment describes.
            engineeringOBDEREN4015ViewModel = new EngineeringOBDEREN4015ViewModel(product);
            // Assigning the DataContext last means the XAML bindings pick up the fully built view
            // model. Until this line runs, those bindings have no source, or inherit one from a
            // parent control.
            this.DataContext = engineeringOBDEREN4015ViewModel;
        }
    }
}
