/*
 * Holds modulator geometries and connector line endpoints as bindable view-model state, each field
 * seeded from the matching member of the sd type when the view model is constructed. The
 * CommunityToolkit source generator turns every [ObservableProperty] field into a public property,
 * so a view can bind to it and redraw when a new value is assigned. Point fields are grouped by
 * output letter A, B, C and D, mostly as Start/End pairs.
 */
using Avalonia;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using sd = sdPower.PowerPwmSrDiagram;

namespace Power_EvalXpress
{
    public partial class PWMAndSRViewModel : BaseViewModel
    {
        /// <summary>
        /// The generator strips the leading underscore and upper-cases the next letter, so this
        /// field surfaces as MOD_C2, and bindings must use that generated name. Its setter raises
        /// change notification only when the new Geometry differs under default equality.
        /// </summary>
        [ObservableProperty]
        private Geometry _mOD_C2 = sd.ModulatorC_1;
        [ObservableProperty]
        private Geometry _mOD_D1 = sd.ModulatorD_pun;
        [ObservableProperty]
        private Geometry _mOD_D2 = sd.ModulatorD_neg;
        [ObservableProperty]
        private Geometry _mOD_SR11 = sd.ModulatorSR11;
        [ObservableProperty]
        private Geometry _mOD_SR12 = sd.ModulatorSR12;
        [ObservableProperty]
        private Geometry _mOD_SR21 = sd.ModulatorSR21;
        [ObservableProperty]
        private Geometry _mOD_SR22 = sd.ModulatorSR22;
        /// <summary>
        /// Avalonia Point is a struct, so each instance starts with its own copy of the sd
        /// coordinates, and assigning this property never alters the sd value.
        /// </summary>
        [ObservableProperty]
        private Point _point_outA1End = sd.Sign1aMAin1_S_outA1_End;
        [ObservableProperty]
        private Point _point_outA2End = sd.Sign1aMAin2_S_outA2_End;
        [ObservableProperty]
        private Point _point_Mid1Start = sd.Sign1aMAin1_S_Mid1_Start;
        [ObservableProperty]
        private Point _point_Mid1End = sd.Sign1aMAin1_S_Mid1_End;
        [ObservableProperty]
        private Point _point_Last1Start = sd.Sign1aMAin1_S_Last1_Start;
        [ObservableProperty]
        private Point _point_Last1End = sd.Sign1aMAin1_S_Last1_End;
        [ObservableProperty]
        private Point _point_outA1Start = sd.Sign1aMAin1_S_outA1_Start;
        [ObservableProperty]
        private Point _point_outA2Start = sd.Sign1aMAin2_S_outA2_Start;
        /// <summary>
        /// The B group repeats the A layout: outB1 and outB2 end and start points plus the Mid1B
        /// and Last1B segment endpoints.
        /// </summary>
        [ObservableProperty]
        private Point _point_outB1End = sd.Sign1aMAin1_S_outB1_End;
        [ObservableProperty]
        private Point _point_outB2End = sd.Sign1aMAin2_S_outB2_End;
        [ObservableProperty]
        private Point _point_Mid1BStart = sd.Sign1aMAin1_S_Mid1B_Start;
        [ObservableProperty]
        private Point _point_Mid1BEnd = sd.Sign1aMAin1_S_Mid1B_End;
        [ObservableProperty]
        private Point _point_Last1BStart = sd.Sign1aMAin1_S_Last1B_Start;
        [ObservableProperty]
        private Point _point_Last1BEnd = sd.Sign1aMAin1_S_Last1B_End;
        [ObservableProperty]
        private Point _point_outB1Start = sd.Sign1aMAin1_S_outB1_Start;
        [ObservableProperty]
        private Point _point_outB2Start = sd.Sign1aMAin2_S_outB2_Start;
        /// <summary>
        /// The C group follows the same layout with the C-suffixed sd members.
        /// </summary>
        [ObservableProperty]
        private Point _point_outC1End = sd.Sign1aMAin1_S_outC1_End;
        [ObservableProperty]
        private Point _point_outC2End = sd.Sign1aMAin2_S_outC2_End;
        [ObservableProperty]
        private Point _point_Mid1CStart = sd.Sign1aMAin1_S_Mid1C_Start;
        [ObservableProperty]
        private Point _point_Mid1CEnd = sd.Sign1aMAin1_S_Mid1C_End;
        [ObservableProperty]
        private Point _point_Last1CStart = sd.Sign1aMAin1_S_Last1C_Start;
        [ObservableProperty]
        private Point _point_Last1CEnd = sd.Sign1aMAin1_S_Last1C_End;
        [ObservableProperty]
        private Point _point_outC1Start = sd.Sign1aMAin1_S_outC1_Start;
        [ObservableProperty]
        private Point _point_outC2Start = sd.Sign1aMAin2_S_outC2_Start;
        [ObservableProperty]
        private Point _point_outD1End = sd.Sign1aMAin1_S_outD1_End;
        [ObservableProperty]
        private Point _point_outD2End = sd.Sign1aMAin2_S_outD2_End;
        [ObservableProperty]
        private Point _point_Mid1DStart = sd.Sign1aMAin1_S_Mid1D_Start;
        [ObservableProperty]
        private Point _point_Mid1DEnd = sd.Sign1aMAin1_S_Mid1D_End;
        /// <summary>
        /// Like the others, this keeps the sd value until a new Point is assigned through the
        /// generated Point_Last1DStart property.
        /// </summary>
        [ObservableProperty]
        private Point _point_Last1DStart = sd.Sign1aMAin1_S_Last1D_Start;
    }
}
