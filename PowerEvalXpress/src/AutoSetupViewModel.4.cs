/*
 * Partial view-model piece for the setup screen, built on CommunityToolkit source-generated
 * observable properties whose change hooks are implemented here. Selection hooks copy combo
 * indices into other properties and switch groups of enable/visibility flags, so bound controls
 * follow the user's choices. Text hooks either recompute voltages or check that a numeric field
 * parses as a double, resetting it to "0" with a warning when it does not. The backing fields
 * declared at the end are the sources of these generated properties and hooks.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using ReactiveUI;
using Listbox = Avalonia.Controls.ListBox;

namespace Power_EvalXpress;

public partial class AutoSetupViewModel : BaseViewModel
{
    partial void OnIs2ndStageEnableChanged(bool oldValue, bool value)
    {
        // Shares Is2SeriesIndexSelEn with the capacitor hook, so whichever of the two changed last
        // decides it; turning this off leaves IsFullSeriesIndexSelEn as it was.
        Is2SeriesIndexSelEn = value;
        if(value)
            IsFullSeriesIndexSelEn = true;
    }
    partial void OnIsCapEnableChanged(bool oldValue, bool value)
    {
        // Same rule as the second-stage hook: true also enables the full series selector, false
        // only clears the two-series one.
        Is2SeriesIndexSelEn = value;
        if(value){
            IsFullSeriesIndexSelEn = true;
        }
    }
    partial void OnSenseLocIndexChanged(int value, int newValue)
    {
        bool MySt;
        // The flags are driven by CmbSenseLocIndex, not by the SenseLocIndex value that raised
        // this hook.
        IsSenseRes = CmbSenseLocIndex == 1;
        // Index 0 hides the transformer option and shows the five resistor and rectifier groups;
        // any other index does the opposite, e.g. 2 gives IstranfEnable true and all five false.
        if (CmbSenseLocIndex == 0) {
            IstranfEnable = false;
            MySt = true;
        } else {
            MySt = false;
            IstranfEnable = true;
        }
        IsLR = MySt;
        IsRRc = MySt;
        IsRR1 = MySt;
        IsRR2 = MySt;
        IsHWRect = MySt;
    }
    partial void OnTopoSelect2Changed(int value, int newValue)
    {
        CmbSelectTopo2 = TopoSelect2;
        // Index 4 alone selects the resistor-capacitor option; IsCapAvailable is only ever set
        // true here, never cleared.
        IsResCap = CmbSelectTopo2 == 4;
        if(CmbSelectTopo2 >= 0)
            IsCapAvailable = true;
    }
    partial void OnTopoSelect1Changed(int value, int newValue)
    {
        CmbSelectTopo = TopoSelect1;
    }

    partial void OnCmbx_TopologyChanged(int value, int newValue)
    {
        // Mirrors the index first, then updates topology settings and then the matching image.
        CmbSelectTopoIndex = Cmbx_Topology;
        SetTopology(Cmbx_Topology);
        SetTopologyImage(Cmbx_Topology);
    }
    partial void OnCmbxSwitchingFrequencySIChanged(int value, int newValue)
    {
        // Index 0 uses CellDuty directly; index 1 takes the reciprocal of the sum, e.g. CellDuty 4
        // and DisDuty 6 give 1/10; other indices leave CmbxFs unchanged.
        switch (CmbxSwitchingFrequencySI)
        {
            case 0:
                CmbxFs = CellDuty;
                break;
            case 1:
                CmbxFs = 1 / (CellDuty + DisDuty);
                break;
        }
    }
    partial void OnRTextboxChanged(string value, string newValue)
    {
        CalculateVoltage();
    }
    partial void OnTopoInputValChanged(string value, string newValue)
    {
        CalculateTopoVoltage();
    }
    partial void OnN1InputChanged(string value, string newValue)
    {
        CalculateVoltage();
    }
    partial void OnN2InputChanged(string value, string newValue)
    {
        CalculateVoltage();
    }

    partial void OnTxtbx_InputVoltageChanged(string value, string newValue)
    {
        // Parsing only validates; the parsed number goes to the shared _d field and is not stored
        // per property.
        if (!double.TryParse(txtbx_InputVoltage,out _d)) {
            // The warning box is started without awaiting, so the reset below runs right away.
            MessageBoxManager.GetMessageBoxStandard("Warning", "Not a valid number...").ShowAsync();
            // Writing the backing field instead of the property skips the generated setter, so
            // this hook is not re-entered and no change notification is raised for the reset.
            txtbx_InputVoltage = "0";
        }
    }
    partial void OnTxtbx_OutputVoltageChanged(string value, string newValue)
    {
        // Same parse-check, async warning and direct field reset as the input voltage hook.
        if (!double.TryParse(txtbx_OutputVoltage,out _d)) {
            MessageBoxManager.GetMessageBoxStandard("Warning", "Not a valid number...").ShowAsync();
            txtbx_OutputVoltage = "0";
        }
    }

    partial void OnTxtbx_OutputCurrentChanged(string value, string newValue)
    {
        // Same validation pattern, applied to the output current text.
        if (!double.TryParse(txtbx_OutputCurrent,out _d)) {
            MessageBoxManager.GetMessageBoxStandard("Warning", "Not a valid number...").ShowAsync();
            txtbx_OutputCurrent = "0";
        }
    }
    partial void OnTxtbx_PrimarySideTurnsChanged(string value, string newValue)
    {
        // Same validation pattern, applied to the primary turns text.
        if (!double.TryParse(txtbx_PrimarySideTurns,out _d)) {
            MessageBoxManager.GetMessageBoxStandard("Warning", "Not a valid number...").ShowAsync();
            txtbx_PrimarySideTurns = "0";
        }
    }
    partial void OnTxtbx_SecondarySideTurnsChanged(string value, string newValue)
    {
        // Same validation pattern, applied to the secondary turns text.
        if (!double.TryParse(txtbx_SecondarySideTurns,out _d)) {
            MessageBoxManager.GetMessageBoxStandard("Warning", "Not a valid number...").ShowAsync();
            txtbx_SecondarySideTurns = "0";
        }
    }

    [ObservableProperty]
    private int topoSelect1;
    
    [ObservableProperty]
    private int topoSelect2;
    
    [ObservableProperty]
    private int senseLocIndex;
    
    [ObservableProperty]
    private int cmbx_Topology;

    [ObservableProperty]
    private ObservableCollection<string> cmbxSwitchingFrequency;

    [ObservableProperty]
    private int cmbxSwitchingFrequencySI;

    /// <summary>
    /// [NotNull] tells nullable analysis to treat these fields as non-null when read, though they
    /// are declared nullable.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private string? setupImgSrc;

    [ObservableProperty]
    [NotNull]
    private Bitmap? setupPWMImgSrc;
    
    [ObservableProperty]
    [NotNull]
    private Bitmap? setupSRImgSrc;
    
    [ObservableProperty]
    private bool isTopo;
    
    [ObservableProperty]
    private bool isHWRect;
    
    [ObservableProperty]
    private bool isRR1;
    
    [ObservableProperty]
    private bool isRR2;
    
    [ObservableProperty]
    private bool isLR;
    
    [ObservableProperty]
    private bool isRRc;
    
    [ObservableProperty]
    private bool isSenseRes;

    [ObservableProperty]
    private bool isCapEnable;
    
    [ObservableProperty]
    private bool is2ndStageEnable;

    [ObservableProperty]
    private bool isResCap;
    
    [ObservableProperty]
    private bool istranfEnable;
    
    [ObservableProperty]
    private bool cmbx_SW1_Vis;
    
    [ObservableProperty]
    private bool cmbx_SW3_Vis;
    
    [ObservableProperty]
    [NotNull]
    private string? n1Input;
    
    [ObservableProperty]
    [NotNull]
    private string? topoInputVal;
    
    [ObservableProperty]
    [NotNull]
    private string? txtbx_InputVoltage;
    
    [ObservableProperty]
    [NotNull]
    private string? txtbx_OutputVoltage;
    
    [ObservableProperty]
    [NotNull]
    private string? txtbx_OutputCurrent;
    
    [ObservableProperty]
    [NotNull]
    private string? txtbx_PrimarySideTurns;
    
    [ObservableProperty]
    [NotNull]
    private string? txtbx_SecondarySideTurns;
    
    [ObservableProperty]
    [NotNull]
    private string? n2Input;
    
    [ObservableProperty]
    [NotNull]
    private string? rTextbox;
    
    [ObservableProperty]
    [NotNull]
    private string? r6Input;
    
    [ObservableProperty]
    [NotNull]
    private string? r7Input;
    
    [ObservableProperty]
    [NotNull]
    private string? r1Input;
}
