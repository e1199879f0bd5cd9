/*
 * Holds observable float values for lettered channels and SR11 to SR22, plus Geometry properties,
 * all exposed for binding through the MVVM toolkit's generated properties. Changing an OUT or SR
 * value raises PropertyChanged for a MOD property, so views bound to that geometry re-read it. The
 * mapping shifts letters: OUT B, C and D feed MOD A, B and C.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Avalonia.Media;

namespace Power_EvalXpress
{
    public partial class PWMAndSRViewModel : BaseViewModel
    {

        /// <summary>
        /// Each [ObservableProperty] field becomes a property named without the underscore and with
        /// a capital first letter, so _vSB_B1 becomes VSB_B1; its setter raises PropertyChanged
        /// only when the new value differs.
        /// </summary>
        [ObservableProperty] public float _vSB_B1;
        [ObservableProperty] public float _vSB_B2;


        [ObservableProperty] public float _vSB_C1;
        [ObservableProperty] public float _vSB_C2;

        [ObservableProperty] public float _vSB_D1;
        [ObservableProperty] public float _vSB_D2;

        [ObservableProperty] public float _vSB_SR11;
        [ObservableProperty] public float _vSB_SR12;
        [ObservableProperty] public float _vSB_SR21;
        [ObservableProperty] public float _vSB_SR22;

        [ObservableProperty] public float _aDT_A1;
        [ObservableProperty] public float _aDT_A2;

        [ObservableProperty] public float _aDT_B1;
        [ObservableProperty] public float _aDT_B2;

        [ObservableProperty] public float _aDT_C1;
        [ObservableProperty] public float _aDT_C2;

        [ObservableProperty] public float _aDT_D1;
        [ObservableProperty] public float _aDT_D2;


        [ObservableProperty] public float _aDT_SR11;
        [ObservableProperty] public float _aDT_SR12;
        [ObservableProperty] public float _aDT_SR21;
        [ObservableProperty] public float _aDT_SR22;
       
           

        [ObservableProperty]
        float _oUTB1;

        /// <summary>
        /// Runs only after OUTB1 takes a new value, then asks bindings to re-read MOD_A1.
        /// </summary>
        partial void OnOUTB1Changed(float value) => OnPropertyChanged(nameof(MOD_A1));

        [ObservableProperty]
        float _oUTB2;

        partial void OnOUTB2Changed(float value) => OnPropertyChanged(nameof(MOD_A2));

        [ObservableProperty]
        float _oUTC1;

        partial void OnOUTC1Changed(float value) => OnPropertyChanged(nameof(MOD_B1));

        [ObservableProperty]
        float _oUTC2;

        partial void OnOUTC2Changed(float value) => OnPropertyChanged(nameof(MOD_B2));

        [ObservableProperty]
        float _oUTD1;

        partial void OnOUTD1Changed(float value) => OnPropertyChanged(nameof(MOD_C1));

        [ObservableProperty]
        float _oUTD2;

        partial void OnOUTD2Changed(float value) => OnPropertyChanged(nameof(MOD_C2));

        [ObservableProperty]
        float _sR11;

        /// <summary>
        /// Each SR value refreshes the MOD_SR property with the same digits, so SR21 notifies
        /// MOD_SR21.
        /// </summary>
        partial void OnSR11Changed(float value) => OnPropertyChanged(nameof(MOD_SR11));

        [ObservableProperty]
        float _sR12;

        partial void OnSR12Changed(float value) => OnPropertyChanged(nameof(MOD_SR12));

        [ObservableProperty]
        float _sR21;

        partial void OnSR21Changed(float value) => OnPropertyChanged(nameof(MOD_SR21));

        [ObservableProperty]
        float _sR22;

        partial void OnSR22Changed(float value) => OnPropertyChanged(nameof(MOD_SR22));

        /// <summary>
        /// The geometries are null until assigned, and their own setters notify apart from the OUT
        /// and SR handlers.
        /// </summary>
        [ObservableProperty]
        Geometry _mOD_A1;

        [ObservableProperty]
        Geometry _mOD_A2;


        [ObservableProperty]
        Geometry _mOD_B1;

        [ObservableProperty]
        Geometry _mOD_B2;


        /// <summary>
        /// MOD_C1 is re-read both when its own setter runs and when OUTD1 changes.
        /// </summary>
        [ObservableProperty]
        Geometry _mOD_C1;
    }
}
