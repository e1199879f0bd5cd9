/*
 * An Avalonia user control for an engineering view of an OBDEREN4162 device. It holds a table of
 * help text for the chip's registers, keyed by register address. When the control is constructed,
 * it builds its markup and then binds itself to a new engineering view model. That view model
 * wraps the product object held by the view model of the first registered window. The description
 * table is a field initializer, so it is filled before the constructor body runs.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4162 : UserControl

    {

        /// <summary>
        /// Maps a register address, written as "0x" plus two hex digits with uppercase letters (for
        /// example "0x0A" or "0x4B"), to its help text. The default comparer is ordinal and
        /// case-sensitive, so "0x0a" finds nothing. Some addresses have no entry, such as "0x12",
        /// "0x13", "0x17", "0x2A" to "0x2F", "0x32" and "0x49". For those, the indexer throws
        /// KeyNotFoundException while TryGetValue returns false. Each field inside a text begins
        /// with its bit range, such as "B[0:4]". Bit fields are separated by two
        /// Environment.NewLine values, giving a blank line (\r\n on Windows, \n elsewhere). The
        /// collection initializer calls Add, so a repeated key throws ArgumentException whenever
        /// the control is created.
        /// </summary>
        Dictionary<string, string> reg_details_dictionary = new Dictionary<string, string>
            {
                { "0x01",
                    "B[0:15] - Signed number that sets a lower limit that can be used to trigger an "+
                    "interrupt based on the per-cell battery voltage out "+
                    "of range."+
                    Environment.NewLine+Environment.NewLine+
                    "The value is based on the A/D value, vbat,"+
                    "which has a scaling factor of cell_count × 192.4"+
                    "µV/LSB."+
                    Environment.NewLine+Environment.NewLine+
                    "The alert is enabled by setting en_vbat_lo_alert and can "+
                    "be read back and cleared at vbat_lo_alert."
                },
                { "0x02",
                    "B[0:15] - Signed number that sets an upper limit that can be "+
                    "used to trigger an interrupt based non the per-cell "+
                    "battery voltage out of range. "+
                    "The value is based on the A/D value, vbat, "+
                    "which has a scaling factor of cell_count × 192.4"+
                    "µV/LSB."+
                    "The alert is enabled by setting en_vbat_hi_alert and can be "+
                    "read back and cleared at vbat_hi_alert."
                },
                { "0x03",
                    "B[0:15] - Signed number that sets a lower limit that can be used "+
                    "to trigger an interrupt based on input voltage out of "+
                    "range. "+
                    "The value is based on the A/D value, vin, "+
                    "which has a scaling factor of 1.649mV/LSB. "+
                    "The alert is enabled by setting en_vin_lo_alert and "+
                    "can be read back and cleared at vin_lo_alert"
                },
                { "0x04",
                    "B[0:15] - Signed number that sets an upper limit that can be "+
                    "used to trigger an interrupt based on input voltage out "+
                    "of range. "+
                    "The value is based on the A/D value, vin, "+
                    "which has a scaling factor of 1.649mV/LSB. "+
                    "The alert is enabled by setting en_vin_hi_alert and "+
                    "can be read back and cleared at vin_hi_alert"
                },
                { "0x05",
                    "B[0:15] - Signed number that sets a lower limit that can be used "+
                    "to trigger an interrupt based on vout voltage out of "+
                    "range. "+
                    "The value is based on the A/D value, vout, "+
                    "which has a scaling factor of 1.653mV/LSB. "+
                    "The alert is enabled by setting en_vout_lo_alert "+
                    "and "+
                    "can be read back and cleared at vout_lo_alert"
                },
                { "0x06",
                    "B[0:15] - Signed number that sets an upper limit that "+
                    "can be used to trigger an interrupt based on vout "+
                    "voltage out of range. "+
                    "The value is based on the "+
                    "A/D value, vout, which has a scaling factor of "+
                    "1.653mV/LSB. "+
                    "The alert is enabled by setting en_vout_hi_alert "+
                    "and can be read back and cleared at "+
                    "vout_hi_alert."
                },
                { "0x07",
                    "B[0:15] - Signed number that sets an upper limit that can be "+
                    "used to trigger an interrupt based on input current out "+
                    "of range. "+
                    "The value is based on the A/D value, iin, "+
                    "which has a scaling factor of 1.466"+
                    "µ"+
                    "V / RSNSI amperes/LSB. "+
                    "The alert is enabled by setting en_iin_hi_alert"+
                    "and can be read back and cleared at iin_hi_alert"
                },
                { "0x08",
                    "B[0:15] - Signed number that sets a lower limit that can be "+
                    "used to trigger an interrupt based on charge current "+
                    "dropping below a particular value, such as during the "+
                    "constant-voltage phase of charging, or, load current "+
                    "exceeding a particular limit when not charging. When "+
                    "the charger is not running, and telemetry is enabled "+
                    "with force_telemetry_on, this limit indicates that the "+
                    "battery draw has exceeded a particular value. "+
                    "Telemetry will be enabled automatically if the input "+
                    "voltage exceeds the battery voltage, in which case "+
                    "discharge current will be nearly zero. ibat values are "+
                    "positive for charging and negative for discharging so "+
                    "the polarity of this register should be set according to "+
                    "the mode in which the limit alert is of interest. "+
                    "The value is based on the A/D value, ibat, "+
                    "which has a scaling factor of 1.466µV / RSNSB"+
                    " amperes/LSB. "+
                    "The alert is enabled by setting en_ibat_lo_alert and "+
                    "can be read back and cleared at ibat_lo_alert."
                },
                { "0x09",
                    "B[0:15] - Signed number that sets an upper limit that can be "+
                    "used to trigger an interrupt based on high die "+
                    "temperature. "+
                    "The value in °C can be calculated from the A/D reading, die_temp, as "+
                    "TDIE(°C) = die_temp × 0.0215°C/LSB - 264.4°C. "+
                    "The alert is enabled by setting en_die_temp_hi_alert "+
                    "and can be read back and cleared at "+
                    "die_temp_hi_alert"
                },
                { "0x0A",
                    "B[0:15] - Sets an upper limit that can be used to trigger an "+
                    "interrupt based on high battery resistance. The per-cell "+
                    "battery resistance is relative to the battery charge "+
                    "current setting resistor, RSNSB, and can be computed in "+
                    "Ω from: "+
                    "BSR = cell_count × bsr × RSNSB / 500. "+
                    "The alert is enabled by setting en_bsr_hi_alert and can "+
                    "be read back and cleared at bsr_hi_alert"
                },
                { "0x0B",
                    "B[0:15] - The value is based on the A/D value for "+
                    "thermistor_voltage. The thermistor value can be "+
                    "determined by the expression "+
                    "RNTC = RNTCBIAS × "+
                    "(21829 - thermistor_voltage) / thermistor_voltage." +
                    Environment.NewLine+Environment.NewLine+
                    "The alert is enabled by setting "+
                    "en_thermistor_voltage_hi_alertcan be read back and "+
                    "cleared at thermistor_voltage_hi_alert"
                },
                { "0x0C",
                    "B[0:15] - Signed number that sets a lower limit that can be "+
                    "used to trigger an interrupt based on thermistor value out "+
                    "of range. "+
                    "The value is based on the A/D value for "+
                    "thermistor_voltage. The thermistor value can be "+
                    "determined by the expression "+
                    "RNTC = RNTCBIAS × "+
                    "(21829 - thermistor_voltage) / thermistor_voltage. "
                },
                { "0x0D",
                    "B[0] - "+
                    "en_thermistor_voltage_lo_alert: Interrupt request that "+
                    "causes an SMBALERT upon thermistor_voltage_lo_alert "+
                    "when thermistor_voltage is below "+
                    "thermistor_voltage_lo_alert_limit. Recall that the "+
                    "thermistor has a negative temperature coefficient so "+
                    "lower thermistor_voltage readings correspond to higher "+
                    "temperatures."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - en_thermistor_voltage_hi_alert: Interrupt request "+
                    "that causes an SMBALERT upon "+
                    "thermistor_voltage_hi_alert when thermistor_voltage is "+
                    "above thermistor_voltage_hi_alert_limit. Recall that the "+
                    "thermistor has a negative temperature coefficient so "+
                    "higher thermistor_voltage readings correspond to lower "+
                    "temperatures."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - en_bsr_hi_alert: Interrupt request that causes an "+
                    "SMBALERT upon bsr_hi_alert when bsr is above "+
                    "bsr_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - en_die_temp_hi_alert: Interrupt request that "+
                    "causes an SMBALERT upon die_temp_hi_alert when "+
                    "die_temp is above die_temp_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - en_ibat_lo_alert: Interrupt request that causes an "+
                    "SMBALERT upon ibat_lo_alert when ibat is below "+
                    "ibat_lo_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - en_iin_hi_alert: Interrupt request that causes an "+
                    "SMBALERT upon iin_hi_alert when iin is above "+
                    "iin_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[6] - en_vout_hi_alert: Interrupt request that causes an "+
                    "SMBALERT upon vout_hi_alert when vout is above "+
                    "vout_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[7] - en_vout_lo_alert: Interrupt request that causes an "+
                    "SMBALERT upon vout_lo_alert when vout is below "+
                    "vout_lo_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[8] - en_vin_hi_alert: Interrupt request that causes an "+
                    "SMBALERT upon vin_hi_alert when vin is above "+
                    "vin_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[9] - en_vin_lo_alert: Interrupt request that causes an "+
                    "SMBALERT upon vin_lo_alert when vin is below "+
                    "vin_lo_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[10] - en_vbat_hi_alert: Interrupt request that causes an "+
                    "SMBALERT upon vbat_hi_alert when vbat is above "+
                    "vbat_hi_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[11] - en_vbat_lo_alert: Interrupt request that causes an "+
                    "SMBALERT upon vbat_lo_alert when vbat is below "+
                    "vbat_lo_alert_limit."+
                    Environment.NewLine+Environment.NewLine+
                    "B[14] - en_bsr_done_alert: Interrupt request that causes an "+
                    "SMBALERT upon bsr_done_alert when the bsr (battery "+
                    "series resistance) measurement is finished."+
                    Environment.NewLine+Environment.NewLine+
                    "B[15] - To ensure high measurement accuracy, the telemetry "+
                    "system in the OBDEREN4162 has a nominal start-up time of "+
                    "approximately 12ms. Setting this interrupt request "+
                    "causes an SMBALERT telemetry_valid_alert when "+
                    "telemetry_valid indicates that the telemetry system's "+
                    "readings are valid. Note that the switching battery "+
                    "charger will not operate until this telemetry system "+
                    "warmup period has passed, regardless of the state of "+
                    "this setting"
                },
                { "0x0E",
                    "B[0] - en_bat_short_fault_alert: Interrupt request that "+
                    "causes an SMBALERT upon bat_short_fault_alert as "+
                    "indicated by bat_short_fault whereby charging is "+
                    "prohibited if a shorted battery is detected during the "+
                    "battery presence detection phase at the beginning of a "+
                    "charge cycle."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - en_bat_missing_fault_alert: Interrupt request that "+
                    "causes an SMBALERT upon bat_missing_fault_alert as "+
                    "indicated by bat_missing_fault whereby charging is "+
                    "prohibited if no battery is detected during the battery "+
                    "presence detection phase at the beginning of a charge "+
                    "cycle."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - en_max_charge_time_alert: Interrupt request that "+
                    "causes an SMBALERT upon max_charge_time_fault_alert "+
                    "as indicated by max_charge_time_fault whereby charging "+
                    "has terminated due to tchargetimer reaching "+
                    "max_charge_time."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - en_c_over_x_term_alert: Interrupt request that "+
                    "causes an SMBALERT upon c_over_x_term_alert as "+
                    "indicated by c_over_x_term whereby a battery charge "+
                    "cycle terminates due to ibat dropping below the "+
                    "c_over_x_threshold."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - en_timer_term_alert: Interrupt request that causes "+
                    "an SMBALERT upon timer_term_alert as indicated by "+
                    "timer_term whereby a battery charge cycle terminates "+
                    "due to tcvtimer reaching max_cv_time, the maximum "+
                    "time allowed in constant_voltage mode."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - en_ntc_pause_alert: Interrupt request that causes "+
                    "an SMBALERT upon ntc_pause_alert as indicated by "+
                    "ntc_pause whereby a battery charge cycle is interrupted "+
                    "due to thermistor_voltage out of range as set by the "+
                    "jeita_t1 through jeita_t6 values."+
                    Environment.NewLine+Environment.NewLine+
                    "B[6] - en_cc_cv_charge_alert: Interrupt request that "+
                    "causes an SMBALERT upon cc_cv_charge_alert as "+
                    "indicated by cc_cv_charge denoting the onset of the "+
                    "constant current / constant voltage phase of a battery "+
                    "charging cycle."+
                    Environment.NewLine+Environment.NewLine+
                    "B[7] - en_precharge_alert: Interrupt request that causes "+
                    "an SMBALERT upon precharge_alert as indicated by "+
                    "precharge denoting the onset of the precharge phase of "+
                    "a battery charging cycle."+
                    Environment.NewLine+Environment.NewLine+
                    "B[8] - en_charger_suspended_alert: Interrupt request that "+
                    "causes an SMBALERT upon charger_suspended_alert as "+
                    "indicated by charger_suspended whereby battery "+
                    "charging is terminated due to suspend_charger or "+
                    "thermistor_voltage out of jeita_t1 - jeita_t6 range."+
                    Environment.NewLine+Environment.NewLine+
                    "B[11] - en_battery_detection_alert: Interrupt request that "+
                    "causes an SMBALERT upon battery_detection_alert as "+
                    "indicated by battery_detection due to the OBDEREN4162 "+
                    "entering battery detection testing."+
                    Environment.NewLine+Environment.NewLine+
                    "B[12] - en_bat_detect_failed_fault_alert: Interrupt "+
                    "request that causes an SMBALERT upon "+
                    "bat_detect_failed_fault_alert as indicated by "+
                    "bat_detect_failed_fault due to an inability to source "+
                    "power to the battery during battery detection testing "+
                    "(usually due to either iin_limit_active or "+
                    "vin_uvcl_active)."
                },
                { "0x0F",
                    "B[0] - en_constant_voltage_alert: Interrupt request that "+
                    "causes a constant_voltage_alert SMBALERT upon "+
                    "constant_voltage indicating that the battery charger "+
                    "constant voltage regulation loop has taken control of "+
                    "the switching regulator."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - en_constant_current_alert: Interrupt request that "+
                    "causes a constant_current_alert SMBALERT upon "+
                    "constant_current indicating that the battery charger "+
                    "constant current regulation loop has taken control of "+
                    "the switching regulator."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - en_iin_limit_active_alert: Interrupt request that "+
                    "causes an iin_limit_active_alert SMBALERT upon "+
                    "iin_limit_active indicating that the input current "+
                    "regulation loop has taken control of the switching "+
                    "regulator."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - en_vin_uvcl_active_alert: Interrupt request that "+
                    "causes a vin_uvcl_active_alert SMBALERT upon "+
                    "vin_uvcl_active indicating that the undervoltage "+
                    "regulation loop has taken control of the switching "+
                    "regulator."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - en_thermal_reg_active_alert: Interrupt request that "+
                    "causes a thermal_reg_active_alert SMBALERT upon "+
                    "thermal_reg_active indicating that the icharge_dac is "+
                    "being dialed back to reduce internal die heating."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - en_ilim_reg_active_alert: Interrupt request that "+
                    "causes an ilim_reg_active_alert SMBALERT upon "+
                    "ilim_reg_active (VCSP-VCSN greater than 45mV). May "+
                    "indicate that the switching regulator is currently "+
                    "controlling power delivery based on a safety current "+
                    "limit. This should not occur under normal conditions "+
                    "and is likely the result of a circuit board fault. "+
                    "Alternately indicates that the switching regulator is in "+
                    "dropout (near 100% duty cycle) and is not regulating on "+
                    "any feedback control loop."
                },
                { "0x10",
                    "B[0:15] - Signed number that sets the start of the "+
                    "temperature region for thermal regulation. To prevent "+
                    "overheating, a thermal regulation feedback loop utilizing "+
                    "die_temp sets an upper limit on icharge_dac following a "+
                    "linear gradient from full scale (31) to minimum scale (0) "+
                    "between thermal_reg_start_temp and "+
                    "thermal_reg_end_temp. The default value of 17897 "+
                    "corresponds to 120°C."
                },
                { "0x11",
                    "B[0:15] - Signed number that sets the end of the "+
                    "temperature region for thermal regulation. To prevent "+
                    "overheating, a thermal regulation feedback loop utilizing "+
                    "die_temp sets an upper limit on icharge_dac following a "+
                    "linear gradient from full scale (31) to minimum scale (0) "+
                    "between thermal_reg_start_temp and "+
                    "thermal_reg_end_temp. The default value of 18130 "+
                    "corresponds to 125°C."
                },
                {"0x14",
                    "B[1] - mppt_en: Causes the Maximum Power-Point Tracking "+
                    "algorithm to run. The maximum power point algorithm "+
                    "takes control of the input undervoltage regulation "+
                    "control loop via the input_undervoltage_dac to seek the "+
                    "optimum power-point for resistive sources such as a "+
                    "long cable or solar panel."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - force_telemetry_on: Causes the telemetry system to "+
                    "operate at all times, including times when only battery "+
                    "power is available."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - telemetry_speed: Forces the telemetry system to take "+
                    "measurements at the higher rate of approximately once "+
                    "every 11ms whenever the telemetry system is on. When "+
                    "this bit is disabled, the telemetry system will slow down "+
                    "to about once every 5s to reduce power when not "+
                    "charging. "+
                    "Setting telemetry_speed to tel_high_speed in "+
                    "conjunction with force_telemetry_on with no input "+
                    "power available will increase battery drain. "+
                    "Enums: tel_high_speed = 1, tel_low_speed = 0."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - run_bsr: Causes the battery equivalent-series-resistance "+
                    "(bsr) measurement to be made as soon as a charge cycle "+
                    "starts or immediately if a charge cycle is already running."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - suspend_charger: Causes battery charging to be "+
                    "suspended. This setting should be used cautiously. For "+
                    "embedded battery systems where two wire interface "+
                    "communication relies on a minimum battery voltage, "+
                    "setting this bit could result in a deadlock that may "+
                    "require factory service to correct."
                },
                { "0x15",
                    "B[0:5] - Controls the target input current limit setting. The "+
                    "input current is limited by regulating charge current in "+
                    "response to the voltage across an external current sense "+
                    "resistor, RSNSI, between the CLP and CLN pins and is given "+
                    "by (iin_limit_target + 1) × "+
                    "500µV / RSNSI. "+
                    "Note that the OBDEREN4162 can only limit charge current "+
                    "based on this setting. It does not have the authority to "+
                    "block current from passing directly through to the system "+
                    "load. Connecting the system load to the battery, however, "+
                    "can allow total input current control."
                },
                { "0x16",
                    "B[0:7] - Controls the input undervoltage regulation setting. "+
                    "The regulation voltage, given by (input_undervoltage_setting + "+
                    "1) × 140.625mV, is the voltage at which the charge "+
                    "current will be reduced to prevent further droop in "+
                    "supply voltage due to a resistive source. If mppt_en is "+
                    "set, the MPPT algorithm will override this setting. The "+
                    "actual input undervoltage value can be read back from "+
                    "the input_undervoltage_dac"
                },
                {"0x19",
                    "B[0:15] - Setting this register to arm arms the ultra low-power "+
                    "ship and store mode. Ship mode does not take effect "+
                    "until the VIN pin drops below approximately 1V or "+
                    "immediately if VIN is already below 1V."+
                    "Enum: arm = 21325 "
                },
                {"0x1A",
                    "B[0:4] - Controls the target charge current regulation servo "+
                    "level. The charge current is regulated by servoing the "+
                    "voltage across an external current sense resistor, RSNSB, "+
                    "between the CSP and CSN pins. The servo voltage is "+
                    "given by (charge_current_setting + 1) × 1mV. The "+
                    "effective charge current, determined by the external "+
                    "resistor, RSNSB, is given by (charge_current_setting + "+
                    "1) × 1mV / RSNSB. icharge_dac will follow "+
                    "charge_current_settingunless thermal_reg_active is true "+
                    "or the JEITA algorithm, with en_jeita, has altered it."
                },
                {"0x1B",
                    "B[0:4] - Controls the final charge voltage regulation servo "+
                    "level. To maintain inherent over-charge protection, only "+
                    "Lithium Ion appropriate charge voltage values can be "+
                    "selected. The charge voltage setting can be computed "+
                    "from cell_count × (vcharge_setting × 12.5mV + "+
                    "3.8125V) where vcharge_setting ranges from 0 to 31 "+
                    "(4.2V max). vcharge_dac will follow vcharge_setting "+
                    "unless the advanced JEITA temperature control system "+
                    "(en_jeita) has altered it."+
                    "Enum: vcharge_lion_default = 31"
                },
                {"0x1C",
                    "B[0:15] - Signed number that sets the ibat A/D value used to "+
                    "qualify C/x detection and termination. The C/x level is "+
                    "based on the value for ibat which has a scaling factor of "+
                    "1.466µV / RSNSB amperes/LSB "
                },
                {"0x1D",
                    "B[0:15] - Sets the constant-voltage termination setting "+
                    "against which the tcvtimer is compared. The timer begins "+
                    "at the onset of the constant_voltage phase of charging "+
                    "and increments at one count per second."
                },
                {"0x1E",
                    "B[0:15] - Sets the total charge time termination setting "+
                    "against which the tchargetimer is compared. The default "+
                    "value of 0 disables the total charge time feature and "+
                    "prevents the tchargetimerfrom running."
                },
                {"0x1F",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T1 between JEITA regions "+
                    "R1 and R2. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage"
                },
                {"0x20",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T2 between JEITA regions "+
                    "R2 and R3. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage. "
                },
                {"0x21",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T3 between JEITA regions "+
                    "R3 and R4. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage"
                },
                {"0x22",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T4 between JEITA regions "+
                    "R3 and R4. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage."
                },
                {"0x23",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T5 between JEITA regions "+
                    "R5 and R6. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage. "
                },
                { "0x24",
                    "B[0:15] - Signed number that sets the JEITA temperature "+
                    "region transition temperature T6 between JEITA regions "+
                    "R6 and R7. The temperature is based on the thermistor "+
                    "reading from the telemetry system; "+
                    "RNTC = RNTCBIAS × (21829 - thermistor_voltage) / "+
                    "thermistor_voltage. "
                    },
                {"0x25",
                    "B[0:4] - vcharge_jeita_5: Sets the charge voltage to be used "+
                    "in JEITA region 5 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to vcharge_setting and can be calculated "+
                    "using vcharge_jeita_5 × 12.5mV + 3.8125V. The default "+
                    "value of 23 corresponds to 4.1V."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5:9] - vcharge_jeita_6: Sets the charge voltage to be used "+
                    "in JEITA region 6 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to vcharge_setting and can be calculated "+
                    "using vcharge_jeita_6 × 12.5mV + 3.8125V. The default "+
                    "value of 19 corresponds to 4.05V."
                },
                {"0x26",
                    "B[0:4] - vcharge_jeita_2: Sets the charge voltage to be used "+
                    "in JEITA region 2 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to vcharge_setting and can be calculated "+
                    "using vcharge_jeita_2 × 12.5mV + 3.8125V. The default "+
                    "value of 31 corresponds to 4.2V."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5:9] - vcharge_jeita_3: Sets the charge voltage to be used "+
                    "in JEITA region 3 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to vcharge_setting and can be calculated "+
                    "using vcharge_jeita_3 × 12.5mV + 3.8125V. The default "+
                    "value of 31 corresponds to 4.2V."+
                    Environment.NewLine+Environment.NewLine+
                    "B[10:14] - vcharge_jeita_4: Sets the charge voltage to be "+
                    "used in JEITA region 4 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to vcharge_setting and can be calculated "+
                    "using vcharge_jeita_4 × 12.5mV + 3.8125V. The default "+
                    "value of 23 corresponds to 4.1V."
                },
                {"0x27",
                    "B[0:4] - icharge_jeita_5: Sets the charge current to be used "+
                    "in JEITA region 5 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to charge_current_setting where the charge "+
                    "current can be calculated using (icharge_jeita_5 + 1) × "+
                    "1mV / RSNSB. The default value of 15 corresponds to a "+
                    "VCSP-VCSN servo voltage of 16mV which is half scale or C/2."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5:9] - icharge_jeita_6: Sets the charge current to be used "+
                    "in JEITA region 6 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to charge_current_setting where the charge "+
                    "current can be calculated using (icharge_jeita_6 + 1) × "+
                    "1mV / RSNSB. The default value of 15 corresponds to a "+
                    "VCSP-VCSN servo voltage of 16mV which is half scale or C/2."
                },
                {"0x28",
                    "B[0:4] - icharge_jeita_2: Sets the charge current to be used "+
                    "in JEITA region 2 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to charge_current_setting where the charge "+
                    "current can be calculated using (icharge_jeita_2 + 1) × "+
                    "1mV / RSNSB. The default value of 15 corresponds to a "+
                    "VCSP-VCSN servo voltage of 16mV which is half scale or C/2."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5:9] - icharge_jeita_3: Sets the charge current to be used "+
                    "in JEITA region 3 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to charge_current_setting where the charge "+
                    "current can be calculated using (icharge_jeita_3 + 1) × "+
                    "1mV / RSNSB. The default value of 31 corresponds to a "+
                    "VCSP-VCSN servo voltage of 32mV which is full scale."+
                    Environment.NewLine+Environment.NewLine+
                    "B[10:14] - icharge_jeita_4: Sets the charge current to be "+
                    "used in JEITA region 4 as illustrated in the JEITA "+
                    "Temperature Qualified Charging section. The value "+
                    "corresponds to charge_current_setting where the charge "+
                    "current can be calculated using (icharge_jeita_4 + 1) × "+
                    "1mV / RSNSB. The default value of 31 corresponds to a "+
                    "VCSP-VCSN servo voltage of 32mV which is full scale."
                },
                { "0x29",
                    "B[0] - en_jeita: Enables the JEITA temperature qualified "+
                    "charging system."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - en_c_over_x_term: Enables charge current based (C/x) "+
                    "battery charger termination as set by "+
                    "ibat dropping to the c_over_x_threshold in "+
                    "constant_voltage."
                },
                { "0x30",
                    "B[0:15] - If max_charge_time is written to a non zero value "+
                    "tchargetimer is the elapsed time in minutes since the "+
                    "beginning of a charge cycle. The OBDEREN4162 will terminate "+
                    "charging when tchargetimer reaches the value in "+
                    "max_charge_time. "
                },
                { "0x31",
                    "B[0:15] - This is the elapsed time in seconds since the "+
                    "battery charger has been in the constant_voltage phase "+
                    "of charging. If this value exceeds max_cv_time then "+
                    "charging is considered complete and will terminate."
                },
                { "0x34",
                    "B[0:12] - Real time battery charger state indicator. "+
                    "Individual bits are mutually "+
                    "exclusive.Enums: bat_detect_failed_fault = 4096,battery_detection = 2048,charger_suspended = 256,precharge = 128,cc_cv_charge = 64,ntc_pause = 32,timer_term = 16,c_over_x_term = 8,max_charge_time_fault = 4,bat_missing_fault = 2,bat_short_fault = 1 "
                },
                { "0x35",
                    "B[0:5] - Charge status indicator. Individual bits are "+
                    "mutually exclusive "+
                    "and are only active in charging states.Enums: "+
                    "ilim_reg_active = 32,thermal_reg_active = 16,vin_uvcl_active = 8,iin_limit_active = 4,constant_current = 2,constant_voltage = 1,charger_off = 0"
                },
                { "0x36",
                    "B[0] - thermistor_voltage_lo_alert: Alert that indicates "+
                    "that thermistor_voltage is below the value set by "+
                    "thermistor_voltage_lo_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_thermistor_voltage_lo_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - thermistor_voltage_hi_alert: Alert that indicates "+
                    "that thermistor_voltage is above the value set by "+
                    "thermistor_voltage_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_thermistor_voltage_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - bsr_hi_alert: Alert that indicates that bsr is above "+
                    "the value set by bsr_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_bsr_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - die_temp_hi_alert: Alert that indicates that die_temp "+
                    "is above the value set by die_temp_hi_alert_limit. This "+
                    "alert bit is cleared by writing it back to 0 with the "+
                    "remaining bits in this register set to 1s. It can also be "+
                    "cleared by clearing en_die_temp_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - ibat_lo_alert: Alert that indicates that ibat is below "+
                    "the value set by ibat_lo_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_ibat_lo_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - iin_hi_alert: Alert that indicates that iin is above "+
                    "the value set by iin_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_iin_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[6] - vout_hi_alert: Alert that indicates that vout is above "+
                    "the value set by vout_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vout_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[7] - vout_lo_alert: Alert that indicates that vout is "+
                    "below the value set by vout_lo_alert_limit. This alert "+
                    "bit is cleared by writing it back to 0 with the remaining "+
                    "bits in this register set to 1s. It can also be cleared by "+
                    "clearing en_vout_lo_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[8] - vin_hi_alert: Alert that indicates that vin is above "+
                    "the value set by vin_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vin_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[9] - vin_lo_alert: Alert that indicates that vin is below "+
                    "the value set by vin_lo_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vin_lo_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[10] - vbat_hi_alert: Alert that indicates that vbat is above "+
                    "the value set by vbat_hi_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vbat_hi_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[11] - vbat_lo_alert: Alert that indicates that vbat is below "+
                    "the value set by vbat_lo_alert_limit. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vbat_lo_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[14] - bsr_done_alert: Alert that indicates that the battery "+
                    "equivalent-series-resistance measurement is finished and a "+
                    "result is available in bsr. This alert bit is cleared by "+
                    "writing it back to 0 with the remaining bits in this "+
                    "register set to 1s. It can also be cleared by clearing "+
                    "en_bsr_done_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[15] - telemetry_valid_alert: Alert that indicates that the "+
                    "telemetry system warm-up time has expired and valid "+
                    "telemetry data is available from the serial port. This "+
                    "alert bit is cleared by writing it back to 0 with the "+
                    "remaining bits in this register set to 1s. It can also be "+
                    "cleared by clearing en_telemetry_valid_alert."
                },
                { "0x37",
                    "B[0] - bat_short_fault_alert: Alert that indicates that a "+
                    "bat_short_fault has been detected. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_bat_short_fault_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - bat_missing_fault_alert: Alert that indicates that a "+
                    "bat_missing_fault has been detected. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_bat_missing_fault_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - max_charge_time_fault_alert: Alert that indicates that "+
                    "the battery charge is in the max_charge_time_fault "+
                    "state. This alert bit is cleared by writing it back to 0 "+
                    "with the remaining bits in this register set to 1s. It can "+
                    "also be cleared by clearing en_max_charge_time_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - c_over_x_term_alert: Alert that indicates that the "+
                    "battery charge is in the c_over_x_term state. This alert "+
                    "bit is cleared by writing it back to 0 with the remaining "+
                    "bits in this register set to 1s. It can also be cleared by "+
                    "clearing en_c_over_x_term_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - timer_term_alert: Alert that indicates that the battery "+
                    "charge is in the timer_term state. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_timer_term_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - ntc_pause_alert: Alert that indicates that the battery "+
                    "charger is in the ntc_pause state. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_ntc_pause_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[6] - cc_cv_charge_alert: Alert that indicates that the "+
                    "battery charge is in the cc_cv_charge phase. This alert "+
                    "bit is cleared by writing it back to 0 with the remaining "+
                    "bits in this register set to 1s. It can also be cleared by "+
                    "clearing en_cc_cv_charge_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[7] - precharge_alert: Alert that indicates that the battery "+
                    "charger is in the precharge phase. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_precharge_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[8] - charger_suspended_alert: Alert that indicates the "+
                    "battery charger is in the charger_suspended state. This "+
                    "alert bit is cleared by writing it back to 0 with the "+
                    "remaining bits in this register set to 1s. It can also be "+
                    "cleared by clearing en_charger_suspended_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[11] - battery_detection_alert: Alert that indicates the "+
                    "battery charger is performing battery_detection. This "+
                    "alert bit is cleared by writing it back to 0 with the "+
                    "remaining bits in this register set to 1s. It can also be "+
                    "cleared by clearing en_battery_detection_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[12] - bat_detect_failed_fault_alert: Alert that indicates a "+
                    "bat_detect_failed_fault. This alert bit is cleared by "+
                    "writing it back to 0 with the remaining bits in this "+
                    "register set to 1s. It can also be cleared by clearing "+
                    "en_bat_detect_failed_fault_alert."
                },
                {"0x38",
                    "B[0] - constant_voltage_alert: Alert that indicates that "+
                    "charge_status is constant_voltage. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_constant_voltage_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - constant_current_alert: Alert that indicates that "+
                    "charge_status is constant_current. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_constant_current_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - iin_limit_active_alert: Alert that indicates that "+
                    "charge_status is iin_limit_active. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_iin_limit_active_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - vin_uvcl_active_alert: Alert that indicates that "+
                    "charge_status is vin_uvcl_active. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_vin_uvcl_active_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - thermal_reg_active_alert: Alert that indicates that "+
                    "charge_status is thermal_reg_active. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_thermal_reg_active_alert."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - ilim_reg_active_alert: Alert that indicates that "+
                    "charge_status is ilim_reg_active. This alert bit is "+
                    "cleared by writing it back to 0 with the remaining bits "+
                    "in this register set to 1s. It can also be cleared by "+
                    "clearing en_ilim_reg_active_alert."
                },
                { "0x39",
                    "B[0] - intvcc_gt_2p8v: Indicates that the INTVCC pin voltage "+
                    "is greater than the telemetry system lockout level (2.8V "+
                    "typical)."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - vin_gt_4p2v: Indicates that the VIN pin voltage is at "+
                    "least greater than the switching regulator undervoltage "+
                    "lockout level (4.2V typical)."+
                    Environment.NewLine+Environment.NewLine+
                    "B[2] - vin_gt_vbat: Indicates that the VIN pin voltage is "+
                    "sufficiently above the battery voltage to begin a charge "+
                    "cycle (typically +150mV)."+
                    Environment.NewLine+Environment.NewLine+
                    "B[3] - vin_ovlo: Indicates that input voltage shutdown "+
                    "protection is active due to an input voltage above its "+
                    "protection shut-down threshold of approximately 38.6V."+
                    Environment.NewLine+Environment.NewLine+
                    "B[4] - thermal_shutdown: Indicates that the OBDEREN4162 is in "+
                    "thermal shutdown protection due to an excessively high "+
                    "die temperature (typically 150°C)."+
                    Environment.NewLine+Environment.NewLine+
                    "B[5] - no_rt: Indicates that no frequency setting resistor is "+
                    "detected on the RT pin. The RT pin impedance detection "+
                    "circuit will typically indicate a missing RT resistor for "+
                    "values above 1.4MΩ. no_rt always indicates true when "+
                    "the battery charger is not enabled such as when there is "+
                    "no input power available."+
                    Environment.NewLine+Environment.NewLine+
                    "B[7] - cell_count_err: A cell count error will occur and "+
                    "charging will be inhibited if the CELLS0 and CELLS1 "+
                    "pins are programmed for more than 8 cells. cell_count_err "+
                    "always indicates true when telemetry is not enabled such "+
                    "as when the charger is not enabled."+
                    Environment.NewLine+Environment.NewLine+
                    "B[8] - en_chg: Indicates that the battery charger is active."
                },
                { "0x3A",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the per-cell battery voltage. The value "+
                    "is based on the A/D scaling factor for the battery voltage "+
                    "measurement which is cell_count × 192.4µV/LSB at the "+
                    "BATSENS+ pin."
                },
                { "0x3B",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the input voltage. The value is based on "+
                    "the A/D scaling factor for the input voltage measurement "+
                    "which is 1.649mV/LSB."
                },
                { "0x3C",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the vout voltage. The value is based on "+
                    "the A/D scaling factor for the output voltage "+
                    "measurement which is 1.653mV/LSB."
                },
                { "0x3D",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the battery current. The value is based "+
                    "on the A/D scaling factor for the charge current "+
                    "measurement (VCSP - VCSN) which is 1.466µV / RSNSB "+
                    "amperes/LSB. If the charger is not enabled the value "+
                    "represents drain on the battery and will be negative."
                },
                { "0x3E",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the input current (VCLP - VCLN). The "+
                    "value is based on the A/D scaling factor for the input "+
                    "current measurement which is 1.466µV / RSNSI "+
                    "amperes/LSB."
                },
                { "0x3F",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the die temperature. The value can be "+
                    "calculated from the A/D reading in °C as "+
                    "TDIE(°C) = die_temp × 0.0215°C/LSB - 264.4°C"
                },
                { "0x40",
                    "B[0:15] - Signed number that indicates the A/D "+
                    "measurement for the NTC pin voltage. The thermistor value "+
                    "can be determined by the expression RNTC = RNTCBIAS × "+
                    "thermistor_voltage / (21829 - thermistor_voltage)."
                },
                { "0x41",
                    "B[0:15] - Indicates the A/D measurement for the per-cell "+
                    "battery resistance. The battery resistance is relative to "+
                    "the battery charge current setting resistor, RSNSB, and "+
                    "can be computed in Ω from cell_count × bsr × RSNSB / "+
                    "500. If the charge current, ibat, is below "+
                    "icharge_over_10, bsr_questionable will be set"
                },
                { "0x42",
                    "B[0:2] - Indicates the OBDEREN4162 JEITA battery temperature "+
                    "region containing the thermistor_voltage. The temperature "+
                    "region consists of the values bounded by the transition "+
                    "temperatures jeita_t(R-1) and jeita_t(R)."
                },
                { "0x43",
                    "B[0:3] - Indicates the cell count value detected by the "+
                    "CELLS0 and CELLS1 pin strapping. cell_count always "+
                    "indicates 0 when the battery charger is not enabled such "+
                    "as when there is no input power available"+
                    Environment.NewLine+Environment.NewLine+
                    "B[8:11] - Indicates the chemistry of the battery being "+
                    "charged. For additional safety, application software can "+
                    "test this value to ensure that the correct version of the "+
                    "OBDEREN4162 (OBDEREN4162-L, OBDEREN4162-F or OBDEREN4162-S) is "+
                    "populated on the circuit board"
                },
                {"0x44",
                    "B[0:4] - Indicates the actual charge current setting applied "+
                    "to the charge current digital to analog converter. "+
                    "icharge_dac is ramped up/down to implement digital "+
                    "soft-start/stop. The OBDEREN4162 sets the value of "+
                    "icharge_dac based on charger_state, thermistor_voltage, "+
                    "and charger settings including charge_current_setting, "+
                    "icharge_jeita_2 through icharge_jeita_6, jeita_t1 "+
                    "through jeita_t6 and en_jeita. "
                },
                { "0x45",
                    "B[0:4] - This is the actual battery voltage setting applied "+
                    "to the charge voltage digital to analog converter. The "+
                    "OBDEREN4162 sets the value of vcharge_dac based on "+
                    "charger_state, thermistor_voltage, and charger settings "+
                    "including vcharge_setting, vcharge_jeita_2through "+
                    "vcharge_jeita_6, jeita_t1 through jeita_t6, "+
                    "thermistor_voltage and en_jeita. The charge voltage "+
                    "setting can be computed from cell_count × (vcharge_setting "+
                    "× 12.5mV + 3.8125V) where vcharge_setting ranges from "+
                    "0 to 31 (4.2V max)."
                },
                {"0x46",
                    "B[0:5] - Indicates the actual input current limit. The "+
                    "iin_limit_dac will follow the value programmed in "+
                    "iin_limit_target. The input current will be regulated to a "+
                    "maximum value given by (iin_limit_dac + 1) × 500µV "+
                    "/ RSNSI."
                },
                {"0x47",
                    "B[0:15] - Signed number that is a digitally filtered version "+
                    "of the A/D measurement of vbat. The value is based on "+
                    "the A/D scaling factor for the battery voltage "+
                    "measurement which is cell_count × 192.4µV/LSB at the "+
                    "BATSENS+ pin"
                },
                { "0x48",
                    "B[0:15] - Signed number that is the battery charge current "+
                    "that existed during the battery series resistance "+
                    "measurement. The value is based on the A/D value, ibat, "+
                    "which has a scaling factor of 1.466µV / RSNSB "+
                    "amperes/LSB."
                },
                { "0x4A",
                    "B[0] -Indicates that the telemetry system autozero "+
                    "amplifiers have had sufficient time, approximately 12ms, "+
                    "to null their offsets."+
                    Environment.NewLine+Environment.NewLine+
                    "B[1] - Indicates that the battery series resistance "+
                    "measurement is questionable due to low signal, "+
                    "specifically that ibat was less than icharge_over_10, when "+
                    "the last battery series resistance (bsr) measurement was "+
                    "taken. bsr_charge_current contains the ibat A/D value "+
                    "present when the battery series resistance measurement "+
                    "was made."
                },{
                    "0x4B",
                    "B[0:7] - Input undervoltage regulation digital to analog "+
                    "converter value. The regulation voltage is given by "+
                    "(input_undervoltage_dac + 1) × 140.625mV. If enabled, "+
                    "the MPPT algorithm will directly manipulate this value. "+
                    "Otherwise it will follow input_undervoltage_setting"
                }
            };

        /// <summary>
        /// Builds the view in a fixed order: markup first, then the view model, then the binding
        /// context. The product lookup has to succeed before anything is bound. If any cast or
        /// index in the lookup fails, the constructor throws and no control is produced.
        /// </summary>
        public EngineeringOBDEREN4162()
        {
            // Creates the child controls declared in the control's markup. It runs first so that
            // the bindings declared there already exist when DataContext is assigned below, and
            // they resolve against the view model immediately.
            InitializeComponent();


            // Takes the first entry of DataContextLocator.windows, so that collection must hold at
            // least one item when this control is created. The "as MainWindowViewModel" cast gives
            // null for any other type, and reading ProductInstance from that null throws
            // NullReferenceException. The second "as" gives null instead of throwing when the
            // product is not a RootViewModelOBDEREN4162, so a mismatched product reaches the next
            // line as null.
            RootViewModelOBDEREN4162 productInstance = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelOBDEREN4162;
            // Wraps the product in a new engineering view model and keeps it in a member. Each
            // construction of this control therefore gets its own view model instance, built over
            // whichever product the first window holds at that moment.
            engineeringOBDEREN4162ViewModel = new EngineeringOBDEREN4162ViewModel(productInstance);
            // Makes the new view model the binding source for this control and, through inherited
            // DataContext, for the child controls created above that do not set their own.
            DataContext = engineeringOBDEREN4162ViewModel;
        }

    }
}
