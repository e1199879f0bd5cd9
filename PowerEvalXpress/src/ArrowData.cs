using System;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress
{
    /// <summary>
    /// The handle of one PWM edge (Index even: rising, odd: falling edge of Waveform) on the PWM
    /// &amp; SR page: dragged along the period (Left, pixels of the 344-pixel period), it moves the
    /// edge; Redraw draws the waveforms again. Val is the edge's adaptive dead time (ns); TrEnb /
    /// TfEnb tell that adaptive dead time acts on this rising / falling edge.
    /// </summary>
    public partial class ArrowData : ObservableObject
    {
        public string Lbl { get; }
        public SolidColorBrush SolidColorBrush { get; }
        [ObservableProperty]
        private double _left;
        public double VerticalLine { get; }
        public int Height { get; }
        public WaveformData Waveform { get; }
        public int Index { get; }
        public Action Redraw { get; }

        [ObservableProperty]
        private string _val;
        [ObservableProperty]
        private bool _trEnb;
        [ObservableProperty]
        private bool _tfEnb;

        public ArrowData(string name, SolidColorBrush solidColorBrush, int left, double verticalLine, int height, WaveformData waveform, int index, Action redraw)
        {
            Lbl = name;
            SolidColorBrush = solidColorBrush;
            _left = left;
            VerticalLine = verticalLine;
            Height = height;
            Waveform = waveform;
            Index = index;
            Redraw = redraw;
        }
    }
}
