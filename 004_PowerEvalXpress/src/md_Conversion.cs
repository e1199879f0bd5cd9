using System.Net.NetworkInformation;
using System.Security.Cryptography;
using static Power_EvalXpress.md_Declarations;
using static Power_EvalXpress.md_FileHandling;
using static Power_EvalXpress.md_ArdCallBack;
using static Power_EvalXpress.md_ArdCallback_Device;
using static Power_EvalXpress.md_ChartMain;
using static Power_EvalXpress.md_FileHandling_Device;
using static Power_EvalXpress.md_GlobalSettings;
using static Power_EvalXpress.md_ListSources;
using static Power_EvalXpress.md_SendRequest;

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
}
