/*
 * Fills the setup screen from one board's column of md_Declarations.Board and turns board values
 * into scaling exponents and mantissas that are sent back through md_Conversion.Set_Val. The
 * column is chosen by the integer form of Name. Form_Setup_VB first reads CS2 sensing. It then
 * fills text fields, topology selections and switch combos from Board rows 0 to 37. Last, it runs
 * input current, output current, input voltage and output voltage scaling in that order. A
 * topology change writes its index into Board row 31 and sends it with Set_Val before the images
 * and the form are refreshed. Images are loaded either as embedded Bitmaps or as file paths under
 * the working directory.
 */
using System;
using System.IO;
using System.Reflection;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Controls;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia;
using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Microsoft.VisualBasic.CompilerServices;


namespace Power_EvalXpress;

public partial class AutoSetupViewModel : BaseViewModel
{
    /// <summary>
    /// Writes the chosen index into Board row 31 for this board, the row Form_Setup_VB decodes into
    /// TopoSelect1 and the switch combo flags. It then sends the value with Set_Val before the
    /// images and the form are refreshed.
    /// </summary>
    private async void TopoMessageBax(int ind, int oldVal)
    {
        md_Declarations.Board[31, Conversions.ToInteger(Name)] = ind;
        md_Conversion.Set_Val("Full Bridge", Conversions.ToInteger(Name), false);
        ChangeSVG();
        // handleTopologyChange is set only after the images and form have been refreshed.
        Form_Setup();
        handleTopologyChange = true;
    }
    /// <summary>
    /// Looks the name up exactly as given among the executing assembly's manifest resources, so
    /// callers must pass the full dotted resource name. A missing resource throws
    /// FileNotFoundException instead of returning null.
    /// </summary>
    public Bitmap LoadEmbeddedImage(string resourceName)
    {
        // Get the assembly containing the embedded resource
        Assembly assembly = Assembly.GetExecutingAssembly();
        // Open a stream to the embedded resource

        using (Stream? stream = assembly.GetManifestResourceStream($"{resourceName}"))
        {
            if (stream != null)
            {
                return new Bitmap(stream);
            }
            throw new FileNotFoundException("Resource not found: " + resourceName);
        }
    }
    private void ChangePanelSVG()
    {
        int ind = Cmbx_Topology;

        var currentDirectory = Directory.GetCurrentDirectory();
        // Only topology index 0 shows the SW1 and SW3 combo boxes; every other index hides both.
        if (ind == 0)
        {
            Cmbx_SW1_Vis = true;
            Cmbx_SW3_Vis = true;
        }
        else
        {
            Cmbx_SW1_Vis = false;
            Cmbx_SW3_Vis = false;
        }
        
        string imgpath = "Power_EvalXpress.Resources.ImagesAdp1055.SVGImages.";
        SetupPWMImgSrc = LoadEmbeddedImage(imgpath + PWMPathArray[ind]);
        // The PWM image is picked per topology index. The SR image index is halved with integer
        // division, so indexes 0 and 1 share SRPathArray[0] and indexes 2 and 3 share
        // SRPathArray[1].
        SetupSRImgSrc = LoadEmbeddedImage(imgpath + SRPathArray[ind / 2]);  
    }

    private void ChangeSVG()
    {
        int ind = TopoSelect1;
        int ind2 = TopoSelect2;
        var currentDirectory =  Path.Combine(Directory.GetCurrentDirectory(), "Resources/ImagesAdp1055/SVGImages/");
        // PathArray is read in blocks of four per TopoSelect2 value. For TopoSelect1 = 2 and
        // TopoSelect2 = 1 the index is 2 + 4 * 1 = 6. Unlike ChangePanelSVG, the result is a file
        // path string under the working directory, not an embedded Bitmap.
        SetupImgSrc = currentDirectory + PathArray[ind+4*ind2];
    }

    /// <summary>
    /// This click command and each of those below only set their flag to true. Nothing in this
    /// class sets these flags back to false.
    /// </summary>
    [RelayCommand]
    private void HalfWaveRectifier1Click()
    {
        IsHWRect = true;
    }

    [RelayCommand]
    private void RR1Click()
    {
        IsRR1 = true;
    }

    [RelayCommand]
    private void RR2Click()
    {
        IsRR2 = true;
    }
    
    [RelayCommand]
    private void LoadCurrentClick()
    {
        IsLR = true;
    }
    
    [RelayCommand]
    private void RRCClick()
    {
        IsRRc = true;
    }
    
    [RelayCommand]
    private void SenseResClick()
    {
        IsSenseRes = true;
    }

    [RelayCommand]
    private void TransformerClick()
    {
        IstranfEnable = true;
    }

    private void updateBackgroundImage()
    {
        // Both SenseLocIndex branches give the same result: IsCmb5 and IsCmb6 are true exactly
        // when TopoSelect2 is 1.
        if (SenseLocIndex == 1)
        {
            if (TopoSelect2 == 1)
            {
                IsCmb5 = true;
                IsCmb6 = true;
            }
            else
            {
                IsCmb5 = false;
                IsCmb6 = false;
            }
        }
        else
        {
            if (TopoSelect2 == 1)
            {
                IsCmb5 = true;
                IsCmb6 = true;
            }
            else
            {
                IsCmb5 = false;
                IsCmb6 = false;
            }
        }
    }
    /// <summary>
    /// Loads every Board row for this board into the bound properties, then recomputes the current
    /// and voltage scaling from the reloaded values. Name must convert to an integer, since it
    /// selects the Board column throughout.
    /// </summary>
    public void Form_Setup_VB()
    {
        int i;
        md_Declarations.CS1_V_Range = 1.6f;
        md_Conversion.Get_Val("CS2 Sensing", Conversions.ToInteger(Name));
        md_Conversion.Get_Val("CS2_Range_Reg", Conversions.ToInteger(Name));
        SenseLocIndex = md_Declarations.CS2_Sense[Conversions.ToInteger(Name)];
        // Walks Board rows 0 through 37 in order, with each row feeding one property or group of
        // flags. Rows 1, 2, 9, 10 and 30 are also read later by the scaling methods.
        for (i = 0; i <= 37; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        // On the first load TopoInputVal is null, so the Board value is used. On
                        // later loads, the input voltage already shown is kept and rounded, as
                        // the turns are below.
                        if(TopoInputVal == null)
                        {
                            TopoInputVal = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                            Txtbx_InputVoltage = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        }
                        else
                        {
                            TopoInputVal = System.Math.Round(Convert.ToDouble(TopoInputVal)).ToString();
                            // The text box is filled from TopoInputVal after it was rounded, so
                            // both hold the same text.
                            Txtbx_InputVoltage = System.Math.Round(Convert.ToDouble(TopoInputVal)).ToString();
                        }
                        break;
                    }

                case 1:
                    {
                        // Turns work like the input voltage: only the first load takes them from
                        // Board, and later loads keep the shown value, only rounded.
                        if(N1input == null)
                        {
                            N1input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                            Txtbx_PrimarySideTurns = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        }
                        else
                        {
                            N1input = System.Math.Round(Convert.ToDouble(N1input)).ToString();
                            Txtbx_PrimarySideTurns = System.Math.Round(Convert.ToDouble(N1input)).ToString();
                        }
                        break;
                    }

                case 2:
                    {
                        if(N2input == null)
                        {
                            N2input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                            Txtbx_SecondarySideTurns = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        }
                        else
                        {
                            N2input = System.Math.Round(Convert.ToDouble(N2input)).ToString();
                            Txtbx_SecondarySideTurns = System.Math.Round(Convert.ToDouble(N2input)).ToString();
                        }
                        
                        break;
                    }

                case 3:
                    {
                        // Rows 3 and 5 to 21 are copied from Board on every call, so edits in
                        // those fields are replaced each time this method runs.
                        SenseRes = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 4:
                    {
                        // The load current keeps the shown value on reload, rounded the same way,
                        // and comes from Board only while it is still null.
                        if(LoadCurrentInput == null)
                        {
                            LoadCurrentInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        }
                        else
                        {
                            LoadCurrentInput = System.Math.Round(Convert.ToDouble(LoadCurrentInput)).ToString();
                        }
                        
                        break;
                    }

                case 5:
                    {
                        R1Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 6:
                    {
                        R2Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 7:
                    {
                        C3Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 8:
                    {
                        C4Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 9:
                    {
                        N1Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 10:
                    {
                        N2Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 11:
                    {
                        RTextbox = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 12:
                    {
                        L1ESRInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 13:
                    {
                        L1Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 14:
                    {
                        C1Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 15:
                    {
                        C1ESRInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 16:
                    {
                        L2ESRnput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 17:
                    {
                        L2Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 18:
                    {
                        C2Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 19:
                    {
                        C2ESRInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 20:
                    {
                        NrmlModeInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 21:
                    {
                        LightLoadInput = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 22:
                    {
                        // Any value other than exactly 1 counts as disabled, for this row as for
                        // rows 23 and 24.
                        if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1)
                        {
                            IsCapEnable = true;
                        }
                        else
                        {
                            IsCapEnable = false;
                        }
                        break;
                    }

                case 23:
                    {
                        if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1)
                        {
                            TopoSelect2 = 1;
                        }
                        else
                        {
                            // Turning the second selection off also clears IsCmb5 and IsCmb6. When
                            // it is on, those two flags are left as they were.
                            TopoSelect2 = 0;
                            IsCmb5 = false;
                            IsCmb6 = false;
                        }

                        break;
                    }

                case 24:
                    {
                        if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1)
                        {
                            Is2ndStageEnable = true;
                        }
                        else
                        {
                            Is2ndStageEnable = false;
                        }
                        break;
                    }

                case 25:
                    {
                        R3Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 26:
                    {
                        R4Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 27:
                    {
                        C5Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 28:
                    {
                        C6Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 29:
                    {
                        R6Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 30:
                    {
                        R7Input = md_Declarations.Board[i, Conversions.ToInteger(Name)].ToString();
                        break;
                    }

                case 31:
                    {
                        // Topology 0 enables all four switch combos, while 1 to 3 enable only
                        // combos 1 and 3. Any other value leaves TopoSelect1 and the flags
                        // unchanged.
                        switch (md_Declarations.Board[i, Conversions.ToInteger(Name)])
                        {
                            case 0:
                                {
                                    TopoSelect1 = 0;
                                    IsCmb1 = true;
                                    IsCmb2 = true;
                                    IsCmb3 = true;
                                    IsCmb4 = true;
                                    break;
                                }

                            case 1:
                                {
                                    TopoSelect1 = 1;
                                    IsCmb1 = true;
                                    IsCmb2 = false;
                                    IsCmb3 = true;
                                    IsCmb4 = false;
                                    break;
                                }

                            case 2:
                                {
                                    TopoSelect1 = 2;
                                    IsCmb1 = true;
                                    IsCmb2 = false;
                                    IsCmb3 = true;
                                    IsCmb4 = false;
                                    break;
                                }

                            case 3:
                                {
                                    TopoSelect1 = 3;
                                    IsCmb1 = true;
                                    IsCmb2 = false;
                                    IsCmb3 = true;
                                    IsCmb4 = false;
                                    break;
                                }
                        }

                        break;
                    }

                case 32:
                    {
                        // The cast to int drops any fraction. The value is copied to both the Cmb
                        // field and the matching combo selection, with rows 32 to 37 mapping to
                        // SW0 to SW3, SR0 and SR1.
                        Cmb1 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SW0 = Cmb1;
                        break;
                    }

                case 33:
                    {
                        Cmb2 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SW1 = Cmb2;
                        break;
                    }

                case 34:
                    {
                        Cmb3 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SW2 = Cmb3;
                        break;
                    }

                case 35:
                    {
                        Cmb4 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SW3 = Cmb4;
                        break;
                    }

                case 36:
                    {
                        Cmb5 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SR0 = Cmb5;
                        break;
                    }

                case 37:
                    {
                        Cmb6 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                        Cmbx_SR1 = Cmb6;
                        break;
                    }
            }
        }
        // IOUT_Scale and VOUT_Scale each call POUT_Scale, so the output power exponent is computed
        // twice. The second time comes after the output voltage conversion.
        IIN_Scale();
        IOUT_Scale();
        VIN_Scale();
        VOUT_Scale();
    }
    /// <summary>
    /// Runs the output voltage conversion for this board, then POUT_Scale, so the power limit
    /// exponent is chosen after that conversion.
    /// </summary>
    public void VOUT_Scale()
    {
        md_Conversion.VOUT_Scale_Conv(Conversions.ToInteger(Name));
        POUT_Scale();
    }
    /// <summary>
    /// Cal_Nom runs first. Then an exponent for Output_Power row 2 is picked by EXP_Select with a
    /// limit of 1023 and stored in POUT_OP_FAULT_LIMIT row 0 before it is sent as POUT_LIMITS_EXP.
    /// </summary>
    public void POUT_Scale()
    {
        md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        md_Declarations.POUT_OP_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(md_Declarations.Output_Power[2, Conversions.ToInteger(Name)], 1023);
        md_Conversion.Set_Val("POUT_LIMITS_EXP", Conversions.ToInteger(Name), false);
    }
    public void IIN_Scale()
    {
        float temp;
        // The gain is Board row 9 times trim 0 divided by Board row 10; Form_Setup_VB shows these
        // rows as N1Input and N2Input. Row 10 must be nonzero. Example: 2 * 1.5 / 1 = 3.0.
        temp = (float)(md_Declarations.Board[9, Conversions.ToInteger(Name)] * md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] / md_Declarations.Board[10, Conversions.ToInteger(Name)]);
        md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(temp, 1023);
        // The value is split into an exponent from EXP_Select and an integer mantissa, where
        // mantissa = round(temp / 2^exponent). If the exponent were -8 for 3.0, the mantissa would
        // be 3 * 256 = 768.
        md_Declarations.IIN_Cal_Gain[1, Conversions.ToInteger(Name)] = (int)System.Math.Round(temp / System.Math.Pow(2.0, (double)(md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)])));
        md_Conversion.Set_Val("IIN_Cal_Gain", Conversions.ToInteger(Name),false);
        // The gain exponent and mantissa are sent with Set_Val before IIN_Scale_Conv runs.
        md_Conversion.IIN_Scale_Conv(Conversions.ToInteger(Name));
    }
    public void IOUT_Scale()
    {
        // Runs the output current conversion, then POUT_Scale, so the power limit exponent follows
        // the new current scale.
        md_Conversion.IOUT_Scale_Conv(Conversions.ToInteger(Name));
        POUT_Scale();
    }
    public void VIN_Scale()
    {
        float temp;
        // Example: row 1 = 4, row 2 = 1, trim 1 = 90 and row 30 = 10 give 4 * ((90 + 10) / 10) / 1
        // = 40. Form_Setup_VB shows rows 1, 2 and 30 as primary turns, secondary turns and
        // R7Input. Rows 2 and 30 must be nonzero.
        temp = (float)(md_Declarations.Board[1, Conversions.ToInteger(Name)] * ((md_Declarations.Board_trim[1, Conversions.ToInteger(Name)] + md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[2, Conversions.ToInteger(Name)]);
        // The exponent is chosen for 1.6 times the scale, 64 in the example. The same exponent is
        // then copied to the undervoltage, on and off limits, so all four input voltage limits
        // share it and go out together as VIN_LIMITS_EXP.
        md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select((float)((temp * 1.6)), 1023);
        md_Declarations.VIN_UV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
        md_Declarations.VIN_ON[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
        md_Declarations.VIN_OFF[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
        md_Conversion.Set_Val("VIN_LIMITS_EXP", Conversions.ToInteger(Name),false);
        // The monitor scale uses the inverse, 1 / 40 = 0.025 in the example. With an exponent of
        // -15, the mantissa would be round(0.025 * 32768) = 819.
        temp = 1 / temp;
        md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(temp, 1023);
        md_Declarations.VIN_Scale_Monitor[1, Conversions.ToInteger(Name)] = (int) System.Math.Round(temp / Math.Pow(2.0, (double)(md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)])));
        md_Conversion.Set_Val("VIN_Scale_Monitor", Conversions.ToInteger(Name),false);
    }
}
