/*
 * Holds bindable state for a PWM and SR view: Avalonia points for drawing graph lines, brushes,
 * five double values, seven visibility flags, a selection index and two label texts. The
 * CommunityToolkit source generator turns each attributed field into a public property that raises
 * change notifications, so bound views redraw when a value is set.
 */
using Avalonia;
using CommunityToolkit.Mvvm.ComponentModel;
using Material.Icons;
using Material.Icons.Avalonia;
using System.Net.Mail;
using System.Net.NetworkInformation;
using Avalonia.Media;


namespace Power_EvalXpress;

public partial class PWMAndSRViewModel : BaseViewModel
{
    /*Graph*/
    [ObservableProperty]
    private Point _point_Last1DEnd;
    /// <summary>
    /// Generated names drop the leading underscore and capitalize the first letter, so this field
    /// becomes Point_outD1Start.
    /// </summary>
    [ObservableProperty]
    private Point _point_outD1Start;
    [ObservableProperty]
    private Point _point_outD2Start;
    [ObservableProperty]
    private Point _point_SR1End;
    [ObservableProperty]
    private Point _point_SR12End;
    [ObservableProperty]
    private Point _point_Mid1SR1Start;
    [ObservableProperty]
    private Point _point_Mid1SR1End;
    [ObservableProperty]
    private Point _point_Last1SR1Start;
    [ObservableProperty]
    private Point _point_Last1SR1End;
    [ObservableProperty]
    private Point _point_SR1Start;
    [ObservableProperty]
    private Point _point_SR12Start;
    [ObservableProperty]
    private Point _point_SR2End;
    [ObservableProperty]
    private Point _point_SR22End;
    [ObservableProperty]
    private Point _point_Mid1SR2Start;
    [ObservableProperty]
    private Point _point_Mid1SR2End;
    [ObservableProperty]
    private Point _point_Last1SR2Start;
    [ObservableProperty]
    private Point _point_Last1SR2End;
    [ObservableProperty]
    private Point _point_SR2Start;
    [ObservableProperty]
    private Point _point_SR22Start;
    [ObservableProperty]
    private SolidColorBrush _applyChangesBG;
    /*Graph*/
    [ObservableProperty]
    private double _sWDT, _sRDT, _pADT, _aPDT, _sRDT_PSFB;
    /// <summary>
    /// The attribute applies to every field in this declaration, so each flag gets its own
    /// property, such as IsSyncVis.
    /// </summary>
    [ObservableProperty]
    private bool _isGeneralVis, _isMEVis, _isVSBVis, _isAdditionalVis, _isSyncVis, _isSnubberVis, _isAdaptiveVis;
    /// <summary>
    /// Starts at 0 until set.
    /// </summary>
    [ObservableProperty]
    private int _snubberSelect;
    /// <summary>
    /// Both strings, like the brushes, stay null until assigned because they have no initializer.
    /// </summary>
    [ObservableProperty]
    private string _lbl1Txt, _lbl2Txt;
    [ObservableProperty]
    private SolidColorBrush _lblColor;

}
