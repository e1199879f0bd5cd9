using System.Windows.Input;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress
{
    /// <summary>
    /// One output of the PWM &amp; SR page (OUTA…OUTD, SR1, SR2 or their LLM edges): its rising
    /// and falling edge times (us, as text), whether the output is enabled, its name and colour.
    /// </summary>
    public partial class WaveformData : ObservableObject
    {
        [ObservableProperty]
        private string _riseTime;
        [ObservableProperty]
        private string _fallTime;
        // The row's TR / TF arrows, set by the page: each steps this output's edge.
        [ObservableProperty]
        private ICommand _stepCommand;

        public bool Enabled { get; }
        public string Name { get; }
        public SolidColorBrush Color { get; }

        public WaveformData(string riseTime, string fallTime, bool enabled, string name, SolidColorBrush color)
        {
            _riseTime = riseTime;
            _fallTime = fallTime;
            Enabled = enabled;
            Name = name;
            Color = color;
        }
    }
}
