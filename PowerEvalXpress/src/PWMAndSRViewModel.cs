/*
 * Holds the bindable state for a PWM and synchronous-rectifier settings screen. This state covers
 * waveform data for outputs OUTA to OUTD and SR1/SR2, combo-box indexes and item lists, checkbox,
 * radio-button and tab-visibility flags, and the geometries and points used to draw modulation,
 * sync, adaptive and snubber waveforms. The CommunityToolkit.Mvvm source generator turns each
 * field marked [ObservableProperty] into a public property that raises change notifications, and
 * the class is partial so the generator can add those properties to it. Fields without the
 * attribute, such as axis scales, snubber timings and stored pointer positions, are plain working
 * state whose changes reach no binding.
 */
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia;
using System.Collections.ObjectModel;

namespace Power_EvalXpress
{
    public partial class PWMAndSRViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts null, so any use of it needs a null check first.
        /// </summary>
        private RootViewModelADP1055? root;
        #region "individual waveform property"
        /// <summary>
        /// One nullable waveform per output channel. The generator drops the leading underscore and
        /// upper-cases the first letter, so _oUTA_PWM becomes the property OUTA_PWM and _sR1_PWM
        /// becomes SR1_PWM.
        /// </summary>
        [ObservableProperty]
        public WaveformData? _oUTA_PWM;
        [ObservableProperty]
        public WaveformData? _oUTB_PWM;
        [ObservableProperty]
        public WaveformData? _oUTC_PWM;
        [ObservableProperty]
        public WaveformData? _oUTD_PWM;
        [ObservableProperty]
        public WaveformData? _sR1_PWM;
        [ObservableProperty]
        public WaveformData? _sR2_PWM;
        #endregion

        #region GENERAL TAB PROPERTIES

        /// <summary>
        /// Selected indexes for the general tab's combo boxes. As ints they start at 0, so the
        /// first entry counts as selected until a value is assigned.
        /// </summary>
        [ObservableProperty]
        public int _cmbx_PWMFrequencyIndex;
        [ObservableProperty]
        public int _cmbx_ModulationHighLimitIndex;
        [ObservableProperty]
        public int _copyFrom;
        [ObservableProperty]
        public int _copyTo;
        [ObservableProperty]
        public int _copyType;
        [ObservableProperty]
        public int _maxRangeIndex;
        [ObservableProperty]
        public int _dTURIndex;
        [ObservableProperty]
        public int _cSIndex;
        [ObservableProperty]
        public int _averagingIndex;

        /// <summary>
        /// Item lists for the combo boxes. While a list is null, a bound combo box shows no
        /// entries.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<string>? _cmbx_PWMFrequencyItems;
        [ObservableProperty]
        public ObservableCollection<string>? _cmbx_ModulationHighLimit;
        [ObservableProperty]
        public ObservableCollection<string>? _cmbx_PhaseInSpeed;
        [ObservableProperty]
        public ObservableCollection<string>? _cmbx_SRDelay;

        /// <summary>
        /// This field and the next have no access modifier, so they are private, but their
        /// generated properties are still public.
        /// </summary>
        [ObservableProperty]
        int _comboBoxVSBModulationValueSelectedIndex;

        [ObservableProperty]
        int _comboBoxVSBGainSelectedIndex;
        

        [ObservableProperty]
        public bool _enableVSBModulation;
        [ObservableProperty]
        public bool _isPWMChecked;
        /// <summary>
        /// Plain private field that starts at 1; it has no [ObservableProperty], so changes to it
        /// raise no notification.
        /// </summary>
        private int Duty_bal_ES_temp = 1;

        #endregion

        #region interleaved tab
        /// <summary>
        /// Interleaved-tab state. The delay strings below are not initialised, so they hold null
        /// until assigned even though their type is non-nullable.
        /// </summary>
        [ObservableProperty]
        public bool _isIndicatorLblVis;
        [ObservableProperty]
        public int _selectedTopology;
        [ObservableProperty]
        public double _switchingPeriod;
        [ObservableProperty]
        public string _sWDTDelay;
        [ObservableProperty]
        public string _sWRTDelay;
        [ObservableProperty]
        public string _pADTDelay;
        [ObservableProperty]
        public string _sRDTPSFBDelay;
        [ObservableProperty]
        public string _aPDTDelay;
        #endregion

        #region "sync data"
        /// <summary>
        /// Starts null until a brush is assigned.
        /// </summary>
        [ObservableProperty]
        public SolidColorBrush _syncBg;
        [ObservableProperty]
        public ObservableCollection<string>? _sensingContent;
        /// <summary>
        /// Each index picks an entry from SensingContent for one output, and each starts at 0.
        /// </summary>
        [ObservableProperty]
        public int _sensingOUTAContentIndex;
        [ObservableProperty]
        public int _sensingOUTBContentIndex;
        [ObservableProperty]
        public int _sensingOUTCContentIndex;
        [ObservableProperty]
        public int _sensingOUTDContentIndex;
        #endregion
        /// <summary>
        /// Private scratch values with no notification; Period starts at 0.
        /// </summary>
        string str_1;
        string str_2;
        float Period;

        #region "OUTA PWM"

        /// <summary>
        /// Combo-box indexes for the OUTA PWM section, each starting at 0.
        /// </summary>
        [ObservableProperty]
        public int _cmbx_SRDelayIndex;
        [ObservableProperty]
        public int _cmbx_PhaseInSpeedIndex;
        [ObservableProperty]
        public int _cmbx_InverseGainIndex;
        [ObservableProperty]
        public int _cmbx_NumberInGroupIndex;
        [ObservableProperty]
        public int _cmbx_GroupIDIndex;

        #endregion

        #region VISUAL STUDIO AUTO PROPERTIES

        /// <summary>
        /// Although the field is private, the generated PWMFrequencyArray property is public.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<string>? _pWMFrequencyArray;
        [ObservableProperty]
        public string _modulationLimittxt;
        /// <summary>
        /// Nested collections: adding or removing inner items raises the inner collection's
        /// CollectionChanged event, not a property change on ModVsbAdtValVis itself.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<ObservableCollection<bool>>? _modVsbAdtValVis;
        /// <summary>
        /// Checkbox states for the general tab, all starting false.
        /// </summary>
        [ObservableProperty]
        public bool _chkbx_EnableOCPDuty;
        [ObservableProperty]
        public bool _chkbx_FastPhaseIn;
        [ObservableProperty]
        public bool _chkbx_SRTransition;
        [ObservableProperty]
        public bool _chkbx_SRPhaseIn;
        [ObservableProperty]
        public bool _chkbx_DutyBalance;
        [ObservableProperty]
        public bool _chkbx_PulseKiller;
        [ObservableProperty]
        public bool _chkbx_PWM0;
        [ObservableProperty]
        public bool _chkbx_EndOfCycleShutdown;
        [ObservableProperty]
        public bool _chkbx_PulseSkipping;
        /// <summary>
        /// Both radio flags start false. No code in this class keeps exactly one of the pair set;
        /// that falls to whatever assigns them.
        /// </summary>
        [ObservableProperty]
        public bool _rdbtn_LightLoad;
        [ObservableProperty]
        public bool _rdbtn_Normal;
        [ObservableProperty]
        public bool _chkbx_PWMFullBridgeMode;
        [ObservableProperty]
        public bool _chkbx_DoubleUpdate;
        /// <summary>
        /// The two resolution radio flags also start false, and nothing here ties them to each
        /// other.
        /// </summary>
        [ObservableProperty]
        public bool _rdbtn_10nsResolution;
        [ObservableProperty]
        public bool _rdbtn_5nsResolution;
        [ObservableProperty]
        public bool _chkbx_EnableJitter;
        [ObservableProperty]
        public bool _chkbx_DisableSync;

        /// <summary>
        /// Visibility flags for the tab panels, all false at first, so no panel shows until one is
        /// set.
        /// </summary>
        [ObservableProperty]
        public bool _isGeneralVis;
        [ObservableProperty]
        public bool _isMEVis;
        [ObservableProperty]
        public bool _isVSBVis;
        [ObservableProperty]
        public bool _isAdditionalVis;
        [ObservableProperty]
        public bool _isSyncVis;
        [ObservableProperty]
        public bool _isSnubberVis;
        [ObservableProperty]
        public bool _isAdaptiveVis;

        #endregion

        /// <summary>
        /// Selection and label state for the snubber view; the strings and brush start null.
        /// </summary>
        [ObservableProperty]
        public int _snubberSelect;
        [ObservableProperty]
        public string _lbl1Txt;
        [ObservableProperty]
        public string _lbl2Txt;
        [ObservableProperty]
        public SolidColorBrush _lblColor;
        /// <summary>
        /// Nullable collections, so the view must tolerate them being unset.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<ModulatingData>? _modulatinEdges;
        [ObservableProperty]
        public ObservableCollection<ModulatingData>? _voltageSecondBalance;
        [ObservableProperty]
        public string _selectFreqTxt;
        [ObservableProperty]
        public double _syncArrowLeft;
        [ObservableProperty]
        public double _syncLeft;
        [ObservableProperty]
        public string _text;
        [ObservableProperty]
        public string _lbl_SyncDelay;
        /// <summary>
        /// A single [ObservableProperty] on a declaration of two fields applies to both, so OUTA1
        /// and OUTA2 each get their own property.
        /// </summary>
        [ObservableProperty]
        public float _oUTA1, _oUTA2;
        /// <summary>
        /// VSB value pairs, two per channel for A to D and for both SR outputs, all starting at 0.
        /// </summary>
        [ObservableProperty]
        public float _vSB_A1, _vSB_A2;
        [ObservableProperty]
        public float _vSB_B1, _vSB_B2;
        [ObservableProperty]
        public float _vSB_C1, _vSB_C2;
        [ObservableProperty]
        public float _vSB_D1, _vSB_D2;
        [ObservableProperty]
        public float _vSB_SR11, _vSB_SR12;
        [ObservableProperty]
        public float _vSB_SR21, _vSB_SR22;
        /// <summary>
        /// ADT value pairs, laid out the same way as the VSB pairs above.
        /// </summary>
        [ObservableProperty]
        public float _aDT_A1, _aDT_A2;
        [ObservableProperty]
        public float _aDT_B1, _aDT_B2;
        [ObservableProperty]
        public float _aDT_C1, _aDT_C2;
        [ObservableProperty]
        public float _aDT_D1, _aDT_D2;
        [ObservableProperty]
        public float _aDT_SR11, _aDT_SR12;
        [ObservableProperty]
        public float _aDT_SR21, _aDT_SR22;
        /// <summary>
        /// Private axis values for channel A with no notification: both y values start at 1.0, the
        /// first x at 1.0 and the second at 0.0. The blocks for B, C, D, SR1 and SR2 below repeat
        /// these starting values.
        /// </summary>
        double y_axisA1 = 1.0;
        double y_axisA2 = 1.0;
        double x_axisA1 = 1.0;
        double x_axisA2 = 0.0;

        /// <summary>
        /// Value pair for OUTB, starting at 0 like the OUTA pair.
        /// </summary>
        [ObservableProperty]
        public float _oUTB1, _oUTB2;
        double y_axisB1 = 1.0;
        double y_axisB2 = 1.0;
        double x_axisB1 = 1.0;
        double x_axisB2 = 0.0;

        [ObservableProperty]
        public float _oUTC1, _oUTC2;
        double y_axisC1 = 1.0;
        double y_axisC2 = 1.0;
        double x_axisC1 = 1.0;
        double x_axisC2 = 0.0;

        [ObservableProperty]
        public float _oUTD1, _oUTD2;
        double y_axisD1 = 1.0;
        double y_axisD2 = 1.0;
        double x_axisD1 = 1.0;
        double x_axisD2 = 0.0;

        /// <summary>
        /// SR1 and SR2 value pairs follow the same layout as the OUT pairs.
        /// </summary>
        [ObservableProperty]
        public float _sR11, _sR12;
        double y_axisSR11 = 1.0;
        double y_axisSR12 = 1.0;
        double x_axisSR11 = 1.0;
        double x_axisSR12 = 0.0;

        [ObservableProperty]
        public float _sR21, _sR22;
        double y_axisSR21 = 1.0;
        double y_axisSR22 = 1.0;
        double x_axisSR21 = 1.0;
        double x_axisSR22 = 0.0;




        #region SYNC DELAY

        /// <summary>
        /// Geometry for each output's sync-delay trace. It stays null until built, and a path bound
        /// to null draws nothing.
        /// </summary>
        [ObservableProperty]
        public Geometry? _syncOUTA;
        [ObservableProperty]
        public Geometry? _syncOUTB;
        [ObservableProperty]
        public Geometry? _syncOUTC;
        [ObservableProperty]
        public Geometry? _syncOUTD;
        [ObservableProperty]
        public Geometry? _syncSR1;
        [ObservableProperty]
        public Geometry? _syncSR2;
        #endregion
        #region ADAPTIVE DELAY
        /// <summary>
        /// Adaptive-delay traces, one per output, also null until built.
        /// </summary>
        [ObservableProperty]
        public Geometry? _adaptiveOUTA;
        [ObservableProperty]
        public Geometry? _adaptiveOUTB;
        [ObservableProperty]
        public Geometry? _adaptiveOUTC;
        [ObservableProperty]
        public Geometry? _adaptiveOUTD;
        [ObservableProperty]
        public Geometry? _adaptiveSR1;
        [ObservableProperty]
        public Geometry? _adaptiveSR2;
        #endregion
        #region SNUBBER
        /// <summary>
        /// Four snubber geometries, null until built.
        /// </summary>
        [ObservableProperty]
        public Geometry? _snubber1;
        [ObservableProperty]
        public Geometry? _snubber2;
        [ObservableProperty]
        public Geometry? _snubber3;
        [ObservableProperty]
        public Geometry? _snubber4;

        /// <summary>
        /// Snubber timing values for GPIO3, GPIO4 and their OR. As plain doubles they start at 0
        /// and raise no notification, so the view sees them only through values copied into
        /// observable properties.
        /// </summary>
        double wfrm_GPIO3_SnubberDelay;
        double wfrm_GPIO3_MaximumSnubberDelay;
        double wfrm_GPIO3_SnubberOnTime;

        double wfrm_GPIO4_SnubberDelay;
        double wfrm_GPIO4_MaximumSnubberDelay;
        double wfrm_GPIO4_SnubberOnTime;

        double wfrm_SnubberOR_SnubberDelay;
        double wfrm_SnubberOR_MaximumSnubberDelay;
        double wfrm_SnubberOR_SnubberOnTime;

        /// <summary>
        /// Private fields with public generated visibility properties. All start false, so each
        /// snubber trace and button is hidden at first.
        /// </summary>
        [ObservableProperty]
        bool _wfrm_GPIO3_Visible;
        [ObservableProperty]
        bool _btn_SnubberDelay_Visible;
        [ObservableProperty]
        bool _btn_SnubberOnTime_Visible;
        [ObservableProperty]
        bool _wfrm_SnubberOR_Visible;
        [ObservableProperty]
        bool _wfrm_GPIO4_Visible;
        /// <summary>
        /// Plain private working values, each starting at 0.
        /// </summary>
        int gpio3FE;
        int gpio4FE;
        float firstLineVal;
        float secondLineVal;

        /// <summary>
        /// Text properties for snubber delay and on-time, null until assigned.
        /// </summary>
        [ObservableProperty]
        public string _snubberDelay;
        [ObservableProperty]
        public string _snubberOnTime;
        #endregion

        #region MOUSE PROPERTIES AND VARIABLES
        /// <summary>
        /// Modulation-edge geometries, two per channel for A to D and SR1/SR2, each null until
        /// built.
        /// </summary>
        [ObservableProperty]
        public Geometry? _mOD_A1;
        [ObservableProperty]
        public Geometry? _mOD_A2;
        [ObservableProperty]
        public Geometry? _mOD_B1;
        [ObservableProperty]
        public Geometry? _mOD_B2;
        [ObservableProperty]
        public Geometry? _mOD_C1;
        [ObservableProperty]
        public Geometry? _mOD_C2;
        [ObservableProperty]
        public Geometry? _mOD_D1;
        [ObservableProperty]
        public Geometry? _mOD_D2;
        [ObservableProperty]
        public Geometry? _mOD_SR11;
        [ObservableProperty]
        public Geometry? _mOD_SR12;
        [ObservableProperty]
        public Geometry? _mOD_SR21;
        [ObservableProperty]
        public Geometry? _mOD_SR22;

        /// <summary>
        /// Avalonia.Point is a value type, so each point starts at (0,0). To update the view, a
        /// whole new point must be assigned through the generated property. The groups for B, C, D,
        /// SR1 and SR2 below follow the same eight-point pattern as A.
        /// </summary>
        [ObservableProperty]
        public Avalonia.Point _point_outA1End;
        [ObservableProperty]
        public Avalonia.Point _point_outA2End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1Start;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1End;
        [ObservableProperty]
        public Avalonia.Point _point_Last1Start;
        [ObservableProperty]
        public Avalonia.Point _point_Last1End;
        [ObservableProperty]
        public Avalonia.Point _point_outA1Start;
        [ObservableProperty]
        public Avalonia.Point _point_outA2Start;


        [ObservableProperty]
        public Avalonia.Point _point_outB1End;
        [ObservableProperty]
        public Avalonia.Point _point_outB2End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1BStart;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1BEnd;
        [ObservableProperty]
        public Avalonia.Point _point_Last1BStart;
        [ObservableProperty]
        public Avalonia.Point _point_Last1BEnd;
        [ObservableProperty]
        public Avalonia.Point _point_outB1Start;
        [ObservableProperty]
        public Avalonia.Point _point_outB2Start;

        [ObservableProperty]
        public Avalonia.Point _point_outC1End;
        [ObservableProperty]
        public Avalonia.Point _point_outC2End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1CStart;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1CEnd;
        [ObservableProperty]
        public Avalonia.Point _point_Last1CStart;
        [ObservableProperty]
        public Avalonia.Point _point_Last1CEnd;
        [ObservableProperty]
        public Avalonia.Point _point_outC1Start;
        [ObservableProperty]
        public Avalonia.Point _point_outC2Start;


        [ObservableProperty]
        public Avalonia.Point _point_outD1End;
        [ObservableProperty]
        public Avalonia.Point _point_outD2End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1DStart;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1DEnd;
        [ObservableProperty]
        public Avalonia.Point _point_Last1DStart;
        [ObservableProperty]
        public Avalonia.Point _point_Last1DEnd;
        [ObservableProperty]
        public Avalonia.Point _point_outD1Start;
        [ObservableProperty]
        public Avalonia.Point _point_outD2Start;



        [ObservableProperty]
        public Avalonia.Point _point_SR1End;
        [ObservableProperty]
        public Avalonia.Point _point_SR12End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1SR1Start;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1SR1End;
        [ObservableProperty]
        public Avalonia.Point _point_Last1SR1Start;
        [ObservableProperty]
        public Avalonia.Point _point_Last1SR1End;
        [ObservableProperty]
        public Avalonia.Point _point_SR1Start;
        [ObservableProperty]
        public Avalonia.Point _point_SR12Start;



        [ObservableProperty]
        public Avalonia.Point _point_SR2End;
        [ObservableProperty]
        public Avalonia.Point _point_SR22End;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1SR2Start;
        [ObservableProperty]
        public Avalonia.Point _point_Mid1SR2End;
        [ObservableProperty]
        public Avalonia.Point _point_Last1SR2Start;
        [ObservableProperty]
        public Avalonia.Point _point_Last1SR2End;
        [ObservableProperty]
        public Avalonia.Point _point_SR2Start;
        [ObservableProperty]
        public Avalonia.Point _point_SR22Start;
        #endregion

        #region OTHERS
        /// <summary>
        /// Background brush for the apply action, null until assigned.
        /// </summary>
        [ObservableProperty]
        public SolidColorBrush _applyChangesBG;
        /// <summary>
        /// Numeric delay values held as doubles. They are separate from the string delay fields in
        /// the interleaved region, so setting one does not update the other.
        /// </summary>
        [ObservableProperty]
        private double _sWDT;
        [ObservableProperty]
        private double _sRDT;
        [ObservableProperty]
        private double _pADT;
        [ObservableProperty]
        private double _aPDT;
        [ObservableProperty]
        private double _sRDT_PSFB;

        /// <summary>
        /// Nullable list of arrow items and the currently selected one; SelectedTile is null while
        /// nothing is selected.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<ArrowData>? _sideArrowItems;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        [ObservableProperty]
        public double _verticleLine;
        [ObservableProperty]
        public string _lbl_CSThreshold;
        /// <summary>
        /// Public plain fields rather than observable properties, so assigning them raises no
        /// change notification.
        /// </summary>
        public float high_range;
        public float maxWidth;
        [ObservableProperty]
        private ArrowData? _selectedTile;
        /// <summary>
        /// Stored pointer coordinates and a left/top pair, kept as private doubles without
        /// notification; all start at 0.
        /// </summary>
        private double _initialPointerX;
        private double _initialPointerY;
        private double _initialLeft;
        private double _initialTop;
        #endregion
    }
}
