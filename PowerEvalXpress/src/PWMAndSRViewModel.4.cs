/*
 * Holds bindable state for a PWM and SR settings view: combo box indexes, checkbox and radio
 * flags, text, layout offsets and float values. The CommunityToolkit.Mvvm source generator turns
 * each marked field into a public property that raises change notifications when it is set to a
 * different value.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Power_EvalXpress;

public partial class PWMAndSRViewModel : BaseViewModel
{
    /// <summary>
    /// A -1 index leaves the combo box with no item selected until one is chosen; the next three
    /// indexes start the same way.
    /// </summary>
    [ObservableProperty]
    private int _cmbx_PhaseInSpeedIndex = -1;

    [ObservableProperty]
    private int _cmbx_InverseGainIndex = -1;

    [ObservableProperty]
    private int _cmbx_NumberInGroupIndex = -1;

    [ObservableProperty]
    private int _cmbx_GroupIDIndex = -1;

    /// <summary>
    /// Editing this collection in place notifies through CollectionChanged, while assigning a new
    /// collection raises PropertyChanged for the property.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<string> _pWMFrequencyArray;

    [ObservableProperty]
    private string _modulationLimittxt;

    /// <summary>
    /// A nested collection's inner lists report their own edits, so bindings to an inner element
    /// update only through that inner collection.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<ObservableCollection<bool>> _modVsbAdtValVis;

    [ObservableProperty]
    private bool _chkbx_EnableOCPDuty;

    [ObservableProperty]
    private bool _chkbx_FastPhaseIn;

    [ObservableProperty]
    private bool _chkbx_SRTransition;

    [ObservableProperty]
    private bool _chkbx_SRPhaseIn;

    [ObservableProperty]
    private bool _chkbx_DutyBalance;

    [ObservableProperty]
    private bool _chkbx_PulseKiller;

    [ObservableProperty]
    private bool _chkbx_PWM0;

    [ObservableProperty]
    private bool _chkbx_EndOfCycleShutdown;

    [ObservableProperty]
    private bool _chkbx_PulseSkipping;

    [ObservableProperty]
    private bool _rdbtn_LightLoad;

    [ObservableProperty]
    private bool _rdbtn_Normal;

    [ObservableProperty]
    private bool _chkbx_PWMFullBridgeMode;

    [ObservableProperty]
    private bool _chkbx_DoubleUpdate;

    [ObservableProperty]
    private bool _rdbtn_10nsResolution;

    [ObservableProperty]
    private bool _rdbtn_5nsResolution;

    [ObservableProperty]
    private bool _chkbx_EnableJitter;

    //### Disable Synchronization Button ###
    [ObservableProperty]
    private bool _chkbx_DisableSync;

    [ObservableProperty]
    private double _syncArrowLeft;

    [ObservableProperty]
    private double _syncLeft;

    [ObservableProperty]
    private string _text;

    [ObservableProperty]
    private string _lbl_SyncDelay;

    [ObservableProperty]
    private float _oUTA1;

    [ObservableProperty]
    private float _oUTA2;

    [ObservableProperty]
    private float _vSB_A1;

    [ObservableProperty]
    private float _vSB_A2;
}
