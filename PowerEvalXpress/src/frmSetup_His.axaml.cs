/*
 * View model for the ADP1055 setup wizard page. The constructor resets the topology selection and
 * loads default board settings for device index 0 (the "0" held in Name). It then fills the
 * switching-frequency list, copies the wizard's temporary board table into the live one,
 * precomputes modulation values and forces the remaining values to defaults. All of this state
 * lives in the static md_Declarations tables, which the md_Conversion helpers share. The relay
 * commands mostly write a FeatureList value to the root view model's Feature, or show and hide the
 * topology and passive-component overlays through observable flags.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using MsBox.Avalonia;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic.CompilerServices;
using Avalonia.Controls.Shapes;
using Color = Avalonia.Media.Color;
using System.Collections.ObjectModel;
using System.Timers;
using Path = Avalonia.Controls.Shapes.Path;
using System.IO;
using Microsoft.VisualBasic;
using Avalonia.Layout;
using Avalonia.Media.Imaging;
using Avalonia.Platform;

namespace Power_EvalXpress;

public partial class AutoSetupViewModel : BaseViewModel
{
    /// <summary>
    /// Shared root view model; the commands write the chosen feature to it, and the constructor
    /// sets its device-address caption.
    /// </summary>
    private RootViewModelADP1055 aDP1055;
    /// <summary>
    /// Parsed with Convert.ToInt32 wherever a device index is needed, so every table access below
    /// uses column 0; a non-numeric value would throw FormatException.
    /// </summary>
    private string Name = "0";
    public bool isloaded = false;
    private bool first_load = true;
    /// <summary>
    /// One entry per modulation code 0 to 127, filled in frm_Setup_Main_Load.
    /// </summary>
    private double[] modulation = new double[128];
    /// <summary>
    /// Sized 1391 to match the 0 to 1390 range that Cmb_fillup walks in Freq_Switch.
    /// </summary>
    private string[] SwitchingFrequencyArray= new string[1391];
    [ObservableProperty] public bool _secondPanel = false;
    [ObservableProperty] public bool _thirdPanel = false;
    [ObservableProperty] public bool _fourthPanel = false;
    
    private int i = 0;

    /// <summary>
    /// Works in a fixed order: topology state is reset and the SVG refreshed, then the device
    /// caption is set, and only then does the full load run. isTabLoaded stays false for the whole
    /// sequence and is set true only after the load returns.
    /// </summary>
    public AutoSetupViewModel(RootViewModelADP1055 root)
    {
        aDP1055 = (RootViewModelADP1055)root;
        
        md_Declarations.isTabLoaded = false;
        md_Conversion.Cal_Nom(Convert.ToInt32(Name));
        IsTopo = false;
        TopoSelect1 = 0;
        TopoSelect2 = 0;
        ChangeSVG();

        // With at least one device found, the caption joins two parts of the first device's
        // address. Element 3 is shown through VB Conversion.Str, which pads non-negative numbers
        // with a leading space, and element 2 is shown as hex; for example, 75 appears as "4B h".
        // With no devices, the caption reads "Simulation Mode".
        if (md_Declarations.Num_Dev > 0)
        {
            aDP1055.DeviceAdd = ".." + Conversion.Str(md_Declarations.Device_Address[0, 3]) + " -" + Conversion.Hex(md_Declarations.Device_Address[0, 2]) + " h";
        }
        else
        {
            aDP1055.DeviceAdd = "Simulation Mode";
        }

        frm_Setup_Main_Load();
        md_Declarations.isTabLoaded = true;
    }
    private bool handleTopologyChange = true;

    // Wizard Load Board Initialisation

    private string[] PathArray = new []{ "fulbridgediode.svg", "HalfBridgediode.svg", "twoswitchdiode.drawio.svg", "activeclampldiode.drawio.svg",
    "Untitled Diagram.drawio (8).svg", "HalfBridgeSwitch.drawio.svg", "twoswitchforwardswitch.drawio (1).svg",
    "activeclampswitch.drawio.svg" };
    
    private string[] PWMPathArray = new[]
    {
        "PWMFullBridge.PNG", "PWMHalfBridge.PNG", "PWMtwoswitchforwardswitch.PNG", "PWMactiveclampswitch.PNG"
    };
        
    private string[] SRPathArray = new[]{"SR1.PNG", "SR2.PNG"};
    
    /// <summary>
    /// Cmb_fillup has to run before the modulation loop, because it sets wiz_frequency[1], which
    /// that loop reads. The 38 wizard board entries (0 to 37) are copied from Board_wiz_temp before
    /// Form_Setup and the PWM defaults run. The open_topology flag is cleared both before and after
    /// those steps.
    /// </summary>
    private void frm_Setup_Main_Load()
    {
        Cmb_fillup();// value Switching Frequency

        load_def_brd_settings( Convert.ToInt32(Name)); // Pmbus Register Initialization

        Cmbx_Topology = 0;
        ChangePanelSVG();
        for (int i = 0; i <= 37; i++)
            md_Declarations.Board_wiz[i,Convert.ToInt32(Name)] = md_Declarations.Board_wiz_temp[i, Convert.ToInt32(Name)];

        if (md_Declarations.open_topology[Convert.ToInt32(Name)])
        {
            md_Declarations.open_topology[Convert.ToInt32(Name)] = false;
        }

        if (md_Declarations.wizard_open)
        {
            // Adds a 100 ms delay only when the wizard is already open.
            md_Aardvark_RALDAREN.Delay(100);
        }

        // Each code m maps through Mod_Conversion at wiz_frequency[1] (149.925 after Cmb_fillup),
        // and the result is halved and rounded to 3 decimals.
        for (int m = 0; m <= 127; m++)
            modulation[m] = Math.Round(md_Conversion.Mod_Conversion(m, (float)md_Declarations.wiz_frequency[1, Convert.ToInt32(Name)]) / 2, 3);

        updateBackgroundImage();
        // first_load stays true only across Form_Setup, default_PWM_config and Force_to_default,
        // and is cleared once loading ends.
        first_load = true;
        Form_Setup();
        default_PWM_config();

        md_Conversion.Force_to_default(Convert.ToInt32(Name));

        if (md_Declarations.open_topology[Convert.ToInt32(Name)])
        {
            md_Declarations.open_topology[Convert.ToInt32(Name)] = false;
        }

        first_load = false;
    }
    
    /// <summary>
    /// Writes the default mapping 0,1,2,3,0,1 into Board_wiz rows 32 to 37. The six combo
    /// selections Cmb1 to Cmb6 are then read from the Board table, not from Board_wiz, and cast to
    /// int.
    /// </summary>
    private void default_PWM_config()
    {
        md_Declarations.Board_wiz[32,Convert.ToInt32(Name)]= 0;
        md_Declarations.Board_wiz[33,Convert.ToInt32(Name)] = 1;
        md_Declarations.Board_wiz[34,Convert.ToInt32(Name)] = 2;
        md_Declarations.Board_wiz[35,Convert.ToInt32(Name)] = 3;
        md_Declarations.Board_wiz[36,Convert.ToInt32(Name)] = 0;
        md_Declarations.Board_wiz[37,Convert.ToInt32(Name)] = 1;
        
        Cmb1=(int)md_Declarations.Board[32,Convert.ToInt32(Name)];
        Cmb2=(int)md_Declarations.Board[33,Convert.ToInt32(Name)];
        Cmb3=(int)md_Declarations.Board[34,Convert.ToInt32(Name)];
        Cmb4=(int)md_Declarations.Board[35,Convert.ToInt32(Name)];
        Cmb5=(int)md_Declarations.Board[36,Convert.ToInt32(Name)];
        Cmb6=(int)md_Declarations.Board[37,Convert.ToInt32(Name)];
    }

    // Function for All the Combo Box fillups
    private void Cmb_fillup()
    {
        // Replaces the whole collection, so the bound list is swapped rather than appended to.
        // Each of the 1391 entries is row 1 of Freq_Switch rounded to 3 decimals.
        CmbxSwitchingFrequency = new ObservableCollection<string>();
        for (int i = 0; i <= 1390; i++)
            CmbxSwitchingFrequency.Add(Math.Round(md_Declarations.Freq_Switch[1, i],3).ToString());

        md_Declarations.wiz_frequency[0, Convert.ToInt32(Name)] = 825.00;
        md_Declarations.wiz_frequency[1, Convert.ToInt32(Name)] = 149.925;

        // The selected index is the rounded wiz_frequency[0]. The 825.00 set just above therefore
        // selects entry 825 of the list.
        CmbxSwitchingFrequencySI = (int)Math.Round(md_Declarations.wiz_frequency[0, Convert.ToInt32(Name)]);
    }

    /// <summary>
    /// Fixes the CS1 voltage range at 1.6 and fetches the two CS2 settings through Get_Val for this
    /// device before running Form_Setup_VB.
    /// </summary>
    public void Form_Setup()
    {
        md_Declarations.CS1_V_Range = 1.6F;

        md_Conversion.Get_Val("CS2 Sensing", Convert.ToInt32(Name));
        md_Conversion.Get_Val("CS2_Range_Reg", Convert.ToInt32(Name));

        Form_Setup_VB();
    }

    #region Button Click
    /// <summary>
    /// Each command from here on only assigns one FeatureList value to the root's Feature property;
    /// none of them touch the board tables.
    /// </summary>
    [RelayCommand]
    private void SoftStart()
    {
        aDP1055.Feature = FeatureList.ADP1055SoftStart;
        
    }
    
    // Handle user interaction for faults
    [RelayCommand]
    private void FaultResponse()
    {
        aDP1055.Feature = FeatureList.ADP1055FaultResponse;
    }

    [RelayCommand]
    private void SoftStop()
    {
        aDP1055.Feature = FeatureList.ADP1055SoftStop;
    }
    
    [RelayCommand]
    private void CtrlAdditional()
    {
        aDP1055.Feature = FeatureList.ADP1055CTRLAdd;
    }

    [RelayCommand]
    private void CommandMasking()
    {
        aDP1055.Feature = FeatureList.ADP1055CommandMasking;
    }

    [RelayCommand]
    private void IShare()
    {
        aDP1055.Feature = FeatureList.ADP1055IShare;
    }
    [RelayCommand]
    private void Temp()
    {
        aDP1055.Feature = FeatureList.ADP1055Temp;
    }

    [RelayCommand]
    private void SMBAlert()
    {
        aDP1055.Feature = FeatureList.ADP1055SMBAlert;
    }

    [RelayCommand]
    private void PGOOD()
    {
        aDP1055.Feature = FeatureList.ADP1055PGOOD;
    }

    [RelayCommand]
    private void Pout()
    {
        aDP1055.Feature = FeatureList.ADP1055POUT;
    }

    [RelayCommand]
    private void INNOUT()
    {
        aDP1055.Feature = FeatureList.ADP1055IIN;
    }

    [RelayCommand]
    private void Vout()
    {
        aDP1055.Feature = FeatureList.ADP1055VOUT;
    }

    [RelayCommand]
    private void GPIO()
    {
        aDP1055.Feature = FeatureList.ADP1055GPIO;
    }
    [RelayCommand]
    private void VIIN()
    {
        aDP1055.Feature = FeatureList.ADP1055VIN;
    }

    [RelayCommand]
    private void PWMAndSR()
    {
        aDP1055.Feature = FeatureList.ADP1055PWM;
    }
    
    [RelayCommand]
    private void Test()
    {
        aDP1055.Feature = FeatureList.ADP1055test;
    }

    [RelayCommand]
    private void IOUT()
    {
        aDP1055.Feature = FeatureList.ADP1055IOUT;
    }
    /// <summary>
    /// Flips IsAdditionalVisible; repeated clicks alternate between showing and hiding.
    /// </summary>
    [RelayCommand]
    private void AdditionalClicked()
    {
        if (IsAdditionalVisible == true)
        {
            IsAdditionalVisible = false;
        }
        else
        {
            IsAdditionalVisible = true;
        }
    }

    [RelayCommand]
    private void TrimSetting()
    {
        aDP1055.Feature = FeatureList.ADP1055Trim;
    }
    // For Combo Box
    
    [ObservableProperty] public int _topoSelect1;
    /// <summary>
    /// The CommunityToolkit source generator turns each underscored field into a public property
    /// with change notification (for example, _cmbx_Topology becomes Cmbx_Topology). The code above
    /// assigns these generated properties.
    /// </summary>
    [ObservableProperty] public int _topoSelect2;
    [ObservableProperty] public int _senseLocIndex;
    [ObservableProperty] public int _cmbx_Topology;
    [ObservableProperty] public ObservableCollection<string> _cmbxSwitchingFrequency;
    [ObservableProperty] public int _cmbxSwitchingFrequencySI;
    [ObservableProperty] public string _setupImgSrc;
    [ObservableProperty] public Bitmap _setupPWMImgSrc;
    [ObservableProperty] public Bitmap _setupSRImgSrc;
    [ObservableProperty] public bool _isTopo;
    [ObservableProperty] public bool _isHWRect;
    [ObservableProperty] public bool _isRR1;
    [ObservableProperty] public bool _isRR2;
    [ObservableProperty] public bool _isLR;
    [ObservableProperty] public bool _isRRc;
    [ObservableProperty] public bool _isSenseRes;
    [ObservableProperty] public bool _isCapEnable;
    [ObservableProperty] public bool _is2ndStageEnable;
    [ObservableProperty] public bool _isResCap;
    [ObservableProperty] public bool _istranfEnable;
    [ObservableProperty] public bool _cmbx_SW1_Vis;
    [ObservableProperty] public bool _cmbx_SW3_Vis;
    [ObservableProperty] private string _n1Input, _topoInputVal, _txtbx_InputVoltage, _txtbx_OutputVoltage, _txtbx_OutputCurrent, _txtbx_PrimarySideTurns,
        _txtbx_SecondarySideTurns, _n2Input, _rTextbox, _r6Input, _r7Input, _r1Input, r2Input, _r4Input, _c4Input, _r3Input, _c3Input, _c6Input, _c5Input, 
        _senseRes, _C2ESRInput, _c2Input, _l2ESRnput, _l2Input, _c1ESRInput,  _c1Input,  _l1ESRInput, _l1Input, _n1input, _n2input, _loadCurrentInput, _nrmlModeInput, _lightLoadInput;
    /// <summary>
    /// Without a leading underscore, the generator still produces the property IsCmb6 from this
    /// field.
    /// </summary>
    [ObservableProperty] public bool isCmb6;
    [ObservableProperty] public bool _isCmb4;
    [ObservableProperty] public bool _isCmb1;
    [ObservableProperty] public bool _isCmb2;
    [ObservableProperty] public bool _isCmb3;
    [ObservableProperty] public bool _isCmb5;
    [ObservableProperty] public bool _isHighSide;
    [ObservableProperty] public bool _isAdditionalVisible;
    [ObservableProperty] public int _cmb1;
    [ObservableProperty] public int _cmb2;
    [ObservableProperty] public int _cmb3;
    [ObservableProperty] public int _cmb4;
    [ObservableProperty] public int _cmb5;
    [ObservableProperty] public int _cmb6;
    [ObservableProperty] public int _cmbx_SW0;
    [ObservableProperty] public int _cmbx_SW1;
    [ObservableProperty] public int _cmbx_SW2;
    [ObservableProperty] public int _cmbx_SW3;
    [ObservableProperty] public int _cmbx_SR0;
    [ObservableProperty] public int _cmbx_SR1;

    /// <summary>
    /// Only opens the topology overlay; TopoClose is the single place that hides it again.
    /// </summary>
    [RelayCommand]
    private void TopologyClick()
    {
        IsTopo = true;
    }

    [ObservableProperty] public bool _panel1Alert = false,_panel2Alert= false, _panel3Alert= false,_panel4Alert = false;
    
    [RelayCommand]
    private void ResCapClick()
    {
        IsResCap = true;
    }

    /// <summary>
    /// Clears every overlay flag at once, the topology, rectifier, resistor, sense-resistor,
    /// resistor-capacitor and transformer panels, so closing from any of them returns to the base
    /// view.
    /// </summary>
    [RelayCommand]
    private void TopoClose()
    {
        IsTopo = false;
        IsHWRect = false;
        IsRR1 = false;
        IsRR2 = false;
        IsLR = false;
        IsRRc = false;
        IsSenseRes = false;
        IsResCap = false;
        IstranfEnable = false;
    }

    #endregion
    
}
