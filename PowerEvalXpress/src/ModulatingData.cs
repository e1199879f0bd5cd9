using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress
{
    /// <summary>
    /// One output's row of edge selections on the PWM &amp; SR page (modulated edges, or voltage
    /// second balance edges): positive / negative on its rising (Tr) and falling (Tf) edge.
    /// TREnb / TFEnb tell that the rising / falling edge is selected at all.
    /// </summary>
    public partial class ModulatingData : ObservableObject
    {
        public string Lbl { get; }
        public SolidColorBrush Lbl_color { get; }
        public SolidColorBrush BG_Color { get; }

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TREnb))]
        private bool _trP_check;
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TFEnb))]
        private bool _tfP_check;
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TREnb))]
        private bool _trN_check;
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TFEnb))]
        private bool _tfN_check;

        public bool TREnb => TrP_check | TrN_check;
        public bool TFEnb => TfP_check | TfN_check;

        public ModulatingData(string lbl, SolidColorBrush lblColor, SolidColorBrush bgColor, bool trP, bool tfP, bool trN, bool tfN)
        {
            Lbl = lbl;
            Lbl_color = lblColor;
            BG_Color = bgColor;
            _trP_check = trP;
            _tfP_check = tfP;
            _trN_check = trN;
            _tfN_check = tfN;
        }
    }
}
