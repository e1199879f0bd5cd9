using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System;
using System.Linq;
using static Power_EvalXpress.md_Declarations;

namespace Power_EvalXpress;

public partial class md_Conversion
{
    public static RootViewModelADP1055 root;
    public static bool isChanged;
    public static void Cal_Nom(int id)
    {
        // Index 1 holds the nominal rating and index 2 the maximum for board id. Nominal output
        // voltage is the divider ratio (Board[5]+Board[6])/Board[6]; a zero Board[6] gives
        // infinity or NaN in the arrays.
        Output_Voltage[1, id] = (float)((Board[5, id] + Board[6, id]) / Board[6, id]);
        Output_Voltage[2, id] = (float)((1.55 * (Output_Voltage[1, id])));
        // Get_Val must run first so CS2_Range_Reg[id] is current before it indexes
        // CS_Range_Usable.
        Get_Val("CS2_Range_Reg", id);
        Output_Current[1, id] = (float)(Board[4, id]);
        if (CS2_Sense[id] == 0)
        {
            Output_Current[2, id] = (float)(CS_Range_Usable[(int)CS2_Range_Reg[id]] / Board[3, id]);
        }
        else
        {
            // When CS2_Sense is nonzero, the range register is ignored and slot 2 of
            // CS_Range_Usable is always used.
            Output_Current[2, id] = (float)(CS_Range_Usable[2] / Board[3, id]);
        }

        Output_Power[1, id] = (float)(Output_Current[1, id] * Output_Current[1, id] * Board[20, id]);
        Output_Power[2, id] = (float)(Output_Voltage[2, id] * Output_Current[2, id]);
        //////////Input
        //////Input Voltage
        if (Board[31, id] == 1)
        {
            // Board[31] equal to 1 doubles the input voltage; with divider 9:1 and
            // Board[1]/Board[2] of 4, the result is 80 instead of 40.
            Input_Voltage[1, id] = (float)(2.0 * (((Board[29, id] + Board[30, id]) / Board[30, id]) * Board[1, id] / Board[2, id]));
        }
        else
        {
            Input_Voltage[1, id] = (float)(((Board[29, id] + Board[30, id]) / Board[30, id]) * Board[1, id] / Board[2, id]);
        }
        Input_Voltage[2, id] = (float)(1.57 * Input_Voltage[1, id]);
        /////Input Current
        Input_Current[1, id] = (float)((((Board[10, id]) / (Board[9, id] * Board[11, id]))));
        Input_Current[2, id] = (float)(1.56 * Input_Current[1, id]);
        /////Power Calculation
        Input_Power[1, id] = (float)(Input_Voltage[1, id] * Input_Current[1, id]);
        Input_Power[2, id] = (float)(Input_Voltage[2, id] * Input_Current[2, id]);

            // Temperature and duty-cycle limits are fixed defaults, not read from Board.
            External_Temperature_1[1, id] = 100;
            External_Temperature_1[2, id] = 180;

            External_Temperature_2[1, id] = 100;
            External_Temperature_2[2, id] = 180;

           Internal_Temperature[1, id] = 100;
            Internal_Temperature[2, id] = 180;

        Duty_Cycle[1, id] = 100;
        Duty_Cycle[2, id] = 100;

        ///Frequency
        Get_Val("SwitchFreq", id);
        // Get_Val("SwitchFreq") must fill Freq_Val before this copy.
        Frequency[1, id] = Freq_Val[1, id];
        Frequency[2, id] = (float)(Frequency[1, id] * 1.3);
    }
    /// <summary>
    /// Two's complement of a bits-wide field: "G" reads the unsigned field val as signed (5 bits:
    /// 30 gives -2), "R" gives the field that holds the signed val (-2 gives 30).
    /// </summary>
    public static float Compliment(string type, float val, int bits)
    {
        double full = Math.Pow(2, bits);
        if (type == "G")
        {
            return (float)(val >= full / 2 ? val - full : val);
        }
        return (float)(val < 0 ? val + full : val);
    }

    /// <summary>
    /// PMBus linear exponent for val: the smallest N of the five-bit signed range -16..15 for which
    /// |val| / 2^N stays below maxMantissa (1023 for LINEAR11, 2^16 for a VOUT word), so the
    /// mantissa keeps the most bits; 15 when none does.
    /// </summary>
    public static int EXP_Select(float val, int maxMantissa)
    {
        for (int n = -16; n < 15; n++)
        {
            if (Math.Abs(val) / Math.Pow(2, n) < maxMantissa)
            {
                return n;
            }
        }
        return 15;
    }

    /// <summary>
    /// Register-table row and command code: "4G" gives the row of a command code (0xFExx is row
    /// 256 + xx; codes and rows up to 511 stay as they are), "IC" the command code text of a row
    /// ("1Bh", "FE05h"), "hex" its four-digit address in the HEX file ("001B", "FE05").
    /// </summary>
    public static string Ext_Add_Conv(int val, string type)
    {
        int row = val > 511 ? 256 + (val & 0xFF) : val;
        int code = row > 255 ? 0xFE00 + row - 256 : row;
        switch (type)
        {
            case "4G":
                return row.ToString();
            case "IC":
                return code.ToString("X2") + "h";
            default:
                return code.ToString("X4");
        }
    }

    /// <summary>
    /// A board value as three EEPROM bytes: exp, the signed decimal exponent, then the signed
    /// 16-bit mantissa as high and low byte, so val = mantissa x 10^exp (12 is 12000 x 10^-3).
    /// "ME" encodes val into the bytes, "V" decodes the bytes into val.
    /// </summary>
    public static void Mant_Exp(string type, ref double val, ref int high, ref int exp, ref int low)
    {
        int e, m;
        if (type == "V")
        {
            m = (int)Compliment("G", high * 256 + low, 16);
            e = (int)Compliment("G", exp, 8);
            val = e < 0 ? m / Math.Pow(10, -e) : m * Math.Pow(10, e);
            return;
        }
        double v = double.IsFinite(val) ? val : 0;
        for (e = -128; e < 127; e++)
        {
            if (Math.Abs(Math.Round(v / Math.Pow(10, e))) <= 32767)
            {
                break;
            }
        }
        m = (int)Compliment("R", (float)Math.Round(v / Math.Pow(10, e)), 16);
        exp = (int)Compliment("R", e, 8);
        high = m >> 8;
        low = m & 0xFF;
    }

    /// <summary>
    /// Modulation limit (us) of the 7-bit modulation code m at the switching frequency freq (kHz):
    /// m/128 of the switching period.
    /// </summary>
    public static float Mod_Conversion(int m, float freq)
    {
        return (float)(m / 128.0 * 1000.0 / freq);
    }

    /// <summary>
    /// Switching frequency from the FREQUENCY_SWITCH word read into Freq_Val rows 2 (exponent) and
    /// 3 (mantissa): row 1 gets mantissa x 2^exponent (kHz); rows 4 and 0 the nearest line of the
    /// frequency table (its index and its row 0).
    /// </summary>
    public static void Freq_Conversion(int id)
    {
        Freq_Val[1, id] = (float)(Freq_Val[3, id] * Math.Pow(2, Freq_Val[2, id]));
        int best = 0;
        for (int n = 1; n < Freq_Switch.GetLength(1); n++)
        {
            if (Math.Abs(Freq_Switch[1, n] - Freq_Val[1, id]) < Math.Abs(Freq_Switch[1, best] - Freq_Val[1, id]))
            {
                best = n;
            }
        }
        Freq_Val[4, id] = best;
        Freq_Val[0, id] = Freq_Switch[0, best];
    }

    /// <summary>
    /// Filter zero frequency (Hz) of the coefficient b (register / 256): the discrete root at the
    /// filter rate Filter_Freq lies at -ln(b) x Filter_Freq / 2 pi.
    /// </summary>
    public static float R_2_ZF(int id, float b)
    {
        return (float)(-Math.Log(b) * Filter_Freq[id] / (2 * Math.PI));
    }

    /// <summary>
    /// Filter pole frequency (Hz) of the coefficient a (register / 256), as R_2_ZF.
    /// </summary>
    public static float R_2_PF(int id, float a)
    {
        return (float)(-Math.Log(a) * Filter_Freq[id] / (2 * Math.PI));
    }

    /// <summary>
    /// Low-frequency gain (dB) of the gain register d: 20 log10(d x LFG).
    /// </summary>
    public static float R_2_LG(int id, float d)
    {
        return (float)(20 * Math.Log10(d * LFG));
    }

    /// <summary>
    /// High-frequency gain (dB) of the gain register c with pole a and zero b: the gain
    /// c x HFG x (1 + b) / (1 + a) of the filter at half its rate (z = -1).
    /// </summary>
    public static float R_2_HG(int id, float a, float b, float c)
    {
        return (float)(20 * Math.Log10(c * HFG * (1 + b) / (1 + a)));
    }

    /// <summary>
    /// Dead-time field (4-bit two's complement, -8..7) to its list index 0..15, ordered by value.
    /// </summary>
    public static int Reg_2_DTCmb(int reg)
    {
        return (int)Compliment("G", reg & 15, 4) + 8;
    }

    /// <summary>
    /// Dead-time list index to its time in ns (5 ns steps).
    /// </summary>
    public static int DTCmb_2_Time(int cmb, int id)
    {
        return (cmb - 8) * 5;
    }

    /// <summary>
    /// Dead-time list index back to its 4-bit field.
    /// </summary>
    public static int DTCmb_2_Reg(int cmb)
    {
        return (int)Compliment("R", cmb - 8, 4);
    }

    /// <summary>
    /// The four bits of the first-flag field into FF_XY rows 0..3.
    /// </summary>
    public static void Reg_2_FFXY(int reg, int id)
    {
        for (int k = 0; k <= 3; k++)
        {
            FF_XY[k, id] = (reg >> k) & 1;
        }
    }

    /// <summary>
    /// In simulation mode, until a board set is loaded (from EEPROM or a settings file, which set
    /// GUI_mode), loads the default settings file of the board's topology into the register image.
    /// </summary>
    public static void Force_to_default(int id)
    {
        if (Simulation_Mode && !GUI_mode[Global_ID])
        {
            md_Load_Save.Load_Sim(id, (int)Board[31, id]);
        }
    }

    /// <summary>
    /// Closes every open ADP1055 page but the one in front (its tab and its built page), as the
    /// values they show no longer hold.
    /// </summary>
    public static void close_all_open_form()
    {
        var root = (DataContextLocator.windows.FirstOrDefault() as MainWindowViewModel)?.ProductInstance as RootViewModelADP1055;
        if (root == null)
        {
            return;
        }
        foreach (EntityStruct tab in root.FooterItems.Where(item => item.BtnName != root.Feature).ToList())
        {
            root.FooterItems.Remove(tab);
        }
    }
}
