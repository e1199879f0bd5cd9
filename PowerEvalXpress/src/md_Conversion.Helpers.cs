/*
 * Converts between engineering values and the packed register formats of a PMBus-style power
 * controller, and moves bytes to and from it over Aardvark or SDP I2C adapters. The scale and
 * limit helpers split a value into an exponent from EXP_Select and a mantissa in bits 0-10, with
 * the exponent in bits 11-15. They store both halves in the per-device arrays of md_Declarations,
 * indexed by id, and then push them with Set_Val. Check_File repeats the same arithmetic and
 * compares the results with the register snapshot in Reg_Value_Temp. fetch_blackbox parses a
 * space-separated dump into block, which bb_status_word_calc then reads, along with the bb_flags
 * and bb_fault_flags arrays. The trim helpers do interpolation and bisection steps on float
 * bounds.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using isAvk = TotalPhase.AardvarkApi;
using ADIAPi = sdpApi1;

namespace Power_EvalXpress;

public partial class md_Conversion
{

    /// <summary>
    /// Returns true only if every register recomputed from Board_Temp equals its stored value in
    /// Reg_Value_Temp; it stops at the first mismatch. Each check packs a value as mantissa +
    /// exponent * 2^11. For example, if EXP_Select gives f = -9 for e = 0.5, then h = round(0.5 *
    /// 512) = 256 and p = 256 + i * 2048, where i is f passed through Compliment("R", f, 5).
    /// </summary>
    public static bool Check_File(int id)
    {
        var c = false;
        c = true;
        float e;
        int f;
        int h;
        int i;
        int l;
        int p;

        // The first check uses the ratio Board_Temp[9] * Board_Temp[11] / Board_Temp[10] and
        // compares it with the register that Ext_Add_Conv maps from 65113.
        e = (float)((double)md_Declarations.Board_Temp[9, id] * md_Declarations.Board_Temp[11, id] /
                    md_Declarations.Board_Temp[10, id]);
        f = EXP_Select(e, 1023);
        h = (int)Math.Round(e / Math.Pow(2.0, f));
        i = (int)Math.Round((double)Compliment("R", f, 5));
        l = h;
        p = (int)Math.Round(l + i * Math.Pow(2.0, 11.0));

        if (p != md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(65113, "4G")), id])
        {
            c = false;
            return c;
        }

        // The second check uses the reciprocal of Board_Temp[1] * ((Board_Temp[29] +
        // Board_Temp[30]) / Board_Temp[30]) / Board_Temp[2], so the gain is inverted before it is
        // packed.
        e = (float)((double)md_Declarations.Board_Temp[1, id] * ((md_Declarations.Board_Temp[29, id] +
                                                                  md_Declarations.Board_Temp[30, id]) / md_Declarations
                                                                     .Board_Temp[30, id]) /
                    md_Declarations.Board_Temp[2, id]);
        e = 1f / e;
        f = EXP_Select(e, 1023);
        h = (int)Math.Round(e / Math.Pow(2.0, f));
        i = (int)Math.Round((double)Compliment("R", f, 5));
        l = h;
        p = (int)Math.Round(l + (double)i * Math.Pow(2.0, 11.0));

        if (p != md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(65112, "4G")), id])
        {
            c = false;
            return c;
        }

        e = (float)md_Declarations.Board_Temp[3, id];
        f = EXP_Select(e, 1023);
        h = (int)Math.Round(e / Math.Pow(2.0, f));
        i = (int)Math.Round((double)Compliment("R", f, 5));
        l = h;
        p = (int)Math.Round(l + (double)i * Math.Pow(2.0, 11.0));

        if (p != md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(56, "4G")), id])
        {
            c = false;
            return c;
        }

        // Bit 0 of this register selects an entry of CS_Range_Usable. Bit 1 is masked but not
        // shifted, so f is either 0 or 2, and any nonzero value forces index 2.
        e = md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(65103, "4G")), id] & 1;
        f = md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(65103, "4G")), id] & 2;

        if (f == 0)
        {
            e = (float)(md_Declarations.CS_Range_Usable[(int)Math.Round(e)] / md_Declarations.Board_Temp[3, id]);
        }
        else
        {
            e = (float)(md_Declarations.CS_Range_Usable[2] / md_Declarations.Board_Temp[3, id]);
        }

        // This check uses only the exponent. It is compared with bits 11-15 of three registers,
        // because masking with 63488 and dividing by 2^11 leaves a value from 0 to 31.
        e = EXP_Select(e, 1023);
        p = (int)Math.Round((double)Compliment("R", e, 5));

        var s = (int)Math.Round((md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(70, "4G")), id] &
                                 63488) / Math.Pow(2.0, 11.0));
        if (p != s)
        {
            c = false;
            return c;
        }

        s = (int)Math.Round((md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(74, "4G")), id] &
                             63488) / Math.Pow(2.0, 11.0));
        if (p != s)
        {
            c = false;
            return c;
        }

        s = (int)Math.Round((md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(75, "4G")), id] &
                             63488) / Math.Pow(2.0, 11.0));
        if (p != s)
        {
            c = false;
            return c;
        }

        // The divider ratio Board_Temp[6] / (Board_Temp[5] + Board_Temp[6]) must match two
        // registers, and both must hold the same packed word.
        e = (float)(md_Declarations.Board_Temp[6, id] / (md_Declarations.Board_Temp[5, id] +
                                                         md_Declarations.Board_Temp[6, id]));
        f = EXP_Select(e, 1023);
        h = (int)Math.Round(e / Math.Pow(2.0, f));
        i = (int)Math.Round((double)Compliment("R", f, 5));
        l = h;
        p = (int)Math.Round(l + i * Math.Pow(2.0, 11.0));

        if (p != md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(42, "4G")), id])
        {
            c = false;
            return c;
        }

        if (p != md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(41, "4G")), id])
        {
            c = false;
            return c;
        }

        // This reuses the ratio e from the previous check. It derives a separate exponent for 1.6
        // / e, with 2^16 as the second argument, and compares it with bits 0-4 of another
        // register.
        e = (float)(1.6 / e);
        f = EXP_Select(e, (int)Math.Round(Math.Pow(2.0, 16.0)));
        p = (int)Math.Round((double)Compliment("R", f, 5));

        s = md_Declarations.Reg_Value_Temp[Conversions.ToInteger(Ext_Add_Conv(32, "4G")), id] & 31;
        if (p != s)
        {
            c = false;
            return c;
        }

        return c;
    }

    /// <summary>
    /// Maps a first-fault code to its text name. Codes 0 to 20 each have a name, and any other
    /// code, including a negative one, returns "No Fault", the same as 0.
    /// </summary>
    public static string First_Flag_Conv(int val, int id)
    {
        string c = null;

        switch (val)
        {
            case 0:
                c = "No Fault";
                break;
            case 1:
                c = "VOUT_OV";
                break;
            case 2:
                c = "VOUT_OV_FAST";
                break;
            case 3:
                c = "VOUT_UV";
                break;
            case 4:
                c = "IOUT_OC_LV";
                break;
            case 5:
                c = "VIN_OV";
                break;
            case 6:
                c = "VIN_UV";
                break;
            case 7:
                c = "OT";
                break;
            case 8:
                c = "TON_MAX";
                break;
            case 9:
                c = "POUT_OP";
                break;
            case 10:
                c = "GPIO1";
                break;
            case 11:
                c = "GPIO2";
                break;
            case 12:
                c = "GPIO3";
                break;
            case 13:
                c = "GPIO4";
                break;
            case 14:
                c = "IOUT_OC";
                break;
            case 15:
                c = "IOUT_OC_FAST";
                break;
            case 16:
                c = "IOUT_UC";
                break;
            case 17:
                c = "IOUT_UC_FAST";
                break;
            case 18:
                c = "IIN_OC";
                break;
            case 19:
                c = "IIN_OC_FAST";
                break;
            case 20:
                c = "ISHARE";
                break;
            default:
                c = "No Fault";
                break;
        }

        return c;
    }


    /// <summary>
    /// Packs an exponent and a mantissa into one word, boxed as a double. For example, exp 30 and
    /// man 512 give 30 * 2048 + 512 = 61952. No masking is done, so a negative or out-of-range part
    /// spills into the other field.
    /// </summary>
    public static object CMB_E_M(int exp, int man)
    {
        object c = null;
        c = exp * Math.Pow(2.0, 11.0) + man;
        return c;
    }

    /// <summary>
    /// Derives the current-sense gain and the shared exponent of the current limits for one device,
    /// then writes both groups with Set_Val. Set_Val runs after all the arrays are filled.
    /// </summary>
    public static void IOUT_Scale_Conv(int id)
    {
        var c = (float)md_Declarations.Board_trim[2, id];

        // The exponent is stored before the mantissa, because the mantissa is computed as c /
        // 2^exponent from the value just stored.
        md_Declarations.IOUT_Cal_Gain[0, id] = EXP_Select(c, 1023);
        md_Declarations.IOUT_Cal_Gain[1, id] = (int)Math.Round(c / Math.Pow(2.0, md_Declarations.IOUT_Cal_Gain[0, id]));


        // The full-scale range is chosen the same way as in Check_File. When CS2_Sense is 0, the
        // index comes from CS2_Range_Reg; otherwise the index is fixed at 2.
        if (md_Declarations.CS2_Sense[id] == 0)
        {
            c = (float)(md_Declarations.CS_Range[md_Declarations.CS2_Range_Reg[id]] /
                        md_Declarations.Board_trim[2, id]);
        }
        else
        {
            c = (float)(md_Declarations.CS_Range[2] / md_Declarations.Board_trim[2, id]);
        }

        // A single exponent is shared by the three output-current limit arrays, so those limits
        // are sent as one group under "IOUT_LIMITS_EXP".
        c = EXP_Select(c, 1023);
        md_Declarations.IOUT_OC_FAULT_LIMIT[0, id] = c;
        md_Declarations.IOUT_OC_WARN_LIMIT[0, id] = c;
        md_Declarations.IOUT_UC_FAULT_LIMIT[0, id] = c;

        Set_Val("IOUT_Cal_Gain", id);
        Set_Val("IOUT_LIMITS_EXP", id);
    }

    /// <summary>
    /// Computes both output-voltage divider ratios and the voltage exponent, then writes all three.
    /// The monitor ratio uses Board_trim[4] and the loop ratio uses Board_trim[3], each over the
    /// same Board[6] leg.
    /// </summary>
    public static void VOUT_Scale_Conv(int id)
    {
        var c = (float)((double)md_Declarations.Board[6, id] /
                        (md_Declarations.Board_trim[4, id] + md_Declarations.Board[6, id]));
        md_Declarations.VOUT_Scale_Monitor[0, id] = EXP_Select(c, 1023);
        md_Declarations.VOUT_Scale_Monitor[1, id] = (int)Math.Round(c / Math.Pow(2.0, md_Declarations.VOUT_Scale_Monitor[0, id]));

        c = (float)(md_Declarations.Board[6, id] / (md_Declarations.Board_trim[3, id] + md_Declarations.Board[6, id]));
        md_Declarations.VOUT_Scale_Loop[0, id] = EXP_Select(c, 1023);
        md_Declarations.VOUT_Scale_Loop[1, id] = (int)Math.Round(c / Math.Pow(2.0, md_Declarations.VOUT_Scale_Loop[0, id]));


        // VOUT_EXP is derived from 1.6 divided by the loop ratio, which is still held in c at this
        // point, and uses 2^16 as the EXP_Select limit.
        c = (float)(1.6 / c);
        md_Declarations.VOUT_EXP[id] = EXP_Select(c, (int)Math.Round(Math.Pow(2.0, 16.0)));


        Set_Val("VOUT_Scale_Monitor", id);
        Set_Val("VOUT_Scale_Loop", id);
        Set_Val("VOUT_EXP", id);
    }

    /// <summary>
    /// Updates only the monitor ratio. Unlike VOUT_Scale_Conv, it derives VOUT_EXP from 1.6 divided
    /// by the monitor ratio.
    /// </summary>
    public static void V_scale_monitor(int id)
    {
        var c = (float)((double)md_Declarations.Board[6, id] /
                        (md_Declarations.Board_trim[4, id] + md_Declarations.Board[6, id]));
        md_Declarations.VOUT_Scale_Monitor[0, id] = EXP_Select(c, 1023);
        md_Declarations.VOUT_Scale_Monitor[1, id] = (int)Math.Round(c / Math.Pow(2.0, md_Declarations.VOUT_Scale_Monitor[0, id]));

        c = (float)(1.6 / c);
        md_Declarations.VOUT_EXP[id] = EXP_Select(c, (int)Math.Round(Math.Pow(2.0, 16.0)));

        Set_Val("VOUT_Scale_Monitor", id);
        Set_Val("VOUT_EXP", id);
    }

    /// <summary>
    /// Updates only the loop ratio and sends it, leaving VOUT_EXP unchanged.
    /// </summary>
    public static void V_scale_loop(int id)
    {
        var c = (float)(md_Declarations.Board[6, id] / (md_Declarations.Board_trim[3, id] + md_Declarations.Board[6, id]));
        md_Declarations.VOUT_Scale_Loop[0, id] = EXP_Select(c, 1023);
        md_Declarations.VOUT_Scale_Loop[1, id] = (int)Math.Round(c / Math.Pow(2.0, md_Declarations.VOUT_Scale_Loop[0, id]));
        Set_Val("VOUT_Scale_Loop", id);
    }

    /// <summary>
    /// Stores the input-current scale Board[10] / (Board[9] * Board[11]) and derives the exponent
    /// of the input overcurrent limits from the fast fault limit plus 10 percent.
    /// </summary>
    public static void IIN_Scale_Conv(int id)
    {
        float c;
        md_Declarations.Input_Current[1, id] =(float) (md_Declarations.Board[10, id] /
                                                 (md_Declarations.Board[9, id] * md_Declarations.Board[11, id]));
        // Get_Val is called for the fast limit just before its entry [2] is read, so the 1.1
        // factor is applied to the value fetched for this device.
        Get_Val("IIN_FAST_OC_FAULT_LIMIT", id);
        c = (float)(md_Declarations.IIN_FAST_OC_FAULT_LIMIT[2, id] * 1.1);
        
        c = EXP_Select(c, 1023);
        md_Declarations.IIN_OC_FAULT_LIMIT[0, id] = c;
        
        Set_Val("IIN_LIMITS_EXP", id);
    }

    /// <summary>
    /// Converts a fast overcurrent setting in either direction. Type "G" multiplies by the factor
    /// and divides by Board[3], and any other type applies the inverse. The factor is 9.52 when
    /// CS2_Sense is 1 and 0.952 otherwise. For example, with val 10, Board[3] 0.5 and sense 0, "G"
    /// gives 19.04, and the reverse conversion of 19.04 gives 10 again.
    /// </summary>
    public static float IOUT_OC_FAST_SETTING_CONV(float val, int id, string type)
    {
        float c = 0;

        if (type == "G")
        {
            if (md_Declarations.CS2_Sense[id] == 1)
            {
                c = (float)(val * 9.52 / md_Declarations.Board[3, id]);
            }
            else
            {
                c = (float)(val * 0.952 / md_Declarations.Board[3, id]);
            }
        }
        else
        {
            if (md_Declarations.CS2_Sense[id] == 1)
            {
                c = (float)(val * md_Declarations.Board[3, id] / 9.52);
            }
            else
            {
                c = (float)(val * md_Declarations.Board[3, id] / 0.952);
            }
        }

        return c;
    }

    /// <summary>
    /// Both branches evaluate 0.472 * (63 - val), so a code of 63 gives "0" and larger codes give
    /// negative text. For example, val 13 gives "23.6", and val 70 gives -3.304, shown as "-3.3".
    /// </summary>
    public static string IOUT_UC_FAST_SETTING_CONV(int val, int id)
    {
        string c = null;

        if (val < 63)
        {
            c = ROUND_VAL((float)(0.472 * (63 - val)), 2);
        }
        else
        {
            c = ROUND_VAL((float)(0.472 * (-val + 63)), 2);
        }

        return c;
    }

    /// <summary>
    /// Converts between a code and an overvoltage threshold that scales with Output_Voltage[1, id].
    /// For example, with an output of 1.0, type "G" with code 63 gives (0.8 + 0.8) * 1.0 = 1.6, and
    /// the inverse of 1.6 gives (1.6 - 0.8) * 63 / 0.8 = 63.
    /// </summary>
    public static float VOUT_OV_FAST_SETTING_Conv(float val, int id, string type)
    {
        float c = 0;

        if (type == "G")
        {
            c = (float)((0.8 + val * 0.8 / 63.0) * md_Declarations.Output_Voltage[1, id]);
        }
        else
        {
            c = (float)((val / md_Declarations.Output_Voltage[1, id] - 0.8) * 63.0 / 0.8);
        }

        return c;
    }

    /// <summary>
    /// Math.Round on the widened double rounds midpoints to the even digit by default.
    /// Convert.ToString formats the number with the current culture, so the decimal separator can
    /// vary.
    /// </summary>
    public static string ROUND_VAL(float val, int dec_place)
    {
        var c = Convert.ToString(Math.Round(val, dec_place));
        return c;
    }

    /// <summary>
    /// Decodes a PMBus linear word. The 16-bit string splits into a 5-bit exponent on the left and
    /// an 11-bit mantissa on the right. Each field passes through Compliment("G", ...), and the
    /// result is mantissa * 2^exponent. lower_bit is decimal text. For example, upper 210 and lower
    /// "32" give 53792, whose fields are 26 and 544 before the sign step.
    /// </summary>
    public static float PMBUS_Converstion(string lower_bit, int upper_bit)
    {
        float c = 0;
        int e = (int)Math.Round((upper_bit * 256 + Conversions.ToDouble(lower_bit)));
        var f = Convert.ToString(e, 2).PadLeft(16, '0');
        int h = Convert.ToInt32(Strings.Right(f, 11), 2);
        var i = Convert.ToInt32(Strings.Left(f, 5), 2);

        int l = (int)Math.Round((double)Compliment("G", h, 11));
        int p = (int)Math.Round((double)Compliment("G", i, 5));

        c = (float)(l * Math.Pow(2.0, p));
        return c;
    }

    /// <summary>
    /// Output voltage uses no exponent in the word. The 16-bit value is scaled by the device's
    /// stored VOUT_EXP, so VOUT_Scale_Conv or V_scale_monitor must have set that exponent first.
    /// </summary>
    public static float Voltage_Converstion_BB(string lower_bit, int upper_bit, int id)
    {
        float c = 0;
        var e = (int)Math.Round((upper_bit * 256 + Conversions.ToDouble(lower_bit)));

        c = (float)(e * Math.Pow(2.0, md_Declarations.VOUT_EXP[id]));
        return c;
    }

    /// <summary>
    /// Rebuilds the 16-bit status word of each of the 16 black-box records from block fields 3
    /// (high byte) and 2 (low byte) as a 16-character binary string. For example, "8" and "65" give
    /// 2113, which is "0000100001000001". The return value is always 0.
    /// </summary>
    public static float bb_status_word_calc(int id)
    {
        for (int c = 0; c <= 15; c++)
        {
            md_Declarations.bb_status_word[c, id] = Convert.ToString(256 *
                                                                     Conversions.ToInteger(md_Declarations.block[3, c,
                                                                         id]) + Conversions.ToInteger(
                                                                         md_Declarations.block[2, c, id]), 2).PadLeft(16,
                '0');
        }

        return 0;
    }

    /// <summary>
    /// Parses a space-separated byte dump into block[field, record, id], starting at token 1. A
    /// record has 42 field slots, and l advances after slot 41. Field 0 takes three tokens, least
    /// significant first. Fields 1-12 keep the raw token. Fields 13-32 take two tokens, decoded as
    /// PMBus linear, except field 15, which is decoded with VOUT_EXP. Slots 33-41 each consume one
    /// token without storing it.
    /// </summary>
    public static float fetch_blackbox(string store, int id)
    {
        string c;
        c = "Rec_no Rec_no Rec_no FIRST_FAULT_ID STATUS_WORD STATUS_WORD STATUS_VOUT STATUS_IOUT STATUS_INPUT STATUS_TEMP STATUS_CML STATUS_OTHER STATUS_MFR_SPECIFIC STATUS_UNKNOWN STATUS_UNKNOWN READ_VIN READ_IIN READ_OUT READ_IOUT READ_TEMP_1 READ_TEMP_2 READ_TEMP_3 READ_DUTY_CYCLE READ_FQ READ_POUT";

        var e = Strings.Split(store, " ");
        var f = Strings.Split(c, " ");

        int i = 0;
        int l = 0;
        int x = e.Length - 1;
        // s is advanced inside the loop body to skip the extra tokens of multi-byte fields, so the
        // loop counts tokens rather than fields.
        for (int s = 1; s <= x; s++)
        {
            if (i == 0)
            {
                md_Declarations.block[i, l, id] = (Conversions.ToDouble(e[s]) + 256 * Conversions.ToDouble(e[s + 1]) +
                                                   65536 * Conversions.ToDouble(e[s + 2])).ToString();
                s = s + 2;
            }

            if (i <= 12 & i != 0)
            {
                md_Declarations.block[i, l, id] = e[s];
            }

            if (i > 12 & i < 33 & i != 15)
            {
                md_Declarations.block[i, l, id] = PMBUS_Converstion(e[s], Conversions.ToInteger(e[s + 1])).ToString();
                s = s + 1;
            }

            if (i == 15)
            {
                md_Declarations.block[i, l, id] = Voltage_Converstion_BB(e[s], Conversions.ToInteger(e[s + 1]), id)
                    .ToString();
                s = s + 1;
            }

            i = i + 1;
            if (i == 42)
            {
                l = l + 1;
                i = 0;
            }
        }

        int bit;
        int[] htemp = new int[8];

// Put Faults and Warnings flags into bb_flags and bb_fault_flags variables
        bit = 0;
        // For each of the 16 records, the bytes in fields 4-8 and 10 are split into bits with
        // htemp[d] = (value & 2^d) / 2^d. Selected bits are then copied to fixed slots of bb_flags
        // and bb_fault_flags. These fields must hold integer text, which the raw-token fields 1-12
        // provide.
        do
        {
            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[4, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_flags[0, bit, id] = htemp[1];
            md_Declarations.bb_fault_flags[14, bit, id] = htemp[2];
            md_Declarations.bb_flags[1, bit, id] = htemp[3];
            md_Declarations.bb_fault_flags[9, bit, id] = htemp[4];
            md_Declarations.bb_flags[2, bit, id] = htemp[5];
            md_Declarations.bb_flags[3, bit, id] = htemp[6];
            md_Declarations.bb_fault_flags[7, bit, id] = htemp[7];

            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[5, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_fault_flags[15, bit, id] = htemp[1];
            md_Declarations.bb_fault_flags[6, bit, id] = htemp[3];
            md_Declarations.bb_fault_flags[2, bit, id] = htemp[4];
            md_Declarations.bb_flags[4, bit, id] = htemp[5];
            md_Declarations.bb_fault_flags[10, bit, id] = htemp[6];
            md_Declarations.bb_fault_flags[0, bit, id] = htemp[7];

            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[6, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_fault_flags[4, bit, id] = htemp[2];
            md_Declarations.bb_flags[5, bit, id] = htemp[3];
            md_Declarations.bb_fault_flags[12, bit, id] = htemp[4];
            md_Declarations.bb_fault_flags[11, bit, id] = htemp[7];

            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[7, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_flags[6, bit, id] = htemp[6];
            md_Declarations.bb_fault_flags[13, bit, id] = htemp[7];

            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[8, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_flags[7, bit, id] = htemp[1];
            md_Declarations.bb_flags[8, bit, id] = htemp[4];
            md_Declarations.bb_flags[9, bit, id] = htemp[5];
            md_Declarations.bb_flags[10, bit, id] = htemp[6];
            md_Declarations.bb_flags[11, bit, id] = htemp[7];

            for (int d = 0; d <= 7; d++)
                htemp[d] = (int)Math.Round((Conversions.ToLong(md_Declarations.block[10, bit, id]) &
                                                (long)Math.Round(Math.Pow(2.0, d))) / Math.Pow(2.0, d));
            md_Declarations.bb_fault_flags[8, bit, id] = htemp[0];
            md_Declarations.bb_fault_flags[1, bit, id] = htemp[1];
            md_Declarations.bb_fault_flags[3, bit, id] = htemp[2];
            md_Declarations.bb_fault_flags[5, bit, id] = htemp[3];
            md_Declarations.bb_fault_flags[16, bit, id] = htemp[4];
            md_Declarations.bb_fault_flags[17, bit, id] = htemp[5];
            md_Declarations.bb_fault_flags[18, bit, id] = htemp[6];
            md_Declarations.bb_fault_flags[19, bit, id] = htemp[7];

            bit = bit + 1;
        } while (!(bit == 16));

        return 0;
    }

    /// <summary>
    /// Compares two byte arrays by content. The same reference, including both null, counts as
    /// equal, and exactly one null counts as unequal. The length is checked before the element
    /// loop.
    /// </summary>
    public static bool ArraysEqual(byte[] first, byte[] second)
    {
        if (first == second)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        if (first.Length != second.Length)
        {
            return false;
        }

        for (int i = 0, loopTo = first.Length - 1; i <= loopTo; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Encrypts the ASCII bytes of input with Rijndael in ECB mode and returns Base64 text. The
    /// 32-byte key is built from the MD5 hash of pass, copied at offset 0 and again at offset 15,
    /// so byte 15 ends up as hash byte 0. Any exception returns "FAIL". Characters outside ASCII
    /// are turned into '?' before encryption.
    /// </summary>
    public static string AES_Encrypt(string input, string pass)
    {
        string c = null;
        var e = new System.Security.Cryptography.RijndaelManaged();
        var f = new System.Security.Cryptography.MD5CryptoServiceProvider();
        string h = "";


        try
        {
            var i = new byte[32];
            var l = f.ComputeHash(System.Text.Encoding.ASCII.GetBytes(pass));

            Array.Copy(l, 0, i, 0, 16);
            Array.Copy(l, 0, i, 15, 16);
            e.Key = i;
            e.Mode = System.Security.Cryptography.CipherMode.ECB;
            var p = e.CreateEncryptor();
            var s = System.Text.Encoding.ASCII.GetBytes(input);


            h = Convert.ToBase64String(p.TransformFinalBlock(s, 0, s.Length));
            return h;
        }
        catch (Exception)
        {
            c = "FAIL";
        }

        return c;
    }

    /// <summary>
    /// Reverses AES_Encrypt by building the key the same way from pass. The key layout must stay
    /// identical in both methods, or data can no longer be decrypted. Invalid Base64, a wrong pass
    /// or a padding error returns "FAIL".
    /// </summary>
    public static string AES_Decrypt(string input, string pass)
    {
        string c = null;
        var e = new System.Security.Cryptography.RijndaelManaged();
        var f = new System.Security.Cryptography.MD5CryptoServiceProvider();
        string h = "";


        try
        {
            var i = new byte[32];
            var l = f.ComputeHash(System.Text.Encoding.ASCII.GetBytes(pass));

            Array.Copy(l, 0, i, 0, 16);
            Array.Copy(l, 0, i, 15, 16);
            e.Key = i;
            e.Mode = System.Security.Cryptography.CipherMode.ECB;
            var p = e.CreateDecryptor();
            var s = Convert.FromBase64String(input);


            h = System.Text.Encoding.ASCII.GetString(p.TransformFinalBlock(s, 0, s.Length));
            return h;
        }
        catch (Exception)
        {
            c = "FAIL";
        }


        return c;
    }

    /// <summary>
    /// Writes the two stored mask tables through block_read_write: 32 bytes with command 244, then
    /// 22 bytes with command 245. Both tables are passed by ref.
    /// </summary>
    public static void unmask_all(int id)
    {
        int write_length = 32;
        md_Aardvark_RALDAREN.block_read_write(id, 244, "W", ref md_Declarations.cmd_mask_unlock_all, ref write_length);

        write_length = 22;
        md_Aardvark_RALDAREN.block_read_write(id, 245, "W", ref md_Declarations.ext_cmd_mask_unlock_all, ref write_length);
    }

    /// <summary>
    /// Takes the text after the colon in form_focus_label, skipping the character that follows the
    /// colon. For example, "Main: Settings" has the colon at position 5 of 14, so 8 characters
    /// remain, giving "Settings". With no colon, InStr returns 0 and only the first character is
    /// dropped.
    /// </summary>
    public static void refresh_current_form()
    {
        string v;
        var c = Strings.InStr(md_Declarations.form_focus_label, ":");
        v = Strings.Right(md_Declarations.form_focus_label, md_Declarations.form_focus_label.Length - 1 - c);
    }

    /// <summary>
    /// Moves bytes through the Aardvark adapter whose handle is in Device_Address[dongle_id, 0],
    /// and returns the result of the last Aardvark call. An unrecognised comm_type returns 0
    /// without any bus traffic.
    /// </summary>
    public static int Advk_dongle_data(string comm_type, int dongle_id, int cmd_address, int i2c_address, int no_bytes,
        ref byte[] data)
    {
        int c = 0;

        var to_flag_ini = new byte[16];
        uint command_with_flag;
        int interface_no = md_Declarations.Device_Address[dongle_id, 0];
        var temp = new byte[4];


        // A command above 255 is sent as two bytes, 0xFE followed by the low byte.
        // command_with_flag holds the number of command bytes (1 or 2) written before a read.
        if (cmd_address > 255)
        {
            to_flag_ini[1] = (byte)(cmd_address & 255);
            to_flag_ini[0] = 0xfe;
            command_with_flag = 2;
            cmd_address = to_flag_ini[1] + 256;
        }
        else
        {
            to_flag_ini[0] = (byte)cmd_address;
            command_with_flag = 1;
        }

        // The command is written with AA_I2C_NO_STOP, so the read that follows starts with a
        // repeated start instead of a stop.
        if (comm_type == "R")
        {
            c = isAvk.aa_i2c_write(interface_no, (ushort)i2c_address,
                TotalPhase.AardvarkI2cFlags.AA_I2C_NO_STOP, (ushort)command_with_flag, to_flag_ini);
            c = isAvk.aa_i2c_read(interface_no, (ushort)i2c_address,
                TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS, (ushort)no_bytes, data);
        }
        else if (comm_type == "W")
        {
            // A write sends data exactly as given, with no command prefix, so the caller must put
            // the command byte into data.
            c = isAvk.aa_i2c_write(interface_no, (ushort)i2c_address,
                TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS, (ushort)no_bytes, data);
        }
        else if (comm_type == "SMB R")
        {
            // The SMBus read writes three fixed bytes, the last being the low byte of the command,
            // and then reads one byte more than no_bytes.
            temp[0] = 0x1b;
            temp[1] = 1;
            temp[2] = (byte)cmd_address;
            c = isAvk.aa_i2c_write(interface_no, (ushort)i2c_address,
                TotalPhase.AardvarkI2cFlags.AA_I2C_NO_STOP, (ushort)3, temp);
            c = isAvk.aa_i2c_read(interface_no, (ushort)i2c_address,
                TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS, (ushort)(no_bytes + 1), data);
        }

        return c;
    }

    /// <summary>
    /// Performs the same transfers as Advk_dongle_data through the SDP adapter. It returns 1 on
    /// success, -1 if the transfer throws, and 0 for an unknown comm_type. The handle is opened
    /// outside the try block, so a failure in newI2c is not caught here.
    /// </summary>
    public static int ADI_dongle_data(string comm_type, int dongle_id, int register_address, int i2c_address,
        int no_bytes, ref byte[] data)
    {
        int c = 0;
        ADIAPi.I2c dev_handle = null;
        uint length;
        var reg_cmd = new byte[3];
        uint no_reg_bytes;
        var temp = new byte[no_bytes];


        // A register above 255 becomes the 16-bit address 0xFE00 plus its low byte, which is read
        // with readRegAddress16.
        if (register_address > 255)
        {
            no_reg_bytes = 2;
            length = (uint)((register_address & 255) + 65024);
        }
        else
        {
            length = (uint)register_address;
            no_reg_bytes = 1;
        }


        // dongle_id is reused as the SDP index: the value stored in Device_Address[..., 1] minus
        // 1000000000.
        dongle_id = md_Declarations.Device_Address[dongle_id, 1] - 1000000000;
        md_Declarations.sdp[dongle_id]
            .newI2c(md_Declarations.idConnector[dongle_id], 0, (byte)i2c_address, 100, 50, out dev_handle);
        dev_handle.repeatStart = true;

        switch (comm_type ?? "")
        {
            case "R":
            {
                try
                {
                    if (register_address > 255)
                    {
                        dev_handle.readRegAddress16((ushort)length, no_bytes + 1, out data);
                    }
                    else
                    {
                        dev_handle.readRegAddress8((byte)length, no_bytes + 1, out data);
                    }

                    c = 1;
                }
                catch (Exception)
                {
                    c = -1;
                }

                break;
            }
            case "W":
            {
                try
                {
                    // Only the first no_bytes of data are copied, so data may be longer. If it is
                    // shorter, the copy throws and the method returns -1.
                    for (int i = 0, loopTo = no_bytes - 1; i <= loopTo; i++)
                        temp[i] = data[i];
                    dev_handle.write(temp);
                    c = 1;
                }
                catch (Exception)
                {
                    c = -1;
                }

                break;
            }
            case "SMB R":
            {
                try
                {
                    reg_cmd[0] = 27;
                    reg_cmd[1] = 1;
                    reg_cmd[2] = (byte)length;
                    dev_handle.writeRead(reg_cmd, no_bytes + 1, out data);
                    c = 1;
                }
                catch (Exception)
                {
                    c = -1;
                }

                break;
            }
        }

        return c;
    }

    /// <summary>
    /// Picks the HF_ADC code from the frequency band and the DUpdate mode, then sends it. For
    /// example, 750 gives 1 when DUpdate is 1 and 0xF otherwise. Above 1000, HF_ADC keeps its
    /// previous value but Set_Val still runs.
    /// </summary>
    public static void HFADC_samp(float frequency, uint id)
    {
        if (frequency <= 260)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 0xf;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0xf;
            }
        }
        else if (frequency <= 300)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 0x7;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0xf;
            }
        }
        else if (frequency <= 724.638)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 3;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0xf;
            }
        }
        else if (frequency <= 800)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 1;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0xf;
            }
        }
        else if (frequency <= 909)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 1;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0x7;
            }
        }
        else if (frequency <= 1000)
        {
            if (md_Declarations.DUpdate[(int)id] == 1)
            {
                md_Declarations.HF_ADC[(int)id] = 1;
            }
            else
            {
                md_Declarations.HF_ADC[(int)id] = 0x3;
            }
        }

        Set_Val("HF ADC Samp", (int)id);
    }

    /// <summary>
    /// Performs one bisection step on the trim bounds l and h. If nom is below the midpoint of vl
    /// and vh, the lower bound moves up to the middle of the bounds; otherwise the upper bound
    /// moves down. For example, with l=0, h=100, vl=1, vh=2 and nom=1.2, the midpoint is 1.5, so l
    /// becomes 50.
    /// </summary>
    public static void new_trim_val(ref float l, ref float h, float vl, float vh, float nom)
    {
        float m = (vl - vh) / 2.0f + vh;
        float h1 = (h - l) / 2.0f + l;


        if (nom < m)
        {
            l = h1;
        }
        else
        {
            h = h1;
        }
    }

    /// <summary>
    /// Performs the same bisection step as new_trim_val with the comparison reversed, for a trim
    /// whose output falls as the code rises.
    /// </summary>
    public static void trim_val_oppo(ref float l, ref float h, float vl, float vh, float nom)
    {
        float m = (vl - vh) / 2.0f + vh;
        float h1 = (h - l) / 2.0f + l;

        if (nom > m)
        {
            l = h1;
        }
        else
        {
            h = h1;
        }
    }

    /// <summary>
    /// Replaces the bound on the far side of Nom with the midpoint voltage and rescales that bound
    /// to keep its voltage-to-code ratio. The result is returned as the text "L,H,VL,VH", formatted
    /// with the current culture. For example, 10, 20, 1, 2 and 1.8 give "15,20,1.5,2".
    /// </summary>
    public static string trim_val(float L, float H, float VL, float VH, float Nom)
    {
        string c = null;

        float m;
        var mid = (VL + VH) / 2.0f;

        if (Nom > mid)
        {
            m = VL / L;
            VL = mid;
            L = VL / m;
        }
        else
        {
            m = VH / H;
            VH = mid;
            H = VH / m;
        }

        c = L + "," + H + "," + VL + "," + VH;
        return c;
    }

    /// <summary>
    /// Interpolates linearly between the points (VL, L) and (VH, H) at voltage Nom. For example,
    /// 10, 20, 1, 2 and 1.5 give 10 + 0.5 * 10 / 1 = 15. When VH equals VL, the float division
    /// yields an infinity or NaN instead of throwing.
    /// </summary>
    public static float trim_check(float L, float H, float VL, float VH, float Nom)
    {
        var c = L - (VL - Nom) * (H - L) / (VH - VL);
        return c;
    }
}
