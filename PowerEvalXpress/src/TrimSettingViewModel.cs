using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using MsBox.Avalonia;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using System;
using System.Collections.Generic;
using System.IO;

namespace Power_EvalXpress;

public partial class TrimSettingViewModel : BaseViewModel
{
    string Name = "0";
    public bool isloaded = false;
    private RootViewModelADP1055 root;
    [ObservableProperty]
    public int _topoSelect1;
    [ObservableProperty]
    public int _topoSelect2;
    [ObservableProperty]
    public int _senseLocIndex;
    [ObservableProperty]
    public string _setupImgSrc;
    private string[] PathArray = {
      "Untitled Diagram.drawio (8).svg",
      "HalfBridgeSwitch.drawio.svg",
      "twoswitchforwardswitch.drawio (1).svg",
      "activeclampswitch.drawio.svg",
      "fulbridgediode.svg",
      "HalfBridgediode.svg",
      "twoswitchdiode.drawio.svg",
      "activeclampldiode.drawio.svg"};
    int i = 0;

    [ObservableProperty]
    public bool _isTopo;
    [ObservableProperty]
    public bool _isHWRect;
    [ObservableProperty]
    public bool _isRR1;
    [ObservableProperty]
    public bool _isRR2;
    [ObservableProperty]
    public bool _isLR;
    [ObservableProperty]
    public bool _isRRc;
    [ObservableProperty]
    public bool _isSenseRes;
    [ObservableProperty]
    public bool _isCapEnable;
    [ObservableProperty]
    public bool _is2ndStageEnable;
    [ObservableProperty]
    public bool _isResCap;
    [ObservableProperty]
    public bool _istranfEnable;
    [ObservableProperty]
    public bool _isTIVoEnablel;
    [ObservableProperty]
    public bool _IsTICurrEnablel;
    [ObservableProperty]
    public bool _IsTOVolEnablel;
    [ObservableProperty]
    public bool _IsTOCurrEnablel;
    [ObservableProperty]
    public bool _IsRIVolTEnablel;
    [ObservableProperty]
    public bool _IsRICurrToEnablel;
    [ObservableProperty]
    public bool _IsROVOlTEnablel;
    [ObservableProperty]
    public bool _IsROCUrrTEnablel;
    [ObservableProperty]
    string _n1Input;
    [ObservableProperty]
    string _topoInputVal;
    [ObservableProperty]
    string _n2Input;
    [ObservableProperty]
    string _rTextbox;
    [ObservableProperty]
    string _iTextbox;
    [ObservableProperty]
    string _r6Input;
    [ObservableProperty]
    string _r7Input;
    [ObservableProperty]
    string _r1Input;
    [ObservableProperty]
    string r2Input;
    [ObservableProperty]
    string _r4Input;
    [ObservableProperty]
    string _c4Input;
    [ObservableProperty]
    string _r3Input;
    [ObservableProperty]
    string _c3Input;
    [ObservableProperty]
    string _c6Input;
    [ObservableProperty]
    string _c5Input;


    [ObservableProperty]
    string _senseRes;
    [ObservableProperty]
    string _C2ESRInput;
    [ObservableProperty]
    string _c2Input;
    [ObservableProperty]
    string _l2ESRnput;
    [ObservableProperty]
    string _l2Input;
    [ObservableProperty]
    string _c1ESRInput;
    [ObservableProperty]
    string _c1Input;
    [ObservableProperty]
    string _l1ESRInput;
    [ObservableProperty]
    string _l1Input;
    [ObservableProperty]
    string _n1input;
    [ObservableProperty]
    string _n2input;
    [ObservableProperty]
    string _loadCurrentInput;
    [ObservableProperty]
    string _nrmlModeInput;
    [ObservableProperty]
    string _lightLoadInput;

    [ObservableProperty]
    public bool isCmb6 = false;
    [ObservableProperty]
    public bool _isCmb4 = false;
    [ObservableProperty]
    public bool _isCmb1 = false;
    [ObservableProperty]
    public bool _isCmb2 = false;
    [ObservableProperty]
    public bool _isCmb3 = false;
    [ObservableProperty]
    public bool _isCmb5 = false;

    [ObservableProperty]
    public bool _isHighSide = false;
    private int mode;

    [ObservableProperty]
    public int _cmb1;
    [ObservableProperty]
    public int _cmb2;
    [ObservableProperty]
    public int _cmb3;
    [ObservableProperty]
    public int _cmb4;
    [ObservableProperty]
    public int _cmb5;
    [ObservableProperty]
    public int _cmb6;


    /// <summary>
    /// Name "0" is the device column index used in every md_Declarations array. isTabLoaded is kept
    /// false while setup writes registers.
    /// </summary>
    public TrimSettingViewModel(RootViewModelADP1055 aDP1055)
    {
        root = aDP1055;
        md_Declarations.isTabLoaded = false;
        md_Conversion.Cal_Nom(Convert.ToInt32(Name));
        string path = Directory.GetCurrentDirectory();
        IsTopo = false;
        TopoSelect1 = 0;
        TopoSelect2 = 0;

        if (md_Declarations.Num_Dev > 0)
        {
            // Shows the first device's address, as Device_Address[0,3] in decimal and [0,2] in
            // hex.
            aDP1055.DeviceAdd = ".." + Conversion.Str(md_Declarations.Device_Address[0, 3]) + " -" + Conversion.Hex(md_Declarations.Device_Address[0, 2]) + " h";
        }
        else
        {
            aDP1055.DeviceAdd = "Simulation Mode";
        }
        frm_Setup_Main_Load();
        md_Declarations.isTabLoaded = true;
    }

    private void frm_Setup_Main_Load()
    {
        byte[] eeprom = new byte[]{255,255,255,255,255,255,255,255,255,255,255,255,255,255,255
          ,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255};
        byte[] checkblank = new byte[]{255,255,255,255,255,255,255,255,255,255,255,255,255,255,255
          ,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255,255};


        if (!md_Declarations.Simulation_Mode)
        {
            // Board EEPROM is read only once per selected ID, and only when no board file was
            // loaded; in simulation the board is just marked as seen.
            if (!md_Declarations.BoardFileLoad[md_Declarations.Selected_ID] & !md_Declarations.First_Board[md_Declarations.Selected_ID])
            {
                md_Load_Save.Load_Board_EEPROM(md_Declarations.Selected_ID);
                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
            }
        }
        else
        {
            md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
        }
        md_Conversion.Force_to_default(Convert.ToInt32(Name));
        if (md_Declarations.open_topology[Convert.ToInt32(Name)])
        {
            md_Declarations.open_topology[Convert.ToInt32(Name)] = false;
        }
        updateBackgroundImage();
        Form_Setup();
    }
    public void Form_Setup()
    {
        md_Declarations.CS1_V_Range = 1.6f;
        md_Conversion.Get_Val("CS2 Sensing", Convert.ToInt32(Name));
        md_Conversion.Get_Val("CS2_Range_Reg", Convert.ToInt32(Name));
        Form_Setup_VB();
        ChangeSVG();
        int ua;
        // Input current is N2 / N1 / R taken from Board[10], Board[9] and Board[11]; R = 0 gives
        // infinity, and N1 = 0 does too unless N2 is also 0, which gives NaN.
        double val2 = Convert.ToDouble(N2Input);
        double val1 = Convert.ToDouble(N1Input);
        double rTextVal = Convert.ToDouble(RTextbox);
        ITextbox = ((val2 / val1 / rTextVal)).ToString();
    }

    [RelayCommand]
    void TopologyClick()
    {
        IsTopo = true;
    }

    [RelayCommand]
    void ResCapClick()
    {
        IsResCap = true;
    }

    [RelayCommand]
    void TopoClose()
    {
        IsTopo = false;
        IsHWRect = false;
        IsRR1 = false;
        IsRR2 = false;
        IsLR = false;
        IsRRc= false;
        IsSenseRes = false; 
        IsResCap = false;
        IstranfEnable = false;
        IsTIVoEnablel = false;
        IsTICurrEnablel = false;
        IsTOVolEnablel = false;
        IsTOCurrEnablel = false;
        IsRIVolTEnablel = false;
        IsRICurrToEnablel = false;
        IsROVOlTEnablel = false;
        IsROCUrrTEnablel = false;
    }

    [RelayCommand]
    void TIVolClick()
    {
        ShowPopup("TIVol", "Enter measured input Voltage on the meter");
    }

    /// <summary>
    /// async void: exceptions here cannot be caught by the command caller.
    /// </summary>
    private async void ShowPopup(string name, string msg)
    {
        bool run_trim = true;
        float temp_inp;
        float gainl, gainh;
        float temp, ll, hl;
        int lm, hm;
        switch(name)
        {
            case "TIVol":
                var box = MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
                {
                    ContentTitle = "ADP1055",
                    ContentMessage = msg,
                    ButtonDefinitions = ButtonEnum.OkCancel,
                    Icon = Icon.None,
                    WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
                    InputParams = new InputParams()
                });


                var result =  await box.ShowAsync();
                // Val reads a blank entry, or text that is no number, as 0: 0 skips the trim, and
                // so does a hardware-free simulation.
                temp_inp = (float)Conversion.Val(box.InputValue);

                if (!md_Declarations.Simulation_Mode && temp_inp != 0)
                {
                    // lm and hm start unequal (0 and 2) so the while loop below runs at least once
                    // even if the first two probes give the same mantissa.
                    lm = 0;
                    hm = 2;
                    // Search window is ±10% around the nominal Board[29] value; the loop narrows
                    // this window rather than widening it.
                    ll = (float)(md_Declarations.Board[29, Convert.ToInt32(Name)] * 0.9);
                    hl = (float)(md_Declarations.Board[29, Convert.ToInt32(Name)] * 1.1);
                    // Board[1] * ((R + Board[30]) / Board[30]) / Board[2] is the scale for a
                    // candidate Board[29] value; the register takes its reciprocal. Example:
                    // Board[1]=1, R=99, Board[30]=1, Board[2]=2 gives 1*100/1/2 = 50, so 1/50 =
                    // 0.02 is written.
                    temp = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((ll + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
                    temp = (1 / temp);
                    // The register holds mantissa * 2^exponent; EXP_Select picks the exponent with
                    // 1023 as the mantissa limit, and the mantissa is temp / 2^exp rounded.
                    // Example: 0.02 with exp -16 gives round(0.02*65536) = 1311.
                    md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                    md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));{ lm = md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                    // The 50 ms wait comes after each write so the readback that follows reflects
                    // the new scale.
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Input_Voltage", Convert.ToInt32(Name));
                    // mode is 1 in simulation and 0 otherwise (set in Form_Setup_VB), so the
                    // readback column follows the current mode.
                    gainl = md_Declarations.Input_Voltage[mode, Convert.ToInt32(Name)];

                    temp = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((hl + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
                    temp = (1 / temp);
                    md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                    md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Input_Voltage", Convert.ToInt32(Name));
                    gainh = md_Declarations.Input_Voltage[mode, Convert.ToInt32(Name)];
                    // Reached when the meter value falls outside the readings at the two ±10%
                    // ends. Ok shrinks the window to ±2% of nominal; Cancel writes back the scale
                    // of the current trim Board_trim[1] and skips the search.
                    if(temp_inp < gainl || temp_inp > gainh)
                    {
                        var warning = MessageBoxManager.GetMessageBoxStandard("Warning","The Nomial register value is outside the expected value. Do you want to over-write the value?",
                            ButtonEnum.OkCancel, Icon.Warning, windowStartupLocation: Avalonia.Controls.WindowStartupLocation.CenterScreen);

                        var res =  await warning.ShowAsync();
                        if (res == ButtonResult.Ok)
                        {
                            ll = (float)(md_Declarations.Board[29, Convert.ToInt32(Name)] * 0.98);
                            hl = (float)(md_Declarations.Board[29, Convert.ToInt32(Name)] * 1.02);
                        }
                        else
                        {
                            temp = (float)(1 / (md_Declarations.Board[1, Convert.ToInt32(Name)] * ((md_Declarations.Board_trim[1, Convert.ToInt32(Name)] + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]));
                            md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                            md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));
                            md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                            md_Aardvark_RALDAREN.Delay(50);
                            run_trim = false;
                        }    
                    }
                    // Bisection on the mantissa: each pass writes the low and high candidate
                    // gains, reads back the measured value for both, and narrows ll/hl via
                    // trim_val_oppo until both ends round to the same mantissa (hm == lm). It only
                    // ends when that call makes the bounds converge.
                    while (run_trim && (Math.Abs(hm - lm) != 0))
                    {
                        temp = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((ll + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
                        temp = (1 / temp);
                        md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                        md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));{ lm = md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)]; }
                        md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                        md_Aardvark_RALDAREN.Delay(50);
                        md_Conversion.Get_Val("Input_Voltage", Convert.ToInt32(Name));
                        gainl = md_Declarations.Input_Voltage[mode, Convert.ToInt32(Name)];
                        temp = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((hl + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
                        temp = (1 / temp);
                        md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                        md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)]; }
                        md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                        md_Aardvark_RALDAREN.Delay(50);
                        md_Conversion.Get_Val("Input_Voltage", Convert.ToInt32(Name));
                        gainh = md_Declarations.Input_Voltage[mode, Convert.ToInt32(Name)];
                        md_Conversion.trim_val_oppo(ref ll, ref hl, gainl, gainh, temp_inp);
                    }
                    if (run_trim)
                    {
                        double tempboard;
                        float tempok;
                        tempok = (float)(md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] * Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]));
                        tempok = (1 / tempok);
                        tempboard = (tempok * md_Declarations.Board[2, Convert.ToInt32(Name)] / md_Declarations.Board[1, Convert.ToInt32(Name)] * md_Declarations.Board[30, Convert.ToInt32(Name)] - md_Declarations.Board[30, Convert.ToInt32(Name)]);
                        md_Declarations.Board_trim[1, Convert.ToInt32(Name)] = tempboard;
                    }
                    run_trim = true;
                }
                break;
            case "RIVolT":
                {
                    // Restores input-voltage trim to the nominal Board[29] value and reprograms
                    // both the limit exponents and the monitor scale from it.
                    md_Declarations.Board_trim[1, Convert.ToInt32(Name)] = md_Declarations.Board[29, Convert.ToInt32(Name)];
                    {
                        float temp2;
                        temp2 = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((md_Declarations.Board_trim[1, Convert.ToInt32(Name)] + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
                        // The OV, UV, ON and OFF limits share one exponent, chosen for 1.6 times
                        // the scale so the limits fit in range; Set_Val writes them together.
                        md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)(temp2 * 1.6), 1023);
                        md_Declarations.VIN_UV_FAULT_LIMIT[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
                        md_Declarations.VIN_ON[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
                        md_Declarations.VIN_OFF[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
                        md_Conversion.Set_Val("VIN_LIMITS_EXP", Convert.ToInt32(Name));
                        temp2 = (1 / temp2);
                        md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp2, 1023);
                        md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp2 / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));
                    }
                    md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
                    md_Conversion.Cal_Nom(Convert.ToInt32(Name));
                }
                break;
            case "TICurr":
                var box2 = MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
                {
                    ContentTitle = "ADP1055",
                    ContentMessage = msg,
                    ButtonDefinitions = ButtonEnum.OkCancel,
                    Icon = Icon.None,
                    WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
                    InputParams = new InputParams()
                });
                var result2 =  await box2.ShowAsync();
                float temp_val2 = (float)Conversion.Val(box2.InputValue);            
                if(!md_Declarations.Simulation_Mode && temp_val2 != 0)
                {
                    lm = 0;
                    hm = 2; 
                    // These first ±10% bounds on Board_trim[0] are overwritten straight away by
                    // the next two lines; the bounds in use are Board[9] * Board_trim[0] /
                    // Board[10] ± 10%.
                    ll = (float)(md_Declarations.Board_trim[0, Convert.ToInt32(Name)] * 0.9);
                    hl = (float)(md_Declarations.Board_trim[0, Convert.ToInt32(Name)] * 1.1);
                    ll = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * (md_Declarations.Board_trim[0, Convert.ToInt32(Name)]) / md_Declarations.Board[10, Convert.ToInt32(Name)] * 0.9);
                    hl = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * (md_Declarations.Board_trim[0, Convert.ToInt32(Name)]) / md_Declarations.Board[10, Convert.ToInt32(Name)] * 1.1);
                    md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(ll, 1023);
                    md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round(ll / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)])));{ lm = md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Input_Current", Convert.ToInt32(Name));
                    gainl = md_Declarations.Input_Current[mode, Convert.ToInt32(Name)];
                    md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)hl, 1023);
                    md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(hl / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Input_Current", Convert.ToInt32(Name));
                    gainh = md_Declarations.Input_Current[mode, Convert.ToInt32(Name)];
                    // The comparison runs the opposite way from the input-voltage case: out of
                    // range means above the low-end reading or below the high-end reading, so gain
                    // is expected to fall as the register rises.
                    if(temp_val2 > gainl || temp_val2 < gainh)
                    {
                        var warning = MessageBoxManager.GetMessageBoxStandard("Warning","The Nomial register value is outside the expected value. Do you want to over-write the value?",
                            ButtonEnum.OkCancel, Icon.Warning, windowStartupLocation: Avalonia.Controls.WindowStartupLocation.CenterScreen);

                        var res =  await warning.ShowAsync();
                        if (res == ButtonResult.Ok)
                        {
                            // hl is assigned first, so both bounds are built from the old ll.
                            hl = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * (ll * gainl / temp_val2 * 100) / md_Declarations.Board[10, Convert.ToInt32(Name)] * 1.02);
                            ll = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * (ll * gainl / temp_val2 * 100) / md_Declarations.Board[10, Convert.ToInt32(Name)] * 0.98);
                        }
                        else
                        {
                            // Cancel writes back the gain of the current trim Board_trim[0] and
                            // skips the search.
                            temp = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * md_Declarations.Board_trim[0, Convert.ToInt32(Name)] / md_Declarations.Board[10, Convert.ToInt32(Name)]);
                            md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp, 1023);
                            md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));
                            md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                            run_trim = false;
                        } 
                    }
                    while (run_trim && (Math.Abs(hm - lm) != 0))
                    {
                        md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(ll, 1023);
                        md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(ll / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));{ lm = md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)]; }
                        md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                        md_Aardvark_RALDAREN.Delay(50);
                        md_Conversion.Get_Val("Input_Current", Convert.ToInt32(Name));
                        gainl = md_Declarations.Input_Current[mode, Convert.ToInt32(Name)];
                        md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)hl, 1023);
                        md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(hl / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)]; }
                        md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                        md_Aardvark_RALDAREN.Delay(50);
                        md_Conversion.Get_Val("Input_Current", Convert.ToInt32(Name));
                        gainh = md_Declarations.Input_Current[mode, Convert.ToInt32(Name)];
                        // new_trim_val narrows ll/hl from the two readings; the loop exits only
                        // when both round to the same mantissa.
                        md_Conversion.new_trim_val(ref ll, ref hl, gainl, gainh, temp_val2);
                    }
                    if (run_trim)
                    {
                        float tempboard;
                        // The trimmed board value is ll scaled by the ratio between the read gain
                        // and the meter value, times 100.
                        tempboard = (float)(ll * 100 * gainl / temp_val2);
                        md_Declarations.Board_trim[0, Convert.ToInt32(Name)] = tempboard;
                    }
                    run_trim = true;
                } 
                break;
            case "RICurrT":
                // Restores the input-current trim to nominal Board[11], then rewrites the gain
                // register and updates dependent scaling and nominal values.
                md_Declarations.Board_trim[0, Convert.ToInt32(Name)] = md_Declarations.Board[11, Convert.ToInt32(Name)];
                {
                    float tempvar;
                    tempvar = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * md_Declarations.Board_trim[0, Convert.ToInt32(Name)] / md_Declarations.Board[10, Convert.ToInt32(Name)]);
                    md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(tempvar, 1023);
                    md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(tempvar / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));
                }
                md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
                md_Conversion.IIN_Scale_Conv(Convert.ToInt32(Name));
                md_Conversion.Cal_Nom(Convert.ToInt32(Name));
                break;
            case "TOVol":
                {
                    int temp_1 = 0;
                    var box3 = MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
                    {
                        ContentTitle = "ADP1055",
                        ContentMessage = msg,
                        ButtonDefinitions = ButtonEnum.OkCancel,
                        Icon = Icon.None,
                        WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
                        InputParams = new InputParams()
                    });
                    var result3 =  await box3.ShowAsync();
                    float temp_val = (float)Conversion.Val(box3.InputValue);
                    // Zero returns before anything is written, so a cancelled or blank entry
                    // leaves the output trim unchanged.
                    if (temp_val == 0) { return; }
                        md_Conversion.Get_Val("VOUT_COMMAND", Convert.ToInt32(Name));
                        float tempr;
                        // tempr becomes measured / commanded; Board_trim[3] scales the divider sum
                        // (Board[6] + trim) by that ratio. Example: command 12, meter 12.12,
                        // Board[6]=1, trim 9 gives (10*1.01)-1 = 9.1.
                        tempr = md_Declarations.VOUT_COMMAND[Convert.ToInt32(Name)] / temp_val;
                        tempr = (float)(1 / tempr);
                        md_Declarations.Board_trim[3, Convert.ToInt32(Name)] = (float)((md_Declarations.Board[6, Convert.ToInt32(Name)] + md_Declarations.Board_trim[3, Convert.ToInt32(Name)]) * tempr - md_Declarations.Board[6, Convert.ToInt32(Name)]);
                        md_Conversion.VOUT_Scale_Conv(Convert.ToInt32(Name));
                        // The 3 s wait lets the output settle at the new scale before the device's
                        // own reading is taken for the second pass.
                        md_Aardvark_RALDAREN.Delay(3000);
                        md_Conversion.Get_Val("Output_Voltage", Convert.ToInt32(Name));
                        // Second pass corrects Board_trim[4] from commanded / device-read output,
                        // so the monitor path matches the set point.
                        tempr = (float)((float)md_Declarations.VOUT_COMMAND[Convert.ToInt32(Name)] / md_Declarations.Output_Voltage[0, Convert.ToInt32(Name)]);
                        md_Declarations.Board_trim[4, Convert.ToInt32(Name)] = (float)((md_Declarations.Board[6, Convert.ToInt32(Name)] + md_Declarations.Board_trim[4, Convert.ToInt32(Name)]) * tempr - md_Declarations.Board[6, Convert.ToInt32(Name)]);
                        md_Conversion.VOUT_Scale_Conv(Convert.ToInt32(Name));
                        
                }
                break;
            case "ROVolT":
                // Restores both output-voltage trims to nominal Board[5], with a 100 ms gap
                // between the two scale writes.
                md_Declarations.Board_trim[3, Convert.ToInt32(Name)] = md_Declarations.Board[5, Convert.ToInt32(Name)];
                md_Conversion.VOUT_Scale_Conv(Convert.ToInt32(Name));
                md_Conversion.V_scale_monitor(Convert.ToInt32(Name));
                md_Aardvark_RALDAREN.Delay(100);
                md_Declarations.Board_trim[4, Convert.ToInt32(Name)] = md_Declarations.Board[5, Convert.ToInt32(Name)];
                md_Conversion.VOUT_Scale_Conv(Convert.ToInt32(Name));
                break;
            case "TOCurr":
                var box4 = MessageBoxManager.GetMessageBoxStandard("Action", "\"Apply no load at the output (0A)",
                ButtonEnum.OkCancel, Icon.Info, windowStartupLocation: Avalonia.Controls.WindowStartupLocation.CenterScreen);

                var result4 =  await box4.ShowAsync();
                if(result4 != ButtonResult.Ok)
                {
                    break;
                }
                if (!md_Declarations.Simulation_Mode)
                {
                    // Offset starts at 1 (with mantissa round(1/2^exp)) so the zero-load reading
                    // minus 1 gives the raw offset, which is then written negated.
                    md_Declarations.IOUT_Cal_Offset[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(1, 1023);
                    md_Declarations.IOUT_Cal_Offset[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(1 / (Math.Pow(2, md_Declarations.IOUT_Cal_Offset[0, Convert.ToInt32(Name)]))));
                    md_Conversion.Set_Val("IOUT_Cal_Offset", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(500);
                    md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                    // Removes the known 1 A offset written just before, leaving the device's own
                    // zero-load error.
                    md_Declarations.Output_Current[mode, Convert.ToInt32(Name)] = md_Declarations.Output_Current[mode, Convert.ToInt32(Name)] - 1;
                    md_Declarations.IOUT_Cal_Offset[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(md_Declarations.Output_Current[mode, Convert.ToInt32(Name)], 1023);
                    md_Declarations.IOUT_Cal_Offset[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(-(md_Declarations.Output_Current[mode, Convert.ToInt32(Name)]) / (Math.Pow(2, md_Declarations.IOUT_Cal_Offset[0, Convert.ToInt32(Name)]))));
                    md_Conversion.Set_Val("IOUT_Cal_Offset", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(500);
                    md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                }
                var msgbox =  MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
                {
                    ContentTitle = "ADP1055",
                    ContentMessage = "Apply a load current and enter the value",
                    ButtonDefinitions = ButtonEnum.OkCancel,
                    Icon = Icon.None,
                    WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
                    InputParams = new InputParams()
                });
                var result5 =  await msgbox.ShowAsync();
                float temp_val3 = (float)Conversion.Val(msgbox.InputValue);
                if (!md_Declarations.Simulation_Mode && temp_val3 != 0)
                { 
                    lm = 0;
                    hm = 2;
                    float l, p;
                    l = (float)(md_Declarations.Board_trim[2, Convert.ToInt32(Name)] * 0.9);
                    p = (float)(md_Declarations.Board_trim[2, Convert.ToInt32(Name)] * 1.1);
                    md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(l, 1023);
                    md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(l / (Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]))));{ lm = md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("IOUT_Cal_Gain", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                    var gainl1 = md_Declarations.Output_Current[mode, Convert.ToInt32(Name)];
                    md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(p, 1023);
                    md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(p / (Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)]; }
                    md_Conversion.Set_Val("IOUT_Cal_Gain", Convert.ToInt32(Name));
                    md_Aardvark_RALDAREN.Delay(50);
                    md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                    gainh = md_Declarations.Output_Current[mode, Convert.ToInt32(Name)];
                    // test_val is the gain trim_check interpolates for the meter value; the warning
                    // box below is shown only when it falls outside l..p.
                    float test_val = md_Conversion.trim_check(l, p, gainl1, gainh, temp_val3);
                    if (test_val < l || test_val > p)
                    {
                        var warning = MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
                        {
                            ContentTitle = "Warning",
                            ContentMessage = "AThe Nominal register value is outside the expected value. Do you want to over-write the value?",
                            ButtonDefinitions = ButtonEnum.OkCancel,
                            Icon = Icon.Warning,
                            WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
                            InputParams = new InputParams()
                        });

                        var res2 =  await warning.ShowAsync();
                        if (res2 == ButtonResult.Ok)
                        {
                            // p is updated first, so both bounds are built from the old l.
                            p = (float)(l * gainl1 / temp_val3 * 1.02);
                            l = (float)(l * gainl1 / temp_val3 * 0.98);
                        }
                        else
                        {
                            md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)md_Declarations.Board_trim[2, Convert.ToInt32(Name)], 1023);
                            md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(md_Declarations.Board_trim[2, Convert.ToInt32(Name)] / (Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]))));
                            md_Conversion.Set_Val("IOUT_Cal_Gain", Convert.ToInt32(Name));
                            md_Aardvark_RALDAREN.Delay(50);
                            // Cancel restores the nominal Board_trim[2] gain and skips the search;
                            // run_trim is reset below for the next call.
                            run_trim = false;
                        }
                    }
                    if (run_trim)
                    {
                        while ((Math.Abs(hm - lm) != 0))
                        {
                            md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(l, 1023);
                            md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(l / (Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]))));{ lm = md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)]; }
                            md_Conversion.Set_Val("IOUT_Cal_Gain", Convert.ToInt32(Name));
                            md_Aardvark_RALDAREN.Delay(50);
                            md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                            gainl1 = md_Declarations.Output_Current[mode, Convert.ToInt32(Name)];
                            md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(p, 1023);
                            md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(p / (Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]))));{ hm = md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)]; }
                            md_Conversion.Set_Val("IOUT_Cal_Gain", Convert.ToInt32(Name));
                            md_Aardvark_RALDAREN.Delay(50);
                            md_Conversion.Get_Val("Output_Current", Convert.ToInt32(Name));
                            gainh = md_Declarations.Output_Current[mode, Convert.ToInt32(Name)];
                            md_Conversion.new_trim_val(ref l, ref p, gainl1, gainh, temp_val3);
                        }
                    }
                    run_trim = true;
                    // Stores the final register value (mantissa * 2^exp) as the trimmed
                    // output-current gain.
                    md_Declarations.Board_trim[2, Convert.ToInt32(Name)] = md_Declarations.IOUT_Cal_Gain[1, Convert.ToInt32(Name)] * Math.Pow(2, md_Declarations.IOUT_Cal_Gain[0, Convert.ToInt32(Name)]);
                }
                break;
            case "ROCurrT":
                // Restores the output-current trim from Board[3] and recomputes scaling and
                // nominal values.
                md_Declarations.Board_trim[2, Convert.ToInt32(Name)] = md_Declarations.Board[3, Convert.ToInt32(Name)];
                md_Conversion.IOUT_Scale_Conv(Convert.ToInt32(Name));
                md_Conversion.Cal_Nom(Convert.ToInt32(Name));
                break;
        }
    }
    [RelayCommand]
    void TICurrClick()
    {
        ShowPopup("TICurr", "Enter measured input Current on the meter");
    }
    [RelayCommand]
    void TOVolClick()
    {
        ShowPopup("TOVol", "Enter measured input Voltage on the meter");

    }
    [RelayCommand]
    void TOCurrClick()
    {
        ShowPopup("TOCurr", "Enter measured input Current on the meter");
    }
    [RelayCommand]
    void RIVolTClick()
    {
        ShowPopup("RIVolT", "Enter measured input Voltage on the meter");


    }
    [RelayCommand]
    void RICurrTClick()
    {
        ShowPopup("RICurrT", "Enter measured input Current on the meter");

    }
    [RelayCommand]
    void ROVolTClick()
    {
        ShowPopup("ROVolT", "Enter measured input Voltage on the meter");

    }
    [RelayCommand]
    void ROCurrTClick()
    {
        ShowPopup("ROCurrT", "Enter measured input Current on the meter");
    }

    private void ChangeSVG()
    {
        int num = TopoSelect1;
        int num2 = TopoSelect2;
        var resourcePath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Resources/ImagesAdp1055/SVGImages/");
        // Index is TopoSelect1 + 4 * TopoSelect2: the first four entries are the switched variants
        // and the last four the diode variants. TopoSelect1 must be 0..3 and TopoSelect2 0..1,
        // otherwise the index is out of range.
        SetupImgSrc = resourcePath + PathArray[num + (4 * num2)];
    }

    [RelayCommand]
    void HalfWaveRectifier1Click()
    {
        IsHWRect = true;
    }

    [RelayCommand]
    void RR1Click()
    {
        IsRR1 = true;
    }

    [RelayCommand]
    void RR2Click()
    {
        IsRR2 = true;
    }

    [RelayCommand]
    void LoadCurrentClick()
    {
        IsLR = true;
    }

    [RelayCommand]
    void RRCClick()
    {
        IsRRc = true;
    }

    [RelayCommand]
    void SenseResClick()
    {
        IsSenseRes = true;
    }

    [RelayCommand]
    void TransformerClick()
    {
        IstranfEnable = true;
    }

    private void updateBackgroundImage()
    {
        // Both branches are the same: IsCmb5 and IsCmb6 follow only TopoSelect2, whatever
        // SenseLocIndex is.
        if(SenseLocIndex == 1)
        {
            if(TopoSelect2 == 1)
            {
                IsCmb5 = true;
                IsCmb6 = true;
            }else
            {
                IsCmb5 = false;
                IsCmb6 = false;
            }
        }
        else
        {
            if(TopoSelect2 == 1)
            {
                IsCmb5 = true;
                IsCmb6 = true;
            }else
            {
                IsCmb5 = false;
                IsCmb6 = false;
            }
        }
    }

    public void Form_Setup_VB()
    {
        // mode is 1 in simulation and 0 otherwise; it selects the column for the readings used in
        // ShowPopup.
        mode = Convert.ToInt32(Microsoft.VisualBasic.Interaction.IIf(md_Declarations.Simulation_Mode, 1, 0));
        md_Conversion.Get_Val("CS2 Sensing", Convert.ToInt32(Name));
        md_Conversion.Get_Val("CS2_Range_Reg", Convert.ToInt32(Name));
        md_Declarations.CS1_V_Range = 1.6f;
        md_Conversion.Get_Val("CS2 Sensing", Convert.ToInt32(Name));
        md_Conversion.Get_Val("CS2_Range_Reg", Convert.ToInt32(Name));
        SenseLocIndex = (int)(md_Declarations.CS2_Sense[Convert.ToInt32(Name)]);
        // Board entries 0..37 map to fields by index; 36 and 37 are read but unused.
        for (int i = 0; i <= 37; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        TopoInputVal = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 1:
                    {
                        N1input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 2:
                    {
                        N2input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 3:
                    {
                        SenseRes = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 4:
                    {
                        LoadCurrentInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 5:
                    {
                        R1Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 6:
                    {
                        R2Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 7:
                    {
                        C3Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 8:
                    {
                        C4Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 9:
                    {
                        N1Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 10:
                    {
                        N2Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 11:
                    {
                        RTextbox = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 12:
                    {
                        L1ESRInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 13:
                    {
                        L1Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 14:
                    {
                        C1Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 15:
                    {
                        C1ESRInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 16:
                    {
                        L2ESRnput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 17:
                    {
                        L2Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 18:
                    {
                        C2Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 19:
                    {
                        C2ESRInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 20:
                    {
                        NrmlModeInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 21:
                    {
                        LightLoadInput = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 22:
                    {
                        if (md_Declarations.Board[i, Convert.ToInt32(Name)] == 1)
                        {
                            IsCapEnable = true;
                        }
                        else
                        {
                            IsCapEnable = false;
                        }

                        break;
                    }

                // Board[23] chooses diode (1) or switched (0) rectification, which is the row used
                // for the SVG.
                case 23:
                    {
                        if (md_Declarations.Board[i, Convert.ToInt32(Name)] == 1)
                        {
                            TopoSelect2 = 1;
                        }
                        else
                        {
                            TopoSelect2 = 0;
                            IsCmb5 = false;
                            IsCmb6 = false;
                        }

                        break;
                    }

                case 24:
                    {
                        if (md_Declarations.Board[i, Convert.ToInt32(Name)] == 1)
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
                        R3Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 26:
                    {
                        R4Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 27:
                    {
                        C5Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 28:
                    {
                        C6Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 29:
                    {
                        R6Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                case 30:
                    {
                        R7Input = Convert.ToString(md_Declarations.Board[i, Convert.ToInt32(Name)]);
                        break;
                    }

                // Board[31] is the primary topology 0..3; any other value leaves TopoSelect1 as it
                // was. The same entry set to 1 doubles the input scales in IIN_Scale and
                // VIN_Scale.
                case 31:
                    {
                        double switchVal;
                        
                        double val_ = md_Declarations.Board[i, Convert.ToInt32(Name)];
                        switchVal = val_;
                        if(switchVal == 0)
                        {
                            TopoSelect1 = 0;
                            IsCmb1 = true;
                            IsCmb2 = true;
                            IsCmb3 = true;
                            IsCmb4 = true;
                        }else if(switchVal == 1)
                            {
                                TopoSelect1 = 1;
                                IsCmb1 = false;
                                IsCmb2 = true;
                                IsCmb3 = true;
                                IsCmb4 = false;
                            }
                        else if(switchVal == 2)
                            {
                                TopoSelect1 = 2;
                                IsCmb1 = false;
                                IsCmb2 = true;
                                IsCmb3 = true;
                                IsCmb4 = false;
                            }
                        else if(switchVal == 3)
                            {
                                TopoSelect1 = 3;
                                IsCmb1 = true;
                                IsCmb2 = false;
                                IsCmb3 = true;
                                IsCmb4 = false;
                            }

                        break;
                    }
                
                case 32:
                    {
                        Cmb1 = (int)md_Declarations.Board[i, Convert.ToInt32(Name)];
                        break;
                    }

                case 33:
                    {
                        Cmb2 = (int)md_Declarations.Board[i, Convert.ToInt32(Name)];
                        break;
                    }

                case 34:
                    {
                        Cmb3 = (int)md_Declarations.Board[i, Convert.ToInt32(Name)];
                        break;
                    }

                case 35:
                    {
                        Cmb4 = (int)md_Declarations.Board[i, Convert.ToInt32(Name)];
                        break;
                    }

                case 36:
                    {
                        break;
                    }

                case 37:
                    {
                        break;
                    }
            }
        }

        // Order matters: the IIN, IOUT, VIN and VOUT scales are written after all board values are
        // loaded, and POUT limits follow both IOUT and VOUT.
        IIN_Scale();
        IOUT_Scale();
        VIN_Scale();
        VOUT_Scale();
    
    }
    public void VOUT_Scale()
    {
        md_Conversion.VOUT_Scale_Conv(Convert.ToInt32(Name));
        POUT_Scale();
    }

    public void POUT_Scale()
    {
        md_Conversion.Cal_Nom(Convert.ToInt32(Name));
        // The power-limit exponent comes from Output_Power[2], refreshed by Cal_Nom just before.
        md_Declarations.POUT_OP_FAULT_LIMIT[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(md_Declarations.Output_Power[2, Convert.ToInt32(Name)], 1023);
        md_Conversion.Set_Val("POUT_LIMITS_EXP", Convert.ToInt32(Name));
    }

    public void IIN_Scale()
    {
        float value;
        // Example: Board[9]=1, trim 0.005, Board[10]=100 gives 5e-5; topology 1 doubles it to
        // 1e-4.
        value = (float)(md_Declarations.Board[9, Convert.ToInt32(Name)] * md_Declarations.Board_trim[0, Convert.ToInt32(Name)] / md_Declarations.Board[10, Convert.ToInt32(Name)]);
        if (md_Declarations.Board[31, Convert.ToInt32(Name)] == 1)
        {
            value *= 2;
        }

        md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select(value, 1023);
        md_Declarations.IIN_Cal_Gain[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(value / (Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Convert.ToInt32(Name)]))));
        md_Conversion.Set_Val("IIN_Cal_Gain", Convert.ToInt32(Name));
        md_Conversion.IIN_Scale_Conv(Convert.ToInt32(Name));
    }

    public void IOUT_Scale()
    {
        md_Conversion.IOUT_Scale_Conv(Convert.ToInt32(Name));
        POUT_Scale();
    }

    public void VIN_Scale()
    {
        float temp_val;
        {
            temp_val = (float)(md_Declarations.Board[1, Convert.ToInt32(Name)] * ((md_Declarations.Board_trim[1, Convert.ToInt32(Name)] + md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[30, Convert.ToInt32(Name)]) / md_Declarations.Board[2, Convert.ToInt32(Name)]);
            // Limits share the exponent chosen for 1.6 times the undoubled scale; the doubling for
            // topology 1 only applies to the monitor scale.
            md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)(temp_val * 1.6), 1023);
            md_Declarations.VIN_UV_FAULT_LIMIT[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
            md_Declarations.VIN_ON[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
            md_Declarations.VIN_OFF[0, Convert.ToInt32(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Convert.ToInt32(Name)];
            md_Conversion.Set_Val("VIN_LIMITS_EXP", Convert.ToInt32(Name));
            if (md_Declarations.Board[31, Convert.ToInt32(Name)] == 1)
            {
                temp_val *= 2;
            }

            temp_val = (1 / temp_val);
            md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)] = md_Conversion.EXP_Select((float)temp_val, 1023);
            md_Declarations.VIN_Scale_Monitor[1, Convert.ToInt32(Name)] = (int)Math.Round((float)(temp_val / (Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Convert.ToInt32(Name)]))));
        }
        md_Conversion.Set_Val("VIN_Scale_Monitor", Convert.ToInt32(Name));
    }

    [RelayCommand]
    void CloseBtn()
    {
        FeatureList selectedTab = FeatureList.ADP1055Trim;
        EntityStruct item = null;
        // Removes this screen's footer entry and moves to the last remaining one, or to
        // InvalidateFeature when none are left; if no entry matches, Remove(null) just returns
        // false.
        foreach (EntityStruct i in root.FooterItems)
        {
            if (i.BtnName == selectedTab)
            {
                item = i;
                break;
            }
        }
        root.FooterItems.Remove(item);
        int count = root.FooterItems.Count;
        if(count > 0)
        {
            root.Feature = root.FooterItems[count-1].BtnName;
        }
        else
        {
            root.Feature = FeatureList.InvalidateFeature;
        }
  
    }
}
